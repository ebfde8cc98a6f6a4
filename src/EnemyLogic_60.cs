/*
 * EnemyLogic_5 whose Dying state spawns the mChangeArg enemy. CheckDie removes the object and
 * raises the kill event once HP is zero or below.
 */
using UnityEngine;

public class EnemyLogic_60 : EnemyLogic_5
{
    public EnemyLogic_60()
    {
    }

    public override void InitStatus()
    {
        base.InitStatus();

        SetStatus("Dying", "EnemyStatus_60_Dying");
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
