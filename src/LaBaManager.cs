/*
 * Runs the slot-machine intro. Init reads the LaBaAward table into a weapon group and an item
 * group for one area. Two reels get the weapon IDs and the third gets the item IDs. Start picks
 * all three results and grants the rewards at once. A click while the panel rests at y 0 spins
 * every reel to the chosen results. Each reel calls OnScrollEnd; after the third, StartMoveOut
 * flies the icons to their slots, moves the panel off, starts the game and destroys the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaBaManager : MonoBehaviour
{
	private int mArea;

	private LaBaGroup[] mLaBaGroup;

	public GameObject mMask;

	public LaBaScrollPanel[] mScrollPanel;

	private int[] mRnd_Target;

	private bool mIsScroll;

	private int mScrollingPanelCount;

	public SpriteAnimationControl mAnimationControl;

	private List<GameObject> mFlyIcons = new List<GameObject>();

	public LaBaManager()
	{
	}

	private void AddItemToGroup(OOFormArray array)
	{
		// The probability column is "<area>_5", e.g. area 2 reads "2_5". Rows with 0 there are
		// left out; weapons go to group 0 and everything else to group 1.
		string column = string.Concat(this.mArea, "_5");
		int groupIndex = 0;
		if (array.GetFloat(new object[] { column }) != 0f)
		{
			if (GameMainManager.GetIDType(array.GetInt(new object[] { "mItemID" })) == GameMainManager.SALE_TYPE_WEAPON)
			{
				groupIndex = 0;
			}
			else
			{
				groupIndex = 1;
			}
			this.mLaBaGroup[groupIndex].AddItem(array.GetInt(new object[] { "mItemID" }), array.GetInt(new object[] { "mLevel" }), array.GetFloat(new object[] { column }));
		}
	}

	public void Init(int area)
	{
		this.mLaBaGroup = new LaBaGroup[] { new LaBaGroup(), new LaBaGroup() };
		this.mArea = area;
		OOFormArray array = OOFormArray.ReadFromResources("Tables/LaBaAward");
		// Reading starts at row 1 and skips rows whose first cell begins with "//".
		for (int i = 1; i < array.mRowCount; i++)
		{
			array.SetCurrentRow(i);
			if (array.GetString(new object[] { 0 }).StartsWith("//"))
			{
				continue;
			}
			this.AddItemToGroup(array);
		}
		this.mScrollPanel[0].Init(this.mLaBaGroup[0].mIDList, this);
		// Reels 0 and 1 share the same weapon ID list instance.
		this.mScrollPanel[1].Init(this.mLaBaGroup[0].mIDList, this);
		this.mScrollPanel[2].Init(this.mLaBaGroup[1].mIDList, this);
	}

	private void Start()
	{
		this.PlayTips();
		this.RandomTarget();
		this.AddWeapon();
		this.AddItem();
	}

	private void RandomTarget()
	{
		this.mRnd_Target = new int[3];
		this.mRnd_Target[0] = DefensePirateTool.RandomSelect(this.mLaBaGroup[0].mProbability.ToArray());
		do
		{
			// Rerolls until the second weapon differs from the first. This needs at least two
			// weapon entries that RandomSelect can return, or the loop never ends.
			this.mRnd_Target[1] = DefensePirateTool.RandomSelect(this.mLaBaGroup[0].mProbability.ToArray());
		}
		while (this.mRnd_Target[1] == this.mRnd_Target[0]);
		this.mRnd_Target[2] = DefensePirateTool.RandomSelect(this.mLaBaGroup[1].mProbability.ToArray());
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0) && base.transform.localPosition.y == 0f && this.mScrollingPanelCount == 0 && !this.mIsScroll)
		{
			// The counter starts at 3 so OnScrollEnd reaches zero only after every reel stops.
			// mIsScroll stays true, which blocks a second spin.
			this.mScrollingPanelCount = 3;
			for (int i = 0; i < this.mScrollPanel.Length; i++)
			{
				// The loop assumes exactly three panels, to match the three entries of
				// mRnd_Target.
				this.mScrollPanel[i].StartScroll(this.mRnd_Target[i]);
			}
			this.PlayMove();
			this.mIsScroll = true;
		}
	}

	private void AddWeapon()
	{
		// Targets 0 and 1 fill weapon slots 1 and 2, and the item fills item slot 2. These slot
		// numbers match the ones CreateFlyIcons passes.
		for (int i = 0; i <= 1; i++)
		{
			int weaponID = this.mLaBaGroup[0].mIDList[this.mRnd_Target[i]];
			int weaponLevel = this.mLaBaGroup[0].mLevelList[this.mRnd_Target[i]];
			GameMainManager.Instance.mPlayerLogic.AddWeapon(weaponID, weaponLevel);
			GameMainManager.Instance.mPlayerLogic.AddWeaponAnimation(weaponID);
			GameUIWeaponManager.Instance.AddWeapon(1 + i, weaponID, weaponLevel, false);
		}
		GameUIWeaponManager.Instance.DetermineAllItems();
	}

	private void AddItem()
	{
		int itemID = this.mLaBaGroup[1].mIDList[this.mRnd_Target[2]];
		int itemLevel = this.mLaBaGroup[1].mLevelList[this.mRnd_Target[2]];
		GameUIItemManager.Instance.AddItem(2, itemID, itemLevel, false);
		GameUIItemManager.Instance.DetermineAllItems();
	}

	public void OnScrollEnd()
	{
		this.mScrollingPanelCount--;
		if (this.mScrollingPanelCount == 0)
		{
			this.OnAllScroolEnd();
		}
	}

	public void OnAllScroolEnd()
	{
		base.StartCoroutine(this.StartMoveOut());
	}

	private IEnumerator StartMoveOut()
	{
		yield return new WaitForSeconds(0.3f);
		this.CreateFlyIcons(0, this.mLaBaGroup[0].mIDList[this.mRnd_Target[0]], 1);
		yield return new WaitForSeconds(0.1f);
		this.CreateFlyIcons(1, this.mLaBaGroup[0].mIDList[this.mRnd_Target[1]], 2);
		yield return new WaitForSeconds(0.1f);
		this.CreateFlyIcons(2, this.mLaBaGroup[1].mIDList[this.mRnd_Target[2]], 2);
		yield return new WaitForSeconds(0.1f);
		this.FadeMask();
		yield return new WaitForSeconds(0.2f);
		// After the last reel stops, the steps take 0.3+0.1+0.1+0.1+0.2+0.2+1 = 2 s until
		// StartGame. The panel first rises 100 and then drops to y -960.
		TweenPosition.Begin(this.gameObject, 0.2f, this.transform.localPosition + new Vector3(0f, 100f, 0f));
		yield return new WaitForSeconds(0.2f);
		TweenPosition.Begin(this.gameObject, 1f, new Vector3(0f, -960f, this.transform.localPosition.z));
		// Icons start flying as the panel leaves, and their 0.8 s tweens finish before the panel's
		// 1 s wait ends.
		this.MoveAllFlyIcons();
		yield return new WaitForSeconds(1f);
		GameMainManager.Instance.StartGame();
		UnityEngine.Object.Destroy(this.gameObject);
	}

	private void MoveAllFlyIcons()
	{
		foreach (GameObject flyIcon in this.mFlyIcons)
		{
			flyIcon.GetComponent<LaBaFlyIcon>().MoveToTarget();
		}
	}

	private void CreateFlyIcons(int idx, int itemID, int slotID)
	{
		// Icons are placed 130 apart from 160 left of the panel, so idx 0, 1 and 2 give x offsets
		// of -160, -30 and 100.
		Vector3 localPosition = new Vector3(this.transform.localPosition.x + (float)(idx * 130) - 160f, this.transform.localPosition.y - 40f, -1020f);
		GameObject flyIcon = ResourcesLoader.CreateObject("LaBa_FlyIcon");
		// The icons are parented to the panel's parent, so they outlive the panel's Destroy.
		flyIcon.transform.parent = this.transform.parent;
		flyIcon.transform.localPosition = localPosition;
		flyIcon.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		flyIcon.GetComponent<LaBaFlyIcon>().Init(itemID, slotID);
		TweenScale.Begin(flyIcon, 0.1f, global::UnityEngine.Vector3.one);
		this.mFlyIcons.Add(flyIcon);
		GameMainManager.Instance.CreateEffectAnimation(GameMainManager.Instance.Game_Layer.transform.InverseTransformPoint(flyIcon.transform.position) + new Vector3(0f, 0f, -5f), "FX_GoldEnd", 1);
	}

	public void PlayTips()
	{
		this.mAnimationControl.Play("lb_tishi_Clip");
		this.mAnimationControl.PlayQueue("lb_xunhuan_Clip");
	}

	public void PlayMove()
	{
		this.mAnimationControl.Play("lb_open_Clip");
		this.mAnimationControl.PlayQueue("lb_idle_Clip");
	}

	private void FadeMask()
	{
		TweenAlpha.Begin(this.mMask, 0.1f, 0f);
	}
}
