/*
 * Fits the NGUI UIRoot on this object to a 1280×640 design size and stores the resulting virtual
 * screen size in the static mAutoWidth and mAutoHeight. Start seeds the stored size, CheckScreen
 * compares it with the real screen, and ScaleScreen recomputes. The static helpers map the mouse
 * position into a transform's local space or to the collider under it.
 */
using UnityEngine;

public class AutoScale : MonoBehaviour {

	int mScreenWidth;
	int mScreenHeight;

	public EAutoScaleType mScaleType = EAutoScaleType.Height;

	static int SCREEN_WIDTH = 1280;
	static int SCREEN_HEIGHT = 640;

	public static int mAutoWidth = SCREEN_WIDTH;
	public static int mAutoHeight = SCREEN_HEIGHT;

	UIRoot root;

	// Use this for initialization
	void Start () {
		// Seeding with the design size means ScaleScreen runs only when the real screen differs
		// from 1280×640.
		mScreenWidth = SCREEN_WIDTH;
		mScreenHeight = SCREEN_HEIGHT;
		root = gameObject.GetComponent<UIRoot>();
		CheckScreen();
	}

	void ScaleScreen()
	{

		if(mScaleType == EAutoScaleType.All)
		{
			// Screens narrower than 2:1 keep the design width and grow the height: 1024×768 gives
			// 1280*768/1024 = 960, with integer division truncating.
			if((float)Screen.width/(float)Screen.height < (float)SCREEN_WIDTH/(float)SCREEN_HEIGHT)
			{
				root.manualHeight = SCREEN_WIDTH*Screen.height/Screen.width;
				mAutoWidth = SCREEN_WIDTH;
				mAutoHeight = SCREEN_WIDTH*Screen.height/Screen.width;
			}
			else 
			{
				root.manualHeight = SCREEN_HEIGHT;
				mAutoWidth = SCREEN_HEIGHT*Screen.width/Screen.height;
				mAutoHeight = SCREEN_HEIGHT;
			}

		}
		else if(mScaleType == EAutoScaleType.Width)
		{
			root.manualHeight = SCREEN_WIDTH*Screen.height/Screen.width;
			mAutoWidth = SCREEN_WIDTH;
			mAutoHeight = SCREEN_WIDTH*Screen.height/Screen.width;
		}
		else if(mScaleType == EAutoScaleType.Height)
		{
			// Height mode updates only the statics and leaves root.manualHeight unchanged;
			// 1920×1080 gives a width of 640*1920/1080 = 1137.
			mAutoHeight = SCREEN_HEIGHT;
			mAutoWidth = SCREEN_HEIGHT*Screen.width/Screen.height;
		}

	}
	
	void CheckScreen()
	{
		if(mScreenWidth != Screen.width || mScreenHeight != Screen.height)
		{
			mScreenWidth = Screen.width;
			mScreenHeight = Screen.height;
			ScaleScreen();
		}
		
	}
	// Update is called once per frame
	void Update () {


	}


	public static Vector3 GetTouch(Camera viewCamera, Transform trans)
	{

		Vector3 worldPoint = viewCamera.ScreenToWorldPoint(Input.mousePosition);	
		return trans.InverseTransformPoint(worldPoint);
				
	}

	public static GameObject GetTouchObject(Camera viewCamera)
	{
		GameObject go = null;
	
		RaycastHit hit;
		Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
		
		// go stays null when the ray hits no collider within 10000 units.
		if (Physics.Raycast(ray, out hit, 10000)) {
			go = hit.collider.gameObject;

			
		} 
		return go;
	}



}
