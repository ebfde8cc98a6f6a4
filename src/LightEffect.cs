/*
 * Sets a UITexture beam to a given angle and width, then moves its UV x offset to a random spot
 * every 0.05 s so the beam flickers.
 */
using UnityEngine;

public class LightEffect : MonoBehaviour {
	
	float mWidth;
	UITexture mTexture;
	
	public void Init (float angle,float width)
	{
		transform.localEulerAngles = new Vector3(0,0,angle);
		mWidth = width;
	}
	
	// Use this for initialization
	void Start () {
		mTexture = GetComponent<UITexture>();
		
		mTexture.width = (int)mWidth;
		var rect = mTexture.uvRect;
		// UV width follows pixel width over 500, so a 250-wide beam samples half of the texture
		// across.
		rect.width = mWidth/500;
		mTexture.uvRect=rect;
		
		RandomOffset();
		
		
		InvokeRepeating("RandomOffset",0,0.05f);
		
	}
	
	void RandomOffset ()
	{
		var rect = mTexture.uvRect;
		rect.x = Random.value;
		mTexture.uvRect=rect;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
