/*
 * Fills the front face of a pet card from PetCardInitParams. Equipping is driven by a UIToggle
 * found under the equip button: its enabled flag is the equip permission and its value is shown as
 * the equip state. Params are stored first because SetConstantInfos reads them, and FindComponents
 * must run before the toggle is used. The unlock state and locked sprite are applied last.
 */
using UnityEngine;

public class PetCardFrontInfo : CardFrontInfoMgr
{
    private UIToggle toggle;
    protected PetCardInitParams initor;

    #region Activities:
    public void InitCardInfos(PetCardInitParams param)
    {
        this.initor = param;
        FindComponents();
        SetConstantInfos();

        bool isUnlocked = initor.IsUnlocked;
        // startsActive is set from the save before the toggle's value is read into the equip state
        // below.
        toggle.startsActive = initor.HasEquipped;
        SetEnableToEquip(isUnlocked);
        SetEquipTip(toggle);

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

        SetLevelValue(initor.CurLevel, initor.LevelOneInfo.MaxLevel);
        SetUnlockPrice(initor.LevelOneInfo.Force_Unlock_Price, initor.LevelOneInfo.Force_Unlock_Price_Type);
        SetUpgradePrice(initor.CurLevelInfo.Upgrade_Price, initor.CurLevelInfo.Upgrade_Price_Type);
    }

    protected override void FindComponents()
    {
        base.FindComponents();

        toggle = equip_btn_tran.GetComponentInChildren<UIToggle>();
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
        TweenAlpha.Begin(equip_tip.gameObject, 0.5f, 1f);
    }
    /// <summary>
    /// Equipping is allowed or blocked by enabling or disabling the toggle component.
    /// </summary>
    protected override void SetEnableToEquip(bool enabled)
    {
        toggle.enabled = enabled;
    }
    public void SetEquipTip(UIToggle uitoggle)
    {
        // Shows the equip state from the toggle's current value rather than from the save.
        bool isSelected = uitoggle.value;
        SetEquipState(isSelected);
    }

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
    protected override void Unlock()
    {
        SetUnlockState(true);
        SetEnableToEquip(true);
        PlayUnlockAnimation();
    }
    /// <summary>
    /// Plays only the base unlock animation, without the equip tip fade that the item card adds.
    /// </summary>
    protected override void PlayUnlockAnimation()
    {
        base.PlayUnlockAnimation();
    }
    #endregion // End of Activities Area.
}
