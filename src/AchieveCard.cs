/*
 * One row in the achievement list. InitCardInfos reads the id from the object's name, loads the
 * saved progress and table data, finds the child widgets, writes the fixed texts and then the
 * progress state. Refresh later reloads only the saved progress. CheckToReceiveBonus pays the
 * reward once, saves it, and updates this card, the dialog's counter and the button tip.
 */
using UnityEngine;

public class AchieveCard : MonoBehaviour {
	
	private UISprite icon;
	private UILabel c_name;
	private UILabel achieve_tip;
	
	private Transform progress_tran;
	private UIProgressBar progress_bar;
	private UILabel progress_label;
	
	private Transform prize;
	private UILabel prize_amount;
	private UISprite prize_icon;
	private UILabel prize_tag;
	
	private Transform receive_button;
	private UILabel receive_tag;
	
	private UILabel finish_lab;
	private UISprite finish_sign;
	
	
	private int AchieveID = 1;
	
	private SAchieve achieveSave;
	private StoreAchievement achieveInfo;
	
	
	/// <summary>
	/// Takes the text after the Achievement_ prefix, so the name must be set before InitCardInfos
	/// runs; for example, Achievement_7 gives 7.
	/// </summary>
	private int GetAchieveID()
	{
		string name = this.gameObject.name;
		string idStr = name.Substring("Achievement_".Length);
		return DefensePirateTool.StringToInt(idStr);
	}
	
	
	/// <summary>
	/// Needs InitCardInfos to have run first, because the table data and the widgets come from
	/// there.
	/// </summary>
	public void Refresh()
	{
		achieveSave = Saver.Instance.GetAchievementSave(AchieveID);
		RefreshInfos();
	}
	
	public void InitCardInfos()
	{
		//  get id
		AchieveID = GetAchieveID();
		
		achieveSave = Saver.Instance.GetAchievementSave(AchieveID);
		achieveInfo = GetAchieveInfo(AchieveID);
		
		FindChildComponents();
		SetConstantInfos();
		RefreshInfos();
	}
	
	
	private void FindChildComponents()
	{
		Transform left = transform.FindChild("left");
		icon = left.FindChild("icon").GetComponent<UISprite>();
		
		
		Transform center = transform.FindChild("center");
		c_name = center.FindChild("name").GetComponent<UILabel>();
		achieve_tip = center.FindChild("achieve_tip").GetComponent<UILabel>();
		
		Transform right = transform.FindChild("right");
		progress_tran = right.FindChild("progress");
		progress_bar = progress_tran.GetComponent<UIProgressBar>();
		progress_label = progress_tran.FindChild("progress_label").GetComponent<UILabel>();
		
		prize = right.FindChild("prize");
		prize_amount = prize.FindChild("prize_amount").GetComponent<UILabel>();
		prize_icon = prize.FindChild("prize_icon").GetComponent<UISprite>();
		prize_tag = prize.FindChild("prize_tag").GetComponent<UILabel>();
		
		receive_button = right.FindChild("Receive_Button");
		receive_tag = receive_button.FindChild("receive_tag").GetComponent<UILabel>();
		
		finish_lab = right.FindChild("finish_label").GetComponent<UILabel>();
		finish_sign = right.FindChild("finish_sign").GetComponent<UISprite>();
	}
	
	
	private void SetConstantInfos()
	{
		c_name.text = "" + AchievementDescription.GetName(AchieveID);
		achieve_tip.text = "" + AchievementDescription.GetDescription(AchieveID);
		
		prize_amount.text = "" + achieveInfo.BonusAmount;
		prize_icon.spriteName = GlobalVar.GetObjectIconName(achieveInfo.BonusType);
		
		receive_tag.text = "" + StringTable.GetTag(StringTag.Receive);
	}
	
	
	/// <summary>
	/// Pays only when the achievement is finished and still unclaimed, so repeated presses pay
	/// once.
	/// </summary>
	public void CheckToReceiveBonus()
	{
		if (!achieveSave.HasReceivedBonus && hasFinished()) {
			ReceiveBonus();
		}
	}
	
	private bool hasFinished()
	{
		return achieveSave.FinishCount >= achieveInfo.TargetAmount; 
	}
	
	private void ReceiveBonus()
	{
		//add bonus to wealth
		Wealth.Instance.Add((WealthType)achieveInfo.BonusType, achieveInfo.BonusAmount, false);
		
		//change state
		achieveSave.HasReceivedBonus = true;
		
		// The claimed flag is saved at once, before any display updates.
		SaveAchievement();
		RefreshReceivedState();
		
		//show tips
		ItemPair reward = new ItemPair();
		reward.ID = achieveInfo.BonusType;
		reward.Amount = achieveInfo.BonusAmount;
		
		TipMessageManager.Instance.ShowResult(reward);
		
		SoundPlayManager.PlaySound(ESoundName.ui_CommonButton);
		
		// Updates the dialog's finished count, which also rechecks the achievement button's tip.
		AchieveDialogManager.Instance.RefreshAchievementFinishiAmount();
	}
	
	
	private void RefreshInfos()
	{
		// Multiplying by 1f forces float division, so 3 of 5 gives 0.6 instead of 0.
		progress_bar.value = achieveSave.FinishCount * 1f / achieveInfo.TargetAmount;
		// The shown count is capped at the target, so a count of 7 against a target of 5 reads
		// 5/5.
		progress_label.text = Mathf.Min(achieveSave.FinishCount, achieveInfo.TargetAmount) + "/" + achieveInfo.TargetAmount;
		
		RefreshReceivedState();
	}
	
	private void RefreshReceivedState()
	{
		// Three display states. Claimed: only the finished label remains. Finished but unclaimed:
		// the receive button replaces the progress bar. Otherwise: the progress bar shows.
		if (achieveSave.HasReceivedBonus) {
			prize.gameObject.SetActive(false);
			progress_tran.gameObject.SetActive(false);
			receive_button.gameObject.SetActive(false);
			progress_label.gameObject.SetActive(false);
			
			finish_lab.gameObject.SetActive(true);
		}
		else {
			if (hasFinished()) {
				progress_tran.gameObject.SetActive(false);
				receive_button.gameObject.SetActive(true);
			}
			else {
				progress_tran.gameObject.SetActive(true);
				receive_button.gameObject.SetActive(false);
			}
			
			finish_lab.gameObject.SetActive(false);
		}
		
		// The icon brightness depends only on whether the target was reached, whether or not the
		// reward was claimed.
		if (hasFinished()) {
			icon.spriteName = "icon_achieve_light";
			finish_sign.spriteName = "icon_zhuangshi_light";
		}
		else {
			icon.spriteName = "icon_achieve_dark";
			finish_sign.spriteName = "icon_zhuangshi_dark";
		}
	}
	
	private void SaveAchievement()
	{
		Saver.Instance.SetAchievementSave(AchieveID, achieveSave);
		Saver.Instance.Save();
	}
	
	
	
	private StoreAchievement GetAchieveInfo(int id)
	{
		return StoreTableManager.GetAchievementInfo(id);
	}
	
}
