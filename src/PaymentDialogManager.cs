/*
 * Scene singleton, set in Awake, that opens and closes the payment dialog, tracks the current tab
 * panel, and toggles the confirm dialog and the buy mask. Each Show method activates the dialog
 * and selects its tab, which sets curPanel. It then has GuiAnimControl show the other two panels
 * and animate the dialog in with curPanel. Hiding resumes the game and animates out the current
 * panel. The buy mask is also cleared whenever the app resumes.
 */
using UnityEngine;

public class PaymentDialogManager : MonoBehaviour {
	
	private static PaymentDialogManager _instance;
	private GuiAnimControl animController;

	public GameObject paymentDialog;
	public UIPanel goldPanel;
	public UIPanel oilPanle;
	public UIPanel jewelPanel;

	public GameObject confirmDialog;

	/// <summary>
	/// Set by SetTabState and OnTabChanged, and read by the show and hide animations.
	/// </summary>
	private UIPanel curPanel;

	public GameObject buy_mask;
		
	public static PaymentDialogManager Instance {
		get {
			return _instance;
		}
	}

	void Awake() {
		_instance = this;
		
		// A GuiAnimControl is added at runtime if the object has none, so animController is never
		// null afterwards.
		animController = GetComponent<GuiAnimControl>();
		if (animController == null) {
			animController = gameObject.AddComponent<GuiAnimControl>();
		}
	}

	public void OnTabChanged(UIToggle toggle, UIPanel curPanel) {
		// Only the newly selected toggle updates curPanel, so the deselect event of the old tab
		// cannot overwrite it.
		if (toggle.value) {
			this.curPanel = curPanel;
		}
	}

	private UIPanel getChildPanelByType(WealthType type) {
		if (type == WealthType.Gold) {
			return goldPanel;
		} else if (type == WealthType.Oil) {
			return oilPanle;
		} else if (type == WealthType.Jewel) {
			return jewelPanel;
		} else {
			// Returns null for any type other than the three tabs.
			return null;
		}
	}

	public void HidePaymentDialog() {
		GameSetting.ResumeGame();

		// Animation
		animController.HideDialogPanelAnimately(paymentDialog, curPanel);
	}

	public void CheckToShowDialog(int res) {
		// The codes are -2 for jewel, -1 for gold and -3 for oil. Any other value, including
		// non-negative ones, falls back to the jewel tab.
		if (res == -2) {   //jewel
			ShowPaymentDialogWithJewel();
		}else if(res == -1){ //gold
			ShowPaymentDialogWithGold();
		}else if(res == -3){ //oil
			ShowPaymentDialogWithOil();
		}else{
			ShowPaymentDialogWithJewel();
		}
	}
	
	public void ShowPaymentDialogWithGold() {
		ShowPaymentDialog(WealthType.Gold);
		// These are the two panels not selected, shown alongside the selected one before the
		// dialog animates in.
		UIPanel[] otherPanels = new UIPanel[2];
		otherPanels[0] = getChildPanelByType(WealthType.Oil);
		otherPanels[1] = getChildPanelByType(WealthType.Jewel);
		animController.ShowPanels(otherPanels);
		animController.ShowDialogPanelAnimately(paymentDialog, curPanel);
	}
	
	public void ShowPaymentDialogWithOil() {
		ShowPaymentDialog(WealthType.Oil);
		UIPanel[] otherPanels = new UIPanel[2];
		otherPanels[0] = getChildPanelByType(WealthType.Gold);
		otherPanels[1] = getChildPanelByType(WealthType.Jewel);
		animController.ShowPanels(otherPanels);
		animController.ShowDialogPanelAnimately(paymentDialog, curPanel);
	}
	
	public void ShowPaymentDialogWithJewel() {
		ShowPaymentDialog(WealthType.Jewel);
		UIPanel[] otherPanels = new UIPanel[2];
		otherPanels[0] = getChildPanelByType(WealthType.Gold);
		otherPanels[1] = getChildPanelByType(WealthType.Oil);
		animController.ShowPanels(otherPanels);
		animController.ShowDialogPanelAnimately(paymentDialog, curPanel);
	}

	public void ShowPaymentDialog(WealthType type = WealthType.Gold) {
		paymentDialog.SetActive (true);
		SetTabState(type);
	}

	public void SetTabState(WealthType type) {
		// Uses the first PaymentDialog found on paymentDialog or its children.
		paymentDialog.GetComponentInChildren <PaymentDialog>().StartWithState(type);
		curPanel = getChildPanelByType(type);
	}

	public void ShowConfirmDialog()
	{
		confirmDialog.SetActive(true);
	}

	public void HideConfirmDialog()
	{
		confirmDialog.SetActive(false);
	}

	
	public void ShowBuyMask() {
		buy_mask.SetActive(true);
	}
	
	public void HideBuyMask() {
		buy_mask.SetActive(false);
	}
	
	void OnApplicationPause(bool pause) {
		// On resume the buy mask is hidden, even if no purchase callback has arrived.
		if (!pause) {
			HideBuyMask();
		}
	}
}
