/*
 * Runs the in-game item bar. Each child of this object is a slot, keyed by a position parsed from
 * its name. Items are queued with AddItem and resolved by DetermineAllItems into per-slot limit
 * records that track cooldown and remaining amount. Update turns a press on a usable slot into a
 * drag of a floating icon, uses the item when the icon is released away from that slot, and ticks
 * cooldown masks while counting is on. The icon, limit and pending dictionaries all share slot
 * positions as keys, and item IDs are mapped back to positions by a linear search. When the
 * persistent bomb item runs out, it can still be used by paying jewels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUIItemManager : MonoBehaviour {

	/// <summary>
	/// UI references for one slot, filled once by FindIconComponents; FX_CD_Anim stays null until
	/// the slot's first cooldown finishes.
	/// </summary>
	private class ItemIconInfo {
		public int ID;
		public UIWidget ItemWidget;
		public UISprite ItemIcon;
		public UILabel ItemAmount;
		public UISprite PriceIcon;
		public UISprite CdMask;

		public GameObject FX_CD_Anim;
	}
	
	/// <summary>
	/// Runtime limits for the item placed in a slot; CurrentCdTime counts down to 0, and LimitType
	/// holds an ItemLimit value.
	/// </summary>
	private class ItemLimitInfo {
		public int ID;
		public int Level;
		public float TotalCdTime;
		public float CurrentCdTime;
		public int TotalAmount;
		public int CurrentAmount;
		public int LimitType;
	}
	
	/// <summary>
	/// CD gates use by cooldown only, Amount by remaining count only, Both needs both.
	/// </summary>
	private enum ItemLimit {
		CD =1,
		Amount =2,
		Both =3
	}
	
	/// <summary>
	/// One entry per child slot, created in FindIconComponents.
	/// </summary>
	private Dictionary<int, ItemIconInfo> IconInfoDic = new Dictionary<int, ItemIconInfo>();
	/// <summary>
	/// Holds only occupied slots; a position missing here counts as empty for showing, using and
	/// lookups.
	/// </summary>
	private Dictionary<int, ItemLimitInfo> ItemLimitInfoDic = new Dictionary<int, ItemLimitInfo>();
	/// <summary>
	/// Pending placements that DetermineAllItems consumes and then clears.
	/// </summary>
	private Dictionary<int, AddedItemInfo> AddedItemsDic = new Dictionary<int, AddedItemInfo>();
	
	/// <summary>
	/// Update ticks cooldowns only while this is true; StartCD and PauseCD toggle it.
	/// </summary>
	private bool countCD = true;
	
	/// <summary>
	/// Assigned in Awake, so the last instance to wake is the one returned.
	/// </summary>
	static GameUIItemManager _instance = null;
	public static GameUIItemManager Instance {
		get {
			return _instance;
		}
	}
	
	private const string ItemPosTag = "ItemPos";
	
	private Camera mCamera;
	private UISprite iconSprite;
	private int curItemPos;
	private int curItemID;
	private bool isDragging =false;
	private GameObject selectedObj;
	private Vector3 clickPos;
	/// <summary>
	/// Scratch fields reused by RefreshCdMask on each pass.
	/// </summary>
	private ItemLimitInfo tempInfo;
	private UISprite cd_mask;
	
	void Awake(){
		_instance = this;
		
		//cache the camera reference of calculating object
		mCamera = GameObject.Find("Camera_Main").camera;
		
		// The drag icon stays hidden until a drag starts.
		iconSprite = GameObject.Find("IconSprite").GetComponent<UISprite>();
		iconSprite.enabled = false;
	
		FindIconComponents();
	}
	
	
	/// <summary>
	/// Every child needs item_icon, item_amount, cd_mask and price_icon children, or the lookup
	/// throws. Two children that parse to the same position make Add throw. Slots start fully
	/// transparent.
	/// </summary>
	private void FindIconComponents(){
		for( int i=0; i<transform.childCount; i++){
			Transform itemTr = transform.GetChild(i);   //icon transform
			ItemIconInfo info = new ItemIconInfo();
			info.ItemWidget = itemTr.GetComponent<UIWidget>();
			info.ItemIcon = itemTr.FindChild("item_icon").GetComponent<UISprite>();
			info.ItemAmount = itemTr.FindChild("item_amount").GetComponent<UILabel>();
            info.CdMask = itemTr.FindChild("cd_mask").GetComponent<UISprite>();
            info.PriceIcon = itemTr.FindChild("price_icon").GetComponent<UISprite>();
			info.ItemWidget.alpha =0f;
			int itemPos = GlobalVar.GetItemPosFrom(itemTr.name);
			IconInfoDic.Add(itemPos, info);
		}
	}
	
	#region Init Function
	
	/// <summary>
	/// isOver is false so that all saved items are queued before one DetermineAllItems call.
	/// ShowAllItems skips the bomb slot, whose visibility DetermineAllItems has already set through
	/// CheckToShowAtomicBomb.
	/// </summary>
	public void InitIconsWithRealSelect(){
		Dictionary<int, int> itemDic = Saver.Instance.GetRealSelectedItemDic();
		if( itemDic !=null && itemDic.Count >0 ){
			foreach( KeyValuePair<int, int> item in itemDic ){
				int pos = item.Key;
				int itemId = item.Value;
				int level = Saver.Instance.GetItemSave(itemId).Level;
				
				AddItem( pos, itemId, level, false);
			}
		}
		DetermineAllItems();
		
		ShowAllItems();
	}
	
	
	/// <summary>
	/// A second add to the same position overwrites the pending entry. With the default isOver, it
	/// is resolved at once.
	/// </summary>
	public void AddItem(int pos, int id, int level, bool isOver=true){
		AddedItemInfo info = new AddedItemInfo();
		info.ID = id;
		info.Level = level;
		
		if( AddedItemsDic.ContainsKey( pos) ){
			AddedItemsDic[pos] = info;
		} else {
			AddedItemsDic.Add(pos, info);
		}
		
		if( isOver ){
			DetermineAllItems();
		}
	}
	
	/// <summary>
	/// Each pending entry gets a fresh limit record, so a re-placed slot has its cooldown cleared
	/// and its amount refilled. Its position must exist in IconInfoDic. Afterwards every slot
	/// without a record is hidden at alpha 0.01 and deactivated.
	/// </summary>
	public void DetermineAllItems(){
		if( AddedItemsDic.Count >0 ){
			foreach( KeyValuePair<int, AddedItemInfo> item in AddedItemsDic ){
				int id = item.Value.ID;
				int level = item.Value.Level;
				
				ItemLimitInfo info = MakeLimitInfo( id, level );
				
				int pos = item.Key;
				if( !ItemLimitInfoDic.ContainsKey(pos)){
					ItemLimitInfoDic.Add(pos, info);
				} else {
					ItemLimitInfoDic[pos] = info;      //if having this key, replace the last one.
				}
				IconInfoDic[pos].ID = id;
				IconInfoDic[pos].ItemIcon.spriteName = "icon_item_" + id;
				
				// RefreshItemAmount finds the slot by ID through FindItemPos, which returns the
				// first position holding that ID.
				RefreshItemAmount( id );
			}
			
			// Every RefreshCdMask call also advances running cooldowns by Time.deltaTime, so calls
			// made outside Update tick them too.
			RefreshCdMask();
			AddedItemsDic.Clear();
		}
		
		foreach( int pos in IconInfoDic.Keys){
			if( !ItemLimitInfoDic.ContainsKey(pos) ){
				IconInfoDic[pos].ItemWidget.alpha =0.01f;
				IconInfoDic[pos].ItemWidget.gameObject.SetActive(false);
			}
		}
		
		//check to show AtomicBomb
		CheckToShowAtomicBomb();
	}
	
	/// <summary>
	/// For a CD-type item, the amount comes from the table's Max_Taken; Amount and Both items use
	/// the saved amount. For example, Max_Taken 3 gives TotalAmount 3 and CurrentAmount 3.
	/// </summary>
	private ItemLimitInfo MakeLimitInfo( int id, int level){
		ItemLimitInfo info = new ItemLimitInfo();
		info.ID = id;
		info.Level = level;
		
		StoreItem table = StoreTableManager.GetItemInfo( id, level);
		
		info.TotalCdTime = table.CdTime;
		info.CurrentCdTime = 0;  //cd clear
		
		if( table.Limit_Type ==(int)ItemLimit.CD ){
			info.TotalAmount = table.Max_Taken;
		}else {
			info.TotalAmount = Saver.Instance.GetItemSave( id ).Amount;
		}
		
		info.CurrentAmount = info.TotalAmount;
		
		info.LimitType = table.Limit_Type;
		
		return info;
	}
	
	#endregion Init Function
	
	#region Atomic Bomb


	/// <summary>
	/// Strict comparison: with Unlock_Stage 5, the bomb appears only once UnlockedStageAmount is 6
	/// or more, and never on a special stage.
	/// </summary>
	private void CheckToShowAtomicBomb(){
		int unlock_stage = StoreTableManager.GetItemLevelOneInfos(GlobalVar.PersistentItemID).Unlock_Stage;
		bool unlock = Saver.Instance.UnlockedStageAmount > unlock_stage;
		bool special = GlobalVar.CurStageIsSpecialStage();
		
		this.ShowOrHideAtomicBomb(unlock && !special);		
	}

	/// <summary>
	/// ShowItem and HideItem ignore positions that have no limit record, so an unplaced bomb slot
	/// stays hidden.
	/// </summary>
	public void ShowOrHideAtomicBomb(bool toShow){
		int pos = GlobalVar.PersistentItemPos;
		
		if( toShow ){
			ShowItem( pos );
		} else {
			HideItem( pos );
		}
	}
	#endregion Atomic Bomb
	
	#region CD Function

    /// <summary>
    /// A position of -1 from a failed FindItemPos gives false unless -1 is a key.
    /// </summary>
    private bool ItemIsInUse(int pos) {
        return ItemIsNotNull() && ItemLimitInfoDic.ContainsKey(pos);
    }

    private bool ItemIsNotNull() {
        return ItemLimitInfoDic != null && ItemLimitInfoDic.Count > 0;
    }

	/// <summary>
	/// Starts the CD. CD time will be count down
	/// </summary>
	public void StartCD(){
		countCD = true;
	}
	
	/// <summary>
	/// Pauses the CD.
	/// </summary>
	public void PauseCD(){
		countCD = false;
	}
	
	#endregion
	
	#region Show Items Function
	public void ShowItem( int pos ){
		if( ItemLimitInfoDic.ContainsKey(pos) ){
			IconInfoDic[pos].ItemWidget.gameObject.SetActive(true);
			IconInfoDic[pos].ItemWidget.alpha = 1f;
		}
	}
	
	/// <summary>
	/// The bomb slot is left to ShowOrHideAtomicBomb.
	/// </summary>
	public void ShowAllItems(){
		if( ItemLimitInfoDic.Count >0 ){
			foreach( int pos in ItemLimitInfoDic.Keys ){
				if( pos != GlobalVar.PersistentItemPos ) {
					this.ShowItem( pos );
				}
			}
		}
	}
	#endregion
	
	#region Hide Items Function
	/// <summary>
	/// Same hidden state as the one DetermineAllItems applies to empty slots.
	/// </summary>
	public void HideItem( int pos){
		if( ItemLimitInfoDic.ContainsKey(pos) ){       
			IconInfoDic[pos].ItemWidget.alpha =0.01f;
			IconInfoDic[pos].ItemWidget.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Unlike ShowAllItems, this also hides the bomb slot.
	/// </summary>
	public void HideAllItems(){
		if( ItemLimitInfoDic.Count >0 ){
			foreach( int pos in ItemLimitInfoDic.Keys ){
				this.HideItem( pos );
			}
		}
	}
	#endregion
	
	#region Check Selected Item
	/// <summary>
	/// A press on an ItemPos-tagged slot starts a drag only if the slot's limit type allows use
	/// now. Releasing over the same slot cancels. Releasing anywhere else uses the item at the
	/// release screen position.
	/// </summary>
	void Update () {
		if( Input.GetMouseButtonDown( 0)){			
			if( mCamera == null ) {
				return;
			}
	    	selectedObj = AutoScale.GetTouchObject( mCamera );
		
			if( selectedObj != null && selectedObj.CompareTag( ItemPosTag) ){
				curItemPos = GlobalVar.GetItemPosFrom(selectedObj.name);
				
				if( !ItemIsInUse(curItemPos)){
					return;
				}
				
				ItemLimitInfo info = ItemLimitInfoDic[curItemPos];
			
				curItemID = info.ID;
				
				bool hasUseTimes = GameMainManager.Instance.mPlayerLogic.CanUseItem();
				bool hasAmount = info.CurrentAmount > 0;
				
				// A bomb at zero amount counts as available if the player has enough jewels;
				// UseItem charges them later. Without enough jewels, the buy dialog opens and no
				// drag starts.
				if( GlobalVar.IsPersistentItem( curItemID) && !hasAmount ){  //is bomb item, and amount is 0
					if( CanBuyBomb() ){
						hasAmount = true; 
					} else {
						PrepareForBuyingJewel();
						return;
					}
				}
				
				bool noCD = info.CurrentCdTime <=0;
				
				bool fullfill =false;
				// A LimitType outside 1–3 leaves fullfill false, so the item can't be dragged.
				if( info.LimitType == (int)ItemLimit.CD){
					fullfill = hasUseTimes && noCD;
				} else if( info.LimitType == (int)ItemLimit.Amount ){
					fullfill = hasUseTimes && hasAmount;
				} else if( info.LimitType == (int)ItemLimit.Both ){
					fullfill = hasUseTimes && hasAmount && noCD;
				}
				
				if( fullfill ){ // Fullfill the conditions on using items
				
					iconSprite.enabled = true;
					iconSprite.spriteName = "icon_item_" + curItemID;
					
					// Places the icon under the touch in the local space of the icon's parent.
					iconSprite.transform.localPosition = AutoScale.GetTouch( mCamera, iconSprite.transform.parent);
					isDragging = true;
				}			
			} 
		}		
		
		if( Input.GetMouseButton(0) && isDragging){ 
			iconSprite.transform.localPosition = AutoScale.GetTouch(mCamera, iconSprite.transform.parent);
		}
		
		if( Input.GetMouseButtonUp(0) && isDragging)
        {
			selectedObj = AutoScale.GetTouchObject( mCamera );
			if( selectedObj !=null && selectedObj.CompareTag(ItemPosTag) ){
				int pos = GlobalVar.GetItemPosFrom(selectedObj.name);
				// Dropping back on the origin slot uses nothing.
				if( curItemPos == pos ){
					Debug.Log("Relay back the item.");
				}else {
					UseItem( Input.mousePosition, curItemPos);
				}	
			}else{
				UseItem( Input.mousePosition, curItemPos);
			}
			
			isDragging = false;
			iconSprite.enabled = false;
        }
		
		// Cooldowns tick after input handling, so a cooldown set by UseItem starts shrinking in
		// the same frame.
		if( countCD ){
			RefreshCdMask();
		}
	}
	
	#endregion

    #region Treasure Bomb Check

    /// <summary>
    /// Read from Config on every access, so the affordability check, price tip and slot label all
    /// use the current value.
    /// </summary>
    private int bomb_jewel_price {
        get{ return Config.GetIntValue(Config.EIntValue.BombPrice, 3); }
    }

    private bool CanBuyBomb() {
        return Saver.Instance.MyTotal_Jewel >= bomb_jewel_price;
    }

    private void CostToBuyBomb() {
        Wealth.Instance.Cost(WealthType.Jewel, bomb_jewel_price, false);
    }

    private void PrepareForBuyingJewel() {
        GameUIDialogManager.Instance.ShowBuyBombDialog();
    }
	
	#endregion
	
	#region Cool Down Function
	/// <summary>
	/// Subtracts Time.deltaTime from each running cooldown. When a cooldown crosses zero, it is
	/// clamped to 0, the mask is hidden and the completion effect plays. The mask is switched to a
	/// radial fill once. Its fill is the remaining fraction: 4 s left of 10 s gives 0.4. The 0.001
	/// floor avoids dividing by zero when TotalCdTime is 0.
	/// </summary>
	private void RefreshCdMask(){
		if( ItemLimitInfoDic !=null && ItemLimitInfoDic.Count>0 ){
			foreach( KeyValuePair<int, ItemLimitInfo> item in ItemLimitInfoDic ){
			
				tempInfo = item.Value;
				cd_mask = IconInfoDic[item.Key].CdMask;
				if( tempInfo.CurrentCdTime >0 ){
					tempInfo.CurrentCdTime -= Time.deltaTime;
					cd_mask.alpha =1f;
					
					if( tempInfo.CurrentCdTime <=0 ){ //CD time is up, to play cd complete FX
						tempInfo.CurrentCdTime =0;
						
						cd_mask.alpha = 0;
						
						PlayCdFx( item.Key );
					}
					
					if( cd_mask.type != UIBasicSprite.Type.Filled){
						cd_mask.type = UIBasicSprite.Type.Filled;
		 			   	cd_mask.flip = UIBasicSprite.Flip.Nothing;
		 			   	cd_mask.fillDirection = UIBasicSprite.FillDirection.Radial360;
					}
					cd_mask.fillAmount = tempInfo.CurrentCdTime / Mathf.Max( tempInfo.TotalCdTime, 0.001f) ;
				}else {
					cd_mask.alpha =0;
				} 
				
			}
		}
	}
	
	private void PlayCdFx( int pos ){
		StartCoroutine( PlayCdFxAnim(pos) );
	}
	
	/// <summary>
	/// Builds the effect object once per slot, beside the icon at z -12. It adds the clip on first
	/// use, plays it for its length, then stops and deactivates it for reuse.
	/// </summary>
	private IEnumerator PlayCdFxAnim( int pos ){
		if( IconInfoDic.ContainsKey(pos) ){
			if( IconInfoDic[pos].FX_CD_Anim == null ){
				GameObject prefab = Resources.Load<GameObject>("FX/FX_CD_Anim"); 
				GameObject fx_cd_anim = Instantiate(prefab) as GameObject;
				
				fx_cd_anim.transform.parent = IconInfoDic[pos].ItemIcon.transform.parent;
				fx_cd_anim.transform.localPosition = new Vector3(0, 0, -12);  //-12 for blocking icons
				fx_cd_anim.transform.localScale = Vector3.one;
				
				IconInfoDic[pos].FX_CD_Anim = fx_cd_anim;
			}
			
			GameObject fx_anim_obj = IconInfoDic[pos].FX_CD_Anim;
			fx_anim_obj.SetActive(true);
			
			EasyMotion2D.SpriteAnimation anim_comp = fx_anim_obj.GetComponent<EasyMotion2D.SpriteAnimation>();
			
			string cd_clip_name = "cd_clip";
			if( anim_comp[cd_clip_name] == null ){
				EasyMotion2D.SpriteAnimationClip clip = Resources.Load<EasyMotion2D.SpriteAnimationClip>("FX/Animations/CD/" + cd_clip_name );
				anim_comp.AddClip( clip, cd_clip_name );
			}
			
			anim_comp.Play(cd_clip_name);
			yield return new WaitForSeconds( anim_comp[cd_clip_name].length );
			anim_comp.StopAll();
			
			fx_anim_obj.SetActive(false);
		}
		
		yield return null;
	}
	
	#endregion
	
	#region Use Item Function
	/// <summary>
	/// GameMainManager is notified before any limit check. A bomb with zero amount is paid for in
	/// jewels and shows a price tip, leaving amount and cooldown untouched. Otherwise, Amount and
	/// Both items lose one and save the new count, and CD and Both items enter cooldown.
	/// </summary>
	private void UseItem( Vector3 mousePos, int pos ){
		if( ItemIsInUse(pos)){
		
			ItemLimitInfo info = ItemLimitInfoDic[pos];
		
			int itemId = info.ID;
			int level = info.Level;
			GameMainManager.Instance.OnUseItem( mousePos, itemId, level );
			
			if( GlobalVar.IsPersistentItem( itemId)&& info.CurrentAmount <= 0 ){
                CostToBuyBomb();
                SpawnBombPriceTip();
				return;
			}	
			
			if( info.LimitType != (int)ItemLimit.CD ){
				ReduceItemAmount(itemId);  //Reduce the amount
				
				SItem itemSave = Saver.Instance.GetItemSave(itemId);
				// Reads the amount back after reducing; at zero, ReduceItemAmount changes nothing,
				// so the saved value stays 0.
				itemSave.Amount = ItemLimitInfoDic[pos].CurrentAmount;
				Saver.Instance.SetItemSave(itemId, itemSave);
			}
			
			if( info.LimitType != (int)ItemLimit.Amount ){
				SetInCd( itemId );
			}	
		}
    }

    /// <summary>
    /// The tip sits 30 units below and 20 in front of the bomb slot and shows the current price.
    /// </summary>
    private void SpawnBombPriceTip() {
        GameObject prefab = Resources.Load<GameObject>("FX/FX_BombPrice");
        GameObject priceTip = Instantiate(prefab) as GameObject;
        priceTip.transform.parent = this.transform;
        priceTip.transform.localScale = Vector3.one;

        Vector3 bombIconPos = IconInfoDic[GlobalVar.PersistentItemPos].ItemWidget.transform.localPosition;
        priceTip.transform.localPosition = new Vector3(bombIconPos.x, bombIconPos.y - 30.0F, bombIconPos.z - 20.0F);
        priceTip.GetComponentInChildren<UILabel>().text = "" + bomb_jewel_price;
    }
	#endregion

	#region Cooldown Setting
	
	/// <summary>
	/// Zeroing each record and then refreshing hides all masks without a completion effect, since
	/// nothing crosses zero.
	/// </summary>
	public void ClearItemCd(){
		if( ItemIsNotNull()){
			foreach( ItemLimitInfo info in ItemLimitInfoDic.Values ){
				ResetCd(info.ID);
			}
			
			RefreshCdMask();
		}
	}
	
	/// <summary>
	/// An ID that isn't placed gives position -1 and changes nothing.
	/// </summary>
	public void ResetCd( int itemId ){
		int pos = FindItemPos(itemId);
		if( ItemIsInUse(pos) ){
			ItemLimitInfoDic[pos].CurrentCdTime =0f;
		}
	}
	
	/// <summary>
	/// Restarts the cooldown at its full length; RefreshCdMask draws it from the next tick.
	/// </summary>
	public void SetInCd(int itemId){  //put item in cool down time
		int pos = FindItemPos(itemId);
		if( ItemIsInUse(pos) ){
			ItemLimitInfoDic[pos].CurrentCdTime = ItemLimitInfoDic[pos].TotalCdTime;
		}
	}
	#endregion
	
	#region Use Amount Of Items Function
	/// <summary>
	/// A bomb at zero shows its jewel price with the price icon. Other items show the count, or an
	/// empty label for CD-type items. A value of 0.01 is the hidden alpha for the price icon.
	/// </summary>
	private void RefreshItemAmount( int itemID){
		int pos = FindItemPos( itemID);
		if( IconInfoDic.ContainsKey(pos) ){
			if( ItemIsInUse(pos) ){
				if( GlobalVar.IsPersistentItem(itemID)){
					if( ItemLimitInfoDic[pos].CurrentAmount <= 0){
						IconInfoDic[pos].ItemAmount.text = ""+bomb_jewel_price;
						IconInfoDic[pos].PriceIcon.alpha = 1;
					}else{
						IconInfoDic[pos].ItemAmount.text = ""+ItemLimitInfoDic[pos].CurrentAmount;
						IconInfoDic[pos].PriceIcon.alpha = 0.01f;
					}
				}else{
                    if (ItemLimitInfoDic[pos].LimitType == (int)ItemLimit.CD) {
                        IconInfoDic[pos].ItemAmount.text = "";
                    } else {
					    IconInfoDic[pos].ItemAmount.text = "" + ItemLimitInfoDic[pos].CurrentAmount;
                    }
                    IconInfoDic[pos].PriceIcon.alpha = 0.01f;
				}
			}else {
				IconInfoDic[pos].ItemAmount.text = "";
				IconInfoDic[pos].PriceIcon.alpha = 0.01f;
			}
		}
	}
	
	/// <summary>
	/// Returns 0 for an item that isn't placed, the same as for one that is used up.
	/// </summary>
	public int GetItemAmount( int itemID){
		int pos = FindItemPos(itemID);
		
		if( ItemIsInUse(pos) ){
			return ItemLimitInfoDic[pos].CurrentAmount;
		}
		return 0;
	}
	
	/// <summary>
	/// Returns a world position, or Vector3.zero when the item isn't placed.
	/// </summary>
	public Vector3 GetItemIconPos( int itemID){
		int pos = FindItemPos(itemID);
		
		if( IconInfoDic.ContainsKey(pos)){
			return IconInfoDic[pos].ItemIcon.transform.position;
		}
		return Vector3.zero;
	}
	
	
	/// <summary>
	/// A reduction that would go below zero is skipped entirely: 1 left minus 2 leaves 1 and no
	/// label refresh.
	/// </summary>
	public void ReduceItemAmount( int itemID, int amount= 1 ){
		if( amount <= 0){
			return;
		}
		int pos = FindItemPos(itemID);
		
		if( IconInfoDic.ContainsKey(pos) && ItemIsInUse(pos)){
			int curAmount = ItemLimitInfoDic[pos].CurrentAmount;
			
			if( curAmount - amount >= 0 ){
				curAmount -= amount;
				
				ItemLimitInfoDic[pos].CurrentAmount = curAmount;
				
				if( curAmount == 0 ){
					Debug.Log( string.Format( "The item {0} is exhausted.(amount is <= 0)", itemID ) );

				}
				RefreshItemAmount(itemID);
			}
		}
	}
	
	/// <summary>
	/// Capped at TotalAmount: 2 of 3 plus 5 gives 3. A full item is left unchanged.
	/// </summary>
	public void AddItemAmount( int itemID, int amount ){
		if( amount <=0 ){
			return;
		}
		
		int pos = FindItemPos(itemID);
		
		if( IconInfoDic.ContainsKey(pos) && ItemIsInUse(pos)){
			int curAmount = ItemLimitInfoDic[pos].CurrentAmount;
			int totalAmount = ItemLimitInfoDic[pos].TotalAmount;
			
			if( curAmount < totalAmount ){
				curAmount += amount;
				
				curAmount = Mathf.Min( curAmount, totalAmount );
				
				ItemLimitInfoDic[pos].CurrentAmount = curAmount;
				
				RefreshItemAmount(itemID);
			}
		}
	}
	
	/// <summary>
	/// Clears the item amount.
	/// </summary>
	public void ClearItemAmount(){
		// All slots except the bomb are set to 0 and labelled "0", including CD-type slots that
		// normally show an empty label.
		if( ItemIsNotNull() ){
			foreach( int pos in ItemLimitInfoDic.Keys ){
				if( pos != GlobalVar.PersistentItemPos) {
					ItemLimitInfoDic[pos].CurrentAmount = 0;
					IconInfoDic[pos].ItemAmount.text = "0";		
				}
			}
		}
	}
	
	/// <summary>
	/// Copies each placed item's current amount into its save entry, then saves once; this is
	/// skipped when no item is placed.
	/// </summary>
	public void SaveTempItemSave(){
		if( ItemIsNotNull() ){
			foreach( ItemLimitInfo info in  ItemLimitInfoDic.Values ){
                SItem itemSave = Saver.Instance.GetItemSave(info.ID);
                if (itemSave != null) {
                    itemSave.Amount = info.CurrentAmount;
                    Saver.Instance.SetItemSave(itemSave.ID, itemSave);
                }
			}
			Saver.Instance.Save();
		}
	}
	#endregion
	
	#region Utils Function
	/// <summary>
	/// Check the current amount of an item whether exceeding the max taking times.
	/// </summary>
	/// <returns><c>true</c>, if exceeding, <c>false</c> otherwise.</returns>
	/// <param name="itemId">Item identifier.</param>
	public bool IsItemFull( int itemId ){
		// Also returns true when the item isn't placed.
		int pos = FindItemPos( itemId );
		if( ItemIsInUse( pos )){
			return ItemLimitInfoDic[pos].CurrentAmount >= ItemLimitInfoDic[pos].TotalAmount;
		}
		return true;
	}
	
	/// <summary>
	/// Linear scan that returns the first position holding the ID, or -1 when none does.
	/// </summary>
	private int FindItemPos( int itemId ){
		if( ItemIsNotNull() ){
			foreach(KeyValuePair<int, ItemLimitInfo> item in ItemLimitInfoDic ){
				if( item.Value.ID == itemId ){
					return item.Key;
				}
			}
		}
		return -1;
	}
	
	#endregion

}
