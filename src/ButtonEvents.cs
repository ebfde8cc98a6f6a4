/*
 * Holds menu button handlers; QuitGame logs and asks the application to quit.
 */
using UnityEngine;

public class ButtonEvents : MonoBehaviour {
	    

    #region functions for menu ui button event.
	    
    public void QuitGame()
    {
        Debug.Log("QuitGame()");
        Application.Quit();
    }

    #endregion


	
}
