/*
 * Shows and hides the achievement dialog through GuiAnimControl, and keeps its finished counter
 * and the achievement button's tip up to date. Other classes reach it through the static Instance
 * set in Awake.
 */
using UnityEngine;

public class AchieveDialogManager : MonoBehaviour {
	
	private static AchieveDialogManager _instance = null;
	public static AchieveDialogManager Instance
	{
		get {
			return _instance;
		}
	}
	
	private GuiAnimControl animController;
	
	public GameObject achieveDialog;
	public UILabel finish_amount_lab;
	public UILabel finish_tag;
	public UIPanel contentPanel;
	
	private AchieveButton achieveBtn;
	
	void Awake()
	{
		// Instance stays null until Awake runs, and the last instance to wake replaces any earlier
		// one.
		_instance = this;
		
		animController = gameObject.GetComponent<GuiAnimControl>();
		if (animController == null)
		{
			animController = gameObject.AddComponent<GuiAnimControl>();
		}
	}
	
	public void ShowAchievementDialog()
	{
		RefreshAchievementFinishiAmount();
		animController.ShowDialogPanelAnimately(achieveDialog, contentPanel);
	}
	
	public void HideAchievementDialog()
	{
		animController.HideDialogPanelAnimately(achieveDialog, contentPanel);
	}
	
	public void RefreshAchievementFinishiAmount()
	{
		if (finish_tag != null) {
			finish_tag.text = "" + StringTable.GetTag(StringTag.Finish);
		}
		
		if (finish_amount_lab != null) {
			// Shown as finished count over the number of ids, for example 3/12.
			int finishedAmount = Saver.Instance.GetFinishedAchieveAmount();
			int allAmount = GlobalVar.AchieveIdList.Count;
			
			finish_amount_lab.text = finishedAmount + "/" + allAmount;
		}

		RefreshAchieveBtnInfo();
	}
	
	private void RefreshAchieveBtnInfo()
	{
		// The button is looked up by the object name Achieve_Button when first needed and then
		// cached. While it is missing, the lookup and the error repeat on every call.
		if (achieveBtn == null) {
			GameObject obj = GameObject.Find("Achieve_Button");
			if (obj != null) {
				achieveBtn = obj.GetComponent<AchieveButton>();
			}
			else {
				Debug.LogError("Can not find the Achieve_Button, check the button name!");
			}
		}
		
		if (achieveBtn != null) {
			achieveBtn.CheckToShowNewAchieveTip();
		}
	}
	
}
