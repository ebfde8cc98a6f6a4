/*
 * Pairs a skin card's front and back views, which are found by child name on first use and cached,
 * and forwards each refresh to the half that shows it. Level goes to both halves and stats to the
 * back. Upgrade, unlock and new state go to the front.
 */
using UnityEngine;

public class SkinCardInfoRefresher : CardInfoRefresher
{
	private SkinCardFrontInfo frontInfo;

	private SkinCardBackInfo backInfo;

	private SkinCardFrontInfo FrontInfo
	{
		get
		{
			if (this.frontInfo == null)
			{
				this.frontInfo = base.transform.FindChild("Front_Main").GetComponent<SkinCardFrontInfo>();
			}
			return this.frontInfo;
		}
	}

	private SkinCardBackInfo BackInfo
	{
		get
		{
			if (this.backInfo == null)
			{
				this.backInfo = base.transform.FindChild("Back_Upgrade").GetComponent<SkinCardBackInfo>();
			}
			return this.backInfo;
		}
	}

	public void InitItemCardInfos(SkinCardInitParams param)
	{
		this.FrontInfo.InitCardInfos(param);
		this.BackInfo.InitCardInfos(param);
	}

	/// <summary>
	/// Called by SkinCardBehavior.Upgrade after the level rises, with the new level's price and
	/// button state.
	/// </summary>
	public override void RefreshLevel(int level, int price, int priceType, bool upgradeMax, bool canUpgrade)
	{
		this.FrontInfo.RefreshLevel(level, price, priceType, upgradeMax, canUpgrade);
		this.BackInfo.RefreshLevel(level);
	}

	public void RefreshLevelInfos(StoreSkin curLevelInfo, StoreSkin nextLevelInfo)
	{
		this.BackInfo.RefreshLevelInfos(curLevelInfo, nextLevelInfo);
	}

	protected override void CreateFX()
	{
		// The upgrade effect is attached to the back card's transform.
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

	public override void RefreshNewState(bool isNew)
	{
		this.FrontInfo.SetNewState(isNew);
	}

	public override void UnlockCard()
	{
		this.FrontInfo.UnlockCard();
		this.CardIsUnlocked = true;
	}
}
