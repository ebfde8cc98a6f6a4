/*
 * Poison overlay with a reference count. The first ActivePoision shows it and arms a pop timer;
 * later calls only raise the count. DeactivePoision hides it once the count reaches zero or below.
 * While the timer is armed, Update spawns a poison effect at a random point every 0.1 to 0.3 s.
 */
using UnityEngine;

public class ScreenPoisonLogic : MonoBehaviour {

	private float mNextPopTick;

	public int mPoisionCount;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (mNextPopTick > 0) {
			mNextPopTick -= Time.deltaTime;
			if(mNextPopTick <= 0)
			{
				mNextPopTick = Random.Range(0.1f, 0.3f);
				CreatePop();
			}
		}
	}

	public void CreatePop()
	{
		Vector3 pos = new Vector3(Random.Range(350, 1280), Random.Range(0, LevelDataCenter.Instance.mLandMaxY), 0);
		
		pos.z = pos.y / 100;
		GameMainManager.Instance.CreateEffectAnimation (pos, "Animation_Duqi", 1);
	}

	public void ActivePoision()
	{
		if (mPoisionCount == 0)
		{
			OnActivePoision();
		}
		mPoisionCount ++;
	}

	private void OnActivePoision()
	{
		mNextPopTick = Random.Range(0.1f, 1f);
		gameObject.SetActive(true);
	}

	public void DeactivePoision()
	{
		mPoisionCount --;
		if ( mPoisionCount <= 0)
		{
			OnDeactivePoision();
		}
	}

	private void OnDeactivePoision()
	{
		gameObject.SetActive (false);
		mNextPopTick = 0;
	}

}
