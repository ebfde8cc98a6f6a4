/*
 * Static helpers that turn gameplay, purchase and equipment actions into named events with a label
 * and optional args. Most are passed to UMengEvent, while login, wins on the newest level and
 * payments also go to GlobalModule. One-time events are gated by PlayerPrefs integer flags through
 * CheckSave and Save: a flag still at its default 0 means the event has not been sent yet, and
 * Save then writes 1 and flushes it. Level progress is judged against
 * Saver.Instance.UnlockedStageAmount, and PlayLevel relies on the LastLoseLevel value that
 * LoseLevel stores.
 */
using UnityEngine;

/// <summary>
/// 游戏事件管理器，统一由此类访问游戏里不同事件
/// </summary>
public class GameEventManager
{
    /// <summary>
    /// Indexed by the type returned from GameMainManager.GetIDType, so that type must lie in 0..6
    /// or the lookup throws. Indices 0, 5 and 6 give an empty prefix, so the label is then just the
    /// ID; for example, type 2 with ID 207 gives "Item_207".
    /// </summary>
    private static string[] ItemName = {
        string.Empty, "Weapon_", "Item_", "Skin_", "Pet_", string.Empty, string.Empty
    };

    #region 用户信息

    public static string GetChannel()
    {
        return AndroidBuyManager.Instance.GetChannel();
    }

    /// <summary>
    /// Prefers the platform user ID. Otherwise it falls back to a locally persisted ID, creating it
    /// once from a new GUID with its dashes removed (32 hex characters) and storing it under
    /// "UDID", so later calls return the same value.
    /// </summary>
    public static string GetGUID()
    {
        string userID = AndroidBuyManager.Instance.GetUserID();
        if (userID != string.Empty) return userID;
        if (PlayerPrefs.GetString("UDID") == null || PlayerPrefs.GetString("UDID") == string.Empty)
        {
            string udid = System.Guid.NewGuid().ToString().Replace("-", string.Empty);
            PlayerPrefs.SetString("UDID", udid);
        }
        return PlayerPrefs.GetString("UDID");
    }

    public static string GetVersion()
    {
        return "1.0";
    }

    public static void SendLogin( string usrID )
    {
        GlobalModule.Instance.ZenlaRenEvent(EGameEvent.login);
    }

    /// <summary>
    /// Calling GetGUID here also ensures the local UDID exists before any event is built with it.
    /// </summary>
    public static void Init()
    {
        SendLogin( GetGUID() );
    }

    #endregion

    #region 根据游戏事件编写

    #region 一级事件

    /// <summary>
    /// 玩家试玩/赢/输
    /// </summary>
    public static void UMengEvent(EGameEvent evnt, string label)
    {
    }

    public static void UMengEvent( EGameEvent evnt, string label, string args)
    {
    }

    /// <summary>
    /// 关卡事件
    /// </summary>
    public static void PlayLevel(int levelID)
    {
        // The flag key is the enum name, so this first-play event is sent once per PlayerPrefs
        // store, not once per level.
        if (CheckSave(EGameEvent.Level_FPlay.ToString(), 0))
        {
            UMengEvent(EGameEvent.Level_FPlay, GetChannel());
            Save(EGameEvent.Level_FPlay.ToString(), 1);
        }

        // A level ID equal to the unlocked count is the newest level. Replaying it right after a
        // loss recorded by LoseLevel counts as a lose-replay, while any other level counts as a
        // win-replay. For example, with 5 unlocked and LastLoseLevel 5, PlayLevel(5) sends
        // Level_LoseReplay and PlayLevel(3) sends Level_WinReplay.
        if (levelID == Saver.Instance.UnlockedStageAmount)
        {
            int level = PlayerPrefs.GetInt("LastLoseLevel", 0);
            if (level == levelID)
                UMengEvent(EGameEvent.Level_LoseReplay, "Level_" + levelID);
        }
        else UMengEvent(EGameEvent.Level_WinReplay, "Level_" + levelID);
    }

    public static void LoseLevel(int levelID)
    {
        // The key is per level, such as "LoseLevel_3", so the first loss of each level is reported
        // once.
        if (CheckSave("LoseLevel_" + levelID.ToString(), 0))
        {
            Save("LoseLevel_" + levelID.ToString(), 1);
            UMengEvent(EGameEvent.Level_FLose, "Level_" + levelID);
        }

        // Only a loss on the newest level is remembered, and it overwrites any earlier value;
        // PlayLevel reads it back.
        if (levelID == Saver.Instance.UnlockedStageAmount)
        {
            PlayerPrefs.SetInt("LastLoseLevel", levelID);
            PlayerPrefs.Save();
        }
    }

    public static void WinLevel(int levelID)
    {
		// Only a win on the newest unlocked level is sent, with the level number as its label.
		if( levelID == Saver.Instance.UnlockedStageAmount ) GlobalModule.Instance.ZenlaRenEvent(EGameEvent.Level_FWin, levelID.ToString());
    }

    /// <summary>
    /// 购买道具
    /// </summary>
    private static string GetPropName(EPropType type, int propID)
    {
        // Produces labels such as "Weapon_102" from the enum name and the numeric ID.
        return type.ToString() + "_" + propID;
    }

    private static string GetPropName(EPropType type, EPropID propID)
    {
        return type.ToString() + "_" + propID.ToString();
    }

    private static string GetPropName(EPayType type)
    {
        return type.ToString();
    }

    public static void BuyProp(EPropType type, int propID, EPriceType priceType, double price)
    {
        string prop = GetPropName(type, propID);
        EventBuyProp(type, prop);
    }

    public static void BuyProp(EPropType type, EPropID propID, EPriceType priceType, double price)
    {
        string prop = GetPropName(type, propID);
        EventBuyProp(type, prop);
    }

    /// <summary>
    /// Weapons, items, pets and skins get only their Unlock_* event. Every other type gets
    /// Buy_Prop, and Revive also logs a level event for the current stage.
    /// </summary>
    private static void EventBuyProp(EPropType type, string propName)
    {
        //道具和装备单独有事件处理
        if (type != EPropType.Weapon
            && type != EPropType.Item
            && type != EPropType.Pet
            && type != EPropType.Skin)
            UMengEvent(EGameEvent.Buy_Prop, propName);

        switch (type)
        {
            case EPropType.Revive:  //复活
                EventLevel(ELevelEvent.Revive, GlobalVar.CurStageNum);
                break;
            case EPropType.Weapon:
                UMengEvent(EGameEvent.Unlock_Weapon, propName);
                break;
            case EPropType.Item:
                UMengEvent(EGameEvent.Unlock_Item, propName);
                break;
            case EPropType.Pet:
                UMengEvent(EGameEvent.Unlock_Pet, propName);
                break;
            case EPropType.Skin:
                UMengEvent(EGameEvent.Unlock_Skin, propName);
                break;
        }
    }

    public static void UpgradeProp( EPropType type, int propID, int level, EPriceType priceType, double price )
    {
        // The label carries the new level, for example "Weapon_102_3". Types other than the four
        // listed send nothing.
        string propName = type.ToString() + "_" + propID + "_" + level.ToString();
        switch (type)
        {
            case EPropType.Weapon:
                UMengEvent(EGameEvent.Upgrade_Weapon, propName);
                break;
            case EPropType.Item:
                UMengEvent(EGameEvent.Upgrade_Item, propName);
                break;
            case EPropType.Pet:
                UMengEvent(EGameEvent.Upgrade_Pet, propName);
                break;
            case EPropType.Skin:
                UMengEvent(EGameEvent.Upgrade_Skin, propName);
                break;
        }
    }

    /// <summary>
    /// 检查输出只输出一次信息
    /// </summary>
    private static bool CheckSave(string k, int v)
    {
        // Returns true when the key is missing or holds v. With v = 0 this means "not yet done",
        // because a missing key reads as the default 0.
        return PlayerPrefs.GetInt(k, v) == v;
    }

    private static void Save( string k, int v )
    {
        // Flushes at once so the one-time flag persists even if the app is killed soon after.
        PlayerPrefs.SetInt(k, v);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 购买
    /// </summary>
    private static EPropType GetPayPropType( EPayType payType )
    {
        // These range tests rely on each group of EPayType members being declared next to each
        // other in order. Any value outside the listed ranges maps to None, and PayProp then sends
        // only its generic events.
        if (payType >= EPayType.Pay_Gold_1 && payType <= EPayType.Pay_Gold_5) return EPropType.Gold;
        else if (payType >= EPayType.Pay_Jewel_1 && payType <= EPayType.Pay_Jewel_5) return EPropType.Jewel;
        else if (payType >= EPayType.Pay_Oil_1 && payType <= EPayType.Pay_Oil_5) return EPropType.Oil;
        else if (payType >= EPayType.Slot_Weapon_3 && payType <= EPayType.Slot_Weapon_4) return EPropType.WeaponSlot;
        else if (payType >= EPayType.Slot_Item_3 && payType <= EPayType.Slot_Item_4) return EPropType.ItemSlot;
        else if ((payType >= EPayType.Package_Benefit_1 && payType <= EPayType.Package_Benefit_4) || payType == EPayType.Package_NewPlayer || payType == EPayType.Package_TimeLimit) return EPropType.Package;
        else return EPropType.None;
    }

    public static void PayProp(EPayType payType, double rmb = 0)
    {
        // Every payment is posted to GlobalModule before any classification.
        GlobalModule.Instance.ZenlaRenPayEvent(payType.ToString());

        // The very first payment records the level reached at that moment and the item bought,
        // then sets "FPay" so this runs only once.
        if (CheckSave("FPay", 0))
        {
            UMengEvent(EGameEvent.Pay_FLevel, "Level_" + Saver.Instance.UnlockedStageAmount);
            UMengEvent(EGameEvent.Pay_FProp, payType.ToString());
            Save("FPay", 1);
        }

        EPropType type = GetPayPropType(payType);
        switch (type)
        {
            case EPropType.Gold:
                UMengEvent(EGameEvent.Pay_Gold, payType.ToString(), "Level_" + Saver.Instance.UnlockedStageAmount);
                break;
            case EPropType.Jewel:
                UMengEvent(EGameEvent.Pay_Jwel, payType.ToString(), "Level_" + Saver.Instance.UnlockedStageAmount);
                break;
            case EPropType.Oil:
                UMengEvent(EGameEvent.Pay_Oil, payType.ToString(), "Level_" + Saver.Instance.UnlockedStageAmount);
                break;
            case EPropType.WeaponSlot:
                UMengEvent(EGameEvent.Pay_Slot, payType.ToString(), "Level_" + Saver.Instance.UnlockedStageAmount);
                break;
            case EPropType.ItemSlot:
                UMengEvent(EGameEvent.Pay_Slot, payType.ToString(), "Level_" + Saver.Instance.UnlockedStageAmount);
                break;
            case EPropType.Package:
                UMengEvent(EGameEvent.Pay_Package, payType.ToString(), "Level_" + Saver.Instance.UnlockedStageAmount);
                break;
        }
    }

    /// <summary>
    /// 游戏事件
    /// </summary>
    private static string GetItemTypeName(int id)
    {
        int type = GameMainManager.GetIDType(id);
        return ItemName[type] + id.ToString();
    }

    public static void GameUseItem(int id)
    {
        UMengEvent(EGameEvent.Game_UseItem, GetItemTypeName(id));
        // ID 207 additionally logs a level event for the current stage.
        if (id == 207) EventLevel(ELevelEvent.Use207, GlobalVar.CurStageNum);
    }

    public static void GameEquipItem(int id)
    {
        string label = GetItemTypeName(id);
        UMengEvent(EGameEvent.Game_Equip, label);

        // The flag key includes the label, so the first equip of each distinct item is reported
        // once.
        string k = "FEquip_" + label;
        if (CheckSave(k, 0))
        {
            UMengEvent(EGameEvent.Game_FEquip, label);
            Save(k, 1);
        }
    }

    /// <summary>
    /// 用户事件
    /// </summary>
    public static void LoginDays(int days)
    {
        UMengEvent(EGameEvent.Login_Days, days.ToString());
    }

    /// <summary>
    /// 关卡事件
    /// </summary>
    public static void PlayTutorial(int tutorialID)
    {
    }

    /// <summary>
    /// 菜单事件
    /// </summary>
    public static void ClickButton()
    {
    }

    public static void OtherEvent(EOtherEvent nEvent)
    {
        UMengEvent(EGameEvent.Other_Event, nEvent.ToString());
    }

    /// <summary>
    /// The args take the form "Level_n", matching the labels used elsewhere in this class.
    /// </summary>
    public static void EventLevel(ELevelEvent lEvent, int level)
    {
        UMengEvent(EGameEvent.Event_Level, lEvent.ToString(), "Level_" + level.ToString());
    }

    #endregion

    #endregion
}
