/*
 * Falls until it is below the middle of the land band, then, once only, fires its effect, shows
 * the ice screen for its lifetime, pauses the level timer, and plays "Down" followed by "Lay". The
 * lifetime counts only after that.
 */
using UnityEngine;

public class ItemLogic_202 : ItemLogicBase
{
	public bool mHasEffect = false;

	public ItemLogic_202 ()
	{
	}

	public override void Start ()
	{
		InitStartMotion ();
		mHasEffect = false;
	}
	
	public override void Update ()
	{
		if (mItemLogic.transform.localPosition.y < LevelDataCenter.Instance.mLandMidY)
		{
			if (!mHasEffect)
			{
				OnEffectAttack ();
				mHasEffect = true;
				mItemLogic.mAnimationCtr.Play ("Down");
				mItemLogic.mAnimationCtr.PlayQueue ("Lay");
				GameMainManager.Instance.ActiveIce (mItemData.mLifeTime);
				GameMainManager.Instance.mLogic.mLevelRunner.PauseTime (4);
				OOAudioPlayer.Instance.PlaySound("weapon/freeze_01");
				mItemLogic.transform.SetPositionZ (mItemLogic.transform.localPosition.y / 100);
			}
		}
		else
		{
			mItemLogic.MoveUpdate (1);
		}
		if (mHasEffect)
		{
			UpdateLifeTime ();
		}
	}
}
