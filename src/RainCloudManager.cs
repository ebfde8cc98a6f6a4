/*
 * Creates one rain cloud under the Anchor_Top object on first use and forwards stay-time requests
 * to it, so callers need not create it themselves.
 */
using UnityEngine;

public class RainCloudManager {

	public static RainCloudLogic Instance = null;

	private static void CheckInstance()
	{
		if (Instance == null) {
			GameObject cloud = ResourcesLoader.CreateObject("Animation_RainCloud");
			cloud.transform.parent = GameObject.Find("Anchor_Top").transform;
			cloud.transform.localScale = Vector3.one;
			Instance = cloud.GetComponent<RainCloudLogic>();
			Instance.SetStartPosition();
		}
	}

	public static void SetCloudTime(float time)
	{
		CheckInstance();

		Instance.SetCloudTime(time);
	}
}
