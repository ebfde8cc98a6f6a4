// Test helpers: a fresh engine and data folder, and the host driven by typed commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class TestGame
{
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

	/// <summary>The game's save and lottery singletons start empty, as in a new process.</summary>
	static void ResetGameStatics()
	{
		const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Static;
		typeof(Saver).GetField("instance", hidden).SetValue(null, Activator.CreateInstance(typeof(Saver), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { OOFormSaver.Instance }, null));
		typeof(LotteryDataManager).GetField("_instance", hidden).SetValue(null, null);
	}

	/// <summary>Starts the host on DIR (a new folder when null) and runs COMMANDS, one per line.</summary>
	public static HostApp Start(string dir = null, string commands = "")
	{
		HostApp app = new HostApp();
		app.Start(dir ?? Fresh());
		Run(app, commands);
		return app;
	}

	public static void Run(HostApp app, string commands)
	{
		foreach (string line in commands.Split('\n')) app.Run(line);
	}

	public static bool Saw(this HostApp app, string text) { return app.Output.Any(l => l.Contains(text)); }
}
