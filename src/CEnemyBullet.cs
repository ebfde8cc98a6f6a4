/*
 * Holds one enemy bullet's table row; EnemyBulletLogicBase reads its move type, effect, ID and
 * speed.
 */
using UnityEngine;

public class CEnemyBullet
{
    public int mID;
    public int mMoveType;       //0 == RangeByMove, 1 == Range, 2 == MoveByAcceleration
    public int mAttackEffect;
    public int mAnimationID;
    public int mMoveSpeed;
};
