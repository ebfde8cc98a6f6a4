/*
 * One reel of the slot machine. Move_Items scroll down as a ring: an item that drops below -160 is
 * moved 120 above its predecessor and shows the next ID in mItemList. StartScroll starts a
 * sequence of states. AddSpeed ramps up to 800, and Stay holds for mStayTick seconds. FindSlow
 * waits for the ID just before the target and drops to 300. FindTarget slows by 50 per second
 * until the target shows. ClampTarget stops that item exactly at y 0 and notifies the manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LaBaScrollPanel : MonoBehaviour
{
	public LaBaManager mManager;

	public List<GameObject> Move_Items;

	public List<int> mItemList = new List<int>();

	public float mMoveSpeed;

	private int mTargetID;

	/// <summary>
	/// The index in mItemList of the newest ID shown; it wraps to 0 at the end of the list.
	/// </summary>
	private int mTailID;

	private GameObject mClampObject;

	/// <summary>
	/// The enum default is Idle, so nothing moves until StartScroll.
	/// </summary>
	private LaBaScrollPanel.ELabaStatus mStatus;

	private int mFindSlow;

	private float mStayTickCount = 2f;

	public float mStayTick = 2f;

	public LaBaScrollPanel()
	{
	}

	private string GetIconName(int id)
	{
		if (GameMainManager.GetIDType(id) == GameMainManager.SALE_TYPE_WEAPON)
		{
			return string.Concat("icon_weapon_", id);
		}
		if (GameMainManager.GetIDType(id) == GameMainManager.SALE_TYPE_ITEM)
		{
			return string.Concat("icon_item_", id);
		}
		return string.Empty;
	}

	public void Init(List<int> itemList, LaBaManager manager)
	{
		this.mManager = manager;
		this.mItemList = itemList;
		// The list must not be empty, since indexing follows a random start of 0 to Count-1.
		this.mTailID = UnityEngine.Random.Range(0, this.mItemList.Count);
		for (int i = 0; i < this.Move_Items.Count; i++)
		{
			this.Move_Items[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName = this.GetIconName(this.mItemList[this.mTailID]);
			this.mTailID++;
			if (this.mTailID >= this.mItemList.Count)
			{
				this.mTailID = 0;
			}
		}
	}

	public void StartScroll(int id)
	{
		this.mTargetID = id;
		this.mStatus = LaBaScrollPanel.ELabaStatus.AddSpeed;
		this.mStayTickCount = this.mStayTick;
		this.mMoveSpeed = 0f;
	}

	private void Start()
	{
	}

	private void Update()
	{
		this.MoveDown();
	}

	public void MoveDown()
	{
		if (this.mStatus == LaBaScrollPanel.ELabaStatus.AddSpeed && this.mMoveSpeed < 800f)
		{
			// At 300 per second from 0, the speed reaches 800 after about 2.67 s.
			this.mMoveSpeed += Time.deltaTime * 300f;
			if (this.mMoveSpeed >= 800f)
			{
				this.mMoveSpeed = 800f;
				this.mStatus = LaBaScrollPanel.ELabaStatus.Stay;
			}
		}
		if (this.mStatus == LaBaScrollPanel.ELabaStatus.Stay)
		{
			this.mStayTickCount -= Time.deltaTime;
			if (this.mStayTickCount <= 0f)
			{
				// The ID before the target wraps, e.g. target 0 in a list of 5 gives 4.
				this.mFindSlow = this.mTargetID - 1;
				if (this.mFindSlow < 0)
				{
					this.mFindSlow += this.mItemList.Count;
				}
				this.mStatus = LaBaScrollPanel.ELabaStatus.FindSlow;
			}
		}
		float moveY = -this.mMoveSpeed * Time.deltaTime;
		if (this.mStatus == LaBaScrollPanel.ELabaStatus.ClampTarget && this.mClampObject != null && this.mClampObject.transform.localPosition.y + moveY < 0f)
		{
			// If this step would carry the target item below 0, the step is cut so it lands
			// exactly at 0. The reel then idles, and OnScrollEnd is called once.
			moveY = -this.mClampObject.transform.localPosition.y;
			this.mMoveSpeed = 0f;
			this.mClampObject = null;
			this.mStatus = LaBaScrollPanel.ELabaStatus.Idle;
			this.mManager.OnScrollEnd();
		}
		if (this.mStatus == LaBaScrollPanel.ELabaStatus.FindTarget)
		{
			this.mMoveSpeed -= Time.deltaTime * 50f;
		}
		if (this.mStatus != LaBaScrollPanel.ELabaStatus.Idle)
		{
			for (int i = 0; i < this.Move_Items.Count; i++)
			{
				TransformHelper.AddPositionY(this.Move_Items[i].transform, moveY);
				if (this.Move_Items[i].transform.localPosition.y < -160f)
				{
					int prevIndex = i - 1;
					if (prevIndex < 0)
					{
						prevIndex = this.Move_Items.Count - 1;
					}
					// This relies on Move_Items being ordered so that the item before i (wrapping)
					// is the highest one at that moment.
					TransformHelper.SetPositionY(this.Move_Items[i].transform, this.Move_Items[prevIndex].transform.localPosition.y + 120f);
					this.mTailID++;
					if (this.mTailID >= this.mItemList.Count)
					{
						this.mTailID = 0;
					}
					this.Move_Items[i].transform.FindChild("Icon").GetComponent<UISprite>().spriteName = this.GetIconName(this.mItemList[this.mTailID]);
					// The slow-down and target checks run only when a recycled item takes a new
					// ID, so the target enters from the top and is clamped as it reaches 0.
					if (this.mStatus == LaBaScrollPanel.ELabaStatus.FindSlow && this.mTailID == this.mFindSlow)
					{
						this.mMoveSpeed = 300f;
						this.mStatus = LaBaScrollPanel.ELabaStatus.FindTarget;
					}
					else if (this.mStatus == LaBaScrollPanel.ELabaStatus.FindTarget && this.mTailID == this.mTargetID)
					{
						this.mStatus = LaBaScrollPanel.ELabaStatus.ClampTarget;
						this.mClampObject = this.Move_Items[i];
					}
				}
			}
		}
	}

	private enum ELabaStatus
	{
		Idle,
		AddSpeed,
		Stay,
		FindSlow,
		FindTarget,
		ClampTarget
	}
}
