// Test helpers: a fresh engine and data folder, and the host driven by typed commands.
using System;
using System.IO;
using System.Linq;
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
		// A new start of the program: a talk's end event left by the last run's stage is gone too.
		typeof(PanelTalkManager).GetField("mEndEvent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		Engine.Log = s => { };
		Application.persistentDataPath = dir;
		return dir;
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
