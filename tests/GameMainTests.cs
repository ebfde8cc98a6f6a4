// The GameMain jobs, played from the map with typed commands, and the battle rules they rest on.
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameMainTests
{
	/// <summary>
	/// Root of the play field; Spot, Fight and the field checks parse what show prints under this
	/// path.
	/// </summary>
	const string Layer = "UI Root/Anchor_BottomLeft/Game/Game_Layer";

	/// <summary>A host started on a save past the story and the first battle, with stages 1..STAGE unlocked and the day's
	/// offers seen (PREPARE changes it further); at the map the player taps stage STAGE, and COMMANDS run once it is loaded.</summary>
	static HostApp Stage(int stage, Action<Saver> prepare = null, string commands = "")
	{
		// Unlike the first-play helper, the stage button is looked up under the area
		// GlobalVar.GetAreaNumFromStage gives, so any stage can be reached, and the GameMain scene
		// must be loaded before COMMANDS run.
		string dir = TestGame.Device(() =>
		{
			Saver s = Saver.Instance;
			for (int i = 1; i < stage; i++) s.UnlockNewStage();
			foreach (int offer in Config.GetConfigIdList(Config.EConfig.RecDialogsInMap)) s.AddRecDialogInMap(offer);
			if (prepare != null) prepare(s);
		}, "TitleStory", "HasPlayTutorial", "Tutorial_106");
		// GlobalVar is static and a cleared stage moves CurStageNum on
		// (FightAStageFromTheMapToVictory reads 6), so it is set to 0 before each start.
		GlobalVar.CurStageNum = 0;
		HostApp app = TestGame.Start(dir, "wait 6");
		LoadingManager.Instance.LoadScene("Map Scene");
		TestGame.Run(app, "wait 5\nclick Area_" + GlobalVar.GetAreaNumFromStage(stage) + "/Stage_" + stage + "/Button\nwait 6");
		Assert.Equal("GameMain", Application.loadedLevelName);
		TestGame.Run(app, commands);
		return app;
	}

	/// <summary>Unlocks ID and puts it into slot POS of its kind (slots are opened as needed).</summary>
	static void Equip(Saver s, int id, int pos)
	{
		// The branches below split ids: under 200 weapons, 200..299 items, 300..399 skins, 400 and
		// up pets.
		s.ReceivePresent(id, 1, true);
		// Opens one slot at a time until the count reaches POS, e.g. POS 3 with two item slots
		// opens one more. Every id of 200 or more counts against item slots here, skins and pets
		// too.
		while ((id < 200 ? s.GetWeaponSlotCount() : s.GetItemSlotCount()) < pos)
			if (id < 200) s.UnlockNewWeaponSlot(); else s.UnlockNewItemSlot();
		// Reloads the save between the unlocks and the equip call.
		s.InitSave();
		if (id < 200) s.EquipWeapon(id, pos); else if (id < 300) s.EquipItem(id, pos); else if (id < 400) s.SetSelectedSkin(id); else s.EquipPet(id);
	}


	/// <summary>The screen point of the first object NAME that show prints under PATH, as "x y".</summary>
	static string Spot(HostApp app, string name, string path = Layer)
	{
		// show prints each object as its name and "(x,y)"; the regex takes the first pair right
		// after NAME, e.g. "Duck(Clone) (512,230)" gives "512 230", ready to follow a touch
		// command.
		Match m = Regex.Match(app.Shown(path), Regex.Escape(name) + @" \((-?\d+),(-?\d+)\)");
		Assert.True(m.Success, name + " is not shown");
		return m.Groups[1].Value + " " + m.Groups[2].Value;
	}

	/// <summary>Waits (at most SECONDS) until the object at PATH shows.</summary>
	static void WaitFor(HostApp app, string path, float seconds)
	{
		// Polls every 0.2 s, so 60 seconds allow 300 polls.
		for (float t = 0; t < seconds && GameObject.Find(path) == null; t += 0.2f) app.Run("wait 0.2");
		Assert.NotNull(GameObject.Find(path));
	}

	/// <summary>The text the label at PATH shows.</summary>
	static string Label(HostApp app, string path) { return Regex.Match(app.Shown(path), "label=\"([^\"]*)\"").Groups[1].Value; }

	/// <summary>
	/// int.Parse throws when the label is empty or missing, which fails the test.
	/// </summary>
	static int Gold(HostApp app) { return int.Parse(Label(app, "Cur_Gold/gold_amount")); }

	/// <summary>Plays like a player until DONE (or for SECONDS): looks at the field and holds the finger on the
	/// nearest enemy, at the middle of its body (between its feet and its HP bar). Answers how often it saw one.</summary>
	static int Fight(HostApp app, float seconds, Func<bool> done = null)
	{
		// down remembers a touch held from the previous pass, so it can be lifted before the next
		// touch.
		bool down = false;
		int seen = 0;
		for (float t = 0; t < seconds && (done == null || !done()); t += 0.2f)
		{
			// bx stays at MaxValue when no enemy qualifies; x and y hold the last enemy line read.
			float bx = float.MaxValue, by = 0, x = 0, y = 0;
			// Enemy lines are indented two spaces and their Group_HP four, so each HP bar pairs
			// with the enemy printed just before it; an enemy without an HP bar is never chosen.
			foreach (Match m in Regex.Matches(app.Shown(Layer), @"\n(  Enemy\(Clone\)|    Group_HP) \((-?\d+),(-?\d+)\)"))
			{
				float px = float.Parse(m.Groups[2].Value), py = float.Parse(m.Groups[3].Value);
				// A bar keeps its enemy if it lies further left than the best so far and on screen
				// (x < 1280). The touch goes midway between feet and bar, e.g. feet at y 200 and
				// bar at 280 give 240; a bar not above the feet gives y + 50.
				if (m.Groups[1].Value.Contains("Enemy")) { x = px; y = py; }
				else if (x < bx && x < 1280) { bx = x; by = py > y ? (y + py) / 2 : y + 50; }
			}
			// The finger is lifted and put down again every pass, so the game sees a new touch
			// every 0.2 s.
			if (down) app.Run("untouch");
			down = bx < float.MaxValue;
			if (down) seen++;
			if (down) app.Run("touch " + bx + " " + by);
			app.Run("wait 0.2");
		}
		// Lifts a touch left from the last pass, so later commands start with no finger down.
		if (down) app.Run("untouch");
		return seen;
	}

	[Fact]
	public void FightAStageFromTheMapToVictory()
	{
		// Stage 5 with one 0.5 s burst at (900, 300), after which weapon slot 1 shows 8 bullets.
		HostApp app = Stage(5, null, "wait 2\ntouch 900 300\nwait 0.5\nuntouch");
		Assert.Contains("bullet_amount (80,70) label=\"8\"", app.Shown("Weapon_Pos_1"));
		Assert.Contains("Effect_BulletStart (230,182)", app.Shown("Player"));
		// Fights until UnlockChecker is seen (at most 90 s); at least one enemy must have been
		// targeted.
		Assert.True(Fight(app, 90, () => app.Saw("UnlockChecker")) > 0);
		app.Run("wait 2");
		string hud = app.Shown("GameUI");
		Assert.Contains("Game_ProcessBar (940,600) bar=1", hud);
		Assert.DoesNotContain("hp_label (170,590) label=\"100/100\"", hud);
		int gold = Gold(app);
		Assert.True(gold > 0);
		// The kill label ends in digits and k or s, e.g. "12s".
		Assert.Matches("Label_Kill .* label=\"\\d+[ks]\"", app.Shown("Label_Kill"));

		// Shooting the duck opens NewUnlockDialog at the screen centre.
		TestGame.Run(app, "touch " + Spot(app, "Duck(Clone)") + "\nuntouch\nwait 1");
		Assert.Contains("NewUnlockDialog (640,320)", app.Shown("GameUI"));
		TestGame.Run(app, "click NewUnlockDialog/btn_ok\nwait 5");
		string result = app.Shown("GameOverDialog");
		// The result shows the stage's gold and 45 more. The save must then hold 500 + gold + 45;
		// the lose test below also expects 500 gold on an untouched save.
		Assert.Contains("amount (760,382) label=\"" + gold + "\"", result);
		Assert.Contains("amount (810,274) label=\"45\"", result);
		Assert.Contains("btn_next", result);
		Assert.Contains("btn_map", result);
		Assert.Contains("btn_store", result);

		Saver.Instance.InitSave();
		Assert.Equal(500 + gold + 45, Saver.Instance.MyTotal_Gold);
		// Clearing stage 5 opens a sixth stage and unlocks weapon 103, and btn_next loads the map
		// with CurStageNum at 6.
		Assert.Equal(6, Saver.Instance.UnlockedStageAmount);
		Assert.True(Saver.Instance.GetWeaponSave(103).IsUnlocked);
		TestGame.Run(app, "click GameOverDialog/Buttons/btn_next\nwait 6");
		Assert.Equal("Map Scene", Application.loadedLevelName);
		Assert.Equal(6, GlobalVar.CurStageNum);
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void ShootTheGiftDuckForCoins()
	{
		// After 20 s the gift duck is out with an arrow at it; one tap on it must bring 8..14 gold
		// within 3 s and remove both.
		HostApp app = Stage(5, null, "wait 20");
		Assert.Contains("Animation_Arrow", app.Shown(Layer));
		TestGame.Run(app, "touch " + Spot(app, "Duck(Clone)") + "\nuntouch\nwait 3");
		Assert.InRange(Gold(app), 8, 14);
		string field = app.Shown(Layer);
		Assert.DoesNotContain("Duck(Clone)", field);
		Assert.DoesNotContain("Animation_Arrow", field);
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void SwitchWeaponsFromTheSlots()
	{
		// Weapon 103 in slot 2 shows 30 bullets before use; selecting it and firing 0.5 s leaves
		// 24 of 30, while slot 1 shows 12. type_2 shows under neither weapon 1 at start nor after
		// switching back to it.
		HostApp app = Stage(5, s => Equip(s, 103, 2), "wait 1");
		string before = app.Shown("GameUI");
		Assert.Contains("bullet_amount (190,70) label=\"30\"", before);
		Assert.DoesNotContain("type_2", before);
		TestGame.Run(app, "press Weapon_Pos_2\nrelease Weapon_Pos_2\ntouch 900 300\nwait 0.5\nuntouch");
		string after = app.Shown("GameUI");
		Assert.Contains("group_amount (170,520) label=\"24/30\"", after);
		Assert.Contains("bullet_amount (190,70) label=\"24\"", after);
		Assert.Contains("bullet_amount (80,70) label=\"12\"", after);
		TestGame.Run(app, "press Weapon_Pos_1\nrelease Weapon_Pos_1");
		Assert.DoesNotContain("type_2", app.Shown("Bullet_Group"));
		Assert.False(app.Saw("[Exception]"));
	}

	/// <summary>
	/// Unlike the first-play drag it waits 0.5 s and ends in a newline, so drags can be joined, as
	/// Drag + Drag does below.
	/// </summary>
	const string Drag = "press {0}\nmove 700 300\nwait 0.1\nuntouch\nwait 0.5\n";

	[Fact]
	public void DragItemsOntoTheFieldAndBuyBombs()
	{
		// The revive test spends 9 jewels and then 1 to reach 0, so a new save holds 10. Spending
		// 6 here leaves 4, and buying the bomb at price 3 below leaves the 1 checked there. The
		// commands stop mid-drag, with the icon at (700, 300).
		HostApp app = Stage(5, s => { Equip(s, 201, 2); s.CostWealth(WealthType.Jewel, 6); }, "wait 1\npress Item_Pos_2\nmove 700 300");
		Assert.Contains("IconSprite (700,300) sprite=icon_item_201", app.Shown("GameUI"));
		TestGame.Run(app, "untouch\nwait 0.2");
		Assert.Contains("Item(Clone)", app.Shown(Layer));
		// Right after use, slot 2's cooldown mask fill reads 0.9 and some more digits; 8 s later
		// it is 0.
		Assert.Matches("cd_mask \\(950,70\\) sprite= fill=0\\.9", app.Shown("Item_Pos_2"));
		TestGame.Run(app, "wait 8");
		Assert.Contains("cd_mask (950,70) sprite= fill=0\n", app.Shown("Item_Pos_2"));

		// Two drags of slot 1 (bomb 207) leave 1. After a third, the label reads 3 while the saved
		// count of 207 is 0, and a fourth shows a price of 3 with 1 jewel left.
		TestGame.Run(app, string.Format(Drag + Drag, "Item_Pos_1"));
		Assert.Equal("1", Label(app, "Item_Pos_1/item_amount"));
		TestGame.Run(app, string.Format(Drag, "Item_Pos_1"));
		Assert.Equal("3", Label(app, "Item_Pos_1/item_amount"));
		Assert.Equal(0, Saver.Instance.GetItemSave(207).Amount);
		TestGame.Run(app, string.Format(Drag, "Item_Pos_1"));
		Assert.Equal("3", Label(app, "FX_BombPrice(Clone)/price"));
		Assert.Equal(1, Saver.Instance.MyTotal_Jewel);

		// Tapping slot 1 now opens BuyBombDialog and stops time (timeScale 0); cancel brings back
		// 1. Confirming with 1 jewel leads to PaymentDialog on its 3-jewel tab, and closing it
		// restores time.
		TestGame.Run(app, "press Item_Pos_1\nrelease Item_Pos_1");
		Assert.Contains("BuyBombDialog", app.Shown("GameUI"));
		Assert.Equal(0f, Time.timeScale);
		TestGame.Run(app, "click BuyBombDialog/btn_cancel");
		Assert.DoesNotContain("BuyBombDialog", app.Shown("GameUI"));
		Assert.Equal(1f, Time.timeScale);
		TestGame.Run(app, "press Item_Pos_1\nrelease Item_Pos_1\nclick BuyBombDialog/btn_confirm\nwait 1");
		Assert.DoesNotContain("BuyBombDialog", app.Shown("GameUI"));
		Assert.Contains("3 Jewel_Tab (840,520) toggle=on", app.Shown("PaymentDialog"));
		TestGame.Run(app, "click PaymentDialog/Close_Button\nwait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void ReleaseTheShipSkillWhenCharged()
	{
		// Stage 9: after 10 s of fighting, a tap on the HP panel drops no item. After 21 s more,
		// energy reads 2000/2000, and the same tap drops energy to 0..100 and puts an item on the
		// field.
		HostApp app = Stage(9);
		Fight(app, 10);
		TestGame.Run(app, "click HP_Panel/sprite_bg\nwait 1.2");
		Assert.DoesNotContain("Item(Clone)", app.Shown(Layer));
		Fight(app, 21);
		Assert.Equal("2000/2000", Label(app, "Energy_Progress/energy_label"));
		Assert.Contains("FX_Full_Tip(Clone)", app.Shown("HP_Panel"));
		TestGame.Run(app, "click HP_Panel/sprite_bg\nwait 1.2");
		Assert.InRange(int.Parse(Label(app, "Energy_Progress/energy_label").Split('/')[0]), 0, 100);
		Assert.DoesNotContain("FX_Full_Tip(Clone)", app.Shown("HP_Panel"));
		Assert.Contains("Item(Clone)", app.Shown(Layer));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void ThePetFightsBesideThePlayer()
	{
		// Pet 401 stands at (130, 410), and 6 s later some bar on the field shows a value between
		// 0 and 1.
		HostApp app = Stage(5, s => Equip(s, 401, 1), "wait 1");
		Assert.Contains("Pet(Clone) (130,410)", app.Shown(Layer));
		TestGame.Run(app, "wait 6");
		Assert.Contains("bar=0.", app.Shown(Layer));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void PauseResumeAndLeaveToTheMap()
	{
		// The process bar text is taken right after pausing and must be the same 3 s later; resume
		// and leaving to the map both end with timeScale 1.
		HostApp app = Stage(5, null, "wait 2\nclick Pasue Button");
		string bar = app.Shown("Game_ProcessBar");
		TestGame.Run(app, "wait 3");
		Assert.Contains("PauseDialog", app.Shown("GameUI"));
		Assert.Equal(bar, app.Shown("Game_ProcessBar"));
		TestGame.Run(app, "click PauseDialog/btn_resume\nwait 1");
		Assert.DoesNotContain("PauseDialog", app.Shown("GameUI"));
		Assert.Equal(1f, Time.timeScale);
		TestGame.Run(app, "click Pasue Button\nclick PauseDialog/btn_map\nwait 6");
		Assert.Equal("Map Scene", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void ATalkPlaysLineByLineBeforeTheStage()
	{
		HostApp app = Stage(10, null, "wait 3");
		Assert.Equal("You got past my deckhands? Then I'll sink you myself!", Label(app, "Panel_Talk(Clone)/Label_Right"));
		// The newline appended makes "bar=0\n" match a bar of exactly 0 at the end of the text,
		// not 0.5.
		Assert.Contains("bar=0\n", app.Shown("Game_ProcessBar") + "\n");
		TestGame.Run(app, "click Panel_Talk(Clone)/Collider");
		Assert.Equal("Come and try it, old man.", Label(app, "Panel_Talk(Clone)/Label_Left"));
		Assert.Equal("", Label(app, "Panel_Talk(Clone)/Label_Right"));
		TestGame.Run(app, "click Panel_Talk(Clone)/Collider\nwait 3");
		Assert.Null(GameObject.Find("Panel_Talk(Clone)"));
		Assert.Contains("Enemy(Clone)", app.Shown(Layer));
		// After the last line the panel is gone, enemies come, and Talk_10 is recorded.
		Assert.True(Saver.Instance.HasPassedTutorial("Talk_10"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void ItemsAndHitsShowTheirScreenEffects()
	{
		HostApp app = Stage(5, s => { Equip(s, 202, 2); Equip(s, 205, 3); Equip(s, 206, 4); }, "wait 8");
		Assert.Contains("Level_1_3(Clone)", app.Shown("Game"));
		TestGame.Run(app, string.Format(Drag, "Item_Pos_2") + "wait 0.5");
		Assert.Contains("Spr_Ice", app.Shown("Screen"));
		Assert.Contains("IceBlock_1(Clone)", app.Shown(Layer));
		TestGame.Run(app, "wait 5\n" + string.Format(Drag, "Item_Pos_3"));
		Assert.Contains("Rain_Screen", app.Shown("Screen"));
		Assert.Contains("Rain_Smoke", app.Shown("Screen"));
		Assert.Contains("Animation_RainCloud(Clone)", app.Shown("Anchor_Top"));
		TestGame.Run(app, string.Format(Drag, "Item_Pos_4") + "wait 1");
		Assert.Contains("Screen_Posion", app.Shown("Screen"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void LoseThenReviveForJewelsThenLoseForGood()
	{
		// Spends 9 of the 10 starting jewels. With no fighting, the player's HP reaches 0 and the
		// revive dialog opens within 60 s, its price 1 jewel.
		HostApp app = Stage(5, s => s.CostWealth(WealthType.Jewel, 9));
		WaitFor(app, "ReviveDialog", 60);
		string ui = app.Shown("GameUI");
		Assert.Contains("hp_label (170,590) label=\"0/100\"", ui);
		Assert.Matches("revive_time_num .* sprite=revive_time_[1-5]", ui);
		Assert.Equal("1", Label(app, "ReviveDialog/btn_revive/price_lab"));
		Assert.Contains("Spr_Blood", app.Shown("Screen"));
		// Reviving restores full HP and 12 bullets in slot 1, puts an item on the field, and
		// spends the last jewel.
		TestGame.Run(app, "click ReviveDialog/btn_revive\nwait 0.5");
		ui = app.Shown("GameUI");
		Assert.DoesNotContain("ReviveDialog", ui);
		Assert.Contains("hp_label (170,590) label=\"100/100\"", ui);
		Assert.Contains("bullet_amount (80,70) label=\"12\"", ui);
		Assert.Contains("Item(Clone)", app.Shown(Layer));
		Assert.Equal(0, Saver.Instance.MyTotal_Jewel);

		// The second revive costs 2 and no jewels are left, so a tip shows and 8 s later the
		// result dialog with replay and package buttons. The lost stage leaves 500 gold and 5
		// stages, and stores 5 as LastLoseLevel.
		WaitFor(app, "ReviveDialog", 90);
		Assert.Equal("2", Label(app, "ReviveDialog/btn_revive/price_lab"));
		TestGame.Run(app, "click ReviveDialog/btn_revive");
		Assert.Equal("Not enough jewels!", Label(app, "SysTip"));
		TestGame.Run(app, "wait 8");
		string result = app.Shown("GameOverDialog");
		Assert.DoesNotContain("ReviveDialog", app.Shown("GameUI"));
		Assert.Contains("btn_replay", result);
		Assert.Contains("btn_map", result);
		Assert.Contains("btn_store", result);
		Assert.Contains("btn_pkg_1", result);
		Saver.Instance.InitSave();
		Assert.Equal(500, Saver.Instance.MyTotal_Gold);
		Assert.Equal(5, Saver.Instance.UnlockedStageAmount);
		Assert.Equal(5, PlayerPrefs.GetInt("LastLoseLevel", 0));
		TestGame.Run(app, "click GameOverDialog/Buttons/btn_replay\nwait 6");
		Assert.Equal("Map Scene", Application.loadedLevelName);
		Assert.False(app.Saw("[Exception]"));
	}

	static EnemyLogic Spawn(int id, float x, float y)
	{
		// Adds an enemy of kind ID at (x, y) through the game manager and returns its logic.
		return GameMainManager.Instance.CreateAddEnemy(id, x, y).GetComponent<EnemyLogic>();
	}

	[Fact]
	public void MasksPickTheTargetsAndHitsHurtAndDebuff()
	{
		HostApp app = Stage(5, null, "wait 0.5");
		GameMainManager m = GameMainManager.Instance;
		// Two of kind 26 and one of kind 5. After one frame they are placed so fly sits 15 above
		// land and far 80 to its right.
		EnemyLogic land = Spawn(26, 700, 100), fly = Spawn(5, 700, 100), far = Spawn(26, 780, 100);
		app.Run("wait 0.1");
		fly.transform.localPosition = land.transform.localPosition + new Vector3(0, 15, 0);
		far.transform.localPosition = land.transform.localPosition + new Vector3(80, 0, 0);
		// Sorted selection centred 60 above land with range 100. Mask Item_203 picks land and far
		// but not fly; mask Weapon_102 picks all three.
		CSelector sel = new CSelector { mTargetPoint = land.transform.localPosition + new Vector3(0, 60, 0), mSelectRange = 100, mDistanceType = GameMainManager.Distance_Middle, mIsSort = true };
		sel.mEnemyPositionMask = TableManager.GetMask("Item_203");
		Assert.Equal(new[] { land, far }, m.SelectEnemy(sel));
		sel.mEnemyPositionMask = TableManager.GetMask("Weapon_102");
		Assert.Equal(3, m.SelectEnemy(sel).Length);

		m.AttackEnemy(sel, new CAttack { mAttack = 10, mAttackAlgorithm = EAttackAlgorithm.Fixed });
		Assert.Equal(new[] { 20, 10, 20 }, new[] { land.mLogic.mHP, fly.mLogic.mHP, far.mLogic.mHP });
		// The 40-point hit under algorithm 1 takes far from 20 to 10 but land, also at 20, to 0,
		// so it does not take the same amount from each target.
		m.AttackEnemy(sel, new CAttack { mAttack = 40, mAttackAlgorithm = 1 });
		Assert.Equal(new[] { 0, 0, 10 }, new[] { land.mLogic.mHP, fly.mLogic.mHP, far.mLogic.mHP });

		// Effect 2 for 1 s stops far (move scale 0) with an ice block; effects 1 and 3 add burning
		// and light debuffs. Two seconds later far has lost HP and moves at full scale again.
		m.AttackEnemy(far, new CAttack { mAttacker = m.Player, mEffectType = 2, mEffectTime = 1 });
		Assert.Equal(0f, far.mLogic.mMoveScale);
		Assert.Contains("IceBlock_1(Clone)", app.Shown(Layer));
		m.AttackEnemy(far, new CAttack { mAttacker = m.Player, mEffectType = 1, mEffectTime = 3, mEffectRate = 0.5f, mEffectArg1 = 3 });
		m.AttackEnemy(far, new CAttack { mAttacker = m.Player, mEffectType = 3, mEffectTime = 1 });
		app.Run("wait 0.1");
		string field = app.Shown(Layer);
		Assert.Contains("Animation_BurningDebuff(Clone)", field);
		Assert.Contains("Animation_LightDebuff(Clone)", field);
		Assert.Contains("LightEffectT(Clone)", field);
		TestGame.Run(app, "wait 2");
		Assert.True(far.mLogic.mHP < 11);
		Assert.Equal(1f, far.mLogic.mMoveScale);
		// A stop that ends while the enemy is still frozen leaves it frozen, its animation too.
		m.AttackEnemy(far, new CAttack { mAttacker = m.Player, mEffectType = 2, mEffectTime = 2 });
		m.AttackEnemy(far, new CAttack { mAttacker = m.Player, mEffectType = 3, mEffectTime = 0.5f });
		TestGame.Run(app, "wait 1");
		Assert.Equal(0f, far.mAnimationCtr.mAnimation.timeScale);
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void WeaponsReloadByTheirType()
	{
		HostApp app = Stage(5, s => { Equip(s, 103, 2); Equip(s, 101, 3); }, "wait 0.5");
		// WeaponLogic objects are built directly, outside the slots, and update calls one step
		// each by hand.
		WeaponLogic gun = new WeaponLogic(103, 1), shotgun = new WeaponLogic(101, 1), rifle = new WeaponLogic(102, 1);
		Action<WeaponLogic, int> update = (w, n) => { for (int i = 0; i < n; i++) w.Update(); };
		// The gun (103) cannot fire twice in a row; after four updates it fires again and holds
		// 28. It gains one bullet after 16 idle updates (14 + 2) and the next after 16 more.
		Assert.True(gun.Shoot());
		Assert.False(gun.Shoot());
		update(gun, 4);
		Assert.True(gun.Shoot());
		Assert.Equal(28, gun.mBulletCount);
		update(gun, 14);
		Assert.Equal(28, gun.mBulletCount);
		update(gun, 2);
		Assert.Equal(29, gun.mBulletCount);
		update(gun, 16);
		Assert.Equal(30, gun.mBulletCount);

		// The shotgun (101) holds 4 after two shots and 77 updates, and 6 three updates later.
		shotgun.Shoot();
		update(shotgun, 19);
		shotgun.Shoot();
		update(shotgun, 58);
		Assert.Equal(4, shotgun.mBulletCount);
		update(shotgun, 3);
		Assert.Equal(6, shotgun.mBulletCount);

		// One shot and 100 updates leave the rifle (102) at 11, so it does not refill while partly
		// loaded. Emptied, it is back at 12 within 50 updates, with the player playing 102_Reload.
		rifle.Shoot();
		update(rifle, 100);
		Assert.Equal(11, rifle.mBulletCount);
		while (rifle.mBulletCount > 0) { rifle.Shoot(); update(rifle, 5); }
		update(rifle, 50);
		Assert.Equal(12, rifle.mBulletCount);
		Assert.Equal("102_Reload", GameMainManager.Instance.mPlayerLogic.mAnimationCtr.mPlayingAnimation);
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void EnemiesWalkWaitAttackAndDie()
	{
		// Ship skin 302 equipped; a walker of kind 26 and a thrower of kind 31 are spawned.
		HostApp app = Stage(5, s => Equip(s, 302, 1), "wait 0.5");
		PlayerLogic player = GameMainManager.Instance.mPlayerLogic;
		EnemyLogic walker = Spawn(26, 500, 110), thrower = Spawn(31, 900, 110);
		string states = "", throws = "";
		// Steps 240 frames one at a time.
		for (int i = 0; i < 240; i++)
		{
			app.Step(1);
			// A status is added only when it differs from the last one added, so the string lists
			// changes, e.g. "Moving WaitingAttack Attacking".
			if (!states.EndsWith(walker.mStatus + " ")) states += walker.mStatus + " ";
			if (!throws.EndsWith(thrower.mStatus + " ")) throws += thrower.mStatus + " ";
		}
		Assert.StartsWith("Moving WaitingAttack Attacking WaitingAttack", states);
		Assert.StartsWith("StartMoving WaitingAttack Attacking WaitingAttack", throws);
		Assert.InRange(walker.transform.localPosition.x, 240, 260);
		int hp = player.mHP, walkerHp = walker.mLogic.mHP;
		Assert.True(hp < 150 && walkerHp < 30);
		// A melee hit of 5 from the walker takes 5 HP from the player and 1 from the walker; a
		// ranged hit of 4 takes only 3.
		player.Attacked(5, EEnemyAttackType.MeleeAttack, walker);
		player.Attacked(4, EEnemyAttackType.RangeAttack);
		Assert.Equal(hp - 5 - 3, player.mHP);
		Assert.Equal(walkerHp - 1, walker.mLogic.mHP);
		// Killed outright, the walker is Dying one frame later, and within 2 s inactive and out of
		// the enemy list.
		walker.Attacked(100);
		app.Step(1);
		Assert.Equal("Dying", walker.mStatus);
		app.Run("wait 2");
		Assert.False(walker.gameObject.activeSelf);
		Assert.DoesNotContain(walker, GameMainManager.Instance.mEnemyList);
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void TheLevelScriptRunsOnItsDelaysAndHoldsAtAPause()
	{
		// Stage 6 starts with 2 enemies, has 3 after 2 s and 5 after 5 s, with the bar at 0.5. The
		// bar reads 0.6 at 7 s, and both stay the same through 8 s more.
		HostApp app = Stage(6);
		Func<string> bar = () => Regex.Match(app.Shown("Game_ProcessBar"), "bar=([0-9.]+)").Groups[1].Value;
		// Counts lines indented exactly two spaces, so objects named Enemy(Clone) nested deeper
		// are left out.
		Func<int> enemies = () => Regex.Matches(app.Shown(Layer), "\n  Enemy\\(Clone\\)").Count;
		Assert.Equal(2, enemies());
		TestGame.Run(app, "wait 2");
		Assert.Equal(3, enemies());
		TestGame.Run(app, "wait 3");
		Assert.Equal(5, enemies());
		Assert.Equal("0.5", bar());
		TestGame.Run(app, "wait 2");
		Assert.Equal("0.6", bar());
		TestGame.Run(app, "wait 8");
		Assert.Equal("0.6", bar());
		Assert.Equal(5, enemies());
	}

	[Fact]
	public void AReplayedOldStagePaysButUnlocksNothing()
	{
		// Stage 3 with stage 4 already open: 40 gold added and LevelClear give 540 from the
		// starting 500, and the stage count stays 4.
		Stage(3, s => s.UnlockNewStage(), "wait 0.5");
		GameUIGoldManager.Instance.AddGold(40);
		GameMainManager.Instance.LevelClear();
		Assert.Equal(new[] { 540, 4 }, new[] { Saver.Instance.MyTotal_Gold, Saver.Instance.UnlockedStageAmount });
	}

	/// <summary>The gold that a deckhand killed now brings in.</summary>
	static int DeckhandPay(HostApp app)
	{
		// Kills a kind-26 enemy spawned at (700, 110) and returns the change in gold 3 s later.
		int gold = Gold(app);
		EnemyLogic deckhand = Spawn(26, 700, 110);
		app.Run("wait 0.1");
		deckhand.Attacked(100);
		app.Run("wait 3");
		return Gold(app) - gold;
	}

	[Fact]
	public void TheShipsGoldBonusIsTheSameEveryStage()
	{
		HostApp app = Stage(5, s => Equip(s, 302, 1), "wait 0.5");
		Assert.Equal(12, DeckhandPay(app));
		// Leaves to the map and enters stage 5 again on the same host, so the pay is checked on a
		// second load too.
		TestGame.Run(app, "click Pasue Button\nclick PauseDialog/btn_map\nwait 6\nclick Area_1/Stage_5/Button\nwait 6");
		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.Equal(12, DeckhandPay(app));
	}

	[Fact]
	public void TheBossComesLastAndItsDeathEndsTheStage()
	{
		// Stage 10 past its two talk lines. Fight ends once enemy 301 appears, with the bar still
		// below 1. Killing it empties the enemy list, and UnlockChecker follows within 4 s.
		HostApp app = Stage(10, null, "click Panel_Talk(Clone)/Collider\nclick Panel_Talk(Clone)/Collider");
		Func<bool> boss = () => GameMainManager.Instance.mEnemyList.Exists(e => e.mEnemyID == 301);
		Fight(app, 60, boss);
		Assert.True(boss());
		Assert.Contains("bar=0.", app.Shown("Game_ProcessBar"));
		Fight(app, 60, () => !boss());
		Assert.Empty(GameMainManager.Instance.mEnemyList);
		TestGame.Run(app, "wait 4");
		Assert.True(app.Saw("UnlockChecker"));
		Assert.False(app.Saw("[Exception]"));
	}
}
