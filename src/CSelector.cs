using UnityEngine;
using System.Collections;

//target selector
public class CSelector
{
    public float       mSelectRange;
    public int         mDistanceType;    //0 == unary dist, 1 == to point dist
    public int     mEnemyPositionMask;     //find pos type
    public Vector3  mTargetPoint = Vector3.zero;
    public bool     mIsSort = false;
    public Hashtable mIgoneTag = new Hashtable();
}
