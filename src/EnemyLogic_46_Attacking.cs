/*
 * Removes the enemy as soon as an attack starts, then fires the auto-die event and switches to
 * AutoDie.
 */
using UnityEngine;

public class EnemyLogic_46_Attacking : ESAttacking
{
    public EnemyLogic_46_Attacking()
    {
    }

    public override void Start()
    {
        base.Start();
        mEnemyLogic.RemoveSelf(false);

        mLogic.OnEventAutoDie();
        mLogic.ChangeStatus("AutoDie");
    }
}
