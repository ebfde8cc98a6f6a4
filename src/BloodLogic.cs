/*
 * Shows a sprite over the view that pulses its material's "_ClipValue" while the value given to
 * SetValue is under 0.2, and deactivates it at 0.2 or above. SetValue sets the pulse range, and
 * Update moves the value back and forth between the two bounds at 0.8 per second. The sprite is
 * made fully transparent whenever any object in mOtherEffects is active.
 */
using UnityEngine;

public class BloodLogic : MonoBehaviour {
	Material mat;
	SpriteRenderer mRender;
	// Use this for initialization
	void Start () {
		mat = GetComponent<SpriteRenderer>().material;
		mRender = GetComponent<SpriteRenderer>();
		transform.localScale = new Vector3(AutoScale.mAutoWidth, AutoScale.mAutoHeight, 1);
	}
	
	bool mFading;
	float mStartValue;
	float mValue;
	float mEndValue = 1;
	int mSign = 1;

	Color Alpha0 = new Color(1, 1, 1, 0);
	public GameObject[] mOtherEffects;
	bool IsOtherEffectActive () {
		foreach (GameObject g in mOtherEffects) {
			if (g.activeSelf) {
				return true;
			}
		}
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		if (mFading) {
			// mSign sets the direction: +1 rises toward mEndValue and -1 falls toward mStartValue,
			// and it flips at each bound.
			mValue += Time.deltaTime * mSign * 0.8f;
			if (mSign == 1) {
				if (mValue > mEndValue) {
					mValue = mEndValue;
					mSign = -1;
				}
			} else {
				if (mValue < mStartValue) {
					mValue = mStartValue;
					mSign = 1;
				}
			}
			mat.SetFloat("_ClipValue", mValue);
		}
		if (IsOtherEffectActive()) {
			mRender.color = Alpha0;
		} else {
			mRender.color = Color.white;
		}
	}
	
	public void SetValue (float v) {
		if (v < 0.2f) {
			if (!gameObject.activeSelf) {
				gameObject.SetActive(true);
			}
			mFading = true;
			// A lower v gives a lower range, which is always 0.3 wide; v = 0.1 gives end 0.8 and
			// start 0.5.
			mEndValue = 0.6f + v * 2;
			mStartValue = mEndValue - 0.3f;
			// Keeps the current value inside the new range, so the pulse goes on from nearby
			// instead of restarting.
			mValue = Mathf.Clamp(mValue, mStartValue, mEndValue);
		} else {
			if (gameObject.activeSelf) {
				gameObject.SetActive(false);
			}
			mFading = false;
		}
	}
}
