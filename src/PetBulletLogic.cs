using UnityEngine;

public class PetBulletLogic : MoveObject2D
{
	public SpriteAnimationControl mAnimationCtr;
	
	public PetBulletBase mLogic;
	public EnemyLogicBase mTarget;
	
	public CPet mPetData;
	
	/// <summary>
	/// Init with the specified pet data and target.
	/// </summary>
	/// <param name='petData'>
	/// Pet data.
	/// </param>
	/// <param name='target'>
	/// Target.
	/// </param>
	public void Init(CPet petData,EnemyLogicBase target)
	{
		mPetData = petData;
		mLogic = PetBulletBase.GetBulletLogic(petData.mBulletID);
		
		if(mLogic == null)
		{
			Debug.LogWarning("No Logic...");
		}
		else
		{
			mLogic.mBulletLogic = this;
		}
		
		mTarget = target;
	}
	
	void Start()
	{
		if(mLogic!=null)
		{
			mLogic.Start();
		}
		
	}
	
	void Update()
	{
		if(mLogic!=null)
		{
			mLogic.Update();
		}
		
	}
	
	public void DestroySelf()
	{
		Destroy(gameObject);
	}
}
