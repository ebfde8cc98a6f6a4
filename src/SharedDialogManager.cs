/*
 * Opens and closes the offer dialogs of the persistent payment UI root. Each dialog object holds
 * its own behaviour (TimeLimitDialog, FirstChargeDialog, NewPlayerDialog), which fills itself and
 * starts its timer in OnEnable. The four benefit dialogs only show buy buttons: the single
 * BenefitPackageDialog that sells them must sit on an object active from the start, because
 * other code asks BenefitPackageDialog.Instance before any dialog opens.
 */
using UnityEngine;

public class SharedDialogManager : MonoBehaviour
{
	private static SharedDialogManager _instance;
	public static SharedDialogManager Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// Element n-1 offers benefit package n (packages 1 and 2 may share one dialog).
	/// </summary>
	public GameObject[] benefitPackageDialogs;
	public GameObject timeLimitDialog;
	public GameObject firstChargeDialog;
	public GameObject newPlayerDialog;

	private GameObject shownBenefitDialog;
	private GuiAnimControl animController;

	void Awake()
	{
		_instance = this;

		animController = GetComponent<GuiAnimControl>();
		if(animController == null)
		{
			animController = gameObject.AddComponent<GuiAnimControl>();
		}
	}

	private void ShowDialog(GameObject dialog)
	{
		dialog.SetActive(true);
		animController.ShowDialogAnimately(dialog);
	}

	private void HideDialog(GameObject dialog)
	{
		animController.HideDialogAndSetDisabled(dialog);
	}

	public void ShowBenefitPackageDialog(int n)
	{
		if(n < 1 || n > benefitPackageDialogs.Length)
		{
			Debug.LogError("Unknown benefit package: " + n);
			return;
		}
		shownBenefitDialog = benefitPackageDialogs[n - 1];
		ShowDialog(shownBenefitDialog);
	}

	public void HideBenefitPackageDialog()
	{
		if(shownBenefitDialog != null)
		{
			HideDialog(shownBenefitDialog);
			shownBenefitDialog = null;
		}
	}

	public void ShowTimeLimitDialog()
	{
		ShowDialog(timeLimitDialog);
	}

	public void HideTimeLimitDialog()
	{
		HideDialog(timeLimitDialog);
	}

	public void ShowFirstChargeDialog()
	{
		ShowDialog(firstChargeDialog);
	}

	public void HideFirstChargeDialog()
	{
		HideDialog(firstChargeDialog);
	}

	public void ShowNewPlayerDialog()
	{
		ShowDialog(newPlayerDialog);
	}

	public void HideNewPlayerDialog()
	{
		HideDialog(newPlayerDialog);
	}
}
