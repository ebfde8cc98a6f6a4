/*
 * Drops the enemy with a starting downward speed of 500 and downward acceleration of 980. Once its
 * y goes below mEnemyLogic.mDepth, it switches to Idle.
 */
using UnityEngine;

public class EnemyStatus_701_Falling : EnemyStatus
{
    public EnemyStatus_701_Falling()
    {
    }

    public override void Start()
    {
        mEnemyLogic.PlayIdle();
        mEnemyLogic.SetMotion(0, -500, -980);
    }

    public override void Update()
    {
        if (mEnemyLogic.transform.localPosition.y < mEnemyLogic.mDepth)
        {
            mLogic.ChangeStatus("Idle");
        }
        else
        {
            mEnemyLogic.MoveUpdate(1.0f);
        }
    }
}
