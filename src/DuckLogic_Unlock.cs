/*
 * Runs an unlock duck with no lifetime: the arrow hint shows at once, and the first tap disables
 * its collider, hides the arrow, plays the open clip and shows the unlock dialog; the duck removes
 * itself once that clip stops.
 */
using UnityEngine;

public class DuckLogic_Unlock : DuckLogicBase {

	private bool mHasGift = true;

	public override void Start ()
	{
		mGiftDuckLogic.mAnimation.Play ("LH_star_Clip");
		mGiftDuckLogic.mAnimation.PlayQueue ("LH_idle_Clip");

		GameMainManager.Instance.ShowGiftArrow (mGiftDuckLogic.transform.localPosition + new Vector3 (0, 100, -10));
	}

	public override void Update ()
	{
		if (Input.GetMouseButtonDown (0) && mHasGift) {
			if (AutoScale.GetTouchObject(GameMainManager.Instance.mMainCamera) == mGiftDuckLogic.gameObject) {
				mGiftDuckLogic.collider.enabled = false;
				mHasGift = false;

				GetGift();
			}
		}

		if (mGiftDuckLogic.mAnimation.AnimationName == "LH_open_Clip" && !mGiftDuckLogic.mAnimation.IsPlaying ()) {
			mGiftDuckLogic.DestroySelf();
		}
	}

	public void GetGift()
	{
		GameMainManager.Instance.HideGiftArrow ();

		mGiftDuckLogic.mAnimation.ClearQueue ();
		mGiftDuckLogic.mAnimation.Play ("LH_open_Clip");

		GameMainManager.Instance.ShowUnlockDialog ();
	}
}
