/*
 * Homing pet bullet. Each frame it turns toward a point 50 units above its target, moves at 800
 * units per second, and once within 5 units deals the pet's attack and destroys itself. A dead or
 * missing target also destroys the bullet, checked on start and after every move.
 */
using UnityEngine;

public class PetBullet_1 : PetBulletBase  {
	
	public override void Start ()
	{
		UpdateCheckTarget();
	}
	
	public override void Update ()
	{
		UpdateMove();
		UpdateCheckTarget();
	}
	
	public void UpdateCheckTarget ()
	{
		// A target that has died is cleared first, so the null check below handles both cases.
		if( mBulletLogic.mTarget!=null && mBulletLogic.mTarget.mIsDie)
		{
			mBulletLogic.mTarget = null;
		}
		
		if(mBulletLogic.mTarget == null)
		{
			mBulletLogic.DestroySelf();
		}
		
	}
	
	void RefreshTargetPosition()
	{
		mTargetPoint=mBulletLogic.mTarget.mEnemyLogic.transform.localPosition+new Vector3(0,50,0);
	}
	
	public void FaceToTarget ()
	{
		
		RefreshTargetPosition();
		
		var angle = mBulletLogic.DirectionTo(mTargetPoint,Vector3.zero);	
		
		
		mBulletLogic.transform.localEulerAngles = new Vector3(0,0,angle);
		
	}
	
	public void UpdateMove ()
	{
		if(mBulletLogic.mTarget == null)
		{
			return;
		}
		
		FaceToTarget();
		
		mBulletLogic.MoveToPoint(mTargetPoint,800 * Time.deltaTime);
		TransformHelper.SetPositionZ(mBulletLogic.transform,-5);
		
		if( mBulletLogic.DistanceToPoint(mTargetPoint)<5f )
		{
			EffectAttack();
			mBulletLogic.DestroySelf();
		}

		
	}
	
	public void EffectAttack ()
	{
		mBulletLogic.mTarget.Attacked(mBulletLogic.mPetData.mAttack);
	}
}
