/*
 * Scene singleton that bridges the store to the native purchase SDKs. Awake registers this
 * object's name and the callback method names with the Android SDK. BuyGoods shows the buy mask
 * and starts a native purchase. OnBuySucceed and OnBuyFailed hide the mask. On success, the reply
 * is turned into a pay-type name and routed by prefix to payment, slot or package handling. Each
 * handler grants the goods, reports a pay event and adds the price to the saved charge total.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformBuyManager : MonoBehaviour {
	
	private static PlatformBuyManager _instance = null;
	
	public static PlatformBuyManager Instance {
		get {
			return _instance;
		}
	}
	
	void Awake() {
		_instance = this;
		// Registration runs in Awake so it precedes any purchase. On iOS nothing is registered
		// here.
		this.SetCallbackInfos();
	}
	
	private void SetCallbackInfos() {
		string objName = gameObject.name;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			
		}else if(Application.platform == RuntimePlatform.Android){
			
			AndroidBuyManager.Instance.SetCallbackObject(objName);
			// These strings must match the public callback method names below.
			AndroidBuyManager.Instance.SetCallbackMethod("OnBuySucceed", "OnBuyFailed");
			
		}
	}
	
	public void BuyGoods(EPayType type) {
		// Null is what the helper returns for unsupported combinations, so nothing is bought.
		if (type == EPayType.Null) {
			return;
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			int res = (int)type;
			
			//JewelType 1-9
			if (res >= 1 && res <= 9) {
				PaymentDialogManager.Instance.ShowBuyMask();
				IosBuyManager.BuyJewel(res);
			} else {
				Debug.LogError("Un-Supported PayType");
			}
			
		} else if (Application.platform == RuntimePlatform.Android)
		{
			PaymentDialogManager.Instance.ShowBuyMask();
			// Android receives the enum member name, for example EPayType.Pay_Gold_2 is sent as
			// "Pay_Gold_2".
			AndroidBuyManager.Instance.BuyGoods(type.ToString());
		}
	}
	
	public void OnBuyFailed(string msg) {
		PaymentDialogManager.Instance.HideBuyMask();
		Debug.Log("Failed in buying goods: " + msg);	
	}
	
	public void OnBuySucceed(string msg) {
		PaymentDialogManager.Instance.HideBuyMask();
		Debug.Log("Succeed in buying goods: " + msg + ", now receiving...");
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
		
			// iOS replies with a numeric id: 1 to 5 become "Pay_Jewel_n", and 6 to 9 become
			// "Package_Benefit_(n-5)", so 7 gives "Package_Benefit_2". A non-numeric reply makes
			// int.Parse throw.
			int num = int.Parse(msg);
			
			if (num >= 1 && num <= 5) {
				msg = "Pay_Jewel_" + msg;
			} else if (num >= 6 && num <= 9) {
				msg = "Package_Benefit_" + (num - 5);
			} else {
				Debug.LogError(string.Format("Unknown PayType id({0})", num));
				return;
			}
		}
		ReceiveGoods(msg);
	}
	
	private void ReceiveGoods(string msg) {
		// Routes by prefix. "Package" does not start with "Pay", so the two branches cannot both
		// match.
		if (msg.StartsWith("Pay")) { // for TYPE_PAYMENT-Goods
			Dictionary<int, int> infos = PlatformPayHelper.TranslatePayTypeToPayment(msg);
			
			int type = -1;
			int num = -1;
			
			// A known name yields exactly one entry. An empty map means the name was unknown, and
			// more than one entry is rejected.
			if (infos.Count == 0) {
				Debug.LogError("Can not get the payment goods infos from pay-callback.");
				return;
			} else if (infos.Count == 1){
				foreach (KeyValuePair<int, int> pair in infos) {
					type = pair.Key;
					num = pair.Value;
				}
			} else {
				Debug.LogError("Error: about the payment goods infos from pay-callback.");
				return;
			}
			
			// Goods are credited first. The exchange row's OriginValue then serves as the price
			// for the pay event, the achievement record and the charge total.
			PaymentManager.Instance.BoughtPayGoods(type, num);
		
			StoreExchanger item = StoreTableManager.GetExchangerInfo(type, num);
			EPayType needType = PlatformPayHelper.GetPaymentTypeFrom(type, num);
			float price = item.OriginValue;	
			GameEventManager.PayProp(needType, price);
		
			AchievementManager.Instance.BoughtPayGoods((WealthType)item.TargetValueType, item.TargetValue);
			
			Saver.Instance.AddChargeAmount(price);
			
		} else if (msg.StartsWith("Slot")) { // for TYPE_WEAPON/ITEM-Slot
			Dictionary<int, int> infos = PlatformPayHelper.TranslatePayTypeToSlot(msg);

			int type = -1;
			int num = -1;
			
			if (infos.Count == 0) {
				Debug.LogError("Can not get the slot goods infos from pay-callback.");
				return;
			} else if (infos.Count == 1){
				foreach (KeyValuePair<int, int> pair in infos) {
					type = pair.Key;
					num = pair.Value;
				}
			} else {
				Debug.LogError("Error: about the slot goods infos from pay-callback.");
				return;
			}
			
			// Slot type 1 goes to the weapon manager and 2 to the item manager. Any other value
			// unlocks nothing but is still reported and charged.
			if (type == 1) {
				WeaponEquipManager.Instance.UnlockSlotByPackageAction(type, num);			
			} else if (type == 2) {
				ItemEquipManager.Instance.UnlockSlotByPackageAction(type, num);
			}
			EPayType needType = PlatformPayHelper.GetSlotPayTypeFrom(type, num);
			float price = StoreTableManager.GetSlotInfo((SlotType)type, num).Price;
			GameEventManager.PayProp(needType, price);
			
			Saver.Instance.AddChargeAmount(price);
		
		} else if (msg.StartsWith("Package")) { // for TYPE_PACKAGE - Goods
			Dictionary<string, int> infos = PlatformPayHelper.TranslatePayTypeToPackage(msg);
			
			string type = string.Empty;
			int num = -1;
			
			if (infos.Count == 0) {
				Debug.LogError("Can not get the package goods infos from pay-callback.");
				return;
			} else if (infos.Count == 1){
				foreach (KeyValuePair<string, int> pair in infos) {
					type = pair.Key;
					num = pair.Value;
				}
			} else {
				Debug.LogError("Error: about the package goods infos from pay-callback.");
				return;
			}
			
			// If the package name matches none of the three types, price stays 0 and 0 is added to
			// the charge total.
			float price = 0f;
			// Compared by enum name because the package translator keys its entries with ToString
			// names.
			if (type == StorePackageType.Benefit_Package.ToString()) {
				BenefitPackageDialog.Instance.BuyWithPackageAction(type, num);
				EPayType needType = PlatformPayHelper.GetPackagePayTypeFrom
					                    (StorePackageType.Benefit_Package, num);
				price = StoreTableManager.GetPackageInfo(StorePackageType.Benefit_Package, num).Price;
				GameEventManager.PayProp(needType, price);
			} else if (type == StorePackageType.Time_Limit.ToString()) {
				TimeLimitDialog.Instance.BuyWithPackageAction(type, num);
				EPayType needType = PlatformPayHelper.GetPackagePayTypeFrom
					                    (StorePackageType.Time_Limit, num);
				price = StoreTableManager.GetPackageInfo(StorePackageType.Time_Limit, num).Price;
				GameEventManager.PayProp(needType, price);
			} else if (type == StorePackageType.New_Player.ToString()) {
				NewPlayerDialog.Instance.BuyWithPackageAction(type, num);
				EPayType needType = PlatformPayHelper.GetPackagePayTypeFrom
					                    (StorePackageType.New_Player, num);
				price = StoreTableManager.GetPackageInfo(StorePackageType.New_Player, num).Price;
				GameEventManager.PayProp(needType, price);
			}

			Saver.Instance.AddChargeAmount(price);
			
		} else {
			Debug.LogError("Unknown Type: " + msg);
		}
	}
}
