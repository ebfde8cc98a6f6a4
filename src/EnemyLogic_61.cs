using UnityEngine;

public class EnemyLogic_61 : EnemyLogic_5
{
    float mCanTick = 5.0f;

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

        if (mStateName == "Moving" && ((EnemyStatus_5_Moving)mCurrentState).mMoveTime <= 0 && mCanTick > 0)
        {
            mCanTick -= Time.deltaTime;
            if (mCanTick <= 0)
            {
                mCanTick = 5;
                SpecialAttack();
            }
        }
    }

   
    public void SpecialAttack()
    {
        GameMainManager.Instance.CreateAddEnemy(58, -1, -1, 1);
    }
}
