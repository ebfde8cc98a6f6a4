/*
 * Draws a jittering lightning bolt with two LineRenderers, running from this object to a point
 * given to Init, which must be called before Start. Start turns the point into a local offset and
 * picks a segment count from the distance. RandomFlash redraws the zigzag about every 0.015 s,
 * with the end points jittered half as much as the inner points.
 */
using UnityEngine;

public class FlashLighting : MonoBehaviour {
	
	LineRenderer mLineRender;
	
	public LineRenderer mChildRender;
	
	float mTick;
	
	Vector3 mTargetPosition = Vector3.zero;
	
	int mSEG = 20;
	
	float mOffRange = 20;
	
	float mTickCount = 0.015f;
	public void Init (Vector3 pos)
	{
		mTargetPosition = pos;
	}
	
	// Use this for initialization
	void Start () {
		mLineRender = GetComponent<LineRenderer>();
		
		mTargetPosition = mTargetPosition- transform.localPosition;
		
		var d = Vector2.Distance(Vector2.zero,new Vector2(mTargetPosition.x,mTargetPosition.y));
		
		// One segment per 50 units plus five, capped at 20. For example, a distance of 400 gives
		// 13 segments, and that count also becomes the jitter range.
		mSEG = Mathf.Min((int)d/50+5,20);
		
		mOffRange = mSEG;
		
		RandomFlash();
	}
	
	// Update is called once per frame
	void Update () {
		if(mTick<mTickCount)
		{
			mTick+=Time.deltaTime;
			if(mTick>=mTickCount)
			{
				mTick=0;
				RandomFlash();
			}
			
		}
		
	}
	
	public void RandomFlash ()
	{
		mLineRender.SetVertexCount(mSEG+1);
		mChildRender.SetVertexCount(mSEG+1);
		
		Vector3 targetPoint = mTargetPosition;
		
		for(int i=0;i<=mSEG;i++)
		{
			Vector3 offset = new Vector3(Random.Range(-mOffRange/2,mOffRange/2),Random.Range(-mOffRange/2,mOffRange/2),0);
			
			if(i!=0&&i!=mSEG)
			{
				offset = new Vector3(Random.Range(-mOffRange,mOffRange),Random.Range(-mOffRange,mOffRange),0);
			}
			
			var finalPos = Vector3.Lerp(Vector3.zero,targetPoint,(float)i/(float)mSEG)+offset;
			finalPos.z=0;
			
			mLineRender.SetPosition(i,finalPos);
			mChildRender.SetPosition(i,finalPos+new Vector3(0,0,0.01f));
			
		}
	}
}
