/*
 * Full-screen rain overlay that fades in while a 13-second timer runs and fades out after it, at
 * one alpha unit per second each way. It deactivates once fully transparent.
 */
using UnityEngine;

public class ScreenRainLogic : MonoBehaviour {

	private float mRainTime;

	public GameObject[] OtherScreenObject;

	private SpriteRenderer mRender;

	public void ActiveRain()
	{
		mRainTime = 13;

		if (!gameObject.activeSelf) {
			mRender = GetComponent<SpriteRenderer>();
			gameObject.SetActive (true);
			// A newly shown overlay starts transparent so it can fade in; one already visible only
			// has its timer reset to 13.
			mRender.color = new Color(1, 1, 1, 0);
		}

		foreach (GameObject obj in OtherScreenObject) {
			obj.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		mRender = GetComponent<SpriteRenderer>();

		// Stretches the sprite to cover the scaled screen.
		transform.localScale = new Vector3 (AutoScale.mAutoWidth / mRender.sprite.rect.width, AutoScale.mAutoHeight / mRender.sprite.rect.height, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (mRainTime > 0) {
			mRainTime -= Time.deltaTime;
		}

		if (mRainTime > 0 && gameObject.activeSelf) {
			if (mRender.color.a < 1)
			{
				mRender.color = new Color(1, 1, 1, mRender.color.a + Time.deltaTime);
			}
		}
		if (mRainTime <= 0 && gameObject.activeSelf) {
			if(mRender.color.a > 0)
			{
				mRender.color = new Color(1, 1, 1, mRender.color.a - Time.deltaTime);
			}
			if(mRender.color.a <= 0)
				gameObject.SetActive(false);
		}
	}
	
}
