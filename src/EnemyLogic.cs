/*
 * Drives each enemy in the game. The EnemyLogic component gets a per-type EnemyLogicBase from
 * EnemyLogicFactory, passes Unity Start and Update, hits and animation events to it, and owns the
 * HP bar, effect visuals and pooling. Most EnemyLogic_N classes pair state names with status class
 * names through SetStatus and move between them with ChangeStatus. Status classes react to events
 * such as arrival, stop, animation end and animation messages. Init must run before the first
 * Start or Update, because StartSelf calls mLogic.OnStart. Some types swap their logic mid-life
 * through ChangeLogic, which carries HP and buffs across.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene-side half of an enemy. mLogic holds behaviour, stats and the current state, while this
/// component holds visuals, the HP bar and pool handling.
/// </summary>
public class EnemyLogic : MoveObject2D {
    public Vector3 mTmpTarget;
    public float mTmpDistance;
    public EnemyLogicBase mLogic;
    public EnemyAnimationControl mAnimationCtr;
	/// <summary>
	/// Copied from mLogic.mStateName on every Update, so it stays empty until the first Update
	/// runs.
	/// </summary>
	public string mStatus = string.Empty;
	public int mEnemyID;
	public int mEnemyLevel;
	public int mDepth;
	/// <summary>
	/// Guards StartSelf so that OnStart and registration with GameMainManager happen once per
	/// activation. DestroySelf clears it, so a pooled object runs them again when it is reused.
	/// </summary>
	bool mIsStart;
	
	public GameObject Ice_Block;
	public GameObject Fire_Effect;
	public GameObject Lighting_Effect;
	public UISlider Slider_HP;
	public UIWidget Group_HP;
	
	/// <summary>
	/// Creates the logic for enemyID before applying the level, because SetLevel is called on that
	/// new logic. Calling Init again replaces mLogic outright.
	/// </summary>
	public void Init(int depth, int enemyID = 1, int enemyLevel = 1){
		mDepth = depth;
		mEnemyID = enemyID;
		mLogic = EnemyLogicFactory.GetEnemyLogic(this, mEnemyID);
		mEnemyLevel = enemyLevel;
		mLogic.SetLevel(mEnemyLevel);
	}
	
	void Start(){
		StartSelf();
	}
	/// <summary>
	/// Update also calls this because Unity runs Start only once per component. After DestroySelf
	/// clears mIsStart, the next Update repeats OnStart and AddSelf.
	/// </summary>
	void StartSelf(){
		if(mIsStart==true) return;
		mIsStart = true;
		mLogic.OnStart();
		AddSelf();
	}
	
    public void UpdateLabelHP(string label)
    {        
    }
	
		
	/// <summary>
	/// mStatus is read after OnUpdate so it includes any state change made during this frame.
	/// </summary>
	void Update(){
		StartSelf();
        mLogic.OnUpdate();
        mStatus = mLogic.mStateName;
	}
	
	/// <summary>
	/// Returns 0 when Init has not yet assigned a logic. Otherwise it returns whatever
	/// mLogic.Attacked returns.
	/// </summary>
	public int Attacked(int attack){
		if (mLogic == null) return 0;
		return mLogic.Attacked(attack);
	}
	
	public void PlayIdle(){
		mAnimationCtr.Play("Idle");
	}
	/// <summary>
	/// Uses the logic's MoveName rather than a fixed clip, so EnemyLogic_1_new can switch movement
	/// to "HitedMove" after a hit.
	/// </summary>
	public void PlayMove(){
		mAnimationCtr.Play( mLogic.MoveName);
	}
	public void PlayAttack(){
		mAnimationCtr.Play( "Attack");
	}
	
	public void PlayDie(){
		mAnimationCtr.Play( "Die");
	}
	public void PlayAnimation(string animationName){
		mAnimationCtr.Play( animationName);
	}
	

	/// <summary>
	/// Only unregisters from GameMainManager and, by default, reports the death with the logic's
	/// enemy ID and this level. The GameObject itself is left alone.
	/// </summary>
	public void RemoveSelf(bool trigEvent=true){
		GameMainManager.Instance.RemoveEnemy(this);
		if(trigEvent==true){
			GameMainManager.Instance.EventEnemyDie(mLogic.mEnemyID, mEnemyLevel);
		}
	}

	
	/// <summary>
	/// Cancels every pending Invoke, including the FadeHP timer and the repeating move sound, so
	/// none of them fire on a pooled object. It also hides effects, stops animations and returns
	/// the object to GameObjectPool. It does not unregister, so it is paired with RemoveSelf.
	/// </summary>
	public void DestroySelf(){
		mIsStart = false;
		CancelInvoke();
		RemoveFireEffect();
		RemoveIceBlock();
		RemoveLightEffect();
		mAnimationCtr.mAnimation.StopAll();
		GameObjectPool.Instance.DestroyObject(this.gameObject);
	}
	
	/// <summary>
	/// Unregisters and fires the death event first, then releases the object to the pool.
	/// </summary>
	public void KillSelf(){
		RemoveSelf();
		DestroySelf();
	}

	public void AddSelf(){
		GameMainManager.Instance.AddEnemyLogic(this);
	}	
	
	/// <summary>
	/// Swaps behaviour to another enemy ID on the same object. The mEnemyID field is not changed
	/// here, so GetEnemyHeight and ShowHP keep reading the original ID's animation data.
	/// </summary>
	public void ChangeLogic(int enemyID, bool loadHP=false){
		EnemyLogicBase preLogic = mLogic;
		mLogic = EnemyLogicFactory.GetEnemyLogic(this, enemyID);
		mAnimationCtr.mPlayingAnimation = string.Empty;//重置动画播放状态
		// With loadHP true, damage already taken carries over. Otherwise the new logic keeps the
		// HP it was created with.
		if(loadHP==true)
			mLogic.mHP = preLogic.mHP;
		
		// The buff copy is deferred by a coroutine, so it runs after the OnStart call below.
		StartCoroutine(CopyBuffer(preLogic, mLogic));
		
		mLogic.OnStart();
	}
	
	/// <summary>
	/// Waits until the end of the current frame, then passes each EnemyBuffer in the old logic's
	/// list to the new logic's AddBuffer. Nothing is passed if the new logic has already died in
	/// the meantime.
	/// </summary>
	private IEnumerator CopyBuffer(EnemyLogicBase from, EnemyLogicBase to){
		yield return new WaitForEndOfFrame();
		if(to.mIsDie==false){
			foreach(EnemyBuffer buffer in from.mBufferManager.mBufferList)
				to.mBufferManager.AddBuffer(buffer);
		}
	}
	
	public void UpdateUI(){
		ShowHP();
	}
	
	/// <summary>
	/// Animation-event callback. The string goes to the current state's own SendMessage override,
	/// not Unity's Component.SendMessage. For example, "Attack" lands the hit in
	/// EnemyStatus_1_Attacking and "ResetHitDelay" replays the move clip.
	/// </summary>
	public void OnAnimationEvent(string strArg){
		mLogic.mCurrentState.SendMessage(strArg);
	}

	/// <summary>
	/// 当输冰冻效果时添加冰块.
	/// </summary>
	public void AddIceBlock(){
		// Clamps the height to at least 210, so the block never scales below 1. A height of 420
		// gives a scale of 420/210 = 2, and a height of 150 gives 1.
		int enemyHeight = Mathf.Max(GetEnemyHeight(), 210);

		// An existing block is only reactivated and rescaled. The first call creates it, picking
		// its kind by mMoveType, parents it to the enemy and offsets it by -0.05 on z.
		if(Ice_Block){
			Ice_Block.SetActive(true);
			Ice_Block.transform.localScale =  new Vector3(enemyHeight/210f, enemyHeight/210f, 1);
			return;
		}else {
			Ice_Block = GameMainManager.Instance.CreateIceBlock(mLogic.mEnemyData.mMoveType);
			Ice_Block.transform.parent = this.transform;
			Ice_Block.transform.localScale = new Vector3(enemyHeight/210f, enemyHeight/210f, 1);
			Ice_Block.transform.localPosition = new Vector3(0,0,-0.05f);
		}
	}
	public void RemoveIceBlock(){
		if(Ice_Block){
			Ice_Block.SetActive(false);
		}
	}
	/// <summary>
	/// Reads the animation table by the mEnemyID field, not by mLogic's ID.
	/// </summary>
	public int GetEnemyHeight(){
		return TableManager.GetEnemyAnimation(mEnemyID).mHeight;
	}
	
	/// <summary>
	/// Uses the same height scaling as the ice block, but unlike it, the reuse path here also
	/// resets the local position.
	/// </summary>
	public void AddFireEffect(){
		int enemyHeight = Mathf.Max(GetEnemyHeight(), 210);
		if(Fire_Effect){
			Fire_Effect.SetActive(true);
			Fire_Effect.transform.localScale = new Vector3(enemyHeight/210f,enemyHeight/210f,1);
			Fire_Effect.transform.localPosition = new Vector3(0,0,-0.05f);
			return;
		}
		Fire_Effect = GameMainManager.Instance.CreateFireEffect();
		Fire_Effect.transform.parent = this.transform;
		Fire_Effect.transform.localScale = new Vector3(enemyHeight/210f,enemyHeight/210f,1);
		Fire_Effect.transform.localPosition = new Vector3(0,0,-0.05f);
	}
	public void RemoveFireEffect(){
		if(Fire_Effect){
			Fire_Effect.SetActive(false);
		}
	}
	/// <summary>
	/// The lightning effect always uses unit scale and is not scaled by enemy height.
	/// </summary>
	public void AddLightEffect(){
		if(Lighting_Effect){
			Lighting_Effect.SetActive(true);
			return;
		}
		Lighting_Effect = GameMainManager.Instance.CreateLightEffect();
		Lighting_Effect.transform.parent = this.transform;
		Lighting_Effect.transform.localScale = new Vector3(1,1,1);
		Lighting_Effect.transform.localPosition = new Vector3(0,0,-0.05f);
	}
	public void RemoveLightEffect(){
		if(Lighting_Effect){
			Lighting_Effect.SetActive(false);
		}
	}
	/// <summary>
	/// Deactivates the effects but keeps the objects, so the Add methods reuse them later.
	/// </summary>
	public void RemoveAllEffect(){
		RemoveFireEffect();
		RemoveIceBlock();
		RemoveLightEffect();
	}

	/// <summary>
	/// Percent 0 or below hides the bar. Between 0 and 1, the bar moves to the enemy's table
	/// height, shows the value and restarts a 3-second fade timer. At 1 or more nothing changes.
	/// For example, 0.4 shows a 40% bar that fades 3 s later unless another hit restarts the timer.
	/// </summary>
	public void ShowHP(){
		float percent = this.mLogic.GetHPPercent();
		if(percent<=0){
			Group_HP.alpha = 0;
		}else if(percent<1){
			Group_HP.transform.SetPositionY( TableManager.GetEnemyAnimation(mEnemyID).mHeight);
			Group_HP.alpha = 1;
			Slider_HP.value = percent;
			// Cancelling first keeps repeated hits from stacking fades, so the 3 s always counts
			// from the latest hit.
			CancelInvoke("FadeHP");
			Invoke("FadeHP", 3);
		}
	}
	public void FadeHP(){
		// Tweens the group alpha to 0 over 0.5 s.
		TweenAlpha.Begin(Group_HP.gameObject, 0.5f, 0);
	}
	
	public void InvokePlayMoveSound(){
		// Plays at once and then every 5 s until CancelInvoke runs in DestroySelf. Each extra call
		// adds another repeat.
		InvokeRepeating("RepeatMoveSound", 0.0f, 5.0f);
	}
	public void RepeatMoveSound(){
		SoundPlayManager.PlayMove(mLogic.mEnemyData.mID);
	}
	
	public void ResetZ(){
		// z follows y: local y 300 gives z 3, and local y 50 gives z 0.5.
		SetPositionZ(this.transform.localPosition.y/100.0f);
	}

}



/// <summary>
/// Basic walker. It goes from Idle to Moving until it arrives, then WaitingAttack and Attacking,
/// and switches to Dying when killed. Start builds the state table, enters Idle and refreshes the
/// HP bar.
/// </summary>
public class EnemyLogic_1 : EnemyLogicBase{
    public override void InitStatus()
    {
        SetStatus("Idle", "EnemyStatus_1_Idle");
        SetStatus("Moving", "EnemyStatus_1_Moving");
        SetStatus("WaitingAttack", "EnemyStatus_1_WaitingAttack");
        SetStatus("Attacking", "EnemyStatus_1_Attacking");
        SetStatus("Dying", "ESDying");
    }
    public override void Start()
    {
        InitStatus();
        ChangeStatus("Idle");
        mEnemyLogic.UpdateUI();
    }

	//目标单位发生变化
    public override void AfterRefreshTarget(AttackerObject obj)
    {
        // Reacts only to a real change of target. In Moving, the cast assumes the "Moving" state
        // is EnemyStatus_1_Moving, so a subclass that maps Moving elsewhere has to override this,
        // as EnemyLogic_1_new does.
        if (obj != mAttackObject)
        {
            mAttackObject = obj;
			if( mStateName=="Moving" ){
				 ((EnemyStatus_1_Moving)mCurrentState).mTargetPoint = obj.transform.localPosition;
			}else if(mStateName == "Attacking"){
			}
        }
    }

    //被玩家击杀
    public override void EventKillDie()
    {
        ChangeStatus("Dying");
    }
}
public class EnemyStatus_1_Moving : ESMovingToPoint{
    public override void Start()
    {
        // Sets mTargetPoint to the attack object's position, or to the enemy's own position when
        // there is no target.
        base.Start();
        mEnemyLogic.PlayMove();
        if (mLogic.mAttackObject != null)
        {
            mTargetPoint = mLogic.mAttackObject.transform.localPosition;
        }
        else
        {
            mTargetPoint = mEnemyLogic.transform.localPosition;
        }
    }
    //到达目标
    public override void EventStop()
    {
        mLogic.ChangeStatus("WaitingAttack");
    }
    //正常移动
    public override void EventMove()
    {
		// Steps toward the Player's position, not toward mTargetPoint. The step is speed ×
		// mMoveScale × deltaTime: 100 × 1 × 0.02 = 2 units, and mMoveScale 0 halts movement.
		mEnemyLogic.MoveToPoint(GameMainManager.Instance.Player.transform.localPosition, mLogic.mEnemyData.mMoveSpeed * mLogic.mMoveScale * Time.deltaTime);
    }
}
/// <summary>
/// Adds an FHited hit-reaction state and a hit delay to the EnemyLogic_1 flow.
/// </summary>
public class EnemyLogic_1_new : EnemyLogicBase {
    public override void InitStatus()
    {
        SetStatus("Idle", "EnemyStatus_1_Idle");
        SetStatus("Moving", "EnemyStatus_1_Moving_new");
        SetStatus("WaitingAttack", "EnemyStatus_1_WaitingAttack");
        SetStatus("Attacking", "EnemyStatus_1_Attacking");
        SetStatus("Dying", "ESDying");
        SetStatus("FHited", "EnemyStatus_1_FHited");
    }
    public override void Start()
    {
        InitStatus();
        ChangeStatus("Idle");
        mEnemyLogic.UpdateUI();
    }

    //目标单位发生变化
    public override void AfterRefreshTarget(AttackerObject obj)
    {
        if (obj != mAttackObject)
        {
            mAttackObject = obj;
            if (mStateName == "Moving")
            {
                ((EnemyStatus_1_Moving_new)mCurrentState).mTargetPoint = obj.transform.localPosition;
            }
            else if (mStateName == "Attacking")
            {
            }
        }
    }

    //被玩家击杀
    public override void EventKillDie()
    {
        ChangeStatus("Dying");
    }
	
	/// <summary>
	/// Reacts only while alive, outside Attacking, Following and Stand, for IDs with a hit
	/// reaction, and while mMoveScale is above 0. Hited runs whenever these hold. The FHited switch
	/// and the "HitedMove" clip happen only once the hit delay has run out.
	/// </summary>
	public override void AfterAttack(){
		if (mIsDie == false && 
			mStateName != "Attacking" && 
			mStateName != "Following" &&
			mStateName != "Stand" &&
			HasHitReaction(mEnemyID) &&
			mMoveScale > 0){
			if(mHitDelay<=0){
				MoveName = "HitedMove";
				ChangeStatus("FHited");
			}
			Hited();
		}
	}
	
    public override void Update() {
        base.Update();
		// The hit delay is advanced after the base update on every frame.
		UpdateHitDelay();
    }
}
public class EnemyStatus_1_Idle : ESIdle{
    /// <summary>
    /// ESIdle raises these arrive, not-arrive and no-target events. This class only picks the next
    /// state for each.
    /// </summary>
    public override void EventNotArrive()
    {
        mLogic.ChangeStatus("Moving");
    }
    public override void EventArrive()
    {
        mLogic.ChangeStatus("WaitingAttack");
    }
    public override void EventNoTarget()
    {
		Debug.Log("NoTarget");
    }
}
public class EnemyStatus_1_Moving_new : ESMovingToPoint
{
    public override void Start()
    {
        base.Start();
        mEnemyLogic.PlayMove();
        if (mLogic.mAttackObject != null)
        {
            mTargetPoint = mLogic.mAttackObject.transform.localPosition;
        }
        else
        {
            mTargetPoint = mEnemyLogic.transform.localPosition;
        }
    }
    //到达目标
    public override void EventStop()
    {
        mLogic.ChangeStatus("WaitingAttack");
    }
    //正常移动
    public override void EventMove()
    {
		mEnemyLogic.MoveToPoint(GameMainManager.Instance.Player.transform.localPosition, mLogic.mEnemyData.mMoveSpeed * mLogic.mMoveScale * Time.deltaTime);
    }
	
	public override void SendMessage( string msg){
		// The "ResetHitDelay" animation event replays the move clip, which picks up the current
		// MoveName.
		if(msg == "ResetHitDelay"){
			mEnemyLogic.PlayMove();
		}
	}
}
public class EnemyStatus_1_WaitingAttack : ESWaitingAttack
{
    public override void EventNoTarget()
    {

    }
    public override void EventWaitingEnd()
    {
        // Enters Attacking before playing the attack clip. That clip's "Attack" event then reaches
        // the new state's SendMessage.
        mLogic.ChangeStatus("Attacking");
        mEnemyLogic.PlayAttack();
    }
    public override void EventNotArrive()
    {
        mLogic.ChangeStatus("Moving");
    }
}
public class EnemyStatus_1_Attacking : ESAttacking
{
    public override void EventNoTarget()
    {
        Debug.Log("No target....");
    }
    /// <summary>
    /// When the clip ends, the enemy waits for another attack if the target is still reachable, and
    /// otherwise goes back to Idle to decide again.
    /// </summary>
    public override void EventAnimationEnd()
    {
        if (mLogic.IsReachTarget())
        {
            mLogic.ChangeStatus("WaitingAttack");
        }
        else
        {
            mLogic.ChangeStatus("Idle");
        }
    }

    public override void SendMessage(string msg)
    {
        // Damage lands only on the "Attack" animation event, and only if the target is still in
        // reach at that moment.
        if (msg == "Attack" && mLogic.IsReachTarget())
        {
            mLogic.OnAttackTarget();
        }
    }
}

public class EnemyStatus_1_FHited : EnemyStatus{
	//动画播完 回到idle
	
	public override void Start(){
		mEnemyLogic.PlayAnimation("FHited");
	}
	public override void Update(){
		// A dead enemy never leaves this state through this check, so the return to Idle cannot
		// override dying.
		if(mLogic.mIsDie == false && mEnemyLogic.mAnimationCtr.IsPlaying()==false ){
			mLogic.ChangeStatus("Idle");
		}
	}
}

/// <summary>
/// Dive-and-jump enemy. It hides while Diving toward its target, surfaces with a Jumping arc and
/// attacks with vertical hops. Unlike EnemyLogic_1, its Start does not call UpdateUI.
/// </summary>
public class EnemyLogic_14 : EnemyLogic_1{
	
    public override void InitStatus()
    {
        SetStatus("Idle", "EnemyStatus_14_Idle");
		SetStatus("Diving", "EnemyStatus_14_Diving");
		SetStatus("Jumping", "EnemyStatus_14_Jumping");
		SetStatus("WaitingAttack", "EnemyStatus_14_WaitingAttack");
		SetStatus("Dying", "ESDying");
		SetStatus("Stand", "EStanding");
        SetStatus("Attacking", "EnemyStatus_14_Attacking");
    }
    public override void Start()
    {
        InitStatus();
        ChangeStatus("Idle");
    }

    //目标单位发生变化
    public override void AfterRefreshTarget(AttackerObject obj)
    {
        if (obj != mAttackObject)
        {
            mAttackObject = obj;
			if( mStateName=="Diving" ){
				 ((EnemyStatus_14_Diving)mCurrentState).mTargetPoint = obj.transform.localPosition;
			}else if(mStateName == "Attacking"){
				// A new target farther away in x than mWarnRange cancels the strike of the hop
				// currently in progress.
				if(mEnemyLogic.DistanceToPointX(obj.transform.localPosition.x) > mEnemyData.mWarnRange){
					((EnemyStatus_14_Attacking)mCurrentState).mIsAttack = false;
				}
			}
        }
    }

	
	public override void AfterChangeStatus ()
	{
		// Recomputed after every state change: 4 in Diving or WaitingAttack, 1 in every other
		// state.
		if(mStateName == "Diving" || mStateName == "WaitingAttack"){
			mEnemyMask = 4;
		}else {
			mEnemyMask = 1;
		}
	}
	
	public override void RefreshTarget ()
	{
		// Picks the target from GameMainManager using the enemy's own position, then applies it
		// through AfterRefreshTarget.
		AttackerObject obj = GameMainManager.Instance.GetPlayerAttacker(mEnemyLogic.transform.localPosition, true);
		AfterRefreshTarget(obj);
	}
}
public class EnemyStatus_14_Idle : ESIdle{
	public override void Start ()
	{
		// Refreshing on entry means ESIdle's arrival checks run against a current target.
		mLogic.RefreshTarget();
	}
	
    public override void EventNotArrive()
    {
        mLogic.ChangeStatus("Diving");
    }
    public override void EventArrive()
    {
        mLogic.ChangeStatus("WaitingAttack");
    }
    public override void EventNoTarget()
    {
		Debug.Log("NoTarget");
    }
}

public class EnemyStatus_14_Diving : ESMovingToPoint{
	
	/// <summary>
	/// Dive timer. When it runs out, the enemy jumps whether or not it has arrived.
	/// </summary>
	public float mDivTime;
	
    public override void Start()
    {
        base.Start();
		// A float draw between 1 and 2 seconds; for example, 1.5 s is about 90 frames at 60 fps.
		mDivTime = Random.Range(1f,2f);
		mEnemyLogic.PlayAnimation("Hide");
        if (mLogic.mAttackObject != null)
        {
            mTargetPoint = mLogic.mAttackObject.transform.localPosition;
        }
        else
        {
            mTargetPoint = mEnemyLogic.transform.localPosition;
        }
    }
	
	public override void Update()
	{
		base.Update();
		mDivTime -= Time.deltaTime;
		if(mDivTime < 0){
			mLogic.ChangeStatus("Jumping");
		}
	}
	
    //到达目标
    public override void EventStop()
    {
        mLogic.ChangeStatus("WaitingAttack");
    }
    //正常移动
    public override void EventMove()
    {
        // Unlike EnemyStatus_1_Moving, this moves toward mTargetPoint.
        mEnemyLogic.MoveToPoint(mTargetPoint, mLogic.mEnemyData.mMoveSpeed * mLogic.mMoveScale * Time.deltaTime);
    }
	
}


public class EnemyStatus_14_Jumping : EnemyStatus{
	public Vector3 mStartPos;

	public override void Start ()
	{
		// The start height marks landing: the arc ends once y drops below it.
		mStartPos = mEnemyLogic.transform.localPosition;
		mEnemyLogic.PlayAnimation("Idle");
		
		// Given the negated move speed together with 500 and -980. MoveUpdate then advances this
		// motion each frame.
		mEnemyLogic.SetMotion(-mLogic.mEnemyData.mMoveSpeed, 500,-980);
		
	}
	
	
	public override void Update ()
	{
		if(mLogic.mMoveScale > 0 ){
			// Advances with a fixed factor of 1, while the hop in EnemyStatus_14_Attacking passes
			// mMoveScale. Both run only while mMoveScale is above 0.
			mEnemyLogic.MoveUpdate(1);
			if(mEnemyLogic.transform.localPosition.y < mStartPos.y){
				mLogic.ChangeStatus("Diving");
				mLogic.mBufferManager.RemoveBuffer(EEnemyBufferType.Burning);
			}
			// Horizontal speed is zeroed once within mWarnRange of the target in x, so the rest of
			// the arc is vertical.
			if(mEnemyLogic.DistanceToPointX( mLogic.mAttackObject.transform.localPosition.x ) < mLogic.mEnemyData.mWarnRange){
				mEnemyLogic.mHSpeed = 0;
			}
		}
	}
}
public class EnemyStatus_14_WaitingAttack : ESWaitingAttack
{
	public override void Start ()
	{
		// Each entry waits mAttackSpeed before the next hop.
		mWaitingTime = mLogic.mEnemyData.mAttackSpeed;
	}
    public override void EventWaitingEnd()
    {
		mEnemyLogic.PlayAnimation("Idle");
		mLogic.ChangeStatus("Attacking");
    }
    public override void EventNotArrive()
    {
        mLogic.ChangeStatus("Diving");
    }
}
/// <summary>
/// Attack as an in-place hop: the first SetMotion argument is 0, against the negated speed in
/// Jumping. The strike comes at the top of the hop, and landing returns to WaitingAttack.
/// </summary>
public class EnemyStatus_14_Attacking : EnemyStatus
{
	public Vector3 mStartPos;
	private bool mIsUp;
	public bool mIsAttack = true;
	
	public override void Start ()
	{
		mStartPos = mEnemyLogic.transform.localPosition;
		mEnemyLogic.PlayAnimation("Idle");
		mEnemyLogic.SetMotion(0, 500,-980);
		mIsUp = true;
		
	}
	public override void Update ()
	{
		if(mLogic.mMoveScale > 0 ){
			mEnemyLogic.MoveUpdate(mLogic.mMoveScale);
			if(mEnemyLogic.transform.localPosition.y < mStartPos.y){
				mLogic.ChangeStatus("WaitingAttack");
				mEnemyLogic.PlayAnimation("Hide");
				// Snaps y back to the start, so each landing begins the next hop from the same
				// height.
				mEnemyLogic.SetPositionY(mStartPos.y);
				mLogic.mBufferManager.RemoveBuffer(EEnemyBufferType.Burning);
			}
			
			// The strike fires on the first frame vertical speed turns negative, which is the
			// apex. mIsUp limits it to one strike per hop, and mIsAttack can cancel it.
			if(mIsUp && mIsAttack && mEnemyLogic.mVSpeed < 0){
				mIsUp = false;
				mEnemyLogic.PlayAttack();
				mLogic.OnAttackTarget();
			}
			
			// Returns to the Idle clip once the Attack clip finishes mid-air.
			if(mEnemyLogic.mAnimationCtr.mPlayingAnimation == "Attack" && mEnemyLogic.mAnimationCtr.IsPlaying()==false){
				 mEnemyLogic.PlayAnimation("Idle");
			}
		}
	}
	public override void SendMessage (string msg)
	{
		// "Attack" animation events add nothing here, because the strike comes from the apex check
		// in Update.
		if(msg == "Attack"){
		}
	}
	
}


/// <summary>
/// Flyer that wanders, chases flying thrown items and leaves once mMoveTime runs out.
/// </summary>
public class EnemyLogic_15 : EnemyLogic_5{
    public override void InitStatus()
    {
		SetStatus("Idle", "EnemyStatus_5_Idle");
        SetStatus("Moving", "EnemyStatus_15_Moving");
        SetStatus("Dying", "ESDying");
		SetStatus("Stand", "EStanding");
		SetStatus("GoAway", "EnemyStatus_15_GoAway");
		SetStatus("FHited", "EnemyStatus_1_FHited");
    }
    public override void Start()
    {
        InitStatus();
		// The int overload excludes the max, so the start y falls in 300–499.
		TransformHelper.SetPositionY(mEnemyLogic.transform, Random.Range(300, 500));
        ChangeStatus("Idle");
    }

	public void OnRunAway(){
		// Leaves in the same order as KillSelf. Because RemoveSelf runs with its default argument,
		// the death event also fires when the enemy flies away.
		mEnemyLogic.RemoveSelf();
		mEnemyLogic.DestroySelf();
	}

}

/// <summary>
/// Each frame it rescans for flying thrown items. It chases the nearest at 5× speed and eats it
/// within 20 units. With none, it wanders between random points, and only wandering counts down
/// toward GoAway.
/// </summary>
public class EnemyStatus_15_Moving : EnemyStatus{
	private Vector3 mMoveTarget;
	private float mMoveTime;
	public ItemLogicBase mTargetItem;
	
	public void RandomTarget(){
		// The int overloads give x in 400–999 and y in 300–499.
		mMoveTarget = new Vector3(Random.Range(400,1000), Random.Range(300,500),0);
	}
	public void RandomTargetBack(){
		// The float overload puts the new x at least 100 beyond the current x, up to 1000.
		mMoveTarget = new Vector3(Random.Range(mEnemyLogic.transform.localPosition.x+100, 1000), Random.Range(300,500),0);
	}
	
	public override void Start ()
	{
		RandomTarget();
		mEnemyLogic.PlayMove();
		mMoveTime = mLogic.mEnemyData.mMoveTime;
	}
	
	public override void Update ()
	{
		if(mLogic.mMoveScale == 0){
			return;
		}
		UpdateCheckItem();
		
		if(mTargetItem == null){
			if(mEnemyLogic.DistanceToPoint(mMoveTarget) > 20){
				mEnemyLogic.MoveToPoint(mMoveTarget, mLogic.mEnemyData.mMoveSpeed * mLogic.mMoveScale * Time.deltaTime);
			}else {
				RandomTarget();
			}
			mMoveTime -= Time.deltaTime;
			if(mMoveTime<0){
				mLogic.ChangeStatus("GoAway");
			}
		}else {
			mEnemyLogic.MoveToObject(mTargetItem.mItemLogic.gameObject, mLogic.mEnemyData.mMoveSpeed * mLogic.mMoveScale * Time.deltaTime * 5);
			if(mEnemyLogic.DistanceToPoint(mTargetItem.mItemLogic.transform.localPosition) < 20){
				mTargetItem.OnEated();
			}
		}
	}
	
	public void UpdateCheckItem(){
		// Iterating a snapshot keeps changes to mItemList, such as an item being eaten, from
		// disturbing the loop. The 99999 start lets any item win. For example, with items at 150
		// and 80, the one at 80 is chosen.
		ItemLogicBase[] items = GameMainManager.Instance.mItemList.ToArray();
		mTargetItem = null;
		float distance = 99999;
		foreach(ItemLogicBase logic in items){
			if(logic.mItemData.ReleaseType == EItemReleaseType.Throw || logic.mItemData.ReleaseType == EItemReleaseType.ThrowDown){
				if(logic.mStatus == EItemStatus.Flying){
					float itemDistance = mEnemyLogic.DistanceToPoint(logic.mItemLogic.transform.localPosition);
					if(itemDistance<distance){
						mTargetItem = logic;
						distance = itemDistance;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// A hit sends the flyer to a new point farther along x and restarts the leave timer. Hits are
	/// ignored while mMoveScale is 0.
	/// </summary>
	public override void Attacked ()
	{
		if(mLogic.mMoveScale == 0){
			return;
		}
		RandomTargetBack();
		mMoveTime = mLogic.mEnemyData.mMoveTime;
	}
	
	public override void SendMessage (string msg)
	{
		if(msg == "ResetHitDelay"){
			mEnemyLogic.PlayMove();
		}
	}
}

public class EnemyStatus_15_GoAway : ESMovingToPoint{
    public override void Start()
    {
		Debug.Log("GoAway Start....");
		// Stops within 20 units of x = -50, 50 above mAutoHeight, and then calls OnRunAway. The
		// cast assumes the logic is EnemyLogic_15.
		mTargetPoint = new Vector3(-50,AutoScale.mAutoHeight+50,0);
		mStopDistance = 20;
    }
    //到达目标
    public override void EventStop()
    {
		Debug.Log("GoAway Stop");
		((EnemyLogic_15)mLogic).OnRunAway();
    }
    //正常移动
    public override void EventMove()
    {
		Debug.Log("Move...");
        // Flies out at 5× the normal speed.
        mEnemyLogic.MoveToPoint(mTargetPoint, mLogic.mEnemyData.mMoveSpeed * mLogic.mMoveScale * Time.deltaTime * 5);
    }
	
}


public class EnemyLogic_17 : EnemyLogic_6{
    public override void InitStatus()
    {
        SetStatus("Idle", "EnemyStatus_6_Idle");
        SetStatus("StartMoving", "EnemyStatus_6_StartMoving");
		SetStatus("WaitingAttack", "EnemyStatus_17_WaitingAttack");
		SetStatus("Dying", "ESDying");
		SetStatus("MoveBack", "EnemyStatus_6_MoveBack");
        SetStatus("Attacking", "EnemyStatus_1_Attacking");
		SetStatus("Stand", "EStanding");
		SetStatus("Dizzing", "EnemyStatus_17_Dizzing");
		SetStatus("FHited", "EnemyStatus_1_FHited");
    }
	
	
	/// <summary>
	/// Counts down from mMoveTime every frame. When it reaches 0 or below during WaitingAttack, the
	/// dizzy attack fires.
	/// </summary>
	public float mTickDizzy;
	public override void Start ()
	{
		base.Start ();
		ResetDizzy();
	}

	public override void Update ()
	{
		base.Update ();
		// Stops counting once it reaches 0 or below, so the value stays there until ResetDizzy.
		if(mTickDizzy > 0){
			mTickDizzy -= Time.deltaTime;
		}
	}


	public void ResetDizzy(){
		mTickDizzy = mEnemyData.mMoveTime;
	}
}

public class EnemyStatus_17_WaitingAttack : EnemyStatus_1_WaitingAttack{
	
	
	/// <summary>
	/// Typed view of mLogic. It only works when this state belongs to an EnemyLogic_17.
	/// </summary>
	EnemyLogic_17 mMyLogic{
		get{return (EnemyLogic_17)mLogic;}
	}
	
	public override void Update ()
	{
		// The counter resets before the state change, so the next dizzy attack is another full
		// mMoveTime away.
		if(this.mMyLogic.mTickDizzy<=0){
			mMyLogic.ResetDizzy();
			mEnemyLogic.mAnimationCtr.Play("Attack_1");
			mLogic.ChangeStatus("Dizzing");
		}else {
			base.Update ();
		}
	}
	
	public override void Attacked ()
	{
		if(mLogic.mMoveScale == 0){
			return;
		}
		// 机率退后
		if(Random.value < 0.4F){
			mLogic.ChangeStatus("MoveBack");
		}
	}
}

public class EnemyStatus_17_Dizzing : ESAttacking{
	public override void EventAnimationEnd ()
	{
		// Goes back to WaitingAttack, then calls Dizzy(4) on the player once the Attack_1 clip
		// ends.
		mLogic.ChangeStatus("WaitingAttack");
		GameMainManager.Instance.Player.GetComponent<PlayerLogic>().Dizzy(4);
	}
}

public class EnemyLogic_2 : EnemyLogic_1_new {
	
	private bool mHasChange;

	/// <summary>
	/// Transforms once when mChangeCondition is 1 and HP falls to 30% or less while still above 0.
	/// With max 100, HP 30 gives 0.3 and triggers it, while HP 31 does not. The float cast keeps
	/// integer division from rounding to 0. mHasChange blocks a second change.
	/// </summary>
	public override void AfterAttack(){
		if (mStateName != "Following" &&
			mStateName != "Stand" &&
			(float)mHP/GetEnemyDataHP() <= 0.3f &&
			mHP > 0 &&
			mEnemyData.mChangeCondition == 1 &&
			mHasChange == false) {
			SoundPlayManager.PlayDie(mEnemyID);
			AchieveKill (mEnemyID);
			ChangeStatus ("Changing");
			mEnemyLogic.PlayDie ();
			mHasChange = true;
		} else {
			base.AfterAttack();
		}
	}

	public override void InitStatus ()
	{
		base.InitStatus ();
		SetStatus("Changing", "EnemyStatus_2_Changing");
	}

	//被玩家击杀
	public override void EventKillDie ()
	{
		// A nonzero mChangeArg also sets the animation controller's current ID before the enemy
		// enters Dying.
		if (mEnemyData.mChangeArg != 0)
			mEnemyLogic.mAnimationCtr.mCurrentID = (int)mEnemyData.mChangeArg;
		ChangeStatus ("Dying");
	}
}

public class EnemyStatus_2_Changing : ESAnimationEnd{
	//动画播完
	public override void EventAnimationEnd ()
	{
		// Once the Die clip ends, the enemy becomes the mChangeArg enemy and keeps its current HP.
		mEnemyLogic.ChangeLogic((int)mLogic.mEnemyData.mChangeArg, true);
	}
}


//怪物变化
public class EnemyLogic_25 : EnemyLogic_6{
    /// <summary>
    /// Death turns this enemy into another one: the Dying state is replaced with one that swaps the
    /// logic.
    /// </summary>
    public override void InitStatus()
    {
		base.InitStatus();
		SetStatus("Dying", "EnemyStatus_25_Dying");
    }
	
	public override void CheckDie ()
	{
		// At HP 0 or below, the enemy is marked dead and EventKillDie fires, which enters the
		// replacement Dying state.
		if(mHP <= 0){
			mIsDie = true;
			EventKillDie();
		}
	}
}

public class EnemyStatus_25_Dying : ESDying
{
	public override void Start()
    {
		Debug.Log("Dy:Start");
        mEnemyLogic.PlayDie();
    }


    /// <summary>
    /// Checked every frame. Once the Die clip stops, the enemy changes into the mChangeArg enemy
    /// without carrying its HP over.
    /// </summary>
    public override void Update()
    {
        //动画播放结束
        if (mEnemyLogic.mAnimationCtr.IsPlaying() == false)
        {
            EventAnimationEnd();
        }
    }
	
    //动画播放结束
    public override void EventAnimationEnd()
    {
		mEnemyLogic.ChangeLogic((int)mLogic.mEnemyData.mChangeArg, false);
    }
}


/// <summary>
/// Adds nothing to EnemyLogic_1.
/// </summary>
public class EnemyLogic_301 : EnemyLogic_1 {
}



public class EnemyLogic_31 : EnemyLogic_6{
	private int mSpecialCount;
    public override void InitStatus()
    {
		base.InitStatus();
    }
	/// <summary>
	/// The counter goes 1, 2 and 3 for normal throws. The 4th exceeds 3, resets to 0 and throws the
	/// special, so the cycle is three normal throws and then one special.
	/// </summary>
	public override void ThrowAttack ()
	{
		mSpecialCount++;
		if(mSpecialCount>3){
			mSpecialCount = 0;
			SpecialThrow();
			Debug.Log("Special");
		}else {
			base.ThrowAttack ();
			Debug.Log("Normal");
		}
	}
	
	/// <summary>
	/// Uses mAttack as damage, mArg1 as effect type and this enemy's object as attacker, and
	/// reports the attack to AchievementManager.
	/// </summary>
	public CAttack GetSpecialAttack(){
        CAttack atk = new CAttack();
        atk.mAttack = (int)mEnemyData.mAttack;
        atk.mEffectType = (int)mEnemyData.mArg1;
        atk.mAttacker = mEnemyLogic.gameObject;
        AchievementManager.Instance.EnemyAttackedMe(mEnemyID);
		return atk;
	}
	
	public void SpecialThrow(){
		GameMainManager.Instance.CreateThrowObject(GetSpecialAttack(), mAttackObject);
	}
	
}


public class EnemyLogic_33 : EnemyLogic_6{
	private int mSpecialCount;
    public override void InitStatus()
    {
		base.InitStatus();
    }
	/// <summary>
	/// Every 6th throw resets the counter and has an even chance of the special, which here only
	/// writes a log line.
	/// </summary>
	public override void ThrowAttack ()
	{
		mSpecialCount++;
		if(mSpecialCount>5){
			mSpecialCount = 0;
			if(Random.value < 0.5F){
				SpecialThrow();
			}else {
				base.ThrowAttack ();
			}
		}else {
			base.ThrowAttack ();
		}
	}
	
	public void SpecialThrow(){
		Debug.Log("Dark Screen");
	}
	
}



/// <summary>
/// Self-destructing attacker. Its Attacking state ends in AutoDie.
/// </summary>
public class EnemyLogic_4 : EnemyLogic_1_new {
	public override void InitStatus ()
	{
		base.InitStatus ();
		SetStatus("Attacking", "EnemyLogic_4_Attacking");
		SetStatus("AutoDie", "EnemyLogic_4_AutoDie");
	}
}
public class EnemyLogic_4_Attacking : ESAttacking{
	
	public override void Start ()
	{
		base.Start ();
	}
		
	public override void SendMessage (string msg)
	{
		if (msg == "Attack"){
			OnAttack();
		}
	}
	
	/// <summary>
	/// RemoveSelf runs first with its default argument, so the death event fires before
	/// OnEventAutoDie. The target is hit only when present and in reach, and AutoDie follows in
	/// every case.
	/// </summary>
	public void OnAttack(){
		mEnemyLogic.RemoveSelf();
		mLogic.OnEventAutoDie();//事件
		if (mLogic.mAttackObject != null){
			if (mLogic.IsReachTarget()){
				mLogic.OnAttackTarget();//攻击
			}
		}
		//死亡
		mLogic.ChangeStatus("AutoDie");
	}
}
public class EnemyLogic_4_AutoDie : ESDying{
	
	/// <summary>
	/// Replaces ESDying's Start without calling it. HP is set to 0 before UpdateUI, so ShowHP runs
	/// on zero HP.
	/// </summary>
	public override void Start ()
	{
		mLogic.mHP = 0;
		mEnemyLogic.UpdateUI();
	}
}
