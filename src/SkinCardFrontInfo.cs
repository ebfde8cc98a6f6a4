/*
 * Sets up the front face of a skin card: name, icon, unlock condition, level, and the unlock and
 * upgrade prices. It also holds an equip toggle that is enabled only once the skin is unlocked.
 * Locked cards additionally get the locked sprite, and later level and unlock updates arrive from
 * SkinCardInfoRefresher.
 */
using UnityEngine;

public class SkinCardFrontInfo : CardFrontInfoMgr
{
	private UIToggle toggle;

	protected SkinCardInitParams initor;

	public void InitCardInfos(SkinCardInitParams param)
	{
		this.initor = param;
		this.FindComponents();
		this.SetConstantInfos();
		bool isUnlocked = this.initor.IsUnlocked;
		// The toggle must already be found by FindComponents. Its start state comes from whether
		// this skin is the selected one, and the equip tip is then drawn from the toggle's value
		// rather than from HasEquipped directly.
		this.toggle.startsActive = this.initor.HasEquipped;
		this.SetEnableToEquip(isUnlocked);
		this.SetEquipTip(this.toggle);
		this.RefreshCardInfos();
		this.SetUnlockState(isUnlocked);
		if (!isUnlocked)
		{
			this.SetCardSpriteLocked();
		}
	}

	protected override void RefreshCardInfos()
	{
		base.RefreshCardInfos();
		this.SetLevelValue(this.initor.CurLevel, this.initor.LevelOneInfo.MaxLevel);
		this.SetUnlockPrice(this.initor.LevelOneInfo.Force_Unlock_Price, this.initor.LevelOneInfo.Force_Unlock_Price_Type);
		// The upgrade price comes from the current level's row, not the level-one row.
		this.SetUpgradePrice(this.initor.CurLevelInfo.Upgrade_Price, this.initor.CurLevelInfo.Upgrade_Price_Type);
	}

	protected override void FindComponents()
	{
		base.FindComponents();
		this.toggle = this.equip_btn_tran.GetComponentInChildren<UIToggle>();
	}

	protected override void SetConstantInfos()
	{
		base.SetConstantInfos();
		base.SetName(this.initor.LevelOneInfo.Name);
		base.SetIcon(GlobalVar.GetObjectIconName(this.initor.LevelOneInfo.ID));
		base.SetUnlockCondition(this.initor.LevelOneInfo.UnlockCondition);
	}

	private void ShowEquipButtonAnimately()
	{
		this.equip_tip.gameObject.SetActive(true);
		TweenAlpha.Begin(this.equip_tip.gameObject, 0.5f, 1f);
	}

	protected override void SetEnableToEquip(bool enabled)
	{
		this.toggle.enabled = enabled;
	}

	public void SetEquipTip(UIToggle uitoggle)
	{
		this.SetEquipState(uitoggle.value);
	}

	public void RefreshLevel(int level, int price, int priceType, bool upgradeMax, bool canUpgrade)
	{
		this.SetLevelValue(level, this.initor.LevelOneInfo.MaxLevel);
		this.SetUpgradePrice(price, priceType);
		this.SetEnableToUpgrade(upgradeMax, canUpgrade);
	}

	public void UnlockCard()
	{
		this.Unlock();
	}

	protected override void Unlock()
	{
		this.SetUnlockState(true);
		// Unlocking enables the equip toggle so the skin can be selected right away.
		this.SetEnableToEquip(true);
		this.PlayUnlockAnimation();
	}

	protected override void PlayUnlockAnimation()
	{
		base.PlayUnlockAnimation();
	}
}
