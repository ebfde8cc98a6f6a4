/*
 * After the base dying start, spawns the mChangeArg enemy at the current local position. The
 * object is destroyed once the death animation finishes.
 */
using UnityEngine;

public class EnemyLogic_46_Die : ESDying
{
    public EnemyLogic_46_Die()
    {
    }

    public override void Start()
    {
        base.Start();
        
        GameMainManager.Instance.CreateAddEnemy((int)mLogic.mEnemyData.mChangeArg, mEnemyLogic.transform.localPosition.x, mEnemyLogic.transform.localPosition.y, 1);
    }

    public override void EventAnimationEnd()
    {
        mEnemyLogic.DestroySelf();
    }
}
