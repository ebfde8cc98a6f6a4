/*
 * Holds one pending wealth change and a list of callbacks. The change is a Cost or an Add on
 * Wealth.Instance, with its type and amount. SetDelegates replaces whatever was pending.
 * ExcuteAllDels applies the wealth change, runs the callbacks in order, then clears everything, so
 * each setup runs at most once through it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CostManager{
	
	private CostManager()
	{
	}
	
	private static CostManager instance = null;
	public static CostManager Instance
	{
		get {
			if(instance == null)
			{
				instance = new CostManager();
			}
			return instance;
		}
	}
	
	List<CostDelegate> costDelegates = new List<CostDelegate>(1);
	private WealthType wealthType;
	private int price;
	
	List<EventCallBack> _callBacks = new List<EventCallBack>();
	
	public bool EnableCallback = false;
	
	public void SetDelegate(bool isToCost, WealthType wealthType, int price, EventCallBack callBack)
	{
		List<EventCallBack> cbs = new List<EventCallBack>();
		cbs.Add(callBack);
		SetDelegates(isToCost, wealthType, price,cbs);
	}
	
	public void SetDelegates(bool isToCost, WealthType wealthType, int price, List<EventCallBack> callBackList)
	{
		ClearDelegates();
		this.wealthType = wealthType;
		this.price = price;
		CostDelegate cost;
		if (isToCost) {
			cost = Wealth.Instance.Cost;
		}
		else {
			cost = Wealth.Instance.Add;
		}
		costDelegates.Add(cost);
		// The list is kept by reference, so ClearDelegates also empties the caller's list.
		_callBacks = callBackList;
	}
	
	public void ClearDelegates()
	{
		costDelegates.Clear();
		// Reset values for the pending change; EnableCallback is also set back to false.
		wealthType = WealthType.Gold;
		price = 0;
		_callBacks.Clear();
		EnableCallback = false;
	}
	
	private void ExcuteCostDelegate()
	{
		if (costDelegates.Count > 0)
		{
			// Only the first delegate is used. SetDelegates clears the list before adding, so it
			// never holds more than one.
			CostDelegate del = costDelegates[0];
			if (del != null)
			{
				del(wealthType,price);
			}
		}
	}
	
	public void ExcuteCallBackDelegate()
	{
		Excute(_callBacks);
	}
	
	private void Excute(List<EventCallBack> dels)
	{
		if (dels != null)
		{
			for(int i=0; i<dels.Count; i++)
			{
				// Null lists and null entries are skipped.
				Excute(dels[i]);
			}
		}
	}
	
	private void Excute(EventCallBack del)
	{
		if (del != null)
		{
			del();
		}
	}
	
	public void ExcuteAllDels()
	{
		ExcuteCostDelegate();
		ExcuteCallBackDelegate();
		ClearDelegates();
	}
}
