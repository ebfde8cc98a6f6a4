/*
 * Drives the store scene end to end through a HostApp. Each test builds a save in code, starts the
 * host on it at the main menu, taps UI paths with typed commands, then checks labels, sprites and
 * the Saver's state. Menu prepares the save and starts the host, Store adds the tap on the Store
 * button, and Load waits out scene changes. Every test goes through Menu, which begins with
 * TestGame.Fresh, so statics and the data folder from an earlier test do not carry over. Most
 * tests end by checking that no "[Exception]" line was logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>The menu on a new device that has seen the story and claimed today's reward, its save edited by PREPARE.</summary>
	static HostApp Menu(Action prepare)
	{
		string dir = TestGame.Fresh();
		Saver.Instance.InitSave();
		Saver.Instance.AddNewTutorial("TitleStory");
		// Today's record is started before the reward flag is set, and PREPARE edits the save
		// before the single Save call writes everything to DIR for the host to load.
		CheckTime.CheckNewDay();
		SDailyReward daily = Saver.Instance.GetDailyRewardSave();
		daily.HasReceivedReward = true;
		Saver.Instance.SetDailyRewardSave(daily);
		if (prepare != null) prepare();
		Saver.Instance.Save();
		// The host loads DIR's save at start-up, and six seconds of waiting bring it to the main
		// menu that the helpers then tap.
		return TestGame.Start(dir, "wait 6");
	}

	/// <summary>The player taps the menu's Store button, then types COMMANDS.</summary>
	static HostApp Store(Action prepare = null, string commands = "")
	{
		HostApp app = Menu(prepare);
		// Store is always entered through the menu's button, so Back in the store returns to the
		// menu (see BackReturnsToTheMenuOrElseTheMap).
		Load(app, "Store Scene", "click Store_Button");
		TestGame.Run(app, commands);
		return app;
	}

	/// <summary>Loads SCENE through "Game Loading" as the navigation buttons do, and waits until it is in.</summary>
	static void Load(HostApp app, string scene, string through = null)
	{
		// With THROUGH, a tap starts the scene change; without it LoadingManager is called
		// directly, which is how the tests reach Map Scene with no button to press.
		if (through != null) TestGame.Run(app, through);
		else LoadingManager.Instance.LoadScene(scene);
		// Polls one step at a time for up to 300 steps; if the scene has not arrived, the Assert
		// fails on the scene names rather than a later Find failing on a missing object.
		for (int i = 0; i < 300 && Application.loadedLevelName != scene; i++) app.Step(1);
		Assert.Equal(scene, Application.loadedLevelName);
		// Two further steps give the new scene's objects time to start before the caller queries
		// them.
		app.Step(2);
	}

	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
	static string Sprite(string path) { return GameObject.Find(path).GetComponent<UISprite>().spriteName; }
	/// <summary>
	/// The Animator's flag is false once a tap has turned the card to its upgrade back.
	/// </summary>
	static bool IsFront(string card) { return GameObject.Find(card).GetComponent<Animator>().GetBool("isFront"); }
	static bool Shown(string path) { return GameObject.Find(path) != null; }

	/// <summary>The payment dialog (on the payment UI root) is open at TAB.</summary>
	static bool PaymentTab(string tab)
	{
		// Find returns null while the payment dialog is closed, so a closed dialog counts as open
		// at no tab.
		GameObject t = GameObject.Find("PaymentDialog/Tabs/" + tab);
		return t != null && t.GetComponent<UIToggle>().value;
	}

	[Fact]
	public void FlipShowsTheDetailsAndSwitchesThePreview()
	{
		// Weapon 101 is given as a present so it is owned. Tapping its front flips the card, the
		// back then shows attack 30 now and 36 after one upgrade, and the player preview switches
		// to that weapon's idle animation.
		HostApp app = Store(() => Saver.Instance.ReceivePresent(101, 1), "click Weapon_101/Front_Main/_Card\nwait 1");
		Assert.False(IsFront("Weapon_101"));
		Assert.Equal("30", Text("Weapon_101/Back_Upgrade/_Card/Information/1 Attack/attack_value_current"));
		Assert.Equal("36", Text("Weapon_101/Back_Upgrade/_Card/Information/1 Attack/attack_value_next"));
		Assert.Equal("0.05", Text("Weapon_101/Back_Upgrade/_Card/Information/2 Critical/critical_value_current"));
		Assert.Equal("2", Text("Weapon_101/Back_Upgrade/_Card/Information/3 Wait_Time/wait_time_current"));
		Assert.Equal("301_Idle_101", GameObject.Find("EM_Player").GetComponent<SpriteAnimationControl>().AnimationName);

		// Tapping the back turns 101 to its front again, and after the tap on Weapon_103's front
		// that card also reports front.
		TestGame.Run(app, "click Weapon_101/Back_Upgrade/_Card\nwait 1\nclick Weapon_103/Front_Main/_Card\nwait 1");
		Assert.True(IsFront("Weapon_101"));
		Assert.True(IsFront("Weapon_103"));
		TestGame.Run(app, "click Tabs/2 Item Tab");
		// The item card's back description is read without flipping the card, so the label is
		// filled once the Item tab is shown.
		Assert.Equal("Description: Drag it onto the enemies to blow them up.", Text("Item_201/Back_Upgrade/_Card/Information/3 Description/description_lab"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void UnlockPaysTheForceUnlockPriceOrOpensThatCurrencysPaymentTab()
	{
		// A fresh save holds 500 gold (PricesAreCheckedInTheirOwnCurrency ends at 500 − 400 =
		// 100), so unlocking item 201 costs 300 and leaves 200. The card then offers Upgrade and
		// drops its lock mark.
		HostApp app = Store(null, "click Tabs/2 Item Tab\nclick Item_201/Button/Unlock_Button");
		Assert.Equal("200", Text("Wealth_Bar/Gold/amount"));
		Assert.True(Saver.Instance.GetItemSave(201).IsUnlocked);
		Assert.True(Shown("Item_201/Button/Upgrade_Button"));
		Assert.False(Shown("Item_201/Front_Main/_Card/_General_Comp/Locked_Mark"));

		// Weapon 101's unlock is beyond the 200 left, so nothing is charged or unlocked, and the
		// payment dialog opens at the gold tab.
		TestGame.Run(app, "click Tabs/1 Weapon Tab\nclick Weapon_101/Button/Unlock_Button");
		Assert.False(Saver.Instance.GetWeaponSave(101).IsUnlocked);
		Assert.Equal(200, Saver.Instance.MyTotal_Gold);
		Assert.True(PaymentTab("1 Gold_Tab"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void UpgradeRaisesTheLevelAndItsStatsUntilMax()
	{
		// Gold goes 500 + 3000 = 3500. The first upgrade of weapon 102 costs 200, its
		// Upgrade_Price in store_weapon_infos (see TableTests), leaving 3300. The level-2 attack
		// and the next price of 400 then show, and the upgrade effect appears under FX_Camera.
		HostApp app = Store(() => Saver.Instance.AddWealth(WealthType.Gold, 3000, true), "click Weapon_102/Button/Upgrade_Button\nwait 0.6");
		Assert.Equal(3300, Saver.Instance.MyTotal_Gold);
		Assert.Equal(2, Saver.Instance.GetWeaponSave(102).Level);
		Assert.Equal("icon_level_2", Sprite("Weapon_102/Front_Main/_Card/_General_Comp/Level/level_bar/level_2"));
		Assert.Equal("13", Text("Weapon_102/Back_Upgrade/_Card/Information/1 Attack/attack_value_current"));
		Assert.Equal("400", Text("Weapon_102/Button/Upgrade_Button/price_upgrade"));
		Assert.True(Shown("FX_Camera/FX_Upgrade_Card(Clone)"));

		TestGame.Run(app, "wait 1\nclick Weapon_102/Button/Upgrade_Button\nwait 1.5\nclick Weapon_102/Button/Upgrade_Button\nwait 1.5\nclick Weapon_102/Button/Upgrade_Button\nwait 1.5");
		Assert.Equal(5, Saver.Instance.GetWeaponSave(102).Level);
		Assert.Equal("MAX", Text("Weapon_102/Button/Upgrade_Button/upgrade_tag"));
		Assert.Equal("", Text("Weapon_102/Back_Upgrade/_Card/Information/1 Attack/attack_value_next"));
		// A tap at level 5 changes neither the level nor the gold. The three upgrades from level 2
		// to 5 cost 3300 − 600 = 2700 together.
		TestGame.Run(app, "click Weapon_102/Button/Upgrade_Button\nwait 1.5");
		Assert.Equal(5, Saver.Instance.GetWeaponSave(102).Level);
		Assert.Equal(600, Saver.Instance.MyTotal_Gold);

		// The skin's upgrade is paid from the remaining 600 gold and raises the equipper's HP
		// label to 120.
		TestGame.Run(app, "click Tabs/3 Skin Tab\nclick Skin_301/Button/Upgrade_Button");
		Assert.Equal("120", Text("Player_Equipper/HP/HP_Value"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void EquipAndUnequipWeaponsAndItemsInTheSlots()
	{
		// Item 201 lands in slot 2 because slot 1 already holds item 207, as the asserts below
		// show.
		HostApp app = Store(() => { Saver.Instance.ReceivePresent(201, 1); Saver.Instance.ReceivePresent(101, 1); },
			"click Tabs/2 Item Tab\nclick Item_201/Front_Main/_Card/Equip_Button/collider");
		Assert.Equal("icon_item_201", Sprite("Item_Icons/Item_Pos_2/icon"));
		Assert.Equal(201, Saver.Instance.GetSelectedItemID(2));
		Assert.Equal("Equipped", Text("Item_201/Front_Main/_Card/Equip_Button/equip_tip"));

		// Tapping Equip on an equipped card unequips it, clearing slot 2 to NoneSprite and ID 0.
		// Tapping 207 leaves it in slot 1.
		TestGame.Run(app, "click Item_201/Front_Main/_Card/Equip_Button/collider\nclick Item_207/Front_Main/_Card/Equip_Button/collider");
		Assert.Equal("NoneSprite", Sprite("Item_Icons/Item_Pos_2/icon"));
		Assert.Equal(0, Saver.Instance.GetSelectedItemID(2));
		Assert.Equal(207, Saver.Instance.GetSelectedItemID(1));

		// The persistent bomb and weapon stay; with the weapon's one slot taken, the next slot is offered.
		TestGame.Run(app, "click Tabs/1 Weapon Tab\nclick Weapon_101/Front_Main/_Card/Equip_Button/collider");
		// Weapon 102's card has no Equip button at all, and the offered slot is priced in jewels.
		Assert.False(Shown("Weapon_102/Front_Main/_Card/Equip_Button"));
		Assert.Equal("icon_weapon_102", Sprite("Weapon_Icons/Weapon_Pos_1/icon"));
		Assert.Equal("20", Text("SlotUnlocker/SlotUnlockDialog/AnimateTarget/Unlock_Button/price"));
		Assert.Equal("icon_jewel", Sprite("SlotUnlocker/SlotUnlockDialog/AnimateTarget/Unlock_Button/price_icon"));
		Assert.Equal("No free weapon slot. Unlock a new one!", Text("SysTip"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void SelectTheShipSkinAndThePet()
	{
		HostApp app = Store(() => { Saver.Instance.ReceivePresent(302, 1); Saver.Instance.ReceivePresent(401, 1); },
			"click Tabs/3 Skin Tab\nclick Skin_302/Front_Main/_Card/Equip_Button/collider");
		// Equipping skin 302 sets the HP label to 150 and the ship texture, and the Equip tips
		// swap between the two skin cards.
		Assert.Equal("150", Text("Player_Equipper/HP/HP_Value"));
		Assert.Equal("Boat_302", GameObject.Find("Player_Equipper/Ship").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal(302, Saver.Instance.GetSelectedSkinID());
		Assert.Equal("Equipped", Text("Skin_302/Front_Main/_Card/Equip_Button/equip_tip"));
		Assert.Equal("Tap to equip", Text("Skin_301/Front_Main/_Card/Equip_Button/equip_tip"));

		TestGame.Run(app, "click Tabs/4 Pet Tab\nclick Pet_401/Front_Main/_Card/Equip_Button/collider\nwait 0.5");
		// The half-second wait before this check lets the pet's idle animation start playing.
		Assert.True(GameObject.Find("Pet_Equipper/EM_Pet").GetComponent<EasyMotion2D.SpriteAnimation>().IsPlaying("Pet_401Idle"));
		Assert.Equal(401, Saver.Instance.GetSelectedPetID());
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void BuyTheNextSlotWithJewelsOrRealMoney()
	{
		const string confirm = "click SlotUnlocker/SlotUnlockDialog/AnimateTarget/Unlock_Button\nwait 1";
		// The second weapon slot costs 20 jewels, and with 20 added the bar shows 10, so a fresh
		// save holds 10 jewels. The new slot shows empty and the dialog has closed.
		HostApp app = Store(() => Saver.Instance.AddWealth(WealthType.Jewel, 20, true), "click Weapon_Icons/Weapon_Pos_2\n" + confirm);
		Assert.Equal(2, Saver.Instance.GetWeaponSlotCount());
		Assert.Equal("10", Text("Wealth_Bar/Jewel/amount"));
		Assert.Equal("NoneSprite", Sprite("Weapon_Icons/Weapon_Pos_2/icon"));
		Assert.False(Shown("SlotUnlocker/SlotUnlockDialog"));

		// The third item slot is priced in real money. BillingService answers false unless a test
		// sets it, so the purchase is logged unpaid, the count stays at 2 and the slot stays
		// locked.
		TestGame.Run(app, "click Item_Icons/Item_Pos_3");
		Assert.Equal("6 yuan", Text("SlotUnlocker/SlotUnlockDialog/AnimateTarget/Unlock_Button/price"));
		TestGame.Run(app, confirm);
		Assert.Equal(2, Saver.Instance.GetItemSlotCount());
		Assert.Equal("icon_lock", Sprite("Item_Icons/Item_Pos_3/icon"));
		Assert.True(app.Saw("[Billing] Slot_Item_3: unpaid"));
		Assert.True(app.Saw("Failed in buying goods: Slot_Item_3"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void StoreTutorialsUpgradeTheRifleEquipTheGrenadeAndGoBack()
	{
		const string next = "click Panel_Tutorials(Clone)/Collider\nwait 1";
		// Unlocking a stage and checking for new objects starts the store's tutorial chain. Each
		// tap on the panel's collider carries out the step its tip names (upgrade 102, open Items,
		// equip 201) and moves on to the next tip.
		HostApp app = Store(() => { Saver.Instance.UnlockNewStage(); UnlockChecker.CheckNewUnlockedObjects(true); }, "wait 0.5");
		Assert.Equal("Tap Upgrade to make your Rifle stronger.", Text("Panel_Tutorials(Clone)/Label_Tips"));
		TestGame.Run(app, next);
		Assert.Equal(2, Saver.Instance.GetWeaponSave(102).Level);
		Assert.Equal("Open the Items tab.", Text("Panel_Tutorials(Clone)/Label_Tips"));
		TestGame.Run(app, next);
		Assert.Equal("Tap Equip to take the Grenade into battle.", Text("Panel_Tutorials(Clone)/Label_Tips"));
		TestGame.Run(app, next);
		Assert.Equal(201, Saver.Instance.GetSelectedItemID(2));
		Assert.Equal("All set! Tap Back to return to sea.", Text("Panel_Tutorials(Clone)/Label_Tips"));
		// The last tap leaves for the main menu, after which tutorials 5, 6 and 8 are recorded as
		// passed.
		Load(app, "Main Menu", "click Panel_Tutorials(Clone)/Collider");
		foreach (string t in new[] { "Tutorial_5", "Tutorial_6", "Tutorial_8" })
			Assert.True(Saver.Instance.HasPassedTutorial(t), t);
		Assert.False(app.Saw("[Exception]"));

		// They are due once a stage is passed with the Rifle at level 1; Tutorial_6 alone once the Grenade is unlocked.
		Store();
		// Store() starts a new host on a new save, and GetNextTutorial is queried directly without
		// any taps.
		Assert.Equal("", GlobalModule.Instance.GetNextTutorial("Store Scene"));
		Saver.Instance.AddNewTutorial("Tutorial_5");
		Saver.Instance.ReceivePresent(201, 1);
		Assert.Equal("Tutorial_6", GlobalModule.Instance.GetNextTutorial("Store Scene"));
	}

	[Fact]
	public void BackReturnsToTheMenuOrElseTheMap()
	{
		HostApp app = Store(() => Saver.Instance.AddNewTutorial("Tutorial_106"));
		Load(app, "Main Menu", "click Head_Bar/Back_Button");
		// The way back from the store to the menu passes through the Game Loading scene.
		Assert.True(app.Saw("[Scene] Game Loading"));
		Load(app, "Map Scene");
		Load(app, "Store Scene");
		Load(app, "Map Scene", "click Head_Bar/Back_Button");
	}

	[Fact]
	public void NewlyUnlockedObjectsShowAsNewOnceAndTheBadgeClears()
	{
		HostApp app = Menu(() =>
		{
			Saver.Instance.UnlockNewStage();
			Saver.Instance.UnlockNewStage();
			Saver.Instance.AddNewTutorial("Tutorial_5");
			Saver.Instance.AddNewTutorial("Tutorial_6");
			// Tutorials 5 and 6 are passed and two stages unlocked before
			// CheckNewUnlockedObjects(true) marks the newly unlocked objects as new.
			UnlockChecker.CheckNewUnlockedObjects(true);
		});
		// The menu's Store button carries the new badge. In the store, weapon 101 and item 201
		// carry it and weapon 102 does not.
		Assert.True(Shown("Store_Button/FX_Tip_New(Clone)"));
		Load(app, "Store Scene", "click Store_Button");
		Assert.True(Shown("Weapon_101/Front_Main/_Card/FX_Tip_New(Clone)"));
		Assert.False(Shown("Weapon_102/Front_Main/_Card/FX_Tip_New(Clone)"));
		TestGame.Run(app, "click Tabs/2 Item Tab");
		Assert.True(Shown("Item_201/Front_Main/_Card/FX_Tip_New(Clone)"));

		Load(app, "Main Menu", "click Head_Bar/Back_Button");
		// After one visit the badges are gone from both the menu button and the card.
		Assert.False(Shown("Store_Button/FX_Tip_New(Clone)"));
		Load(app, "Store Scene", "click Store_Button");
		Assert.False(Shown("Weapon_101/Front_Main/_Card/FX_Tip_New(Clone)"));
	}

	[Fact]
	public void PricesAreCheckedInTheirOwnCurrency()
	{
		// Paying 400 of the 500 gold leaves 100. Weapon 106 is priced in jewels and the fresh
		// save's 10 are not enough, so its button turns grey and the payment dialog opens at the
		// jewel tab.
		HostApp app = Store(() => Saver.Instance.CostWealth(WealthType.Gold, 400, true), "click Weapon_106/Button/Unlock_Button");
		Assert.Equal("btn_grey", Sprite("Weapon_106/Button/Unlock_Button"));
		Assert.False(Saver.Instance.GetWeaponSave(106).IsUnlocked);
		Assert.True(PaymentTab("3 Jewel_Tab"));

		Wealth.Instance.Add(WealthType.Jewel, 20);
		// 10 + 20 = 30 jewels buy weapon 106 exactly, leaving 0. The 100 gold is short of 102's
		// upgrade price of 200, so its level stays 1 and the dialog switches to the gold tab.
		TestGame.Run(app, "click Weapon_106/Button/Unlock_Button\nclick Weapon_102/Button/Upgrade_Button");
		Assert.True(Saver.Instance.GetWeaponSave(106).IsUnlocked);
		Assert.Equal(0, Saver.Instance.MyTotal_Jewel);
		Assert.Equal(100, Saver.Instance.MyTotal_Gold);
		Assert.Equal(1, Saver.Instance.GetWeaponSave(102).Level);
		Assert.True(PaymentTab("1 Gold_Tab"));
	}

	[Fact]
	public void SlotsAreSoldInOrderUpToFour()
	{
		// Slot 3 cannot be bought before slot 2, so tapping it opens no dialog.
		HostApp app = Store(null, "click Weapon_Icons/Weapon_Pos_3");
		Assert.False(Shown("SlotUnlocker/SlotUnlockDialog"));

		// A paid real-money slot comes back through the purchase callback.
		Saver.Instance.UnlockNewWeaponSlot();
		BillingService.Answer = goods => true;
		try { TestGame.Run(app, "click Weapon_Icons/Weapon_Pos_3\nclick SlotUnlocker/SlotUnlockDialog/AnimateTarget/Unlock_Button\nwait 1"); }
		finally { BillingService.Answer = goods => false; }
		Assert.Equal(3, Saver.Instance.GetWeaponSlotCount());
		Assert.Equal("NoneSprite", Sprite("Weapon_Icons/Weapon_Pos_3/icon"));
		Assert.Equal(6f, Saver.Instance.GetTotalChargeAmount());

		// Slots granted as presents, in the store and outside it.
		Saver.Instance.ReceivePresent(21, 1);
		Assert.Equal(3, Saver.Instance.GetItemSlotCount());
		Assert.Equal("NoneSprite", Sprite("Item_Icons/Item_Pos_3/icon"));
		Load(app, "Main Menu", "click Head_Bar/Back_Button");
		Saver.Instance.ReceivePresent(21, 1);
		Saver.Instance.ReceivePresent(21, 1);
		Assert.Equal(4, Saver.Instance.GetItemSlotCount());

		app = Store(() =>
		{
			Saver.Instance.ReceivePresent(101, 1);
			foreach (int id in new[] { 103, 106, 108 })
			{
				Saver.Instance.ReceivePresent(id, 1);
				Saver.Instance.UnlockNewWeaponSlot();
				// The three weapons fill slots 2 to 4 while 102 holds slot 1, so 101 finds every
				// slot taken and no fifth slot is offered.
				Saver.Instance.EquipWeapon(id);
			}
		}, "click Weapon_101/Front_Main/_Card/Equip_Button/collider");
		Assert.Equal(4, Saver.Instance.GetWeaponSlotCount());
		Assert.Equal(-1, Saver.Instance.GetSelectedWeaponPos(101));
		Assert.False(Shown("SlotUnlocker/SlotUnlockDialog"));
		Assert.Equal("All weapon slots are in use.", Text("SysTip"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void EquippingFillsTheFirstFreeSlot()
	{
		HostApp app = Store(() =>
		{
			Saver.Instance.UnlockNewItemSlot();
			foreach (int id in new[] { 201, 202, 203 }) Saver.Instance.ReceivePresent(id, 1);
		}, "click Tabs/2 Item Tab\nclick Item_201/Front_Main/_Card/Equip_Button/collider\nclick Item_202/Front_Main/_Card/Equip_Button/collider\nclick Item_201/Front_Main/_Card/Equip_Button/collider\nclick Item_203/Front_Main/_Card/Equip_Button/collider");
		Assert.Equal(207, Saver.Instance.GetSelectedItemID(1));
		Assert.Equal(203, Saver.Instance.GetSelectedItemID(2));
		Assert.Equal(202, Saver.Instance.GetSelectedItemID(3));
		Assert.Equal("icon_item_203", Sprite("Item_Icons/Item_Pos_2/icon"));
		Assert.Equal("icon_item_202", Sprite("Item_Icons/Item_Pos_3/icon"));
		Assert.Equal("Tap to equip", Text("Item_201/Front_Main/_Card/Equip_Button/equip_tip"));
		Assert.False(app.Saw("[Exception]"));
	}
}
