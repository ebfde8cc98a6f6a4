/*
 * Each test starts a host through TestGame with a script of typed commands (wait, key, click,
 * touch, add, gui, show) and checks the scene, Time.timeScale, component fields or the host's
 * printed output. Later scripts go to the same host through TestGame.Run. Several tests end by
 * asserting that no "[Exception]" line was printed.
 */
using EasyMotion2D;
using UnityEngine;
using Xunit;

public class MiscTests
{
	/// <summary>
	/// GameObject.Find returns null for a missing path, so calling GetComponent on it throws
	/// instead of returning null.
	/// </summary>
	static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

	[Fact]
	public void KeyCOnADeviceKeepsTheSave()
	{
		// The same directory goes to both hosts, so the second one reads the save that the first
		// one wrote.
		string dir = TestGame.Fresh();
		// A right click at six seconds leaves the story early, and the next assertion expects the
		// Main Menu.
		HostApp first = TestGame.Start(dir, "wait 6\nkey Mouse1\nwait 1.5");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		TestGame.Run(first, "key C");
		Assert.False(first.Saw("Clear PlayerPrefabs"));
		HostApp second = TestGame.Start(dir, "wait 6");
		// The story is skipped only if the save still marks TitleStory as passed after the C key
		// was pressed.
		Assert.False(second.Saw("[Scene] Story"));
		Assert.True(Saver.Instance.HasPassedTutorial("TitleStory"));
	}

	[Fact]
	public void KeysAAndSSlowTimeAndALightFollowsTheTouchInABattle()
	{
		// The names given to Device are marked as passed tutorials, so the host starts past the
		// story and tutorials.
		HostApp app = TestGame.Start(TestGame.Device(null, "TitleStory", "HasPlayTutorial", "Tutorial_106", "Talk_1"), "wait 6");
		LoadingManager.Instance.LoadScene("Map Scene");
		TestGame.Run(app, "wait 5\nclick Area_1/Stage_1/Button\nwait 6\nkey A");
		Assert.Equal("GameMain", Application.loadedLevelName);
		// Key A sets the time scale to 0.1 and key S sets it back to 1.
		Assert.Equal(0.1f, Time.timeScale);
		TestGame.Run(app, "key S");
		Assert.Equal(1f, Time.timeScale);
		TestGame.Run(app, "add TestLight\ntouch 900 300\nwait 0.1");
		Vector3[] line = Get<LineRenderer>("TestLight").positions;
		// The line has 21 points. The last one, at index 20, is where the touch lands in world
		// space, as AutoScale.GetTouch gives it for the battle camera.
		Assert.Equal(21, line.Length);
		Assert.Equal(AutoScale.GetTouch(GameMainManager.Instance.mMainCamera, GameObject.Find("TestLight").transform), line[20]);
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void ViewerStepsThroughThemesAndShowsTheTouchedEnemysClips()
	{
		HostApp app = TestGame.Start(null, "add DemoAllAnimation");
		Assert.NotNull(GameObject.Find("DemoAllAnimation/Select_1"));
		// Stepping back from the first theme shows Select_701, so the theme list wraps around.
		TestGame.Run(app, "gui <---\nshow DemoAllAnimation");
		Assert.True(app.Saw("Select_701"));
		TestGame.Run(app, "gui --->\nclick Select_4\nkey Mouse0\nshow DemoAllAnimation");
		Assert.Null(GameObject.Find("Select_701"));
		Assert.True(app.Saw("Show_4_5 (1015,170)"));
		Assert.True(app.Saw("text=\"HitedMove\""));
		Assert.True(Get<SpriteAnimation>("Show_4_2").IsPlaying("ShowAnimation"));
		TestGame.Run(app, "wait 1");
		// ShowAnimation is still playing one second later.
		Assert.True(Get<SpriteAnimation>("Show_4_2").IsPlaying("ShowAnimation"));
		TestGame.Run(app, "click Show_4_2\nkey Mouse0");
		Assert.NotNull(GameObject.Find("Show_4_2"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void DragonBonesTextIsReadAndEnemyAnimationsPlay()
	{
		HostApp app = TestGame.Start(null, "add UniDragonClass\nadd UniDragonComponent\nadd EMAnimPlayer");
		// The five log lines must come in this exact order.
		Assert.Equal(new[] { "[Log] Hero", "[Log] 2.3", "[Log] 24", "[Log] 1", "[Log] 12.5" }, app.Output.FindAll(l => l.StartsWith("[Log]")).ToArray());
		Transform t = GameObject.Find("UniDragonComponent").transform;
		t.GetComponent<UniDragonComponent>().mRotation = 30;
		t.localEulerAngles = new Vector3(10, 20, 5);
		TestGame.Run(app, "wait 0.1");
		// After one frame, x and y are reset to 0 and z takes mRotation.
		Assert.Equal(new Vector3(0, 0, 30), t.localEulerAngles);
		SpriteAnimation anim = Get<SpriteAnimation>("EMAnimPlayer");
		// Either of these two clips passes the test.
		Assert.True(anim.IsPlaying("Enemy_4_HitedMove") || anim.IsPlaying("Enemy_5_HitedMove"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void SmallBehavioursRunWhenPutOnAnObject()
	{
		HostApp app = TestGame.Start();
		// All the behaviours share one host. Later steps find each one by the name it was added
		// with.
		foreach (string b in "TestOffset TestScroolView TestMesh TestRight TestTrial TestCode AutoMove AutoScale AutoFade AutoProjectile RotateByEllipse FlashLighting MoveObject2D DemoShowAnimation AutoRipple".Split(' '))
			TestGame.Run(app, "add " + b);
		Mesh mesh = Get<MeshFilter>("TestMesh").sharedMesh;
		// These values are read before any time passes, so later checks can see that the vertex
		// and the orbiting object moved.
		Vector3 v = mesh.vertices[11];
		Vector3 moving = GameObject.Find("RotateByEllipse/Moving").transform.position;
		float speed = TestOffset.mSpeed;
		TestGame.Run(app, "move 150 590\nkey Mouse0");
		Assert.Equal(speed + 1, TestOffset.mSpeed);
		TestGame.Run(app, "gui " + (speed + 1));
		// Clicking at (150,590) raised mSpeed by one, and the GUI button labelled with the new
		// value lowers it again.
		Assert.Equal(speed, TestOffset.mSpeed);
		TestGame.Run(app, "touch 740 420");
		Vector3 trial = GameObject.Find("TestTrial").transform.localPosition;
		Assert.Equal(new Vector3(100, 100, 0), trial);
		TestGame.Run(app, "untouch\nwait 0.8");
		Assert.Equal(0.35f, Get<UIScrollView>("TestScroolView").dragAmount.y);
		Assert.Equal(486, mesh.triangles.Length);
		Assert.NotEqual(v, mesh.vertices[11]);
		Assert.Equal(38f, GameObject.Find("TestRight").transform.localPosition.x);
		Assert.NotNull(GameObject.Find("AutoRipple/FX_Ripple(Clone)"));
		Assert.Equal(0.01f, Get<UIWidget>("AutoFade").alpha, 3);
		Assert.True(GameObject.Find("AutoProjectile").transform.localPosition.x > 80);
		Assert.NotEqual(moving, GameObject.Find("RotateByEllipse/Moving").transform.position);
		Assert.Equal(6, Get<LineRenderer>("FlashLighting/Child").positions.Length);
		AutoMove auto = Get<AutoMove>("AutoMove");
		auto.left_pos = new Vector3(-1, 0, 0);
		auto.right_pos = new Vector3(3, 0, 0);
		auto.obj_2.localPosition = Vector3.zero;
		TestGame.Run(app, "wait 0.3");
		// With the ends set to x = -1 and x = 3, 0.3 s of movement from 0 puts obj_2 between 2 and
		// 3.
		Assert.InRange(auto.obj_2.localPosition.x, 2f, 3f);
		((ITest)new CTest()).Log();
		Assert.True(app.Saw("[Log] loggggg"));
		Assert.False(app.Saw("[Exception]"));
	}

	[Fact]
	public void AddSetsTheInspectorValuesBeforeTheBehaviourWakes()
	{
		// delay=0.3 must be set before the behaviour wakes, or it would not be destroyed by 0.4 s.
		HostApp app = TestGame.Start(null, "add AutoDestroyer delay=0.3\nwait 0.4");
		Assert.Null(GameObject.Find("AutoDestroyer"));
	}
}
