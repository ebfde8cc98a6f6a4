/*
 * Moves a rain cloud down from its start position at 200 units per second until y reaches -50,
 * then holds it there. SetCloudTime restarts the stay timer and, if the cloud is hidden, resets
 * its position and shows it again. In the last second of the stay the timer value is passed to
 * SetAlpha, and at zero the cloud hides.
 */
using UnityEngine;

public class RainCloudLogic : MoveObject2D {

	public static Vector3 Start_Position = new Vector3(0, 50, -520.0f);

	private int mStatus;

	private float mStayTime;

	void Start () {
		mStatus = 1;
	}
	
	// Update is called once per frame
	void Update () {
		switch (mStatus) {
		case 1: StatusMoveToShow(); break;
		}

		UpdateStay ();
	}

	public void SetStartPosition()
	{
		transform.localPosition = Start_Position;
	}

	void StatusMoveToShow()
	{
		TransformHelper.AddPositionY (transform, -Time.deltaTime * 200) ;

		if (transform.localPosition.y <= -50) {
			mStatus = 2;	
		}
	}

	void UpdateStay()
	{
		if (mStayTime > 0) {
			mStayTime -= Time.deltaTime;

			if(mStayTime < 1)
			{
				SetAlpha(mStayTime);
			}

			if (mStayTime <= 0) {
				gameObject.SetActive(false);
			}
		}
	}

	void SetAlpha(float alpha)
	{
		this.GetComponent<EasyMotion2D.SpriteRenderer> ().color.a = alpha;
	}

	public void SetCloudTime(float time)
	{
		SetAlpha(1.0f);

		mStayTime = time;

		if(!gameObject.activeSelf)
		{
			SetStartPosition();
			mStatus = 1;

			gameObject.SetActive(true);
		}
	}

}
