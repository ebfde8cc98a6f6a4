/*
 * Draws one card of the daily reward panel. Awake works out the card's day from the object's name,
 * reads the daily-reward save and table entry, finds the child widgets and fills them. The card's
 * state follows from comparing the current cycle day with its own day, and RefreshReceiveState
 * re-reads the save and redraws the card after a reward is taken.
 */
using UnityEngine;

public class DailyRewardCard : MonoBehaviour 
{
	int RewardID = 1;
	SDailyReward RewardSave;
	StoreDailyReward RewardInfo;

	UISprite card_bg;
	UISprite reward_icon;
	UILabel reward_amount;
	UILabel reward_day;
	UILabel received_tag;
	UISprite received_mask;

	bool isOpened = false;
	bool hasReceivedReward = false;

	int GetRewardID()
	{
		return GlobalVar.GetRewardIdFrom(gameObject.name);
	}

	void Awake()
	{
		// The ID must be set first, because the table lookup on the next lines uses it.
		RewardID = GetRewardID();

		RewardSave = Saver.Instance.GetDailyRewardSave();
		RewardInfo = StoreTableManager.GetDailyRewardInfo(RewardID);
		
		InitCardInfos();
	}

	void InitCardInfos()
	{
		FindComponents();
		
		SetCardInfos();
	}

	void FindComponents()
	{
		// Every child looked up here (icon, amount, day, received_tag, mask) must exist, because
		// each result is used without a null check.
		card_bg = GetComponent<UISprite>();

		reward_icon = transform.FindChild("icon").GetComponent<UISprite>();
		reward_amount = transform.FindChild("amount").GetComponent<UILabel>();
		reward_day = transform.FindChild("day").GetComponent<UILabel>();
		received_tag = transform.FindChild("received_tag").GetComponent<UILabel>();
		received_mask = transform.FindChild("mask").GetComponent<UISprite>();
	}

	void SetCardInfos()
	{
		received_tag.text = StringTable.GetTag(StringTag.HasReceived);

		reward_icon.spriteName = RewardInfo.IconName;
		GuiTool.FixSpriteSize(reward_icon, 90);
		reward_amount.text = "x" + RewardInfo.RewardAmount;
		reward_day.enabled = true;

		int dayOfWeek = DailyRewardManager.CountDayOfWeek(RewardSave.LoginDays);
		// Earlier days are shown as opened and received, today's card follows the save's flag, and
		// later days stay masked. For example, LoginDays 10 gives day 3: card 2 is received, card
		// 3 depends on HasReceivedReward, and card 5 is masked.
		if(dayOfWeek > RewardID)
		{
			isOpened  = true;
			hasReceivedReward = true;
		}
		else if(dayOfWeek == RewardID)
		{
			isOpened = true;
			hasReceivedReward = RewardSave.HasReceivedReward;
		}
		else
		{
			isOpened = false;
			hasReceivedReward = false;
		}

		received_tag.enabled = hasReceivedReward;
		received_mask.enabled = !isOpened;

		// The light background marks only today's card while it is still unclaimed.
		card_bg.spriteName = (isOpened && !hasReceivedReward) ? "reward_card_light" : "reward_card_dark";
	}

	public void RefreshReceiveState()
	{
		RewardSave = Saver.Instance.GetDailyRewardSave();
		
		SetCardInfos();
	}
}
