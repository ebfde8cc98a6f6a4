/*
 * Plays idle and picks a target, moving on to StartMoving only when one is found.
 */
using UnityEngine;

public class EnemyStatus_6_Idle : EnemyStatus
{
    public EnemyStatus_6_Idle()
    {
    }

    public override void Start()
    {
        mEnemyLogic.PlayIdle();
        mLogic.RefreshTarget();

        if (mLogic.mAttackObject != null)
        {
            mLogic.ChangeStatus("StartMoving");
        }
    }
}
