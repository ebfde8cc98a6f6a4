/*
 * Holds the dialog's three tab toggles, found by child name under "Tabs", and selects the one
 * matching a wealth type. StartWithState runs CheckToggle itself, so it works even if called
 * before Awake has run.
 */
using UnityEngine;

public class PaymentDialog : MonoBehaviour {
	UIToggle goldToggle;
	UIToggle oilToggle;
	UIToggle jewelToggle;
	
	void Awake()
	{
		CheckToggle();
	}
	
	void CheckToggle()
	{
		if(goldToggle == null || oilToggle == null || jewelToggle == null)
		{
			Transform tabs = transform.FindChild("Tabs");
			
			if(goldToggle == null)
			{
				goldToggle = tabs.FindChild("1 Gold_Tab").GetComponent<UIToggle>();
			}
			if(oilToggle == null)
			{
				oilToggle = tabs.FindChild("2 Oil_Tab").GetComponent<UIToggle>();
			}
			if(jewelToggle == null)
			{
				jewelToggle = tabs.FindChild("3 Jewel_Tab").GetComponent<UIToggle>();
			}
		}
	}
	public void StartWithState(WealthType type)
	{
		CheckToggle();
		// Exactly one toggle is set for Gold, Oil or Jewel. Any other type clears all three.
		goldToggle.value = type == WealthType.Gold ;
		oilToggle.value = type == WealthType.Oil;
		jewelToggle.value = type == WealthType.Jewel ;
	}
}
