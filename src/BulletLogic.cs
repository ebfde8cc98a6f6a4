/*
 * Drives one pooled bullet. Init aims the bullet at the target point, copies the weapon's stats
 * and gets a per-weapon behaviour from BulletLogicFactory. Start and Update then start that
 * behaviour once and tick it every frame, and the sprite clip is chosen on the first Update.
 * DestroySelf clears the behaviour and both flags before returning the object to GameObjectPool,
 * so a reused bullet starts its behaviour and plays its clip again.
 */
using UnityEngine;
using EasyMotion2D;

public class BulletLogic : MoveObject2D
{
	public SpriteAnimation mAnimation;
	
	public Vector3 mTargetPoint;
	public float mMoveSpeed;
	public int mAttack;
	
	public CWeapon mWeaponData;
	
	public BulletLogicBase mLogic;
	
	bool mIsStart;
	bool mIsInit = false;
	
	/// <summary>
	/// Init the specified targetPoint, weapon and bulletLogicID.
	/// </summary>
	/// <param name='targetPoint'>
	/// Target point.
	/// </param>
	/// <param name='weapon'>
	/// Weapon.
	/// </param>
	/// <param name='bulletLogicID'>
	/// Bullet logic ID.
	/// </param>
	public void Init(Vector3 targetPoint, CWeapon weapon,int bulletLogicID=-1)
	{
		mTargetPoint = targetPoint;
		mTargetPoint.z=-5;
		mMoveSpeed = weapon.mBulletSpeed;
		
		if(bulletLogicID==-1)
		{
			bulletLogicID = weapon.mBulletLogic;
		}
		
		var angle = Vector2.Angle(new Vector2(1,0),new Vector2( targetPoint.x - transform.localPosition.x , targetPoint.y - transform.localPosition.y ));
		
		// Vector2.Angle returns an unsigned angle from 0 to 180, so the sign is flipped for a
		// target below the bullet. For example, a target straight down gives 90, which becomes
		// -90.
		if(targetPoint.y<transform.localPosition.y)
		{
			angle=-angle;
		}
		
		transform.localEulerAngles = new Vector3(0,0,angle);
		
		mAttack = weapon.mAttack;
		mWeaponData = weapon;
		mHasEffect=true;
		
		
		mLogic = BulletLogicFactory.GetBulletLogic(this,weapon);
		mIsInit = false;
	}
	
	public void InitBullet ()
	{		
		mAnimation.Play("bullets_b"+TableManager.GetWeaponAnimation(mWeaponData.mID).mBulletAni+"_Clip");
	}
	
	void Start()
	{
		StartSelf ();
	}
	
	public void StartSelf()
	{
		if(mIsStart)
			return ;
		
		mIsStart=true;
		if(mLogic != null)
		{
			mLogic.OnStart();
		}
	}
	
	void FirstInit()
	{
		if(mIsInit)
		{
			return ;
		}
		mIsInit=true;
		
		InitBullet();
	}
	
	public bool mHasEffect=true;
	
	void Update()
	{
		// Calling StartSelf from Update as well restarts the behaviour on a pooled object after
		// DestroySelf has cleared mIsStart. Unity runs Start only once per object.
		StartSelf();
		FirstInit();
		if(mLogic!=null)
		{
			mLogic.Update();
		}
	}
	
	public void DestroySelf()
	{
		mLogic=null;
		mIsStart=false;
		mIsInit=false;
		mAnimation.Stop();
		GameObjectPool.Instance.DestroyObject (gameObject);
	}
}
