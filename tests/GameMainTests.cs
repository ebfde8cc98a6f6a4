// Tests of the GameMain scene: a stage played from its start, each job through the player's typed commands.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameMainTests
{
	/// <summary>A host started on a save past the first-play battle, then stage STAGE loaded as the map does.</summary>
	static HostApp Stage(int stage, Action prepare = null)
	{
		string dir = TestGame.Fresh();
		Saver.Instance.InitSave();
		Saver.Instance.AddNewTutorial("TitleStory");
		Saver.Instance.AddNewTutorial("HasPlayTutorial");
		if (prepare != null) prepare();
		Saver.Instance.Save();
		HostApp app = TestGame.Start(dir, "wait 6");
		GlobalVar.CurStageNum = stage;
		SceneLoader.Load("GameMain", true);
		TestGame.Run(app, "wait 4");
		return app;
	}

	/// <summary>Plays like a player for SECONDS: looks at the field (show) and holds the finger on the nearest enemy.</summary>
	static void Fight(HostApp app, float seconds)
	{
		bool down = false;
		for (float t = 0; t < seconds; t += 0.2f)
		{
			int from = app.Output.Count;
			app.Run("show UI Root/Anchor_BottomLeft/Game/Game_Layer");
			float bx = float.MaxValue, by = 0;
			foreach (string line in app.Output.GetRange(from, app.Output.Count - from))
			{
				Match m = Regex.Match(line, @"^  Enemy\(Clone\) \((-?\d+),(-?\d+)\)");
				if (!m.Success) continue;
				float x = float.Parse(m.Groups[1].Value), y = float.Parse(m.Groups[2].Value);
				if (x < bx && x < 1280) { bx = x; by = y; }
			}
			app.Output.RemoveRange(from, app.Output.Count - from);
			if (down) app.Run("untouch");
			down = bx < float.MaxValue;
			if (down) app.Run("touch " + bx + " " + (by + 50));
			app.Run("wait 0.2");
			if (Environment.GetEnvironmentVariable("GM_TRACE") != null && GameMainManager.Instance != null) { var pl = GameMainManager.Instance.mPlayerLogic; var w = (WeaponLogic)typeof(PlayerLogic).GetField("mCurrentWeapon", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(pl);
		string l = "t=" + Time.time + " aim=" + bx + "," + (by+50) + " hp=" + pl.mHP + " ammo=" + w.mBulletCount + " anim=" + pl.mAnimationCtr.mPlayingAnimation + " st=" + GameMainManager.Instance.mGameStatus;
		foreach (EnemyLogic e in GameMainManager.Instance.mEnemyList) l += " | " + e.mEnemyID + " " + e.transform.localPosition + " hp=" + e.mLogic.mHP + " " + e.mStatus; app.Output.Add(l); }
		}
		if (down) app.Run("untouch");
	}

	[Fact]
	public void Dev()
	{
		HostApp app = Stage(5);
		Fight(app, 45);
		TestGame.Run(app, File.ReadAllText("/tmp/gm/cmds.txt"));
		File.WriteAllLines("/tmp/gm/out.txt", app.Output);
	}
}
