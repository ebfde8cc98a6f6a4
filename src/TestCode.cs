/*
 * DemoAnimationCur fills mAnimationCurve with a random walk. It takes fifty +1 steps and fifty -1
 * steps, shuffles them, then adds 100 keys 0.01 apart in time. Update and LateUpdate are empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TestCode : MonoBehaviour
{
	public GameObject[] Prefab_List;
	public EasyMotion2D.SpriteAnimationClip[] mAnis;
	int mCount;
	public AnimationCurve mAnimationCurve = new AnimationCurve();

	private void DemoAnimationCur()
	{
		List<int> mList = new List<int>();
		for( int i = 0; i < 50; i++ )
		{
			mList.Add(1);
			mList.Add(-1);
		}
		
		for( int i = 0; i < 100; i++ )
		{
			// The int overload excludes its upper bound, so rand falls in 0 to 99 and is a valid
			// index into the 100-element list.
			int rand = Random.Range( 0, 100 );
			int tt = mList[i];
			mList[i] = mList[rand];
			mList[rand] = tt;
		}
		
		// Existing keys are cleared first, so repeated calls do not pile up keys.
		mAnimationCurve.keys = new Keyframe[0];
		int start = 10;
		for( int i = 0; i < 100; i++ )
		{
			// Each key records the value before the step is added, so the first key is always 10
			// at time 0.
			Keyframe mFrame = new Keyframe(i*0.01f, start);
			mAnimationCurve.AddKey(mFrame);
			
			int ran = Random.Range(-1,2);
			start += mList[i];
		}
	}
	
	private void Update()
	{
		
	}
	
	private void LateUpdate()
	{
		
	}
}
