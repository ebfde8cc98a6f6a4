/*
 * Holds one enemy's table row as raw fields; the two properties cast the stored integer move and
 * attack types to their enums, so an integer outside the enum still casts without error.
 */
using UnityEngine;

public class CEnemy
{
    public string   mName;
    public int      mID;
    public int      mLogicBase;
    public float    mAttack;
    public int      mHP;
    public int      mMoveType;
    public float    mMoveTime;
    public float    mMoveSpeed;
    public int      mAttackType;       //0 == Merlee, 1 == Range, 2 == BrustRange, 3 == LineRange
    public float    mAttackSpeed;
    public float    mWarnRange;
    public int      mChangeCondition;       //0 == none, 1 == hp, 
    /// <summary>
    /// EnemyAnimationControl casts this to int and, when it is nonzero, also loads that enemy ID's
    /// animation group.
    /// </summary>
    public float    mChangeArg;
    public int      mPrice;
    public int      mAttackBullet;
    public float    mArg1;
    public int      mDropCount;
    
    public EEnemyMoveType MoveType
    {
        get
        {
            return (EEnemyMoveType)mMoveType;
        }
    }
    public EEnemyAttackType AttackType
    {
        get
        {
            return (EEnemyAttackType)mAttackType;
        }
    }
};
