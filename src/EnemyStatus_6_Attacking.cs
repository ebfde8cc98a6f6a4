/*
 * On being hit during an attack, may flag a retreat that is acted on only when the attack
 * animation ends.
 */
using UnityEngine;

public class EnemyStatus_6_Attacking : EnemyStatus_1_Attacking
{
    public EnemyStatus_6_Attacking()
    {
    }

    public override void Attacked()
    {
        if (mLogic.mMoveScale == 0.0f)
        {
            return;
        }

        // Each hit has a 40% chance. Repeated hits only set the same flag again, and a move scale
        // of 0 skips the roll.
        if (Random.value < 0.4f)
        {
            ((EnemyLogic_6)mLogic).mMoveBack = true;
        }
    }

    public override void EventAnimationEnd()
    {
        if (((EnemyLogic_6)mLogic).mMoveBack == true)
        {
            ((EnemyLogic_6)mLogic).mMoveBack = false;
            mLogic.ChangeStatus("MoveBack");
        }
        else
        {
            base.EventAnimationEnd();
        }
    }
}
