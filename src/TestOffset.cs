/*
 * Holds a static speed that two OnGUI buttons change by 1; both buttons show its current value.
 * GetACX and GetACY return device tilt, or in the macOS editor stand in with the mouse position
 * mapped to -1..1.
 */
using UnityEngine;

public class TestOffset : MonoBehaviour 
{
	public static float mSpeed = 10;
	
	void Start () 
	{
	
	}
	
	void Update ()
	{
	
	}
	
	void OnGUI()
	{
		// The else-if means only one button's change is applied per GUI event.
		if( GUI.Button( new Rect(0, 0, 100, 100), mSpeed.ToString() ) )
		{
			mSpeed--;
		}
		else if( GUI.Button( new Rect(100, 0, 100, 100), mSpeed.ToString() ) )
		{
			mSpeed++;
		}
	}
	
	public static float GetACX()
	{
		if( Application.platform == RuntimePlatform.OSXEditor )
		{
			// For example, the mouse at a quarter of the screen width gives 0.25*2-1 = -0.5.
			return Input.mousePosition.x / Screen.width * 2 - 1;	
		}
		return Input.acceleration.x;
	}
	
	public static float GetACY()
	{
		if( Application.platform == RuntimePlatform.OSXEditor )
		{
			return Input.mousePosition.y / Screen.height * 2 - 1;
		}
		return  Input.acceleration.y;
	}
}
