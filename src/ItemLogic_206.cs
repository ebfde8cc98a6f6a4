/*
 * Lands at the clamped touch y and plays "Down". When that animation ends, it moves to z 10 and
 * turns on the poison screen, clearing the animation name so this happens only once. After
 * landing, it fires its effect every mCDTime seconds until its lifetime ends, and the poison
 * screen is then turned off.
 */
using UnityEngine;

public class ItemLogic_206 : ItemLogicBase
{
	private float mEffectTick = 0f;
	private bool mHasEffect = false;
	private float mTargetY;
	public float mNextPopTick = 0f;
	
	public ItemLogic_206 ()
	{
	}

	public override void Start ()
	{
		mEffectTick = mItemData.mCDTime;
		InitStartMotion ();
		mHasEffect = false;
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
		if (mHasEffect)
		{
			if (mEffectTick > 0)
			{
				mEffectTick -= Time.deltaTime;
				if (mEffectTick <= 0)
				{
					OnEffectAttack ();
					mEffectTick = mItemData.mCDTime;
				}
			}
			UpdateLifeTime ();
		}
		
		if (!mItemLogic.mAnimationCtr.IsPlaying () && mItemLogic.mAnimationCtr.mPlayingAnimation == "Down")
		{
			mItemLogic.transform.SetPositionZ (10);
			mItemLogic.mAnimationCtr.mPlayingAnimation = string.Empty;
			GameMainManager.Instance.Screen_Posion.ActivePoision ();
		}
	}
	
	public virtual void ReachPosition ()
	{
		// The guard keeps repeated landing checks from restarting "Down".
		if (!mHasEffect)
		{
			mHasEffect = true;
			mItemLogic.mAnimationCtr.Play ("Down");
			mStatus = EItemStatus.Effecting;
		}
	}
	
	public override void OnEndLifeTime ()
	{
		base.OnEndLifeTime ();
		GameMainManager.Instance.Screen_Posion.DeactivePoision ();
	}
}
