/*
 * Sets up the front face of a weapon card: name, icon, unlock condition, level and prices, plus
 * the equip control and the locked look. At init, persistent weapons get the equip control
 * disabled, while others get it enabled once unlocked. A later unlock enables it and fades in the
 * equip tip.
 */
using UnityEngine;

public class WeaponCardFrontInfo : CardFrontInfoMgr
{
	protected WeaponCardInitParams initor;

	public void InitCardInfos(WeaponCardInitParams param)
	{
		this.initor = param;
		this.FindComponents();
		this.SetConstantInfos();
		bool isUnlocked = this.initor.IsUnlocked;
		if (this.initor.IsPersistentWeapon)
		{
			this.SetEnableToEquip(false);
		}
		else
		{
			this.SetEnableToEquip(isUnlocked);
		}
		// Equip state is set straight from HasEquipped, which the behavior derives from a positive
		// slot position.
		this.SetEquipState(this.initor.HasEquipped);
		this.RefreshCardInfos();
		this.SetUnlockState(isUnlocked);
		if (!isUnlocked)
		{
			this.SetCardSpriteLocked();
		}
	}

	protected override void RefreshCardInfos()
	{
		this.SetLevelValue(this.initor.CurLevel, this.initor.LevelOneInfo.MaxLevel);
		this.SetUnlockPrice(this.initor.LevelOneInfo.Force_Unlock_Price, this.initor.LevelOneInfo.Force_Unlock_Price_Type);
		// The upgrade price shown is the current level's, and RefreshLevel replaces it after each
		// upgrade.
		this.SetUpgradePrice(this.initor.CurLevelInfo.Upgrade_Price, this.initor.CurLevelInfo.Upgrade_Price_Type);
	}

	protected override void FindComponents()
	{
		base.FindComponents();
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
		// Activated first so the NGUI tween, which brings the tip to full opacity over half a
		// second, is visible.
		TweenAlpha.Begin(this.equip_tip.gameObject, 0.5f, 1f);
	}

	public void SetEnableToUnlockCard(bool isEnabled)
	{
		base.SetEnableToUnlock(isEnabled);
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
		this.SetEnableToEquip(true);
		this.PlayUnlockAnimation();
	}

	protected override void PlayUnlockAnimation()
	{
		base.PlayUnlockAnimation();
		this.ShowEquipButtonAnimately();
	}
}
