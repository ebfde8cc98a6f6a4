/*
 * Every frame, sets the local rotation to mRotation degrees about z, dropping any x or y rotation.
 */
using LitJson;
using UnityEngine;

public class UniDragonComponent : MonoBehaviour 
{
	public float mRotation;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	[ExecuteInEditMode]
	void Update () 
	{
		transform.localEulerAngles = new Vector3(0,0,mRotation);
	}
}
