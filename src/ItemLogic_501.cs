/*
 * Drives a single rain drop from ItemLogic_205. It falls until it is below a random landing y, or
 * until it comes within 100 units of an enemy, which then receives a buffer built from this item's
 * attack. It then plays "Die" or "Hurt" and is destroyed once that animation ends.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ItemLogic_501 : ItemLogicBase
{
	private bool mIsHurt = false;
	private float mTargetY;
	
	public ItemLogic_501 (CItem item)
	{
		mItemData = item;
	}

	public override void Start ()
	{
		mItemLogic.SetMotion (500, -1000);
		mTargetY = Random.Range (LevelDataCenter.Instance.mLandMinY, LevelDataCenter.Instance.mLandMaxY);
		// Depth follows the chosen landing y, so y 300 gives z 3.
		mItemLogic.transform.SetPositionZ (mTargetY / 100);
	}
	
	public override void Update ()
	{
		if (!mIsHurt)
		{
			mItemLogic.MoveUpdate (1);
			if (mItemLogic.transform.localPosition.y < mTargetY)
			{
				mIsHurt = true;
				mItemLogic.mAnimationCtr.Play ("Die");
				RemoveSelf ();
			}
			else
			{
				EnemyLogic enemyLogic = null;
				// Stops at the first enemy found in range, so each drop affects at most one enemy.
				foreach (EnemyLogic logic in GameMainManager.Instance.mEnemyList)
				{
					if (logic.DistanceToPoint (mItemLogic.transform.localPosition) < 100)
					{
						enemyLogic = logic;
						break;
					}
				}
				if (enemyLogic != null)
				{
					enemyLogic.mLogic.mBufferManager.AddBuffer (EnemyBuffer.CreateBuffer (GetAttack ()));
					mIsHurt = true;
					RemoveSelf ();
					mItemLogic.mAnimationCtr.Play ("Hurt");
                    
				}
			}
		}
		else if (!mItemLogic.mAnimationCtr.IsPlaying ())
		{
			DestroySelf ();
		}
	}
}
