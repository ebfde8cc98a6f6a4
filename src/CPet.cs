/*
 * Holds one pet's table row: ID, name, level, attack, bullet ID, ranges and attack rate.
 */
using UnityEngine;

public class CPet
{
    public int      mID;
    public string   mName;
    public int      mLevel;
    public int      mAttack;
    public int      mBulletID;
    public int      mAttackRange;
    public float    mAttackRate;
    public int      mWarnRange;
}
