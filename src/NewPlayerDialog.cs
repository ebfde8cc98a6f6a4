/*
 * Sells the one-time new-player package. On enable it fills the reward icons once and labels the
 * button by bought state. A buy click starts a platform purchase. The result returns through
 * BuyWithPackageAction, which grants the items, records and saves the purchase, and calls
 * OnChargeFinish. Because the package is then bought, PackagesIsDisabled is true and the onFinish
 * callbacks fire.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewPlayerDialog : BaseEventDialog
{
    private static NewPlayerDialog _instance;
    public static NewPlayerDialog Instance { get { return _instance; } }

    public UILabel button_tag;
    public Transform item_parent;

    private bool hasInitedComp = false;

    /// <summary>
    /// Package number sent to the platform. It is replaced by the number reported back with the
    /// purchase result.
    /// </summary>
    private int PackageNum = 1;

    void Awake()
    {
        _instance = this;
    }

    void OnEnable()
    {
        if (!hasInitedComp)
        {
            InitComp();
            hasInitedComp = true;
        }
        RefreshButtonState();
    }

    private void InitComp()
    {
        // Children item_1 onward are filled in order from package 1. The table needs at least as
        // many entries as there are children.
        int count = item_parent.childCount;
        ItemPair[] arr = StoreTableManager.GetNewPlayerPackageInfos(1).ToArray();
        for (int i = 0; i < count; i++)
        {
            ItemPair item = arr[i];
            Transform t = item_parent.FindChild("item_" + (i + 1));
            UISprite icon = t.FindChild("icon").GetComponent<UISprite>();
            UILabel labAmount = t.FindChild("amount").GetComponent<UILabel>();

            icon.spriteName = GlobalVar.GetObjectIconName(item.ID);
            labAmount.text = "" + item.Amount;
        }
    }

    private void RefreshButtonState()
    {
        if (IfHasBoughtNewPlayerPackage())
        {
            button_tag.text = "" + StringTable.GetTag(StringTag.HasReceived);
        }
        else
        {
            button_tag.text = "" + StringTable.GetTag(StringTag.ReceiveNow);
        }
    }

    public bool IfHasBoughtNewPlayerPackage()
    {
        return Saver.Instance.IfBoughtNewPlayerPackage(PackageNum);
    }

    public override bool PackagesIsDisabled()
    {
        return IfHasBoughtNewPlayerPackage();
    }

    public void CheckToBuyPackage()
    {
        // Nothing happens once the package is bought.
        if (PackagesIsDisabled())
        {
            return;
        }
        BuyPackage(PackageNum);
    }

    private void BuyPackage(int num = 1)
    {
        EPayType payType = PlatformPayHelper.GetPackagePayTypeFrom(StorePackageType.New_Player, num);
        PlatformBuyManager.Instance.BuyGoods(payType);
    }

    public override void BuyWithPackageAction(string key, int childType)
    {
        if(key == StorePackageType.New_Player.ToString())
        {
            // A repeated result for a package already bought is ignored with a warning.
            if(Saver.Instance.IfBoughtNewPlayerPackage(childType))
            {
                Debug.LogWarning("You have bought the package yet.");
            }
            else
            {
                PackageNum = childType;
                OnBuySucceed();
            }
        }
        else
        {
            Debug.LogError("Unknown Package.");
        }
    }

    protected override void OnBuySucceed()
    {
        if (PackageNum > 0)
        {
            List<ItemPair> items = StoreTableManager.GetNewPlayerPackageInfos(PackageNum);
            ReceiveItems(items);
            // Recorded without saving, then saved once together with the granted items.
            Saver.Instance.AddBoughtNewPlayerPackage(PackageNum, false);
            Saver.Instance.Save();

            TipMessageManager.Instance.ShowResultDialog();
            RefreshButtonState();

            OnChargeFinish();
        }
        else
        {
            Debug.LogError("Unknown Package Type!");
        }
    }

    private void OnBuyFailed()
    {
    }
}
