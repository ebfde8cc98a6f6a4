/*
 * Per-item behaviour that sits behind an ItemLogic component. Init loads the item's table data and
 * lifetime. OnStart registers the item with GameMainManager and then calls Start, and OnUpdate
 * forwards each frame to Update. Subclasses launch the item with InitStartMotion, deal damage
 * through OnEffectAttack using a CAttack and CSelector built on first use, and expire it with
 * UpdateLifeTime. DieSelf both unregisters and destroys the object, while RemoveSelf alone leaves
 * it alive, e.g. while an explosion animation plays.
 */
using System;
using UnityEngine;

public class ItemLogicBase
{
	public ItemLogic mItemLogic;

	public CItem mItemData;

	public int mItemID;

	public int mItemLevel;

	public CAttack mAttackInfo;

	public CSelector mSelector;

	public EItemStatus mStatus;

	private float mLifeTime;

	public float mHSpeed = 1000f;

	public float mGravity = 1960f;

	public ItemLogicBase()
	{
	}

	/// <summary>
	/// Built once from item data and cached, so later changes to mItemData don't reach an existing
	/// CAttack.
	/// </summary>
	public virtual CAttack GetAttack()
	{
		if (this.mAttackInfo == null)
		{
			this.mAttackInfo = new CAttack();
			this.mAttackInfo.mAttacker = this.mItemLogic.gameObject;
			this.mAttackInfo.mAttackerType = EAttackerType.Item;
			this.mAttackInfo.mAttackAlgorithm = EAttackAlgorithm.Fixed;
			this.mAttackInfo.mAttack = this.mItemData.mAttack;
			this.mAttackInfo.mCanBoom = this.mItemData.CanBoom;
			this.mAttackInfo.mEffectType = this.mItemData.mSpeicalEffect;
			this.mAttackInfo.mEffectTime = this.mItemData.mEffectTime;
			this.mAttackInfo.mEffectRate = this.mItemData.mEffectRate;
			this.mAttackInfo.mEffectArg1 = this.mItemData.mEffectArg;
		}
		return this.mAttackInfo;
	}

	/// <summary>
	/// The selector settings are cached, but the target point is refreshed on every call to the
	/// item's current local position.
	/// </summary>
	public virtual CSelector GetSelector()
	{
		if (this.mSelector == null)
		{
			this.mSelector = new CSelector();
			this.mSelector.mIsSort = true;
			this.mSelector.mDistanceType = GameMainManager.Distance_Middle;
			this.mSelector.mSelectRange = this.mItemData.mTargetArg;
			// The enemy position mask is looked up by "Item_" + ID, e.g. "Item_207".
			this.mSelector.mEnemyPositionMask = TableManager.GetMask(string.Concat("Item_", this.mItemData.mID));
		}
		this.mSelector.mTargetPoint = this.mItemLogic.transform.localPosition;
		return this.mSelector;
	}

	public void Init(ItemLogic itemLogic, int itemID, int itemLevel)
	{
		this.mItemLogic = itemLogic;
		this.mItemID = itemID;
		this.mItemLevel = itemLevel;
		this.mItemData = TableManager.GetItemData(this.mItemID, this.mItemLevel);
		// UpdateLifeTime counts down this copy, not the table value.
		this.mLifeTime = this.mItemData.mLifeTime;
	}

	public void OnStart()
	{
		this.AddSelf();
		this.Start();
	}

	public void OnUpdate()
	{
		this.Update();
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void UpdateLifeTime()
	{
		this.mLifeTime -= UnityEngine.Time.deltaTime;
		if (this.mLifeTime <= 0f)
		{
			this.EndLifeTime();
		}
	}

	public void EndLifeTime()
	{
		this.OnEndLifeTime();
		this.DieSelf();
	}

	public virtual void OnEndLifeTime()
	{
	}

	public virtual void Attacked(CAttack attackInfo)
	{
	}

	public void AddSelf()
	{
		GameMainManager.Instance.AddItem(this);
	}

	public void RemoveSelf()
	{
		GameMainManager.Instance.RemoveItem(this);
	}

	public void DestroySelf()
	{
		UnityEngine.Object.Destroy(this.mItemLogic.gameObject);
	}

	public virtual void DieSelf()
	{
		this.RemoveSelf();
		this.DestroySelf();
	}

	public virtual void UpdateMotion()
	{
	}

	public virtual void InitStartMotion()
	{
		if (this.mItemData.ReleaseType == EItemReleaseType.Throw)
		{
			// Throw starts 40 units right of and 40 above the player.
			this.mItemLogic.transform.localPosition = GameMainManager.Instance.Player.transform.localPosition + new UnityEngine.Vector3(40f, 40f, 0f);
			float distanceX = this.mItemLogic.mTouchPoint.x - this.mItemLogic.transform.localPosition.x;
			float distanceY = this.mItemLogic.mTouchPoint.y - this.mItemLogic.transform.localPosition.y;
			float flyTime = distanceX / this.mHSpeed;
			// This solves dy = v*t - 0.5*g*t^2 for v, with t = dx / mHSpeed. Example: dx 500 and
			// dy 0 give t 0.5 and v = (0.5*1960*0.25)/0.5 = 490.
			float vSpeed = (distanceY + 0.5f * this.mGravity * flyTime * flyTime) / flyTime;
			this.mItemLogic.SetMotion(this.mHSpeed, vSpeed, -this.mGravity);
			this.mStatus = EItemStatus.Flying;
		}
		else if (this.mItemData.ReleaseType != EItemReleaseType.Fall)
		{
			if (this.mItemData.ReleaseType == EItemReleaseType.ThrowDown)
			{
				this.mItemLogic.transform.localPosition = GameMainManager.Instance.Player.transform.localPosition + new UnityEngine.Vector3(40f, 40f, 0f);
				float distanceX = this.mItemLogic.mTouchPoint.x - this.mItemLogic.transform.localPosition.x;
				float distanceY = this.mItemLogic.mTouchPoint.y - this.mItemLogic.transform.localPosition.y;
				float flyTime = distanceX / this.mHSpeed;
				float vSpeed = (distanceY + 0.5f * this.mGravity * flyTime * flyTime) / flyTime;
				// If hitting a high touch point needs more than 1000 upward speed, the target is
				// moved down to the land's middle line. Example: t 0.5 and dy 300 give
				// (300+245)/0.5 = 1090, so it is recomputed.
				if (vSpeed > 1000f)
				{
					distanceY = LevelDataCenter.Instance.mLandMidY - this.mItemLogic.transform.localPosition.y;
					this.mItemLogic.mTouchPoint.y = LevelDataCenter.Instance.mLandMidY;
					vSpeed = (distanceY + 0.5f * this.mGravity * flyTime * flyTime) / flyTime;
				}
				this.mItemLogic.SetMotion(this.mHSpeed, vSpeed, -this.mGravity);
				this.mStatus = EItemStatus.Flying;
			}
		}
		else
		{
			// Fall drops from the top edge (AutoScale.mAutoHeight) straight above the touch x,
			// with an initial speed of -500 and gravity 1960. Release types other than Throw,
			// ThrowDown and Fall get no motion here.
			this.mItemLogic.transform.localPosition = new UnityEngine.Vector3(this.mItemLogic.mTouchPoint.x, (float)AutoScale.mAutoHeight, this.mItemLogic.transform.localPosition.z);
			this.mItemLogic.SetMotion(0f, -500f, -1960f);
			this.mStatus = EItemStatus.Falling;
		}
	}

	public void OnEffectAttack()
	{
		// The status is set before the subclass effect runs, so the effect already sees Effecting.
		this.mStatus = EItemStatus.Effecting;
		this.EffectAttack();
	}

	public virtual void EffectAttack()
	{
		this.NormalAttack();
	}

	public void OnEated()
	{
		this.DieSelf();
	}

	public virtual void NormalAttack()
	{
		GameMainManager.Instance.EffectAttack(this.GetSelector(), this.GetAttack());
	}

	public void ResetZ()
	{
		// Z is derived from y, e.g. y 250 gives z 2.5, the same rule ItemLogic_210 uses for its
		// start position.
		TransformHelper.SetPositionZ(this.mItemLogic.transform, this.mItemLogic.transform.localPosition.y / 100f);
	}
}
