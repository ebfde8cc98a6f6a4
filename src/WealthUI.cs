/*
 * The scene's wealth bar: shows the player's gold, jewel and oil totals from the save. One per
 * scene (Menu, Map, Store); Wealth refreshes it after every cost or gain. While it is shown, spent
 * oil comes back over time.
 */
using UnityEngine;

public class WealthUI : MonoBehaviour
{
	private static WealthUI _instance;
	public static WealthUI Instance
	{
		get { return _instance; }
	}

	public UILabel gold_lab;
	public UILabel jewel_lab;
	public UILabel oil_lab;

	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		RecoverOil();
		RefreshWealthUI();
		InvokeRepeating("CountRecoveryTime", 1f, 1f);
	}

	// Counts down the seconds to the next oil; at zero the oil is counted again.
	private void CountRecoveryTime()
	{
		if(--GlobalVar.remain_Time <= 0)
		{
			RecoverOil();
		}
	}

	// Oil below Max_Recovery_Oil comes back one per RecoveryTime seconds since the last save time.
	private void RecoverOil()
	{
		GlobalVar.ResetRemainTime();
		if(Saver.Instance.MyTotal_Oil >= GlobalVar.Max_Recovery_Oil)
		{
			return;
		}
		System.DateTime lastTime = Saver.Instance.GetLastSaveTime();
		int passed = (int)(System.DateTime.Now - lastTime).TotalSeconds;
		int amount = Mathf.Min(passed / GlobalVar.RecoveryTime, GlobalVar.Max_Recovery_Oil - Saver.Instance.MyTotal_Oil);
		if(amount > 0)
		{
			Saver.Instance.SaveLastSaveTime(lastTime.AddSeconds(amount * GlobalVar.RecoveryTime));
			Wealth.Instance.Add(WealthType.Oil, amount);
		}
		GlobalVar.remain_Time -= passed % GlobalVar.RecoveryTime;
	}

	public void RefreshWealthUI()
	{
		SetValue(gold_lab, Saver.Instance.MyTotal_Gold);
		SetValue(jewel_lab, Saver.Instance.MyTotal_Jewel);
		SetValue(oil_lab, Saver.Instance.MyTotal_Oil);
	}

	private void SetValue(UILabel lab, int value)
	{
		if(lab != null)
		{
			lab.text = "" + value;
		}
	}
}
