using System;

public class CheckTime
{
	/// <summary>
	/// True when today's first login time in the save is from an earlier (or later) day.
	/// </summary>
	public static bool CheckIfNewDay()
	{
		return Saver.Instance.GetFirstLoginTimeOfToday().Date != DateTime.Now.Date;
	}

	/// <summary>
	/// At the first start of a day: one more login day with its reward waiting, a new lottery board with its free
	/// draws, the map's offers and the time-limited offer open again, and today's first login time saved.
	/// </summary>
	public static void CheckNewDay()
	{
		if (!CheckIfNewDay())
			return;
		SDailyReward daily = Saver.Instance.GetDailyRewardSave();
		daily.LoginDays++;
		daily.HasReceivedReward = false;
		Saver.Instance.SetDailyRewardSave(daily);
		GameEventManager.LoginDays(daily.LoginDays);
		LotteryDataManager.Instance.SetTotalNewLotteryItemsAndSave();
		Saver.Instance.ResetRecDialogInMap();
		Saver.Instance.SetFirstLoginTimeOfToday(DateTime.Now, false);
		Saver.Instance.ResetTimeLimitPackageCount();
	}
}
