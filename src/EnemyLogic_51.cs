/*
 * EnemyLogic_6 with its WaitingAttack state replaced by EnemyStatus_1_WaitingAttack.
 */
using UnityEngine;

public class EnemyLogic_51 : EnemyLogic_6
{
    public EnemyLogic_51()
    {
    }

    public override void InitStatus()
    {
        base.InitStatus();

        SetStatus("WaitingAttack", "EnemyStatus_1_WaitingAttack");
    }
}
