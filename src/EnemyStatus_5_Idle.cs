/*
 * Picks a target and goes straight into Moving.
 */
using UnityEngine;

public class EnemyStatus_5_Idle : ESIdle
{
    public EnemyStatus_5_Idle()
    {
    }

    public override void Start()
    {
        mLogic.RefreshTarget();
        mLogic.ChangeStatus("Moving");
    }
}
