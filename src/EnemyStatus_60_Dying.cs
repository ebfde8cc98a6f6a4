/*
 * Runs the base dying start, then spawns the mChangeArg enemy at this enemy's local x and y.
 */
using UnityEngine;

public class EnemyStatus_60_Dying : ESDying
{
    public EnemyStatus_60_Dying()
    {
    }

    public override void Start()
    {
        base.Start();

        GameMainManager.Instance.CreateAddEnemy((int)mLogic.mEnemyData.mChangeArg, mEnemyLogic.transform.localPosition.x, mEnemyLogic.transform.localPosition.y, 1);
    }
}
