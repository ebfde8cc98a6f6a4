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
		string tem = Tips.TipList[Random.Range(0, Tips.TipList.Count)];
		if(lastTip.Equals(tem) && Tips.TipList.Exists(t => !t.Equals(tem)))
		{
			return getRandomTip();
		}
		else 
		{
			lastTip = tem;
			return tem;
		}
	}
}
