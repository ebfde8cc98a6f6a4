/*
 * A variant of EnemyLogic_4 that swaps in its own AutoDie, Dying and Attacking states. Both of its
 * death paths spawn the enemy given by mChangeArg.
 */
using UnityEngine;

public class EnemyLogic_46 : EnemyLogic_4
{
    public EnemyLogic_46()
    {
    }

    public override void InitStatus()
    {
        base.InitStatus();

        SetStatus("AutoDie", "EnemyLogic_46_AutoDie");
        SetStatus("Dying", "EnemyLogic_46_Die");
        SetStatus("Attacking", "EnemyLogic_46_Attacking");
    }

    public override void CheckDie()
    {
        if (mHP <= 0)
        {
            mIsDie = true;
            mEnemyLogic.RemoveSelf(false);
            EventKillDie();
        }
    }
}
