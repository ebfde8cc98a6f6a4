/*
 * On Start, runs a coroutine that POSTs a two-field form to a local URL and logs the response
 * text, but only when the request reports no error.
 */
using UnityEngine;
using System.Collections;

public class TestHttp : MonoBehaviour 
{

	void Start () 
	{
		StartCoroutine( StartLoad("http://localhost:8088/web"));
	}
	
	IEnumerator StartLoad( string url )
	{
		WWWForm form = new WWWForm ();
		form.AddField ("key", "1");
		form.AddField ("value", "SampleUser");
		WWW www = new WWW (url, form);
		// The coroutine pauses here until the request completes.
		yield return www;
		if (www.error == null) 
		{
			Debug.Log( www.text );
		} 
	}

	void Update ()
	{
	
	}
}
