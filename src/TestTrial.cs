/*
 * Spins at 50 degrees per second and moves 2 units per second along its own rotating x axis, so it
 * circles. While the mouse is held, it snaps its local x and y to the touch point.
 */
using UnityEngine;

public class TestTrial : MonoBehaviour 
{
	public Camera mCamera;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Rotate( new Vector3(0, 0, Time.deltaTime * 50) );
		transform.Translate( new Vector3(Time.deltaTime*2, 0, 0) );
		
		if( Input.GetMouseButton(0) )
		{
			Vector3 touch = AutoScale.GetTouch( mCamera, mCamera.transform );
			transform.transform.localPosition = new Vector3( touch.x,touch.y, transform.transform.localPosition.z);
		}
	}
}
