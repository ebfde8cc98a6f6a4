using UnityEngine;

public class KeyBoardInput : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform != RuntimePlatform.Android)
			return;
		
		if(Application.loadedLevelName == "Main Menu")
		{
			//back键
			if(Input.GetKeyUp(KeyCode.Backspace) || Input.GetKeyUp(KeyCode.Escape))
			{
				MenuDialogManager.Instance.ShowQuitDialog();
			}
		}
		
	}
}
