/*
 * A Confirm button calls CostManager.ExcuteAllDels and then hides the confirm dialog; Cancel, the
 * default, only hides it.
 */
using UnityEngine;

public class ConfirmAction : MonoBehaviour 
{
	public ButtonType buttonType = ButtonType.Cancel;
	public enum ButtonType
	{
		Confirm = 0,
		Cancel = 1
	}

	private void OnClick()
	{
		if (buttonType == ButtonType.Confirm)
		{
			CostManager.Instance.ExcuteAllDels();
		}
		PaymentDialogManager.Instance.HideConfirmDialog();
	}
}
