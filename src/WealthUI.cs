/*
 * The scene's wealth bar: shows the player's gold, jewel and oil totals from the save. One per
 * scene (Menu, Map, Store); Wealth refreshes it after every cost or gain.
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
		RefreshWealthUI();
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
