/*
 * Pet bullet that fixes its aim point halfway up the target's height at start and does not follow
 * the target afterwards. It flies there at 2000 units per second. On arrival it hits every enemy
 * within the pet's attack range and spawns an effect.
 */
using UnityEngine;

public class PetBullet_3 : PetBulletBase  {
	bool mHasInit=false;
	
	public override void Start ()
	{
		mTargetPoint = mBulletLogic.mTarget.mEnemyLogic.transform.localPosition;
		mTargetPoint.y+=mBulletLogic.mTarget.mEnemyLogic.GetEnemyHeight()/2;
		// The target's z matches the -5 the bullet is pinned to, so the arrival distance is
		// measured in the plane.
		mTargetPoint.z=-5;
		var angle = mBulletLogic.DirectionTo(mTargetPoint,Vector3.zero);	
		
		
		mBulletLogic.transform.localEulerAngles = new Vector3(0,0,angle);
		
		SoundPlayManager.PlayWeapon(111);
	}
	
	public override void Update ()
	{
		if(!mHasInit)
		{
			mHasInit=true;
			mBulletLogic.mAnimationCtr.Play("bullets_b6_Clip");
		}
		
		if(Vector3.Distance(mBulletLogic.transform.localPosition,mTargetPoint)<1f)
		{
			EffectAttack();
			mBulletLogic.DestroySelf();
		}
		else
		{
			mBulletLogic.MoveToPoint(mTargetPoint,2000 * Time.deltaTime);
		
		TransformHelper.SetPositionZ(mBulletLogic.transform,-5);
		}
		
	}
	
	public void EffectAttack()
	{
		var enemys = GameMainManager.Instance.GetRangeEnemys(mBulletLogic.transform.localPosition,mBulletLogic.mPetData.mAttackRange,(int)ESceneSide.Both,(int)ECrossRangeSide.Both,false);
		
		foreach(var enemy in enemys)
		{
			enemy.Attacked(mBulletLogic.mPetData.mAttack);
		}
		
		BulletEffectLogic.CreateBulletEffectLogic(111,mBulletLogic.transform.localPosition);
	}
}
