/*
 * Reuses StartMoving's movement with a short random step of 100 to 149 units either way, clamped
 * to 550–1000. For example, x 980 plus 120 clamps to 1000.
 */
using UnityEngine;

public class EnemyStatus_6_MoveBack : EnemyStatus_6_StartMoving
{
    public EnemyStatus_6_MoveBack()
    {
    }

    public override void RandomTarget()
    {
        float dx = Random.Range(100, 150);
        if (Random.value > 0.5f)
        {
            dx = -dx;
        }

        //移动的范围限制在550-1000
        float x = Mathf.Clamp(mEnemyLogic.transform.localPosition.x + dx, 550, 1000);

        mTargetPoint = new Vector3(x , 0, 0);
    }

    public override void SendMessage(string msg)
    {
        if (msg == "ResetHitDelay")
        {
            mEnemyLogic.PlayMove();
        }
    }
}
