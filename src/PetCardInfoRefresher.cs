/*
 * Routes refresh requests for a pet card to two child views. The front view is the
 * PetCardFrontInfo on "Front_Main" and the back view is the PetCardBackInfo on "Back_Upgrade";
 * each is looked up on first use and cached. InitItemCardInfos has to run first so both halves
 * hold their init parameters before any level, equip, enable or unlock updates arrive. Level
 * changes go to both halves, while equip, enable, new and unlock state reach only the front.
 */
using UnityEngine;

public class PetCardInfoRefresher : CardInfoRefresher
{
    private PetCardFrontInfo frontInfo;
    private PetCardBackInfo backInfo;
    /// <summary>
    /// Resolved by child name on first access and cached afterwards. The named child must exist
    /// under this transform, or GetComponent is called on a null result.
    /// </summary>
    private PetCardFrontInfo FrontInfo
    {
        get
        {
            if (frontInfo == null)
            {
                frontInfo = transform.FindChild("Front_Main").GetComponent<PetCardFrontInfo>();
            }
            return frontInfo;
        }
    }

    private PetCardBackInfo BackInfo
    {
        get
        {
            if (backInfo == null)
            {
                backInfo = transform.FindChild("Back_Upgrade").GetComponent<PetCardBackInfo>();
            }
            return backInfo;
        }
    }

    public void InitItemCardInfos(PetCardInitParams param)
    {
        FrontInfo.InitCardInfos(param);
        BackInfo.InitCardInfos(param);
    }

    //更新装备状态
    public override void RefreshEquipState(bool hasEquipped)
    {
        FrontInfo.SetEquipState(hasEquipped);
    }

    public override void RefreshLevel(int level, int price, int priceType, bool upgradeMax, bool canUpgrade)
    {
        FrontInfo.RefreshLevel(level, price, priceType, upgradeMax, canUpgrade);
        BackInfo.RefreshLevel(level);
    }

    //更新物品等级属性信息
    public void RefreshLevelInfos(StorePet curLevelInfo, StorePet nextLevelInfo)
    {
        BackInfo.RefreshLevelInfos(curLevelInfo, nextLevelInfo);
    }

    protected override void CreateFX()
    {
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

    /// <summary>
    /// The front switches to its unlocked look before the shared CardIsUnlocked flag is raised.
    /// </summary>
    public override void UnlockCard()
    {
        FrontInfo.UnlockCard();
        CardIsUnlocked = true;
    }

}
