/*
 * Each test starts a host on a data directory and checks, by time and input, the first start: the
 * story, then the Main Menu. It also checks save persistence and corruption, story speed while
 * held, and scene changes through Game Loading. The third host reads the files the earlier ones
 * wrote.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void ColdStartShowsStoryOnceThenMenuAndResetsATamperedSave()
	{
		string dir = TestGame.Fresh();
		// The story does not start within 4.5 seconds, but it has started one second later.
		HostApp first = TestGame.Start(dir, "wait 4.5");
		Assert.False(first.Saw("[Scene] Story"));
		TestGame.Run(first, "wait 1");
		Assert.True(first.Saw("[Scene] Story"));
		// The save does not hold the gold field's name as plain text.
		Assert.DoesNotContain("MyTotal_Gold", File.ReadAllText(dir + Saver.Instance.saveName));
		TestGame.Run(first, "wait 25");
		Assert.Equal("Main Menu", Application.loadedLevelName);

		HostApp second = TestGame.Start(dir, "wait 6");
		Assert.False(second.Saw("[Scene] Story"));
		Assert.True(second.Saw("[Scene] Main Menu"));

		// Adding one byte to the save makes the next start treat it as new and show the story
		// again.
		File.AppendAllText(dir + Saver.Instance.saveName, "A");
		HostApp third = TestGame.Start(dir, "wait 6");
		Assert.True(third.Saw("[Scene] Story"));
	}

	[Fact]
	public void StorySpeedsUpWhileHeldAndSkipsOnRightButton()
	{
		HostApp app = TestGame.Start(null, "wait 6\ntouch 640 320");
		// Holding a touch runs the story at 3x speed, and letting go slows it to 0.5x.
		Assert.Equal(3f, Time.timeScale);
		TestGame.Run(app, "untouch");
		Assert.Equal(0.5f, Time.timeScale);
		TestGame.Run(app, "key Mouse1\nwait 0.5");
		Assert.Equal("Story", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		TestGame.Run(app, "wait 1");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.True(Saver.Instance.HasPassedTutorial("TitleStory"));
	}

	[Fact]
	public void SceneChangesPassThroughGameLoadingWithATipAndKeepThePersistentObjects()
	{
		HostApp app = TestGame.Start(TestGame.Device(null, "TitleStory"), "wait 6");
		GameObject audio = GameObject.Find("OOAudioPlayer"), payment = GameObject.Find("Payment Root");
		TestGame.Run(app, "click Store_Button\nwait 0.3");
		Assert.Equal("Game Loading", Application.loadedLevelName);
		Assert.Contains(GameObject.Find("Tip_Label").GetComponent<UILabel>().text, Tips.TipList);
		TestGame.Run(app, "wait 5");
		Assert.Equal("Store Scene", Application.loadedLevelName);
		// The audio player and the payment root are the same objects after the scene change.
		Assert.True(audio && payment && GameObject.Find("OOAudioPlayer") == audio && GameObject.Find("Payment Root") == payment);
		Assert.NotNull(GlobalModule.mInstance);
		Assert.NotNull(LoadingManager.Instance);
		TestGame.Run(app, "click Head_Bar/Back_Button\nwait 6");
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}
}
