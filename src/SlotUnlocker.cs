/*
 * Runs the modal dialog for unlocking an equipment slot. An equip manager calls PrepareForDelegate
 * to open the dialog and fill in the price, after setting costRmb and registering either a
 * CostManager delegate or an onConfirmDel callback. CheckToInvokeDelegate handles confirmation: a
 * currency price runs the CostManager delegates or opens the jewel payment dialog when it cannot
 * be paid, a money price runs and clears the queued callbacks, and the dialog is then hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlotUnlocker : MonoBehaviour 
{
	private static SlotUnlocker _instance;
	
	public static SlotUnlocker Instance
	{
		// Set only in Awake, so it returns null until this component has woken.
		get { return _instance; }
	}
	
	private GuiAnimControl animController;
	
	public List<EventCallBack> onConfirmDel = new List<EventCallBack>();
	
	public GameObject slotUnlockDialog;
	private UILabel unlock_tag;
	private UILabel price_lab;
	private UISprite price_icon;
	private UILabel message_tip;
	private bool hasInitComp = false;	

	[HideInInspector]
	public bool costRmb;

	void Awake()
	{
		_instance = this;
		
		animController = GetComponent<GuiAnimControl>();
		if(animController == null)
		{
			animController = gameObject.AddComponent<GuiAnimControl>();
		}
	}
	
	public void ShowSlotUnlockDialog()
	{
		slotUnlockDialog.SetActive(true);
		animController.ShowDialogAnimately(slotUnlockDialog);
	}
	
	public void HideSlotUnlockDialog()
	{
		animController.HideDialogAndSetDisabled(slotUnlockDialog);
	}
	
	void CheckToInitComponents()
	{
		// The child widgets are looked up once, the first time a price is set, so the dialog's
		// "AnimateTarget" hierarchy must exist by then.
		if(!hasInitComp)
		{
			Transform animTarget = slotUnlockDialog.transform.FindChild("AnimateTarget");

			Transform unlockBtn = animTarget.FindChild("Unlock_Button");
			unlock_tag = unlockBtn.FindChild("unlock_tag").GetComponent<UILabel>();
			price_lab = unlockBtn.FindChild("price").GetComponent<UILabel>();
			price_icon = unlockBtn.FindChild("price_icon").GetComponent<UISprite>();
			
			message_tip = animTarget.FindChild("Message_Tip").GetComponent<UILabel>();
		
			unlock_tag.text = StringTable.GetTag(StringTag.Unlock);

			hasInitComp = true;
		}
	}
	
	void SetPrice(float price, int priceType)
	{
		CheckToInitComponents();

		// Price type 0 is shown as an amount followed by the Yuan tag with no icon; other types
		// use the icon for that price type. In both branches the message label is left disabled.
		if(priceType == 0)
		{
			price_lab.text = price + string.Empty + StringTable.GetTag(StringTag.Yuan);
			price_icon.spriteName = "NoneSprite";
			
			message_tip.enabled = false;
			message_tip.text = StringTable.GetDescript(StringDescript.Unlock_Pay_Tip_Head) 
				+ string.Empty 
				+ price 
				+ StringTable.GetDescript(StringDescript.Pay_Tip_Toil);
		}
		else
		{
			price_lab.text = "" + price;
			price_icon.spriteName = GlobalVar.GetObjectIconName(priceType);
			
			message_tip.enabled = false;
		}
	}
	
	public void PrepareForDelegate(float price, int priceType)
	{
			// Shows the dialog before filling it; SetPrice runs the one-time widget lookup.
			ShowSlotUnlockDialog();
			SetPrice(price, priceType);
    }

	public void CheckToInvokeDelegate()
	{
		// costRmb selects the path: false uses the CostManager delegates set by the equip manager,
		// and true runs the queued purchase callbacks.
		if(!costRmb)
		{
			if(CostManager.Instance.EnableCallback)
			{
				CostManager.Instance.ExcuteAllDels();
			}
			else
			{
				PaymentDialogManager.Instance.ShowPaymentDialogWithJewel();
			}
		}
		else if(onConfirmDel.Count > 0)
		{
			foreach(EventCallBack del in onConfirmDel)
			{
				del();
			}
			
			// Clearing the list and costRmb means each queued purchase runs once and the next
			// dialog starts on the currency path unless it is set again.
			onConfirmDel.Clear();
			costRmb = false;
		}
		
		// Hidden on every path, including when nothing was queued.
		HideSlotUnlockDialog();
	}
}
