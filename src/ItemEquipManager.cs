/*
 * Handles the item slot row: it reports which item slots are open, prepares the unlock dialog for
 * the next slot, and records the unlock. SetDelegate sends a currency price through CostManager
 * and a price of type 0 through a platform purchase queued on SlotUnlocker. UpdateData saves the
 * new slot count and logs a purchase event before handing off to the base class.
 */
using UnityEngine;

public class ItemEquipManager : BaseEquipper 
{
	private static ItemEquipManager _instance = null;

	public static ItemEquipManager Instance
	{
		get 
		{
			// Found lazily by the object name "Item_Icons" and cached; it stays null, and is
			// searched again on each access, while that object is missing.
			if(_instance == null)
			{
				GameObject gObj = GameObject.Find("Item_Icons");
				if (gObj != null)
					_instance = gObj.GetComponent<ItemEquipManager>();
			}
			return _instance;
		}
	} 

	public override bool CheckSlotIsOpened (int pos)
	{
		int opened_pos = Saver.Instance.GetItemSlotCount();
		// Slots are numbered from 1, so with 3 opened slots, positions 1 to 3 count as open.
		return opened_pos >= pos;
	}		
	
	protected override bool IsEnableToUnlock(int pos)
	{
		int opened_pos = Saver.Instance.GetItemSlotCount();
		// Only the slot right after the opened ones can be unlocked: with 3 opened, only pos 4
		// passes.
		return opened_pos == pos - 1;
	}
	
	protected override int CanUnlock (int pos)
	{
		StoreSlotsInfo info = GetSlotInfo(equipType, pos);
		if (info.PriceType != 0)
			return CanCost((int)info.Price, info.PriceType);
		// A slot with PriceType 0 always reports 100, which is above zero, so the cost check
		// treats it as affordable.
		return 100;
	}
	
	public override void CheckToUnlockNextSlot ()
	{
		base.CheckToUnlockNextSlot ();
		int pos = Saver.Instance.GetNextItemSlotPosToUnlock();
		CheckToUnlockSlot(pos);
	}
	
	protected override void SetDelegate (int pos)
	{
		StoreSlotsInfo info = GetSlotInfo(equipType, pos);
		float price = info.Price;
		int type = info.PriceType;

		// Currency prices register UnlockSlot with CostManager and store whether it is affordable;
		// type 0 marks a money payment and queues BuySlot for the dialog's confirm.
		if(type != 0)
		{
			SlotUnlocker.Instance.costRmb = false;
			CostManager.Instance.SetDelegate(true, (WealthType)type, (int)price, new EventCallBack(UnlockSlot));
			CostManager.Instance.EnableCallback = (CanUnlock(pos) > 0);
		}
		else
		{
			SlotUnlocker.Instance.costRmb = true;
			SlotUnlocker.Instance.onConfirmDel.Add(new EventCallBack(BuySlot));
		}

		SlotUnlocker.Instance.PrepareForDelegate(price, type);
	}

	protected void BuySlot()
	{
		EPayType payType = PlatformPayHelper.GetSlotPayTypeFrom((int)equipType, SlotToUnlock);

		PlatformBuyManager.Instance.BuyGoods(payType);
	}

	protected override void UpdateData ()
	{
		// The slot count is saved first, and SlotToUnlock is then used to log the purchase event,
		// which is skipped for type 0 prices.
		Saver.Instance.UnlockNewItemSlot();

		StoreSlotsInfo info = GetSlotInfo(equipType, SlotToUnlock);
		float price = info.Price;
		int type = info.PriceType;
		
		if(type != 0)
			GameEventManager.BuyProp(EPropType.ItemSlot, SlotToUnlock, (EPriceType)type, price);
		
		base.UpdateData ();
	}
}
