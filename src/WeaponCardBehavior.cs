/*
 * Drives one weapon card in the store. It takes the weapon id from the GameObject name, loads the
 * save record and table rows, and feeds them to WeaponCardInfoRefresher. CheckToEquip moves the
 * weapon into or out of an equipment slot through WeaponEquipManager and Saver.
 * CheckToUnlockOrUpgrade spends currency to unlock or level the weapon and saves the result.
 * Persistent weapons are skipped by CheckToEquip, and isUnlocked mirrors weaponSave.IsUnlocked to
 * pick which buttons the card enables.
 */
using UnityEngine;

[RequireComponent(typeof(WeaponCardInfoRefresher))]
public class WeaponCardBehavior : CardBehaviorMgr
{
	private SWeapon weaponSave;

	private StoreWeapon LevelOneInfo;

	private WeaponCardInfoRefresher infoRefresher;

	protected override void RefreshSave()
	{
		base.RefreshSave();
		this.weaponSave = Saver.Instance.GetWeaponSave(this.CardID);
		this.isUnlocked = this.weaponSave.IsUnlocked;
		if (this.infoRefresher == null)
		{
			this.infoRefresher = base.GetComponent<WeaponCardInfoRefresher>();
		}
		this.infoRefresher.CardIsUnlocked = this.isUnlocked;
		// The refresher needs the id too, because WeaponCardInfoRefresher.CheckToRotate passes it
		// to SkinEquipManager.
		this.infoRefresher.SetCardId(this.CardID);
	}

	public override void InitCard()
	{
		base.InitCard();
		// CardID must be set before any lookup. RefreshSave must load weaponSave and the refresher
		// before the parameters are built. The level-one lookup uses an explicit level, so it does
		// not touch weaponSave.
		this.CardID = this.GetIdFromGameObject();
		this.LevelOneInfo = this.GetWeaponLevelOneInfo();
		this.RefreshSave();
		this.infoRefresher.InitWeaponCardInfos(this.createInitorParams());
		this.RefreshEnableStates();
		this.infoRefresher.SetToFront(true);
	}

	private WeaponCardInitParams createInitorParams()
	{
		WeaponCardInitParams weaponCardInitParams = new WeaponCardInitParams();
		weaponCardInitParams.IsUnlocked = this.weaponSave.IsUnlocked;
		weaponCardInitParams.CurLevel = this.weaponSave.Level;
		weaponCardInitParams.HasEquipped = this.hasEquipped();
		weaponCardInitParams.IsPersistentWeapon = this.IsPersistentWeapon();
		weaponCardInitParams.LevelOneInfo = this.LevelOneInfo;
		weaponCardInitParams.CurLevelInfo = this.GetWeapon(0);
		weaponCardInitParams.NextLevelInfo = this.GetWeapon(this.weaponSave.Level + 1);
		// The maximum bullet count comes from the row at MaxLevel: with MaxLevel 5, row 5's group
		// size becomes the denominator shown on the back.
		weaponCardInitParams.MaxBullet = this.GetMaxBullet(this.LevelOneInfo.MaxLevel);
		return weaponCardInitParams;
	}

	protected override int GetIdFromGameObject()
	{
		return GlobalVar.GetWeaponIdFromCard(base.gameObject.name);
	}

	private bool IsPersistentWeapon()
	{
		return GlobalVar.IsPersistentWeapon(this.CardID);
	}

	public override void SetNewState(bool isNew)
	{
		this.infoRefresher.RefreshNewState(isNew);
	}

	public void CheckToEquip()
	{
		if (this.isUnlocked && !this.IsPersistentWeapon())
		{
			if (this.hasEquipped())
			{
				this.UnloadWeapon();
			}
			else
			{
				this.EquipWeapon();
			}
		}
	}

	private bool hasEquipped()
	{
		// A slot position above zero marks this weapon as equipped.
		return Saver.Instance.GetSelectedWeaponPos(this.CardID) > 0;
	}

	private void EquipWeapon()
	{
		// A position of zero or less sends the call down the no-slot branch. If every unlocked
		// slot is full, one tip is shown; otherwise the equip manager is asked to check unlocking
		// the next slot and a lack-of-slot tip is shown.
		int pos = Saver.Instance.GetSelectedWeaponPos(0);
		if (pos <= 0)
		{
			if (Saver.Instance.WeaponSlotIsUnlockedFull())
			{
				TipMessageManager.Instance.ShowSysTip(TipMessageManager.TipType.WeaponSlotFull, 0.8f);
			}
			else
			{
				WeaponEquipManager.Instance.CheckToUnlockNextSlot();
				TipMessageManager.Instance.ShowSysTip(TipMessageManager.TipType.LackOfWeaponSlot, 0.8f);
			}
		}
		else
		{
			// The equip manager, the save data and the card view are updated in that order, and
			// the save is written before the view changes.
			WeaponEquipManager.Instance.Equip(pos, this.CardID);
			Saver.Instance.EquipWeapon(this.CardID, -1);
			Saver.Instance.Save();
			this.infoRefresher.RefreshEquipState(true);
			this.SetNewState(false);
		}
	}

	private void UnloadWeapon()
	{
		int pos = Saver.Instance.GetSelectedWeaponPos(this.CardID);
		// Unloads from the slot recorded for this weapon, and only logs if that position is not
		// positive.
		if (pos <= 0)
		{
			Debug.Log("You didn't equip any weapons.");
		}
		else
		{
			WeaponEquipManager.Instance.Unload(pos);
			Saver.Instance.UnloadWeapon(this.CardID, -1);
			Saver.Instance.Save();
			this.infoRefresher.RefreshEquipState(false);
		}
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
		return this.weaponSave.Level >= this.LevelOneInfo.MaxLevel;
	}

	protected override int CanUpgrade()
	{
		StoreWeapon weapon = this.GetWeapon(0);
		return this.CheckCanCost(weapon.Upgrade_Price, weapon.Upgrade_Price_Type);
	}

	protected override void Upgrade()
	{
		// The cost is read from the pre-upgrade row; after the level rises, level 0 lookups
		// resolve to the new row.
		StoreWeapon weapon = this.GetWeapon(0);
		int upgrade_Price = weapon.Upgrade_Price;
		int upgrade_Price_Type = weapon.Upgrade_Price_Type;
		this.CostWealth(upgrade_Price, upgrade_Price_Type);
		this.weaponSave.Level++;
		this.SaveWeapon();
		GameEventManager.UpgradeProp(EPropType.Weapon, this.CardID, this.weaponSave.Level, (EPriceType)upgrade_Price_Type, upgrade_Price);
		this.infoRefresher.PlayUpgradeFx();
		StoreWeapon upgradedWeapon = this.GetWeapon(0);
		this.infoRefresher.RefreshLevel(upgradedWeapon.Level, upgradedWeapon.Upgrade_Price, upgradedWeapon.Upgrade_Price_Type, this.UpgradedMaxLevel(), this.CanUpgrade() > 0);
		// The next row is looked up by explicit level, so at level 4 this passes rows 4 and 5. A
		// null next row blanks the next values on the back.
		this.infoRefresher.RefreshLevelInfos(upgradedWeapon, this.GetWeapon(upgradedWeapon.Level + 1));
		this.SetNewState(false);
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
		this.Unlock(true);
		GameEventManager.BuyProp(EPropType.Weapon, this.CardID, (EPriceType)force_Unlock_Price_Type, (double)force_Unlock_Price);
	}

	/// <summary>
	/// Passing saveNow as false, as UnlockByPackageAction does, changes the record in memory but
	/// skips SetWeaponSave and Save.
	/// </summary>
	private void Unlock(bool saveNow = true)
	{
		this.weaponSave.IsUnlocked = true;
		this.isUnlocked = this.weaponSave.IsUnlocked;
		Saver.Instance.AddNewShownOpenedObject(this.CardID);
		Saver.Instance.AddNewShownOpenedObjectInStore(this.CardID);
		if (saveNow)
		{
			this.SaveWeapon();
		}
		this.infoRefresher.UnlockCard();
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
			// Locked cards only show whether the force-unlock price is affordable, meaning
			// CheckCanCost returns more than zero.
			this.infoRefresher.RefreshEnableToUnlock(this.CanForceUnlock() > 0);
		}
	}

	private void SaveWeapon()
	{
		Saver.Instance.SetWeaponSave(this.CardID, this.weaponSave);
		Saver.Instance.Save();
	}

	private int GetMaxBullet(int level = 0)
	{
		return this.GetWeapon(level).BulletAmount_PerGroup;
	}

	private StoreWeapon GetWeapon(int level = 0)
	{
		// 0 selects the saved level, a positive value names a specific level, and a negative value
		// returns null.
		if (level == 0)
		{
			return StoreTableManager.GetWeaponInfo(this.CardID, this.weaponSave.Level);
		}
		if (level > 0)
		{
			return StoreTableManager.GetWeaponInfo(this.CardID, level);
		}
		return null;
	}

	private StoreWeapon GetWeaponLevelOneInfo()
	{
		return this.GetWeapon(1);
	}
}
