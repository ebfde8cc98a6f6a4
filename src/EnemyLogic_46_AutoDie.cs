/*
 * Sets HP to zero, refreshes the UI and spawns the mChangeArg enemy at this enemy's local x and y.
 * The object is destroyed when the animation ends.
 */
using UnityEngine;

public class EnemyLogic_46_AutoDie : EnemyLogic_4_AutoDie
{
    public EnemyLogic_46_AutoDie()
    {
    }

    public override void Start()
    {
        // 掉血为0
        mLogic.mHP = 0;
        mEnemyLogic.UpdateUI();

        GameMainManager.Instance.CreateAddEnemy((int)mLogic.mEnemyData.mChangeArg, mEnemyLogic.transform.localPosition.x, mEnemyLogic.transform.localPosition.y, 1);
    }

    public override void EventAnimationEnd()
    {
        mEnemyLogic.DestroySelf();
    }
}
