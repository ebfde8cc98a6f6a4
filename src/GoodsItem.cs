/*
 * Drives one store card that exchanges a price for an amount of gold, oil or jewel. The caller
 * sets goodsType and then calls InitCardInfos, which reads the exchange level from the object's
 * name, looks up the matching exchange row, and fills the card's icons and labels. CheckToBuy then
 * takes one of two paths. If the price type is 0, it starts a platform purchase, and the goods are
 * credited later by the pay callback. Otherwise it spends in-game wealth and credits the target
 * amount at once.
 */
using UnityEngine;

public class GoodsItem : MonoBehaviour {

	//pubic varible
	[System.NonSerialized]
	public WealthType goodsType = WealthType.Gold;
	//private varible
	private UISprite origin_item_icon;
	private UILabel origin_price_label;
	private UISprite target_item_icon;
	private UILabel target_amount_label;
	private UILabel discount_lab;
	

	private StoreExchanger exchangeInfos;
	/// <summary>
	/// Overwritten by GetExchangeLevel from the numeric suffix of the object name, for example
	/// "Goods_Item_3" gives 3.
	/// </summary>
	private int exchangeLevel = 1; //parse from gameobject.name

	public void InitCardInfos()
	{
		// Order matters: the exchange lookup needs the level, and InitComponentInfos reads
		// exchangeInfos.
		exchangeLevel = GetExchangeLevel();
		exchangeInfos = GetExchangerInfos();
		InitComponentInfos();
	}
	
	private void InitComponentInfos()
	{
		Transform cardTrans = transform.FindChild("_Card");
		
		Transform origin_item_trans = cardTrans.FindChild("origin_item");
		origin_item_icon = origin_item_trans.FindChild("icon").GetComponent<UISprite>();
		origin_price_label = origin_item_trans.transform.FindChild("amount").GetComponent<UILabel>();
		
		Transform target_item_trans = cardTrans.FindChild("target_item");
		target_item_icon = target_item_trans.FindChild("icon").GetComponent<UISprite>();
		target_amount_label = target_item_trans.FindChild("amount").GetComponent<UILabel>();
		discount_lab = target_item_trans.FindChild("discount").GetComponent<UILabel>();
		
		origin_item_icon.spriteName = GlobalVar.GetObjectIconName(exchangeInfos.OriginValueType);

		string target_icon_name = string.Empty;
		// The sprite name is built from type and level, for example Oil at level 3 gives
		// "pay_oil_3". Any other type leaves the sprite name empty.
		if(goodsType == WealthType.Gold){
			target_icon_name = "pay_gold_" + exchangeLevel;
		}else if(goodsType == WealthType.Oil){
			target_icon_name = "pay_oil_" + exchangeLevel;
		}else if(goodsType == WealthType.Jewel){
			target_icon_name = "pay_jewel_" + exchangeLevel;
		}
		
		target_item_icon.spriteName = target_icon_name;
		target_item_icon.MakePixelPerfect();
		
		origin_price_label.text = (exchangeInfos.OriginValue).ToString() + string.Empty;
		// A price type of 0 or below is shown as the value followed by the Yuan tag. Other types
		// show the bare number next to the currency icon.
		if(exchangeInfos.OriginValueType <= 0){
			origin_price_label.text = exchangeInfos.OriginValue + " " + StringTable.GetTag(StringTag.Yuan);
		}
		
		target_amount_label.text = string.Empty + exchangeInfos.TargetValue;

		int discount = exchangeInfos.Discount;
		string messageDiscount = string.Empty;
		// A discount of 20 shows the Send tag followed by "20%". Zero or a negative value leaves
		// the label empty.
		if (discount > 0) {
			messageDiscount = StringTable.GetTag(StringTag.Send) + discount + "%";
		}
		discount_lab.text = string.Empty + messageDiscount;
	}


	private int GetExchangeLevel()
	{
		string gameobjName = this.gameObject.name;
		// The object name must start with "Goods_Item_", or Substring throws. The remainder is
		// passed to StringToInt with 0 as its second argument.
		string needName = gameobjName.Substring("Goods_Item_".Length);
		
		return DefensePirateTool.StringToInt(needName, 0);
	}

	public void CheckToBuy() {
		// Only a price type of exactly 0 goes to the platform store. The goods type and level map
		// to an EPayType, for example (Gold, 2) gives Pay_Gold_2.
		if (exchangeInfos.OriginValueType == 0) {
			
			EPayType type = PlatformPayHelper.GetPaymentTypeFrom((int)goodsType, exchangeLevel);

			PlatformBuyManager.Instance.BuyGoods(type);

		}else {
			
			int error = CanExchange();
			// A result above zero from EnableToCost is treated as affordable. The cost is deducted
			// before the target is credited.
			if(error > 0) {

				CostWealth();
				OnSucceed();

			}else {
				// add tip
				PaymentDialogManager.Instance.SetTabState(WealthType.Jewel);
				TipMessageManager.Instance.ShowSysTip(TipMessageManager.TipType.LackOfJewel,1.2f);
			}
		}
	}

	private int CanExchange() {
		return Wealth.Instance.EnableToCost((int)exchangeInfos.OriginValue,exchangeInfos.OriginValueType);
	}

	private void CostWealth() {
		Wealth.Instance.Cost((WealthType) exchangeInfos.OriginValueType, (int)exchangeInfos.OriginValue, false);
	}

	private void setDelegate() 
	{
		CostManager.Instance.SetDelegate(true,WealthType.Jewel,(int)exchangeInfos.OriginValue
		                                 ,new EventCallBack(OnSucceed));
	}
	
	private void OnSucceed() 
	{
		// Credits the target amount, then reports the purchase as jewel-priced only for gold and
		// oil cards. Jewel cards are credited but not reported.
		Wealth.Instance.Add(goodsType, exchangeInfos.TargetValue);
		if (goodsType == WealthType.Gold) {
			GameEventManager.BuyProp(EPropType.Gold, exchangeLevel, EPriceType.Jewel, exchangeInfos.OriginValue);
        } else if (goodsType == WealthType.Oil) {
			GameEventManager.BuyProp(EPropType.Oil, exchangeLevel, EPriceType.Jewel, exchangeInfos.OriginValue);
		}
		ItemPair pair = new ItemPair {ID = (int)goodsType, Amount = exchangeInfos.TargetValue};
		TipMessageManager.Instance.ShowResult(pair);
	}
	
	private StoreExchanger GetExchangerInfos()
	{
		return StoreTableManager.GetExchangerInfo((int)goodsType, exchangeLevel);
	}
}
