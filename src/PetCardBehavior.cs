/*
 * Runs one pet card: it loads the pet's save and store table rows for its id and hands them to
 * PetCardInfoRefresher to draw the card. It also handles selecting, upgrading and unlocking. A pet
 * counts as selected only when its id equals the one Saver reports. Upgrades and unlocks spend
 * currency, update the save through Saver, report to GameEventManager, and then refresh the card.
 * InitCard must run first, because the other paths read CardID, LevelOneInfo, petSave and
 * infoRefresher, which it sets.
 */
using UnityEngine;

[RequireComponent(typeof(PetCardInfoRefresher))]
public class PetCardBehavior : CardBehaviorMgr
{
    private SPet petSave;
    private PetCardInfoRefresher infoRefresher;
    /// <summary>
    /// The first level info, used for getting max level, unlock price and unlock price type.
    /// </summary>
    private StorePet LevelOneInfo;

    /// <summary>
    /// Copies the save's unlock flag into the refresher, which allows card flips only when the flag
    /// is true.
    /// </summary>
    protected override void RefreshSave()
    {
        base.RefreshSave();
        
        petSave = Saver.Instance.GetPetSave(CardID);
        isUnlocked = petSave.IsUnlocked;

        if (infoRefresher == null)
        {
            infoRefresher = GetComponent<PetCardInfoRefresher>();
        }
        infoRefresher.CardIsUnlocked = isUnlocked;
    }

    #region Initialize and load data:
    /// <summary>
    /// The id is taken from the object name before the level-one row and the save are read, and
    /// both of those are needed for the init params.
    /// </summary>
    public override void InitCard()
    {
        base.InitCard();

        CardID = GetIdFromGameObject();
        LevelOneInfo = GetPetLevelOneInfo();

        RefreshSave();

        infoRefresher.InitItemCardInfos(createInitorParams());
        RefreshEnableStates();
        infoRefresher.SetToFront(true);
    }
    private PetCardInitParams createInitorParams()
    {
        PetCardInitParams result = new PetCardInitParams();
        result.CurLevel = petSave.Level;
        result.IsUnlocked = petSave.IsUnlocked;
        result.HasEquipped = hasEquipped();

        result.LevelOneInfo = LevelOneInfo;

        // With saved Level 2, this loads rows 2 and 3.
        result.CurLevelInfo = GetPet(petSave.Level);
        result.NextLevelInfo = GetPet(petSave.Level + 1);

        return result;
    }

    protected override int GetIdFromGameObject()
    {
        return GlobalVar.GetPetIdFromCard(gameObject.name);
    }
    #endregion // End of Initialize and load data Area.

    public override void SetNewState(bool isNew)
    {
        infoRefresher.RefreshNewState(isNew);
    }

    #region Equip:
    public void CheckToSelect()
    {
        // A locked pet cannot be selected, and selecting an already selected pet only logs; the
        // pet is not deselected.
        if (!isUnlocked) return;

        if (hasEquipped())
        {
            Debug.Log("You have selected this pet.");
        }
        else
        {
            Equip();
        }
    }
    private bool hasEquipped()
    {
        // True only when this card's id equals the single selected pet id.
        return Saver.Instance.GetSelectedPetID() == CardID;
    }

    private void Equip()
    {
        ////// Update Save:
        Saver.Instance.EquipPet(CardID);

        PetEquipManager.Instance.Equip(CardID);

        SetNewState(false);
    }
    private void UnloadPet()
    {
        int pos = Saver.Instance.GetSelectedPetPos(CardID);
        if (pos <= 0)
        {
            Debug.Log("You didn't equip any pets.");
            return;
        }

        PetEquipManager.Instance.Unload(pos);

        ////// Update Save:
        Saver.Instance.UnloadPet(CardID);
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
        // The maximum level lives on the level-one row; MaxLevel 5 with saved Level 5 gives true.
        return petSave.Level >= LevelOneInfo.MaxLevel;
    }
    /// <summary>
    /// Callers treat the int from CheckCanCost as affordable when it is above zero.
    /// </summary>
    protected override int CanUpgrade()
    {
        StorePet curLevelInfo = GetPet(0);
        return CheckCanCost(curLevelInfo.Upgrade_Price, curLevelInfo.Upgrade_Price_Type);
    }
    protected override void Upgrade()
    {
        StorePet curLevelInfo = GetPet(0);
        int price = curLevelInfo.Upgrade_Price;
        int priceType = curLevelInfo.Upgrade_Price_Type;
        CostWealth(price, priceType);

        // Raised before GetPet(0) below, which must read the new level's row.
        petSave.Level++;

        // Save:
        SavePet();
        
        GameEventManager.UpgradeProp(EPropType.Pet, CardID, petSave.Level, (EPriceType)priceType, price);

        // Refreshing Infos:
        infoRefresher.PlayUpgradeFx();
        StorePet curLevelInfo_new = GetPet(0);
        // After going from level 2 to 3, price and level come from row 3 and the next column comes
        // from row 4.
        infoRefresher.RefreshLevel(curLevelInfo_new.Level, curLevelInfo_new.Upgrade_Price, curLevelInfo_new.Upgrade_Price_Type, UpgradedMaxLevel(), CanUpgrade() > 0);
        infoRefresher.RefreshLevelInfos(curLevelInfo_new, GetPet(curLevelInfo_new.Level + 1));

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

        GameEventManager.BuyProp(EPropType.Pet, CardID, (EPriceType)priceType, price);
    }
    /// <summary>
    /// saveNow is false for package unlocks, so no save write happens here, while a force unlock
    /// saves at once. After infoRefresher.UnlockCard, RefreshEnableStates shows upgrade controls
    /// because isUnlocked is now true.
    /// </summary>
    private void Unlock(bool saveNow = true)
    {
        // Change Save:
        petSave.IsUnlocked = true;
        isUnlocked = petSave.IsUnlocked;

        // Add to ShownOpenedObject:
        Saver.Instance.AddNewShownOpenedObject(CardID);

        // Add to ShownOpenedObject in store:
        Saver.Instance.AddNewShownOpenedObjectInStore(CardID);

        // Save:
        if (saveNow)
        {
            SavePet();
        }

        // Notify the card info to refresh info:
        infoRefresher.UnlockCard();
        RefreshEnableStates();
    }
    public override void UnlockByPackageAction(int id)
    {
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

    /// <summary>
    /// Unlocked cards show upgrade availability, with the max level checked; locked cards show
    /// whether the force unlock price can be paid.
    /// </summary>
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
    private void SavePet()
    {
        Saver.Instance.SetPetSave(CardID, petSave);

        ////// Last Step:
        Saver.Instance.Save();
    }

    /// <param name="level">Gives the level you want to get. If you don't set it, you will always get the current level.</param>
    private StorePet GetPet(int level = 0)
    {
        // 0 stands for the saved level, positive values are looked up directly and negatives
        // return null.
        if (level == 0)
        {
            return StoreTableManager.GetPetInfo(CardID, petSave.Level);
        }
        else if (level > 0)
        {
            return StoreTableManager.GetPetInfo(CardID, level);
        }
        else
        {
            return null;
        }
    }
    private StorePet GetPetLevelOneInfo()
    {
        return GetPet(1);
    }
}
