// PvP over TCP on this machine: a match in the room (TestNetManager) and the two-peer variant (TestNetManager_1) played against
// a second host process, TestTCP and TestHttp against local listeners, GlobalModule's events, then the room server's
// rules and the framing. Network threads answer in real time, so waits poll the clock (10 s at most; 90 s for the match).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using FlyTcpFramework;
using Xunit;

public class PvpTests : IDisposable
{
	readonly List<Action> stops = new List<Action>();

	public PvpTests() { ClearStatics(); }

	// Sockets close and the game's statics forget this test's queued commands, scene request and PvP flag.
	public void Dispose()
	{
		foreach (Action stop in stops) stop();
		ClearStatics();
	}

	static void ClearStatics()
	{
		TestNetManager.mCmdList.Clear();
		TestNetManager_1.mCmdList.Clear();
		TestPVPManager.NextScene = string.Empty;
		LevelDataCenter.Instance.mIsPVP = false;
	}

	/// <summary>Another player: the host program in its own process, fed typed commands.</summary>
	sealed class Peer : IDisposable
	{
		readonly Process p;
		readonly List<string> lines = new List<string>();

		public Peer()
		{
			ProcessStartInfo si = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
			si.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
			si.ArgumentList.Add("--data");
			si.ArgumentList.Add(Path.Combine(Path.GetTempPath(), "game-peer-" + Guid.NewGuid().ToString("N")));
			p = Process.Start(si);
			p.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
			p.BeginOutputReadLine();
		}

		public void Run(string commands) { p.StandardInput.WriteLine(commands); p.StandardInput.Flush(); }
		public bool Saw(string text) { lock (lines) return lines.Any(l => l.Contains(text)); }

		public void Dispose()
		{
			try { Run("quit"); } catch (IOException) { }
			if (!p.WaitForExit(5000)) p.Kill();
			p.Dispose();
		}
	}

	static bool Saw(HostApp app, string text) { lock (app.Output) return app.Output.Any(l => l.Contains(text)); }
	static int Count(HostApp app, string text) { lock (app.Output) return app.Output.Count(l => l.Contains(text)); }

	/// <summary>Runs the game (and the other player) a tenth of a second at a time until DONE, for 10 s of real time at most.</summary>
	static bool Until(Func<bool> done, HostApp app, Peer peer = null)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			if (clock.Elapsed.TotalSeconds > 10) return false;
			app.Run("wait 0.1");
			if (peer != null) peer.Run("wait 0.1");
			Thread.Sleep(20);
		}
		return true;
	}

	static int Connections(int port)
	{
		return IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections()
			.Count(c => c.LocalEndPoint.Port == port && c.State == TcpState.Established);
	}

	const string ToPvp = "wait 30\ngui PVP\nwait 0.1";
	const string Layer = "UI Root/Anchor_BottomLeft/Game/Game_Layer";

	/// <summary>The screen point half way up the first enemy on the field (or, while it is still off screen, at the edge), where a player touches to shoot it.</summary>
	static string Aim(HostApp app)
	{
		int from = app.Output.Count;
		app.Run("show " + Layer);
		Match m;
		lock (app.Output) m = Regex.Match(string.Join("\n", app.Output.Skip(from)), @"Enemy\(Clone\) \((-?\d+),(-?\d+)\)");
		return m.Success ? Math.Min(int.Parse(m.Groups[1].Value), 1200) + " " + (int.Parse(m.Groups[2].Value) + 100) : "900 300";
	}

	[Fact]
	public void PlayersMakeAndJoinARoomAndPlayAMatchUntilOneLosesAndTheOtherWins()
	{
		HostApp app = TestGame.Start(null, ToPvp + "\nclick Create_Room");
		stops.Add(() => TestNetManager.Instance.mServer.mServer.Stop());
		using (Peer other = new Peer())
		{
			other.Run(ToPvp + "\nclick Join_Game");
			Assert.True(Until(() => Connections(9999) == 2, app, other));
			app.Run("click Start_Game");
			Assert.True(Until(() => Saw(app, "[Scene] GameMain") && other.Saw("[Scene] GameMain"), app, other));
			Assert.True(Saw(app, "Server Send:2{\"cmd\":\"204\"}") && other.Saw("Client Recv:{\"cmd\":\"204\"}"));
			// The match is this one time: a stage played later is a normal one.
			Assert.Equal(EGameMode.Pvp, GameMainManager.Instance.mGameMode);
			Assert.False(LevelDataCenter.Instance.mIsPVP);

			// Both ready, the boss comes; this player holds the finger on it while the other stands still. Each hit
			// sends the other a soldier and the same damage to its boss, until the other falls and this one is the last.
			Assert.True(Until(() => Count(app, "Client Recv:{\"cmd\":\"201\"}") == 1 && other.Saw("Client Recv:{\"cmd\":\"201\"}"), app, other));
			Stopwatch clock = Stopwatch.StartNew();
			while (!(Saw(app, "Client Recv:{\"cmd\":\"207\"}") && other.Saw("Client Send:{\"cmd\":\"203\"}")) && clock.Elapsed.TotalSeconds < 90)
			{
				app.Run("touch " + Aim(app));
				app.Run("wait 0.2");
				app.Run("untouch");
				other.Run("wait 0.2");
				Thread.Sleep(10);
			}
			Assert.True(Saw(app, "Client Send:{\"cmd\":\"205\",\"hit\":") || Saw(app, "Client Send:{\"hit\":"));
			Assert.True(other.Saw("\"cmd\":\"202\"") && other.Saw("\"hit\":") && other.Saw("Client Send:{\"cmd\":\"203\"}"));
			Assert.True(Saw(app, "Server recv:{\"cmd\":\"203\"}") && Saw(app, "Client Recv:{\"cmd\":\"207\"}"));

			// The result dialogs: the winner's leads on to the next stage, the loser's offers a replay.
			Assert.True(Until(() =>
			{
				app.Run("show GameOverDialog");
				other.Run("show GameOverDialog");
				return Saw(app, "btn_next") && other.Saw("btn_replay");
			}, app, other));
			Assert.False(Saw(app, "btn_replay"));
			Assert.False(Saw(app, "[Exception]") || Saw(app, "[Error]") || other.Saw("[Exception]") || other.Saw("[Error]"));
		}
	}

	[Fact]
	public void TwoPeersConnectGoToTheMapAndStartFromTheMenuTakesBothToTheGame()
	{
		HostApp app = TestGame.Start(null, ToPvp + "\nclick Create_Room_1");
		stops.Add(() => TestNetManager_1.Instance.mServer.Stop());
		using (Peer other = new Peer())
		{
			other.Run(ToPvp + "\nclick Join_Game_1");
			Assert.True(Until(() => Saw(app, "[Scene] Map Scene") && other.Saw("[Scene] Map Scene"), app, other));
			Assert.True(Saw(app, "[Log] ClientConn") && other.Saw("[Log] OnConnectedServer"));
			// The map's way back to the menu, where TestNetManager_1 draws its Start button for the room's maker.
			app.Run("click Menu_Button");
			Assert.True(Until(() => Count(app, "[Scene] Main Menu") == 2, app));
			app.Run("gui Start");
			Assert.True(Until(() => Saw(app, "[Scene] GameMain") && other.Saw("[Scene] GameMain"), app, other));
			Assert.True(other.Saw("[Log] {\"cmd\":\"104\"}"));
			// Both play the stage as a stage of their own: its enemies come.
			Assert.True(Until(() =>
			{
				app.Run("show " + Layer);
				other.Run("show " + Layer);
				return Saw(app, "Enemy(Clone)") && other.Saw("Enemy(Clone)");
			}, app, other));
			Assert.False(Saw(app, "[Exception]") || other.Saw("[Exception]"));
		}
	}

	[Fact]
	public void TestTcpConnectsAndSendsToTheAddressItIsGiven()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 8520);
		listener.Start();
		List<Socket> accepted = new List<Socket>();
		stops.Add(() => { listener.Stop(); accepted.ForEach(s => s.Close()); });
		HostApp app = TestGame.Start(null, "wait 6\nadd TestTCP\ngui Connect: 0");
		Assert.True(Saw(app, "[Log] 10_0_"));
		for (int i = 0; i < 5; i++)
		{
			Assert.True(listener.Server.Poll(10000000, SelectMode.SelectRead));
			accepted.Add(listener.AcceptSocket());
		}
		app.Run("gui Send");
		Socket last = accepted[4];
		last.ReceiveTimeout = 10000;
		byte[] got = new byte[16];
		int n = last.Receive(got);
		Assert.Equal(new byte[] { 2, 0, 6, 0 }.Concat(Encoding.UTF8.GetBytes("abcdef")), got.Take(n));
		last.Send(new byte[] { 7, 8, 9 });
		Assert.True(Until(() => Saw(app, "[Log] 7_8_9_"), app));
	}

	[Fact]
	public void TestHttpPostsItsFormHereAndEventsToAnUnreachableServerChangeNothing()
	{
		HttpListener http = new HttpListener();
		http.Prefixes.Add("http://localhost:8088/");
		http.Start();
		stops.Add(() => http.Close());
		HostApp app = TestGame.Start(null, "wait 6\nadd TestHttp");
		System.Threading.Tasks.Task<HttpListenerContext> asked = http.GetContextAsync();
		Assert.True(asked.Wait(10000));
		HttpListenerContext ctx = asked.Result;
		Assert.Equal("POST /web", ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath);
		Assert.Equal("key=1&value=SampleUser", new StreamReader(ctx.Request.InputStream).ReadToEnd());
		byte[] answer = Encoding.UTF8.GetBytes("welcome");
		ctx.Response.OutputStream.Write(answer, 0, answer.Length);
		ctx.Response.Close();
		Assert.True(Until(() => Saw(app, "[Log] welcome"), app));

		// The first clear of the newest stage posts an event to the analytics server, which is not there.
		GameEventManager.WinLevel(Saver.Instance.UnlockedStageAmount);
		app.Run("wait 30");
		Assert.False(Saw(app, "[Exception]") || Saw(app, "[Error]"));
		Assert.Equal("Main Menu", UnityEngine.Application.loadedLevelName);
	}

	/// <summary>A player's connection to the room, written and read as TestNetClient's TcpCli does.</summary>
	sealed class Wire : IDisposable
	{
		readonly Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		readonly SessionBuffer pending = new SessionBuffer(64);
		readonly Queue<string> got = new Queue<string>();
		readonly DatagramResolver resolver = new DatagramResolver();

		public Wire() { s.Connect("127.0.0.1", 9999); s.ReceiveTimeout = 10000; }
		public void Send(string json) { s.Send(resolver.Pack(Text(json))); }

		public string Next()
		{
			while (got.Count == 0)
			{
				byte[] buf = new byte[256];
				pending.PushBytes(buf.Take(s.Receive(buf)).ToArray());
				foreach (byte[] d in resolver.Depack(pending)) got.Enqueue(Text(d));
			}
			return got.Dequeue();
		}

		public void Dispose() { s.Close(); }
	}

	// The game's text payload: its UTF-8 length (u16, little-endian), then the text.
	static byte[] Text(string s) { byte[] t = Encoding.UTF8.GetBytes(s); return new[] { (byte)t.Length, (byte)(t.Length >> 8) }.Concat(t).ToArray(); }
	static string Text(byte[] d) { return Encoding.UTF8.GetString(d, 2, d[0] + d[1] * 256); }

	static string Cmd(string cmd) { return "{\"cmd\":\"" + cmd + "\"}"; }

	[Fact]
	public void RoomServerReadiesStartsAndPassesHitsLossesAndWinsToTheOthers()
	{
		TestGame.Fresh();
		TestNetServer room = new TestNetServer();
		room.CreateRoom();
		stops.Add(() => room.mServer.Stop());
		// Players come in one by one; each ready is answered once everyone in the room is ready, which shows it is in.
		Wire p1 = null, p2 = null, p3 = null;
		foreach (int i in new[] { 1, 2, 3 })
		{
			Wire p = new Wire();
			stops.Add(p.Dispose);
			if (i == 1) p1 = p; else if (i == 2) p2 = p; else p3 = p;
			p.Send(Cmd("201"));
			Assert.Equal("201", Read(p)["cmd"]);
		}
		Assert.Equal(new[] { "201", "201", "201" }, new[] { Read(p1)["cmd"], Read(p1)["cmd"], Read(p2)["cmd"] });

		// Start sends everyone into the game unready; the last one ready starts the level for all.
		room.SendStartGame();
		p1.Send(Cmd("201"));
		p2.Send(Cmd("201"));
		Thread.Sleep(200);
		p3.Send(Cmd("201"));
		foreach (Wire p in new[] { p1, p2, p3 })
			Assert.Equal(new[] { "204", "201" }, new[] { Read(p)["cmd"], Read(p)["cmd"] });

		// A hit on the boss sends the others an enemy (id 1-6) of level 1 + hit / 50, then the same hit.
		p2.Send("{\"cmd\":\"205\",\"hit\":120}");
		foreach (Wire p in new[] { p1, p3 })
		{
			Hashtable enemy = Read(p), hit = Read(p);
			Assert.Equal(new object[] { "202", 3.0, "205", 120.0 }, new[] { enemy["cmd"], enemy["lv"], hit["cmd"], hit["hit"] });
			Assert.InRange((double)enemy["id"], 1, 6);
		}

		// The last player still playing wins; a win makes the others lose.
		p1.Send(Cmd("203"));
		p2.Send(Cmd("203"));
		Assert.Equal("207", Read(p3)["cmd"]);
		p3.Send(Cmd("206"));
		Assert.Equal(new[] { "206", "206" }, new[] { Read(p1)["cmd"], Read(p2)["cmd"] });
	}

	static Hashtable Read(Wire p) { return (Hashtable)MiniJSON.jsonDecode(p.Next()); }

	[Fact]
	public void DatagramsJoinedOrSplitInTheStreamArriveWhole()
	{
		TestGame.Fresh();
		TcpSvr svr = new TcpSvr(IPAddress.Loopback, 9999, 10, new Coder());
		svr.Resovlver = new DatagramResolver();
		List<string> got = new List<string>();
		svr.RecvData += (s, e) => { lock (got) got.Add(Text(e.Client.DataBuffer.BufferBytes)); };
		svr.Start();
		stops.Add(svr.Stop);
		DatagramResolver r = new DatagramResolver();
		byte[] a = r.Pack(Text("first")), b = r.Pack(Text(new string('x', 300)));
		Assert.Equal(new byte[] { 7, 0, 5, 0 }, a.Take(4));
		Assert.Equal(new byte[] { 46, 1, 44, 1 }, b.Take(4));
		using (Socket c = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
		{
			c.Connect("127.0.0.1", 9999);
			c.NoDelay = true;
			byte[] joined = a.Concat(b).Concat(a).ToArray();
			c.Send(joined.Take(a.Length + 1).ToArray());
			Thread.Sleep(100);
			c.Send(joined.Skip(a.Length + 1).Take(200).ToArray());
			Thread.Sleep(100);
			c.Send(joined.Skip(a.Length + 201).ToArray());
			Stopwatch clock = Stopwatch.StartNew();
			while (got.Count < 3 && clock.Elapsed.TotalSeconds < 10) Thread.Sleep(10);
		}
		lock (got) Assert.Equal(new[] { "first", new string('x', 300), "first" }, got);
	}
}
