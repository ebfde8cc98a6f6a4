/*
 * Defines TutorialStep, the base of each tutorial screen, and its subclasses, each created by
 * PanelTutorialsManager from its class name. The manager sets mManager, calls Start once, Update
 * every frame, and StepEnd when its blocking collider is clicked. Several in-game steps (102, 104,
 * 105, 9, 10) wait for an enemy to come left of x = 1100, freeze enemies with StandAllEnemy and
 * point at an item. Their OnUseItem handlers, subscribed to GameMainManager.onUseItem, release the
 * enemies. The button steps (1, 3, 4, 5, 6, 8) point at a named object, block other clicks and, on
 * their last StepEnd, save their name as passed and send OnClick to the object. Steps 5 and 6 then
 * queue a follow-up step.
 */
using UnityEngine;
using System.Collections;
using System;


class TutorialStep{
	public PanelTutorialsManager mManager = null;
	public string mTutorialName = string.Empty;
	
	public virtual void Start(){
		
	}
	
	public virtual void Update(){
		
	}
	
	public virtual void StepEnd(){
		
	}
	
	/// <summary>
	/// The name must be a type name that Type.GetType can resolve, such as "Tutorial_101"; an
	/// unknown name returns null. The cast throws if the type exists but is not a TutorialStep.
	/// </summary>
	public static TutorialStep GetStep(string tutorialName){
		Type t= Type.GetType(tutorialName);
		if(t != null){
			TutorialStep step = (TutorialStep)Activator.CreateInstance(t);
			step.mTutorialName = tutorialName;
			return step;
		}
		return null;
	}
	
	
	/// <summary>
	/// Returns the smallest local x among current enemies, or AutoScale.mAutoWidth when there are
	/// none. So an empty list only passes the callers' "&lt; 1100" checks if mAutoWidth itself is
	/// below 1100.
	/// </summary>
	public float GetMinEnemyX(){
		float minEnemyX = AutoScale.mAutoWidth;
		foreach(EnemyLogic logic  in GameMainManager.Instance.mEnemyList){
			if(logic.transform.localPosition.x <minEnemyX){
				minEnemyX = logic.transform.localPosition.x;
			}
		}
		return minEnemyX;
	}
	
	public void EnableShoot(){
		GameMainManager.Instance.mPlayerLogic.ForceCancelStopShoot();
		
		Debug.Log("EnableShoot");
	}
	
	public void DisableShoot(){
		GameMainManager.Instance.mPlayerLogic.ForceStopShoot();
		Debug.Log("DisableShoot");
	}
	
	public void EnablePause(){
		// The object is looked up by exact name on every call; a missing object or one without a
		// collider makes this throw.
		GameObject.Find("Pasue Button").collider.enabled =true;
	}
	
	public void DisablePause(){
		GameObject.Find("Pasue Button").collider.enabled =false;
	}
	
	public void EnableSkill(){
		GameObject.Find("HP_Panel/sprite_bg").collider.enabled =true;
	}
	
	public  void DisableSkill(){
		GameObject.Find("HP_Panel/sprite_bg").collider.enabled =false;
	}
}


/// <summary>
/// Shows its text over the fully black mask, turns off the skill and pause buttons and pauses
/// energy. Update ends the step itself through HideAll and OnClickCollider, which calls StepEnd and
/// so ClearStep, and this stops further Update calls. Unlike Tutorial_2, it does not save its name.
/// </summary>
class Tutorial_TouchToShoot:TutorialStep{
	private float mShowTick = 1.0f;
	public override void Start(){
		mManager.SetTableText(mTutorialName,new Vector3(0,0,0),false);
		mManager.Texture_Mask.gameObject.SetActive(true);
		
		DisableSkill();
		DisablePause();
		
		GameUIEnergyManager.Instance.Pause();
	}
	
	public override void Update(){
		if(Input.GetMouseButton(0)){
			
			
			// The tick counts down only while the button is held and is never reset, so short
			// presses add up. For example, four 0.25 s holds end the step.
			mShowTick -= Time.deltaTime;
			if(mShowTick <= 0){
				mManager.HideAll();
				mManager.OnClickCollider();
				
				
			}
			
			
			
		}
	}
	
	public override void StepEnd(){
		mManager.ClearStep();
		
	}
}



/// <summary>
/// Blocks the full 1280x960 area, cuts a hole near the left edge, points at it and reveals weapons
/// 2, 3 and 4 at 0.2 s intervals. A mouse press in Update, or StepEnd, clears the whole overlay,
/// including the blocking collider.
/// </summary>
class Tutorial_101:TutorialStep{
	
	public override void Start(){
		Debug.Log("Show weapons ... ");
		mManager.SetCollider(Vector3.zero,new Vector3(1280,960,1));
		mManager.DigHole(new Rect(-AutoScale.mAutoWidth/2 + 100,-35,100,450));
		mManager.PointTraget(new Vector3(-AutoScale.mAutoWidth/2 + 150,-100,0),135);
		mManager.SetTableText(mTutorialName,new Vector3(0,0,0),false);
		
		mManager.Panel_Tutorial.Refresh();
		// TutorialStep is not a MonoBehaviour, so the coroutine is started on GlobalModule's
		// instance.
		GlobalModule.Instance.StartCoroutine(StartShowWeapon());
		
	}
	
	IEnumerator StartShowWeapon(){
		yield return new WaitForSeconds(0.2f);
		GameUIWeaponManager.Instance.ShowWeapon(2);
		yield return new WaitForSeconds(0.2f);
		GameUIWeaponManager.Instance.ShowWeapon(3);
		yield return new WaitForSeconds(0.2f);
		GameUIWeaponManager.Instance.ShowWeapon(4);
		yield return new WaitForSeconds(0.2f);
	}
	
	public override void Update(){
		if(Input.GetMouseButtonDown(0)){
			
			
			mManager.HideAll();
			
			
		}
	}
	
	
	public override void StepEnd(){
		mManager.HideAll();
		
	}
}



//快速射击
class Tutorial_102:TutorialStep{
	/// <summary>
	/// mStep is 0 while waiting for an enemy, 1 while the drag hint is shown and 2 once an item has
	/// been used. OnUseItem is subscribed in Start and reacts to any item id in any phase, unlike
	/// the id checks in 104, 9 and 10.
	/// </summary>
	private int mStep = 0;
	public override void Start(){
		Debug.Log("Show weapons ... ");
		mStep = 0;
		mManager.SetCollider(Vector3.zero,new Vector3(1280,960,1));
		mManager.DigHole(new Rect(AutoScale.mAutoWidth/2 -300,AutoScale.mAutoHeight/2 -130,380,100));
		mManager.PointTraget(new Vector3(AutoScale.mAutoWidth/2 -300,AutoScale.mAutoHeight/2 -150,0),135);
		
		mManager.SetTableText(mTutorialName,new Vector3(0,0,0),false);
		
		GlobalModule.Instance.StartCoroutine(StartShowWeapon());
		GameMainManager.Instance .onUseItem += OnUseItem;
		
		DisableShoot();
	}
	
	IEnumerator StartShowWeapon(){
		yield return new WaitForSeconds(0.2f);
		GameUIItemManager.Instance.ShowItem(2);
		yield return new WaitForSeconds(0.2f);
		GameUIItemManager.Instance.ShowItem(3);
		yield return new WaitForSeconds(0.2f);
		GameUIItemManager.Instance.ShowItem(4);
		yield return new WaitForSeconds(0.2f);
	}
	
	public override void Update(){
		if(mStep == 0){
			// On the first frame an enemy is left of x = 1100, enemies are frozen. The collider,
			// mask and finger are hidden, and the text switches to the key with "_2" added. The
			// drag animation goes from item 202's icon toward the right side of the panel.
			if(GetMinEnemyX() <1100){
				mStep = 1;
				GameMainManager.Instance.StandAllEnemy();
				mManager.mCollider.gameObject.SetActive(false);
				mManager.SetTableText(mTutorialName+"_2",new Vector3(0,0,0),false);
				mManager.Texture_Mask.gameObject.SetActive(false);
				mManager.Finger.gameObject.SetActive(false);
				
				Vector3 from = mManager.TransformLocalPosition(GameUIItemManager.Instance.GetItemIconPos(202));
				Vector3 to = new Vector3(AutoScale.mAutoWidth/2 - 200 ,0,0);
				
				mManager.SetDragFinger(from,to, 2.0f);
				
			}
		}
	}
	
	/// <summary>
	/// Unsubscribes first so later item uses do nothing, then clears the overlay, restores shooting
	/// and lets the enemies move again.
	/// </summary>
	public void OnUseItem(int id){
		GameMainManager.Instance .onUseItem -= OnUseItem;
		mManager.HideAll();
		EnableShoot();
		GameMainManager.Instance.IdleAllEnemy();
		mStep = 2;
	}
	
	
	public override void StepEnd(){
		// Removing a handler that is no longer subscribed does nothing, so this line works whether
		// or not OnUseItem already ran. The overlay is hidden only if the enemy trigger never
		// fired.
		GameMainManager.Instance .onUseItem -= OnUseItem;
		if(mStep == 0){
			mManager.HideAll();
		}
	}
}


class Tutorial_103:TutorialStep{
	/// <summary>
	/// Start gives a large energy amount, turns on the skill button and points at it. If the button
	/// is not found, no overlay is shown, but StepEnd still uses Btn. Update hides the first
	/// FX_Full_Tip(Clone)/Texture it finds and then stops searching. StepEnd forwards the click to
	/// the button as OnClick.
	/// </summary>
	GameObject Btn;
	bool mHasHide = false;
	public override void Start(){
		GameUIEnergyManager.Instance .AddEnergyByTime(999999);
		
		EnableSkill();
		Btn = GameObject.Find("HP_Panel/sprite_bg");
		
		if(Btn!= null){
			Vector3 pos = mManager.TransformLocalPosition(Btn.transform.position);
			
			mManager.SetTableText(mTutorialName,new Vector3(0,0,0),false);
			mManager.PointTraget(pos,135);
			mManager.SetCollider(Vector3.zero,new Vector3(1280,960,1));
			mManager.DigHole(new Rect(pos.x,pos.y-15,150,150));
		} 
	}
	
	public override void Update(){
		if(!mHasHide){
			GameObject texture = GameObject.Find("FX_Full_Tip(Clone)/Texture");
			if(texture != null){
				texture.SetActive(false);
				mHasHide = true;
			}
		}
	}
	
	public override void StepEnd(){
		mManager.HideAll();
		Btn.SendMessage("OnClick");
	}
}

//分裂闪电
class Tutorial_104:TutorialStep{
	/// <summary>
	/// Turns off shooting at once. When an enemy passes x &lt; 1100, it reveals item 1, freezes
	/// enemies and animates a drag from item 207's icon to the panel centre. Only then does it
	/// subscribe. Only item 207 used during phase 1 completes the step, which then stops item use
	/// and turns shooting off again. There is no StepEnd override and the step is not saved as
	/// passed.
	/// </summary>
	int mStep = 0;
	public override void Start(){
		DisableShoot();
		mStep = 0;
	}
	
	public override void Update(){
		if(mStep == 0){
			if(GetMinEnemyX() <1100){
				GameUIItemManager.Instance.ShowItem(1);
				mStep = 1;
				GameMainManager.Instance.StandAllEnemy();
				mManager.mCollider.gameObject.SetActive(false);
				mManager.SetTableText(mTutorialName,new Vector3(0,0,0),false);
				Vector3 from = mManager.TransformLocalPosition(GameUIItemManager.Instance.GetItemIconPos(207));
				Vector3 to = new Vector3(0,0,0);
				
				mManager.SetDragFinger(from,to, 2.0f);
				
				GameMainManager.Instance.onUseItem += OnUseItem;
			}
		}
	}
	
	public void OnUseItem( int item){
		if(mStep == 1){
			if(item == 207){
				mManager.HideAll();
				GameMainManager.Instance.IdleAllEnemy();
				GameMainManager.Instance.onUseItem -= OnUseItem;
				mStep = 2;
				
				GameMainManager.Instance.mPlayerLogic.ForceStopUseItem();
				DisableShoot();
			}
		}
	}
}

class Tutorial_105:TutorialStep{
	/// <summary>
	/// Start turns off shooting, skills and item use. The first time the enemy list is not empty,
	/// its first entry is kept as mBoss and given huge attack and HP values.
	/// </summary>
	int mStep = 0;
	EnemyLogic mBoss ;
	bool mHasPowerBoss = false;
	public override void Start(){
		
		DisableShoot();
		DisableSkill();
		
		GameMainManager.Instance.mPlayerLogic.ForceStopUseItem();
	}
	
	public override void Update(){
		if(mStep == 0){
			
			if(!mHasPowerBoss && GameMainManager.Instance.mEnemyList.Count > 0){
				mBoss = GameMainManager.Instance.mEnemyList[0];
				mBoss.mLogic.mEnemyData.mAttack = 5999999f;
				mBoss.mLogic.mHP = 9999999;
				mHasPowerBoss = true;
			}
			
			// The boss is assigned earlier in the same Update, so when this check passes because
			// of a real enemy, mBoss is already set. The forced talk's end event then drives
			// TalkEnd.
			if(GetMinEnemyX() <1100){
				mStep = 1;
				GameMainManager.Instance.StandAllEnemy();
				
				GlobalModule.Instance.ForceShowTalk("Talk_Tutorial_Boss");
				
				PanelTalkManager.mEndEvent += TalkEnd;
			}
		}
	}
	
	/// <summary>
	/// Unsubscribes so later talks do not re-run this. It then switches the boss to "WaitingAttack"
	/// and records "HasPlayTutorial", which HasPassedFirstTutorial checks.
	/// </summary>
	public void TalkEnd(){
		PanelTalkManager.mEndEvent -= TalkEnd;
		mBoss.mLogic.ChangeStatus("WaitingAttack");
		PanelTutorialsManager.FinishPlayTutorial();
	}
}

class Tutorial_106:TutorialStep{
	
	public override void Start(){
		GlobalModule.Instance.ForceShowTalk("Talk_Tutorial_End");
		PanelTalkManager.mEndEvent += TalkEnd;
		
		
	}
	
	/// <summary>
	/// ShowTutorial makes Tutorial_1 the current step before this step's own name is saved.
	/// </summary>
	public void TalkEnd(){
		PanelTalkManager.mEndEvent -= TalkEnd;
		mManager.ShowTutorial("Tutorial_1");
		Saver.Instance.AddNewTutorial(mTutorialName);
	}
}


class Tutorial_1:TutorialStep{
	/// <summary>
	/// The collider covers the whole 1280x960 area, so any click goes to OnClickCollider rather
	/// than the button. StepEnd then saves the step and sends OnClick to the button, so the real
	/// button fires through that message. Steps 3, 4, 5 and 8 work the same way with other buttons.
	/// </summary>
	GameObject Btn;
	public override void Start(){
		Btn = GameObject.Find("Area_1/Stage_1/Button");
		
		if(Btn!= null){
			Vector3 pos = mManager.TransformLocalPosition(Btn.transform.position);
			
			
			mManager.SetTableText(mTutorialName,new Vector3(200,0,0),false);
			mManager.PointTraget(pos,135);
			mManager.SetCollider(Vector3.zero,new Vector3(1280,960,1));
			mManager.DigHole(new Rect(pos.x,pos.y + 15,200,200));
			
		}
		
	}
	
	public override void StepEnd(){
		
		mManager.HideAll();
		
		Saver.Instance.AddNewTutorial(mTutorialName);
		
		Btn.SendMessage("OnClick");
		
	}
	
}

class Tutorial_2:TutorialStep{
	
	/// <summary>
	/// Same hold-to-continue countdown as Tutorial_TouchToShoot, but it also saves its name.
	/// OnClickCollider runs StepEnd and so ClearStep before the save line, yet the save still runs
	/// because this Update call continues.
	/// </summary>
	private float mShowTick = 1.0f;
	
	
	public override void Start(){
		mManager.SetTableText(mTutorialName,new Vector3(0,0,0),false);
		mManager.Texture_Mask.gameObject.SetActive(true);
		
	}
	
	public override void Update(){
		if(Input.GetMouseButton(0)){
			mShowTick -= Time.deltaTime;
			if(mShowTick <= 0){
				mManager.HideAll();
				mManager.OnClickCollider();
				Saver.Instance.AddNewTutorial(mTutorialName);
			}
			
			
		}
	}
	
	public override void StepEnd(){
		mManager.ClearStep();
		
	}
}
//----------------------failed-----------------

class Tutorial_3:TutorialStep{
	/// <summary>
	/// Points at the replay button of the game-over dialog. It also shows the spirit image on the
	/// left with x scale -1, which mirrors it horizontally.
	/// </summary>
	GameObject Btn;
	public override void Start(){
		Btn = GameObject.Find("GameOverDialog/Buttons/btn_replay");
		if(Btn!= null){
			Vector3 pos = mManager.TransformLocalPosition(Btn.transform.position);
			
			mManager.SetTableText(mTutorialName,new Vector3(0,0,0),false);
			mManager.PointTraget(pos,135);
			mManager.SetCollider(Vector3.zero,new Vector3(1280,960,1));
			mManager.DigHole(new Rect(pos.x,pos.y + 15,200,200));
			
			mManager.SetSpirite(new Vector3(-400,-200,0),new Vector3(-1,1,1));
			
		}
		
	}
	
	public override void StepEnd(){
		mManager.HideAll();
		Saver.Instance.AddNewTutorial(mTutorialName);
		
		Btn.SendMessage("OnClick");
	}
}

class Tutorial_4:TutorialStep{
	/// <summary>
	/// Same pattern as Tutorial_3, aimed at the store button, with its text shifted to the right.
	/// </summary>
	GameObject Btn;
	public override void Start(){
		Btn = GameObject.Find("GameOverDialog/Buttons/btn_store");
		if(Btn!= null){
			Vector3 pos = mManager.TransformLocalPosition(Btn.transform.position);
			
			mManager.SetTableText(mTutorialName,new Vector3(200,0,0),false);
			mManager.PointTraget(pos,135);
			mManager.SetCollider(Vector3.zero,new Vector3(1280,960,1));
			mManager.DigHole(new Rect(pos.x,pos.y + 15,180,180));
			
			mManager.SetSpirite(new Vector3(-400,-200,0),new Vector3(-1,1,1));
			
		}
		
	}
	
	public override void StepEnd(){
		mManager.HideAll();
		Saver.Instance.AddNewTutorial(mTutorialName);
		
		Btn.SendMessage("OnClick");
	}
}

class Tutorial_5:TutorialStep{
	/// <summary>
	/// Points at the upgrade button. StepEnd queues Tutorial_6, and OnClickCollider shows it 0.5 s
	/// later because it checks the queue after StepEnd returns.
	/// </summary>
	GameObject Btn;
	public override void Start(){
		Btn = GameObject.Find("Weapon_102/Button/Upgrade_Button");
		if(Btn!= null){
			Vector3 pos = mManager.TransformLocalPosition(Btn.transform.position);
			
			mManager.SetTableText(mTutorialName,new Vector3(200,0,0),false);
			mManager.PointTraget(pos,135);
			mManager.SetCollider(Vector3.zero,new Vector3(1280,960,1));
			mManager.DigHole(new Rect(pos.x+10,pos.y + 15,200,150));
			
			mManager.SetSpirite(new Vector3(-400,-200,0),new Vector3(-1,1,1));
			
		}
		
	}
	
	public override void StepEnd(){
		mManager.HideAll();
		Saver.Instance.AddNewTutorial(mTutorialName);
		
		Btn.SendMessage("OnClick");
		
		mManager.PushTutorial("Tutorial_6");
	}
}


//请设置三个技能
class Tutorial_6:TutorialStep{
	/// <summary>
	/// One step object covers two clicks: step 1 points at the item tab, and step 2 points at item
	/// 201's equip button using the "Tutorial_7" text. The final click saves the step, presses the
	/// equip button and queues Tutorial_8.
	/// </summary>
	GameObject Btn;
	private int step = 1;
	public override void Start(){
		
		NextStep();
		
	}
	
	void NextStep(){
		if(step == 1){
			ShiftItemTab();
		}else if(step == 2){
			// Uses the manager, a MonoBehaviour, to run the coroutine, which waits 0.2 s after the
			// tab click before looking up the equip button.
			mManager.StartCoroutine(LoadItem201());
		}
	}
	
	void ShiftItemTab(){
		Btn = GameObject.Find("Tabs/2 Item Tab");
		if(Btn!= null){
			Vector3 pos = mManager.TransformLocalPosition(Btn.transform.position);
			
			mManager.SetTableText(mTutorialName,new Vector3(200,0,0),false);
			mManager.PointTraget(pos,135);
			mManager.SetCollider(Vector3.zero,new Vector3(1280,960,1));
			mManager.DigHole(new Rect(pos.x+10,pos.y + 15,200,150));
			
			mManager.SetSpirite(new Vector3(-400,-200,0),new Vector3(-1,1,1));
		}
	}
	
	IEnumerator LoadItem201(){
		yield return new WaitForSeconds(0.2f);
		
		Btn = GameObject.Find("Item_201/Front_Main/_Card/Equip_Button/collider");
		
		if(Btn!= null){
			Vector3 pos = mManager.TransformLocalPosition(Btn.transform.position);
			
			mManager.SetTableText("Tutorial_7",new Vector3(300,0,0),false);
			mManager.PointTraget(pos,135);
			mManager.SetCollider(Vector3.zero,new Vector3(1280,960,1));
			mManager.DigHole(new Rect(pos.x+15,pos.y + 25,220,300));
			
			mManager.SetSpirite(new Vector3( 400, -200,0),new Vector3(1,1,1));
		}
		
		
	}
	
	public override void StepEnd(){
		if(step== 1){
			Btn.SendMessage("OnClick");
			step++;
			// RefillHole must run before NextStep, because the next DigHole replaces the saved
			// rect and the first hole could no longer be refilled.
			mManager.RefillHole();
			
			NextStep();
		}else if(step == 2){
			
			mManager.HideAll();
			Saver.Instance.AddNewTutorial(mTutorialName);
			
			Btn.SendMessage("OnClick");
			
			mManager.PushTutorial("Tutorial_8");
			
		}
	}
}


class Tutorial_8:TutorialStep{
	/// <summary>
	/// Points at the back button in the head bar, with text raised 150 units and the spirit
	/// unmirrored on the right.
	/// </summary>
	GameObject Btn;
	public override void Start(){
		Btn = GameObject.Find("Head_Bar/Back_Button");
		if(Btn!= null){
			Vector3 pos = mManager.TransformLocalPosition(Btn.transform.position);
			
			mManager.SetTableText(mTutorialName,new Vector3(0,150,0),false);
			mManager.PointTraget(pos,135);
			mManager.SetCollider(Vector3.zero,new Vector3(1280,960,1));
			mManager.DigHole(new Rect(pos.x+10,pos.y + 15,200,150));
			
			mManager.SetSpirite(new Vector3( 400, -200,0),new Vector3(1,1,1));
			
		}
		
	}
	
	public override void StepEnd(){
		mManager.HideAll();
		Saver.Instance.AddNewTutorial(mTutorialName);
		
		Btn.SendMessage("OnClick");
		
	}
}

class Tutorial_9:TutorialStep{
	private int mStep = 0;
	
	/// <summary>
	/// These hide the base methods of the same name; calls made inside this class use these
	/// versions, which do not log.
	/// </summary>
	public void EnableShoot(){
		GameMainManager.Instance.mPlayerLogic.ForceCancelStopShoot();
	}
	
	public void DisableShoot(){
		GameMainManager.Instance.mPlayerLogic.ForceStopShoot();
	}
	
	public override void Start(){
		
		bool hasItem = false;
		
		// The tutorial runs only if item 201 is in the level's item list. Otherwise mStep jumps to
		// 2, and Update and OnUseItem do nothing.
		foreach(int i in LevelDataCenter.Instance.mItemList){
			if(i == 201 ){
				hasItem = true;
			}
		}
		
		if(!hasItem){
			mStep = 2;
			return;
		}
		
		
		DisableShoot();
		mManager.SetCollider(Vector3.zero,new Vector3(1280,960,1));
		
		GameMainManager.Instance.mLogic.PauseRandomDuck();
	}
	
	public override void Update(){
		if(mStep == 0){
			if(GameMainManager.Instance.mEnemyList.Count>0){
				// Only the first enemy in the list is tested, not the nearest one as GetMinEnemyX
				// would give. The drag goes from item 201's icon to that enemy's position.
				if(GameMainManager.Instance.mEnemyList[0].transform.localPosition.x <1100){
					mStep = 1;
					GameMainManager.Instance.StandAllEnemy();
					mManager.mCollider.gameObject.SetActive(false);
					mManager.SetTableText(mTutorialName,new Vector3(0,0,0),false);
					
					Vector3 from = mManager.TransformLocalPosition(GameUIItemManager.Instance.GetItemIconPos(201));
					
					
					
					Vector3 to = mManager.TransformLocalPosition(GameMainManager.Instance.mEnemyList[0].transform.position);
					
					mManager.SetDragFinger(from,to, 2.0f);
					
					GameMainManager.Instance .onUseItem += OnUseItem;
				}
					
			}
		}else if(mStep == 1){
			
		}
	}
	
	/// <summary>
	/// Only item 201 used during phase 1 completes the step. This restores shooting, releases
	/// enemies, saves the step and resumes random ducks paused in Start.
	/// </summary>
	public void OnUseItem(int item){
		if(mStep == 1){
			
			if(item == 201){
				EnableShoot();
				mManager.HideAll();
				GameMainManager.Instance.IdleAllEnemy();
				GameMainManager.Instance .onUseItem -= OnUseItem;
				mStep = 2;
				Saver.Instance.AddNewTutorial(mTutorialName);
				
				GameMainManager.Instance.mLogic .PlayRandomDuck();
			}
		}
	}
}

class Tutorial_10:TutorialStep{
	private int mStep = 0;
	
	public override void Start(){
		
		bool hasItem = false;
		
		foreach(int i in LevelDataCenter.Instance.mItemList){
			// Both conditions must hold for a 207 entry: the item is in the level list and its
			// saved amount is above zero.
			if(i == 207 && Saver.Instance.GetItemSave(207).Amount >0){
				hasItem = true;
			}
		}
		
		if(!hasItem){
			mStep = 2;
			return;
		}
		
		
		DisableShoot();
		mManager.SetCollider(Vector3.zero,new Vector3(1280,960,1));
		
		GameMainManager.Instance.mLogic.PauseRandomDuck();
	}
	
	/// <summary>
	/// Same minimum-x search as the base method, with the same mAutoWidth fallback when there are
	/// no enemies.
	/// </summary>
	float GetMinEnemyX(){
		float minEnemyX = AutoScale.mAutoWidth;
		foreach (EnemyLogic logic in GameMainManager.Instance.mEnemyList){
			if(logic.transform.localPosition.x < minEnemyX){
				minEnemyX = logic.transform.localPosition.x;
			}
		}
		return minEnemyX;
	}
	public override void Update(){
		if(mStep == 0){
			{
				
				 
				if(GetMinEnemyX()<1100){
					mStep = 1;
					GameMainManager.Instance.StandAllEnemy();
					mManager.mCollider.gameObject.SetActive(false);
					mManager.SetTableText(mTutorialName,new Vector3(0,0,0),false);
					Vector3 from = mManager.TransformLocalPosition(GameUIItemManager.Instance.GetItemIconPos(207));
					Vector3 to = new Vector3(0,0,0);
					
					mManager.SetDragFinger(from,to, 2.0f);
					
					GameMainManager.Instance .onUseItem += OnUseItem;
				}
					
			}
		}else if(mStep == 1){
			
		}
	}
	
	/// <summary>
	/// Only item 207 used during phase 1 completes the step. This restores shooting, releases
	/// enemies, unsubscribes, saves the step and resumes random ducks.
	/// </summary>
	public void OnUseItem(int item){
		if(mStep == 1){
			
			if(item == 207){
				EnableShoot();
				mManager.HideAll();
				GameMainManager.Instance.IdleAllEnemy();
				GameMainManager.Instance .onUseItem -= OnUseItem;
				mStep = 2;
				Saver.Instance.AddNewTutorial(mTutorialName);
				
				GameMainManager.Instance.mLogic .PlayRandomDuck();
			}
		}
	}
}
