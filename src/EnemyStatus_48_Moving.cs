/*
 * Takes the target's position once at Start, or its own position when there is no target. It then
 * moves only along x at move speed times move scale per frame, and stopping switches to
 * WaitingAttack.
 */
using UnityEngine;

public class EnemyStatus_48_Moving : EnemyStatus_1_Moving
{
    public EnemyStatus_48_Moving()
    {
    }

    public override void Start()
    {
        base.Start();

        
        mEnemyLogic.PlayMove();

        if (mLogic.mAttackObject != null)
        {
            mTargetPoint = mLogic.mAttackObject.transform.localPosition;
        }
        else
        {
            mTargetPoint = mEnemyLogic.transform.localPosition;
        }
    }

    public override void EventStop()
    {
        mLogic.ChangeStatus("WaitingAttack");
    }

    public override void EventMove()
    {
        mEnemyLogic.MoveToX(mTargetPoint.x, mLogic.mEnemyData.mMoveSpeed * mLogic.mMoveScale * Time.deltaTime);
    }
}
