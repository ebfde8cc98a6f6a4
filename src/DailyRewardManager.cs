/*
 * Runs the daily reward dialog as a singleton. OnEnable switches between the close and receive
 * buttons using the save's received flag. ReceiveDailyReward grants the reward for the current
 * cycle day once, marks it received and saves. CheckToReceive then redraws that day's card and
 * shows the reward that was stored. CountDayOfWeek maps a login count onto a repeating 1 to 7
 * cycle.
 */
using UnityEngine;

public class DailyRewardManager : MonoBehaviour 
{
	//每日领取奖励计数
	private ItemPair rewardItem;
	
	private static DailyRewardManager _instance = null;
	public static DailyRewardManager Instance
	{
		get{return _instance;}
	}

	void Awake()
	{
		_instance = this;
	}

	void RefreshUI(int dayOfWeek)
	{
		// The card is found by the path "Rewards/Reward_" plus the day, so children must be named
		// Reward_1 to Reward_7.
		Transform rewardCard = transform.FindChild("Rewards/Reward_" + dayOfWeek);
		rewardCard.GetComponent<DailyRewardCard>().RefreshReceiveState();
	}

	void OnEnable()
	{
		//检查button的状态
		CheckButtonState();
	}

	void CheckButtonState()
	{
		GameObject confirmButton = transform.FindChild("Close_Button").gameObject;
		GameObject receiveButton = transform.FindChild("Receive_Button").gameObject;
		
		SDailyReward save = Saver.Instance.GetDailyRewardSave();
		// Exactly one of the two buttons is active: close once the reward is taken, receive before
		// that.
		confirmButton.SetActive(save.HasReceivedReward);
		receiveButton.SetActive(!save.HasReceivedReward);
	}

	//根据登录次数计算循环登录的周期范围1~7
	public static int CountDayOfWeek(int loginDays)
	{
		int cycle = 7;
		
		if(loginDays <= cycle && loginDays > 0)
		{
			return loginDays;
		}
		else if(loginDays > cycle)
		{
			// For example, 9 logins give (8 % 7) + 1 = 2, and 14 logins give 13 % 7 + 1 = 7. Zero
			// or negative counts fall through to day 1.
			return (loginDays - 1) % cycle + 1;
		}
		else
		{//默认1
			return 1;
		}
	}

	public void CheckToReceive()
	{
		//获取存档
		SDailyReward save = Saver.Instance.GetDailyRewardSave();
		int dayOfWeek = CountDayOfWeek(save.LoginDays);
		
		RefreshUI(dayOfWeek);
		
		// rewardItem holds whatever ReceiveDailyReward last stored, so that call has to come first
		// for the right reward to be shown.
		TipMessageManager.Instance.ShowResult(rewardItem);
	}
	
	public void ReceiveDailyReward()
	{
		//获取存档
		SDailyReward save = Saver.Instance.GetDailyRewardSave();
		
		// An already received reward is neither granted nor saved again.
		if(!save.HasReceivedReward)
		{
			int dayOfWeek = CountDayOfWeek(save.LoginDays);

			//receive reward by 'dayOfWeek'.
			rewardItem = ReceiveReward(dayOfWeek);
			
			save.HasReceivedReward = true;
			// The changed save is written back before Save, so the received flag persists.
			Saver.Instance.SetDailyRewardSave(save);
			Saver.Instance.Save();
		}
	}

	ItemPair ReceiveReward(int dayOfWeek)
	{
		StoreDailyReward dayInfo = StoreTableManager.GetDailyRewardInfo(dayOfWeek);
		
		int id = dayInfo.RewardObjectID;
		int amount = dayInfo.RewardAmount;
		
		// The reward goes to Saver directly. The returned pair is used only for display.
		Saver.Instance.ReceivePresent(id, amount, false, true, false);
		
		ItemPair item = new ItemPair{
			ID = id,
			Amount = amount
		};
	
		return item;
	}
}
