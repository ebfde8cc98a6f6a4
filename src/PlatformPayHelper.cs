/*
 * Static mapping tables between purchases and EPayType. Forward lookups turn a wealth type and
 * level, slot type and position, or package type and number into an EPayType. On unsupported input
 * they log and return EPayType.Null. Reverse translators turn a callback name back into a
 * one-entry dictionary, or into an empty one after logging if the name is unknown. The callback
 * names match the EPayType member names that the Android path sends.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformPayHelper {

	/// <summary>
	/// Each currency supports levels 1 to 5, for example (Jewel, 3) gives Pay_Jewel_3. Any other
	/// level drops out of its switch to the error return.
	/// </summary>
	public static EPayType GetPaymentTypeFrom(int type, int num) {
		if (type == (int)WealthType.Gold) {
			switch (num) {
			case 1:
				return EPayType.Pay_Gold_1;
			case 2:
				return EPayType.Pay_Gold_2;
			case 3:
				return EPayType.Pay_Gold_3;
			case 4:
				return EPayType.Pay_Gold_4;
			case 5:
				return EPayType.Pay_Gold_5;
			}
		} else if (type == (int)WealthType.Jewel) {
			switch (num) {
			case 1:
				return EPayType.Pay_Jewel_1;
			case 2:
				return EPayType.Pay_Jewel_2;
			case 3:
				return EPayType.Pay_Jewel_3;
			case 4:
				return EPayType.Pay_Jewel_4;
			case 5:
				return EPayType.Pay_Jewel_5;
			}
		} else if (type == (int)WealthType.Oil) {
			switch (num) {
			case 1:
				return EPayType.Pay_Oil_1;
			case 2:
				return EPayType.Pay_Oil_2;
			case 3:
				return EPayType.Pay_Oil_3;
			case 4:
				return EPayType.Pay_Oil_4;
			case 5:
				return EPayType.Pay_Oil_5;
			}
		}
		Debug.LogError("Unsupported Pay Type.");
		return EPayType.Null;
	}
	
	/// <summary>
	/// Only positions 3 and 4 are purchasable, for example (Item, 4) gives Slot_Item_4.
	/// </summary>
	public static EPayType GetSlotPayTypeFrom(int type, int pos) {
		if (type == (int)SlotType.Weapon) {
			if (pos == 3) {
				return EPayType.Slot_Weapon_3;
			} else if (pos == 4) {
				return EPayType.Slot_Weapon_4;
			}			
		} else if (type == (int)SlotType.Item) {
			if (pos == 3) {
				return EPayType.Slot_Item_3;
			} else if (pos == 4) {
				return EPayType.Slot_Item_4;
			}			
		}
		
		Debug.LogError("Unsupported Pay Type.");
		return EPayType.Null;
	}
	
	/// <summary>
	/// Benefit packages have numbers 1 to 4, while New_Player and Time_Limit have only 1. Each
	/// break leads to the logged Null return.
	/// </summary>
	public static EPayType GetPackagePayTypeFrom(StorePackageType type, int num) {
		switch (type) {
		case StorePackageType.Benefit_Package:
			if (num == 1) {
				return EPayType.Package_Benefit_1;
			} else if (num == 2) {
				return EPayType.Package_Benefit_2;
			} else if (num == 3) {
				return EPayType.Package_Benefit_3;
			} else if (num == 4) {
				return EPayType.Package_Benefit_4;
			}
			break;
		case StorePackageType.New_Player:
			if (num == 1) {
				return EPayType.Package_NewPlayer;
			}
			break;
		case StorePackageType.Time_Limit:
			if (num == 1) {
				return EPayType.Package_TimeLimit;
			}
			break;
		}
		Debug.LogError(string.Format("Unsupported Pay Type.(Type={0}, Num={1})", type, num));
		return EPayType.Null;
	}
	

	//  For Callback
	public static Dictionary<int, int> TranslatePayTypeToPayment(string msg) {
		// The key is the wealth type as an int and the value is the level, for example "Pay_Oil_4"
		// gives {Oil: 4}. Unknown names leave the map empty.
		Dictionary<int, int> map = new Dictionary<int, int>();
		switch (msg) {
		case "Pay_Gold_1":
			map.Add((int)WealthType.Gold, 1);
			break;
		case "Pay_Gold_2":
			map.Add((int)WealthType.Gold, 2);
			break;
		case "Pay_Gold_3":
			map.Add((int)WealthType.Gold, 3);
			break;
		case "Pay_Gold_4":
			map.Add((int)WealthType.Gold, 4);
			break;
		case "Pay_Gold_5":
			map.Add((int)WealthType.Gold, 5);
			break;
		case "Pay_Jewel_1":
			map.Add((int)WealthType.Jewel, 1);
			break;
		case "Pay_Jewel_2":
			map.Add((int)WealthType.Jewel, 2);
			break;
		case "Pay_Jewel_3":
			map.Add((int)WealthType.Jewel, 3);
			break;
		case "Pay_Jewel_4":
			map.Add((int)WealthType.Jewel, 4);
			break;
		case "Pay_Jewel_5":
			map.Add((int)WealthType.Jewel, 5);
			break;
		case "Pay_Oil_1":
			map.Add((int)WealthType.Oil, 1);
			break;
		case "Pay_Oil_2":
			map.Add((int)WealthType.Oil, 2);
			break;
		case "Pay_Oil_3":
			map.Add((int)WealthType.Oil, 3);
			break;
		case "Pay_Oil_4":
			map.Add((int)WealthType.Oil, 4);
			break;
		case "Pay_Oil_5":
			map.Add((int)WealthType.Oil, 5);
			break;
		default:
			Debug.LogError("Unknown Payment Type: " + msg);
			break;
		}
		return map;
	}
	
	public static Dictionary<int, int> TranslatePayTypeToSlot(string msg) {
		// The key is the slot type as an int and the value is the position, for example
		// "Slot_Weapon_3" gives {Weapon: 3}.
		Dictionary<int, int> map = new Dictionary<int, int>();
		switch (msg) {
		case "Slot_Weapon_3":
			map.Add((int)SlotType.Weapon, 3);
			break;
		case "Slot_Weapon_4":
			map.Add((int)SlotType.Weapon, 4);
			break;
		case "Slot_Item_3":
			map.Add((int)SlotType.Item, 3);
			break;
		case "Slot_Item_4":
			map.Add((int)SlotType.Item, 4);
			break;
		default:
			Debug.LogError("Unknown Type: " + msg);
			break;
		}
		return map;
	}
	
	public static Dictionary<string, int> TranslatePayTypeToPackage(string msg) {
		// Keys are package enum names because ReceiveGoods compares them as strings. New_Player
		// and Time_Limit always map to number 1.
		Dictionary<string, int> map = new Dictionary<string, int>();
		switch (msg) {
		case "Package_Benefit_1":
			map.Add(StorePackageType.Benefit_Package.ToString(), 1);
			break;
		case "Package_Benefit_2":
			map.Add(StorePackageType.Benefit_Package.ToString(), 2);
			break;
		case "Package_Benefit_3":
			map.Add(StorePackageType.Benefit_Package.ToString(), 3);
			break;
		case "Package_Benefit_4":
			map.Add(StorePackageType.Benefit_Package.ToString(), 4);
			break;
		case "Package_NewPlayer":
			map.Add(StorePackageType.New_Player.ToString(), 1);
			break;
		case "Package_TimeLimit":
			map.Add(StorePackageType.Time_Limit.ToString(), 1);
			break;
		default:
			Debug.LogError("Unknown Type: " + msg);
			break;
		}
		return map;
	}
}
