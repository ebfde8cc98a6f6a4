/*
 * Scene navigation button: when clicked, it loads the map, store or main-menu scene, or goes back
 * to the previous one, through LoadingManager according to buttonType.
 */
using UnityEngine;

public class UIButtonCtrl : MonoBehaviour 
{
    public enum ButtonType
    { 
         ToMap,
         ToStore,
         ToMenu,
         Back,
    }

    public ButtonType buttonType;

	/// <summary>
	/// Receives NGUI's OnClick message. CheckToLoadScene is public, so the same navigation can also
	/// be started from code.
	/// </summary>
	void OnClick()
	{
		CheckToLoadScene ();
	}

    public void CheckToLoadScene()
    {
        switch (buttonType)
        { 
            case ButtonType.ToMap:
                ToMapScene();
                break;
            case ButtonType.ToStore:
                ToStoreScene();
                break;
            case ButtonType.ToMenu:
                ToMenuScene();
                break;
            // Back names no scene; LoadingManager decides which scene was the last one.
            case ButtonType.Back:
                BackToLastScene();
                break;
        }
    }

    void ToMapScene()
    {
        LoadingManager.Instance.LoadScene("Map Scene");
    }

    void ToStoreScene()
    {
        LoadingManager.Instance.LoadScene("Store Scene");
    }

    void ToMenuScene()
    {
        LoadingManager.Instance.LoadScene("Main Menu");
    }

    void BackToLastScene()
    {
        LoadingManager.Instance.BackToLastScene();
    }
}
