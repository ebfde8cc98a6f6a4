/*
 * Lazily created singleton holding the ground limits and the loadout for the current level. Init
 * clears the lists and multipliers. It then either applies a fixed first-play skin and pet when
 * the first tutorial is not passed, or loads the saved selection and, in Normal or Pvp mode,
 * equips everything through CheckEquipAll. GetRandomNormalGift chooses what a drop holds from the
 * player's HP and the current area.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelDataCenter {
	
	private static LevelDataCenter mInstance;
	public static LevelDataCenter Instance {
		get {
			if(mInstance == null){
				mInstance = new LevelDataCenter();
			}
			return mInstance;
		}
	}
	
	/// <summary>
	/// Ground y limits; mLandMinY starts at 0. mLandMidZ uses the same y/100 depth scale as the
	/// pieces and coins, so 125 gives 1.25.
	/// </summary>
	public float mLandMaxY = 250,mLandMidY = 125, mLandMinY;
	public float mLandMidZ {
		get {
			return (mLandMidY / 100);
		}
	}
	public int mSkinID = 301;
	public int mPetID;
	public bool mIsPVP;
	public List<int> mWeaponList = new List<int>();
	public List<int> mItemList = new List<int>();
	public float mGoldMultiple = 1;
	public float mGiftMultiple = 1;
	public List<int> mUnlockList = new List<int>();
	
	public void SetSkinID (int skinID) {
		mSkinID = skinID;
	}

	public void SetPetID (int petID) {
		mPetID = petID;
	}
	
	public void SetWeaponList (List<int> weaponList) {
		mWeaponList = weaponList;
	}
	
	public void SetItemList (List<int> itemList) {
		mItemList = itemList;
	}
	
	// 根据商城界面选择，初始化关卡
	public void InitWithShopSelect (int skinID, List<int> weaponList, List<int> itemList, int petID = 0) {
		mSkinID = skinID;
		mWeaponList = weaponList;
		mItemList = itemList;
		mPetID = petID;
	}
	
	/// <summary>
	/// A weapon id checks for full bullets, an item id checks for a full item, and the HP gift
	/// checks for full player HP; any other id counts as not full.
	/// </summary>
	private bool IsItemFull (int id) {
		if (GameMainManager.GetIDType(id) == GameMainManager.SALE_TYPE_WEAPON) {
			return GameUIWeaponManager.Instance.IsBulletFull(id);
		}
		if (GameMainManager.GetIDType(id) == GameMainManager.SALE_TYPE_ITEM) {
			return GameUIItemManager.Instance.IsItemFull(id);
		}
		if (id == (int)EGiftID.HP && GameMainManager.Instance.mPlayerLogic.IsHPFull()) {
			return true;
		}
		return false;
	}
	
	public GiftData GetRandomNormalGift() {
		GiftData data = new GiftData();
		data.mGiftID = (int)EGiftID.Gold; data.mGiftCount = 1;
		// The drop becomes HP only when HP is at or below 20% and not full; otherwise it stays
		// gold.
		if (data.mGiftID == (int)EGiftID.Gold && !IsItemFull((int)EGiftID.HP) && GameMainManager.Instance.mPlayerLogic.HPPercent <= 0.2f) {
			data.mGiftID = (int)EGiftID.HP;
		}
		// 根据当前的大关卡数，级数越高，金币数越多
		if (data.mGiftID == (int)EGiftID.Gold) {
			int area = GlobalVar.GetCurAreaNum();
			// Gold scales with the area: area 3 gives 6 coins. An HP drop keeps a count of 1.
			data.mGiftCount = area * 2;
		}
		return data;
	}
	
	public GiftData GetRandomShipGift() {
		return GetRandomNormalGift();
	}
	
	private void InitGiftList() {
	}
	
	public void Init () {
		// Runs before the early return, so a first play starts with empty item lists and only the
		// weapon list refilled.
		ClearSelection();
		// 第一关不处理
		if (!PanelTutorialsManager.HasPassedFirstTutorial()) {
			// Sets skin 302, pet 401 and the saved weapons, and raises no equip events.
			InitFirstPlay();
			return;
		}
		SetSkinID(Saver.Instance.GetSelectedSkinID());
		SetPetID(Saver.Instance.GetSelectedPetID());
		if (GameMainManager.Instance.mGameMode == EGameMode.Normal || GameMainManager.Instance.mGameMode == EGameMode.Pvp) {
			SetWeaponList(Saver.Instance.GetWeaponIDList());
			SetItemList(Saver.Instance.GetItemIDList());
			InitGiftList();
			CheckEquipAll();
		}
	}
	
	public void InitFirstPlay () {
		SetSkinID(302);
		SetPetID(401);
		SetWeaponList(Saver.Instance.GetWeaponIDList());
	}
	
	public void CheckEquipAll () {
		foreach (int id in mWeaponList) {
			GameEventManager.GameEquipItem(id);
		}
		foreach (int id in mItemList) {
			GameEventManager.GameEquipItem(id);
		}
		// Skin 301 and pet 0 are the starting values and raise no equip event.
		if (mSkinID != 301) {
			GameEventManager.GameEquipItem(mSkinID);
		}
		if (mPetID != 0) {
			GameEventManager.GameEquipItem(mPetID);
		}
		// A one-time event: it fires only at stage 7 with exactly 7 stages unlocked and at least
		// two weapons. The PlayerPrefs flag is saved at once, so it never fires again.
		if (GlobalVar.CurStageNum == 7 && Saver.Instance.UnlockedStageAmount == 7 && mWeaponList.Count >= 2
			&& PlayerPrefs.GetInt("FUS2WeaponIn07", 0) == 0) {
			PlayerPrefs.SetInt("FUS2WeaponIn07", 1);
			PlayerPrefs.Save();
			GameEventManager.OtherEvent(EOtherEvent.FUS2WeaponIn07);
		}
	}
	
	private void ClearSelection() {
		mWeaponList = new List<int>();
		mItemList = new List<int>();
		mGoldMultiple = 1;
		mGiftMultiple = 1;
	}
}
