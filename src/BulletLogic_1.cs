/*
 * Straight-flying bullet. Each frame it moves toward the target point, and on arrival it damages
 * the enemies around it in one area hit, then returns to the pool. EffectAttack first rolls a
 * critical, which doubles damage through GetAttack and adds a popup effect and a stronger screen
 * shake. It then spawns the end effect, with extra handling for a few weapon IDs. Finally it shows
 * a kill banner based on how many selected enemies are left at zero HP or below.
 */
using UnityEngine;

public class BulletLogic_1 : BulletLogicBase {

	public float mMoveSpeed;
	
	public override void Start ()
	{
		mWeaponData = mBulletLogic.mWeaponData;
		
		mMoveSpeed = mWeaponData.mBulletSpeed;
	}
	
	public void EffectAttack ()
	{
		
		var enemys = GameMainManager.Instance.SelectEnemy (GetSelector());
		
		var enemyCount = enemys.Length;
		var isCritical=false;
		
		// Random.value lies between 0 and 1, so mCritical works as a probability. For example,
		// 0.25 gives a critical on about one shot in four.
		if( Random.value <  mWeaponData.mCritical)
		{
			isCritical=true;
			if(enemyCount>0)
			{
				GameMainManager.Instance.CreateEffectAnimation (enemys[0].transform.localPosition+new Vector3(Random.Range(-100,-50),
				                                                                                               TableManager.GetEnemyAnimation(enemys[0].mEnemyID).mHeight-30,-150),"Effect_BaoJi",1);
				GameMainManager.Instance.AttackShakeScreen (2);
			}
		}
		else 
		{
			if(enemyCount>0)
			{
				GameMainManager.Instance.AttackShakeScreen (1);
			}
		}
		
		GameMainManager.Instance.EffectAttack (GetSelector(),GetAttack(isCritical));
		
		var effect = BulletEffectLogic.CreateBulletEffectLogic(TableManager.GetWeaponAnimation(mWeaponData.mID).mEffectEnd,mBulletLogic.transform.localPosition);
		
		if(mWeaponData.mID ==101)
		{
			for(int i=0;i<2;i++)
			{
				BulletEffectLogic.CreateBulletEffectLogic(TableManager.GetWeaponAnimation(mWeaponData.mID).mEffectEnd,mBulletLogic.transform.localPosition+new Vector3(Random.Range(-50,50),
				                                                                                                                                             Random.Range(-50,50),0));
			}
		}
		else if (mWeaponData.mID == 108 || mWeaponData.mID == 110)
		{
			effect.transform.localEulerAngles = mBulletLogic.transform.localEulerAngles;
			effect.GetComponent<BulletEffectLogic>().SetMoveSpeed(mMoveSpeed);
		}
		
		var killCount=0;
		foreach(var a in enemys)
		{
			if(a.mLogic.mHP<=0)
				killCount++;
		}
		
		// A count of 2 plays one banner, 3 plays another, and 4 or more plays a third. A count of
		// 0 or 1 plays none. Enemies already at zero HP when selected also count.
		if(killCount==2)
			GameMainManager.Instance.PlayKillEffect("Kill_DoubleKill");
		else if (killCount==3)
			GameMainManager.Instance.PlayKillEffect("Kill_NiceShot");
		else if (killCount>=4)
			GameMainManager.Instance.PlayKillEffect("Kill_Great");
	}
	
	public override void Update ()
	{
		if(Vector3.Distance(mBulletLogic.transform.localPosition,mBulletLogic.mTargetPoint)<1f)
		{
			if(mBulletLogic.mHasEffect)
				EffectAttack();
			DestroySelf();
		}
		else
		{
			mBulletLogic.MoveToPoint(mBulletLogic.mTargetPoint,mMoveSpeed*Time.deltaTime);
			
			TransformHelper.SetPositionZ(mBulletLogic.transform,-5);
		}
	}
}
