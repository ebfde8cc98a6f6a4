/*
 * Plays a level script read from an OOFormArray. FillCommandQueue turns rows into a queue of
 * LevelCommand. Each command's arg1 is the delay before it and is added to mNextTick, and Update
 * advances mTick and runs every command that is due. The status controls the flow: Playing runs
 * commands, Pause is pushed on a stack for game pauses, PauseWaitTime counts down a timer,
 * PauseWaitNext waits until no enemies remain, and PreEnd turns into End after the last command.
 * Enemies asked for by commands are queued and spawned one per three frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelScriptRunner {
	
	public OOFormArray mLevelArray;
	
	public Queue<LevelCommand> mCommandQueue;

	public float mTick, mNextTick, mFullTick;
	public float mProcess {
		get {
			// Progress over the whole script: delays 5, 10 and 5 give mFullTick 20, so at tick 10
			// this returns 0.5. Pause rows add nothing to mFullTick.
			return mTick / mFullTick;
		}
	}
	public Stack<ELevelRunnerStatus> mStatusStack = new Stack<ELevelRunnerStatus>();
	private ELevelRunnerStatus _status; public ELevelRunnerStatus mStatus {
		get {
			return _status;
		}
		set {
			_status = value;
		}
	}
	public float mPauseTime;
	public bool IsEnd () {
		return mProcess >= 1f;
	}
	public void Init (OOFormArray levelArray) {
		// A null array returns early and leaves the previous state in place.
		if (levelArray == null) return;
		mLevelArray = levelArray;
		mCommandQueue = new Queue<LevelCommand>();
		mTick = 0;
		mNextTick = 0;
		mStatus = ELevelRunnerStatus.Idle;
		mStatusStack.Clear();
		FillCommandQueue();
	}
	
	public void Start () {
		if (mCommandQueue.Count > 0) {
			mStatus = ELevelRunnerStatus.Playing;
			// Must follow Init; it adds the first command's delay so that command runs once mTick
			// reaches it.
			mNextTick += mCommandQueue.Peek().GetFloat("arg1");
		}
	}
	
	public void PauseGame () {
		// Saves the current status so ResumeGame can restore it; nested pauses undo in reverse
		// order.
		mStatusStack.Push(mStatus);
		mStatus = ELevelRunnerStatus.Pause;
	}
	
	public void ResumeGame () {
		mStatus = mStatusStack.Pop();
		// Resuming into End or PauseWaitNext asks the manager to check whether all enemies are
		// dead.
		if (mStatus == ELevelRunnerStatus.End || mStatus == ELevelRunnerStatus.PauseWaitNext) {
			GameMainManager.Instance.CheckAllEnemyDie();
		}
	}
	
	public void PauseTime (float pauseTime) {
		mPauseTime = pauseTime;
		// A second timed pause while already waiting only replaces the remaining time and pushes
		// nothing, so one pop restores the earlier status.
		if (mStatus == ELevelRunnerStatus.PauseWaitTime) return;
		mStatusStack.Push(mStatus);
		mStatus = ELevelRunnerStatus.PauseWaitTime;
	}
	
	public void Update () {
		// The counter resets to 0 on each spawn and has to climb back to 3, so at most one queued
		// enemy appears every third frame.
		if (mCreateFrameDelay < 3) {
			mCreateFrameDelay ++;
		}
		if (mEnemyQueue.Count > 0 && mCreateFrameDelay >= 3) {
			mCreateFrameDelay = 0;
			GameMainManager.Instance.CreateAddEnemy(mEnemyQueue.Dequeue(), -1, -1, 1);
		}
		if (mStatus == ELevelRunnerStatus.Playing) {
			// The loop lets several zero-delay commands fire in one frame. It stops when a command
			// changes the status, for example Pause or the level ending.
			while (mTick >= mNextTick && mStatus == ELevelRunnerStatus.Playing) {
				RunNextCommand();
			}
			// The tick advances after the commands run, so a first command with delay 0 runs on
			// the first Update.
			mTick += Time.deltaTime;
		} else if (mStatus == ELevelRunnerStatus.PauseWaitTime) {
			mPauseTime -= Time.deltaTime;
			if (mPauseTime <= 0) {
				mStatus = mStatusStack.Pop();
				if (mStatus == ELevelRunnerStatus.PauseWaitNext) {
					GameMainManager.Instance.CheckAllEnemyDie();
				}
			}
		}
		if (GameProcessManager.Instance != null) {
			GameProcessManager.Instance.SetProcess(mProcess);
		}
	}
	
	public void LateUpdate () {
		// PreEnd lasts only until this frame's LateUpdate. PauseWaitNext goes back to Playing only
		// when no enemies are waiting to be added and none are alive.
		if (mStatus == ELevelRunnerStatus.PreEnd ) {
			mStatus = ELevelRunnerStatus.End;
		} else if (mStatus == ELevelRunnerStatus.PauseWaitNext
			&& GameMainManager.Instance.mWaitAddEnemyCount == 0 && GameMainManager.Instance.mEnemyList.Count == 0) {
			mStatus = ELevelRunnerStatus.Playing;
		}
	}
	
	public void RunNextCommand () {
		RunCommand(mCommandQueue.Dequeue());
		if (mCommandQueue.Count <= 0) {
			OnLevelEnd();
		} else {
			mNextTick += mCommandQueue.Peek().GetFloat("arg1");;
		}
	}

	public void OnLevelEnd () {
		mStatus = ELevelRunnerStatus.PreEnd;
		// Puts mNextTick far past mTick so the run loop never dequeues from the empty queue.
		mNextTick = 999999;
		Debug.Log("OnLevelEnd...");
	}
	
	private void FillCommandQueue () {
		mFullTick = 0;
		// Row 0 is skipped, as are rows whose first cell starts with "//"; cells 1 to 4 become
		// arg1 to arg4.
		for (int i = 1; i < mLevelArray.mRowCount; i ++) {
			mLevelArray.SetCurrentRow(i);
			if (mLevelArray.GetString(0).StartsWith("//")) continue;
			LevelCommand com = new LevelCommand();
			com.mCommand = mLevelArray.GetString(0);
			com.mArgs = new Hashtable();
			for (int j = 1; j <= LevelCommand.Arg_Count; j ++) {
				com.mArgs["arg" + j.ToString()] = mLevelArray.GetString(j);
			}
			if (com.mCommand == "Enemy") {
				mFullTick += com.GetFloat("arg1");
				mCommandQueue.Enqueue(com);
			} else if (com.mCommand == "SetBackground") {
				// SetBackground is handled at load time and never queued.
				SetBackground(com);
			} else if (com.mCommand == "Pause") {
				mCommandQueue.Enqueue(com);
			} else if (com.mCommand == "Boss") {
				mFullTick += com.GetFloat("arg1");
				mCommandQueue.Enqueue(com);
			} else if (com.mCommand == "Tutorial") {
				mFullTick += com.GetFloat("arg1");
				mCommandQueue.Enqueue(com);
			}
		}
	}
	
	private void RunCommand (LevelCommand command) {
		if (command.mCommand == "Enemy") {
			CreateEnemy(command);
		} else if (command.mCommand == "Pause") {
			mStatus = ELevelRunnerStatus.PauseWaitNext;
		} else if(command.mCommand == "Boss") {
			GameMainManager.Instance.CreateEffectAnimation(new Vector3(AutoScale.mAutoWidth / 2,AutoScale.mAutoHeight / 2,-700), "Effect_Boss");
		} else if(command.mCommand == "Tutorial") {
			GlobalModule.Instance.ShowTutorials("Tutorial_" + command.GetInt("arg2"));
		}
	}
	public void EnemyAllDie () {
		if (mStatus == ELevelRunnerStatus.PauseWaitNext) {
		}
	}

	private void SetBackground (LevelCommand command) {
	}
	
	private void CreateEnemy (LevelCommand command) {
		// For example, arg2 105 and arg3 3 queue enemy id 105 three times; each defaults to 1.
		int createCount = command.GetInt("arg3", 1);
		for (int i = 0; i < createCount; i ++) {
			AddCreateEnemy(command.GetInt("arg2", 1));
		}
	}
	
	public void AddCreateEnemy (int id) {
		// Counting each queued enemy as waiting keeps PauseWaitNext from releasing before the
		// enemy is spawned.
		GameMainManager.Instance.mWaitAddEnemyCount ++;
		mEnemyQueue.Enqueue(id);
	}
	
	int mCreateFrameDelay = 0;
	public Queue<int> mEnemyQueue = new Queue<int>();
	
	public void ForceEnd () {
		mEnemyQueue.Clear();
		mCommandQueue.Clear();
		mStatus = ELevelRunnerStatus.End;
	}
}
