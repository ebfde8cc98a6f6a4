/*
 * Singleton, set in Awake, that credits a platform purchase. It looks up the exchange row for type
 * and level, adds its target amount to wealth, and shows the result dialog.
 */
using UnityEngine;

public class PaymentManager : MonoBehaviour {
	
	private static PaymentManager _instance;
	
	public static PaymentManager Instance {
		get {
			return _instance;
		}
	}
	
	void Awake() {
		_instance = this;
	}

	public void BoughtPayGoods(int type, int level) {
		StoreExchanger infos = StoreTableManager.GetExchangerInfo(type,level);
		
		Wealth.Instance.Add((WealthType)(infos.TargetValueType),infos.TargetValue,false);
			
		TipMessageManager.Instance.ShowResultDialog();
	}
}
