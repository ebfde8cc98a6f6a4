/*
 * Holds a weapon animation's effect start points and angles in three slots each, all zero by
 * default.
 */
using UnityEngine;

public class CWeaponAnimation 
{
    public int mID;
    public Vector3 [] mEffectStartP = new Vector3[]{Vector3.zero, Vector3.zero, Vector3.zero};
    public float [] mEffectStartAngle = new float[3];
    public int mEffectStart;
    public int mEffectEnd;
    public int mBulletAni;
    public int mWeaponHeight;
}
