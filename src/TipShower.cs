/*
 * Shows a random tip from Tips.TipList in tipsLabel right away and then every 3 s.
 */
using UnityEngine;

public class TipShower : MonoBehaviour 
{
	public UILabel tipsLabel;
	private float tipTime = 3f;
	
	private string lastTip = string.Empty;
	
	void PrintTips()
	{
		foreach(string s in Tips.TipList)
		{
			Debug.Log(s);
		}
	}

	// Use this for initialization
	void Start () 
	{
		InvokeRepeating("ShowTips",0, tipTime);
	}

	void ShowTips()
	{
		if(tipsLabel!=null)
		{	
			tipsLabel.text = getRandomTip();
		}
	}
	
	string getRandomTip()
	{
		string tip = Tips.TipList[Random.Range(0, Tips.TipList.Count)];
		// The draw repeats only while it matches the last tip and a different tip exists, so a
		// list of identical tips does not recurse forever.
		if(lastTip.Equals(tip) && Tips.TipList.Exists(t => !t.Equals(tip)))
		{
			return getRandomTip();
		}
		else 
		{
			lastTip = tip;
			return tip;
		}
	}
}
