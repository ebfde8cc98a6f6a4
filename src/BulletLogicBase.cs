/*
 * Base class for per-weapon bullet behaviours. The factory calls Init to bind the owning
 * BulletLogic, which then calls OnStart once and Update every frame. Subclasses override Start and
 * Update. GetAttack and GetSelector each build their object on first use and return the same
 * instance afterwards.
 */
using UnityEngine;

public class BulletLogicBase
{	
	public BulletLogic mBulletLogic;

	public CAttack mAttackInfo;
	public CSelector mSelector;
	
	public CWeapon mWeaponData;
	
	public int mAttack;
	
	public void Init (BulletLogic bulletLogic)
	{
		mBulletLogic = bulletLogic;
		mAttack = mBulletLogic.mWeaponData.mAttack;
	}
	
	/// <summary>
	/// Gets the attack.
	/// </summary>
	/// <returns>
	/// The attack.
	/// </returns>
	/// <param name='isCritical'>
	/// Whether it is critical effect.
	/// </param>
	public virtual CAttack GetAttack(bool isCritical=false)
	{
		if(mAttackInfo == null)
		{
			mAttackInfo = new CAttack();
			mAttackInfo.mAttacker = mBulletLogic.gameObject;
			mAttackInfo.mAttackerType = EAttackerType.Weapon;
			mAttackInfo.mAttackAlgorithm = EAttackAlgorithm.Fixed;
			mAttackInfo.mAttack = mBulletLogic.mWeaponData.mAttack*(isCritical?2:1);
			mAttackInfo.mCanBoom = mBulletLogic.mWeaponData.CanBoom;
			mAttackInfo.mEffectType = mBulletLogic.mWeaponData.mEffectType;
			mAttackInfo.mEffectTime = mBulletLogic.mWeaponData.mEffectTime;
			mAttackInfo.mEffectRate = mBulletLogic.mWeaponData.mEffectRate;
			mAttackInfo.mEffectArg1 = mBulletLogic.mWeaponData.mEffectArg1;
		}
		// Damage is rewritten on every call because isCritical can differ from call to call. For
		// example, a weapon attack of 30 gives 60 on a critical and 30 on the next normal call.
		// Earlier callers hold this same object, so they see the change too.
		mAttackInfo.mAttack = mBulletLogic.mWeaponData.mAttack*(isCritical?2:1);
		return mAttackInfo;
	}
	
	public virtual CSelector GetSelector()
	{
		if(mSelector == null)
		{
			mSelector = new CSelector();
			mSelector.mIsSort=true;
			mSelector.mDistanceType=GameMainManager.Distance_Middle;
			mSelector.mSelectRange = mBulletLogic.mWeaponData.mHurtRange;
			// This reads the mWeaponData field of this class, which subclasses fill in Start, so
			// the first GetSelector call must come after Start.
			mSelector.mEnemyPositionMask = TableManager.GetMask("Weapon_"+mWeaponData.mID);
		}
		
		// The search centre follows the bullet's current position on every call.
		mSelector.mTargetPoint = mBulletLogic.transform.localPosition;
		return mSelector;
	}
	
	public void InitBullet ()
	{
		mBulletLogic.InitBullet();
	}
	
	public void OnStart ()
	{
		Start();
	}
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
	}
	
	public void DestroySelf ()
	{
		mBulletLogic.DestroySelf();
	}
}
