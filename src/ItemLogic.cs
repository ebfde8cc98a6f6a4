/*
 * Hosts one item on a game object. Init either builds an ItemLogicBase from the factory or
 * attaches a given one, Start sets up the animation and starts the logic, and Update drives both.
 * While the game is lost, the animation and logic pause, and they resume when the status returns
 * to Playing.
 */
using UnityEngine;

public class ItemLogic : MoveObject2D
{
	public ItemLogicBase mLogic;
	public Vector3 mTouchPoint;
	public int mItemLevel;
	public int mItemID;
	public ItemAnimationControl mAnimationCtr;
	
	public ItemLogic ()
		: base ()
	{
		
	}

	/// <summary>
	/// Must run before Start, which reads mItemID and mLogic.
	/// </summary>
	public void Init (Vector3 touchPoint, int itemID, int itemLevel)
	{
		mTouchPoint = touchPoint;
		mItemID = itemID;
		mItemLevel = itemLevel;
		mLogic = ItemLogicFactory.GetItemLogic (this, mItemID, mItemLevel);
	}
	
	public void Init(ItemLogicBase logicBase)
	{
		logicBase.mItemLogic = this;
		mLogic = logicBase;
	}
	
	private void Start ()
	{
		mAnimationCtr.OnStart ();
		mAnimationCtr.InitWithID (mItemID);
		mAnimationCtr.Play ("Idle");
		mLogic.OnStart ();

	}
	
	private bool mPause = false;

	/// <summary>
	/// Under any status other than Lose or Playing, mPause keeps its previous value.
	/// </summary>
	private void Update ()
	{
		if (GameMainManager.Instance.mGameStatus == EGameStatus.Lose)
		{
			if (!mPause)
			{
				mPause = true;
				mAnimationCtr.Pause ();
			}
		}
		else
		if (GameMainManager.Instance.mGameStatus == EGameStatus.Playing)
		{
			if (mPause)
			{
				mPause = false;
				mAnimationCtr.Play ();
			}
		}
		
		if (!mPause)
		{
			mAnimationCtr.OnUpdate ();
			mLogic.OnUpdate ();
		}
	}
}
