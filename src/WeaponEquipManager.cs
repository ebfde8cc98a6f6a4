/*
 * Handles the weapon slot row the same way the item slot manager handles items, using the weapon
 * slot count, weapon save calls and the WeaponSlot purchase event. It also overrides Equip to set
 * a slot's icon from the weapon id and to show the unload icon only for weapons that are not
 * persistent.
 */
using UnityEngine;

public class WeaponEquipManager : BaseEquipper 
{
	private static WeaponEquipManager _instance = null;
	
	public static WeaponEquipManager Instance
	{
		get 
		{
			if(_instance == null)
			{
                // Found lazily by the object name "Weapon_Icons" and cached; if that object is
                // absent it returns null and searches again next time.
                var gObj = GameObject.Find("Weapon_Icons");
                if (gObj != null) {
                    _instance = gObj.GetComponent<WeaponEquipManager>();
                }
			}
			return _instance;
		}
	} 

	public override bool CheckSlotIsOpened (int pos)
	{
		int opened_pos = Saver.Instance.GetWeaponSlotCount();
		return opened_pos >= pos;
	}
	
	protected override bool IsEnableToUnlock(int pos)
	{
		int opened_pos = Saver.Instance.GetWeaponSlotCount();
		// Only the slot right after the opened ones passes: with 2 opened weapon slots, only pos 3
		// can be unlocked.
		return opened_pos == pos - 1;
	}
	
	protected override int CanUnlock (int pos)
	{
		StoreSlotsInfo info = GetSlotInfo(equipType, pos);
		if (info.PriceType != 0)
			return CanCost((int)info.Price, info.PriceType);
		else
			return 100;
	}
	
	public override void CheckToUnlockNextSlot ()
	{
		base.CheckToUnlockNextSlot ();
		int pos = Saver.Instance.GetNextWeaponSlotPosToUnlock();
		CheckToUnlockSlot(pos);
	}
	
	protected override void SetDelegate (int pos)
	{
		StoreSlotsInfo info = GetSlotInfo(equipType, pos);
		float price = info.Price;
		int type = info.PriceType;
		
		if(type != 0)
		{
			SlotUnlocker.Instance.costRmb = false;
			// UnlockSlot runs through CostManager only when EnableCallback is true, which
			// SlotUnlocker checks on confirm.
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
		Saver.Instance.UnlockNewWeaponSlot();
		
		StoreSlotsInfo info = GetSlotInfo(equipType, SlotToUnlock);
		float price = info.Price;
		int type = info.PriceType;
		
		if(type != 0)
			GameEventManager.BuyProp(EPropType.WeaponSlot, SlotToUnlock, (EPriceType)type, price);
		
		base.UpdateData ();
	}
	
	public override void Equip(int pos, int id)
	{
		// Positions with no slot entry are ignored.
		if(slotDic.ContainsKey (pos))
		{
			// The sprite name is IconNameHead followed by the weapon id, so weapon 5 uses
			// IconNameHead + "5".
			slotDic[pos].Icon.spriteName = IconNameHead + id;
			
			// Persistent weapons get no unload icon, so they cannot be taken out of the slot from
			// here.
			if(GlobalVar.IsPersistentWeapon(id))
			{
				slotDic[pos].UnloadIcon.enabled = false;
			}
			else
			{
				slotDic[pos].UnloadIcon.enabled = true;
			}
		}
	}
}
