/*
 * Binds the front face of a card and its external unlock and upgrade buttons to NGUI widgets, then
 * drives their visuals from state flags. FindComponents must run before any setter, because every
 * setter writes straight into the fields it fills. The unlock buttons are shown only while the
 * card is locked, and the upgrade button, equip tip and button colours are shown only once it is
 * unlocked. Locked cards are drawn faded through GuiTool, and the "new" tip is an effect prefab
 * that is created on demand and parented to the card.
 */
using UnityEngine;

public class CardFrontInfoMgr : CardInfoMgr
{
    [System.NonSerialized]
    public Transform card_tran;

    [System.NonSerialized]
    public Transform button_tran;
	
	//card
	protected UISprite card_bg;
	
	//General Component
	protected UISprite icon;
	protected UILabel c_name;
	protected Transform level_tran;
	protected UISprite[] level_sprites;
	protected UILabel level_tag;
	protected UISprite locked_mark;
	protected UILabel condition_lab;
	
	//Equip Button
	protected Transform equip_btn_tran;
	protected UILabel equip_tip;

	//Button
		protected UISprite unlock_button;
		protected UILabel unlock_price;
		protected UISprite unlock_price_icon;
		protected UILabel unlock_tag;
		
		protected UISprite upgrade_button;
		protected UILabel upgrade_price;
		protected UISprite upgrade_price_icon;
		protected UILabel upgrade_tag;

	protected GameObject newTipObj;

	/// <summary>
	/// The card widgets live under the "_Card" child, but the button panel is looked up on the
	/// parent, so this object must have a sibling named "Button".
	/// </summary>
	protected override void FindComponents()
	{
		base.FindComponents();
		
		//card
        card_tran = transform.FindChild("_Card");
		card_bg = card_tran.GetComponent<UISprite>();
		
		Transform card_com = card_bg.transform.FindChild("_General_Comp");
		icon = card_com.FindChild("Icon").GetComponent<UISprite>();
		c_name = card_com.FindChild("Name").GetComponent<UILabel>();
		level_tran = card_com.transform.FindChild("Level");
        level_tag = level_tran.FindChild("level_tag").GetComponent<UILabel>();
        
			Transform bar_tran = level_tran.FindChild("level_bar");
			level_sprites = new UISprite[bar_tran.childCount];
			// Level bar sprites must be named "level_1" up to the child count, and array index i
			// maps to "level_(i+1)".
			for(int i = 0; i < level_sprites.Length; i++)
			{
                level_sprites[i] = bar_tran.FindChild("level_" + (i + 1)).GetComponent<UISprite>();
			}
			
		locked_mark = card_com.FindChild("Locked_Mark").GetComponent<UISprite>();
		condition_lab = card_com.FindChild("Condition_lab").GetComponent<UILabel>();
		
		//Equip Button
        equip_btn_tran = card_tran.FindChild("Equip_Button");
		equip_tip = equip_btn_tran.FindChild("equip_tip").GetComponent<UILabel>();
		
		//button
        button_tran = transform.parent.FindChild("Button");
			unlock_button = button_tran.FindChild("Unlock_Button").GetComponent<UISprite>();
			unlock_price = unlock_button.transform.FindChild("price_unlock").GetComponent<UILabel>();
			unlock_price_icon = unlock_price.transform.FindChild("price_icon").GetComponent<UISprite>();
			unlock_tag = unlock_button.transform.FindChild("unlock_tag").GetComponent<UILabel>();
			
			upgrade_button = button_tran.FindChild("Upgrade_Button").GetComponent<UISprite>();
			upgrade_price = upgrade_button.transform.FindChild("price_upgrade").GetComponent<UILabel>();
			upgrade_price_icon = upgrade_price.transform.FindChild("price_icon").GetComponent<UISprite>();
			upgrade_tag = upgrade_button.transform.FindChild("upgrade_tag").GetComponent<UILabel>();
    }

    protected override void SetConstantInfos()
	{
		base.SetConstantInfos();
		
		unlock_tag.text = StringTable.GetTag(StringTag.Unlock);
		upgrade_tag.text = StringTable.GetTag(StringTag.Upgrade);
		
		level_tag.text = StringTable.GetTag(StringTag.Level);
	}
	
	protected override void SetName(string name)
	{
		c_name.text = name;
	}
	
	protected void SetIcon(string iconName)
	{
		icon.spriteName = iconName;
	}
	
	protected void SetQuality(int quality) { }
	
	protected override void SetLevelValue(int level, int maxLevel = 5)
	{
		SetLevel(level_sprites, level, maxLevel);
	}
	
	protected void SetUnlockCondition(string condition)
	{
		condition_lab.text = condition;
    }
	
	protected void SetUnlockPrice(int price, int price_type)
	{
		SetPrice(unlock_price, unlock_price_icon, price, price_type);
	}
	
	protected void SetUpgradePrice(int price, int price_type)
	{
		SetPrice(upgrade_price, upgrade_price_icon, price, price_type);
	}
	
	/// <summary>
	/// Formats the amount as plain text and picks the currency icon; price_type 2 selects
	/// "icon_jewel", while 1 or any other value falls back to "icon_gold".
	/// </summary>
	private void SetPrice(UILabel price_text, UISprite price_icon, int price, int price_type)
	{
		price_text.text = string.Empty + price;
		
		string price_icon_name = "icon_gold";
		if (price_type == 1)
		{
			price_icon_name = "icon_gold";
		}
		else if (price_type == 2)
		{
			price_icon_name = "icon_jewel";
		}
		price_icon.spriteName = price_icon_name;
	}
	
	/// <summary>
	/// The unlock button, lock mark and condition text are shown only while the card is locked, and
	/// the upgrade button and equip tip only once it is unlocked, so exactly one group is visible.
	/// </summary>
	public void SetUnlockState(bool isUnlocked)
	{
		unlock_button.gameObject.SetActive(!isUnlocked);
		upgrade_button.gameObject.SetActive(isUnlocked);
		equip_tip.gameObject.SetActive(isUnlocked);

		locked_mark.gameObject.SetActive(!isUnlocked);
		condition_lab.gameObject.SetActive(!isUnlocked);
    }
	
	public void SetEnableToUnlock(bool isEnabled)
	{
		if(isEnabled)
		{
			unlock_button.spriteName = "btn_blue";
		}
		else
		{
			unlock_button.spriteName = "btn_grey";
		}
	}
	
	protected virtual void SetEnableToEquip(bool enabled)
	{
		if(enabled)
		{
			equip_btn_tran.gameObject.SetActive(true);
		}
		else
		{
			equip_btn_tran.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sets the text from the equipped flag and enables the tip's TweenScale only while the item is
	/// not equipped; the tip needs a TweenScale component.
	/// </summary>
	public void SetEquipState(bool hasEquipped)
	{
		if(hasEquipped)
			equip_tip.text = StringTable.GetTag(StringTag.Equipped);
		else
			equip_tip.text = StringTable.GetDescript(StringDescript.ClickToEquip);
		
		equip_tip.gameObject.GetComponent<TweenScale>().enabled = !hasEquipped;
	}
	
	/// <summary>
	/// At max level the tag becomes "MAX" and canUpgrade is forced to true, so a maxed card shows
	/// the yellow button even when the caller passed false.
	/// </summary>
	public void SetEnableToUpgrade(bool upgradeMax, bool canUpgrade)
	{
		if(upgradeMax)
		{
			upgrade_tag.text = "MAX";
			canUpgrade = true;
		}

		if(canUpgrade)
		{
			upgrade_button.spriteName = "btn_yellow";
		}
		else
		{
			upgrade_button.spriteName = "btn_grey";
		}
	}
	
	/// <summary>
	/// The tip prefab is loaded and instantiated only on the first true call; a later true call
	/// only reactivates the existing object.
	/// </summary>
	public void SetNewState(bool isNew)
	{
		if(isNew)
		{
			if(newTipObj == null)
			{
				GameObject fxTip = Resources.Load<GameObject>("FX/FX_Tip_New");
				newTipObj = Instantiate(fxTip) as GameObject;
				newTipObj.transform.parent = card_tran;
				// Offset from the card centre in local units, with a z of -1 so the tip is placed
				// in front of the card sprite.
				newTipObj.transform.localPosition = new Vector3(-60, 40, -1);
				newTipObj.transform.localScale = Vector3.one;
			}
			else
			{
				newTipObj.SetActive(true);
			}
		}
		else
		{
			if(newTipObj != null)
				Destroy(newTipObj);
		}
	}

	protected virtual void Unlock(){ }
	
	protected virtual void PlayUnlockAnimation()
	{
		UnlockCardSprite();
	}
	
	/// <summary>
	/// Fades the background, icon, lock mark and every level sprite; UnlockCardSprite reverses the
	/// same set.
	/// </summary>
	protected void SetCardSpriteLocked()
	{
		GuiTool.SetToFadeSprite(card_bg);
		GuiTool.SetToFadeSprite(icon);
		GuiTool.SetToFadeSprite(locked_mark);
		
		foreach(UISprite sp in level_sprites)
		{
			GuiTool.SetToFadeSprite(sp);
		}
	}
	
	protected void UnlockCardSprite()
	{
		GuiTool.SetBackToOriginSprite(card_bg);
		GuiTool.SetBackToOriginSprite(icon);
		GuiTool.SetBackToOriginSprite(locked_mark);
		
		foreach(UISprite sp in level_sprites)
		{
			GuiTool.SetBackToOriginSprite(sp);
		}
	}
}
