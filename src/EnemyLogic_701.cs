/*
 * EnemyLogic_6 that adds a Falling state and starts in it instead of Idle. Falling hands over to
 * Idle on landing.
 */
using UnityEngine;

public class EnemyLogic_701 : EnemyLogic_6
{
    public EnemyLogic_701()
    {
    }

    public override void InitStatus()
    {
        base.InitStatus();

        SetStatus("Falling", "EnemyStatus_701_Falling");
    }

    public override void Start()
    {
        InitStatus();
        ChangeStatus("Falling");
        mEnemyLogic.UpdateUI();
    }
};
