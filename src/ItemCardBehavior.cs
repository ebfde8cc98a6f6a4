/*
 * Runs one item card: it reads the item's save and store table rows for its id and hands them to
 * ItemCardInfoRefresher to draw both faces. It also handles equip, unload, upgrade and unlock.
 * Each of these actions spends currency or changes equip slots through Saver, writes the save,
 * reports buys and upgrades to GameEventManager, and then refreshes the card. InitCard must run
 * first, because every other path reads CardID, LevelOneInfo, itemSave and infoRefresher, which it
 * sets.
 */
using UnityEngine;

[RequireComponent(typeof(ItemCardInfoRefresher))]
public class ItemCardBehavior : CardBehaviorMgr
{
    private SItem itemSave;
    private ItemCardInfoRefresher infoRefresher;
    /// <summary>
    /// The first level info, used for getting max level, unlock price and unlock price type.
    /// </summary>
    private StoreItem LevelOneInfo;
    /// <summary>
    /// Reloads the save entry for CardID and copies its unlock flag into the refresher, so card
    /// flips are allowed only once the card is unlocked.
    /// </summary>
    protected override void RefreshSave()
    {
        base.RefreshSave();

        itemSave = Saver.Instance.GetItemSave(CardID);
        isUnlocked = itemSave.IsUnlocked;

        if (infoRefresher == null)
        {
            infoRefresher = GetComponent<ItemCardInfoRefresher>();
        }
        infoRefresher.CardIsUnlocked = isUnlocked;
    }

    #region Initialize and load data:
    /// <summary>
    /// Order matters: the id comes from the object's name, the level-one row and the save need that
    /// id, and the init params need both.
    /// </summary>
    public override void InitCard()
    {
        base.InitCard();

        CardID = GetIdFromGameObject();
        LevelOneInfo = GetItemLevelOneInfo();

        RefreshSave();

        infoRefresher.InitItemCardInfos(createInitorParams());
        RefreshEnableStates();
        infoRefresher.SetToFront(true);
    }
    /// <summary>
    /// Level 0 passed to GetItem means the saved level, so with Level 3 this takes rows 3 and 4.
    /// </summary>
    private ItemCardInitParams createInitorParams()
    {
        ItemCardInitParams result = new ItemCardInitParams();
        result.CurLevel = itemSave.Level;
        result.IsUnlocked = itemSave.IsUnlocked;
        result.HasEquipped = hasEquipped();

        result.LevelOneInfo = LevelOneInfo;

        result.CurLevelInfo = GetItem(0);
        result.NextLevelInfo = GetItem(itemSave.Level + 1);

        return result;
    }
    protected override int GetIdFromGameObject()
    {
        return GlobalVar.GetItemIdFromCard(gameObject.name);
    }
    #endregion // End of Initialize and load data Area.

    public override void SetNewState(bool isNew)
    {
        infoRefresher.RefreshNewState(isNew);
    }

    #region Equip or Unload:
    public void CheckToEquip()
    {
        // Locked cards and items that GlobalVar marks as persistent cannot be toggled.
        if (!isUnlocked || GlobalVar.IsPersistentItem(CardID)) return;

        if (hasEquipped())
        {
            UnloadItem();
        }
        else
        {
            EquipItem();
        }
    }
    private bool hasEquipped()
    {
        int itemPos = Saver.Instance.GetSelectedItemPos(CardID);
        // A position above zero means the item sits in a slot.
        return itemPos > 0;
    }
    private void EquipItem()
    {
        // Looks up the slot position for id 0; a non-positive result takes the LackOfItemSlot path
        // and nothing is equipped.
        int pos = Saver.Instance.GetSelectedItemPos(0);
        if (pos <= 0)
        {
            ItemEquipManager.Instance.CheckToUnlockNextSlot();
            TipMessageManager.Instance.ShowSysTip(TipMessageManager.TipType.LackOfItemSlot, 0.8f);
            return;
        }

        ItemEquipManager.Instance.Equip(pos, CardID);

        ////// Update Save:
        Saver.Instance.EquipItem(CardID);
        Saver.Instance.Save();
        //////

        // Refreshing Card Infos:
        infoRefresher.RefreshEquipState(true);
        SetNewState(false);
    }
    private void UnloadItem()
    {
        int pos = Saver.Instance.GetSelectedItemPos(CardID);
        if (pos <= 0)
        {
            Debug.Log("You didn't equip any items.");
            return;
        }

        ItemEquipManager.Instance.Unload(pos);

        ////// Update Save:
        Saver.Instance.UnloadItem(CardID);
        Saver.Instance.Save();
        //////

        // Refreshing Card Infos:
        infoRefresher.RefreshEquipState(false);
    }
    #endregion // End of Equip or Unload Area.

    #region Upgrade:
    public void CheckToUnlockOrUpgrade()
    {
        if (isUnlocked)
        {
            CheckToUpgrade();
        }
        else
        {
            CheckToUnlock();
        }
    }

    public override void CheckToUpgrade()
    {
        base.CheckToUpgrade();
    }
    protected override bool FxUpgrade_Enable()
    {
        return infoRefresher.Fx_Upgrade_Enable;
    }

    protected override bool UpgradedMaxLevel()
    {
        // The maximum level is kept on the level-one row; e.g. MaxLevel 5 and saved Level 5 report
        // true.
        return itemSave.Level >= LevelOneInfo.MaxLevel;
    }
    /// <summary>
    /// Returns CheckCanCost's result for the current level's upgrade price; callers treat a value
    /// above zero as affordable.
    /// </summary>
    protected override int CanUpgrade()
    {
        StoreItem curLevelInfo = GetItem(0);
        return CheckCanCost(curLevelInfo.Upgrade_Price, curLevelInfo.Upgrade_Price_Type);
    }
    protected override void Upgrade()
    {
        StoreItem curLevelInfo = GetItem(0);
        int price = curLevelInfo.Upgrade_Price;
        int priceType = curLevelInfo.Upgrade_Price_Type;
        CostWealth(price, priceType);

        // GetItem(0) further down reads this new level, so the level must be raised and saved
        // before the refresh.
        itemSave.Level++;

        // Save:
        SaveItem();

        GameEventManager.UpgradeProp(EPropType.Item, CardID, itemSave.Level, (EPriceType)priceType, price);

        // Refreshing Infos:
        infoRefresher.PlayUpgradeFx();
        StoreItem curLevelInfo_new = GetItem(0);
        // Values come from the new level's row; e.g. after rising from 3 to 4, the price shown is
        // level 4's and the next column uses row 5.
        infoRefresher.RefreshLevel(curLevelInfo_new.Level, curLevelInfo_new.Upgrade_Price, curLevelInfo_new.Upgrade_Price_Type, UpgradedMaxLevel(), CanUpgrade() > 0);
        infoRefresher.RefreshLevelInfos(curLevelInfo_new, GetItem(curLevelInfo_new.Level + 1));

        // Check Tip:
        SetNewState(false);
    }
    #endregion // End of Upgrade Area.

    #region Foce Unlock
    protected override int CanForceUnlock()
    {
        return CheckCanCost(LevelOneInfo.Force_Unlock_Price, LevelOneInfo.Force_Unlock_Price_Type);
    }
    protected override void ForceUnlockCard()
    {
        int price = LevelOneInfo.Force_Unlock_Price;
        int priceType = LevelOneInfo.Force_Unlock_Price_Type;
        CostWealth(price, priceType);

        Unlock(true);

        GameEventManager.BuyProp(EPropType.Item, CardID, (EPriceType)priceType, price);
    }
    /// <summary>
    /// Package unlocks pass false, so no save is written here, while force unlocks save at once.
    /// RefreshEnableStates then switches the card from unlock to upgrade controls, since isUnlocked
    /// is now true.
    /// </summary>
    private void Unlock(bool saveNow = true)
    {
        // Change Save:
        itemSave.IsUnlocked = true;
        isUnlocked = itemSave.IsUnlocked;

        // Add to ShownOpenedObject:
        Saver.Instance.AddNewShownOpenedObject(CardID);

        // Add to ShownOpenedObject in store:
        Saver.Instance.AddNewShownOpenedObjectInStore(CardID);

        // Save:
        if (saveNow)
        {
            SaveItem();
        }

        // Notify the card info to refresh info:
        infoRefresher.UnlockCard();
        RefreshEnableStates();
    }
    public override void UnlockByPackageAction(int id)
    {
        // Only an id matching this card unlocks it; any other id only logs a warning.
        if (id == this.CardID)
        {
            Unlock(false);
        }
        else
        {
            Debug.LogWarning(string.Format("Fuck! The card with 'id'({0}) you want to unlock is not this.", id));
        }
    }
    #endregion // End of Foce Unlock Area.

    public override void RefreshEnableStates()
    {
        if (isUnlocked)
        {
            infoRefresher.RefreshEnableStates(UpgradedMaxLevel(), CanUpgrade() > 0);
        }
        else
        {
            infoRefresher.RefreshEnableToUnlock(CanForceUnlock() > 0);
        }
    }

    ////// Save Related Area:
    private void SaveItem()
    {
        Saver.Instance.SetItemSave(CardID, itemSave);

        ////// Last Step:
        Saver.Instance.Save();
    }


    /// <param name="level">Gives the level you want to get. If you don't set it, you will always get the current level.</param>
    private StoreItem GetItem(int level = 0)
    {
        // Level 0 maps to the saved level, positive levels are looked up directly and negative
        // ones give null.
        if (level == 0)
        {
            return StoreTableManager.GetItemInfo(CardID, itemSave.Level);
        }
        else if (level > 0)
        {
            return StoreTableManager.GetItemInfo(CardID, level);
        }
        else
        {
            return null;
        }
    }
    private StoreItem GetItemLevelOneInfo()
    {
        return GetItem(1);
    }
}
