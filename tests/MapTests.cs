// The Map Scene's jobs (browse, start a stage, oil, talks and tutorial, navigation) and the rules they rest on.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests share static game state (Saver.Instance, GlobalVar, the loaded scene), so each one
/// builds its own device through AtMap and reads its results back from the save.
/// </summary>
public class MapTests
{
	/// <summary>Starts the host on a save past the story and the first battle (PREPARE changes it further),
	/// reaches the menu and goes to the map as the menu's Play button does, then runs COMMANDS.</summary>
	static HostApp AtMap(Action<Saver> prepare = null, string commands = "", bool tutorialPassed = true)
	{
		// TestGame.Device applies PREPARE to Saver.Instance and marks the named tutorials passed;
		// leaving out Tutorial_106 when tutorialPassed is false makes the map run its
		// first-arrival talk.
		string dir = TestGame.Device(() => { if (prepare != null) prepare(Saver.Instance); }, tutorialPassed ? new[] { "TitleStory", "HasPlayTutorial", "Tutorial_106" } : new[] { "TitleStory", "HasPlayTutorial" });
		// The stage number is static, so it is reset here and the tests that read it after a tap
		// see only that tap's stage.
		GlobalVar.CurStageNum = 0;
		HostApp app = TestGame.Start(dir, "wait 6");
		LoadingManager.Instance.LoadScene("Map Scene");
		TestGame.Run(app, "wait 5");
		Assert.Equal("Map Scene", Application.loadedLevelName);
		// Clearing output here means app.Saw only finds what COMMANDS and later runs print, not
		// the startup and scene loads.
		app.Output.Clear();
		TestGame.Run(app, commands);
		return app;
	}


	/// <summary>
	/// AMOUNT is the unlocked-stage count wanted, not the number of calls: the save opens with one
	/// stage, so Unlock(s, 2) calls UnlockNewStage once and AnUnlockTalkRunsOnce reads back 2; an
	/// amount of 1 or less calls nothing.
	/// </summary>
	static void Unlock(Saver s, int amount)
	{
		for (int i = 1; i < amount; i++) s.UnlockNewStage();
	}

	[Fact]
	public void BrowseAreasWithTheArrows()
	{
		HostApp app = AtMap();
		string area1 = app.Shown("Area_1");
		// With one stage open, Stage_1 at (543,200) has its label and item icon and no lock, while
		// the stage at (963,380) carries the lock.
		Assert.Contains("stage_lab (543,200) label=\"1\"", area1);
		Assert.Contains("label=\"9\"", area1);
		Assert.DoesNotContain("locker_mark (543,200) sprite", area1);
		Assert.Contains("locker_mark (963,380) sprite=locker_mark", area1);
		Assert.Contains("info_sprite (543,200) sprite=icon_item_201", area1);
		Assert.Contains("Stage_10 (4323,360)\n    Button (4323,360)\n    boss_em_anim", area1);
		// GameObject.Find returns only active objects, so null means the left arrow is hidden on
		// the first area.
		Assert.Null(GameObject.Find("Left_Button"));

		// Each arrow click slides the view; the half-second wait lets the slide settle before
		// positions are read.
		TestGame.Run(app, "click Right_Button\nwait 0.5");
		Assert.Contains("Stage_11 (640,200)", app.Shown("Area_2/Stage_11"));
		Assert.NotNull(GameObject.Find("Left_Button"));
		// Two more clicks reach Stage_30, where the right arrow is hidden; one click back shows
		// Stage_21 with the right arrow back.
		TestGame.Run(app, "click Right_Button\nwait 0.5\nclick Right_Button\nwait 0.5");
		Assert.Contains("Stage_30 (699,360)", app.Shown("Area_3/Stage_30"));
		Assert.Null(GameObject.Find("Right_Button"));
		TestGame.Run(app, "click Left_Button\nwait 0.5");
		Assert.Contains("Stage_21 (640,200)", app.Shown("Area_3/Stage_21"));
		Assert.NotNull(GameObject.Find("Right_Button"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void TappingAnUnlockedStageCostsOilAndStartsIt()
	{
		// Only stages 1 and 2 are open, so the tap on Stage_3 loads nothing.
		HostApp app = AtMap(s => Unlock(s, 2), "click Area_1/Stage_3/Button\nwait 1");
		Assert.False(app.Saw("[Scene] Game Loading"));
		TestGame.Run(app, "click Area_1/Stage_2/Button\nwait 6");
		Assert.True(app.Saw("[Scene] Game Loading"));
		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.Equal(2, GlobalVar.CurStageNum);
		// Re-reading through InitSave checks the stored values: 5 oil less 1 for the stage leaves
		// 4, and the spend stamped the last save time that oil recovery counts from.
		Saver.Instance.InitSave();
		Assert.Equal(4, Saver.Instance.MyTotal_Oil);
		Assert.True((DateTime.Now - Saver.Instance.GetLastSaveTime()).TotalMinutes < 1);
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void WithoutOilAStageOpensTheOilTab()
	{
		// Spending all 5 oil and stamping the time with now leaves no time for oil to come back,
		// so the tap finds 0 and opens the Oil tab instead.
		HostApp app = AtMap(s => { s.CostWealth(WealthType.Oil, 5); s.SaveLastSaveTime(DateTime.Now); }, "click Area_1/Stage_1/Button\nwait 1");
		Assert.False(app.Saw("[Scene] Game Loading"));
		Assert.Equal(0, Saver.Instance.MyTotal_Oil);
		Assert.True(GameObject.Find("Tabs/2 Oil_Tab").GetComponent<UIToggle>().value);
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void SpentOilComesBackOverTimeUpToTheCap()
	{
		// The spend is dated two whole recovery periods plus 50 s back.
		DateTime spent = DateTime.Now.AddSeconds(-2 * GlobalVar.RecoveryTime - 50);
		HostApp app = AtMap(s => { s.CostWealth(WealthType.Oil, 3); s.SaveLastSaveTime(spent); });
		// 5 - 3 = 2 oil, plus one per whole period, shows 4; remain_Time is what is left of the
		// running period.
		Assert.Contains("amount (840,600) label=\"4\"", app.Shown("Wealth_Bar/Oil"));
		Assert.InRange(GlobalVar.remain_Time, 240, 250);
		Saver.Instance.InitSave();
		Assert.Equal(4, Saver.Instance.MyTotal_Oil);
		// The stored time moves forward by exactly the two periods used, so the leftover 50 s
		// still count toward the next one; ToString compares to the second.
		Assert.Equal(spent.AddSeconds(2 * GlobalVar.RecoveryTime).ToString(), Saver.Instance.GetLastSaveTime().ToString());

		// A day of recovery from 4 oil stops at the cap of 5.
		app = AtMap(s => { s.CostWealth(WealthType.Oil, 1); s.SaveLastSaveTime(DateTime.Now.AddDays(-1)); });
		Assert.Contains("label=\"5\"", app.Shown("Wealth_Bar/Oil"));
	}

	[Fact]
	public void FirstArrivalTalksThenPointsAtStageOne()
	{
		HostApp app = AtMap(null, "", false);
		Assert.Contains("Captain, you're awake!", app.Shown("Panel_Talk(Clone)"));
		// Three taps page through the talk; then the tutorial finger points at Stage_1's
		// (543,200).
		TestGame.Run(app, "click Panel_Talk(Clone)/Collider\nclick Panel_Talk(Clone)/Collider\nclick Panel_Talk(Clone)/Collider\nwait 1");
		Assert.Contains("Label_Tips (840,320) label=\"Tap Stage 1 to set sail!\"", app.Shown("Panel_Tutorials(Clone)"));
		Assert.Contains("Finger (543,200)", app.Shown("Panel_Tutorials(Clone)"));
		// Tapping the tutorial panel starts stage 1 like a normal tap, oil included, and marks the
		// talk and both tutorials passed.
		TestGame.Run(app, "click Panel_Tutorials(Clone)/Collider\nwait 6");
		Assert.Equal("GameMain", Application.loadedLevelName);
		Assert.Equal(1, GlobalVar.CurStageNum);
		Saver.Instance.InitSave();
		Assert.Equal(4, Saver.Instance.MyTotal_Oil);
		foreach (string t in new[] { "Talk_Tutorial_End", "Tutorial_106", "Tutorial_1" })
			Assert.True(Saver.Instance.HasPassedTutorial(t), t);
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void AnUnlockTalkRunsOnce()
	{
		HostApp app = AtMap(s => Unlock(s, 2));
		Assert.Contains("The beach is safe!", app.Shown("Panel_Talk(Clone)"));
		TestGame.Run(app, "click Panel_Talk(Clone)/Collider\nclick Panel_Talk(Clone)/Collider");
		Assert.Null(GameObject.Find("Panel_Talk(Clone)"));
		Assert.True(Saver.Instance.HasPassedTutorial("Talk_Unlock_2"));
		// Once the talk is marked passed, a reload shows no talk and leaves the unlocked count at
		// 2.
		LoadingManager.Instance.LoadScene("Map Scene");
		TestGame.Run(app, "wait 5");
		Assert.Null(GameObject.Find("Panel_Talk(Clone)"));
		Assert.Equal(2, Saver.Instance.UnlockedStageAmount);
	}

	[Fact]
	public void NavigationButtonsLeaveTheMap()
	{
		HostApp app = AtMap(null, "click Head_Bar/Store_Button\nwait 6");
		Assert.True(app.Saw("[Scene] Game Loading"));
		Assert.Equal("Store Scene", Application.loadedLevelName);
		LoadingManager.Instance.LoadScene("Map Scene");
		// Entered from the store, Back leaves the map showing; entered from the menu, as below,
		// Back returns to the menu.
		TestGame.Run(app, "wait 5\nclick Head_Bar/Back_Button\nwait 6");
		Assert.Equal("Map Scene", Application.loadedLevelName);
		TestGame.Run(app, "click Head_Bar/Menu_Button\nwait 6");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		LoadingManager.Instance.LoadScene("Map Scene");
		TestGame.Run(app, "wait 5\nclick Head_Bar/Back_Button\nwait 6");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void LocksBossesAndUnlockHintsFollowTheUnlockedStages()
	{
		// With 11 stages open, stage 9 shows neither lock nor hint and Stage_10's boss is white;
		// Stage_12, the first locked stage, is grey with its lock and unlock hint, and Stage_20's
		// boss is black and idling.
		AtMap(s => Unlock(s, 11));
		Transform area1 = GameObject.Find("Area_1").transform;
		Assert.False(area1.Find("Stage_9/Button/locker_mark").GetComponent<UISprite>().enabled);
		Assert.False(area1.Find("Stage_9/AnimateTarget/Info").gameObject.activeSelf);
		Assert.Equal(Color.white, area1.Find("Stage_10/boss_em_anim").GetComponent<EasyMotion2D.SpriteRenderer>().color);
		Transform area2 = GameObject.Find("Area_2").transform;
		Assert.False(area2.Find("Stage_11/Button/locker_mark").GetComponent<UISprite>().enabled);
		Assert.True(area2.Find("Stage_12/Button/locker_mark").GetComponent<UISprite>().enabled);
		Assert.Equal(Color.grey, area2.Find("Stage_12/Button/stage_lab").GetComponent<UILabel>().color);
		Assert.True(area2.Find("Stage_12/AnimateTarget/Info").gameObject.activeSelf);
		Assert.Equal(Color.black, area2.Find("Stage_20/boss_em_anim").GetComponent<EasyMotion2D.SpriteRenderer>().color);
		Assert.True(area2.Find("Stage_20/boss_em_anim").GetComponent<EasyMotion2D.SpriteAnimation>().IsPlaying("Idle"));
	}

	[Fact]
	public void TheMapOpensAtTheCurrentStagesArea()
	{
		// The map opens on the page of the newest open stage: 15 opens on Area_2 with both arrows,
		// 30 on the last page with no right arrow.
		HostApp app = AtMap(s => Unlock(s, 15));
		Assert.Contains("Stage_15 (640,", app.Shown("Area_2/Stage_15"));
		Assert.NotNull(GameObject.Find("Left_Button"));
		Assert.NotNull(GameObject.Find("Right_Button"));
		app = AtMap(s => Unlock(s, 30));
		Assert.Contains("Stage_30 (699,", app.Shown("Area_3/Stage_30"));
		Assert.Null(GameObject.Find("Right_Button"));
	}
}
