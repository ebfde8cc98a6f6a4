/*
 * Keeps this object across scene loads when it starts in one of four named scenes, and destroys it
 * in any other scene or on quit.
 */
using UnityEngine;

public class PaymentUIRootDestroyer : MonoBehaviour {
	
	void Start()
	{
		switch(Application.loadedLevelName)
		{
		case "First Loading":
		case "Main Menu":
		case "Store Scene":
		case "Map Scene":
			DontDestroyOnLoad(gameObject); break;
		default: Destroy(gameObject);break;
		}
	}
	void OnApplicationQuit()
	{
		Destroy(gameObject);
	}
}
