// Main Menu jobs: Play, daily reward, achievements, lottery, settings, badges, the menu's small behaviours and the
// wealth bar; then the rules they rest on.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts its own device; Device() leaves the daily reward pending, while Menu() starts
/// past it.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Private static members, used to reach Config's configInfos table.
	/// </summary>
	const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static;

	/// <summary>A new device that has seen the opening story; the game's statics start empty, as in a new process.</summary>
	static string Device()
	{
		string dir = TestGame.Fresh();
		Saver.Instance.InitSave();
		// Only TitleStory is marked, not HasPlayTutorial, so Play on this device goes to the
		// tutorial battle.
		Saver.Instance.AddNewTutorial("TitleStory");
		return dir;
	}

	/// <summary>The menu on a device whose day has begun and whose daily reward is claimed; PREPARE edits the save first.</summary>
	static HostApp Menu(Action prepare = null)
	{
		// Only TitleStory is passed as done, so HasPlayTutorial stays unset unless PREPARE adds
		// it, as the first Play test does.
		return TestGame.Start(TestGame.Device(prepare, "TitleStory"), "wait 6");
	}


	/// <summary>
	/// GameObject.Find returns only active objects, so Active is false for hidden and for missing
	/// objects alike.
	/// </summary>
	static bool Active(string path) { return GameObject.Find(path) != null; }

	static void WithConfig(string key, string value, Action run)
	{
		// Loading first makes sure configInfos holds the table before the reflected field is read.
		Config.LoadConfigTable();
		OOFormArray cfg = (OOFormArray)typeof(Config).GetField("configInfos", Hidden).GetValue(null);
		string old = cfg.GetString("Content", key);
		// The value is changed in the loaded table in place and restored in finally, so a failing
		// assertion inside RUN does not leave it changed for later tests.
		cfg.SetString(value, "Content", key);
		try { run(); }
		finally { cfg.SetString(old, "Content", key); }
	}

	// ---- jobs ----

	[Fact]
	public void PlayGoesToTheTutorialBattleOnTheFirstRunThenToTheMap()
	{
		HostApp app = Menu();
		app.Run("click Play_Button");
		// The click only triggers the Play animation and the TitleStart sound; after 1.3 s the
		// menu is still loaded, and the scene changes within the next 6 s.
		Assert.Contains("Play", GameObject.Find("Play_Button").GetComponent<Animator>().triggers);
		Assert.Contains(OOAudioPlayer.Instance.SEPlayers, s => s.clip != null && s.clip.name == "TitleStart");
		TestGame.Run(app, "wait 1.3");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		TestGame.Run(app, "wait 6");
		Assert.True(app.Saw("[Scene] Game Loading"));
		Assert.Equal("GameMain", Application.loadedLevelName);

		app = Menu(() => Saver.Instance.AddNewTutorial("HasPlayTutorial"));
		TestGame.Run(app, "click Play_Button\nwait 6");
		Assert.Equal("Map Scene", Application.loadedLevelName);
	}

	[Fact]
	public void WithoutTheFirstPlayConfigPlayMarksTheTutorialPassedAndGoesToTheMap()
	{
		// With UseDaShuang at 0 a new device skips the first battle, and Play marks the first
		// tutorial passed itself.
		WithConfig("UseDaShuang", "0", () =>
		{
			HostApp app = Menu();
			TestGame.Run(app, "click Play_Button\nwait 6");
			Assert.Equal("Map Scene", Application.loadedLevelName);
			Assert.True(PanelTutorialsManager.HasPassedFirstTutorial());
		});
	}

	[Fact]
	public void StoreAndMapButtonsLoadTheirScenesThroughGameLoading()
	{
		HostApp app = Menu();
		TestGame.Run(app, "wait 1\nclick Store_Button\nwait 6");
		Assert.True(app.Saw("[Scene] Game Loading"));
		Assert.Equal("Store Scene", Application.loadedLevelName);
		app = Menu();
		TestGame.Run(app, "wait 1\nclick Map_Button\nwait 6");
		Assert.Equal("Map Scene", Application.loadedLevelName);
	}

	[Fact]
	public void DailyRewardIsGrantedOnEntryAndTheNextCardOnALaterDay()
	{
		// Device() rather than Menu(), so the daily reward is still unclaimed.
		string dir = Device();
		HostApp app = TestGame.Start(dir, "wait 6");
		app.Run("wait 0.5");
		// The Day 1 card is paid on entry, before Receive is tapped: 500 starting gold plus 200
		// gives 700.
		Assert.Equal(700, Saver.Instance.MyTotal_Gold);
		Assert.Contains("label=\"700\"", app.Shown("Wealth_Bar/Gold/amount"));
		string card = app.Shown("Rewards/Reward_1");
		Assert.Contains("sprite=reward_card_light", card);
		Assert.Contains("sprite=icon_gold", card);
		Assert.Contains("label=\"x200\"", card);
		Assert.Contains("label=\"Day 1\"", card);
		Assert.DoesNotContain("Claimed", card);
		Assert.Contains("mask", app.Shown("Rewards/Reward_2"));
		// Until Receive is tapped the close button is hidden, so the reward has to be taken.
		Assert.False(Active("DailyReward/Close_Button"));

		app.Run("click DailyReward/Receive_Button");
		Assert.Contains("label=\"Claimed\"", app.Shown("Rewards/Reward_1"));
		Assert.True(Active("DailyReward/Close_Button"));
		Assert.False(Active("DailyReward/Receive_Button"));
		Assert.Equal("x200", TipMessageManager.Instance.resultAmount.text);
		TestGame.Run(app, "click DailyReward/Close_Button\nwait 1");
		// Closing the reward dialog leads on to benefit package dialog 2.
		Assert.False(Active("DailyReward"));
		Assert.True(SharedDialogManager.Instance.benefitPackageDialogs[2].activeSelf);

		// Same day: nothing more. A later day: card 2 (3 oil) is granted and card 1 shows as claimed.
		app = TestGame.Start(dir, "wait 6");
		Assert.False(Active("DailyReward"));
		Saver.Instance.SetFirstLoginTimeOfToday(DateTime.Now.AddDays(-1));
		app = TestGame.Start(dir, "wait 6");
		app.Run("wait 0.5");
		Assert.Equal(5 + 3, Saver.Instance.MyTotal_Oil);
		Assert.Contains("label=\"Claimed\"", app.Shown("Rewards/Reward_1"));
		Assert.Contains("sprite=reward_card_light", app.Shown("Rewards/Reward_2"));
		Assert.DoesNotContain("sprite=reward_card_light", app.Shown("Rewards/Reward_3"));
	}

	[Fact]
	public void AchievementsListProgressAndPayTheirBonusOnce()
	{
		HostApp app = Menu(() =>
		{
			// These events run before the menu opens: 50 kills of enemy 26 complete achievement 1,
			// and 3 uses of item 201 advance achievement 4.
			for (int i = 0; i < 50; i++) AchievementManager.Instance.KilledEnemy(26);
			for (int i = 0; i < 3; i++) AchievementManager.Instance.UsedItem(201);
		});
		Assert.True(Active("Achieve_Button/FX_Tip_Info(Clone)"));
		TestGame.Run(app, "click Achieve_Button\nwait 0.5");
		// The head counts received bonuses, so a completed but unclaimed achievement still reads
		// 0/6.
		Assert.Contains("label=\"0/6\"", app.Shown("Head/finish_amount"));
		string first = app.Shown("Achievement_1");
		Assert.Contains("label=\"Deck Sweeper\"", first);
		Assert.Contains("Receive_Button", first);
		Assert.DoesNotContain("progress", first);
		string fourth = app.Shown("Achievement_4");
		// Achievement 4 at 3 of 10 fills 0.3 of its bar; a ready achievement shows Receive instead
		// of a bar.
		Assert.Contains("bar=0.3", fourth);
		Assert.Contains("label=\"3/10\"", fourth);
		Assert.Contains("Achievement_6", app.Shown("Scroll/Grid"));

		int gold = Saver.Instance.MyTotal_Gold;
		app.Run("click Achievement_1/right/Receive_Button");
		Assert.Equal(gold + 500, Saver.Instance.MyTotal_Gold);
		Assert.Contains("label=\"" + (gold + 500) + "\"", app.Shown("Wealth_Bar/Gold/amount"));
		Assert.Contains("label=\"Completed\"", app.Shown("Achievement_1"));
		Assert.True(Saver.Instance.GetAchievementSave(1).HasReceivedBonus);
		// The head count is read after a short wait, once the claim has been counted to 1/6 and
		// the badge removed.
		app.Run("wait 0.1");
		Assert.Contains("label=\"1/6\"", app.Shown("Head/finish_amount"));
		Assert.False(Active("Achieve_Button/FX_Tip_Info(Clone)"));

		// Claimed and saved: a new start shows it claimed and pays nothing more.
		app = TestGame.Start(Application.persistentDataPath, "wait 6\nclick Achieve_Button\nwait 0.5");
		Assert.Equal(gold + 500, Saver.Instance.MyTotal_Gold);
		Assert.False(Active("Achievement_1/right/Receive_Button"));
		Assert.Contains("label=\"1/6\"", app.Shown("Head/finish_amount"));
	}

	[Fact]
	public void FreeSpinRunsTheHighlightToTheDrawnItemAndGrantsIt()
	{
		HostApp app = Menu();
		Assert.True(Active("Lottery_Button/FX_Tip_Info(Clone)"));
		TestGame.Run(app, "click Lottery_Button\nwait 0.5");
		Assert.Contains("label=\"Free spin\"", app.Shown("Content_Panel/Lottery_Button"));
		// Index 0 is a placeholder, so Object_ID 1, 2 and 3 index gold, jewel and oil directly.
		int[] before = { 0, Saver.Instance.MyTotal_Gold, Saver.Instance.MyTotal_Jewel, Saver.Instance.MyTotal_Oil };
		TestGame.Run(app, "click Content_Panel/Lottery_Button\nwait 12");

		StoreLotteryData won = LotteryDataManager.Instance.Result_Object;
		int index = LotteryDataManager.Instance.CurLotteryItems.IndexOf(won);
		// Slots are numbered from 1, so the item at list index i sits at lottery_item_(i+1), where
		// the highlight must stop.
		Assert.Equal(GameObject.Find("Items/lottery_item_" + (index + 1)).transform.localPosition, GameObject.Find("Items/Current_Item").transform.localPosition);
		int[] after = { 0, Saver.Instance.MyTotal_Gold, Saver.Instance.MyTotal_Jewel, Saver.Instance.MyTotal_Oil };
		// Currency prizes add their Amount; any other prize is either swapped for its Replace_ID
		// currency or added to the shown opened-object list.
		if (won.Object_ID <= 3) Assert.Equal(before[won.Object_ID] + won.Amount, after[won.Object_ID]);
		else Assert.True(after[won.Replace_ID] > before[won.Replace_ID] || Saver.Instance.GetShownOpenedObjectList().Contains(won.Object_ID));
		Assert.Equal(0, Saver.Instance.GetLotterySave(1).Remain_Free_Times);
		// The free spin is not added to the total lottery count, unlike the paid spins in the next
		// tests.
		Assert.Equal(0, Saver.Instance.GetTotalLotteryTimes());
		Assert.Contains("label=\"Spin\"", app.Shown("Content_Panel/Lottery_Button"));
		Assert.False(Active("Lottery_Button/FX_Tip_Info(Clone)"));
	}

	[Fact]
	public void AnOwnedPrizeIsSwappedAndClosingMidSpinStillGrantsTheDraw()
	{
		// Every prize that can be owned is owned, and the test's odds draw one of them every time.
		HostApp app = Menu(() => { foreach (int id in new[] { 103, 106, 208, 302, 401 }) Saver.Instance.ReceivePresent(id, 1, true); });
		// The board items are shared objects, so their odds are copied here and restored in
		// finally.
		StoreLotteryData[] board = LotteryDataManager.Instance.CurLotteryItems.ToArray();
		// IsOnceItem marks prizes that can be owned once; the first of them is forced to win with
		// 100 while all others get 0.
		StoreLotteryData owned = board.First(d => d.IsOnceItem != 0);
		float[] odds = board.Select(d => d.Chance_0).ToArray();
		Func<int[]> wealth = () => new[] { 0, Saver.Instance.MyTotal_Gold, Saver.Instance.MyTotal_Jewel };
		try
		{
			foreach (StoreLotteryData d in board) d.Chance_0 = d == owned ? 100 : 0;
			int[] expected = wealth();
			// Already owned, the prize pays its Replace_Amount of the Replace_ID currency instead.
			expected[owned.Replace_ID] += owned.Replace_Amount;
			TestGame.Run(app, "click Lottery_Button\nwait 0.5\nclick Content_Panel/Lottery_Button\nwait 12");
			Assert.Equal(expected, wealth());

			// Reopened, a paid spin first shows the swapped slot, then draws; closed then, its draw is granted at once.
			expected[owned.Replace_ID] += owned.Replace_Amount;
			// The paid spin costs 5 jewels.
			expected[2] -= 5;
			TestGame.Run(app, "click Content_Panel/Close_Button\nwait 1\nclick Lottery_Button\nwait 0.5\nclick Content_Panel/Lottery_Button\nwait 1.2\nclick Content_Panel/Close_Button\nwait 1");
			Assert.Equal(expected, wealth());
			// The two paid spins make the total 2, and the third spin is not refused with the
			// "working" log, so the early close left the machine free.
			TestGame.Run(app, "click Lottery_Button\nwait 0.5\nclick Content_Panel/Lottery_Button\nwait 12");
			Assert.Equal(2, Saver.Instance.GetTotalLotteryTimes());
			Assert.False(app.Saw("Lottery Machine is working"));
			Assert.False(app.Saw("[Exception]"));
		}
		finally { for (int i = 0; i < board.Length; i++) board[i].Chance_0 = odds[i]; }
	}

	[Fact]
	public void PaidSpinChargesItsPriceOrStopsWhenTooPoor()
	{
		// With no free spins there is no badge, and the spin takes 5 of the 10 starting jewels.
		HostApp app = Menu(() => Saver.Instance.SetLotteryRemainTimes(0));
		Assert.False(Active("Lottery_Button/FX_Tip_Info(Clone)"));
		TestGame.Run(app, "click Lottery_Button\nwait 0.5\nclick Content_Panel/Lottery_Button\nwait 1");
		Assert.Equal(10 - 5, Saver.Instance.MyTotal_Jewel);
		Assert.Equal(1, Saver.Instance.GetTotalLotteryTimes());

		// 4 jewels: no charge and no draw, but the payment dialog (the payment root's) on its Jewel tab.
		app = Menu(() => { Saver.Instance.SetLotteryRemainTimes(0); Saver.Instance.CostWealth(WealthType.Jewel, 6, true); });
		TestGame.Run(app, "click Lottery_Button\nwait 0.5\nclick Content_Panel/Lottery_Button\nwait 1");
		Assert.Equal(4, Saver.Instance.MyTotal_Jewel);
		Assert.Equal(0, Saver.Instance.GetTotalLotteryTimes());
		Assert.True(PaymentDialogManager.Instance.paymentDialog.activeSelf);
		Assert.Contains("label=\"Spin\"", app.Shown("Content_Panel/Lottery_Button"));
	}

	[Fact]
	public void RefreshPaysAndDrawsANewBoardWithoutGivingBackSpentFreeDraws()
	{
		HostApp app = Menu();
		// The free spin is used first, so the refresh below must not give it back.
		TestGame.Run(app, "click Lottery_Button\nwait 0.5\nclick Content_Panel/Lottery_Button\nwait 12");
		Assert.Equal(0, Saver.Instance.GetLotterySave(1).Remain_Free_Times);
		int gold = Saver.Instance.MyTotal_Gold;
		// Each slot is encoded as Type * 100 + Num so two boards compare as one string.
		string board = string.Join(",", Saver.Instance.GetLotterySave(1).Today_Items.Select(t => t.Type * 100 + t.Num));

		app = TestGame.Start(Application.persistentDataPath, "wait 6\nclick Lottery_Button\nwait 0.5\nclick Content_Panel/Refresher_Button\nwait 1");
		// The refresh, on a restart of the same save, costs 300 gold.
		Assert.Equal(gold - 300, Saver.Instance.MyTotal_Gold);
		Assert.NotEqual(board, string.Join(",", Saver.Instance.GetLotterySave(1).Today_Items.Select(t => t.Type * 100 + t.Num)));
		Assert.Equal(0, Saver.Instance.GetLotterySave(1).Remain_Free_Times);
		StoreLotteryData shown = LotteryDataManager.Instance.CurLotteryItems[0];
		// The first slot shows Replace_Amount when Use_Replace_Now is set, else its own Amount.
		Assert.Contains("label=\"x" + (shown.Use_Replace_Now != 0 ? shown.Replace_Amount : shown.Amount) + "\"", app.Shown("Items/lottery_item_1"));
		Assert.Contains("label=\"Spin\"", app.Shown("Content_Panel/Lottery_Button"));
	}

	[Fact]
	public void SettingsSwitchAndKeepMusicAndSoundAboutLinkAndQuit()
	{
		HostApp app = Menu();
		app.Run("click Setting_Button");
		// The Settings click plays CommonButton at full volume while sound is still on.
		Assert.Contains(OOAudioPlayer.Instance.SEPlayers, s => s.clip != null && s.clip.name == "CommonButton" && s.volume == 1f);
		TestGame.Run(app, "wait 0.5\nclick Setting/Music_Button\nclick Setting/Sound_Button");
		Assert.Contains("sprite=icon_music_off", app.Shown("Setting/Music_Button"));
		Assert.Contains("sprite=icon_sound_off", app.Shown("Setting/Sound_Button"));
		Assert.Equal(0f, OOAudioPlayer.Instance.BGMPlayer.volume);
		app.Run("click Setting/About_Button");
		// With sound off, the same click sound plays at volume 0.
		Assert.All(OOAudioPlayer.Instance.SEPlayers.Where(s => s.clip != null && s.clip.name == "CommonButton"), s => Assert.Equal(0f, s.volume));
		Assert.True(Active("About"));
		TestGame.Run(app, "click About/Close_Button\nwait 0.5");
		Assert.False(Active("About"));
		app.Run("click Setting/MoreGames_Button");
		Assert.True(app.Saw("[OpenURL] http://games.example/popjewel/moregame.php"));
		TestGame.Run(app, "click Setting/Close_Button\nwait 0.5");
		Assert.False(Active("Setting"));

		// The music setting is saved: a restart still shows it off, and turning it on sets the
		// music volume back to 1.
		app = TestGame.Start(Application.persistentDataPath, "wait 6\nclick Setting_Button\nwait 0.5");
		Assert.Contains("sprite=icon_music_off", app.Shown("Setting/Music_Button"));
		TestGame.Run(app, "click Setting/Music_Button");
		Assert.Contains("sprite=icon_music_on", app.Shown("Setting/Music_Button"));
		Assert.Equal(1f, OOAudioPlayer.Instance.BGMPlayer.volume);

		// Escape on the menu opens the Quit dialog; Cancel closes it and Confirm quits the app.
		TestGame.Run(app, "key Escape\nwait 0.5");
		Assert.True(Active("Quit"));
		TestGame.Run(app, "click Quit/Cancel_Button\nwait 0.5");
		Assert.False(Active("Quit"));
		TestGame.Run(app, "key Escape\nwait 0.5\nclick Quit/Confirm_Button");
		Assert.True(app.Quit);
	}

	[Fact]
	public void BadgesShowWhatIsWaitingAndNothingElse()
	{
		HostApp app = Menu(() =>
		{
			// Weapon 103 received with both flags set lights the Store badge, and 10 attacks by
			// enemy 31 complete an achievement.
			Saver.Instance.ReceivePresent(103, 1, true, true);
			for (int i = 0; i < 10; i++) AchievementManager.Instance.EnemyAttackedMe(31);
		});
		Assert.True(Active("Store_Button/FX_Tip_New(Clone)"));
		Assert.True(Active("Achieve_Button/FX_Tip_Info(Clone)"));
		Assert.True(Active("Lottery_Button/FX_Tip_Info(Clone)"));

		// A save with no free spin and none of these events shows none of the badges.
		Menu(() => Saver.Instance.SetLotteryRemainTimes(0));
		Assert.False(Active("Store_Button/FX_Tip_New(Clone)"));
		Assert.False(Active("Achieve_Button/FX_Tip_Info(Clone)"));
		Assert.False(Active("Lottery_Button/FX_Tip_Info(Clone)"));
	}

	[Fact]
	public void MenuButtonsAnimateInAndScrollAndPackageButtonsBehave()
	{
		string dir = Device();
		// Stepping 0.03 s at a time catches the menu's first frame, while the entrance animation
		// is still at its start.
		HostApp app = TestGame.Start(dir, "wait 4.9");
		while (Application.loadedLevelName != "Main Menu") app.Run("wait 0.03");
		app.Run("wait 0.03");
		// Start values: Play at y = -360, Achieve at half scale, Store at x = 760; 1.5 s later
		// they reach -60, 1 and 560.
		Assert.Equal(-360f, GameObject.Find("Play_Button").transform.localPosition.y);
		Assert.Equal(0.5f, GameObject.Find("Achieve_Button").transform.localScale.x);
		Assert.Equal(760f, GameObject.Find("Store_Button").transform.localPosition.x);
		app.Run("wait 1.5");
		Assert.Equal(-60f, GameObject.Find("Play_Button").transform.localPosition.y, 3);
		Assert.Equal(1f, GameObject.Find("Achieve_Button").transform.localScale.x, 3);
		Assert.Equal(560f, GameObject.Find("Store_Button").transform.localPosition.x, 3);
		Assert.True(Active("Package_4_Button"));

		TestGame.Run(app, "click Achieve_Button\nwait 0.5");
		UIPanel scroll = GameObject.Find("Achievement/Scroll").GetComponent<UIPanel>();
		// The scroll is moved by hand; closing the panel must put its position and clip offset
		// back to zero.
		scroll.transform.localPosition = new Vector3(0, 300, 0);
		scroll.clipOffset = new Vector2(0, -300);
		TestGame.Run(app, "click Achievement/Close_Button\nwait 0.5");
		Assert.Equal(Vector3.zero, scroll.transform.localPosition);
		Assert.Equal(Vector2.zero, scroll.clipOffset);

		WithConfig("ShowPkgButtons", "0", () =>
		{
			Menu();
			Assert.False(Active("Package_1_Button"));
			Assert.False(Active("Package_4_Button"));
		});
	}

	[Fact]
	public void WealthBarShowsTheSaveAndFollowsEachChange()
	{
		// 5 starting oil plus 7 shows 12; gold and jewel show their starting 500 and 10.
		HostApp app = Menu(() => Saver.Instance.AddWealth(WealthType.Oil, 7, false));
		Assert.Contains("label=\"500\"", app.Shown("Wealth_Bar/Gold/amount"));
		Assert.Contains("label=\"10\"", app.Shown("Wealth_Bar/Jewel/amount"));
		Assert.Contains("label=\"12\"", app.Shown("Wealth_Bar/Oil/amount"));
		// Costing through Wealth updates the bar: 10 - 4 = 6.
		Wealth.Instance.Cost(WealthType.Jewel, 4);
		Assert.Contains("label=\"6\"", app.Shown("Wealth_Bar/Jewel/amount"));
		// "+" asks the payment root for the offers and then the Jewel payment tab.
		app.Run("click Wealth_Bar/Jewel/Add_Button");
		Assert.True(RecommendDialogManager.Instance.IsToPay());
	}

	// ---- rules ----

	[Fact]
	public void LotteryBoardHoldsTwoRareNineCommonAndOneSpecialAndEveryDrawLandsOnIt()
	{
		Device();
		// Every board has 12 distinct items, 2 of type 1, 9 of type 2 and one of type 3 at the
		// special index: 2 + 9 + 1 = 12.
		for (int seed = 1; seed <= 40; seed++)
		{
			UnityEngine.Random.seed = seed;
			int special;
			var board = LotteryDataManager.RefreshLotteryItems(out special);
			Assert.Equal(12, board.Count);
			Assert.Equal(12, board.Distinct().Count());
			Assert.Equal(2, board.Count(d => d.Type == 1));
			Assert.Equal(9, board.Count(d => d.Type == 2));
			Assert.Equal(3, board[special].Type);
		}
		LotteryDataManager lottery = LotteryDataManager.Instance;
		// For 200 seeds and arguments 0 to 14, the drawn index stays on the board and
		// Result_Object is the item at that index.
		for (int seed = 1; seed <= 200; seed++)
		{
			UnityEngine.Random.seed = seed;
			int i = lottery.StartToLottery(seed % 15);
			Assert.InRange(i, 0, 11);
			Assert.Same(lottery.CurLotteryItems[i], lottery.Result_Object);
		}
		FieldInfo chance = typeof(StoreLotteryData).GetField("Chance_11");
		// The Chance_11 values of the current board sum to 100 within three decimals.
		Assert.Equal(100f, lottery.CurLotteryItems.Sum(d => (float)chance.GetValue(d)), 3);
	}

	[Fact]
	public void ReceivePresentRoutesEachIdRange()
	{
		Device();
		Saver s = Saver.Instance;
		Assert.True(s.ReceivePresent(1, 100));
		Assert.True(s.ReceivePresent(2, 3));
		Assert.True(s.ReceivePresent(3, 4));
		// Ids 1, 2 and 3 add gold, jewel and oil: 500 + 100, 10 + 3, 5 + 4.
		Assert.Equal(new[] { 600, 13, 9 }, new[] { s.MyTotal_Gold, s.MyTotal_Jewel, s.MyTotal_Oil });
		Assert.True(s.ReceivePresent(103, 1, true, true));
		// Weapon 103 can be received once; the second call returns false.
		Assert.False(s.ReceivePresent(103, 1));
		Assert.True(s.GetWeaponSave(103).IsUnlocked);
		Assert.Contains(103, s.GetShownOpenedObjectList());
		Assert.True(s.ReceivePresent(207, 2));
		Assert.True(s.ReceivePresent(207, 2));
		// Item 207 stacks: 3 held plus 2 twice gives 7, while item 208 is taken only once.
		Assert.Equal(3 + 4, s.GetItemSave(207).Amount);
		Assert.True(s.ReceivePresent(208, 1));
		Assert.False(s.ReceivePresent(208, 1));
		Assert.True(s.ReceivePresent(302, 1) && s.ReceivePresent(401, 1));
		Assert.True(s.GetSkinSave(302).IsUnlocked && s.GetPetSave(401).IsUnlocked);
		// Id 11 adds a weapon slot, to 2, and id 21 an item slot, to 3.
		Assert.True(s.ReceivePresent(11, 1));
		Assert.Equal(2, s.GetWeaponSlotCount());
		Assert.True(s.ReceivePresent(21, 1));
		Assert.Equal(3, s.GetItemSlotCount());
		// Ids 0 and 7 fall in no range and return false.
		Assert.False(s.ReceivePresent(0, 5));
		Assert.False(s.ReceivePresent(7, 5));
	}

	[Fact]
	public void AchievementsCountOnlyTheirOwnEventsUpToTheTarget()
	{
		Device();
		AchievementManager a = AchievementManager.Instance;
		for (int i = 0; i < 3; i++) { a.KilledEnemy(301); a.KilledEnemy(5); }
		for (int i = 0; i < 12; i++) { a.EnemyAttackedMe(31); a.UsedItem(207); }
		a.BoughtPayGoods(WealthType.Gold, 500);
		a.BoughtPayGoods(WealthType.Jewel, 90);
		a.BoughtPayGoods(WealthType.Jewel, 50);
		a.BoughtPayGoods(WealthType.Jewel, 50);
		Saver s = Saver.Instance;
		// Only the events each achievement watches count, and counts stop at the target: 12
		// EnemyAttackedMe calls leave achievement 3 at 10, and UsedItem(207) leaves achievement 4
		// at 0, unlike item 201 in the menu test.
		Assert.Equal(new[] { 0, 1, 10, 0, 5, 140 }, Enumerable.Range(1, 6).Select(id => s.GetAchievementSave(id).FinishCount));
		// No bonus has been received, so the finished amount is 0 even with achievement 3 at 10.
		Assert.Equal(0, s.GetFinishedAchieveAmount());
	}

	[Fact]
	public void TheDailyRewardCycleHasSevenDays()
	{
		// Day counts wrap in weeks of 7: 7 and 14 give day 7, 8 and 15 start again at 1, and 0
		// also gives 1.
		Assert.Equal(new[] { 1, 7, 1, 7, 1 }, new[] { 0, 7, 8, 14, 15 }.Select(DailyRewardManager.CountDayOfWeek));
	}
}
