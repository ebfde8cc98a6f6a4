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
}
