/*
 * Base class for card behaviour: it keeps the unlock state and declares overridable hooks whose
 * defaults do nothing. CheckToUnlock and CheckToUpgrade each ask a hook for an integer result, run
 * the action when it is above zero, and otherwise pass it to PaymentDialogManager. The cost
 * helpers forward to Wealth.Instance. With only the defaults, an upgrade never happens, because
 * UpgradedMaxLevel returns true.
 */
using UnityEngine;

public class CardBehaviorMgr : CardManger
{
	protected bool isUnlocked;
	protected bool hasInitComps;
	
	public virtual void ReloadSave() {}
	public virtual void UnlockByPackageAction(int id) {}
	protected virtual void RefreshSave() {}
	public virtual void InitCard() {}
	protected virtual int GetIdFromGameObject() { return 0; }
	
    public virtual void SetNewState(bool isNew) { }
    
	protected virtual int CanForceUnlock () { return 0; }
	
	public virtual void CheckToUnlock()
	{
		if(!isUnlocked)
		{
			// Only a result above zero unlocks; zero or a negative code goes unchanged to
			// ShowPaymentDialog.
			int result = CanForceUnlock();
			
			if(result > 0)
				ForceUnlockCard();
			else
				ShowPaymentDialog(result);
		}
	}
	
	protected virtual void SetUnlockDelegate() {}
	protected virtual void ForceUnlockCard() {}
	
	public virtual void CheckToUpgrade()
	{
		if(isUnlocked)
		{
			// The max-level check comes first, so a maxed card logs a warning and never reaches
			// the fx or cost checks.
			if(UpgradedMaxLevel())
			{
				Debug.LogWarning("this object has upgraded to the max level!");
				return;
			}
			
			if(FxUpgrade_Enable())
			{
				int result = CanUpgrade();
				if(result > 0)
					Upgrade();
				else
					ShowPaymentDialog(result);
			}
			else
			{
				Debug.Log("You can not upgrade, until the upgrade fx over.");
			}
		}
	}

	/// <summary>
	/// Defaults to false, so without an override CheckToUpgrade only logs that the upgrade fx is
	/// still running.
	/// </summary>
	protected virtual bool FxUpgrade_Enable() { return false; }
	
	protected virtual int CanUpgrade () { return 0; }
	/// <summary>
	/// Defaults to true, so a subclass must override this before any upgrade can happen.
	/// </summary>
	protected virtual bool UpgradedMaxLevel() { return true; }
	protected virtual void Upgrade() {}
	
	public virtual void RefreshEnableStates() {}
	
	protected int CheckCanCost(int price, int priceType)
	{
		return Wealth.Instance.EnableToCost(price, priceType);
	}
	
	protected void CostWealth(int price, int priceType)
	{
		Wealth.Instance.Cost((WealthType)priceType, price, false);
	}
	
	protected virtual void ShowForceUnlockDialog()
	{
		Debug.Log("Show Force Unlock Dialog Now.");
	}

	protected void ShowPaymentDialog(int res)
	{
		PaymentDialogManager.Instance.CheckToShowDialog(res);
	}
}
