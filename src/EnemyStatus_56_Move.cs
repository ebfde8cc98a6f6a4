/*
 * Launches the enemy on an arc toward the target's position and attacks once it passes the
 * target's x.
 */
using UnityEngine;

public class EnemyStatus_56_Move : EnemyStatus
{
    Vector3 mTargetPoint;
    float mHSpeed = -600;
    float mGravity = 490;

    public EnemyStatus_56_Move()
    {
    }

    public override void Start()
    {
        mTargetPoint = mLogic.mAttackObject.transform.localPosition;
        float dx = mTargetPoint.x - mEnemyLogic.transform.localPosition.x;
        float dy = mTargetPoint.y - mEnemyLogic.transform.localPosition.y;
        // Solves dy = vy*t - 0.5*g*t^2 for vy with a fixed horizontal speed. For example, dx =
        // -600 and dy = 0 give t = 1 and vy = 245.
        float time = dx / mHSpeed;
        float vy = (dy + 0.5f * mGravity * time * time) / time;

        mEnemyLogic.SetMotion(mHSpeed, vy, -mGravity);
        mEnemyLogic.PlayIdle();
    }

    public void Attack()
    {
        mLogic.OnAttackTarget();
        mEnemyLogic.RemoveSelf(true);
        mEnemyLogic.PlayDie();

        mLogic.OnEventAutoDie();
        mLogic.ChangeStatus("AutoDie");
    }

    public override void Update()
    {
        //途中被打死就不攻击了。
        if (mEnemyLogic.transform.localPosition.x < mTargetPoint.x && !mLogic.mIsDie)
        {
            mLogic.mIsDie = true;
            Attack();
        }
        else
        {
            mEnemyLogic.MoveUpdate(1.0f);
        }
    }
}
