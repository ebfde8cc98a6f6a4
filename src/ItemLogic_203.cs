/*
 * Lands at the touch y clamped into the land band and waits there. It blows up only when an attack
 * with mCanBoom comes from an attacker within 140 units; damage and screen shake follow 0.25 s
 * after the "Boom" animation starts, and the item is destroyed when that animation ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ItemLogic_203 : ItemLogicBase
{
	private float mTargetY;
	public ItemLogic_203 ()
	{
	}

	public override void Start ()
	{
		InitStartMotion ();
		mTargetY = Mathf.Clamp (mItemLogic.mTouchPoint.y, LevelDataCenter.Instance.mLandMinY, LevelDataCenter.Instance.mLandMaxY);
	}
	
	public override void Update ()
	{
		if (mStatus == EItemStatus.Flying)
		{
			mItemLogic.MoveUpdate (1);
			// Requiring a falling speed stops the rising part of the arc from counting as a
			// landing.
			if (mItemLogic.transform.localPosition.y < mTargetY && mItemLogic.mVSpeed < 0)
			{
				ReachPosition ();
			}
		}
		else
		if (mStatus == EItemStatus.Dying)
		{
			if (!mItemLogic.mAnimationCtr.IsPlaying ())
			{
				DestroySelf ();
			}
		}
	}

	public virtual void ReachPosition ()
	{
		mItemLogic.SetMotion (0, 0, 0);
		mStatus = EItemStatus.Landing;
		ResetZ ();
		mItemLogic.mAnimationCtr.Play ("Down");
		mItemLogic.mAnimationCtr.PlayQueue ("Idle");
	}

	public override void Attacked (CAttack attackInfo)
	{
		if (!attackInfo.mCanBoom)
		{
			return;
		}
		if (mItemLogic.DistanceToObject (attackInfo.mAttacker) < 140)
		{
			// Clearing the queue keeps the queued "Idle" from replacing "Boom".
			mItemLogic.mAnimationCtr.mQueue.Clear ();
			RemoveSelf ();
			mItemLogic.StartCoroutine (StartNormalAttack ());
			mItemLogic.mAnimationCtr.Play ("Boom");
			mStatus = EItemStatus.Dying;
			OOAudioPlayer.Instance.PlaySound("weapon/oil");
		}
	}

	private IEnumerator StartNormalAttack ()
	{
		yield return new WaitForSeconds (.25f);
		GameMainManager.Instance.ShakeScreen (.01f, .5f);
		NormalAttack ();
	}
}
