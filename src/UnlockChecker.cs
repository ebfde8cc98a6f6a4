using System.Collections.Generic;

/// <summary>
/// Finds the store objects (weapons 1xx, items 2xx, skins 3xx, pets 4xx of the config lists) that
/// passing a stage unlocks: an object with Unlock_Stage n is unlocked once stage n is passed.
/// </summary>
public class UnlockChecker
{
	public static List<int> GetStageUnlockObjectIdList(int stage)
	{
		List<int> list = new List<int>();
		foreach (int id in AllObjectIds())
		{
			if (GetUnlockStage(id) == stage)
				list.Add(id);
		}
		return list;
	}

	/// <summary>
	/// Objects the passed stages unlock that are neither recorded as opened nor unlocked yet.
	/// With apply they are recorded as opened, unlocked in the save and marked new for the store.
	/// </summary>
	public static List<int> CheckNewUnlockedObjects(bool apply)
	{
		List<int> list = new List<int>();
		int unlockedStageAmount = Saver.Instance.UnlockedStageAmount;
		foreach (int id in AllObjectIds())
		{
			int stage = GetUnlockStage(id);
			if (stage > 0 && stage < unlockedStageAmount && !IsRecorded(id))
				list.Add(id);
		}
		if (apply)
		{
			foreach (int id in list)
				Record(id);
		}
		return list;
	}

	private static List<int> AllObjectIds()
	{
		List<int> ids = new List<int>();
		ids.AddRange(GlobalVar.WeaponIdList);
		ids.AddRange(GlobalVar.ItemIdList);
		ids.AddRange(GlobalVar.SkinIdList);
		ids.AddRange(GlobalVar.PetIdList);
		return ids;
	}

	private static int GetUnlockStage(int id)
	{
		switch (id / 100)
		{
		case 1:
			StoreWeapon weapon = StoreTableManager.GetWeaponInfo(id, 1);
			return weapon != null ? weapon.Unlock_Stage : 0;
		case 2:
			StoreItem item = StoreTableManager.GetItemInfo(id, 1);
			return item != null ? item.Unlock_Stage : 0;
		case 3:
			StoreSkin skin = StoreTableManager.GetSkinInfo(id, 1);
			return skin != null ? skin.Unlock_Stage : 0;
		case 4:
			StorePet pet = StoreTableManager.GetPetInfo(id, 1);
			return pet != null ? pet.Unlock_Stage : 0;
		}
		return 0;
	}

	private static bool IsRecorded(int id)
	{
		Saver saver = Saver.Instance;
		List<int> opened = null;
		bool unlocked = false;
		switch (id / 100)
		{
		case 1:
			opened = saver.GetOpenedWeaponIds();
			SWeapon weapon = saver.GetWeaponSave(id);
			unlocked = weapon != null && weapon.IsUnlocked;
			break;
		case 2:
			opened = saver.GetOpenedItemIds();
			SItem item = saver.GetItemSave(id);
			// the persistent item is counted, not unlocked
			unlocked = item != null && item.IsUnlocked && !GlobalVar.IsPersistentItem(id);
			break;
		case 3:
			opened = saver.GetOpenedSkinIds();
			SSkin skin = saver.GetSkinSave(id);
			unlocked = skin != null && skin.IsUnlocked;
			break;
		case 4:
			opened = saver.GetOpenedPetIds();
			SPet pet = saver.GetPetSave(id);
			unlocked = pet != null && pet.IsUnlocked;
			break;
		}
		return unlocked || (opened != null && opened.Contains(id));
	}

	private static void Record(int id)
	{
		Saver saver = Saver.Instance;
		switch (id / 100)
		{
		case 1: saver.AddNewOpenedWeapon(id); break;
		case 2: saver.AddNewOpenedItem(id); break;
		case 3: saver.AddNewOpenedSkin(id); break;
		case 4: saver.AddNewOpenedPet(id); break;
		}
		if (GlobalVar.IsPersistentItem(id))
			saver.AddNewShownOpenedObject(id);
		else
			saver.ReceivePresent(id, 1, false, true, false);
	}
}
