/*
 * Drives one skin card in the store. It reads the card id from the GameObject name, loads the
 * skin's save record and table rows, and hands them to SkinCardInfoRefresher for display. Player
 * actions arrive through CheckToSelect (equip) and CheckToUnlockOrUpgrade. These spend currency,
 * update the save record, write it through Saver, and push the new values to the refresher and
 * SkinEquipManager. isUnlocked mirrors skinSave.IsUnlocked and decides whether the card offers
 * unlocking or upgrading.
 */
using UnityEngine;

[RequireComponent(typeof(SkinCardInfoRefresher))]
public class SkinCardBehavior : CardBehaviorMgr
{
	private SSkin skinSave;

	private StoreSkin LevelOneInfo;

	private SkinCardInfoRefresher infoRefresher;

	/// <summary>
	/// Reloads the save record for CardID, so CardID must already be set. It also caches the
	/// refresher and keeps the refresher's unlocked flag in step with the save.
	/// </summary>
	protected override void RefreshSave()
	{
		base.RefreshSave();
		this.skinSave = Saver.Instance.GetSkinSave(this.CardID);
		this.isUnlocked = this.skinSave.IsUnlocked;
		if (this.infoRefresher == null)
		{
			this.infoRefresher = base.GetComponent<SkinCardInfoRefresher>();
		}
		this.infoRefresher.CardIsUnlocked = this.isUnlocked;
	}

	public override void InitCard()
	{
		base.InitCard();
		// Order matters here. CardID feeds every lookup, and the level-one row is fetched by an
		// explicit level, so it needs no save record yet. RefreshSave must run before
		// createInitorParams reads skinSave and before infoRefresher is used.
		this.CardID = this.GetIdFromGameObject();
		this.LevelOneInfo = this.GetSkinLevelOneInfo();
		this.RefreshSave();
		this.infoRefresher.InitItemCardInfos(this.createInitorParams());
		this.RefreshEnableStates();
		this.infoRefresher.SetToFront(true);
	}

	private SkinCardInitParams createInitorParams()
	{
		SkinCardInitParams skinCardInitParams = new SkinCardInitParams();
		skinCardInitParams.CurLevel = this.skinSave.Level;
		skinCardInitParams.IsUnlocked = this.skinSave.IsUnlocked;
		skinCardInitParams.HasEquipped = this.hasEquipped();
		skinCardInitParams.LevelOneInfo = this.LevelOneInfo;
		skinCardInitParams.CurLevelInfo = this.GetSkin(this.skinSave.Level);
		// For a saved level of 3 this gives the rows for levels 3 and 4.
		skinCardInitParams.NextLevelInfo = this.GetSkin(this.skinSave.Level + 1);
		return skinCardInitParams;
	}

	protected override int GetIdFromGameObject()
	{
		return GlobalVar.GetSkinIdFromCard(base.gameObject.name);
	}

	public override void SetNewState(bool isNew)
	{
		this.infoRefresher.RefreshNewState(isNew);
	}

	public void CheckToSelect()
	{
		// Locked skins ignore selection, and an already selected skin only logs.
		if (this.isUnlocked)
		{
			if (this.hasEquipped())
			{
				Debug.Log("You have selected this skin.");
			}
			else
			{
				this.Equip();
			}
		}
	}

	private bool hasEquipped()
	{
		return Saver.Instance.GetSelectedSkinID() == this.CardID;
	}

	private void Equip()
	{
		Saver.Instance.SetSelectedSkin(this.CardID);
		SkinEquipManager.Instance.Equip(this.CardID);
		this.SetNewState(false);
	}

	public void CheckToUnlockOrUpgrade()
	{
		if (this.isUnlocked)
		{
			this.CheckToUpgrade();
		}
		else
		{
			this.CheckToUnlock();
		}
	}

	public override void CheckToUpgrade()
	{
		base.CheckToUpgrade();
	}

	protected override bool FxUpgrade_Enable()
	{
		return this.infoRefresher.Fx_Upgrade_Enable;
	}

	protected override bool UpgradedMaxLevel()
	{
		return this.skinSave.Level >= this.LevelOneInfo.MaxLevel;
	}

	protected override int CanUpgrade()
	{
		StoreSkin skin = this.GetSkin(0);
		return this.CheckCanCost(skin.Upgrade_Price, skin.Upgrade_Price_Type);
	}

	protected override void Upgrade()
	{
		// The price is read from the current level's row before the level is incremented, so the
		// player pays the price the card showed.
		StoreSkin skin = this.GetSkin(0);
		int upgrade_Price = skin.Upgrade_Price;
		int upgrade_Price_Type = skin.Upgrade_Price_Type;
		this.CostWealth(upgrade_Price, upgrade_Price_Type);
		this.skinSave.Level++;
		this.SaveSkin();
		GameEventManager.UpgradeProp(EPropType.Skin, this.CardID, this.skinSave.Level, (EPriceType)upgrade_Price_Type, upgrade_Price);
		this.infoRefresher.PlayUpgradeFx();
		// Level 0 now resolves to the new saved level, so these values describe the card after the
		// upgrade.
		StoreSkin upgradedSkin = this.GetSkin(0);
		this.infoRefresher.RefreshLevel(upgradedSkin.Level, upgradedSkin.Upgrade_Price, upgradedSkin.Upgrade_Price_Type, this.UpgradedMaxLevel(), this.CanUpgrade() > 0);
		this.infoRefresher.RefreshLevelInfos(upgradedSkin, this.GetSkin(upgradedSkin.Level + 1));
		this.SetNewState(false);
		SkinEquipManager.Instance.RefreshSkinInfos(upgradedSkin);
	}

	protected override int CanForceUnlock()
	{
		return this.CheckCanCost(this.LevelOneInfo.Force_Unlock_Price, this.LevelOneInfo.Force_Unlock_Price_Type);
	}

	protected override void ForceUnlockCard()
	{
		int force_Unlock_Price = this.LevelOneInfo.Force_Unlock_Price;
		int force_Unlock_Price_Type = this.LevelOneInfo.Force_Unlock_Price_Type;
		this.CostWealth(force_Unlock_Price, force_Unlock_Price_Type);
		// Currency is spent first, then the unlock is saved and the purchase event raised.
		this.Unlock(true);
		GameEventManager.BuyProp(EPropType.Skin, this.CardID, (EPriceType)force_Unlock_Price_Type, (double)force_Unlock_Price);
	}

	/// <summary>
	/// Passing saveNow as false, as UnlockByPackageAction does, changes the record in memory but
	/// skips SetSkinSave and Save.
	/// </summary>
	private void Unlock(bool saveNow = true)
	{
		this.skinSave.IsUnlocked = true;
		this.isUnlocked = this.skinSave.IsUnlocked;
		Saver.Instance.AddNewShownOpenedObject(this.CardID);
		Saver.Instance.AddNewShownOpenedObjectInStore(this.CardID);
		if (saveNow)
		{
			this.SaveSkin();
		}
		this.infoRefresher.UnlockCard();
		// Now that isUnlocked is true, this switches the card to its upgrade buttons.
		this.RefreshEnableStates();
	}

	public override void UnlockByPackageAction(int id)
	{
		if (id == this.CardID)
		{
			this.Unlock(false);
		}
		else
		{
			Debug.LogWarning(string.Format("Fuck! The card with 'id'({0}) you want to unlock is not this.", id));
		}
	}

	public override void RefreshEnableStates()
	{
		if (this.isUnlocked)
		{
			this.infoRefresher.RefreshEnableStates(this.UpgradedMaxLevel(), this.CanUpgrade() > 0);
		}
		else
		{
			// A CheckCanCost result above zero counts as affordable.
			this.infoRefresher.RefreshEnableToUnlock(this.CanForceUnlock() > 0);
		}
	}

	private void SaveSkin()
	{
		Saver.Instance.SetSkinSave(this.CardID, this.skinSave);
		Saver.Instance.Save();
	}

	private StoreSkin GetSkin(int level = 0)
	{
		// 0 means the saved level, a positive value names a level directly, and a negative value
		// yields null.
		if (level == 0)
		{
			return StoreTableManager.GetSkinInfo(this.CardID, this.skinSave.Level);
		}
		if (level > 0)
		{
			return StoreTableManager.GetSkinInfo(this.CardID, level);
		}
		return null;
	}

	private StoreSkin GetSkinLevelOneInfo()
	{
		return this.GetSkin(1);
	}
}
