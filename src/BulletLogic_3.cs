/*
 * Plain bullet that flies toward its target point at the bullet's own speed and returns to the
 * pool on arrival. It makes no attack call of its own.
 */
using UnityEngine;

public class BulletLogic_3 : BulletLogicBase {
	
	
	
	public override void Start ()
	{
		mWeaponData = mBulletLogic.mWeaponData;
	}
	
	public override void Update ()
	{
		
		if(Vector3.Distance(mBulletLogic.transform.localPosition,mBulletLogic.mTargetPoint)<1f)
		{
			DestroySelf();
		}
		else
		{
			mBulletLogic.MoveToPoint(mBulletLogic.mTargetPoint,mBulletLogic.mMoveSpeed * Time.deltaTime);
		}
	}
}
