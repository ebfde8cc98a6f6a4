/*
 * Wanders between random points while mMoveTime counts down. After that, it attacks when left of
 * AutoScale.mAutoWidth and then heads to a point further right; being hit also sends it right.
 */
using UnityEngine;

public class EnemyStatus_5_Moving : EnemyStatus
{
    Vector3 mMoveTarget;
    bool mAttacking = false;
    /// <summary>
    /// Counts down mAttackSpeed seconds between attacks. It runs only after mMoveTime is spent and
    /// while no attack is playing.
    /// </summary>
    float mAttackTick = 0.0f;

    public float mMoveTime;

    public EnemyStatus_5_Moving()
    {
    }

    public void RandomTarget()
    {
        // Integer Random.Range excludes the max, so x is 680 to 999 and y is 250 to 399.
        mMoveTarget = new Vector3(Random.Range(680, 1000), Random.Range(250, 400), 0);
    }

    public void RandomTargetBack()
    {
        // Float overload: x runs from 100 past the current x up to 1000.
        mMoveTarget = new Vector3(Random.Range(mEnemyLogic.transform.localPosition.x + 100 , 1000), Random.Range(250, 400), 0);
    }

    public void ResetAttack()
    {
        mAttackTick = mLogic.mEnemyData.mAttackSpeed;
    }

    public override void Start()
    {
        RandomTarget();
        mEnemyLogic.PlayMove();

        ResetAttack();

        mMoveTime = mLogic.mEnemyData.mMoveTime;
    }

    public override void Update()
    {
        // A move scale of 0 freezes the state entirely, timers included.
        if (mLogic.mMoveScale == 0.0f)
        {
            return;
        }

        if (mMoveTime > 0)
        {
            mMoveTime -= Time.deltaTime;
        }

        // 继续移动
        if (mEnemyLogic.DistanceToPoint(mMoveTarget) > 20)
        {
            mEnemyLogic.MoveToPoint(mMoveTarget, mLogic.mEnemyData.mMoveSpeed * mLogic.mMoveScale * Time.deltaTime);
        }
        else
        {
            RandomTarget();
        }

        // 一定时间内到达左侧则攻击
        if (mMoveTime <= 0 && mAttacking == false && mAttackTick > 0)
        {
            mAttackTick -= Time.deltaTime;
            if (mAttackTick <= 0)
            {
                if (mEnemyLogic.transform.localPosition.x < AutoScale.mAutoWidth)
                {
                    mAttacking = true;
                    mEnemyLogic.PlayAttack();
                    RandomTargetBack();
                }
            }
        }

        if (mAttacking)
        {
            // 攻击结束
            if (!mEnemyLogic.mAnimationCtr.IsPlaying())
            {
                mAttacking = false;
                mEnemyLogic.PlayIdle();
                ResetAttack();
            }
        }
    }

    public override void Attacked()
    {
        if (mLogic.mMoveScale == 0.0f)
        {
            return;
        }

        RandomTargetBack();
    }

    /// <summary>
    /// "Attack" forwards to OnAttackTarget, and "ResetHitDelay" restarts the move animation.
    /// </summary>
    public override void SendMessage(string msg)
    {
        if (msg == "Attack")
        {
            mLogic.OnAttackTarget();
        }
        else if (msg == "ResetHitDelay")
        {
            mEnemyLogic.PlayMove();
        }
    }
}
