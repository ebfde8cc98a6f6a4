// Test helpers: a fresh engine and data folder, and the host driven by typed commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class TestGame
{
	public static HostApp Last;
	/// <summary>A reset engine with an empty data folder of its own.</summary>
	public static string Fresh()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Engine.Reset();
		ResetGameStatics();
		Engine.Log = s => { };
		Application.persistentDataPath = dir;
		return dir;
	}

	/// <summary>The game's save and lottery singletons, its static events and its static references to scene objects
	/// start empty, as in a new process.</summary>
	static void ResetGameStatics()
	{
		const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Static;
		foreach (Type t in typeof(Saver).Assembly.GetTypes())
			if (!t.ContainsGenericParameters)
				foreach (FieldInfo f in t.GetFields(hidden | BindingFlags.Public))
					if (!f.IsLiteral && !f.IsInitOnly && (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)))
						f.SetValue(null, null);
		typeof(Saver).GetField("instance", hidden).SetValue(null, Activator.CreateInstance(typeof(Saver), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { OOFormSaver.Instance }, null));
		typeof(LotteryDataManager).GetField("_instance", hidden).SetValue(null, null);
	}

	/// <summary>A data folder whose save has begun today with its daily reward taken and has passed TUTORIALS
	/// (e.g. "TitleStory"); PREPARE changes the save further.</summary>
	public static string Device(Action prepare, params string[] tutorials)
	{
		string dir = Fresh();
		Saver.Instance.InitSave();
		CheckTime.CheckNewDay();
		SDailyReward daily = Saver.Instance.GetDailyRewardSave();
		daily.HasReceivedReward = true;
		Saver.Instance.SetDailyRewardSave(daily);
		foreach (string t in tutorials) Saver.Instance.AddNewTutorial(t);
		if (prepare != null) prepare();
		Saver.Instance.Save();
		return dir;
	}

	/// <summary>Starts the host on DIR (a new folder when null) and runs COMMANDS, one per line.</summary>
	public static HostApp Start(string dir = null, string commands = "")
	{
		HostApp app = new HostApp();
		Last = app;
		app.Start(dir ?? Fresh());
		Run(app, commands);
		return app;
	}

	public static void Run(HostApp app, string commands)
	{
		foreach (string line in commands.Split('\n')) app.Run(line);
	}

	public static bool Saw(this HostApp app, string text) { return app.Output.Any(l => l.Contains(text)); }

	/// <summary>What `show PATH` prints, taken back out of the output.</summary>
	public static string Shown(this HostApp app, string path = "")
	{
		int from = app.Output.Count;
		app.Run("show " + path);
		string text = string.Join("\n", app.Output.GetRange(from, app.Output.Count - from));
		app.Output.RemoveRange(from, app.Output.Count - from);
		return text;
	}
}
