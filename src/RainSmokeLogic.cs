using UnityEngine;

public class RainSmokeLogic : MonoBehaviour {

	private float mShowTime;

	public void ActiveSmoke(float time)
	{
		mShowTime = time;
		gameObject.SetActive (true);
	}


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (mShowTime > 0) {
						mShowTime -= Time.deltaTime;
				}

		if (mShowTime <= 0 && gameObject.activeSelf
		    && this.GetComponent<UITexture>().alpha < 0.05f) {
						gameObject.SetActive (false);
				}
	}
	
}
