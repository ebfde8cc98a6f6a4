/*
 * Shifts the background layer with device tilt, easing it around its starting local position.
 * Start records that position and sets the horizontal range. Each Update then moves 20% of the way
 * toward the tilted target.
 */
using UnityEngine;

public class BGLayer : MonoBehaviour {
	
	const float InitScreenWidth = 1280f;
	float RangeX = 50f;
	public float RangeY = 30f;
	
	Transform bg_layer;
	Vector3 initLocalPos;
	float aX , aY;
	Vector3 offset = Vector3.zero;

	void InitVars()
	{
		bg_layer = transform;
		initLocalPos = bg_layer.localPosition;

		UITexture tex = bg_layer.GetComponent<UITexture> ();
		// Half the texture's overflow per side: a 1480-wide texture gives (1480 - 1280) / 2 = 100,
		// while a texture 1280 wide or narrower keeps the default 50.
		float offsetX = (tex.width - InitScreenWidth) / 2;
		if(offsetX > 0)
			RangeX = offsetX;
	}
	
	void Start () {
		InitVars();
	}
	
	void Update () {
		// Dividing by 0.7 makes a 0.7 tilt reach full range; x = 0.35 gives 0.5, so 25 units with
		// the default RangeX of 50.
		aX = Input.acceleration.x / 0.7f;
		aY = Input.acceleration.y / 0.7f;
		
		aX = Mathf.Clamp(aX, -1f, 1f) * RangeX;
		aY = Mathf.Clamp(aY, -1f, 1f) * RangeY;
		
		offset = new Vector3(aX, aY, 0);
		
		bg_layer.localPosition = Vector3.Lerp(transform.localPosition, 
			initLocalPos + offset, 0.2f);
	}
}
