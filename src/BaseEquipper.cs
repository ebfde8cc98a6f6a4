/*
 * Base of the store's slot bars: WeaponEquipManager on "Weapon_Icons" (equipType Weapon) and
 * ItemEquipManager on "Item_Icons" (equipType Item). Each slot is a child named
 * "Weapon_Pos_<n>" or "Item_Pos_<n>" (n = 1..4, the names GlobalVar reads positions from) with
 * two UISprite children: "icon" (the equipped object's icon, the lock icon while the slot is
 * locked) and "unload_icon" (shown over an equipped object that can be taken off).
 * Buying the next slot: CheckToUnlockSlot prepares SlotUnlocker (and CostManager) through the
 * subclass's SetDelegate; a paid cost calls UnlockSlot, a platform purchase calls
 * UnlockSlotByPackageAction; both end in UpdateData, which saves the new slot and redraws.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class BaseEquipper : MonoBehaviour
{
	private const string EmptyIconName = "NoneSprite";
	private const string LockIconName = "icon_lock";

	public SlotType equipType = SlotType.Weapon;

	[HideInInspector]
	public string IconNameHead;
	[HideInInspector]
	public int SlotToUnlock;

	public Dictionary<int, EquipSlot> slotDic = new Dictionary<int, EquipSlot>();

	protected void Awake()
	{
		string posHead = equipType == SlotType.Weapon ? "Weapon_Pos_" : "Item_Pos_";
		IconNameHead = equipType == SlotType.Weapon ? "icon_weapon_" : "icon_item_";

		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.name.StartsWith(posHead))
				continue;

			EquipSlot slot = new EquipSlot();
			slot.Icon = child.FindChild("icon").GetComponent<UISprite>();
			slot.UnloadIcon = child.FindChild("unload_icon").GetComponent<UISprite>();

			int pos = equipType == SlotType.Weapon ? GlobalVar.GetWeaponPosFrom(child.name) : GlobalVar.GetItemPosFrom(child.name);
			slotDic[pos] = slot;
		}
	}

	protected void Start()
	{
		RefreshSlots();
	}

	public abstract bool CheckSlotIsOpened(int pos);
	protected abstract bool IsEnableToUnlock(int pos);
	protected abstract int CanUnlock(int pos);
	protected abstract void SetDelegate(int pos);

	public virtual void CheckToUnlockNextSlot()
	{
	}

	/// <summary>
	/// Opens the unlock dialog for the slot, when it is the next one to buy and the slot table
	/// prices it.
	/// </summary>
	public void CheckToUnlockSlot(int pos)
	{
		if (!IsEnableToUnlock(pos) || GetSlotInfo(equipType, pos) == null)
			return;

		SlotToUnlock = pos;
		// A dialog closed without confirming leaves its platform purchase behind.
		SlotUnlocker.Instance.onConfirmDel.Clear();
		SetDelegate(pos);
	}

	/// <summary>
	/// Callback after the slot's price was paid.
	/// </summary>
	public void UnlockSlot()
	{
		UpdateData();
	}

	/// <summary>
	/// A bought or granted slot: type is the SlotType code, num the slot position.
	/// </summary>
	public void UnlockSlotByPackageAction(int type, int num)
	{
		if (type != (int)equipType || !IsEnableToUnlock(num) || GetSlotInfo(equipType, num) == null)
		{
			Debug.LogWarning("Can not unlock slot " + num + " of type " + type);
			return;
		}

		SlotToUnlock = num;
		UpdateData();
	}

	protected virtual void UpdateData()
	{
		RefreshSlots();
	}

	/// <summary>
	/// Draws every slot from the save: locked, empty or holding the selected object.
	/// </summary>
	protected void RefreshSlots()
	{
		foreach (KeyValuePair<int, EquipSlot> pair in slotDic)
		{
			int pos = pair.Key;
			if (!CheckSlotIsOpened(pos))
			{
				pair.Value.Icon.spriteName = LockIconName;
				pair.Value.UnloadIcon.enabled = false;
				continue;
			}

			int id = equipType == SlotType.Weapon ? Saver.Instance.GetSelectedWeaponID(pos) : Saver.Instance.GetSelectedItemID(pos);
			if (id > 0)
				Equip(pos, id);
			else
				Unload(pos);
		}
	}

	public virtual void Equip(int pos, int id)
	{
		if (slotDic.ContainsKey(pos))
		{
			slotDic[pos].Icon.spriteName = IconNameHead + id;
			slotDic[pos].UnloadIcon.enabled = true;
		}
	}

	public void Unload(int pos)
	{
		if (slotDic.ContainsKey(pos))
		{
			slotDic[pos].Icon.spriteName = EmptyIconName;
			slotDic[pos].UnloadIcon.enabled = false;
		}
	}

	protected StoreSlotsInfo GetSlotInfo(SlotType type, int pos)
	{
		return StoreTableManager.GetSlotInfo(type, pos);
	}

	protected int CanCost(int price, int priceType)
	{
		return Wealth.Instance.EnableToCost(price, priceType);
	}
}
