/*
 * Timed status effects on enemies. CreateBuffer builds them from a CAttack, and EnemyBufferManager
 * runs them, calling Start when it adds one. Each buffer counts mBufferTime down in Update and
 * asks the manager to remove it at zero, which calls End. Burning and freezing cancel each other
 * on start. Freezing, stopping and slowing change the enemy's move scale or colour, and each End
 * checks which buffers remain before undoing a visual they share. Updates pause while the game
 * status is Lose.
 */
using UnityEngine;

public class EnemyBufferFactory {
	
}

/// <summary>
/// Enemy buffer.
/// </summary>
public class EnemyBuffer {
	
	/// <summary>
	/// The type of the m buffer.
	/// </summary>
	public EEnemyBufferType mBufferType;
	
	/// <summary>
	/// The m buffer time.
	/// </summary>
	public float mBufferTime;
	
	/// <summary>
	/// The enemy logic.
	/// </summary>
	public EnemyLogicBase mLogic;
	
	/// <summary>
	/// The m buffer manager.
	/// </summary>
	public EnemyBufferManager mBufferManager { get { return mLogic.mBufferManager; } } 
	
	/// <summary>
	/// Whether stop the action.
	/// </summary>
	public bool mStop;
	
	public CAttack mFromAttack;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void Start()
	{
		
	}
	
	public void OnUpdate()
	{
		if(GameMainManager.Instance.mGameStatus!=EGameStatus.Lose)
		{
			Update();
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public virtual void Update()
	{
		
		// Decrement and test happen in one step. For example, 0.5 s left and a 0.6 s frame gives
		// -0.1, so the buffer is removed and ended on that frame.
		if((mBufferTime -= Time.deltaTime)<=0)
		{
			mBufferManager.RemoveBuffer(this);
		}
		
	}
	
	/// <summary>
	/// Ends this instance.
	/// </summary>
	public virtual void End()
	{
		
	}
	
	
	
	/// <summary>
	/// Creates the buffer.
	/// </summary>
	/// <returns>
	/// The buffer.
	/// </returns>
	/// <param name='attack'>
	/// Attack.
	/// </param>
	public static EnemyBuffer CreateBuffer(CAttack attack)
	{
		EnemyBuffer buffer=null;
		
		// Any effect type other than these four leaves buffer as null, and null is returned.
		switch (attack.mEffectType) {
		case EAttackEffectBufferType.Burning:
			// For burning, mEffectRate becomes the interval between damage ticks and mEffectArg1
			// the damage per tick.
			buffer = new EnemyBufferBurning(attack.mEffectTime,attack.mEffectRate,(int)attack.mEffectArg1);
			break;
		case EAttackEffectBufferType.Freezing:
			buffer = new EnemyBufferFreezing(attack.mEffectTime);
			break;
		case EAttackEffectBufferType.Stopping:
			buffer = new EnemyBufferStopping(attack.mEffectTime);
			break;
		case EAttackEffectBufferType.Slowing:
			buffer = new EnemyBufferSlowing(attack.mEffectTime,attack.mEffectArg1);
			break;
		}
		
		if(buffer!=null)
		{
			buffer.mFromAttack = attack;
		}
		
		return buffer;
		
	}
}

/// <summary>
/// Burning buffer.
/// </summary>
public class EnemyBufferBurning : EnemyBuffer
{
	
	public float mBurningTime;
	public int mBurningAttack;
	
	public float mBurningTick;
	
	public EnemyBufferBurning(float bufferTime,float burningTime,int burningAttack)
	{
		mBufferTime = bufferTime;
		mBufferType = EEnemyBufferType.Burning;
		
		mBurningTime = burningTime;
		mBurningAttack = burningAttack;
		
		mBurningTick = burningTime;
	}
	
	public override void Start ()
	{
		mBufferManager.RemoveBuffer(EEnemyBufferType.Freezing);
		
		
		
		AddBurningEffect();
		
		AddFireEffect();
	}

	public void AddBurningEffect ()
	{
	}
	
	public void RemoveBurningEffect ()
	{
		
	}

	public override void Update ()
	{
		
		// Damage repeats every mBurningTime seconds, on a counter separate from the lifetime. For
		// example, an interval of 1 with a 3 s buffer deals damage up to three times, and the
		// first tick comes after one full interval.
		if((mBurningTick -= Time.deltaTime)<=0)
		{
			
			mBurningTick = mBurningTime;
			
			mLogic.Attacked(mBurningAttack);
			
		}
		
		base.Update ();
	}

	public override void End ()
	{
		RemoveBurningEffect();
		// The fire visual is shared by all burning buffers. This buffer is already out of the list
		// when End runs, so the visual goes only if no other burning buffer is left.
		if(!mBufferManager.ContainsBuffer (EEnemyBufferType.Burning))
		{
			RemoveFireEffect ();
		}
	}
	
	public void AddFireEffect ()
	{
		mLogic.mEnemyLogic.AddFireEffect();
	}
	
	public void RemoveFireEffect ()
	{
		mLogic.mEnemyLogic.RemoveFireEffect();
	}
}

/// <summary>
/// Freezing buffer.
/// </summary>
public class EnemyBufferFreezing : EnemyBuffer
{
	public EnemyBufferFreezing(float bufferTime)
	{
		mBufferTime = bufferTime;
		mBufferType = EEnemyBufferType.Freezing;
	}
	
	public override void Start ()
	{
		mBufferManager.RemoveBuffer(EEnemyBufferType.Burning);
		AddIceBlock();
		
		mLogic.RefreshMoveScale(0);
	}

	public override void Update ()
	{
		base.Update ();
	}
	
	public override void End ()
	{
		// Visuals are undone only when no freezing buffer remains. If a stopping buffer is still
		// active, the enemy stays still and turns yellow. Otherwise move scale, animation speed
		// and colour are reset.
		if(!mBufferManager.ContainsBuffer(EEnemyBufferType.Freezing))
		{
			RemoveIceBlock();
			if(!mBufferManager.ContainsBuffer (EEnemyBufferType.Stopping))
			{
				mLogic.mMoveScale=1;
				
				mLogic.mEnemyLogic.mAnimationCtr.mAnimation.timeScale = 1;
				mLogic.mEnemyLogic.mAnimationCtr.mRender.color=Color.white;
			}
			else
			{
				mLogic.mEnemyLogic.mAnimationCtr.mRender.color=Color.yellow;
			}
			
		}
	}
	
	public void AddIceBlock ()
	{
		mLogic.mEnemyLogic.AddIceBlock();
	}
	
	public void RemoveIceBlock ()
	{
		mLogic.mEnemyLogic.RemoveIceBlock();
		
	}
}

/// <summary>
/// Stopping buffer.
/// </summary>
public class EnemyBufferStopping : EnemyBuffer
{
	public EnemyBufferStopping(float bufferTime)
	{
		mBufferTime = bufferTime;
		mBufferType = EEnemyBufferType.Stopping;
	}
	
	public override void Start ()
	{
		mLogic.RefreshMoveScale(0);
		
		AddLightEffect ();
		
		// Draws a link from the attacking object to this enemy for the buffer's duration.
		// CreateBuffer sets mFromAttack, so a stopping buffer built any other way needs it set
		// before AddBuffer.
		GameMainManager.Instance.LightLinkEnemy (mFromAttack.mAttacker,mLogic.mEnemyLogic.gameObject,mBufferTime);
	}
	
	public override void End ()
	{
		mLogic.RefreshMoveScale(1);
		
		if(mLogic.mMoveScale>0)
		{
			mLogic.mEnemyLogic.mAnimationCtr.Play();
		}
		
		if(!mBufferManager.ContainsBuffer (EEnemyBufferType.Stopping))
		{
			RemoveLightEffect ();
		}
	}
	
	public void AddLightEffect ()
	{
		mLogic.mEnemyLogic.AddLightEffect();
	}
	
	public void RemoveLightEffect ()
	{
		mLogic.mEnemyLogic.RemoveLightEffect();
		
	}
}

/// <summary>
/// Slowing buffer.
/// </summary>
public class EnemyBufferSlowing : EnemyBuffer
{
	float mSlowArg;
	
	public EnemyBufferSlowing(float bufferTime,float slowArg)
	{
		mBufferTime = bufferTime;
		
		mSlowArg = slowArg;
		
		mBufferType = EEnemyBufferType.Slowing;
	}
	
	public override void Start ()
	{
		// mSlowArg comes from the attack's mEffectArg1 and is used as the move scale. End restores
		// white only once the refreshed scale is back to 1 or more.
		mLogic.RefreshMoveScale(mSlowArg);
		
		mLogic.mEnemyLogic.mAnimationCtr.mRender.color=Color.gray;
	}
	
	public override void End ()
	{
		
		mLogic.RefreshMoveScale(1);
		
		if(mLogic.mMoveScale>=1)
		{
			mLogic.mEnemyLogic.mAnimationCtr.mRender.color=Color.white;
		}
		
		
		
	}
}
