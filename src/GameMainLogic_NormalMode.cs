/*
 * Normal mode sets up the item and weapon icons on Start. It then starts the game at once or first
 * shows the stage's talk and starts the game when the talk ends. Its Update also drives the
 * gift-duck timer.
 */
using System;
using UnityEngine;

public class GameMainLogic_NormalMode : GameMainLogic
{
	private string mTalkName = string.Empty;

	public GameMainLogic_NormalMode(GameMainManager manager)
	{
		this.mManager = manager;
		this.InitLevelRunner();
	}

	public override void Start()
	{
		GameUIItemManager.Instance.InitIconsWithRealSelect();
		GameUIWeaponManager.Instance.InitIconsWithRealSelect();
		this.mTalkName = string.Concat("Talk_", GlobalVar.CurStageNum);
		// The talk is skipped if no "Talk/Talk_<stage>" resource exists or the save marks that
		// talk as passed.
		if (Resources.Load(string.Concat("Talk/", this.mTalkName)) == null || Saver.Instance.HasPassedTutorial(this.mTalkName))
		{
			this.mManager.StartGame();
		}
		else
		{
			PanelTalkManager.mEndEvent += new Action(this.StoryEnd);
			GlobalModule.Instance.ShowTalk(this.mTalkName);
		}
	}

	public override void Update()
	{
		base.Update();
		this.RandomDuckUpdate();
	}

	public override void GameEnd()
	{
	}

	public void StoryEnd()
	{
		this.mManager.StartGame();
		// Removing a new delegate for the same target and method detaches this handler, so
		// StoryEnd runs once per subscription.
		PanelTalkManager.mEndEvent -= new Action(this.StoryEnd);
	}
}
