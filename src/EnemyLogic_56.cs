/*
 * Derives straight from EnemyLogicBase. Idle picks a target and Move leaps at it; passing the
 * target triggers AutoDie, and a kill goes through EventKillDie straight into Dying.
 */
using UnityEngine;

public class EnemyLogic_56 : EnemyLogicBase
{
    public EnemyLogic_56()
    {
    }

    public override void InitStatus()
    {
        SetStatus("Idle", "EnemyStatus_56_Idle");
        SetStatus("Move", "EnemyStatus_56_Move");
        SetStatus("Dying", "ESDying");
        SetStatus("AutoDie", "EnemyLogic_4_AutoDie");
    }

    public override void Start()
    {
        InitStatus();
        ChangeStatus("Idle");
        mEnemyLogic.UpdateUI();
    }

    public override void RefreshTarget()
    {
        AttackerObject attacker = GameMainManager.Instance.GetPlayerAttacker(mEnemyLogic.transform.localPosition, true);
        AfterRefreshTarget(attacker);
    }

    public override void EventKillDie()
    {
        ChangeStatus("Dying");
    }
}
