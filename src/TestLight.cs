/*
 * While the left mouse button is held, redraws two line renderers each frame. Each draws a jagged
 * line of SEG+1 points from the local origin to the touch point, with the child copy placed at
 * z+1.
 */
using UnityEngine;

public class TestLight : MonoBehaviour 
{
	const int SEG = 20;
	private LineRenderer mLineRender;
	public LineRenderer mChildRender;
	
	// Use this for initialization
	void Start () 
	{
		mLineRender = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( Input.GetMouseButton(0) )
		{
			// 21 points means SEG+1, which is what indices 0 to SEG need.
			mLineRender.SetVertexCount(21);
			mChildRender.SetVertexCount(21);
			Vector3 mLight = AutoScale.GetTouch( GameMainManager.Instance.mMainCamera, transform );
			for( int i = 0; i <= SEG; i++ )
			{
				Vector3 ran = Vector3.zero;
				// Both endpoints stay fixed, so the line always starts at the origin and ends
				// exactly at the touch point.
				if( i != 0 && i != SEG )
					ran = new Vector3( Random.Range(-SEG, SEG), Random.Range(-SEG, SEG), 0 );
				// Integer Random.Range gives offsets from -20 to 19; i/SEG spaces the points
				// evenly, for example i=10 sits halfway.
				Vector3 mPos = Vector3.Lerp( Vector3.zero, mLight, i/(float)SEG ) + ran;
				mPos.z = 0;
				mLineRender.SetPosition( i, mPos  );
				mChildRender.SetPosition( i, mPos + new Vector3(0,0,1)  );
			}
		}
	}
}
