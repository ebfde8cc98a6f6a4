/*
 * State table shared by EnemyLogic_42, 51 and 701: Idle finds a target and StartMoving walks
 * toward a random x. A hit in WaitingAttack or Attacking can divert the enemy to MoveBack.
 */
using UnityEngine;

public class EnemyLogic_6 : EnemyLogic_1_new
{
    /// <summary>
    /// Retreat flag, set by EnemyStatus_6_Attacking when the enemy is hit and cleared when its
    /// attack animation ends.
    /// </summary>
    public bool mMoveBack;

    public EnemyLogic_6()
    {
    }

    public override void InitStatus()
    {
        SetStatus("Idle", "EnemyStatus_6_Idle");
        SetStatus("StartMoving", "EnemyStatus_6_StartMoving");
        SetStatus("WaitingAttack", "EnemyStatus_6_WaitingAttack");
        SetStatus("Dying", "ESDying");
        SetStatus("MoveBack", "EnemyStatus_6_MoveBack");
        SetStatus("Attacking", "EnemyStatus_6_Attacking");
        SetStatus("Stand", "EStanding");

        SetStatus("FHited", "EnemyStatus_1_FHited");
    }

    public override void RefreshTarget()
    {
        AttackerObject attacker = GameMainManager.Instance.GetPlayerAttacker(mEnemyLogic.transform.localPosition, true);
        AfterRefreshTarget(attacker);
    }
}
