/*
 * Shows a full-screen ice overlay for a given time and fades its alpha linearly from 1 to 0 as the
 * timer runs down. Activating it hides the listed other screen overlays.
 */
using UnityEngine;

public class IceLogic : MonoBehaviour {

	private SpriteRenderer mRender;

	private float mTick;
	private float mMaxTime;
	
	private Color mColor = new Color(1, 1, 1, 1);

	public GameObject[] OtherScreenObject;

	// Use this for initialization
	void Start () {
		mRender = GetComponent<SpriteRenderer>();
		
		// Stretches the sprite to fill the scaled screen size.
		transform.localScale = new Vector3 (AutoScale.mAutoWidth / mRender.sprite.rect.width, AutoScale.mAutoHeight / mRender.sprite.rect.height, 1.0f);
	}

	public void ActiveIce(float activeTime)
	{
		if (activeTime > 0) {
			if (!gameObject.activeSelf)
				gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		mMaxTime = activeTime;
		mTick = mMaxTime;

		foreach (GameObject obj in OtherScreenObject) {
			obj.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if (mTick > 0) {
			mTick -= Time.deltaTime;
			if (mTick <= 0) {
				gameObject.SetActive (false);
			}

			// Alpha is the fraction of time left, e.g. 2 s left of 8 gives 0.25.
			mColor.a = mTick / mMaxTime ;
			mRender.color = mColor;
		}
	}
}
