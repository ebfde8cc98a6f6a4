/*
 * Every frame, also in the editor, places this object horizontally at the fill edge of mFollow, 3
 * units past it and kept 12 units inside either side.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TestRight : MonoBehaviour
{
	public UISprite mFollow;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( mFollow )
		{
			float start = -mFollow.width/2;
			float end = mFollow.width/2;
			
			// For width 200 and fill 0.5, cur is 0+3 = 3; at fill 1 it is 103, which the clamp
			// cuts to 88.
			float cur = Mathf.Lerp(start, end, mFollow.fillAmount) + 3;
			cur = Mathf.Clamp(cur, -mFollow.width/2+12, mFollow.width/2-12);
			transform.SetPositionX(cur);
		}
	}
}
