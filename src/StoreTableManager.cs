/*
 * Loads store and event configuration tables from Unity resources on first use and answers lookups
 * from static caches. Each table has a Read method that does its work only while its cache field
 * is still null; most of them parse rows through OOFormArray, skip rows whose first cell starts
 * with "//", and file each row's mapped object under one or two keys. The lottery description
 * table is kept as a raw array and scanned on every lookup instead. Each public getter calls its
 * table's Read method, directly or through another getter, so callers need no setup order. Lookups
 * for missing keys return null or an empty list, often after logging to the Unity console.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreTableManager
{
	/// <summary>
	/// Weapon rows keyed first by the row's ID column and then by the mapped object's Level; null
	/// until ReadWeaponDic first runs. itemDic, skinDic and petDic below have the same shape, and
	/// exchangeDic uses the ExchangeType column as its outer key.
	/// </summary>
	static Dictionary<int, Dictionary<int, StoreWeapon> > weaponDic;	
	static Dictionary<int, Dictionary<int, StoreItem> > itemDic;
	static Dictionary<int, Dictionary<int, StoreSkin> > skinDic;
	static Dictionary<int, Dictionary<int, StorePet> > petDic;
	static Dictionary<int, Dictionary<int, StoreExchanger> > exchangeDic;
	/// <summary>
	/// Keyed only by the ID column, one entry per ID. achieveArray is kept after loading because
	/// the type-based lookups use its mRowCount as the upper bound of the IDs they probe.
	/// </summary>
	static Dictionary<int, StoreAchievement> achieveDic;
	static OOFormArray achieveArray, rewardArray;
	static Dictionary<int, StoreDailyReward> rewardDic;
	/// <summary>
	/// lotteryObjDesArray doubles as the loaded flag for its table, since no dictionary is built
	/// from it.
	/// </summary>
	static OOFormArray lotteryInfoArray, lotteryDataArray, lotteryObjDesArray;
	static Dictionary<int, StoreLotteryInfo> lotteryInfoDic;
	static Dictionary<int, Dictionary<int, StoreLotteryData>> lotteryDataDic;
	static OOFormArray benefitPackageArray, timeLimitPackageArray, firstChargePackageArray, newPlayerPackageArray;
	static Dictionary<int, Dictionary<int, StoreBenefitPackage>> benefitPackageDataDic;
	static Dictionary<int, Dictionary<int, StoreTimeLimitPackage>> timeLimitPackageDataDic;
    static Dictionary<int, Dictionary<int, StoreFirstChargePackage>> firstChargePackageDataDic;
	static Dictionary<int, Dictionary<int, StoreNewPlayerPackage>> newPlayerPackageDataDic;
	static OOFormArray packageInfoArray;
	/// <summary>
	/// Outer key is the string in the Key column, matched against StorePackageType names in
	/// GetPackageInfo; inner key is the mapped object's Child_Type.
	/// </summary>
	static Dictionary<string, Dictionary<int, StorePackageInfo>> packageInfoDic;
	static OOFormArray slotInfoArray;
	/// <summary>
	/// Outer key is the Type column, compared with SlotType cast to int; inner key is the mapped
	/// object's Pos.
	/// </summary>
	static Dictionary<int, Dictionary<int, StoreSlotsInfo>> slotInfoDic;
	
	/// <summary>
	/// Paths handed to OOFormArray.ReadFromResources. For each _IOS/_Android pair, one file is
	/// picked at load time from Application.platform.
	/// </summary>
	static string WeaponInfosTablePath			= "TextAssets/GameDatas/store_weapon_infos";
	static string ItemInfosTablePath			= "TextAssets/GameDatas/store_item_infos";
	static string SkinInfosTablePath			= "TextAssets/GameDatas/store_skin_infos";
	static string PetInfosTablePath				= "TextAssets/GameDatas/store_pet_infos";
	static string ExchangeInfoTablePath_IOS		= "TextAssets/GameDatas/store_exchange_ios";
	static string ExchangeInfoTablePath_Android	= "TextAssets/GameDatas/store_exchange_android";
	static string AchievementTablePath			= "TextAssets/GameDatas/achievement_table";
	static string DailyRewardTablePath			= "TextAssets/GameDatas/daily_reward_table";
	static string LotteryInfosTablePath			= "TextAssets/GameDatas/lottery_info";
	static string LotteryDataTablePath			= "TextAssets/GameDatas/lottery_data";
	static string LotteryObjectDesPath			= "TextAssets/GameDatas/lottery_object_des";
	static string PackageInfosTablePath_IOS		= "TextAssets/GameDatas/Event/package_infos_ios";
	static string PackageInfosTablePath_Android	= "TextAssets/GameDatas/Event/package_infos_android";
	static string BenefitPackageTablePath	 	= "TextAssets/GameDatas/Event/benefit_package";
	static string TimeLimitPackageTablePath 	= "TextAssets/GameDatas/Event/time_limit_package";
	static string FirstChargePackageTablePath 	= "TextAssets/GameDatas/Event/first_charge_package";
	static string NewPlayerPackageTablePath  	= "TextAssets/GameDatas/Event/new_player_package";
	static string SlotInfoTablePath_IOS			= "TextAssets/GameDatas/slots_info_ios";
	static string SlotInfoTablePath_Android		= "TextAssets/GameDatas/slots_info_android";
	
	#region weapon
	/// <summary>
	/// Builds weaponDic once by walking every row of the weapon table. Later calls return at once
	/// because the field is no longer null.
	/// </summary>
	public static void ReadWeaponDic()
	{
		if(weaponDic == null)
		{
			// The cache is assigned before the table is read, so if the read throws partway, later
			// calls see a non-null field and do not retry the load.
			weaponDic = new Dictionary<int, Dictionary<int, StoreWeapon>>();
			OOFormArray array = OOFormArray.ReadFromResources(WeaponInfosTablePath);
			for(int row=0; row<array.mRowCount; ++row)
			{
				array.SetCurrentRow(row);
				// A first cell starting with "//" marks a comment row, which is left out of the
				// cache.
				if(array.GetString(0).StartsWith("//"))
					continue;
				// The outer key comes from the ID column of the current row, while the inner key
				// comes from the Level property of the object mapped from that same row.
				int id = array.GetInt("ID");
				Dictionary<int, StoreWeapon> subDic;
				if(weaponDic.ContainsKey(id))
				{
					subDic = weaponDic[id];
				}
				else
				{
					subDic = new Dictionary<int, StoreWeapon>();
					weaponDic[id] = subDic;
				}
				StoreWeapon info = array.GetObject<StoreWeapon>(row);
				// A later row with the same ID and Level replaces the earlier one. For example,
				// rows (ID 7, Level 1) and (ID 7, Level 2) give weaponDic[7] = {1, 2}.
				subDic[info.Level] = info;
			}
		}
	}
	
	/// <summary>
	/// Both keys must be present, so with the example above GetWeaponInfo(7, 3) returns null, and
	/// so does any unknown ID.
	/// </summary>
	public static StoreWeapon GetWeaponInfo(int id, int level)
	{
		ReadWeaponDic();
		if(weaponDic.ContainsKey(id) && weaponDic[id].ContainsKey(level))
			return weaponDic[id][level];
		return null;
	}
	
	/// <summary>
	/// Copies the shared fields of the weapon's level-1 row. The id must have a Level 1 row;
	/// otherwise GetWeaponInfo returns null and reading its fields throws NullReferenceException.
	/// </summary>
	public static LevelOneInfos GetWeaponLevelOneInfos(int id)
	{
		StoreWeapon weapon = GetWeaponInfo(id, 1);
		return new LevelOneInfos()
		{
			ID = weapon.ID,
			Name = weapon.Name,
			Quality = weapon.Quality,
			MaxLevel = weapon.MaxLevel,
			Unlock_Stage = weapon.Unlock_Stage,
			Force_Unlock_Price = weapon.Force_Unlock_Price,
			Force_Unlock_Price_Type = weapon.Force_Unlock_Price_Type,
			Description = weapon.Description
		};
	}
	#endregion
	
	#region item
	/// <summary>
	/// Same load pattern as ReadWeaponDic, applied to the item table.
	/// </summary>
	public static void ReadItemDic()
	{
		if(itemDic == null)
		{
			itemDic = new Dictionary<int, Dictionary<int, StoreItem>>();
			OOFormArray array = OOFormArray.ReadFromResources(ItemInfosTablePath);
			for(int row=0; row<array.mRowCount; ++row)
			{
				array.SetCurrentRow(row);
				if(array.GetString(0).StartsWith("//"))
					continue;
				int id = array.GetInt("ID");
				Dictionary<int, StoreItem> subDic;
				if(itemDic.ContainsKey(id))
				{
					subDic = itemDic[id];
				}
				else
				{
					subDic = new Dictionary<int, StoreItem>();
					itemDic[id] = subDic;
				}
				StoreItem info = array.GetObject<StoreItem>(row);
				subDic[info.Level] = info;
			}
		}
	}
	
	public static StoreItem GetItemInfo(int id, int level)
	{
		ReadItemDic();
		if(itemDic.ContainsKey(id) && itemDic[id].ContainsKey(level))
			return itemDic[id][level];
		return null;
	}
	
	/// <summary>
	/// Needs a Level 1 row for the id, as GetWeaponLevelOneInfos does.
	/// </summary>
	public static LevelOneInfos GetItemLevelOneInfos(int id)
	{
		StoreItem item = GetItemInfo(id, 1);
		return new LevelOneInfos()
		{
			ID = item.ID,
			Name = item.Name, 
			MaxLevel = item.MaxLevel, 
			Quality = item.Quality, 
			Unlock_Stage = item.Unlock_Stage,
			Force_Unlock_Price = item.Force_Unlock_Price,
			Force_Unlock_Price_Type = item.Force_Unlock_Price_Type,
			Description = item.Description
		};
	}
	#endregion
	
	#region skin
	/// <summary>
	/// Same load pattern as ReadWeaponDic, applied to the skin table.
	/// </summary>
	public static void ReadSkinDic()
	{
		if(skinDic == null)
		{
			skinDic = new Dictionary<int, Dictionary<int, StoreSkin>>();
			OOFormArray array = OOFormArray.ReadFromResources(SkinInfosTablePath);
			for(int row=0; row<array.mRowCount; ++row)
			{
				array.SetCurrentRow(row);
				if(array.GetString(0).StartsWith("//"))
					continue;
				int id = array.GetInt("ID");
				Dictionary<int, StoreSkin> subDic;
				if(skinDic.ContainsKey(id))
				{
					subDic = skinDic[id];
				}
				else
				{
					subDic = new Dictionary<int, StoreSkin>();
					skinDic[id] = subDic;
				}
				StoreSkin info = array.GetObject<StoreSkin>(row);
				subDic[info.Level] = info;
			}
		}
	}
	
	public static StoreSkin GetSkinInfo(int id, int level)
	{
		ReadSkinDic();
		if(skinDic.ContainsKey(id) && skinDic[id].ContainsKey(level))
			return skinDic[id][level];
		return null;
	}
	
	public static LevelOneInfos GetSkinLevelOneInfos(int id)
	{
		StoreSkin skin = GetSkinInfo(id, 1);
		return new LevelOneInfos()
		{
			ID = skin.ID,
			Name = skin.Name,
			MaxLevel = skin.MaxLevel,
			Quality = skin.Quality,
			Unlock_Stage = skin.Unlock_Stage,
			Force_Unlock_Price = skin.Force_Unlock_Price,
			Force_Unlock_Price_Type = skin.Force_Unlock_Price_Type,
			Description = skin.Description
		};
	}
	#endregion
	
	#region pet
	/// <summary>
	/// Same load pattern as ReadWeaponDic, applied to the pet table.
	/// </summary>
	public static void ReadPetDic()
	{
		if(petDic == null)
		{
			petDic = new Dictionary<int, Dictionary<int, StorePet>>();
			OOFormArray array = OOFormArray.ReadFromResources(PetInfosTablePath);
			for(int row=0; row<array.mRowCount; ++row)
			{
				array.SetCurrentRow(row);
				if(array.GetString(0).StartsWith("//"))
					continue;
				int id = array.GetInt("ID");
				Dictionary<int, StorePet> subDic;
				if(petDic.ContainsKey(id))
				{
					subDic = petDic[id];
				}
				else
				{
					subDic = new Dictionary<int, StorePet>();
					petDic[id] = subDic;
				}
				StorePet info = array.GetObject<StorePet>(row);
				subDic[info.Level] = info;
			}
		}
	}
	
	public static StorePet GetPetInfo(int id, int level)
	{
		ReadPetDic();
		if(petDic.ContainsKey(id) && petDic[id].ContainsKey(level))
			return petDic[id][level];
		return null;
	}
	
	/// <summary>
	/// Needs a Level 1 row for the id; a missing row leads to a NullReferenceException when the
	/// fields are read.
	/// </summary>
	public static LevelOneInfos GetPetLevelOneInfo(int id)
	{
		StorePet pet = GetPetInfo(id, 1);
		return new LevelOneInfos()
		{
			ID = pet.ID,
			Name = pet.Name,
			MaxLevel = pet.MaxLevel,
			Quality = pet.Quality,
			Unlock_Stage = pet.Unlock_Stage,
			Force_Unlock_Price = pet.Force_Unlock_Price,
			Force_Unlock_Price_Type = pet.Force_Unlock_Price_Type,
			Description = pet.Description
		};
	}
	#endregion
	
	#region exchanger
	/// <summary>
	/// Groups exchange rows by the ExchangeType column and then by Level. Only this table's file
	/// differs by platform among the per-level tables.
	/// </summary>
	public static void ReadExchangerDic()
	{
		if(exchangeDic == null)
		{
			exchangeDic = new Dictionary<int, Dictionary<int, StoreExchanger> >();
			OOFormArray array = null;
            // Only the iPhone player reads the iOS file. Every other platform, including the Unity
            // editor, reads the Android file.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
				array = OOFormArray.ReadFromResources(ExchangeInfoTablePath_IOS);
			else
				array = OOFormArray.ReadFromResources(ExchangeInfoTablePath_Android);
			for(int row=0; row<array.mRowCount; ++row)
			{
				array.SetCurrentRow(row);
				if(array.GetString(0).StartsWith("//"))
					continue;
				int id = array.GetInt("ExchangeType");
				Dictionary<int, StoreExchanger> subDic;
				if(exchangeDic.ContainsKey(id))
				{
					subDic = exchangeDic[id];
				}
				else
				{
					subDic = new Dictionary<int, StoreExchanger>();
					exchangeDic[id] = subDic;
				}
				StoreExchanger info = array.GetObject<StoreExchanger>(row);
				subDic[info.Level] = info;
			}
		}
	}
	
	/// <summary>
	/// Returns null when either the exchange type or the level has no row. Nothing is logged in
	/// that case.
	/// </summary>
	public static StoreExchanger GetExchangerInfo(int exchangeType, int level)
	{
		ReadExchangerDic();
		if(exchangeDic.ContainsKey(exchangeType) && exchangeDic[exchangeType].ContainsKey(level))
			return exchangeDic[exchangeType][level];
		return null;
	}
	#endregion
	
	#region achievement
	/// <summary>
	/// Unlike the per-level tables, the first row for an ID is kept and later duplicates are
	/// ignored.
	/// </summary>
	public static void ReadAchieveDic()
	{
		if(achieveDic == null)
		{
			achieveDic = new Dictionary<int, StoreAchievement>();
			achieveArray = OOFormArray.ReadFromResources(AchievementTablePath);
			for(int row=0; row<achieveArray.mRowCount; ++row)
			{
				achieveArray.SetCurrentRow(row);
				if(achieveArray.GetString(0).StartsWith("//"))
					continue;
				int _achiveID = achieveArray.GetInt("ID");
				if(!achieveDic.ContainsKey(_achiveID))
					achieveDic[_achiveID] = achieveArray.GetObject<StoreAchievement>(row);
			}
		}
	}
	
	/// <summary>
	/// Returns null without logging when the ID has no row.
	/// </summary>
	public static StoreAchievement GetAchievementInfo(int achievementID)
	{
		ReadAchieveDic();
		if(achieveDic.ContainsKey(achievementID))
			return achieveDic[achievementID];
		return null;
	}

	/// <summary>
	/// Probes IDs 0 through mRowCount-1, where mRowCount counts every row of the table including
	/// comment rows, and returns the first match in ascending ID order. KillEnemy and EnemyAttack
	/// match object_ID against EnemyID; UseItem and BuyJewel match it against ItemID. Any other
	/// type never matches and yields null.
	/// </summary>
	public static StoreAchievement GetAchievementInfo(AchievementType type, int object_ID)
	{
		ReadAchieveDic();
		for(int i = 0; i < achieveArray.mRowCount; ++i)
		{
			// Only achievements whose ID falls inside the probed range can be found; an entry with
			// an ID of mRowCount or more is never reached.
			if(achieveDic.ContainsKey(i))
			{
				if(type == AchievementType.KillEnemy)
				{
					int typeKill = (int)AchievementType.KillEnemy;
					if(achieveDic[i].Type == typeKill && achieveDic[i].EnemyID == object_ID)
						return achieveDic[i];
				}
				else if(type == AchievementType.EnemyAttack)
				{
					int typeAttack = (int)AchievementType.EnemyAttack;
					if(achieveDic[i].Type == typeAttack && achieveDic[i].EnemyID == object_ID)
						return achieveDic[i];
				}
				else if(type == AchievementType.UseItem)
				{
					int typeUse = (int)AchievementType.UseItem;
					if(achieveDic[i].Type == typeUse && achieveDic[i].ItemID == object_ID)
						return achieveDic[i];
				}
				else if(type == AchievementType.BuyJewel)
				{
					int typeBuy = (int)AchievementType.BuyJewel;
					if(achieveDic[i].Type == typeBuy && achieveDic[i].ItemID == object_ID)
						return achieveDic[i];
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Collects the target IDs of every achievement of the given type, in ascending achievement-ID
	/// order over the same probed range as the lookup above. For example, KillEnemy achievements 3
	/// and 5 with EnemyIDs 12 and 14 give [12, 14].
	/// </summary>
	public static List<int> GetAchieveTypeList(AchievementType achieveType)
	{
		ReadAchieveDic();
		List<int> typeList = new List<int>();
		int typeCode = (int)achieveType;
		for(int x = 0; x < achieveArray.mRowCount; ++x)
		{
			if(achieveDic.ContainsKey(x) && achieveDic[x].Type == typeCode)
			{
				// The two enemy-based types report EnemyID. Every other type reports ItemID, so
				// the list holds item IDs for those.
				if(achieveType == AchievementType.KillEnemy || achieveType == AchievementType.EnemyAttack)
				{
					typeList.Add(achieveDic[x].EnemyID);
				}
				else
				{
					typeList.Add(achieveDic[x].ItemID);
				}
			}
		}
		return typeList;
	}

	/// <summary>
	/// Probes IDs from 1 up to mRowCount-1, so an achievement with ID 0 is not listed. Each found
	/// entry adds its own ID field.
	/// </summary>
	public static List<int> GetAllAchieveID()
	{
		ReadAchieveDic();
		List<int> idList = new List<int>();
		for(int x = 1; x < achieveArray.mRowCount; ++x)
		{
			if(achieveDic.ContainsKey(x))
			{
				idList.Add(achieveDic[x].ID);
			}
		}
		return idList;
	}
	#endregion

	#region daily_reward
	/// <summary>
	/// Keyed by the ID column, which the getter treats as the day of the week. The first row per
	/// key wins.
	/// </summary>
	static void ReadRewardTable()
	{
		if(rewardDic == null)
		{
			rewardDic = new Dictionary<int, StoreDailyReward>();
			rewardArray = OOFormArray.ReadFromResources(DailyRewardTablePath);
			for(int i = 0; i < rewardArray.mRowCount; ++i)
			{
				rewardArray.SetCurrentRow(i);
				if(rewardArray.GetString(0).StartsWith("//"))
					continue;
				int _dayOfWeek = rewardArray.GetInt("ID");
				if(!rewardDic.ContainsKey(_dayOfWeek))
					rewardDic[_dayOfWeek] = rewardArray.GetObject<StoreDailyReward>(i);
			}
		}
	}

	/// <summary>
	/// An unknown day logs an error and returns null, so callers must handle null.
	/// </summary>
	public static StoreDailyReward GetDailyRewardInfo(int dayOfWeek)
	{
		ReadRewardTable();
		if(rewardDic.ContainsKey(dayOfWeek))
			return rewardDic[dayOfWeek];
		Debug.LogError("dayOfWeek is out of range.");
		return null;
	}
	#endregion
	
	#region lotter_info
	/// <summary>
	/// Keyed by the Type column. When two rows share a type, the later row replaces the earlier
	/// one.
	/// </summary>
	static void ReadLotteryInfoTable()
	{
		if(lotteryInfoDic == null)
		{
			lotteryInfoDic = new Dictionary<int, StoreLotteryInfo>();
			lotteryInfoArray = OOFormArray.ReadFromResources(LotteryInfosTablePath);
			for(int i = 0; i < lotteryInfoArray.mRowCount; ++i)
			{
				lotteryInfoArray.SetCurrentRow(i);
				if(lotteryInfoArray.GetString(0).StartsWith("//"))
					continue;
				int _type = lotteryInfoArray.GetInt("Type");
				StoreLotteryInfo info = lotteryInfoArray.GetObject<StoreLotteryInfo>(i);
				// Both branches store the same value, so this behaves like a plain indexer
				// assignment.
				if(lotteryInfoDic.ContainsKey(_type))
					lotteryInfoDic[_type] = info;
				else
					lotteryInfoDic.Add(_type, info);
			}
		}
	}

	/// <summary>
	/// A type with no row logs an error naming it and returns null.
	/// </summary>
	public static StoreLotteryInfo GetLotteryInfo(int type=1)
	{
		ReadLotteryInfoTable();
		if(lotteryInfoDic.ContainsKey(type))
			return lotteryInfoDic[type];
		Debug.LogError(string.Format("The 'type({0})' is out of range!", type));
		return null;
	}
	#endregion

	#region lottery_data
	/// <summary>
	/// Groups lottery rows by the Type column and then by the mapped object's Num. A repeated Type
	/// and Num pair keeps the later row.
	/// </summary>
	static void ReadLotteryDataTable()
	{
		if(lotteryDataDic == null)
		{
			lotteryDataDic = new Dictionary<int, Dictionary<int, StoreLotteryData>>();
			lotteryDataArray = OOFormArray.ReadFromResources(LotteryDataTablePath);
			for(int i = 0; i < lotteryDataArray.mRowCount; ++i)
			{
				lotteryDataArray.SetCurrentRow(i);
				if(lotteryDataArray.GetString(0).StartsWith("//"))
					continue;
				int _type = lotteryDataArray.GetInt("Type");
				Dictionary<int, StoreLotteryData> subDic;
				if(lotteryDataDic.ContainsKey(_type))
					subDic = lotteryDataDic[_type];
				else
				{
					subDic = new Dictionary<int, StoreLotteryData>();
					lotteryDataDic[_type] = subDic;
				}
				StoreLotteryData info = lotteryDataArray.GetObject<StoreLotteryData>(i);
				subDic[info.Num] = info;
			}
		}
	}

	/// <summary>
	/// Always returns a new list. It is empty, with an error logged, when the type is unknown.
	/// Entries follow the inner dictionary's enumeration order, which the Dictionary type does not
	/// promise to match Num or row order.
	/// </summary>
	public static List<StoreLotteryData> GetLotteryDataList(int type)
	{
		ReadLotteryDataTable();
		List<StoreLotteryData> result = new List<StoreLotteryData>();
		if(lotteryDataDic.ContainsKey(type))
		{
			foreach(KeyValuePair<int, StoreLotteryData> iter in lotteryDataDic[type])
			{
				result.Add(iter.Value);
			}
		}
		else
		{
			Debug.LogError("The 'type' is out of range!");
		}
		return result;
	}

	/// <summary>
	/// Returns the first non-null entry in the inner dictionary's enumeration. An unknown type logs
	/// an error and returns null.
	/// </summary>
	public static StoreLotteryData GetFirstLotteryData(int type)
	{
		ReadLotteryDataTable();
		if(lotteryDataDic.ContainsKey(type))
		{
			foreach(KeyValuePair<int, StoreLotteryData> iter in lotteryDataDic[type])
			{
				if(iter.Value != null)
					return iter.Value;
			}
		}
		else
		{
			Debug.LogError("'Type' is out of range.");
		}
		return null;
	}

	/// <summary>
	/// Logs which key failed, type or num, and returns null in either case.
	/// </summary>
	public static StoreLotteryData GetLotteryData(int type, int num)
	{
		ReadLotteryDataTable();
		if(lotteryDataDic.ContainsKey(type))
		{
			if(lotteryDataDic[type].ContainsKey(num))
				return lotteryDataDic[type][num];
			Debug.LogError("'num' is out of range.");
		}
		else
		{
			Debug.LogError("'type' is out of range.");
		}
		return null;
	}
	#endregion

	#region lottery_obj_des
	/// <summary>
	/// Only loads the raw array. Lookups scan it row by row because no index is built.
	/// </summary>
	static void ReadLotteryObjDesTable()
	{
		if(lotteryObjDesArray == null)
		{
			lotteryObjDesArray = OOFormArray.ReadFromResources(LotteryObjectDesPath);
		}
	}

	/// <summary>
	/// Scans linearly for the first non-comment row whose Type and Num match, then reads the column
	/// named by key from that row. Returns string.Empty when no row matches.
	/// </summary>
	public static string GetLotteryObjDes(int tarType, int tarNum, string key)
	{
		ReadLotteryObjDesTable();
		for(int i = 0; i < lotteryObjDesArray.mRowCount; ++i)
		{
			// SetCurrentRow changes the current row of the shared cached array, which GetInt and
			// GetString then read.
			lotteryObjDesArray.SetCurrentRow(i);
			if(lotteryObjDesArray.GetString(0).StartsWith("//"))
				continue;
			int _type = lotteryObjDesArray.GetInt("Type");
			if(_type != tarType)
				continue;
			int _num = lotteryObjDesArray.GetInt("Num");
			if(_num != tarNum)
				continue;
			return lotteryObjDesArray.GetString(key);
		}
		return string.Empty;	
	}
	#endregion

	#region benefit_package
	/// <summary>
	/// Groups benefit package rows by Type and then by Num, so each Num contributes one entry per
	/// type.
	/// </summary>
	static void ReadBenefitPackageTable()
	{
		if(benefitPackageDataDic == null)
		{
			benefitPackageDataDic = new Dictionary<int, Dictionary<int, StoreBenefitPackage>>();
			benefitPackageArray = OOFormArray.ReadFromResources(BenefitPackageTablePath);
			for(int i = 0; i < benefitPackageArray.mRowCount; ++i)
			{
				benefitPackageArray.SetCurrentRow(i);
				if(benefitPackageArray.GetString(0).StartsWith("//"))
					continue;
				int _type = benefitPackageArray.GetInt("Type");
				Dictionary<int, StoreBenefitPackage> subDic = null;
				if(benefitPackageDataDic.ContainsKey(_type))
					subDic = benefitPackageDataDic[_type];
				else
				{
					subDic = new Dictionary<int, StoreBenefitPackage>();
					benefitPackageDataDic[_type] = subDic;
				}
				StoreBenefitPackage info = benefitPackageArray.GetObject<StoreBenefitPackage>(i);
				subDic[info.Num] = info;
			}
		}
	}

	/// <summary>
	/// Turns each entry of the type into an ItemPair of ObjectID and ObjectAmount. An unknown type
	/// logs an error and yields an empty list.
	/// </summary>
	public static List<ItemPair> GetBenefitPackageInfos(int tarType)
	{
		ReadBenefitPackageTable();
		List<ItemPair> result = new List<ItemPair>();
		if(benefitPackageDataDic.ContainsKey(tarType))
		{
			foreach(KeyValuePair<int, StoreBenefitPackage> iter in benefitPackageDataDic[tarType])
			{
				ItemPair pair = new ItemPair();
				pair.ID = iter.Value.ObjectID;
				pair.Amount = iter.Value.ObjectAmount;
				result.Add(pair);
			}
		}
		else
		{
			Debug.LogError("Unknown benefit package type.");
		}
		return result;
	}
	#endregion

	#region time_limit_package
	/// <summary>
	/// Same grouping by Type and then Num as the benefit package table, applied to the time-limit
	/// package table.
	/// </summary>
	static void ReadTimeLimitPackageTable()
	{
		if(timeLimitPackageDataDic == null)
		{
			timeLimitPackageDataDic = new Dictionary<int, Dictionary<int, StoreTimeLimitPackage>>();
			timeLimitPackageArray = OOFormArray.ReadFromResources(TimeLimitPackageTablePath);
			for(int i = 0; i < timeLimitPackageArray.mRowCount; ++i)
			{
				timeLimitPackageArray.SetCurrentRow(i);
				if(timeLimitPackageArray.GetString(0).StartsWith("//"))
					continue;
				int _type = timeLimitPackageArray.GetInt("Type");
				Dictionary<int, StoreTimeLimitPackage> subDic = null;
				if(timeLimitPackageDataDic.ContainsKey(_type))
					subDic = timeLimitPackageDataDic[_type];
				else
				{
					subDic = new Dictionary<int, StoreTimeLimitPackage>();
					timeLimitPackageDataDic[_type] = subDic;
				}
				StoreTimeLimitPackage info = timeLimitPackageArray.GetObject<StoreTimeLimitPackage>(i);
				subDic[info.Num] = info;
			}
		}
	}

	/// <summary>
	/// Defaults to type 1. Builds ItemPairs from ObjectID and ObjectAmount and returns an empty
	/// list for an unknown type.
	/// </summary>
	public static List<ItemPair> GetTimeLimitPackageInfos(int tarType=1)
	{
		ReadTimeLimitPackageTable();
		List<ItemPair> result = new List<ItemPair>();
		if(timeLimitPackageDataDic.ContainsKey(tarType))
		{
			foreach(KeyValuePair<int, StoreTimeLimitPackage> iter in timeLimitPackageDataDic[tarType])
			{
				ItemPair pair = new ItemPair();
				pair.ID = iter.Value.ObjectID;
				pair.Amount = iter.Value.ObjectAmount;
				result.Add(pair);
			}
		}
		else
		{
			Debug.LogError("Unknown time limit package type.");
		}
		return result;
	}
	#endregion

	#region firstcharge_package
	/// <summary>
	/// Same grouping by Type and then Num, applied to the first-charge package table.
	/// </summary>
	static void ReadFirstChargePackageTable()
	{
		if(firstChargePackageDataDic == null)
		{
			firstChargePackageDataDic = new Dictionary<int, Dictionary<int, StoreFirstChargePackage>>();
			firstChargePackageArray = OOFormArray.ReadFromResources(FirstChargePackageTablePath);
			for(int i = 0; i < firstChargePackageArray.mRowCount; ++i)
			{
				firstChargePackageArray.SetCurrentRow(i);
				if(firstChargePackageArray.GetString(0).StartsWith("//"))
					continue;
				int _type = firstChargePackageArray.GetInt("Type");
				Dictionary<int, StoreFirstChargePackage> subDic = null;
				if(firstChargePackageDataDic.ContainsKey(_type))
					subDic = firstChargePackageDataDic[_type];
				else
				{
					subDic = new Dictionary<int, StoreFirstChargePackage>();
					firstChargePackageDataDic[_type] = subDic;
				}
				StoreFirstChargePackage info = firstChargePackageArray.GetObject<StoreFirstChargePackage>(i);
				subDic[info.Num] = info;
			}
		}
	}

	/// <summary>
	/// Defaults to type 1 and returns an empty list after logging when the type has no rows.
	/// </summary>
	public static List<ItemPair> GetFirstChargePackageInfos(int tarType=1)
	{
		ReadFirstChargePackageTable();
		List<ItemPair> result = new List<ItemPair>();
		if(firstChargePackageDataDic.ContainsKey(tarType))
		{
			foreach(KeyValuePair<int, StoreFirstChargePackage> iter in firstChargePackageDataDic[tarType])
			{
				ItemPair pair = new ItemPair();
				pair.ID = iter.Value.ObjectID;
				pair.Amount = iter.Value.ObjectAmount;
				result.Add(pair);
			}
		}
		else
		{
			Debug.LogError("Unknown time limit package type.");
		}
		return result;
	}
	#endregion
	
	#region newPlayer_package
	/// <summary>
	/// Same grouping by Type and then Num, applied to the new-player package table.
	/// </summary>
	static void ReadNewPlayerPackageTable()
	{
		if(newPlayerPackageDataDic == null)
		{
			newPlayerPackageDataDic = new Dictionary<int, Dictionary<int, StoreNewPlayerPackage>>();
			newPlayerPackageArray = OOFormArray.ReadFromResources(NewPlayerPackageTablePath);
			for(int i = 0; i < newPlayerPackageArray.mRowCount; ++i)
			{
				newPlayerPackageArray.SetCurrentRow(i);
				if(newPlayerPackageArray.GetString(0).StartsWith("//"))
					continue;
				int _type = newPlayerPackageArray.GetInt("Type");
				Dictionary<int, StoreNewPlayerPackage> subDic = null;
				if(newPlayerPackageDataDic.ContainsKey(_type))
					subDic = newPlayerPackageDataDic[_type];
				else
				{
					subDic = new Dictionary<int, StoreNewPlayerPackage>();
					newPlayerPackageDataDic[_type] = subDic;
				}
				StoreNewPlayerPackage info = newPlayerPackageArray.GetObject<StoreNewPlayerPackage>(i);
				subDic[info.Num] = info;
			}
		}
	}

	/// <summary>
	/// Defaults to type 1. Each entry becomes an ItemPair, and an unknown type gives an empty list
	/// with an error logged.
	/// </summary>
	public static List<ItemPair> GetNewPlayerPackageInfos(int tarType=1)
	{
		ReadNewPlayerPackageTable();
		List<ItemPair> result = new List<ItemPair>();
		if(newPlayerPackageDataDic.ContainsKey(tarType))
		{
			foreach(KeyValuePair<int, StoreNewPlayerPackage> iter in newPlayerPackageDataDic[tarType])
			{
				ItemPair pair = new ItemPair();
				pair.ID = iter.Value.ObjectID;
				pair.Amount = iter.Value.ObjectAmount;
				result.Add(pair);
			}
		}
		else
		{
			Debug.LogError("Unknown new player package type.");
		}
		return result;
	}
	
	#endregion
	
	#region package_info
	/// <summary>
	/// Groups package info rows by the Key string and then by Child_Type, reading the
	/// platform-specific file in the same way as the exchange table.
	/// </summary>
	static void ReadPackageInfoTable()
	{
		if(packageInfoDic == null)
		{
			packageInfoDic = new Dictionary<string, Dictionary<int, StorePackageInfo>>();
			if(Application.platform == RuntimePlatform.IPhonePlayer)
				packageInfoArray = OOFormArray.ReadFromResources(PackageInfosTablePath_IOS);
			else
				packageInfoArray = OOFormArray.ReadFromResources(PackageInfosTablePath_Android);
			for(int i = 0; i < packageInfoArray.mRowCount; ++i)
			{
				packageInfoArray.SetCurrentRow(i);
				if(packageInfoArray.GetString(0).StartsWith("//"))
					continue;
				string _key = packageInfoArray.GetString("Key");
				Dictionary<int, StorePackageInfo> subDic = null;
				if(packageInfoDic.ContainsKey(_key))
					subDic = packageInfoDic[_key];
				else
				{
					subDic = new Dictionary<int, StorePackageInfo>();
					packageInfoDic[_key] = subDic;
				}
				StorePackageInfo info = packageInfoArray.GetObject<StorePackageInfo>(i);
				subDic[info.Child_Type] = info;
			}
		}
	}

	public static StorePackageInfo GetPackageInfo(StorePackageType type, int childType)
	{
		ReadPackageInfoTable();
		// The enum member's name becomes the lookup key, so a Key cell must spell that name
		// exactly, with the same case, to be found. Missing entries return null silently.
		string tarType = type.ToString();
		if(packageInfoDic.ContainsKey(tarType) && packageInfoDic[tarType].ContainsKey(childType))
			return packageInfoDic[tarType][childType];
		return null;
	}	
	#endregion

	#region slot_info
	/// <summary>
	/// Groups slot rows by the Type column and then by Pos. The file is chosen by platform, and a
	/// repeated Type and Pos pair keeps the later row.
	/// </summary>
	static void ReadSlotTable()
	{
		if(slotInfoDic == null)
		{
			slotInfoDic = new Dictionary<int, Dictionary<int, StoreSlotsInfo>>();
			if(Application.platform == RuntimePlatform.IPhonePlayer)
				slotInfoArray = OOFormArray.ReadFromResources(SlotInfoTablePath_IOS);
			else
				slotInfoArray = OOFormArray.ReadFromResources(SlotInfoTablePath_Android);
			for(int i = 0; i < slotInfoArray.mRowCount; ++i)
			{
				slotInfoArray.SetCurrentRow(i);
				if(slotInfoArray.GetString(0).StartsWith("//"))
					continue;
				int _type = slotInfoArray.GetInt("Type");
				Dictionary<int, StoreSlotsInfo> subDic = null;
				if(slotInfoDic.ContainsKey(_type))
					subDic = slotInfoDic[_type];
				else
				{
					subDic = new Dictionary<int, StoreSlotsInfo>();
					slotInfoDic[_type] = subDic;
				}
				StoreSlotsInfo info = slotInfoArray.GetObject<StoreSlotsInfo>(i);
				subDic[info.Pos] = info;
			}
		}
	}

	public static StoreSlotsInfo GetSlotInfo(SlotType type, int pos)
	{
		ReadSlotTable();
		// The SlotType value is cast to its integer code to match the Type column. A miss logs a
		// warning, not an error, and returns null.
		int typeCode = (int)type;
		if(slotInfoDic.ContainsKey(typeCode) && slotInfoDic[typeCode].ContainsKey(pos))
			return slotInfoDic[typeCode][pos];
		Debug.LogWarning("Unknown slot type or pos...");
		return null;
	}
	#endregion
}
