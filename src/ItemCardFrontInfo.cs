/*
 * Fills the front face of an item card from ItemCardInitParams and updates it on level, upgrade
 * and unlock changes. InitCardInfos stores the params first because SetConstantInfos and
 * RefreshCardInfos read them. It applies the unlock state and locked sprite last.
 */
using UnityEngine;

public class ItemCardFrontInfo : CardFrontInfoMgr
{
    protected ItemCardInitParams initor;

    #region Activities:
    public void InitCardInfos(ItemCardInitParams param)
    {
        this.initor = param;
        FindComponents();
        SetConstantInfos();

        bool isUnlocked = param.IsUnlocked;
        SetEnableToEquip(isUnlocked);
        SetEquipState(initor.HasEquipped);

        RefreshCardInfos();

        SetUnlockState(isUnlocked);
        if (!isUnlocked)
        {
            SetCardSpriteLocked();
        }
    }

    protected override void RefreshCardInfos()
    {
        base.RefreshCardInfos();

        // Max level and unlock price come from the level-one row; the upgrade price comes from the
        // saved level's row.
        SetLevelValue(initor.CurLevel, initor.LevelOneInfo.MaxLevel);
        SetUnlockPrice(initor.LevelOneInfo.Force_Unlock_Price, initor.LevelOneInfo.Force_Unlock_Price_Type);
        SetUpgradePrice(initor.CurLevelInfo.Upgrade_Price, initor.CurLevelInfo.Upgrade_Price_Type);
    }

    protected override void FindComponents()
    {
        base.FindComponents();
    }
    
    protected override void SetConstantInfos()
    {
        base.SetConstantInfos();

        SetName(initor.LevelOneInfo.Name);
        SetIcon(GlobalVar.GetObjectIconName(initor.LevelOneInfo.ID));
        SetUnlockCondition(initor.LevelOneInfo.UnlockCondition);
    }





    private void ShowEquipButtonAnimately()
    {
        equip_tip.gameObject.SetActive(true);
        // The tip is activated first and then faded to full alpha over half a second.
        TweenAlpha.Begin(equip_tip.gameObject, 0.5f, 1f);
    }

    /// <summary>
    /// Max level still comes from the stored level-one row, while price and button state come from
    /// the caller.
    /// </summary>
    public void RefreshLevel(int level, int price, int priceType, bool upgradeMax, bool canUpgrade)
    {
        SetLevelValue(level, initor.LevelOneInfo.MaxLevel);
        SetUpgradePrice(price, priceType);
        SetEnableToUpgrade(upgradeMax, canUpgrade);
    }

    public void UnlockCard()
    {
        Unlock();
    }
    /// <summary>
    /// Unlocking enables equipping, then plays the base unlock animation followed by the equip tip
    /// fade-in.
    /// </summary>
    protected override void Unlock()
    {
        SetUnlockState(true);
        SetEnableToEquip(true);
        PlayUnlockAnimation();
    }
    protected override void PlayUnlockAnimation()
    {
        base.PlayUnlockAnimation();
        ShowEquipButtonAnimately();
    }
    #endregion // End of Activities Area.
}
