/*
 * Sets up the level runner, forwards per-frame calls to it and times the spawning of gift ducks,
 * and serves as the base for game modes. InitLevelRunner builds a LevelScriptRunner from the
 * current stage's level table and must run before StartGame, which uses mLevelRunner with no null
 * check. StartGame starts the runner and turns the duck timer on. Update and LateUpdate go to the
 * runner only once it exists. Subclasses fill in the empty hooks and decide whether
 * RandomDuckUpdate is called each frame.
 */
using System;
using UnityEngine;

public class GameMainLogic
{
	public LevelScriptRunner mLevelRunner;

	public GameMainManager mManager;

	public int mDuckCount;

	private bool mIsPlayingRandomDuck;

	/// <summary>
	/// -10 is a sentinel meaning "no duck scheduled yet"; RandomDuckUpdate swaps it for the first
	/// delay.
	/// </summary>
	public float mDuckTick = -10f;

	public GameMainLogic()
	{
	}

	public virtual void InitLevelRunner()
	{
		this.mLevelRunner = new LevelScriptRunner();
		// The level table path is built from the stage number, e.g. stage 3 reads
		// "Levels/Level_3".
		this.mLevelRunner.Init(OOFormArray.ReadFromResources(string.Concat("Levels/Level_", GlobalVar.CurStageNum)));
	}

	public virtual void Start()
	{
	}

	public virtual void StartGame()
	{
		this.mLevelRunner.Start();
		this.PlayRandomDuck();
		// The energy UI resumes only when the chosen skin's level-1 data has a nonzero skill.
		if (TableManager.GetSkinData(LevelDataCenter.Instance.mSkinID, 1).mSkill != 0)
		{
			GameUIEnergyManager.Instance.Resume();
		}
	}

	public virtual void Update()
	{
		if (this.mLevelRunner != null)
		{
			this.mLevelRunner.Update();
		}
	}

	public virtual void LateUpdate()
	{
		if (this.mLevelRunner != null)
		{
			this.mLevelRunner.LateUpdate();
		}
	}

	public virtual void RandomDuckUpdate()
	{
		if (!this.mIsPlayingRandomDuck)
		{
			return;
		}
		// On the first call after enabling, only the first delay is scheduled, with no countdown.
		// The int Range excludes its max, so the delay is 10 to 14 seconds.
		if ((double)this.mDuckTick == -10)
		{
			this.mDuckTick = UnityEngine.Random.Range(10, 15);
			return;
		}
		if (this.mDuckTick > 0f)
		{
			this.mDuckTick -= UnityEngine.Time.deltaTime;
			if (this.mDuckTick <= 0f)
			{
				// If the level has ended, the tick stays at or below zero, so this branch never
				// runs again and no more ducks appear.
				if (!this.mLevelRunner.IsEnd())
				{
                    if (GameMainManager.Instance.mGameStatus == EGameStatus.Playing)
					{
						// Outside the Playing status no duck is made, but the timer is still
						// rescheduled below.
						GameMainManager.Instance.CreateRandomGiftDuck();
					}
					// Later ducks come every 40 to 49 seconds.
					this.mDuckTick = UnityEngine.Random.Range(40, 50);
				}
			}
		}
	}

	public void PlayRandomDuck()
	{
		this.mIsPlayingRandomDuck = true;
	}

	public void PauseRandomDuck()
	{
		this.mIsPlayingRandomDuck = false;
	}

	public virtual void GameEnd()
	{
	}

	public virtual void EnemyDie()
	{
	}

	public virtual void SendMessage(string msg)
	{
	}

	public virtual void OnGameFailed()
	{
		this.mManager.ShowGameFailed();
	}

	public virtual void OnGameInit()
	{
	}
}
