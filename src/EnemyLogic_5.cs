/*
 * Built on EnemyLogic_1_new but replaces the whole state table instead of extending it, so only
 * Idle, Moving, Dying, Stand and FHited exist. Start skips base.Start, places the enemy at a y of
 * 250 to 399 and enters Idle.
 */
using UnityEngine;

public class EnemyLogic_5 : EnemyLogic_1_new
{
    public EnemyLogic_5()
    {
    }

    public override void InitStatus()
    {
        SetStatus("Idle", "EnemyStatus_5_Idle");
        SetStatus("Moving", "EnemyStatus_5_Moving");
        SetStatus("Dying", "ESDying");
        SetStatus("Stand", "EStanding");

        SetStatus("FHited", "EnemyStatus_1_FHited");
    }

    public override void Start()
    {
        InitStatus();
        TransformHelper.SetPositionY(mEnemyLogic.transform, Random.Range(250, 400));
        ChangeStatus("Idle");
    }

    public override void RefreshTarget()
    {
        AttackerObject attacker = GameMainManager.Instance.GetPlayerAttacker(mEnemyLogic.transform.localPosition, true);
        AfterRefreshTarget(attacker);
    }
};
