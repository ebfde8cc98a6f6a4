/*
 * While waiting to attack, each hit has a 40% chance of sending the enemy to MoveBack, unless its
 * move scale is 0.
 */
using UnityEngine;

public class EnemyStatus_6_WaitingAttack : EnemyStatus_1_WaitingAttack
{
    public EnemyStatus_6_WaitingAttack()
    {
    }

    public override void Attacked()
    {
        if (mLogic.mMoveScale == 0.0f)
        {
            return;
        }

        if (Random.value < 0.4f)
        {
            mLogic.ChangeStatus("MoveBack");
        }
    }
}
