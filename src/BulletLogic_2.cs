/*
 * Piercing bullet. Start stretches its path out to x = 1300 along the line toward the target. Each
 * frame it moves on and hits every enemy and item in range, remembering them in two lists so each
 * one is hit at most once. When it reaches the end point, it plays a kill banner based on its
 * running kill count and returns to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletLogic_2 : BulletLogicBase
{
	int mKillCount=0;
	
	List<EnemyLogic> mEnemyList=new List<EnemyLogic>();
	List<ItemLogicBase> mItemList=new List<ItemLogicBase>();
	
	public override void Start ()
	{
		mWeaponData = mBulletLogic.mWeaponData;
		
		mEnemyList.Clear();
		
		TakeTargetPoint();
	}
	
	void TakeTargetPoint ()
	{
		var targetPos = mBulletLogic.mTargetPoint;
		var startPos = mBulletLogic.transform.localPosition;
		if(targetPos.x==startPos.x)
			return;
		
		// Extends the line through the start and the target out to x = 1300. For example, start
		// (100,0) and target (200,50) give y = 50*1200/100 = 600. A vertical aim, where both x
		// values are equal, keeps the original target.
		var targetPointY = (targetPos.y-startPos.y)*(1300-startPos.x)/(targetPos.x-startPos.x);
		
		mBulletLogic.mTargetPoint.x=1300;
		mBulletLogic.mTargetPoint.y=targetPointY+startPos.y;
	}
	
	public override void Update ()
	{
		
		if(Vector3.Distance(mBulletLogic.transform.localPosition,mBulletLogic.mTargetPoint)<1f)
		{
			if(mKillCount==2)
				GameMainManager.Instance.PlayKillEffect("Kill_DoubleKill");
			else if (mKillCount==3)
				GameMainManager.Instance.PlayKillEffect("Kill_NiceShot");
			else if (mKillCount>=4)
				GameMainManager.Instance.PlayKillEffect("Kill_Great");
			
			DestroySelf();
		}
		else
		{
			mBulletLogic.MoveToPoint(mBulletLogic.mTargetPoint,mBulletLogic.mMoveSpeed * Time.deltaTime);
			TransformHelper.SetPositionZ(mBulletLogic.transform,-5);
		}
		
		UpdateCheckAttack();
		
	}
	public void UpdateCheckAttack ()
	{
		var enemys = GameMainManager.Instance.SelectEnemy (GetSelector());
		
		foreach(var a in enemys)
		{
			if(a==null)
				continue;
			
			if(!mEnemyList.Contains(a))
			{
				mEnemyList.Add(a);
				GameMainManager.Instance.AttackEnemy (a,GetAttack());
			}
		}
		foreach(var a in enemys)
		{
			if(a.mLogic.mHP<=0)
				mKillCount++;
		}
		var items = GameMainManager.Instance.mItemList.ToArray();
		foreach(var a in items)
		{
			if(!mItemList.Contains(a)&&a.mItemLogic.DistanceToPoint(mBulletLogic.transform.localPosition)<=GetSelector().mSelectRange)
			{
				mItemList.Add(a);
				a.Attacked (GetAttack());
			}
		}
	}
}
