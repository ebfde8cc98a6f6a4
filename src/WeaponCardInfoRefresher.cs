/*
 * Pairs a weapon card's front and back views, which are found by child name on first use and
 * cached, and forwards refreshes to them. Level goes to both faces and stats to the back, while
 * equip, new, upgrade and unlock state go to the front. Rotating the card also points
 * SkinEquipManager's animation at this weapon.
 */
using UnityEngine;

public class WeaponCardInfoRefresher : CardInfoRefresher
{
	private WeaponCardFrontInfo frontInfo;

	private WeaponCardBackInfo backInfo;

	private WeaponCardFrontInfo FrontInfo
	{
		get
		{
			if (this.frontInfo == null)
			{
				// A child named "Front_Main" must exist under this transform; the found component
				// is cached after the first lookup.
				this.frontInfo = base.transform.FindChild("Front_Main").GetComponent<WeaponCardFrontInfo>();
			}
			return this.frontInfo;
		}
	}

	private WeaponCardBackInfo BackInfo
	{
		get
		{
			if (this.backInfo == null)
			{
				this.backInfo = base.transform.FindChild("Back_Upgrade").GetComponent<WeaponCardBackInfo>();
			}
			return this.backInfo;
		}
	}

	public override void CheckToRotate()
	{
		base.CheckToRotate();
		// The base rotation runs first. CardID here is the value WeaponCardBehavior.RefreshSave
		// passes through SetCardId.
		SkinEquipManager.Instance.SetAnimationClipTo(this.CardID);
	}

	public void InitWeaponCardInfos(WeaponCardInitParams param)
	{
		this.FrontInfo.InitCardInfos(param);
		this.BackInfo.InitCardInfos(param);
	}

	public override void RefreshEquipState(bool hasEquipped)
	{
		this.FrontInfo.SetEquipState(hasEquipped);
	}

	public override void RefreshNewState(bool isNew)
	{
		this.FrontInfo.SetNewState(isNew);
	}

	public override void RefreshLevel(int level, int price, int priceType, bool upgradeMax, bool canUpgrade)
	{
		this.FrontInfo.RefreshLevel(level, price, priceType, upgradeMax, canUpgrade);
		this.BackInfo.RefreshLevel(level);
	}

	public void RefreshLevelInfos(StoreWeapon curLevelInfo, StoreWeapon nextLevelInfo)
	{
		this.BackInfo.RefreshLevelInfos(curLevelInfo, nextLevelInfo);
	}

	protected override void CreateFX()
	{
		base.Create_Fx_Upgrade(this.BackInfo.card_tran);
	}

	public override void RefreshEnableStates(bool upgradeMax, bool canUpgrade)
	{
		this.FrontInfo.SetEnableToUpgrade(upgradeMax, canUpgrade);
	}

	public override void RefreshEnableToUnlock(bool canUnlock)
	{
		this.FrontInfo.SetEnableToUnlock(canUnlock);
	}

	public override void UnlockCard()
	{
		this.FrontInfo.UnlockCard();
		// The flag is raised after the front face has switched to its unlocked look.
		this.CardIsUnlocked = true;
	}
}
