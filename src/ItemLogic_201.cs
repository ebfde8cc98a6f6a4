/*
 * Moves an item along its launch motion until its x passes the touch point, then explodes once. It
 * plays "Bom2" when the item is above the land band or the selector finds enemies, and "Bom"
 * otherwise. The item is destroyed when that animation ends.
 */
using System;
using UnityEngine;

public class ItemLogic_201 : ItemLogicBase
{
	private bool isEffect = false;
	public DateTime mBomStartTime;
	
	public ItemLogic_201 ()
	{
	}

	public override void Start ()
	{
		InitStartMotion ();
		// Depth comes from the touch y, so y 250 gives z 2.5.
		mItemLogic.transform.SetPositionZ (mItemLogic.mTouchPoint.y / 100);
	}

	public override void Update ()
	{
		if (!isEffect)
		{
			mItemLogic.MoveUpdate (1);
			if (mItemLogic.transform.localPosition.x > mItemLogic.mTouchPoint.x)
			{
				ReachPosition ();
			}
		}
		// The substring test matches both "Bom" and "Bom2".
		if (mItemLogic.mAnimationCtr.mPlayingAnimation.Contains ("Bom"))
		{
			if (!mItemLogic.mAnimationCtr.IsPlaying ())
			{
				DestroySelf ();
			}
		}
	}

	public virtual void ReachPosition ()
	{
		OnEffectAttack ();
	}

	public override void EffectAttack ()
	{
		GameMainManager.Instance.ShakeScreen (.01f, .5f);
		isEffect = true;
		NormalAttack ();
		if (mItemLogic.transform.localPosition.y > LevelDataCenter.Instance.mLandMaxY || GameMainManager.Instance.SelectEnemy (GetSelector ()).Length > 0)
		{
			mItemLogic.mAnimationCtr.Play ("Bom2");
			mItemLogic.transform.SetPositionZ (-3);
		}
		else
		{
			mBomStartTime = DateTime.Now;
			mItemLogic.mAnimationCtr.Play ("Bom");
		}
		RemoveSelf ();
		OOAudioPlayer.Instance.PlaySound("weapon/201");
	}
}
