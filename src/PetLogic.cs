/*
 * Hosts the active pet. Start gets a logic object for the level's pet ID, loads that pet's
 * animation clips from Resources and starts the logic. Update forwards only while the game is
 * playing, and animation events are passed to the logic as messages.
 */
using UnityEngine;

public class PetLogic : MoveObject2D {

	public PetLogicBase mLogic;

	public SpriteAnimationControl mAnimation;

	void Start () {
		mLogic = PetLogicBase.GetPetLogic (this, LevelDataCenter.Instance.mPetID);
		InitAnimation ();

		if (mLogic != null) {
			mLogic.Start();
		}
	}

	void InitAnimation()
	{
		AnimationGroup group = Resources.Load<AnimationGroup> ("AnimationGroup/Pet/Pet_" + mLogic.mPetData.mID);
		
		if(group != null)
		{
			foreach(CAnimationGroup ag in group.mAnimationGroup)
			{
				mAnimation.mAnimation.AddClip(ag.mAnimationClip, ag.mAnimationName);
			}
		}else{
			Debug.LogWarning("Init pet animation failed ... " + mLogic.mPetData.mID);
		}
	}
	
	void Update () {
		if (mLogic != null && GameMainManager.Instance.mGameStatus == EGameStatus.Playing) {
			mLogic.Update();
		}
	}

	public void OnAnimationEvent(string evnt)
	{
		if (mLogic != null) {
			mLogic.SendMessage(evnt);
		}
	}
}
