/*
 * Waits half a second after a dialog button is clicked, then asks RecommendDialogManager for a
 * follow-up dialog chosen by button type. Login_Off goes straight to the menu check. Package
 * buttons go to the before-pay check when IsToPay is true; otherwise they use the check for the
 * currently loaded scene.
 */
using UnityEngine;

/// <summary>
/// Shows the recommend dialogs after a dialog button is clicked.
/// </summary>
public class DialogButtonTrigger : MonoBehaviour {

	public enum ButtonType {
		Login_Off,
		BPackage1_Off,
		BPackage2_Off,
		BPackage3_Off,
		BPackage4_Off,
	}
	public ButtonType btn_type;
	private const float DialogAnimateTime = 0.5f;

	void OnClick()
	{
		SendMessage();
	}

	public void SendMessage()
	{
		// Invoke finds the method by its name string, so renaming InvokedMethod breaks the delayed
		// call without a compile error.
		Invoke("InvokedMethod", DialogAnimateTime);
	}

	private void InvokedMethod()
	{
		switch (btn_type) 
		{
		case ButtonType.Login_Off:
			RecommendDialogManager.Instance.CheckToShowDialogInMenu();
			break;
		case ButtonType.BPackage1_Off:
		case ButtonType.BPackage2_Off:
		case ButtonType.BPackage3_Off:
		case ButtonType.BPackage4_Off:
			if(RecommendDialogManager.Instance.IsToPay())
			{
				RecommendDialogManager.Instance.CheckToShowDialogBeforePay();
			}else if(Application.loadedLevelName == "Main Menu"){
				RecommendDialogManager.Instance.CheckToShowDialogInMenu();
			}else if(Application.loadedLevelName == "Map Scene"){
				RecommendDialogManager.Instance.CheckToShowDialogInMap();
			}else if(Application.loadedLevelName == "Store Scene"){
				RecommendDialogManager.Instance.CheckToShowDialogInStore();
			}
			break;
		default:
			break;
		}
	}
}
