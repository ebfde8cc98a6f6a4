/*
 * Shows the first-charge reward. Until the player's recorded total charge reaches the target, the
 * button sends them to the jewel payment dialog.
 */
using UnityEngine;

public class FirstChargeDialog : BaseEventDialog
{
    /// <summary>
    /// Compared with Saver's total charge amount. A value of 2 or more counts as done.
    /// </summary>
    private const int FirshChargeTarget = 2;  
    
    private static FirstChargeDialog _instance;
    public static FirstChargeDialog Instance { get { return _instance; } }

    public UILabel button_tag;
    public Transform item_parent;

    private bool hasInitedComp = false;

    void Awake()
    {
        _instance = this;
    }

    void OnEnable()
    {
        // Icons are filled only once, but the button label refreshes on every enable.
        if (!hasInitedComp)
        {
            InitComp();
            hasInitedComp = true;
        }
        CheckButtonState();
    }

    private void InitComp()
    {
        // Fills children item_1, item_2 and so on from first-charge package 1, one entry per
        // child. The table needs at least as many entries as there are children.
        int count = item_parent.childCount;
        ItemPair[] arr = StoreTableManager.GetFirstChargePackageInfos(1).ToArray();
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

    public void CheckButtonState()
    {
        if (HasDoneFirstCharge())
        {
            button_tag.text = StringTable.GetTag( StringTag.HasReceived);
        }
        else
        {
            button_tag.text = StringTable.GetTag(StringTag.ReceiveNow);
        }
    }

    public bool HasDoneFirstCharge()
    {
        return Saver.Instance.GetTotalChargeAmount() >= FirshChargeTarget;
    }

    public void CheckToCharge()
    {
        if(!HasDoneFirstCharge())
        {
            // The dialog closes itself after opening payment.
            PaymentDialogManager.Instance.ShowPaymentDialogWithJewel();
            SharedDialogManager.Instance.HideFirstChargeDialog();
        }
    }
}
