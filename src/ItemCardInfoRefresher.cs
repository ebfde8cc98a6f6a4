/*
 * Routes card updates from ItemCardBehavior to the two faces. The front (child Front_Main) gets
 * equip, new, unlock and button states, the back (child Back_Upgrade) gets level values, and level
 * changes go to both. Each face component is found on first use and then cached.
 */
using UnityEngine;

public class ItemCardInfoRefresher : CardInfoRefresher
{
    private ItemCardFrontInfo frontInfo;
    private ItemCardFrontInfo FrontInfo
    {
        get
        {
            if (frontInfo == null)
            {
                frontInfo = transform.FindChild("Front_Main").GetComponent<ItemCardFrontInfo>();
            }
            return frontInfo;
        }
    }
    private ItemCardBackInfo backInfo;
    private ItemCardBackInfo BackInfo
    {
        get
        {
            if (backInfo == null)
            {
                backInfo = transform.FindChild("Back_Upgrade").GetComponent<ItemCardBackInfo>();
            }
            return backInfo;
        }
    }

    #region Activities:
    /// <summary>
    /// Init two sides' infos.
    /// </summary>
    public void InitItemCardInfos(ItemCardInitParams param)
    {
        // Both faces read the same params object.
        FrontInfo.InitCardInfos(param);
        BackInfo.InitCardInfos(param);
    }

    public override void RefreshEquipState(bool hasEquipped)
    {
        FrontInfo.SetEquipState(hasEquipped);
    }
    public override void RefreshLevel(int level, int price, int priceType, bool upgradeMax, bool canUpgrade)
    {
        FrontInfo.RefreshLevel(level, price, priceType, upgradeMax, canUpgrade);
        BackInfo.RefreshLevel(level);
    }
    /// <summary>
    /// Calls with StoreItem arguments on an ItemCardInfoRefresher reference bind to this overload
    /// rather than to the base one taking object.
    /// </summary>
    public void RefreshLevelInfos(StoreItem curLevelInfo, StoreItem nextLevelInfo)
    {
        BackInfo.RefreshLevelInfos(curLevelInfo, nextLevelInfo);
    }

    protected override void CreateFX()
    {
        // The upgrade effect is placed over the back face's card transform.
        Create_Fx_Upgrade(BackInfo.card_tran);
    }

    public override void RefreshEnableStates(bool upgradeMax, bool canUpgrade)
    {
        FrontInfo.SetEnableToUpgrade(upgradeMax, canUpgrade);
    }
    public override void RefreshEnableToUnlock(bool canUnlock)
    {
        FrontInfo.SetEnableToUnlock(canUnlock);
    }

    public override void RefreshNewState(bool isNew)
    {
        FrontInfo.SetNewState(isNew);
    }

    public override void UnlockCard()
    {
        FrontInfo.UnlockCard();
        // Setting the flag lets CheckToRotate flip the card from now on.
        CardIsUnlocked = true;
    }
    #endregion // End of Activities Area.
}
