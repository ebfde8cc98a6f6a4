/*
 * An EnemyLogic_1 variant with its own Idle and Moving states. It starts at a random height and
 * targets whatever GetPlayerAttacker returns for its local position.
 */
using UnityEngine;

public class EnemyLogic_48 : EnemyLogic_1
{
    public EnemyLogic_48()
    {
    }

    public override void InitStatus()
    {
        base.InitStatus();

        SetStatus("Idle", "EnemyStatus_48_Idle");
        SetStatus("Moving", "EnemyStatus_48_Moving");
    }

    public override void Start()
    {
        // Integer Random.Range excludes the max, so y is 450 to 549. It is set before base.Start
        // runs.
        TransformHelper.SetPositionY(mEnemyLogic.transform, Random.Range(450, 550));
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void RefreshTarget()
    {
        AttackerObject attacker = GameMainManager.Instance.GetPlayerAttacker(mEnemyLogic.transform.localPosition, true);
        AfterRefreshTarget(attacker);
    }
};
