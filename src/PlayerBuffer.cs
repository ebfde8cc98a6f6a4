/*
 * Timed effect on a player. Update counts mBufferTime down by frame time and, at zero, removes
 * itself through the owner's manager, which runs End. Subclasses override Start and End.
 */
using UnityEngine;
using EasyMotion2D;

public class PlayerBuffer
{
    public EPlayerBufferType mBufferType;
    public PlayerLogic mLogic = null;
    public float mBufferTime = 0;
    public EnemyLogicBase mEnemy = null;

    public PlayerBufferManager mBufferManager { get { return mLogic.mBufferManager; } }

    public void OnUpdate()
    {
        Update();
    }

    public virtual void Update()
    {
        mBufferTime -= Time.deltaTime;
        if (mBufferTime <= 0)
        {
            mBufferManager.RemoveBuffer(this);
        }
    }

    public void OnStart()
    {
        Start();
    }

    public virtual void Start()
    {
    }

    public void OnEnd()
    {
        End();
    }

    public virtual void End()
    {
    }
}
