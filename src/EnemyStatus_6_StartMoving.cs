/*
 * Walks the enemy along x to a random point, stopping short of stoppers in the way. It hands over
 * to WaitingAttack on arrival within 20 units.
 */
using UnityEngine;

public class EnemyStatus_6_StartMoving : ESMovingToPoint
{
    public EnemyStatus_6_StartMoving()
    {
    }

    /// <summary>
    /// For each stopper lying strictly between the current x and the target, pulls the target to
    /// 100 units on the enemy's side of it. For example, at x 900 heading to 600 with a stopper at
    /// 700, the target becomes 800.
    /// </summary>
    void ClamPosition()
    {
        float mx = mEnemyLogic.transform.localPosition.x;
        for (int i = 0; i < GameMainManager.Instance.mStoperList.Count; i++)
        {
            if (mx > mTargetPoint.x)
            {
                if (GameMainManager.Instance.mStoperList[i].transform.localPosition.x > mTargetPoint.x)
                {
                    if (GameMainManager.Instance.mStoperList[i].transform.localPosition.x < mx)
                    {
                        mTargetPoint.x = GameMainManager.Instance.mStoperList[i].transform.localPosition.x + 100;
                    }
                }
            }
            else
            {
                if (GameMainManager.Instance.mStoperList[i].transform.localPosition.x > mx)
                {
                    if (GameMainManager.Instance.mStoperList[i].transform.localPosition.x < mTargetPoint.x)
                    {
                        mTargetPoint.x = GameMainManager.Instance.mStoperList[i].transform.localPosition.x - 100;
                    }
                }
            }
        }
    }

    public virtual void RandomTarget()
    {
        // Integer overload, so x is 850 to 999. y and z stay 0 because only x is used by MoveToX.
        mTargetPoint = new Vector3(Random.Range(850, 1000), 0, 0);
    }

    public override void Start()
    {
        RandomTarget();
        mStopDistance = 20;
        mEnemyLogic.PlayMove();
    }

    public override void EventStop()
    {
        mLogic.ChangeStatus("WaitingAttack");
    }

    public override void EventMove()
    {
        // The clamp runs every move frame, so stoppers that appear or move after Start still cut
        // the path short.
        ClamPosition();
        mEnemyLogic.MoveToX(mTargetPoint.x, mLogic.mEnemyData.mMoveSpeed * mLogic.mMoveScale * Time.deltaTime);
    }

    public override void SendMessage(string msg)
    {
        if (msg == "ResetHitDelay")
        {
            mEnemyLogic.PlayMove();
        }
    }
}
