/*
 * EnemyLogic_5 that, once Moving's mMoveTime has run out, calls CreateAddEnemy(58, -1, -1, 1)
 * after every 5 seconds spent in Moving.
 */
using UnityEngine;

public class EnemyLogic_61 : EnemyLogic_5
{
    float mSpecialAttackTick = 5.0f;

	public EnemyLogic_61()
	{
	}

    public override void InitStatus()
    {
        base.InitStatus();
    }

    public override void Update()
    {
        base.Update();

        // The cast relies on Moving being EnemyStatus_5_Moving, as EnemyLogic_5 registers it. The
        // timer pauses in any other state.
        if (mStateName == "Moving" && ((EnemyStatus_5_Moving)mCurrentState).mMoveTime <= 0 && mSpecialAttackTick > 0)
        {
            mSpecialAttackTick -= Time.deltaTime;
            if (mSpecialAttackTick <= 0)
            {
                mSpecialAttackTick = 5;
                SpecialAttack();
            }
        }
    }

   
    public void SpecialAttack()
    {
        GameMainManager.Instance.CreateAddEnemy(58, -1, -1, 1);
    }
}
