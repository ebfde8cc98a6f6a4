/*
 * Each frame, compares the horizontal distance to the target with mWarnRange. It raises
 * EventNotArrive when beyond it, EventArrive when within or equal, and EventNoTarget when there is
 * no target.
 */
using UnityEngine;

public class EnemyStatus_48_Idle : EnemyStatus_1_Idle
{
    public EnemyStatus_48_Idle()
    {
    }

    public override void Update()
    {
        if (mLogic.mAttackObject != null)
        {
            if (mEnemyLogic.DistanceToPointX(mLogic.mAttackObject.transform.localPosition.x) > mLogic.mEnemyData.mWarnRange)
            {
                EventNotArrive();
            }
            else
            {
                EventArrive();
            }
        }
        else
        {
            EventNoTarget();
        }
    }
}
