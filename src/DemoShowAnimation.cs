/*
 * Empty behaviour; neither Unity callback has a body.
 */
using UnityEngine;

public class DemoShowAnimation : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
