/*
 * Holds game-wide static settings and helpers: stage and area limits, the starting object ID lists
 * used when Config has none, the equipped and persistent weapon and item, the selected stage, and
 * conversions between object IDs, icon sprite names and scene object names. Stage numbers are
 * global and 1-based. An area spans AreaLength stages, so area and in-area numbers are derived by
 * integer division. Object IDs group by hundreds: 1xx weapons, 2xx items, 3xx skins and 4xx pets,
 * while 0 to 3 map to the rmb, gold, jewel and oil icons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalVar
{
    public const bool Is_Test_Mode = false;
    public const int UnlockedStageAmount = 30;
    public const int MaxStageNum = 30; // 关卡区的总关卡数量
    public const int AreaLength = 10;          // 区域的长度，一个区域几个关卡
    //伯爵要用到的体力上限，可以增加
    public const int Max_Recovery_Oil = 5;
    public const int RecoveryTime = 300;                //恢复时间 (s)
    private const int AchieveCount = 1;     // 成就总数

    //游戏初始赠送的道具ID
    private static readonly List<int> weaponList = new List<int> { 102,101};
    private static readonly List<int> itemList = new List<int> { 201, 207 };
    private static readonly List<int> skinList = new List<int> {301 };
    private static readonly List<int> petList = new List<int>{401};


    /// <summary>
    /// Rebuilt on every fallback read of AchieveIdList.
    /// </summary>
    private static List<int> achieveList = new List<int>();


    public static bool isReplay = false;
    public static int remain_Time = 0;  //记录目前游戏已经过去的时间

    /// <summary>
    /// Held only in memory; EquipWeapon overwrites it and nothing here saves it.
    /// </summary>
    private static int CurEquipedWeaponID = 102;
    private static int _persistentItemPos = 1;

    /// <summary>
    /// A null or empty Config list falls back to the built-in defaults; any non-empty list replaces
    /// them whole.
    /// </summary>
    public static List<int> WeaponIdList
    {
        get
        {
            List<int> list = Config.GetConfigIdList(Config.EConfig.WeaponList);

            if ((null == list) || (list.Count == 0))
            {
                return weaponList;
            }
            else
            {
                return list;
            }
        }
    }

    public static List<int> ItemIdList
    {
        get
        {
            List<int> list = Config.GetConfigIdList(Config.EConfig.ItemList);

            if ((null == list) || (list.Count == 0))
            {
                return itemList;
            }
            else
            {
                return list;
            }
        }
    }

    public static List<int> SkinIdList
    {
        get
        {
            List<int> list = Config.GetConfigIdList(Config.EConfig.SkinList);

            if ((null == list) || (list.Count == 0))
            {
                return skinList;
            }
            else
            {
                return list;
            }
        }
    }

    public static List<int> PetIdList
    {
        get
        {
            List<int> list = Config.GetConfigIdList(Config.EConfig.PetList);

            if ((null == list) || (list.Count == 0))
            {
                return petList;
            }
            else
            {
                return list;
            }
        }
    }

    public static List<int> AchieveIdList
    {
        get
        {
            // Without a Config list, the IDs are generated as 1 through AchieveCount, which is 1,
            // so the result is [1].
            List<int> list = Config.GetConfigIdList(Config.EConfig.AchieveList);

            if ((null == list) || (list.Count == 0))
            {
                achieveList.Clear();
                for (int i = 1; i <= GlobalVar.AchieveCount; i++)
                {
                    achieveList.Add(i);
                }
                return achieveList;
            }
            else
            {
                return list;
            }
        }
    }

    public static void ResetRemainTime()
    {
        // Restarts the countdown at RecoveryTime, 300 seconds.
        GlobalVar.remain_Time = GlobalVar.RecoveryTime;
    }

    /// <summary>
    /// Lists IDs that are opened but not yet shown in the store, in opened-list order. Example:
    /// opened [101, 201, 301] and shown [101] give [201, 301]. The scan runs only when the opened
    /// list is longer, so equal counts give an empty list even if the contents differ.
    /// </summary>
    public static List<int> objectsToShownInStore
    {
        get
        {
            List<int> list = new List<int>();

            List<int> openedCardsList = Saver.Instance.GetShownOpenedObjectList();
            List<int> shownCardsList = Saver.Instance.GetOpenedObjectsAndShownInStore();

            if (openedCardsList.Count > shownCardsList.Count)
            {
                for (int i = 0; i < openedCardsList.Count; i++)
                {
                    int itemId = openedCardsList[i];

                    if (!(shownCardsList.Contains(itemId)))
                    {
                        list.Add(itemId);
                    }
                }
            }
            return list;
        }
    }

    public static int PersistentWeaponID
    {
        get
        {
            // Asked from Config on every read, passing 102; nothing caches the result.
            return Config.GetPersistentWeapon(102);
        }
    }
    public static bool IsPersistentWeapon(int weaponId)
    {
        return weaponId == PersistentWeaponID;
    }

    public static void EquipWeapon(int weaponID)
    {
        CurEquipedWeaponID = weaponID;
    }

    public static int GetEquipedWeaponID()
    {
        return CurEquipedWeaponID;
    }

    public static bool CurrentWeaponIsPersistent()
    {
        // Compares against the Config value at call time, so a Config change can flip the result
        // without re-equipping.
        return (CurEquipedWeaponID == PersistentWeaponID) ? true : false;
    }

    public static int PersistentItemID
    {
        get
        {
            return Config.GetPersistentItem(207);
        }
    }
    public static bool IsPersistentItem(int itemId)
    {
        return itemId == PersistentItemID;
    }

    /// <summary>
    /// Fixed at 1; nothing in this class assigns _persistentItemPos after its initializer.
    /// </summary>
    public static int PersistentItemPos
    {
        get { return _persistentItemPos; }
    }


    private static int curSelectStageNum;

    public static int SelectedArea = 1;

    public static int CurStageNum
    {
        get
        {
            // Zero marks the stage as unset and loads the saved unlocked amount; setting 0 makes
            // the next read reload it.
            if (curSelectStageNum == 0)
            {
                curSelectStageNum = Saver.Instance.UnlockedStageAmount;
            }
            return curSelectStageNum;
        }
        set
        {
            curSelectStageNum = value;
        }
    }

    public static bool CanGoNextStage()
    {
        return CurStageNum < MaxStageNum;
    }
    /// <summary>
    /// Advances only while below MaxStageNum (30); at 30 it logs a warning and returns false.
    /// </summary>
    public static bool GoNextStage()
    {
        if (CanGoNextStage())
        {
            CurStageNum++;
            return true;
        }
        Debug.LogWarning("Current Stage is the Max Stage, you can not go ahead.");
        return false;
    }

    public static bool CurStageIsSpecialStage()
    {
        return LevelInfosTable.GetIsSpecialLevel(CurStageNum) == 1;
    }

    public static int CountCurStageNum(int stageNum)
    {
        // Turns an in-area stage into a global one for SelectedArea. Example: area 2, stage 3
        // gives 10 + 3 = 13.
        return (SelectedArea - 1) * AreaLength + stageNum;
    }

    public static int GetCurStageNumInArea()
    {
        return GetStageNumInArea(CurStageNum, AreaLength);
    }

    public static int GetCurAreaNum()
    {
        return GetAreaNumFromStage(CurStageNum, AreaLength);
    }

    public static int GetAreaNumFromStage(int stageNum, int areaLength = AreaLength)
    {
        // Example: stages 1–10 give area 1, and stage 11 gives area 2, since (11 - 1) / 10 = 1.
        return ((stageNum - 1) / areaLength + 1);
    }

    public static int GetStageNumInArea(int stageNum, int areaLength = AreaLength)
    {
        // Example: stage 13 lies in area 2 and gives 13 - 10 = 3, while stage 10 gives 10, not 0.
        // Stage 0 gives area 1 and in-area 0, since C# integer division truncates -1 / 10 to 0.
        int areaNum = 1 + (stageNum - 1) / areaLength;

        int stageNumInArea = stageNum - (areaNum - 1) * areaLength;

        return stageNumInArea;
    }
    public static int[] GetAreaStartAndEndStage(int area, int areaLength = AreaLength)
    {
        // Example: area 2 gives [11, 20], with index 0 the first stage and index 1 the last.
        int start = (area - 1) * areaLength + 1;
        int end = (area) * areaLength;
        return new int[2] { start, end };
    }

    public static string GetStageString(int stageNum, int areaLength = AreaLength)
    {
        int areaNum = 1 + (stageNum - 1) / areaLength;

        int stageNumInArea = stageNum - (areaNum - 1) * areaLength;

        // Example: stage 13 gives "2-3".
        return areaNum + "-" + stageNumInArea;
    }

    /// <summary>
    /// Builds the condition text from the pass-stage description, an optional line break, the stage
    /// string and the get tag, in that order.
    /// </summary>
    public static string MakeCondition(int stage, bool setEnter = false)
    {
        string tips = String.Empty;

        tips += StringTable.GetDescript(StringDescript.PassStage);
        if (setEnter)
        {
            tips += "\n";
        }
        tips += GetStageString(stage);

        tips += StringTable.GetTag(StringTag.Get); ;
        return tips;
    }

    public static string GetObjectIconName(int objId)
    {
        string spriteName = String.Empty;

        // IDs above 100 pick a category by hundreds, and 500 and up give an empty name. 1, 2 and 3
        // map to the gold, jewel and oil icons, 4 to 100 give empty, 0 gives the rmb icon, and
        // negatives log an error and return empty. Example: 205 gives "icon_item_205".
        if (objId > 0)
        {
            if (objId > 100)
            {
                switch (objId / 100)
                {
                    case 1:
                        spriteName = "icon_weapon_" + objId;
                        break;
                    case 2:
                        spriteName = "icon_item_" + objId;
                        break;
                    case 3:
                        spriteName = "icon_skin_" + objId;
                        break;
                    case 4:
                        spriteName = "icon_pet_" + objId;
                        break;
                    default:
                        break;
                }
            }
            else if (objId == 1)
            {
                spriteName = "icon_gold";
            }
            else if (objId == 2)
            {
                spriteName = "icon_jewel";
            }
            else if (objId == 3)
            {
                spriteName = "icon_oil";
            }
        }
        else if (objId == 0)
        {
            spriteName = "icon_rmb";
        }
        else
        {
            Debug.LogError("Unknown Object Type!");
        }
        return spriteName;
    }

    public static string GetObjectName(int objId)
    {
        string objName = String.Empty;
        // IDs above 100 take the name from their level-one info, 1, 2 and 3 use string tags, and
        // any other ID returns an empty string.
        if (objId > 100)
        {
            objName = GetObjectLevelOneInfo(objId).Name;
        }
        else if (objId == 1)
        {
            objName = StringTable.GetTag(StringTag.Gold);
        }
        else if (objId == 2)
        {
            objName = StringTable.GetTag(StringTag.Jewel);
        }
        else if (objId == 3)
        {
            objName = StringTable.GetTag(StringTag.Oil);
        }

        return objName;
    }

    public static LevelOneInfos GetObjectLevelOneInfo(int objId)
    {
        LevelOneInfos info = null;

        // Returns null for 1 to 100 and for IDs of 500 or more; IDs of 0 or below also log an
        // error.
        if (objId > 0)
        {
            if (objId > 100)
            {
                switch (objId / 100)
                {
                    case 1:
                        info = StoreTableManager.GetWeaponLevelOneInfos(objId);
                        break;
                    case 2:
                        info = StoreTableManager.GetItemLevelOneInfos(objId);
                        break;
                    case 3:
                        info = StoreTableManager.GetSkinLevelOneInfos(objId);
                        break;
                    case 4:
                        info = StoreTableManager.GetPetLevelOneInfo(objId);
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            Debug.LogError("the object id must be > 0");
        }
        return info;
    }

    /// <summary>
    /// Each parser skips the prefix by its length without checking it, then passes the tail to
    /// DefensePirateTool.StringToInt with the category's first ID as the second argument. Example:
    /// "Weapon_103" gives the tail "103". A name shorter than the prefix makes Substring throw.
    /// </summary>
    public static int GetWeaponIdFromCard(string cardObjectName)
    {
        string tail = cardObjectName.Substring("Weapon_".Length);

        return DefensePirateTool.StringToInt(tail, 101);
    }

    public static int GetWeaponIdFromIcon(string spriteName)
    {
        string tail = spriteName.Substring("icon_weapon_".Length);

        return DefensePirateTool.StringToInt(tail, 101);
    }

    public static int GetItemIdFromCard(string cardObjectName)
    {
        string tail = cardObjectName.Substring("Item_".Length);

        return DefensePirateTool.StringToInt(tail, 201);
    }

    public static int GetItemIdFromIcon(string spriteName)
    {
        string tail = spriteName.Substring("icon_item_".Length);

        return DefensePirateTool.StringToInt(tail, 201);
    }

    public static int GetSkinIdFromCard(string cardObjectName)
    {
        string tail = cardObjectName.Substring("Skin_".Length);

        return DefensePirateTool.StringToInt(tail, 301);
    }

    public static int GetSkinIdFromIcon(string spriteName)
    {
        string tail = spriteName.Substring("icon_skin_".Length);

        return DefensePirateTool.StringToInt(tail, 301);
    }

    public static int GetPetIdFromCard(string cardObjectName)
    {
        string tail = cardObjectName.Substring("Pet_".Length);

        return DefensePirateTool.StringToInt(tail, 401);
    }

    public static int GetPetIdFromIcon(string spriteName)
    {
        string tail = spriteName.Substring("icon_pet_".Length);

        return DefensePirateTool.StringToInt(tail, 401);
    }

    /// <summary>
    /// Uses the same prefix stripping as the ID parsers, with 0 passed as the default value; the
    /// stage and area parsers below pass 1.
    /// </summary>
    public static int GetWeaponPosFrom(string gameObjectName)
    {
        string tail = gameObjectName.Substring("Weapon_Pos_".Length);

        int defaultValue = 0;

        return DefensePirateTool.StringToInt(tail, defaultValue);
    }

    public static int GetItemPosFrom(string gameObjectName)
    {
        string tail = gameObjectName.Substring("Item_Pos_".Length);

        int defaultValue = 0;

        return DefensePirateTool.StringToInt(tail, defaultValue);
    }

    public static int GetStageNumFrom(string gameObjectName)
    {
        string tail = gameObjectName.Substring("Stage_".Length);
        int defalutValue = 1;

        return DefensePirateTool.StringToInt(tail, defalutValue);
    }

    public static int GetAreaNumFrom(string gameObjectName)
    {
        string tail = gameObjectName.Substring("Area_".Length);
        int defalutValue = 1;

        return DefensePirateTool.StringToInt(tail, defalutValue);
    }

    public static int GetRewardIdFrom(string gameObjectName)
    {
        string tail = gameObjectName.Substring("Reward_".Length);
        int defalutValue = 0;

        return DefensePirateTool.StringToInt(tail, defalutValue);
    }
}
