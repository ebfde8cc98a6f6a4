/*
 * Bundles one attack's damage, algorithm choice, attacker, boom flag and effect type, time,
 * argument and rate, with a hashtable for extra arguments.
 */
using UnityEngine;
using System.Collections;

public class CAttack
{
    public EAttackerType mAttackerType;
	
    public int          mAttack;
    public int          mAttackAlgorithm = 1;
    public GameObject   mAttacker = null;
    public bool         mCanBoom = false;

    public int mEffectType = 0;
    public float mEffectTime = 0;
    public float mEffectArg1  = 0;
    public float mEffectRate = 0;
	
	public Hashtable mHashArgs = new Hashtable();
}
