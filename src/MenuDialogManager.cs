/*
 * Singleton that opens and closes the main menu dialogs through a GuiAnimControl on the same
 * object. Each show call activates its dialog before handing it to the controller to animate in.
 * Each hide call only passes the dialog to the controller. The setting dialog uses the
 * controller's panel variant together with developerPanel.
 */
using UnityEngine;

public class MenuDialogManager : MonoBehaviour
{
	private GuiAnimControl animController;

	public GameObject dailyRewardDialog;
    public GameObject settingDialog;
    public UIPanel developerPanel;
    public GameObject aboutDialog;
    public GameObject quitDialog;

	private static MenuDialogManager _instance = null;
	public static MenuDialogManager Instance
	{
		get{return _instance;}
	}

	void Awake()
	{
		_instance = this;
		
		animController = GetComponent<GuiAnimControl>();
		
		// The controller is added when missing, so the show and hide methods never need a null
		// check.
		if(animController == null)
		{
			animController = gameObject.AddComponent<GuiAnimControl>();
		}
	}

    public void ShowDailyRewardDialog()
    {
        // The dialog is activated before the animation starts, so the controller gets an active
        // object.
        dailyRewardDialog.SetActive(true);
        animController.ShowDialogAnimately(dailyRewardDialog);
    }
    public void HideDailyRewardDialog()
    {
        animController.HideDialogAndSetDisabled(dailyRewardDialog);
    }

    public void ShowSettingDialog()
    {
        settingDialog.SetActive(true);
        animController.ShowDialogPanelAnimately(settingDialog, developerPanel);
    }
    public void HideSettingDialog()
    {
        animController.HideDialogPanelAnimately(settingDialog, developerPanel);
    }

    public void ShowAboutDialog()
    {
        aboutDialog.SetActive(true);
        animController.ShowDialogAnimately(aboutDialog);
    }
    public void HideAboutDialog()
    {
        animController.HideDialogAndSetDisabled(aboutDialog);
    }

    public void ShowQuitDialog()
    {
        quitDialog.SetActive(true);
        animController.ShowDialogAnimately(quitDialog);
    }
    public void HideQuitDialog()
    {
        animController.HideDialogAndSetDisabled(quitDialog);
    }
}
