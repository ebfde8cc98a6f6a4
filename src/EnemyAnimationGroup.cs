/*
 * Asset holding one sprite animation clip per enemy action: idle, move, attack, die and other.
 */
using UnityEngine;
using EasyMotion2D;

public class EnemyAnimationGroup : ScriptableObject
{
    public SpriteAnimationClip mIdle;
    public SpriteAnimationClip mMove;
    public SpriteAnimationClip mAttack;
    public SpriteAnimationClip mDie;
    public SpriteAnimationClip mOther;
}
