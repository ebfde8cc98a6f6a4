/*
 * Drives the lottery panel's view: twelve reward slots laid out in a ring, the lottery and refresh
 * buttons with their prices, tags and colours, the current-slot marker, and the effects played
 * when a draw ends. InitComponents must run first, because it caches every widget the other
 * methods touch. Slots are built lazily on the first RefreshItemInfos call, so slot methods called
 * earlier either return early or log errors. A caller steps the marker with FocusOnOff or
 * SetCurrentMarkTo, then PlayAnimation(Lottery_End) places the result effect at the marker, and
 * ResetLotteryFX clears it. Several methods return durations so the caller can wait for animations
 * to finish.
 */
using UnityEngine;
using System.Collections.Generic;

public class LotteryRefresher : MonoBehaviour 
{
	#region Inner Class
	/// <summary> 记录单项奖励物品的信息
	/// </summary>
	private class ItemInfo
	{
		public Transform 	Item_Tran;
		public UISprite 	Icon;
		public UILabel 		Amount;
		public UILabel 		Name;
	}

	public enum AnimType
	{
		Lottery_Click = 0,
		Refresh_Click = 1,
		Lottery_End = 2
	}
	#endregion

	#region GUI Prefab
	private Transform items_tran;
	private Transform current_item_mark;
	private GameObject lottery_idle_tweener;
	
	private Transform lottery_btn_tran;
	private UIWidget lottery_infos;
	private UISprite lottery_btn_sprite;
	private UILabel lottery_tag;
	private UILabel lottery_price;
	private UISprite lottery_price_icon;
	
	private UIWidget refresh_infos;
	private UISprite refresh_btn_sprite;
	private UILabel refresh_tip;
	private UILabel refresh_price;
	private UISprite refresh_price_icon;
	
	private GameObject close_btn;

	private Animator refreshAnim;
	private Animator lotteryAnim;
	#endregion

	private GameObject fx_tip;

	/// <summary>
	/// Guards CreateItemList so the slot objects are instantiated only once, however many times the
	/// list is refreshed.
	/// </summary>
	private	bool hasCreatedItems = false;
	
	//所有奖励物品个数
	public int ItemCount
	{
		get{ return AllItems.Count; }
	}
	
	/// <summary>
	/// One entry per slot, in the ring order of LoadItemsPos; the list index is the pos used by
	/// every slot method.
	/// </summary>
	private List<ItemInfo> AllItems = new List<ItemInfo>();
	
	//物品栏布局
	private float ItemWidth = 165f;
	/// <summary>
	/// Grid cell size in the parent's local units; grid coordinates are multiplied by these, so
	/// cell (2,-1) lands at (330,-160).
	/// </summary>
	private float ItemHeight = 160f;
	/// <summary>
	/// Target height passed to GuiTool.FixSpriteSize whenever a slot icon changes.
	/// </summary>
	private const int IconHeight = 110;

#region Init Fields

	/// <summary>
	/// Inits the components.
	/// </summary>
	public void InitComponents()
	{
		// Widgets must be cached before SetConstentInfos writes the refresh label, hence this
		// order.
		FindComponents();
		SetConstentInfos();
	}

	/// <summary>
	/// 查找组件 
	/// </summary>
	private void FindComponents()
	{
		// Every lookup uses a fixed child path, so renaming a node in the panel hierarchy breaks
		// the chained GetComponent calls that follow.
		Transform content_panel = transform.FindChild("AnimateTarget/Content_Panel");
		
		//奖励物品
		items_tran = content_panel.FindChild("Items");
		current_item_mark =	items_tran.FindChild("Current_Item");
		lottery_idle_tweener = current_item_mark.FindChild("Lottery_Idle_Tweener").gameObject;
		// The marker starts hidden until a slot is focused.
		ShowCurrentMark(false);
		//抽奖按钮
		lottery_btn_tran = content_panel.FindChild("Lottery_Button");
		lottery_infos = lottery_btn_tran.FindChild("lottery_infos").GetComponent<UIWidget>();
		lottery_btn_sprite = lottery_infos.transform.FindChild("btn_bg").GetComponent<UISprite>();
		lottery_tag = lottery_infos.transform.FindChild("lottery_tag").GetComponent<UILabel>();
		lottery_price = lottery_infos.transform.FindChild("price").GetComponent<UILabel>();
		lottery_price_icon = lottery_infos.transform.FindChild("price_icon").GetComponent<UISprite>();

		lotteryAnim = lottery_btn_tran.GetComponent<Animator>();

		//刷新按钮
		Transform refresh_btn_tran = content_panel.FindChild("Refresher_Button");
		refresh_infos = refresh_btn_tran.FindChild("refresh_Infos").GetComponent<UIWidget>();
		refresh_btn_sprite = refresh_infos.transform.FindChild("btn_bg").GetComponent<UISprite>();
		refresh_tip = refresh_infos.transform.FindChild("refresh_tip").GetComponent<UILabel>();
		refresh_price = refresh_infos.transform.FindChild("price").GetComponent<UILabel>();
		refresh_price_icon = refresh_infos.transform.FindChild("price_icon").GetComponent<UISprite>();

		refreshAnim = refresh_infos.transform.GetComponent<Animator>();
		
		close_btn = content_panel.FindChild("Close_Button").gameObject;
	}

	/// <summary>
	/// Sets the constent infos.
	/// </summary>
	private void SetConstentInfos()
	{
		refresh_tip.text = StringTable.GetTag(StringTag.Refresh);
	}
	
	#endregion

	public void SetLotteryTag(bool hasFreeTimes)
	{
		if (hasFreeTimes)
		{
			lottery_tag.text = StringTable.GetTag(StringTag.FreeLottery);
		}
		else
		{
			lottery_tag.text = StringTable.GetTag(StringTag.Lottery);
		}
	}

	public void SetFreeTimeState(bool hasFreeTimes)
	{
		//为免费抽奖标签添加粒子特效
		if (hasFreeTimes)
		{
			// The tip effect is created once from Resources and parented to the lottery button at
			// a fixed local offset; later calls only reactivate it.
			if(fx_tip == null)
			{
				Vector3 targetPos = new Vector3(110, 40, -1);
				GameObject tip_prefab = Resources.Load<GameObject>("FX/FX_Tip_Info");
				fx_tip = Instantiate(tip_prefab) as GameObject;
				fx_tip.transform.parent = lottery_btn_tran;
				fx_tip.transform.localPosition = targetPos;
				fx_tip.transform.localScale = Vector3.one;
			}
			else
			{
				fx_tip.SetActive(true);
			}

		}
		else
		{
			if(fx_tip != null)
			{
				// A destroyed Unity object compares equal to null, so the next free state
				// instantiates a fresh copy instead of reactivating this one.
				Destroy(fx_tip);
			}
		}
		
		// GameObject.Find only returns an active object with this exact name, so the lookup goes
		// by scene name rather than through lottery_btn_tran.
		GameObject btn_type_obj = GameObject.Find("Lottery_Button");
		if (btn_type_obj != null)
		{
			LotteryButton lotteryBtn = btn_type_obj.GetComponent<LotteryButton>();
			lotteryBtn.CheckToChangeInfos();
		}
		else
		{
			Debug.LogError("Can not find the Lottery_Button, check the button name!");
		}
	}

	/// <summary>
	/// 设置刷新价格
	/// </summary>
	public void SetRefreshPrice(int price,int price_type)
	{
		// The refresh price reads like "x20" for a price of 20, while the lottery price below has
		// no prefix.
		refresh_price.text = "x" + price;
		refresh_price_icon.spriteName = GlobalVar.GetObjectIconName(price_type);
	}
	
	/// <summary>
	/// 设置抽奖价格
	/// </summary>
	public void SetLotteryPrice(int price, int price_type)
	{
		lottery_price.text = string.Empty + price;
		lottery_price_icon.spriteName = GlobalVar.GetObjectIconName(price_type);
	}


	/// <summary>
	/// 抽奖结束时，显示或隐藏抽奖、刷新按钮，这里不建议隐藏关闭按钮
	/// </summary>
	public float ShowOrHideButtons(bool showLot, bool showRefresh)
	{
		// The close button follows the lottery flag and switches at once, while both info widgets
		// fade over animTime; the return value lets the caller wait for the fade.
		close_btn.SetActive(showLot);
		float animTime = 1f;
		if (showLot)
		{
			TweenAlpha.Begin(lottery_infos.gameObject, animTime, 1f);
		}
		else
		{
			TweenAlpha.Begin(lottery_infos.gameObject, animTime, 0f);
		}

		if (showRefresh)
		{
			TweenAlpha.Begin(refresh_infos.gameObject, animTime, 1f);
		}
		else
		{
			TweenAlpha.Begin(refresh_infos.gameObject, animTime, 0f);
		}

		return animTime;
	}
	
	/// <summary>
	/// 设置抽奖、刷新 可用和不可用的状态
	/// </summary>
	public void RefreshEnableStates(bool canStart,bool canRefresh)
	{
		if(canStart)
		{
			// Only the background sprite changes here; this method does not touch the buttons'
			// click handling.
			lottery_btn_sprite.spriteName = "btn_yellow";
		}
		else
		{
			lottery_btn_sprite.spriteName = "btn_grey";
		}
		
		
		if(canRefresh)
		{
			refresh_btn_sprite.spriteName = "btn_blue";
		}
		else
		{
			refresh_btn_sprite.spriteName = "btn_grey";
		}
	}


	/// <summary>
	/// 播放动画效果
	/// </summary>
	public float PlayAnimation(AnimType type)
	{
		// Returns how long the caller should wait: a fixed value for each click trigger, the
		// result clip's length for Lottery_End, and 0 for any other value.
		float duration = 0;
		if (type == AnimType.Lottery_Click)
		{
			lotteryAnim.SetTrigger("Click_Trigger");
			duration = 0.53f;
		}
		else if (type == AnimType.Refresh_Click)
		{
			refreshAnim.SetTrigger("Click_Trigger");
			duration = 0.46f;
		}
		else if (type == AnimType.Lottery_End)
		{
			duration = SetLotteryEnd();
		}
		return duration;
	}

	/// <summary>
	/// 物品替换时，设置指定物品的信息
	/// </summary>
	/// <param name="itemData"></param>
	public float SetReplaceItem(int pos, StoreLotteryData itemData)
	{
		// A return of 0 means nothing was played; 1 is the wait time after a successful
		// replacement.
		if (pos < 0 || pos >= AllItems.Count)
		{
			Debug.LogError("pos is out of range!");
			return 0f;
		}

		if (itemData == null)
		{
			Debug.LogError("The 'itemData' can not be null!");
			return 0f;
		}

		// The effect starts on the slot before its icon and amount switch to the replacement
		// values.
		GuiTool.PlayCdFxAnim(AllItems[pos].Item_Tran, "GUI", 3199);
		AllItems[pos].Icon.spriteName = itemData.Replace_Object_Icon_Name;
		GuiTool.FixSpriteSize(AllItems[pos].Icon, IconHeight);
		AllItems[pos].Amount.text = string.Empty + itemData.Replace_Amount;
		return 1f;
	}

	/// <summary>
	/// 刷新物品列表的内容
	/// </summary>
	public void RefreshItemInfos(List<StoreLotteryData> itemDatas)
	{
		// Slots are built before the input is checked, so even a null or empty list leaves the
		// twelve slots created.
		if (!hasCreatedItems)
		{
			CreateItemList();
			hasCreatedItems = true;
		}

		if (itemDatas == null || itemDatas.Count == 0)
		{
			Debug.LogError("Can not get the 'CurLotteryItems'!");
			return;
		}

		// The list must match the slots one for one; on a mismatch every slot is left unchanged.
		if (itemDatas.Count != AllItems.Count)
		{
			Debug.LogError("the itemDatas' count != AllItems's count!");
			return;
		}

		for (int i = 0; i < AllItems.Count; i++)
		{
			StoreLotteryData itemData = itemDatas[i];
			string iconStr = itemData.Object_Icon_Name;
			int amount = itemData.Amount;
			// A nonzero Use_Replace_Now shows the replacement icon and amount in place of the
			// original ones.
			if (itemData.Use_Replace_Now != 0)
			{
				iconStr = itemData.Replace_Object_Icon_Name;
				amount = itemData.Replace_Amount;
			}

			AllItems[i].Icon.spriteName = iconStr;
			GuiTool.FixSpriteSize(AllItems[i].Icon, IconHeight);
			AllItems[i].Amount.text = "x" + amount;
		}
	}

	#region Init Lottery Items
	private void CreateItemList()
	{
		GameObject itemObj = LoadLotteryItemPrefab();
		Vector3[] itemPos = InitItemPos();

		// Each slot is named from the prefab name plus a 1-based index, so the first slot ends in
		// 1.
		for (int i = 0; i < itemPos.Length; i++)
		{
			GameObject item_tween_obj = Instantiate(itemObj) as GameObject;
			item_tween_obj.name = itemObj.name + (i + 1);
			item_tween_obj.transform.parent = items_tran;
			item_tween_obj.transform.localScale = Vector3.one;
			item_tween_obj.transform.localPosition = itemPos[i];
			
			ItemInfo iteminfo = new ItemInfo();
			iteminfo.Item_Tran = item_tween_obj.transform;
			iteminfo.Icon = item_tween_obj.transform.FindChild("icon").GetComponent<UISprite>();
			iteminfo.Amount = item_tween_obj.transform.FindChild("amount").GetComponent<UILabel>();
			iteminfo.Name = item_tween_obj.transform.FindChild("name").GetComponent<UILabel>();
			AllItems.Add(iteminfo);
		}
	}
	
	private Vector3[] InitItemPos()
	{
		Vector2[] gridPos = LoadItemsPos();
		Vector3[] localPos = new Vector3[gridPos.Length];
		
		for (int i = 0; i < gridPos.Length; i++)
		{
			// Converts grid cells to local positions; for example, (-2,1) becomes (-330,160,0),
			// the top-left slot.
			localPos[i] = new Vector3(gridPos[i].x * ItemWidth, gridPos[i].y * ItemHeight, 0);
		}
		return localPos;
	}
	
	private Vector2[] LoadItemsPos()
	{
		// Twelve cells around the border of a 5x3 grid, listed clockwise from the top-left: top
		// row left to right, right middle, bottom row right to left, then left middle. Consecutive
		// indices are therefore neighbouring slots.
		Vector2[] itemPos = 
		{
			new Vector2(-2,1),new Vector2(-1,1),new Vector2(0,1),new Vector2(1,1),new Vector2(2,1),
			new Vector2(2,0),
			new Vector2(2,-1),new Vector2(1,-1),new Vector2(0,-1),new Vector2(-1,-1),new Vector2(-2,-1),
			new Vector2(-2,0)
		};
		return itemPos;
	}
	
	private GameObject LoadLotteryItemPrefab()
	{
		return Resources.Load<GameObject>("GUI/Prefabs/Shared/lottery_item_");
	}
	#endregion

	#region Lottery Items Actions
	//选中某项（缩放）
	public void FocusOnOff(int pos, bool isOn)
	{
		// Out-of-range positions are clamped; with twelve slots, pos 15 focuses slot 11 and pos -3
		// focuses slot 0.
		if (AllItems == null || AllItems.Count == 0)
		{
			return;
		}

		if (pos < 0)
		{
			pos = 0;
		}

		if (pos > AllItems.Count - 1)
		{
			pos = AllItems.Count - 1;
		}

		if (isOn)
		{
			SetCurrentMarkTo(pos);
			// Focusing moves the marker and enlarges the slot to 1.2; unfocusing only resets the
			// scale and leaves the marker where it was.
			AllItems[pos].Item_Tran.localScale = new Vector3(1.2f, 1.2f, 1f);
		}
		else
		{
			AllItems[pos].Item_Tran.localScale = Vector3.one;
		}
	}

	public void SetCurrentMarkTo(int pos, bool toShow = true)
	{
		if (AllItems == null || AllItems.Count ==0)
		{
			return;
		}

		if (pos < 0)
		{
			pos = 0;
		}

		if (pos > AllItems.Count - 1)
		{
			pos = AllItems.Count - 1;
		}
		// Copying the local position works because the marker and the slots share items_tran as
		// their parent.
		current_item_mark.localPosition = AllItems[pos].Item_Tran.localPosition;
		ShowCurrentMark(toShow);
	}

	public void ShowCurrentMark(bool toShow)
	{
		current_item_mark.gameObject.SetActive(toShow);
	}

	private void ShowIdleTweener(bool toShow)
	{
		lottery_idle_tweener.gameObject.SetActive(toShow);
	}

	#endregion

	/// <summary>
	/// 播放抽奖结束动画
	/// </summary>
	private float SetLotteryEnd()
	{
		// Relies on the marker having been placed by SetCurrentMarkTo or FocusOnOff, because the
		// result effect is moved to the marker's position.
		ShowIdleTweener(true);
		//在当前停下的奖励物品之上播放一个结束动画
		if (fx_result_obj == null)
		{
			GameObject result_prefab = Resources.Load<GameObject>("FX/FX_Lottery_Result");
			fx_result_obj = Instantiate(result_prefab) as GameObject;
			fx_result_obj.transform.parent = items_tran;
			fx_result_obj.transform.localScale = Vector3.one;
		}
		
		if (fx_result_anim == null)
		{
			fx_result_anim = fx_result_obj.GetComponent<EasyMotion2D.SpriteAnimation>();
		}

		fx_result_obj.transform.localPosition = current_item_mark.localPosition;
		fx_result_obj.SetActive(true);
		
		string animName = "lottery_result";
		// If the clip is not registered yet, Play returns false; the clip is then loaded, added
		// under the same name and played, so later draws find it.
		bool hasClip = fx_result_anim.Play(animName);
		if (!hasClip)
		{
			EasyMotion2D.SpriteAnimationClip clip = Resources.Load<EasyMotion2D.SpriteAnimationClip>("FX/Animations/Lottery_Result/lottery_result");
			fx_result_anim.AddClip(clip, animName);
			fx_result_anim.Play(animName);
		}

		// This clip length is the wait time returned through PlayAnimation.
		return fx_result_anim[animName].length;
	}

	/// <summary>
	/// 重置抽奖动画
	/// </summary>
	public void ResetLotteryFX()
	{
		// Undoes SetLotteryEnd; the null checks cover a reset that comes before any draw has
		// ended.
		ShowIdleTweener(false);
		if (fx_result_anim != null)
		{
			fx_result_anim.StopAll();
		}
		
		if (fx_result_obj != null)
		{
			fx_result_obj.SetActive(false);
		}
	}

	/// <summary>
	/// Created lazily by SetLotteryEnd and kept for reuse across draws.
	/// </summary>
	private GameObject fx_result_obj;
	private EasyMotion2D.SpriteAnimation fx_result_anim;

}
