// The first-play battle, the special stage's slot machine and the in-stage tutorials, played with typed commands;
// then the rules the tutorials and the slot machine rest on.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FirstPlayTests
{
	/// <summary>
	/// The tip label exists only while a tutorial tip is up, so finding it by this path tells
	/// whether a tip is showing; Shows(Tip) goes false once the tip is answered.
	/// </summary>
	const string Tip = "Panel_Tutorials(Clone)/Label_Tips";
	/// <summary>
	/// Fill it with string.Format and a slot name, e.g. Item_Pos_3: press on that slot, drag to the
	/// field point (700, 300), lift after 0.1 s, then let 0.3 s pass before the next command.
	/// </summary>
	const string Drag = "press {0}\nmove 700 300\nwait 0.1\nuntouch\nwait 0.3";

	/// <summary>
	/// A missing label gives the empty string, not null, so the StartsWith checks on it are simply
	/// false while no tip shows; Unity's Object converts to false for null.
	/// </summary>
	static string Tips() { GameObject l = GameObject.Find(Tip); return l ? l.GetComponent<UILabel>().text : ""; }

	static bool Shows(string path) { return GameObject.Find(path) != null; }

	/// <summary>
	/// Distinct statuses of the enemies now on the field: exactly { "Stand" } means every enemy
	/// stands still, and an empty field gives an empty array.
	/// </summary>
	static string[] States() { return GameMainManager.Instance.mEnemyList.Select(e => e.mStatus).Distinct().ToArray(); }

	/// <summary>A host on a save past the first battle with stages 1..STAGE open (PREPARE changes it further); the
	/// player taps stage STAGE on the map and COMMANDS run once it is loaded.</summary>
	static HostApp Stage(int stage, Action<Saver> prepare = null, string commands = "")
	{
		// UnlockNewStage runs STAGE - 1 times (three times for stage 4), every id of the
		// RecDialogsInMap config is added as a map offer, and PREPARE then runs on the same save;
		// the three names after the callback go to TestGame.Device too.
		string dir = TestGame.Device(() =>
		{
			for (int i = 1; i < stage; i++) Saver.Instance.UnlockNewStage();
			foreach (int offer in Config.GetConfigIdList(Config.EConfig.RecDialogsInMap)) Saver.Instance.AddRecDialogInMap(offer);
			if (prepare != null) prepare(Saver.Instance);
		}, "TitleStory", "HasPlayTutorial", "Tutorial_106");
		// GlobalVar is static and outlives a host, and a cleared stage moves CurStageNum on, so it
		// is set to 0 before each start.
		GlobalVar.CurStageNum = 0;
		HostApp app = TestGame.Start(dir, "wait 6");
		// The map is loaded directly after the title wait. The stage button is always looked up
		// under Area_1, so this helper reaches only stages placed in the first area; the tests
		// here use stages 1 to 4.
		LoadingManager.Instance.LoadScene("Map Scene");
		TestGame.Run(app, "wait 5\nclick Area_1/Stage_" + stage + "/Button\nwait 6\n" + commands);
		return app;
	}

	/// <summary>Taps through the talk on show.</summary>
	static void Talk(HostApp app) { while (Shows("Panel_Talk(Clone)")) app.Run("click Panel_Talk(Clone)/Collider"); }

	/// <summary>
	/// The z of the screen point is dropped, so two objects compare by where they appear on screen;
	/// a path that finds nothing throws on .transform.
	/// </summary>
	static Vector2 At(string path) { Vector3 p = HostApp.ScreenPoint(GameObject.Find(path).transform); return new Vector2(p.x, p.y); }

	/// <summary>
	/// Used to compare a reel's result with the icon a slot shows afterwards.
	/// </summary>
	static string Sprite(string path) { return GameObject.Find(path).GetComponent<UISprite>().spriteName; }

	/// <summary>Holds the finger on the nearest enemy, a little above its feet, until DONE (at most SECONDS).</summary>
	static void Fight(HostApp app, float seconds, Func<bool> done)
	{
		// Each pass takes about 0.2 s of game time: either a plain wait or a touch held 0.2 s. t
		// counts those passes, so 20 seconds allow up to 100 taps; DONE is checked before every
		// pass.
		for (float t = 0; t < seconds && !done(); t += 0.2f)
		{
			// Nearest means lowest world x; FirstOrDefault gives null on an empty field, and that
			// pass only waits.
			EnemyLogic e = GameMainManager.Instance.mEnemyList.OrderBy(x => x.transform.position.x).FirstOrDefault();
			if (e == null) { app.Run("wait 0.2"); continue; }
			Vector3 p = HostApp.ScreenPoint(e.transform);
			// 40 is added to the screen y, e.g. an enemy at (812, 260) is touched at (812, 300).
			TestGame.Run(app, "touch " + p.x + " " + (p.y + 40) + "\nwait 0.2\nuntouch");
		}
		// Fails when the time ran out before DONE became true.
		Assert.True(done());
	}

	[Fact]
	public void TheFirstPlayBattleTeachesTheControlsThenLosesToTheBossAndGoesToTheMap()
	{
		// Starts with no prepared save directory; the commands press Mouse1, click Play_Button and
		// wait 8 s, after which the game must be in FirstPlay mode with skin 302 and pet 401.
		HostApp app = TestGame.Start(null, "wait 6\nkey Mouse1\nwait 3\nclick Play_Button\nwait 8");
		Assert.Equal(EGameMode.FirstPlay, GameMainManager.Instance.mGameMode);
		Assert.Equal(new[] { 302, 401 }, new[] { LevelDataCenter.Instance.mSkinID, LevelDataCenter.Instance.mPetID });
		Assert.Equal("Touch and hold the sea to fire at the pirates!", Tips());
		// The HP label reads "current/max"; Split('/')[0] keeps the current part.
		Assert.Equal("9999999", GameObject.Find("hp_label").GetComponent<UILabel>().text.Split('/')[0]);
		// A 1.5 s hold on the sea answers the first tip, which must then be gone.
		TestGame.Run(app, "touch 900 300\nwait 1.5\nuntouch");
		Assert.False(Shows(Tip));

		// Each step of the lesson is found by its tip's opening words; Fight keeps shooting until
		// that tip shows, at most 20 s here.
		Fight(app, 20, () => Tips().StartsWith("These are your weapons"));
		// After a tap at (640, 500), pressing the second weapon slot must equip 106, the second of
		// the four icons checked next.
		TestGame.Run(app, "wait 1\ntouch 640 500\nuntouch\npress Weapon_Pos_2\nrelease Weapon_Pos_2");
		Assert.False(Shows(Tip));
		Assert.Equal(106, GlobalVar.GetEquipedWeaponID());
		Assert.Equal(new[] { "icon_weapon_102", "icon_weapon_106", "icon_weapon_108", "icon_weapon_109" },
			Enumerable.Range(1, 4).Select(i => GameObject.Find("Weapon_Pos_" + i + "/weapon_icon").GetComponent<UISprite>().spriteName));

		// While this tip shows, every enemy stands still, and the DragFinger hint sits within 5
		// pixels in x of the third item slot.
		Fight(app, 40, () => Tips().StartsWith("Drag the Ice Bomb"));
		Assert.Equal(new[] { "Stand" }, States());
		Assert.Equal(HostApp.ScreenPoint(GameObject.Find("Item_Pos_3/item_icon").transform).x, HostApp.ScreenPoint(GameObject.Find("DragFinger").transform).x, 5.0);
		Assert.Equal(new[] { "icon_item_207", "icon_item_201", "icon_item_202", "icon_item_203" },
			Enumerable.Range(1, 4).Select(i => GameObject.Find("Item_Pos_" + i + "/item_icon").GetComponent<UISprite>().spriteName));
		// Dragging slot 3 (icon_item_201 in the list above) answers the tip and sets the enemies
		// moving again.
		TestGame.Run(app, string.Format(Drag, "Item_Pos_3"));
		Assert.False(Shows(Tip));
		Assert.DoesNotContain("Stand", States());

		Fight(app, 40, () => Tips().StartsWith("Energy full"));
		Assert.True(Shows("FX_Full_Tip(Clone)"));
		Assert.False(Shows("FX_Full_Tip(Clone)/Texture"));
		// used keeps the last item id passed to onUseItem; the handler stays subscribed for the
		// rest of the test.
		int used = 0;
		GameMainManager.Instance.onUseItem += id => used = id;
		// One tap on the tutorial collider uses the full energy: the tip and FX_Full_Tip go,
		// energy drops to 0..100, and within a second item 207 has been used.
		TestGame.Run(app, "click Panel_Tutorials(Clone)/Collider\nwait 0.2");
		Assert.False(Shows(Tip));
		Assert.False(Shows("FX_Full_Tip(Clone)"));
		Assert.InRange(int.Parse(GameObject.Find("energy_label").GetComponent<UILabel>().text.Split('/')[0]), 0, 100);
		TestGame.Run(app, "wait 1");
		Assert.Equal(207, used);

		Fight(app, 60, () => Tips().StartsWith("Drag the Treasure Bomb"));
		TestGame.Run(app, string.Format(Drag, "Item_Pos_1"));
		Assert.False(Shows(Tip));
		// The treasure bomb slot shows 2 left after this drag.
		Assert.Equal("2", GameObject.Find("Item_Pos_1/item_amount").GetComponent<UILabel>().text);

		// The battle ends in a talk with every enemy standing; until that talk is clicked through,
		// HasPlayTutorial is not passed.
		Fight(app, 60, () => Shows("Panel_Talk(Clone)"));
		Assert.Equal(new[] { "Stand" }, States());
		Assert.False(Saver.Instance.HasPassedTutorial("HasPlayTutorial"));
		TestGame.Run(app, "click Panel_Talk(Clone)/Collider\nclick Panel_Talk(Clone)/Collider\nclick Panel_Talk(Clone)/Collider");
		// Reloads the save before checking, so the check reads what the three talk clicks stored.
		Saver.Instance.InitSave();
		Assert.True(Saver.Instance.HasPassedTutorial("HasPlayTutorial"));
		// Polls once a second, up to 60 s, for the global mask; by then the player's HP is 0, no
		// revive is offered, and 6 s later the map is loaded.
		for (int i = 0; i < 60 && !Shows("GlobalModule(Clone)/Texture_Mask"); i++) app.Run("wait 1");
		Assert.Equal("0", GameObject.Find("hp_label").GetComponent<UILabel>().text.Split('/')[0]);
		Assert.False(Shows("ReviveDialog"));
		TestGame.Run(app, "wait 6");
		Assert.Equal("Map Scene", Application.loadedLevelName);
		// The host must not have seen "[Exception]" at any point of the run.
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void TheSlotMachineOfASpecialStageDealsTwoWeaponsAndAnItemThenTheStageStarts()
	{
		// Stage 4 opens with the slot machine (LaBa) and a talk before any enemy comes.
		HostApp app = Stage(4, null, "wait 2");
		Assert.Equal(EGameMode.Ship, GameMainManager.Instance.mGameMode);
		Assert.True(Shows("Anchor_Center/LaBa(Clone)"));
		Assert.NotEqual(Vector3.zero, GameObject.Find("LaBa(Clone)").transform.localPosition);
		// Two talk clicks and a tap at (640, 320) move the machine to local (0, 0, -1000); no
		// enemy has come by then.
		TestGame.Run(app, "click Panel_Talk(Clone)/Collider\nclick Panel_Talk(Clone)/Collider\ntouch 640 320\nuntouch");
		Assert.Equal(new Vector3(0, 0, -1000), GameObject.Find("LaBa(Clone)").transform.localPosition);
		Assert.Empty(GameMainManager.Instance.mEnemyList);
		// Polls every 0.2 s, at most 60 times; the reels are read once the flying icon appears.
		for (int i = 0; i < 60 && !Shows("LaBa_FlyIcon(Clone)"); i++) app.Run("wait 0.2");
		// On each of the three reels, the child closest to local y 0 is taken as that reel's
		// result, by the sprite of its Icon.
		string[] reels = Enumerable.Range(1, 3).Select(r => GameObject.Find("LaBa(Clone)/Reel_" + r).transform.Cast<Transform>()
			.OrderBy(t => Math.Abs(t.localPosition.y)).First().Find("Icon").GetComponent<UISprite>().spriteName).ToArray();
		TestGame.Run(app, "wait 3");
		Assert.False(Shows("LaBa(Clone)"));
		Assert.False(Shows("LaBa_FlyIcon(Clone)"));
		// Reels 1 and 2 fill weapon slots 1 and 2, reel 3 fills item slot 2, item slot 1 stays
		// hidden, and the weapon of reel 1 is equipped.
		Assert.Equal(reels, new[] { Sprite("Weapon_Pos_1/weapon_icon"), Sprite("Weapon_Pos_2/weapon_icon"), Sprite("Item_Pos_2/item_icon") });
		Assert.NotEqual(reels[0], reels[1]);
		Assert.Contains(reels[0], new[] { "icon_weapon_103", "icon_weapon_106", "icon_weapon_109", "icon_weapon_110" });
		Assert.Contains(reels[2], new[] { "icon_item_201", "icon_item_202", "icon_item_205" });
		Assert.False(Shows("Item_Pos_1"));
		Assert.Equal("icon_weapon_" + GlobalVar.GetEquipedWeaponID(), reels[0]);
		TestGame.Run(app, "wait 2");
		Assert.NotEmpty(GameMainManager.Instance.mEnemyList);
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void StageTutorialsFreezeThePiratesUntilTheItemIsDragged()
	{
		// Stage 2 with grenade 201 owned and put in item slot 2.
		HostApp app = Stage(2, s => { s.ReceivePresent(201, 1, true); s.EquipItem(201, 2); });
		Talk(app);
		// Waits up to 10 s (50 polls of 0.2 s) for the grenade tip.
		for (int i = 0; i < 50 && !Tips().StartsWith("Drag the Grenade"); i++) app.Run("wait 0.2");
		Assert.Equal(new[] { "Stand" }, States());
		Assert.True(Shows("DragFinger"));
		// Three more seconds change nothing: the first enemy still stands and the tip stays, so
		// only the drag ends the freeze.
		TestGame.Run(app, "wait 3");
		Assert.Equal("Stand", GameMainManager.Instance.mEnemyList[0].mStatus);
		Assert.True(Shows(Tip));
		TestGame.Run(app, string.Format(Drag, "Item_Pos_2"));
		Assert.False(Shows(Tip));
		Assert.DoesNotContain("Stand", States());
		// Answering the grenade tip records Tutorial_9; the stage 3 run below records Tutorial_10
		// for the treasure bomb.
		Assert.True(Saver.Instance.HasPassedTutorial("Tutorial_9"));

		// A new host on a new device save for stage 3; its treasure bomb tip comes with no prepare
		// step.
		app = Stage(3);
		for (int i = 0; i < 50 && !Tips().StartsWith("Drag the Treasure Bomb"); i++) app.Run("wait 0.2");
		Assert.Equal(new[] { "Stand" }, States());
		TestGame.Run(app, string.Format(Drag, "Item_Pos_1"));
		Assert.False(Shows(Tip));
		Assert.DoesNotContain("Stand", States());
		Assert.True(Saver.Instance.HasPassedTutorial("Tutorial_10"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void AtStageOneTheResultDialogsPointAtReplayAndStore()
	{
		HostApp app = Stage(1);
		Talk(app);
		// Waits up to 4 s for the first tip of stage 1.
		for (int i = 0; i < 20 && !Shows(Tip); i++) app.Run("wait 0.2");
		Assert.Equal("Touch and hold the water to keep firing.", Tips());
		TestGame.Run(app, "touch 900 300\nwait 1.2\nuntouch");
		Assert.False(Shows(Tip));
		Assert.True(Saver.Instance.HasPassedTutorial("Tutorial_2"));
		// Without shooting, polls up to 120 s for the next tip; its finger must sit on the same
		// screen point as the result dialog's replay button.
		for (int i = 0; i < 120 && !Shows(Tip); i++) app.Run("wait 1");
		Assert.Equal(At("GameOverDialog/Buttons/btn_replay"), At("Panel_Tutorials(Clone)/Finger"));
		TestGame.Run(app, "click Panel_Tutorials(Clone)/Collider\nwait 6");
		Assert.Equal("Map Scene", Application.loadedLevelName);
		Assert.True(Saver.Instance.HasPassedTutorial("Tutorial_3"));
		Assert.False(app.Saw("[Exception]"));

		// A second stage 1 run is fought to the end. Fight stops once UnlockChecker has been seen,
		// then the duck is tapped and the unlock dialog closed. The next tip's finger then points
		// at the store button, and its tap loads the store.
		app = Stage(1, null, "wait 1");
		Talk(app);
		Fight(app, 90, () => app.Saw("UnlockChecker"));
		for (int i = 0; i < 20 && !Shows("Duck(Clone)"); i++) app.Run("wait 0.5");
		Vector2 duck = At("Duck(Clone)");
		TestGame.Run(app, "touch " + duck.x + " " + duck.y + "\nuntouch\nwait 1\nclick NewUnlockDialog/btn_ok");
		for (int i = 0; i < 20 && !Shows(Tip); i++) app.Run("wait 0.5");
		Assert.Equal(At("GameOverDialog/Buttons/btn_store"), At("Panel_Tutorials(Clone)/Finger"));
		TestGame.Run(app, "click Panel_Tutorials(Clone)/Collider\nwait 6");
		Assert.Equal("Store Scene", Application.loadedLevelName);
		Assert.True(Saver.Instance.HasPassedTutorial("Tutorial_4"));
		Assert.False(app.Saw("[Exception]"));
	}

	// ---- rules ----

	[Fact]
	public void ItemTutorialsStandAsideWithoutTheirItemOrOncePassed()
	{
		// grenade owns item 201 and equips it in slot 2, as in the stage tutorial test.
		Action<Saver> grenade = s => { s.ReceivePresent(201, 1, true); s.EquipItem(201, 2); };
		// Three saves: stage 2 without the grenade, stage 2 with it but Tutorial_9 already passed,
		// and stage 3 with treasure bomb 207 at amount 0. The stage is chosen by index: n < 2
		// gives stage 2, n = 2 stage 3.
		Action<Saver>[] saves = { null, s => { grenade(s); s.AddNewTutorial("Tutorial_9"); }, s => { SItem bomb = s.GetItemSave(207); bomb.Amount = 0; s.SetItemSave(207, bomb); } };
		for (int n = 0; n < saves.Length; n++)
		{
			HostApp app = Stage(n < 2 ? 2 : 3, saves[n]);
			Talk(app);
			// Waits, at most 8 s, until some enemy is within local x 1000, so the checks below run
			// with pirates on the field.
			for (int i = 0; i < 40 && !GameMainManager.Instance.mEnemyList.Exists(e => e.transform.localPosition.x < 1000); i++) app.Run("wait 0.2");
			Assert.False(Shows(Tip));
			// With no tutorial, all enemies keep moving and no tutorial collider is there to catch
			// taps.
			Assert.Equal(new[] { "Moving" }, States());
			Assert.False(Shows("Panel_Tutorials(Clone)/Collider"));
		}
	}

	[Fact]
	public void TheSlotMachinePutsWeaponsOnTwoReelsAndItemsOnTheThirdAndDrawsByWeight()
	{
		// Only the host is started; the machine is built from its prefab, outside any stage.
		TestGame.Start(TestGame.Device(null, "TitleStory"), "wait 6");
		LaBaManager laba = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/LaBa"))).GetComponent<LaBaManager>();
		// Init(3) fills the reels: the first two hold the same four weapon ids, the third three
		// item ids whose icons all start with icon_item_20.
		laba.Init(3);
		Assert.Equal(new[] { 103, 106, 109, 110 }, laba.mScrollPanel[0].mItemList);
		Assert.Equal(laba.mScrollPanel[0].mItemList, laba.mScrollPanel[1].mItemList);
		Assert.Equal(new[] { 201, 202, 205 }, laba.mScrollPanel[2].mItemList);
		Assert.All(laba.mScrollPanel[2].Move_Items, i => Assert.StartsWith("icon_item_20", i.transform.Find("Icon").GetComponent<UISprite>().spriteName));

		int[] picks = new int[3];
		// RandomSelect takes weights and returns an index. Over 3000 draws with weights 30, 0, 70,
		// index 0 should come up about 900 times (30%), so 800..1000 is allowed, and index 1, of
		// weight 0, never.
		for (int i = 0; i < 3000; i++) picks[DefensePirateTool.RandomSelect(new[] { 30f, 0f, 70f })]++;
		Assert.Equal(0, picks[1]);
		Assert.InRange(picks[0], 800, 1000);
		// With one weight the index must be 0.
		Assert.Equal(0, DefensePirateTool.RandomSelect(new[] { 5f }));
	}
}
