/*
 * Moves an enemy bullet toward the attacked object and applies the hit. GetLogic picks the bullet
 * row by the attack's effect type, and StartInitMotion fixes the target and, for move type 2, a
 * ballistic launch. UpdateMotion moves the bullet each frame, and ReachTarget deals damage, adds
 * any player buffer, spawns an end effect and destroys the bullet.
 */
using UnityEngine;
using System;

public class EnemyBulletLogicBase
{
    public EnemyBulletLogic mBulletLogic;
    public CAttack mAttack;
    public CEnemyBullet mBulletData;
    public float mHSpeed = -1000;
    private Vector3 mTargetPoint;
    public float mVSpeed;
    public float mGravity = 1960;

    public void OnStart()
    {
        Start();
    }
	
	public virtual void Start () 
    {
        StartInitMotion();
    }
	
    public void OnUpdate()
    {
        Update();
    }
	// Update is called once per frame
    public virtual void Update () 
    {
        UpdateMotion();
	}
    
    public virtual void OnEffectAttack()//(1=爆炸范围伤害,2=燃烧持续伤害,3=电击持续伤害，4=冰冻持续伤害)
    {
    }
    
    
    /// <summary>
    /// The attack's effect type doubles as the enemy-bullet table ID, and the returned object is
    /// always the base class.
    /// </summary>
    public static EnemyBulletLogicBase GetLogic(EnemyBulletLogic logic, CAttack attack)
    {
        return new EnemyBulletLogicBase()
        {
            mAttack = attack, 
            mBulletLogic = logic, 
            mBulletData = TableManager.GetEnemyBulletData(attack.mEffectType)
        };
    }

    public void StartInitMotion()
    {
        // Negative speed sends the bullet toward smaller x, and the arrival test in UpdateMotion
        // relies on this direction.
        mHSpeed = -mBulletData.mMoveSpeed;
        mTargetPoint = mBulletLogic.mAttackObject.transform.localPosition;
        if(mBulletLogic.mAttackObject.gameObject == GameMainManager.Instance.Player)
        {
            // Aim at the player is scattered: x shifts by an integer in [-100,-50) and y by one in
            // [80,120).
            mTargetPoint += new Vector3(UnityEngine.Random.Range(-100, -50), UnityEngine.Random.Range(80, 120), 0);
        }
        
        mTargetPoint.z = -5;
        if(mBulletData.mMoveType == 1)
        {
            
        }
        else if(mBulletData.mMoveType == 2)
        {
            float width = mTargetPoint.x - mBulletLogic.transform.localPosition.x;
            float height = mTargetPoint.y - mBulletLogic.transform.localPosition.y;
            // Flight time comes from the horizontal distance, and jumpSpeed solves height = v*t -
            // g*t*t/2. Example: dx -500 at speed 500 gives t 1, and a height of 100 with g 1960
            // gives v = (100 + 980) / 1 = 1080.
            float allTime = width / mHSpeed;
            float jumpSpeed = (height + 0.5f * mGravity * allTime * allTime) / allTime;
            mBulletLogic.SetMotion(mHSpeed, jumpSpeed, -mGravity);
        }
    }

    public void UpdateMotion()
    {
        if(mBulletData.mMoveType == 1)
        {
            // Type 1 homes straight at the point at 1000 units per second; type 0 doesn't move
            // here but is still tested for arrival.
            mBulletLogic.MoveToPoint(mTargetPoint, 1000f * Time.deltaTime);
            mBulletLogic.transform.SetPositionZ(-5);
        }
        else if(mBulletData.mMoveType == 2)
        {
            mBulletLogic.MoveUpdate(1f);
            mBulletLogic.transform.localEulerAngles = new Vector3(0, 0, mBulletLogic.DirectionTo(new Vector3(mBulletLogic.mHSpeed, mBulletLogic.mVSpeed, 0), Vector3.zero));
        }
        
        // Arrival is any x left of 10 units past the target, which also catches a bullet that
        // overshoots; x is then snapped to the target.
        if(mBulletLogic.transform.localPosition.x < mTargetPoint.x + 10)
        {
            mBulletLogic.transform.SetPositionX(mTargetPoint.x);
            ReachTarget();
        }
    }

    public void ReachTarget()
    {
        if(mBulletLogic.mAttackObject != null)
        {
            mBulletLogic.mAttackObject.Attacked(mAttack.mAttack, EEnemyAttackType.RangeAttack, null);
            if(mBulletLogic.mAttackObject.mType == EEnemyBulletEffectTargetType.Player)
            {
                EffectBuffer(mBulletData);
            }
        }  

        if(mBulletData.mID == 5)
        {
            GameMainManager.Instance.CreateEffectAnimation(mBulletLogic.transform.localPosition, "EnemyBullet_5_End", 1);
        }
        else
        {
            BulletEffectLogic.CreateBulletEffectLogic(1, mBulletLogic.transform.localPosition, 1);
        }
        mBulletLogic.DestroySelf();
    }

    public void EffectBuffer(CEnemyBullet enemyBullet)
    {
        if(enemyBullet.mAttackEffect == 1)
        {
            mBulletLogic.mAttackObject.GetComponent<PlayerLogic>().mBufferManager.AddBuffer(new PlayerBufferDizzing(2.0f));
        }
    }
}
