/*
 * Runs a gift duck that lasts a limited time. Start raises the shared duck count and a gift event,
 * then plays an appear clip queued into idle. Each frame counts down a hint timer and a life timer
 * and checks for a tap. A tap spawns a random gift and plays the open clip. When that clip ends,
 * or the life timer runs out, DestroySelf undoes the count and the event.
 */
using UnityEngine;
using System.Collections;

public class DuckLogic_Normal : DuckLogicBase {

	private float mLifeTime;
	private float mTipTime;
	private bool mHasTip;
	/// <summary>
	/// Cleared on the first tap, which blocks further taps and stops the lifetime countdown.
	/// </summary>
	private bool mHasGift = true;

	public override void Start ()
	{
		GameMainManager.Instance.mLogic.mDuckCount ++;

		mLifeTime = 15;
		// After 6 seconds without a tap the arrow hint appears once; an untapped duck lasts 15
		// seconds.
		mTipTime = 6;

		GameMainManager.Instance.EventAddGift ();

		mGiftDuckLogic.mAnimation.Play ("LH_star_Clip");
		mGiftDuckLogic.mAnimation.PlayQueue ("LH_idle_Clip");
	}

	public override void Update ()
	{
		if (!mHasTip) {
			if (mTipTime > 0) {
				mTipTime -= Time.deltaTime;
				if (mTipTime <= 0) {
					mHasTip = true;
					GameMainManager.Instance.ShowGiftArrow (mGiftDuckLogic.transform.localPosition + new Vector3 (0, 100, -10));
				}
			}
		}
	
		if (Input.GetMouseButtonDown (0) && mHasGift) {
			if (AutoScale.GetTouchObject(GameMainManager.Instance.mMainCamera) == mGiftDuckLogic.gameObject) {
				CreateGift();
				mGiftDuckLogic.collider.enabled = false;
				mHasGift = false;

				GetGift();
			}
		}

		if (mGiftDuckLogic.mAnimation.AnimationName == "LH_open_Clip" && !mGiftDuckLogic.mAnimation.IsPlaying ()) {
			DestroySelf();
		}

		if (mHasGift) {
			if (mLifeTime > 0) {
				mLifeTime -= Time.deltaTime;
				if (mLifeTime <= 0) {
					DestroySelf ();
				}
			}
		}
	}

	void CreateGift()
	{
		GiftData gift = LevelDataCenter.Instance.GetRandomNormalGift ();
		// ID 0 becomes a burst of coins; any other ID spawns one gift object with its own gift
		// event.
		if (gift.mGiftID == 0) {
			mGiftDuckLogic.StartCoroutine(StartCreateGold(gift.mGiftCount));
		} else {
			GameMainManager.Instance.CreateGift (mGiftDuckLogic.transform.localPosition, gift);
			GameMainManager.Instance.EventAddGift ();
		}
	}

	IEnumerator StartCreateGold(int eachGold)
	{
		// Integer Random.Range excludes the top, so 4 to 7 coins, each worth eachGold, spaced 0.05
		// s apart.
		int count = Random.Range (4, 8);
		for (int i = 0; i < count; i ++) {
			GameMainManager.Instance.CreateFlyGold(mGiftDuckLogic.transform.localPosition, eachGold);
			GameMainManager.Instance.EventAddGift ();
			yield return new WaitForSeconds(0.05f);
		}
	}

	void GetGift()
	{
		GameMainManager.Instance.HideGiftArrow ();

		mGiftDuckLogic.mAnimation.ClearQueue ();
		mGiftDuckLogic.mAnimation.Play ("LH_open_Clip");
	}

	void DestroySelf()
	{
		GameMainManager.Instance.HideGiftArrow ();
		GameMainManager.Instance.EventRemoveGift ();

		GameMainManager.Instance.mLogic.mDuckCount --;
		mGiftDuckLogic.DestroySelf ();
	}
}
