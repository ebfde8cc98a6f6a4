/*
 * Extends EnemyLogic_6 so that every fourth throw may become a special move. The special move
 * calls CreateEnemy(40, 1) five times in sequence, and its chance of happening rises when HP is
 * low.
 */
using UnityEngine;
using System.Collections;

public class EnemyLogic_42 : EnemyLogic_6
{
    private int mSpecialCount;

    public EnemyLogic_42()
    {
    }

    public override void InitStatus()
    {
        base.InitStatus();
    }

    bool CanSpecial()
    {
        // The chance is 0.5, raised to 0.8 when current HP is under 20% of the table HP. For
        // example, 150 of 1000 HP gives a ratio of 0.15, so the chance becomes 0.8.
        float probability = 0.5f;
        if ((float)mHP / (float)GetEnemyDataHP() < 0.2f)
        {
            probability = 0.8f;
        }
        if (Random.value < probability)
        {
            return true;
        }
        return false;
    }

    public override void ThrowAttack()
    {
        // Calls 1, 2 and 3 throw normally. The fourth resets the counter to 0 and tries the
        // special, so the cycle repeats every four throws.
        mSpecialCount++;

        if (mSpecialCount > 3)
        {
            mSpecialCount = 0;

            // 特殊攻击概率随HP减少而增加
            if (CanSpecial())
            {
                SpecialThrow();
            }
            else
            {
                base.ThrowAttack();
            }
        }
        else
        {
            base.ThrowAttack();
        }
    }

    public void SpecialThrow()
    {
        Debug.Log("Dark Screen");
        mEnemyLogic.StartCoroutine(StartCreate());
    }

    /// <summary>
    /// Runs on mEnemyLogic's coroutine host and spaces the five CreateEnemy calls 0.2 s apart,
    /// about 0.8 s from first to last.
    /// </summary>
    IEnumerator StartCreate()
    {
        for (int i = 0; i < 5; i++)
        {
            GameMainManager.Instance.CreateEnemy(40, 1);
            yield return new WaitForSeconds(0.2f);
        }
    }
}
