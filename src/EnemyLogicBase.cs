/*
 * Runs one enemy as a state machine on top of its EnemyLogic component. EnemyLogicBase holds HP,
 * target, buffs and the current EnemyStatus, and OnUpdate advances that state and the buff manager
 * each frame while the game is playing. Once the game is won or lost, OnUpdate forces the Stand
 * state instead. ChangeStatus by name looks the name up in mEnemyStatusDic and builds that class
 * by name through EnemyStatusFactory, so a name must first be registered with SetStatus. Damage
 * enters through Attacked, which clamps it to HP, runs CheckDie and then notifies the current
 * state; a kill starts coin and piece coroutines on the EnemyLogic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyLogicBase
{
	/// <summary>
	/// Null until Start or a ChangeStatus call; UpdateStatus checks for null, but Attacked and
	/// UpdateHitDelay call into it directly, so they expect Start to have run.
	/// </summary>
	public EnemyStatus mCurrentState;
	public EnemyLogic mEnemyLogic;
	public Vector3 mStartPosition = Vector3.zero;
	public int mHP;
	public int mEnemyID;
	public int mEnemyLevel;
	public CEnemy mEnemyData;
	/// <summary>
	/// Speed factor that also becomes the animation time scale: 1 normally, 0.5 when slowed and 0
	/// when stopped or frozen. Several states skip their Update at 0.
	/// </summary>
	public float mMoveScale = 1;
	public bool mIsDie = false;
	/// <summary>
	/// Default only; OnStart replaces it with the table mask for this enemy.
	/// </summary>
	public int mEnemyMask = 1;
	public EnemyBufferManager mBufferManager;
	
	public CAttack mAttack = null;
	
	public AttackerObject mAttackObject;

	/// <summary>
	/// Maps state names to class names for EnemyStatusFactory. InitWithData registers only
	/// "Following" and "Stand", so a name like "Idle" does nothing in ChangeStatus until something
	/// registers it.
	/// </summary>
	public Dictionary<string, string> mEnemyStatusDic = new Dictionary<string, string> ();

	public GameObject mFollowingObject;

	/// <summary>
	/// Set only by the string overload of ChangeStatus; Start's direct ESIdle switch leaves it
	/// unchanged.
	/// </summary>
	public string mStateName = string.Empty;

	public string MoveName = "Move";

	/// <summary>
	/// Enemy IDs whose hit delay comes from the animation controller; IDs not listed, such as 14,
	/// get a fixed one-second delay in Hited.
	/// </summary>
	public static List<int> mHitReactionIDs = new List<int>
	{
		1,2,3,4,5,6,7,8,9,10,11,12,13,15,16,17,18,19,20,21,22,23,24,25
	};
	
	public EnemyLogicBase ()
	{
	}
		
	/// <summary>
	/// Unlike the CEnemy overload, this path goes through Init and so also records mStartPosition.
	/// </summary>
	public EnemyLogicBase (EnemyLogic logic, int enemyID = 1)
	{
		Init (logic, enemyID);
	}

	/// <summary>
	/// mStartPosition stays Vector3.zero on this path, which ResetY then uses as the start point.
	/// </summary>
	public EnemyLogicBase (EnemyLogic logic, CEnemy enemyData)
	{
		mEnemyLogic = logic;
		mEnemyData = enemyData;
		InitWithData ();
	}
	
	/// <summary>
	/// Builds the projectile attack on first use and caches it; later changes to mEnemyData are not
	/// picked up. The table attack is truncated to int.
	/// </summary>
	public CAttack GetAttack ()
	{
		if (mAttack == null)
		{
			mAttack = new CAttack ();
			mAttack.mAttacker = mEnemyLogic.gameObject;
			mAttack.mAttack = (int)mEnemyData.mAttack;
			mAttack.mEffectType = mEnemyData.mAttackBullet;
		}
		return mAttack;
	}

	public virtual bool CanAttackByPoisonWater ()
	{
		return true;
	}
	
	public void Init (EnemyLogic logic, int enemyID = 1)
	{
		mEnemyLogic = logic;
		mEnemyData = TableManager.GetEnemyData (enemyID, true);
		InitWithData ();
		mStartPosition = mEnemyLogic.transform.localPosition;
	}
	
	public int GetEnemyDataHP ()
	{
		return mEnemyData.mHP * 1;
	}
	
	/// <summary>
	/// Stores the level but refills HP to the table value, which does not depend on the level.
	/// </summary>
	public void SetLevel (int level)
	{
		mEnemyLevel = level;
		mHP = GetEnemyDataHP ();
	}
	
	/// <summary>
	/// The float cast avoids integer division: 30 of 120 HP gives 0.25 rather than 0.
	/// </summary>
	public float GetHPPercent ()
	{
		return (float)mHP / GetEnemyDataHP ();
	}
	
	/// <summary>
	/// Needs mEnemyLogic and mEnemyData set beforehand. It creates a fresh buffer manager, so
	/// calling it again drops any active buffs.
	/// </summary>
	public void InitWithData ()
	{
		mEnemyID = mEnemyData.mID;
		mHP = GetEnemyDataHP ();
		mEnemyLogic.mAnimationCtr.InitWithID (mEnemyID);
		mEnemyLogic.UpdateLabelHP (mHP.ToString ());
		mBufferManager = new EnemyBufferManager (this);
		SetStatus ("Following", "ESFollowing");
		SetStatus ("Stand", "EStanding");

	}
	
	public virtual void InitStatus ()
	{
	}
	
	public void OnStart ()
	{
		// For example, ID 7 reads the mask named "Enemy_7".
		mEnemyMask = TableManager.GetMask ("Enemy_" + mEnemyData.mID.ToString ());
		mIsDie = false;
		Start ();
		mEnemyLogic.InvokePlayMoveSound ();
	}
	
	public void OnUpdate ()
	{
		// The mStateName check stops Stand from being re-entered every frame, and dead enemies are
		// not touched. The hit colour also stops fading while the game is over.
		if (GameMainManager.Instance.mGameStatus == EGameStatus.Lose
		    || GameMainManager.Instance.mGameStatus == EGameStatus.Win)
		{
			if (mStateName != "Stand" && !mIsDie)
			{
				ChangeStatus ("Stand");
			}
		}
		else
		{
			Update ();
			UpdateHitColor ();
		}
	}
	
	public virtual void Start ()
	{
		// Uses the object overload, so AfterChangeStatus is not called and mStateName keeps its
		// old value.
		ChangeStatus (new ESIdle ());
		mEnemyLogic.UpdateUI ();
	}
	
	public virtual void Update ()
	{
		UpdateStatus ();
		UpdateBuffer ();
	}
	
	public void UpdateBuffer ()
	{
		mBufferManager.UpdateBuffer ();
	}
	
	public void UpdateStatus ()
	{
		if (mCurrentState != null)
		{
			mCurrentState.Update ();
		}
	}
	
	public virtual void RefreshTarget ()
	{
		AttackerObject obj = GameMainManager.Instance.GetPlayerAttacker (mEnemyLogic.transform.localPosition, false);
		AfterRefreshTarget (obj);
	}
	
	/// <summary>
	/// Overridable hook; the base version only stores the new target, which may be null.
	/// </summary>
	public virtual void AfterRefreshTarget (AttackerObject obj)
	{
		if (mAttackObject != obj)
		{
			mAttackObject = obj;
		}
	}
	
	/// <summary>
	/// Exits the old state (setting its mIsExit) before replacing it. mLogic is assigned before
	/// Start because states reach the enemy only through mLogic.
	/// </summary>
	public void ChangeStatus (EnemyStatus status)
	{
		if (mCurrentState != null)
		{
			mCurrentState.Exit ();
		}
		mCurrentState = status;
		mCurrentState.mLogic = this;
		mCurrentState.Start ();
	}
	
	/// <summary>
	/// Unregistered names are silently ignored. mStateName is set before the new state's Start
	/// runs, and AfterChangeStatus runs after it.
	/// </summary>
	public void ChangeStatus (string statusName)
	{
		if (mEnemyStatusDic.ContainsKey (statusName))
		{
			mStateName = statusName;
			ChangeStatus (EnemyStatusFactory.GetStatus (mEnemyStatusDic [statusName]));
			AfterChangeStatus ();
		}
	}
	
	public virtual void AfterChangeStatus ()
	{
	}
	
	/// <summary>
	/// Overwrites any existing entry, so a subclass can remap a default such as "Stand" to its own
	/// class.
	/// </summary>
	public void SetStatus (string statusName, string statusClassName)
	{
		mEnemyStatusDic [statusName] = statusClassName;
	}
	
	/// <summary>
	/// Dead enemies take no damage and skip everything else. Damage is clamped to the remaining HP:
	/// with 30 HP, an attack of 50 deals 30 and leaves 0. CheckDie runs before the state is told
	/// about the hit.
	/// </summary>
	public virtual int Attacked (int attack)
	{
		if (mIsDie)
		{
			return 0;
		}
		int damage = (attack > mHP) ? mHP : attack;
		mHP -= Mathf.Min (attack, mHP);
		mEnemyLogic.UpdateUI ();
		CheckDie ();
		mCurrentState.Attacked ();
		AfterAttack ();
		
		SetHitColor ();
		if (damage > 0)
		{
			// The pop label appears at a random offset: -50..50 horizontally and around the
			// animation height vertically.
			GameMainManager.Instance.CreatePopLabel ("-" + damage.ToString (), mEnemyLogic.transform.localPosition + new Vector3 (Random.Range (-50, 50), TableManager.GetEnemyAnimation (mEnemyID).mHeight + Random.Range (-50, 30), 0), Color.white);
		}
		return damage;
	}
	
	/// <summary>
	/// At 0 HP the enemy is removed, kill events fire, the death sound plays, and non-flying
	/// enemies get a bone blast at mid-height. A surviving enemy gets a spark at a random offset
	/// around mid-body.
	/// </summary>
	public virtual void CheckDie ()
	{
		if (mHP <= 0)
		{
			mEnemyLogic.RemoveSelf (true);
			OnEventKillDie ();
			SoundPlayManager.PlayDie (mEnemyData.mID);
			if (mEnemyData.MoveType != EEnemyMoveType.Fly)
			{
				BulletEffectLogic.CreateBulletEffectLogic (0, mEnemyLogic.transform.localPosition + (new Vector3 (0, TableManager.GetEnemyAnimation (mEnemyID).mHeight / 2f, 10)), EEffectIDType.BoneBlast);
			}
		}
		else
		{
			BulletEffectLogic.CreateBulletEffectLogic (0, mEnemyLogic.transform.localPosition + (new Vector3 (Random.Range (-30, 30), TableManager.GetEnemyAnimation (mEnemyID).mHeight / 2f + Random.Range (-30, 30), -1)), EEffectIDType.MagicSparkLine);
		}
	}
	
	public void OnEventKillDie ()
	{
		// Set first so that any Attacked call arriving later returns 0.
		mIsDie = true;
		CreateKillDieCoins ();
		AchieveKill (mEnemyID);
		EventKillDie ();
		mEnemyLogic.RemoveAllEffect ();
	}
	
	public void CreateKillDieCoins ()
	{
		// The coroutines run on the EnemyLogic component, because this class is not a
		// MonoBehaviour.
		mEnemyLogic.StartCoroutine (StartCreateKillDieCoins ());
		mEnemyLogic.StartCoroutine (StartCreatePiece ());
	}
	
	public IEnumerator StartCreatePiece ()
	{
		// The integer Random.Range excludes its upper bound, so 2 or 3 pieces appear, one per
		// fixed update.
		int rnd = Random.Range (2, 4);
		for (int i = 0; i < rnd; i++)
		{
			FlyPieceLogic.CreatePiece (mEnemyLogic.transform.localPosition);
			yield return new WaitForFixedUpdate ();
		}
	}
	
	public IEnumerator StartCreateKillDieCoins ()
	{
		// Splits the price, scaled by the gold multiple, across the drops and truncates the
		// result: price 100, multiple 1 and drop count 3 give three coins of 33 each, one every
		// 0.05 s.
		int each = (int)(mEnemyData.mPrice * 1 * LevelDataCenter.Instance.mGoldMultiple / mEnemyData.mDropCount);
		for (int i = 0; i < mEnemyData.mDropCount; i++)
		{
			GameMainManager.Instance.CreateFlyGold (
				mEnemyLogic.transform.localPosition + new Vector3 (0, TableManager.GetEnemyAnimation (mEnemyID).mHeight / 2f, 0), each);
			GameMainManager.Instance.EventAddGift ();
			yield return new WaitForSeconds (0.05f);
		}
		
		// When each coin is worth less than 5, there is a 5% chance of four bonus coins worth 1
		// each, dropped in two bursts of two.
		if (each < 5 && Random.value < 0.05f)
		{
			for (int i = 0; i < 2; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					GameMainManager.Instance.CreateFlyGold (mEnemyLogic.transform.localPosition + new Vector3 (0, TableManager.GetEnemyAnimation (mEnemyID).mHeight / 2f, 0), 1);
					GameMainManager.Instance.EventAddGift ();
				}
				yield return new WaitForSeconds (0.05f);
			}
            
		}
        
		yield return 0;
	}
	
	public void AchieveKill (int enemyID)
	{
		AchievementManager.Instance.KilledEnemy (enemyID);
	}
	
	/// <summary>
	/// Marks the enemy dead without coins, achievement or effects, then calls the EventAutoDie
	/// hook.
	/// </summary>
	public void OnEventAutoDie ()
	{
		mIsDie = true;
		EventAutoDie ();
	}
	
	public virtual void EventKillDie ()
	{
	}
	
	public virtual void EventAutoDie ()
	{
	}
	
	public virtual void AfterAttack ()
	{
	}
	
	public virtual void AttackEnd ()
	{
	}

	/// <summary>
	/// Only the first object is taken; while the enemy is already following something, new calls
	/// are ignored.
	/// </summary>
	public void SetFollowingObject (GameObject obj)
	{
		if (mFollowingObject == null)
		{
			mFollowingObject = obj;
			ChangeStatus ("Following");
		}
	}
	
	/// <summary>
	/// Acts only for the object currently followed. It then moves the enemy off to the right: x =
	/// 1280 + move speed × 5..7, so speed 40 gives 1480..1560, and y is random within the land
	/// band.
	/// </summary>
	public void ClearFollowingObject (GameObject obj)
	{
		if (mFollowingObject == obj)
		{
			mFollowingObject = null;
			ChangeStatus ("Idle");
			mEnemyLogic.transform.SetPositionX (1280 + mEnemyData.mMoveSpeed * Random.Range (5f, 7f));
			mEnemyLogic.transform.SetPositionY (Random.Range (LevelDataCenter.Instance.mLandMinY, LevelDataCenter.Instance.mLandMaxY));
			mEnemyLogic.ResetZ ();
		}
	}
	
	/// <summary>
	/// Buffs override the passed value and are checked in order, so Stopping or Freezing win over
	/// Slowing. For example, 1.2 with Slowing gives 0.5.
	/// </summary>
	public void RefreshMoveScale (float moveScale = 1)
	{
		mMoveScale = moveScale;
		if (mBufferManager.ContainsBuffer (EEnemyBufferType.Slowing))
		{
			mMoveScale = 0.5f;
		}
		if (mBufferManager.ContainsBuffer (EEnemyBufferType.Stopping))
		{
			mMoveScale = 0;
		}
		if (mBufferManager.ContainsBuffer (EEnemyBufferType.Freezing))
		{
			mMoveScale = 0;
		}
		mEnemyLogic.mAnimationCtr.mAnimation.timeScale = mMoveScale;
	}
	
	public virtual void AttackObject (AttackerObject attackTarget)
	{
		attackTarget.Attacked (mEnemyData.mAttack, mEnemyData.AttackType, mEnemyLogic);
	}
	
	/// <summary>
	/// The ratio is the enemy's x progress from the player toward its start x. With the player at x
	/// 0, start x 1000 and the enemy at x 250, y is 25% of the way from the player's y to the start
	/// y; Lerp clamps the ratio to 0..1.
	/// </summary>
	public virtual void ResetY ()
	{
		float ratio = (mEnemyLogic.transform.localPosition.x - GameMainManager.Instance.Player.transform.localPosition.x) / (mStartPosition.x - GameMainManager.Instance.Player.transform.localPosition.x);
		float y = Mathf.Lerp (GameMainManager.Instance.Player.transform.localPosition.y, mStartPosition.y, ratio);
		mEnemyLogic.SetPositionY (y);
	}
	
	/// <summary>
	/// Melee and boom types hit the target directly and range types throw the cached attack. Any
	/// other type only plays the sound.
	/// </summary>
	public void OnAttackTarget ()
	{
		SoundPlayManager.PlayAttack (mEnemyData.mID);
		if (mEnemyData.AttackType == EEnemyAttackType.MeleeAttack || mEnemyData.AttackType == EEnemyAttackType.BoomAttack)
		{
			DirectAttack ();
		}
		else if (mEnemyData.AttackType == EEnemyAttackType.RangeAttack)
		{
			ThrowAttack ();
		}
		else
		{
            
		}
	}
	
	public virtual void DirectAttack ()
	{
		AttackObject (mAttackObject.GetComponent<AttackerObject> ());
	}
	
	public virtual void ThrowAttack ()
	{
		GameMainManager.Instance.CreateThrowObject (GetAttack (), mAttackObject);
	}

    /// <summary>
    /// Listed IDs take their delay from the animation controller; all others get 1 second, which
    /// UpdateHitDelay then counts down.
    /// </summary>
    public void Hited ()
    {
        if (HasHitReaction(mEnemyID))
        {
            mHitDelay = mEnemyLogic.mAnimationCtr.mHitDelay;
        }
        else
        {
            mHitDelay = 1;
        }

    }
	public float mHitDelay = 0;
	/// <summary>
	/// Counts down only while alive. On expiry it restores MoveName and sends "ResetHitDelay" to
	/// the current state; the base EnemyStatus ignores that message.
	/// </summary>
	public void UpdateHitDelay ()
	{
		if (mIsDie == false && mHitDelay > 0)
		{
			mHitDelay -= Time.deltaTime;
			if (mHitDelay <= 0)
			{
				MoveName = "Move";
				mCurrentState.SendMessage ("ResetHitDelay");
			}
		}
	}
	
	public void SetHitColor ()
	{
		mEnemyLogic.mAnimationCtr.mRender.color = new Color (1, 0f, 0, 1);
	}
	
	/// <summary>
	/// Raises green and blue by 5 per second, so a full red tint returns to white in about 0.2 s.
	/// </summary>
	public void UpdateHitColor ()
	{
		if (mEnemyLogic.mAnimationCtr.mRender.color.g < 1)
		{
			Color color = mEnemyLogic.mAnimationCtr.mRender.color;
			color.g += Time.deltaTime * 5;
			color.b = color.g;
			mEnemyLogic.mAnimationCtr.mRender.color = color;
		}
	}
	
	/// <summary>
	/// Ranged enemies always count as in reach. Others need the x distance within warn range plus a
	/// margin of 10, and a non-null mAttackObject.
	/// </summary>
	public bool IsReachTarget ()
	{
		if (mEnemyData.AttackType == EEnemyAttackType.RangeAttack)
		{
			return true;
		}
		if (mEnemyLogic.DistanceToPointX (mAttackObject.transform.localPosition.x) <= mEnemyData.mWarnRange + 10)
		{
			return true;
		}
		return false;
	}
	
	public static bool HasHitReaction (int enemyID)
	{
		if (mHitReactionIDs.Contains (enemyID))
		{
			return true;
		}
		return false;
	}
}

/// <summary>
/// Clears the followed object. Idle is played only while alive so that a death animation is not
/// replaced.
/// </summary>
public class EStanding : EnemyStatus
{
	public EStanding ()
	{
	}
	public override void Start ()
	{
		mLogic.mFollowingObject = null;
		if(!mLogic.mIsDie)
			mEnemyLogic.PlayIdle ();
	}
}

/// <summary>
/// Picks a target on entry, then each frame sorts the situation into not arrived, arrived or no
/// target through overridable hooks. Nothing happens while movement is at or below 0.
/// </summary>
public class ESIdle : EnemyStatus
{
	public ESIdle ()
	{
	}
	
	public override void Start ()
	{
		mEnemyLogic.PlayIdle ();
		mLogic.RefreshTarget ();
	}
	
	public override void Update ()
	{
		if (mLogic.mMoveScale <= .0f)
		{
			return;
		}
		
		if (mLogic.mAttackObject != null)
		{
			// Uses full distance to the object, whereas ESWaitingAttack compares only x.
			if (mEnemyLogic.DistanceToObject (mLogic.mAttackObject.gameObject) > mLogic.mEnemyData.mWarnRange)
			{
				EventNotArrive ();
			}
			else
			{
				EventArrive ();
			}
		}
		else
		{
			EventNoTarget ();
		}
	}
	
	public virtual void EventNotArrive ()
	{
	}
	
	public virtual void EventArrive ()
	{
	}
	
	public virtual void EventNoTarget ()
	{
	}
}

/// <summary>
/// Stops when the x distance to mTargetPoint drops below the warn range. The point defaults to the
/// origin until it is set.
/// </summary>
public class ESMovingToPoint : EnemyStatus
{
	public float mStopDistance;
	public Vector3 mTargetPoint = new Vector3 ();
	
	public ESMovingToPoint ()
	{
	}
	
	public override void Start ()
	{
		mStopDistance = mLogic.mEnemyData.mWarnRange;
	}
	
	public override void Update ()
	{
		if (mEnemyLogic.DistanceToPointX (mTargetPoint.x) < mStopDistance)
		{
			EventStop ();
		}
		else
		{
			EventMove ();
		}
	}
	
	public virtual void EventStop ()
	{
	}
	
	public virtual void EventMove ()
	{
	}
}

/// <summary>
/// Waits mAttackSpeed seconds before EventWaitingEnd. The early return at scale 0 pauses the timer,
/// while slowing does not stretch it. The timer expiring takes precedence over the target moving
/// out of range.
/// </summary>
public class ESWaitingAttack : EnemyStatus
{
	public float mWaitingTime;
	
	public ESWaitingAttack ()
	{
	}
	
	public override void Start ()
	{
		mEnemyLogic.PlayIdle ();
		mWaitingTime = mLogic.mEnemyData.mAttackSpeed;

	}
	
	public override void Update ()
	{
		// Waits for the current animation to finish; a lost target is reported first.
		if (mLogic.mMoveScale == 0)
		{
			return;
		}
		
		if (mLogic.mAttackObject == null)
		{
			EventNoTarget ();
		}
		else
		{
			mWaitingTime -= Time.deltaTime;
			
			if (mWaitingTime <= 0)
			{
				EventWaitingEnd ();
			}
			else if (mEnemyLogic.DistanceToPointX (mLogic.mAttackObject.transform.localPosition.x) > mLogic.mEnemyData.mWarnRange)
			{
				EventNotArrive ();
				
			}
		}
	}

	public virtual void EventNoTarget ()
	{
	}
	
	public virtual void EventWaitingEnd ()
	{
	}
	
	public virtual void EventNotArrive ()
	{
	}
}

public class ESAttacking : EnemyStatus
{
	public ESAttacking ()
	{
	}
	
	public override void Update ()
	{
		if (mLogic.mMoveScale == 0)
		{
			return;
		}
		
		if (mLogic.mAttackObject == null)
		{
			EventNoTarget ();
		}
		else if (!mEnemyLogic.mAnimationCtr.IsPlaying ())
		{
			EventAnimationEnd ();
		}
	}

	public virtual void EventNoTarget ()
	{
	}
	
	public virtual void EventAnimationEnd ()
	{
	}
}

/// <summary>
/// Forces the animation time scale to 1 so a frozen or slowed enemy still plays its death. After
/// the animation ends, alpha drops by 1 per second, so a fully opaque sprite fades in about one
/// second before EventAnimationEnd.
/// </summary>
public class ESDying : EnemyStatus
{
	private bool mIsAnimationEnd = false;
	
	public ESDying ()
	{
	}
	
	public override void Start ()
	{
		mEnemyLogic.mAnimationCtr.mAnimation.timeScale = 1;
		mEnemyLogic.PlayDie ();
	}
	
	public override void Update ()
	{
		if (!mEnemyLogic.mAnimationCtr.IsPlaying ())
		{
			Color color = mEnemyLogic.mAnimationCtr.mRender.color;
			if (color.a > 0)
			{
				color.a -= Time.deltaTime;
				mEnemyLogic.mAnimationCtr.mRender.color = color;
				if (color.a <= 0)
				{
					EventAnimationEnd ();
				}
			}
		}
	}
	
	public virtual void EventAnimationEnd ()
	{
		mEnemyLogic.DestroySelf ();
		mEnemyLogic.mAnimationCtr.mRender.color = Color.white;
	}
}

public class ESAnimationEnd : EnemyStatus
{
	public ESAnimationEnd ()
	{
		
	}
	/// <summary>
	/// Calls the hook on every frame once the animation has stopped, unless the hook changes state.
	/// </summary>
	public override void Update ()
	{
		if (!mEnemyLogic.mAnimationCtr.IsPlaying ())
		{
			EventAnimationEnd ();
		}
	}
	
	public virtual void EventAnimationEnd ()
	{
	}
}

/// <summary>
/// Keeps x within a random window around the followed object, leaving y unchanged. With offset 20
/// and the object at x 500, x is clamped to 480..520.
/// </summary>
public class ESFollowing : EnemyStatus
{
	private float mOffset;
	
	public ESFollowing ()
	{
	}
	
	public override void Start () {
		mEnemyLogic.PlayIdle ();
		// The integer Random.Range gives 0..29.
		mOffset = Random.Range (0, 30);
	}
	
	public override void Update ()
	{
		if (mLogic.mFollowingObject == null)
		{
			EventNoObject ();
		}
		else 
		{
			EventFollowMove ();
			
		}
	}

	public virtual void EventNoObject ()
	{
		mLogic.ChangeStatus ("Idle");
	}
	
	public virtual void EventFollowMove ()
	{
		mEnemyLogic.SetPositionX (Mathf.Clamp (mEnemyLogic.transform.localPosition.x, mLogic.mFollowingObject.transform.localPosition.x - mOffset, mLogic.mFollowingObject.transform.localPosition.x + mOffset));
	}
}
	
/// <summary>
/// Base state with empty hooks. mLogic is assigned by ChangeStatus before Start, and mEnemyLogic
/// works only after that.
/// </summary>
public class EnemyStatus
{
	public EnemyLogicBase mLogic;
	public bool mIsExit = false;
	
	public EnemyStatus ()
	{
	}
	
	public EnemyLogic mEnemyLogic {
		get {
			return mLogic.mEnemyLogic;
		}
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Exit ()
	{
		mIsExit = true;
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void SendMessage (string msg)
	{
	}
	
	public virtual void Attacked ()
	{
	}
}

public class EnemyStatusFactory
{
	public EnemyStatusFactory ()
	{
	}
	
	/// <summary>
	/// Type.GetType with a bare name searches the calling assembly and mscorlib, and the class
	/// needs a public parameterless constructor. An unknown name makes CreateInstance throw, while
	/// a type that is not an EnemyStatus yields null.
	/// </summary>
	public static EnemyStatus GetStatus (string className)
	{
		return System.Activator.CreateInstance (System.Type.GetType (className)) as EnemyStatus;
	}
}
