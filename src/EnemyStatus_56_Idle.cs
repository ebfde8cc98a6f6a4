/*
 * Picks a target, sets a random y of 450 to 549, and enters Move only if a target exists. Update
 * is empty, so there is no retry.
 */
using UnityEngine;

public class EnemyStatus_56_Idle : EnemyStatus
{
    public EnemyStatus_56_Idle()
    {
    }

    public override void Start()
    {
        mLogic.RefreshTarget();
        TransformHelper.SetPositionY(mEnemyLogic.transform, Random.Range(450, 550));
        if (mLogic.mAttackObject != null)
        {
            mLogic.ChangeStatus("Move");
        }
    }

    public override void Update()
    {
    }
}
