/*
 * Sells the numbered benefit packages from one dialog. At Start it maps each buy button to a
 * package number by its list position and shows it either as bought or with its price. A click
 * reads the package number from the clicked object's name and starts a platform purchase. The
 * result comes back through BuyWithPackageAction, which grants the items, records and saves the
 * purchase, and refreshes this dialog and every EventDeleButton in the scene. Other code reads
 * sold state through the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class BenefitPackageDialog : BaseEventDialog
{
    private static BenefitPackageDialog _instance;
    public static BenefitPackageDialog Instance { get { return _instance; } }

    /// <summary>
    /// Order matters: the first button is package 1, the second is package 2, and so on.
    /// </summary>
    public List<Transform> pkg_buy_btns;
    public List<GameObject> widgetsToHiden;

    private class ButtonInfo
    {
        public int type;        
        public UISprite button_sprite;
        public UILabel button_tag;
    }
    /// <summary>
    /// Built in Start. PackagesAreSoldOut reads its keys, so Start must have run first.
    /// </summary>
    private Dictionary<int, ButtonInfo> buttonDic;

    /// <summary>
    /// Package waiting for its purchase result, or just confirmed by it. It is -1 until a purchase
    /// starts.
    /// </summary>
    private int NextPackageToBuy = -1;

    void Awake()
    {
        _instance = this;
    }

    private void HidenWidgets()
    {
        if(widgetsToHiden != null)
        {
            foreach(GameObject obj in widgetsToHiden)
            {
                obj.SetActive(false);
            }
        }
    }

    void Start()
    {
        HidenWidgets();
        InitComponents();
        SetButtonInfos();
    }

    private void InitComponents()
    {
        buttonDic = new Dictionary<int, ButtonInfo>();
        if (pkg_buy_btns.Count > 0)
        {
            for(int i = 0; i < pkg_buy_btns.Count; i++)
            {
                ButtonInfo btninfo = new ButtonInfo();
                // Each button needs children named btn_sprite and btn_tag, which are restyled for
                // each purchase state.
                btninfo.button_sprite = pkg_buy_btns[i].FindChild("btn_sprite").GetComponent<UISprite>();
                btninfo.button_tag = pkg_buy_btns[i].FindChild("btn_tag").GetComponent<UILabel>();
                btninfo.type = i + 1;
                buttonDic.Add(btninfo.type, btninfo);
            }
        }
        else
        {
            Debug.LogError("You should set the package buttons.");
        }
    }

    private void SetButtonInfos()
    {
        foreach (int pkg_type in buttonDic.Keys)
        {
            // Bought state comes from Saver, not from this dialog.
            SetButtonEnableState(pkg_type, Saver.Instance.IfBoughtBenefitPackage(pkg_type));
        }
    }

    private void SetButtonEnableState(int type, bool hasBought)
    {
        if(buttonDic.ContainsKey(type))
        {
            if(hasBought)
            {
                buttonDic[type].button_sprite.spriteName = "btn_event_blue";
                buttonDic[type].button_tag.text = "" + StringTable.GetTag(StringTag.HasReceived);
            }
            else
            {
                buttonDic[type].button_sprite.spriteName = "btn_event_yellow";
                string str = "" + StringTable.GetTag(StringTag.ReceiveNow);
                StorePackageInfo info = StoreTableManager.GetPackageInfo(StorePackageType.Benefit_Package, type);
                 // An unbought package's label is its table price followed by the currency and buy
                 // tags.
                 str = info.Price + StringTable.GetTag(StringTag.Yuan) + StringTable.GetTag(StringTag.Buy);

                buttonDic[type].button_tag.text = str;
            }
        }
    }

    private int GetPackageNumFrom(GameObject obj)
    {
        if(obj != null)
        {
            // The package number is the last underscore-separated part of the name. For example,
            // "btn_buy_3" splits into three parts and gives 3. A name with no underscore gives -1.
            string[] arr = obj.name.Split('_');
            if (arr != null && arr.Length > 1)
            {
                string num = arr[arr.Length - 1];
                return DefensePirateTool.StringToInt(num, 0);
            }
        }
        return -1;
    }

    public bool PackageIsSold(int type)
    {
        return Saver.Instance.IfBoughtBenefitPackage(type);
    }

    /// <summary>
    /// True only when every mapped button's package is bought. With no buttons it returns true.
    /// </summary>
    public bool PackagesAreSoldOut()
    {
        foreach (int pkg_type in buttonDic.Keys)
        {
            if(!PackageIsSold(pkg_type))
            {
                return false;
            }
        }
        return true;
    }

    public override bool PackagesIsDisabled()
    {
        return PackagesAreSoldOut();
    }

    public void CheckToBuyPackage(GameObject obj)
    {
        int type = GetPackageNumFrom(obj);
        // A number of zero or less, meaning no usable suffix, is rejected.
        if (type <= 0)
        {
            Debug.LogError("Can not get the package number from the game object name.");
            return;
        }

        if (PackageIsSold(type))
        {
            return;
        }
        BuyPackage(type);
    }

    private void BuyPackage(int type)
    {
        // Stored so the later result can be matched. That result arrives through
        // BuyWithPackageAction.
        NextPackageToBuy = type;
        EPayType payType = PlatformPayHelper.GetPackagePayTypeFrom(StorePackageType.Benefit_Package, NextPackageToBuy);
        PlatformBuyManager.Instance.BuyGoods(payType);
    }

    public override void BuyWithPackageAction(string key, int childType)
    {
        // The key is compared with the enum name as text, and other keys are rejected. A package
        // already recorded as bought is not granted twice.
        if (key == StorePackageType.Benefit_Package.ToString())
        {
            if (Saver.Instance.IfBoughtBenefitPackage(childType))
            {
                Debug.LogWarning("You have bought the package yet.");
            }
            else
            {
                NextPackageToBuy = childType;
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
        if (NextPackageToBuy > 0)
        {
            List<ItemPair> items = StoreTableManager.GetBenefitPackageInfos(NextPackageToBuy);
            ReceiveItems(items);

            // Recorded without saving, then saved once together with the granted items.
            Saver.Instance.AddBoughtBenefitPackage(NextPackageToBuy, false);
            Saver.Instance.Save();

            TipMessageManager.Instance.ShowResultDialog();

            SetButtonEnableState(NextPackageToBuy, true);

            CheckToRefreshOutterButtonStates(NextPackageToBuy);
        }
        else
        {
            Debug.LogError("Unknown Benefit Package Type!");
        }
    }


    public void CheckToRefreshOutterButtonStates(int type)
    {
        if (type > 0)
        {
            // Every offer button in the loaded scene refreshes, so sold-out ones drop their
            // effects.
            EventDeleButton[] btns = GameObject.FindObjectsOfType<EventDeleButton>();
            if (btns != null)
            {
                foreach (EventDeleButton btn in btns)
                {
                    btn.RefreshButtonState();
                }
            }
        }
    }
}
