/*
 * Decides whether the achievement button shows its tip. The base class asks HasSomethingChanged,
 * which is true while any achievement has reached its target but its reward has not yet been
 * claimed.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchieveButton : BaseButtonWithTip {
	
	/// <summary>
	/// Call when we have get a reward, but do not need to show the AchieveDialog(avoid many times showing dialogs),
	/// this method will check whether we have any finished but not get reward achievements, 
	/// and show a tip if we have then hide it.
	/// </summary>
	public void CheckToShowNewAchieveTip()
	{
		CheckToChangeInfo();
	}
	
	protected override bool HasSomethingChanged()
	{ 
		return hasNewAchieveFinished();
	}
	
	/// <summary>
	/// Claimed achievements are skipped, and an empty id list gives false.
	/// </summary>
	private bool hasNewAchieveFinished()
	{
		List<int> idList = GlobalVar.AchieveIdList;
		
		for (int index = 0; index < idList.Count; index++)
		{
			int id = idList[index];
			SAchieve achieveSave = Saver.Instance.GetAchievementSave(id);
			if (achieveSave.HasReceivedBonus) {
				continue;
			}
			StoreAchievement achieveInfo = StoreTableManager.GetAchievementInfo(id);
			if (achieveSave.FinishCount >= achieveInfo.TargetAmount) {
				return true;
			}
		}
		return false;
	}
	
	public void ShowAchievementDialog()
	{
		AchieveDialogManager.Instance.ShowAchievementDialog();
	}
}
