/*
 * Lands at the clamped touch y and then repeats its effect every mCDTime seconds. The lifetime
 * counts from Start, including the flight.
 */
using UnityEngine;

public class ItemLogic_204 : ItemLogicBase
{
	private float mEffectTick = 0f;
	private float mTargetY;
	
	public ItemLogic_204 ()
	{
	}

	public override void Start ()
	{
		InitStartMotion ();
		mEffectTick = 0;
		mTargetY = Mathf.Clamp (mItemLogic.mTouchPoint.y, LevelDataCenter.Instance.mLandMinY, LevelDataCenter.Instance.mLandMaxY);
	}
	
	public override void Update ()
	{
		if (mStatus == EItemStatus.Flying)
		{
			mItemLogic.MoveUpdate (1);
			if (mItemLogic.transform.localPosition.y < mTargetY && mItemLogic.mVSpeed < 0)
			{
				ReachPosition ();
			}
		}
		UpdateEffectTick ();
		UpdateLifeTime ();
	}

	public void UpdateEffectTick ()
	{
		// The tick stays at 0 until ReachPosition, so nothing fires in flight; with a CD of 2, the
		// first effect comes 2 s after landing.
		if (mEffectTick > 0)
		{
			mEffectTick -= Time.deltaTime;
			if (mEffectTick <= 0)
			{
				OnEffectAttack ();
				mEffectTick = mItemData.mCDTime;
			}
		}
	}
	
	public virtual void ReachPosition ()
	{
		mEffectTick = mItemData.mCDTime;
		mItemLogic.SetMotion (0, 0, 0);
		mStatus = EItemStatus.Effecting;
		mItemLogic.mAnimationCtr.Play ("Down");
		mItemLogic.mAnimationCtr.PlayQueue ("Stand");
		mItemLogic.transform.SetPositionZ (3);
	}
}
