/*
 * Runs one level scene. On Awake it picks a game mode from the level table, the tutorial state and
 * the PvP flag, preloads enemy and item animations and pooled prefabs, builds the UI and scene
 * layers, and creates a mode-specific GameMainLogic that then receives Start, Update, LateUpdate
 * and StartGame. Other scripts reach it through the static Instance and use its factory methods to
 * spawn bullets, enemies, items, gifts and effects under Game_Layer. They also register enemies,
 * stoppers, items and ships in its shared lists and send area attacks through SelectEnemy and the
 * hurt algorithms. Enemy deaths and gift removals feed CheckAllEnemyDie and CheckGameEnd, which
 * together with mGameStatus drive win, fail, revive and the slow-motion ending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameMainManager : MonoBehaviour
{
	/// <summary>
	/// Compared with column 0 of each level table row in PreloadResources to find the rows that
	/// spawn enemies.
	/// </summary>
	private const string LEVEL_LOGIC_ENEMY = "Enemy";
	/// <summary>
	/// Values for CSelector.mDistanceType. Distance_X compares only x. Distance_Middle measures to
	/// the target point lowered by half the enemy's animation height.
	/// </summary>
	public const int Distance_X = 1;
	public const int Distance_Middle = 3;
	/// <summary>
	/// Sale type codes compared with GetIDType, the hundreds part of an id. For example 205 / 100 =
	/// 2, which is an item.
	/// </summary>
	public const int SALE_TYPE_WEAPON = 1;
	public const int SALE_TYPE_ITEM = 2;
	public const int SALE_TYPE_SKIN = 3;
	public const int SALE_TYPE_PET = 4;

	private static GameMainManager mInstance = null;
	/// <summary>
	/// Resolves lazily by finding the GameObject named "GameMain" and taking its component. While
	/// neither exists it returns null, and it repeats the Find on every later access until one is
	/// found.
	/// </summary>
	public static GameMainManager Instance {
		get
		{
			if(mInstance == null)
			{
				GameObject gameMainObj = GameObject.Find("GameMain");
				if(gameMainObj)
				{
					mInstance = gameMainObj.GetComponent<GameMainManager>();
				}
			}
			return mInstance;
		}
	}
	
	public GameMainLogic mLogic;
	
	public Camera mMainCamera;
	public Transform Game_Layer;
	public GameObject Player;
	/// <summary>
	/// Looked up with GetComponent on each access rather than cached, so Player must be assigned
	/// before any use.
	/// </summary>
	public PlayerLogic mPlayerLogic
	{
		get{ return Player.GetComponent<PlayerLogic>(); }
	}
	
	/// <summary>
	/// Becomes Playing in StartGame, Win in CheckGameEnd and Lose in ShowGameFailed. ReviveGame
	/// sets it back to Playing.
	/// </summary>
	public EGameStatus mGameStatus = EGameStatus.None;
	/// <summary>
	/// Overwritten by CheckGameMode during Awake. PreloadResources, InitLogic, InitScene and the
	/// PvP branches all read it.
	/// </summary>
	public EGameMode    mGameMode = EGameMode.Normal;
	
	public SpriteRenderer Spr_Boat;
	
	public UITexture mGameBG;
	
	public GameObject Animation_Arrow;
	
	/// <summary>
	/// Counts enemies that are expected but not yet registered. AddEnemyLogic decrements it.
	/// CheckAllEnemyDie needs it at or below zero as well as an empty mEnemyList.
	/// </summary>
	public int mWaitAddEnemyCount;
	/// <summary>
	/// Set once the last enemy or a boss has died. CheckGameEnd will not finish the level while it
	/// is false.
	/// </summary>
	public bool mIsAllEnemyDies;
	
	/// <summary>
	/// Filled by AddEnemyLogic and emptied by RemoveEnemy. Loops that can kill or change enemies
	/// iterate over a ToArray copy, so removals during the loop do not break enumeration.
	/// </summary>
	public List<EnemyLogic> mEnemyList = new List<EnemyLogic>();
	/// <summary>
	/// Keyed by enemy id. Filled in PreloadResources and cleared in ClearPreloadAche.
	/// </summary>
	public Dictionary<int, AnimationGroup> mEnemyAnimationGroupDic = new Dictionary<int, AnimationGroup>();
	public Dictionary<int, AnimationGroup> mItemAnimationGroupDic = new Dictionary<int, AnimationGroup>();
	
	/// <summary>
	/// Later checks override earlier ones, so PvP beats the tutorial and the tutorial beats the
	/// special-level check. For example, a special level played before the first tutorial is passed
	/// runs as FirstPlay. PvP is used only when a network client exists, but mIsPVP is reset either
	/// way, so the next level does not enter PvP again.
	/// </summary>
	private void CheckGameMode()
	{
		if (LevelInfosTable.GetIsSpecialLevel(GlobalVar.CurStageNum) == 1) {
			mGameMode = EGameMode.Ship;
		} else {
			mGameMode = EGameMode.Normal;
		}
		if (!PanelTutorialsManager.HasPassedFirstTutorial()) {
			Debug.Log("PanelTutorialsManager.HasPlayTutorial() == false");
			mGameMode = EGameMode.FirstPlay;
		}
		if (LevelDataCenter.Instance.mIsPVP) {
			if (TestNetManager.Instance.mClient != null) mGameMode = EGameMode.Pvp;
			LevelDataCenter.Instance.mIsPVP = false;
		}
	}
	
	/// <summary>
	/// CheckGameMode must run first, because PreloadResources, InitLogic and InitScene branch on
	/// mGameMode. InitBoat and InitPet read LevelDataCenter only after its Init call here.
	/// </summary>
	private void Awake()
	{
		Application.targetFrameRate = 60;

		CheckGameMode();

		LevelDataCenter.Instance.Init();
		GameObjectPool.Instance.ClearAche();
		
		PreloadResources();
		
		InitUI();
		
		InitLogic();
		
		InitScene();

		InitPlayer();
		
		InitBoat();
		
		InitPet();

		GameEventManager.PlayLevel(GlobalVar.CurStageNum);
	}	
	
	/// <summary>
	/// Runs after Awake, so the mode logic starts with the scene, UI, player and preloaded
	/// resources already in place.
	/// </summary>
	private void Start()
	{
		mLogic.Start();
	}
	
	/// <summary>
	/// CheckGameMode only ever assigns one of these four modes, so one branch always runs and
	/// mLogic is set before Start.
	/// </summary>
	private void InitLogic()
	{
		switch(mGameMode)
		{
		case EGameMode.Pvp:
			mLogic = new GameMainLogic_PvP(this);
			break;
		case EGameMode.Ship:
			mLogic = new GameMainLogic_RandomItemMode(this);
			break;
		case EGameMode.Normal:
			mLogic = new GameMainLogic_NormalMode(this);
			break;
		case EGameMode.FirstPlay:
			mLogic = new GameMainLogic_FirstPlay(this);
			break;
		}
	}
	
	private void InitPlayer()
	{
		//先初始化一下角色
		mPlayerLogic.StartInit();		
	}

	/// <summary>
	/// Loads the boat sprite by skin id; for example skin 301 loads "Boat/Boat_301". If the
	/// resource is missing, Spr_Boat keeps the sprite it already has.
	/// </summary>
	private void InitBoat()
	{
		Sprite boat = Resources.Load<Sprite>("Boat/Boat_" + LevelDataCenter.Instance.mSkinID);
		if(boat != null)
		{
			Spr_Boat.sprite = boat;	
		}
	}
	
	private void DemoStart()
	{
	}
	
	/// <summary>
	/// Switches to Playing before telling the logic to start. CheckGameEnd and ShowGameFailed act
	/// only while the status is Playing.
	/// </summary>
	public void StartGame()
	{
		this.mGameStatus = EGameStatus.Playing;
		mLogic.StartGame();
	}
	
	/// <summary>
	/// Reads the level table (Level_0 in the first-play tutorial), collects each distinct enemy id
	/// from "Enemy" rows and loads its animation group and sounds. It then loads item animations
	/// for the level's item list and warms the object pools.
	/// </summary>
	public void PreloadResources()
	{
		OOFormArray oa;
		if(mGameMode == EGameMode.FirstPlay) {
			oa = OOFormArray.ReadFromResources("Levels/Level_0");
		} else {
		    oa = OOFormArray.ReadFromResources("Levels/Level_" + GlobalVar.CurStageNum);
		}
		
		List<int> artList = new List<int>();
		//先初始化怪物的动画等资源
		mEnemyAnimationGroupDic.Clear();
		
		// Row 0 is skipped, so the table's first row is never treated as a spawn row.
		for(int i=1; i<oa.mRowCount; i++)
		{
			oa.SetCurrentRow(i);
			string logic = oa.GetString(0);
			
			if(logic == LEVEL_LOGIC_ENEMY)
			{
				int enemyID = oa.GetInt("arg2");
				// This only deduplicates the spawn id. A target id added below can repeat, and the
				// dictionary assignment later just overwrites the entry for a repeated id.
				if(!artList.Contains(enemyID))
				{
					artList.Add(enemyID);
					
					// A non-zero mChangeArg is treated as a further enemy id whose art and sounds
					// must also be loaded.
					int newEnemyID = (int)TableManager.GetEnemyData(enemyID, false).mChangeArg;
					if(newEnemyID != 0) {
						artList.Add(newEnemyID);
					}
					
				}
			}
		}
		
		for(int i=0; i<artList.Count; i++)
		{
			// For example, id 12 loads "AnimationGroup/Enemy2/Enemy_12". Unlike the item loop
			// below, a null result is still stored.
			AnimationGroup animationGroup = Resources.Load<AnimationGroup>("AnimationGroup/Enemy2/Enemy_" + artList[i]);
			mEnemyAnimationGroupDic[artList[i]] = animationGroup;
			
			SoundPlayManager.PreloadEnemy(artList[i]);
		}
		
		//物品动画
		foreach(int id in LevelDataCenter.Instance.mItemList)
		{
			AnimationGroup animationGroup = Resources.Load<AnimationGroup>("AnimationGroup/Item/Item_" + id);
			// Items with no animation group get no dictionary entry.
			if(animationGroup)
			{
				mItemAnimationGroupDic[id] = animationGroup;
			}
		}

		PreloadBullet();

		PreloadPrefab("FlyGold",10);
		PreloadPrefab("FlyPiece",10);
		PreloadPrefab("Bullet_Effect_Hit",10);
		PreloadPrefab("Enemy",10);

		// Creates ten effect objects far off screen at 9999, each given the FX_GoldDrop clip, so
		// these assets are loaded before play starts.
		for(int i = 0 ; i < 10 ; i ++) {
			GameObject obj = CreateEffectAnimation(new Vector3(9999,9999,0),"FX_GoldEnd",1);
			obj.GetComponent<EffectAnimationLogic>().AddClip("Animation/FX_GoldDrop");
		}
	}
	
	/// <summary>
	/// Attaches the UI prefab under the camera's parent and places it at z -550.
	/// </summary>
	void InitUI()
	{
		GameObject gameUI = ResourcesLoader.CreateObjectFromPath("GUI/Prefabs/GameUI/UI Panel");
		gameUI.name = "GameUI";
		gameUI.transform.parent = mMainCamera.transform.parent;
		gameUI.transform.localScale = Vector3.one;
		gameUI.transform.localPosition = new Vector3(0,0, -550);
	}
	
	/// <summary>
	/// Chooses the scene layer by area and stage. The stage picks one of three variants via
	/// CurStageNum % 3 + 1; for example area 2, stage 7 gives "LevelLayers/Level_2_2". The tutorial
	/// always uses Level_3_1, and the background texture depends only on the area.
	/// </summary>
	void InitScene()
	{
		GameObject sceneLayer;
		if(mGameMode == EGameMode.FirstPlay) {
			sceneLayer = ResourcesLoader.CreateObjectFromPath("LevelLayers/Level_3_1");
		} else {
		    sceneLayer = ResourcesLoader.CreateObjectFromPath("LevelLayers/Level_" + GlobalVar.GetCurAreaNum() + "_" + (GlobalVar.CurStageNum % 3 + 1));
		}
		
		if(sceneLayer)
		{
			sceneLayer.transform.parent = Game_Layer.parent;
			sceneLayer.transform.localScale = Vector3.one;
			sceneLayer.transform.localPosition = new Vector3(0, 0, -200);
		}
		
		mGameBG.mainTexture = Resources.Load<Texture2D>("Background/Background_" + GlobalVar.GetCurAreaNum());
	}
	
	/// <summary>
	/// The mode logic updates first, then DebugInput runs every frame.
	/// </summary>
	private void Update()
	{
		if(mLogic != null)
		{
			mLogic.Update();
		}
		
		DebugInput();
	}
	
	private void LateUpdate()
	{
		if(mLogic != null)
		{
			mLogic.LateUpdate();
		}
	}

	private void OnGUI()
	{
	}
	
	/// <summary>
	/// Pressing A drops the time scale to 0.1 and pressing S restores it to 1. The right mouse
	/// button only logs.
	/// </summary>
	public void DebugInput()
	{
		
		if (Input.GetKeyDown (KeyCode.A)) {
			Time.timeScale = 0.1f;
		}
		if (Input.GetKeyDown (KeyCode.S)) {
			Time.timeScale = 1;
		}
		else if(Input.GetKeyDown(KeyCode.D)) {
		}
		if (Input.GetMouseButtonDown(1)) {
			Debug.Log("Debug mouse button down");
		}
	}
	
	/// <summary>
	/// Weapons 108 and 110 fire two extra bullets. One starts 20–50 units left and aims slightly
	/// lower, the other starts 20–50 units right and aims slightly higher. The extras have
	/// mHasEffect turned off, and only the main bullet is returned.
	/// </summary>
	public GameObject CreateBulletAtTouch(CWeapon weaponData,Vector3 fromPos)
	{
		Vector3 touchPos = this.GetTouchPoint ();
		GameObject bulletObj = this.CreateBullet (weaponData, fromPos, touchPos);
		if (weaponData.mID == 110 || weaponData.mID == 108) {
			GameObject bulletObj2 = this.CreateBullet (weaponData, fromPos + new Vector3(UnityEngine.Random.Range(-50,-20),0,0), touchPos + new Vector3 (UnityEngine.Random.Range (-20, 20), UnityEngine.Random.Range (-30, -10)));
			bulletObj2.GetComponent<BulletLogic> ().mHasEffect = false;
			bulletObj2 = this.CreateBullet (weaponData, fromPos + new Vector3(UnityEngine.Random.Range(20,50),0,0), touchPos + new Vector3 (UnityEngine.Random.Range (-20, 20), UnityEngine.Random.Range (10, 30)));
			bulletObj2.GetComponent<BulletLogic> ().mHasEffect = false;
		}
		return bulletObj;
	}

	public void PreloadBullet(int count = 4) {
		PreloadPrefab("Bullet_Player",count);
	}

	/// <summary>
	/// Takes count objects from the pool before returning any. This forces the pool to create count
	/// distinct instances instead of handing back the same one each time. They are parked at 9999
	/// under Game_Layer and then all returned.
	/// </summary>
	public void PreloadPrefab(string name,int count) {
		List<GameObject> cacheCollection = new List<GameObject>();

		for(int i = 0 ; i < count ; i ++) {
			GameObject prefabObj = GameObjectPool.Instance.CreateObject(name);
			prefabObj.transform.parent = Game_Layer;
			
			prefabObj.transform.localPosition = new Vector3(9999,9999,0);
			prefabObj.transform.localScale = Vector3.one;
			cacheCollection.Add(prefabObj);
		}

		foreach(GameObject obj in cacheCollection) {
			GameObjectPool.Instance.DestroyObject(obj);
		}
	}

	/// <summary>
	/// Aims at the target with a random vertical spread of ±sin(mOffsetAngle)·distance. For
	/// example, 30° over a distance of 400 allows y offsets between -200 and 200. The x offset is
	/// Random.Range(0,0), which is 0.
	/// </summary>
	public GameObject CreateBullet(CWeapon weaponData,Vector3 fromPos, Vector3 targetPosition)
	{
		//脚色模型用的是正射影像机,所以z加进来的值都是不会改变效果的
		//所以加多了Z,好像会造成子弹出现发射延迟一样的拖尾效果
		GameObject bulletObj = GameObjectPool.Instance.CreateObject("Bullet_Player");
		bulletObj.transform.parent = Game_Layer;

		bulletObj.transform.localPosition = fromPos;
		bulletObj.transform.SetPositionZ(-5);
		bulletObj.transform.localScale = Vector3.one;


		float dis = Vector2.Distance(new Vector2(fromPos.x,fromPos.y),new Vector2(targetPosition.x,targetPosition.y));
		float xMax = Mathf.Sin(weaponData.mOffsetAngle*Mathf.Deg2Rad)*dis;

		float randomX = UnityEngine.Random.Range(0,0);
		float randomY = UnityEngine.Random.Range(-xMax,xMax);


		bulletObj.GetComponent<BulletLogic>().Init(targetPosition+new Vector3(randomX,randomY,0),weaponData,-1);
		return bulletObj;
	}

	/// <summary>
	/// An enemy counts as near when it is under 10 units from the point.
	/// </summary>
	private bool NearOtherEnemy(float x,float y) {
		Vector3 position = new Vector3(x,y,0);
		
		for(int i = 0;i < mEnemyList.Count;i ++) {
			if(mEnemyList[i].DistanceToPoint(position) < 10) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns null if the pool yields no object. It tries up to 10 random spawn points just past
	/// AutoScale.mAutoWidth and keeps the last one even if it is still crowded. The y range
	/// excludes mLandMaxY because it uses the int Range overload. Setting z to y/100 places lower-y
	/// enemies in front; for example y 250 gives z 2.5.
	/// </summary>
	public GameObject CreateEnemy(int enemyID = 1,int enemyLevel = 1)
	{
		GameObject enemyObj = GameObjectPool.Instance.CreateObject("Enemy");

		if(enemyObj == null) {
			return null;
		}

		float x = 0;
		int y = 0;
		int i = 0;
		do {
			y = UnityEngine.Random.Range(0 ,(int)LevelDataCenter.Instance.mLandMaxY);
			x = AutoScale.mAutoWidth + UnityEngine.Random.Range(0,100);
			i ++;
		}while(NearOtherEnemy(x,y) && i < 10);

		enemyObj.transform.parent = Game_Layer;
		enemyObj.transform.localPosition = new Vector3(x,y, y/100f);
		enemyObj.transform.localScale = Vector3.one;
		
		enemyObj.GetComponent<EnemyLogic>().Init(y,enemyID,enemyLevel);
		return enemyObj;
	}
	
	/// <summary>
	/// Registers the stopper through AddStoper, which makes every enemy refresh its target.
	/// </summary>
	public void CreateStoper(Vector3 pos,int hp=0)
	{
		GameObject stoper = ResourcesLoader.CreateObject("Stoper");
		AttackerObject stopLogic = stoper.GetComponent<AttackerObject>();
		stoper.transform.parent = Game_Layer;
		stoper.transform.localScale = Vector3.one;
		stoper.transform.localPosition = pos;
		stopLogic.mHP = hp;
		
		this.AddStoper(stopLogic);
	}
	
	/// <summary>
	/// Parks the object at 99999 with the land's middle z. ItemLogic.Init receives the real
	/// position.
	/// </summary>
	public ItemLogic CreateItem(Vector3 pos, int itemID,int itemLevel)
	{
		GameObject item = ResourcesLoader.CreateObject("Item");
		ItemLogic itemLogic = item.GetComponent<ItemLogic>();
		item.transform.parent = Game_Layer;
		item.transform.localScale = Vector3.one;
		item.transform.localPosition = new Vector3( 99999, 99999,LevelDataCenter.Instance.mLandMidZ);
		itemLogic.Init(pos,itemID,itemLevel);
		
		return itemLogic;
	}
	
	/// <summary>
	/// The attacker must carry an EnemyLogic. The bullet starts at the attacker's position plus
	/// that enemy's ShootOffset from the table, with z -5.
	/// </summary>
	public GameObject CreateEnemyBullet(CAttack attack,AttackerObject attackTarget)
	{
		GameObject enemyBullet = ResourcesLoader.CreateObject("Bullet_Enemy");
		enemyBullet.transform.parent = Game_Layer;
		enemyBullet.transform.localScale = Vector3.one;
		
		int enemyID = attack.mAttacker.GetComponent<EnemyLogic>().mEnemyID;
		enemyBullet.transform.localPosition = attack.mAttacker.transform.localPosition + TableManager.GetEnemyAnimation(enemyID).ShootOffset;
		enemyBullet.transform.SetPositionZ(-5);
	
		enemyBullet.GetComponent<EnemyBulletLogic>().Init(attack,attackTarget);
		
		return enemyBullet;
	}
	
	/// <summary>
	/// Type 1 ship starting at x -100, 200 units below mAutoHeight.
	/// </summary>
	public GameObject CreateStartShip()
	{
		GameObject StartShip = ResourcesLoader.CreateObject("Ship");
		StartShip.transform.parent = Game_Layer;
		StartShip.transform.localScale = Vector3.one;
		StartShip.transform.localPosition = new Vector3(-100,AutoScale.mAutoHeight - 200, -20);

		StartShip.GetComponent<ShipLogic>().Init(1);
		
		return StartShip;
	}
	
	/// <summary>
	/// Type 2 ship starting at x 0 and y mAutoHeight.
	/// </summary>
	public GameObject CreateNormalShip()
	{
		GameObject NormalShip = ResourcesLoader.CreateObject("Ship");
		NormalShip.transform.parent = Game_Layer;
		NormalShip.transform.localScale = Vector3.one;
		NormalShip.transform.localPosition = new Vector3(0,AutoScale.mAutoHeight, -20);

		NormalShip.GetComponent<ShipLogic>().Init(2);

		return NormalShip;
	}

	/// <summary>
	/// Parented under Game_Layer's grandparent, so the zoom tweens that ScaleEndScreen applies to
	/// Game_Layer.parent do not move it. It sits at z -600 and scale 1.1.
	/// </summary>
	public GameObject CreateGift(Vector3 pos,GiftData gif) {
		GameObject gift = GameObjectPool.Instance.CreateObject("Gift");
		gift.transform.parent = Game_Layer.parent.parent;
		gift.transform.localScale = new Vector3(1.1f,1.1f,1);
		gift.transform.localPosition = new Vector3(pos.x,pos.y, -600);
		gift.GetComponent<GiftLogic>().Init(gif);
		return gift;
	}

	public GameObject CreateFlyGold(Vector3 pos,int count) {
		GameObject flyGold = GameObjectPool.Instance.CreateObject("FlyGold");
		flyGold.transform.parent = Game_Layer.parent.parent;
		flyGold.transform.localScale = new Vector3(1.1f,1.1f,1);
		flyGold.transform.localPosition = new Vector3(pos.x,pos.y, -600);
		flyGold.GetComponent<FlyCoinLogic>().Init(count);
		return flyGold;
	}

	/// <summary>
	/// Appears 50 left of and 100 above the player's local position.
	/// </summary>
	public GameObject CreateStealIcon(int id) {
		Debug.Log("CreateStealIcon:" + id);
		GameObject stealIcon = ResourcesLoader.CreateObject("StealIcon");
		stealIcon.transform.parent = Game_Layer;
		stealIcon.transform.localScale = new Vector3(1.1f,1.1f,1);
		stealIcon.transform.localPosition = Player.transform.localPosition + new Vector3(-50,100);
		stealIcon.GetComponent<StealIconLogic>().Init(id);
		return stealIcon;
	}

	public GameObject CreateShipGift(Vector3 pos)
	{
		return CreateGift(pos,LevelDataCenter.Instance.GetRandomShipGift());
	}
	
	public GameObject CreateDuckGift(Vector3 pos)
	{
		return CreateGift(pos,LevelDataCenter.Instance.GetRandomNormalGift());
	}

	/// <summary>
	/// Spawns at a random x from 500 to 999 on the land's middle y. It differs from
	/// CreateUnlockGiftDuck only in the duck logic passed to Init.
	/// </summary>
	public GameObject CreateRandomGiftDuck()
	{
		GameObject duck = ResourcesLoader.CreateObject("Duck");
		duck.transform.parent = Game_Layer;
		duck.transform.localScale = Vector3.one;
		duck.transform.localPosition = new Vector3( UnityEngine.Random.Range(500,1000),LevelDataCenter.Instance.mLandMidY,1.25f);

		duck.GetComponent<GiftDuckLogic>().Init(new DuckLogic_Normal());
		return duck;
	}

	public GameObject CreateUnlockGiftDuck()
	{
		GameObject duck = ResourcesLoader.CreateObject("Duck");
		duck.transform.parent = Game_Layer;
		duck.transform.localScale = Vector3.one;
		duck.transform.localPosition = new Vector3( UnityEngine.Random.Range(500,1000),LevelDataCenter.Instance.mLandMidY,1.25f);
		
		duck.GetComponent<GiftDuckLogic>().Init(new DuckLogic_Unlock());
		return duck;
	}

	public void ShowGiftArrow(Vector3 pos) {
		Animation_Arrow.SetActive(true);
		Animation_Arrow.transform.localPosition = pos;
	}
	
	/// <summary>
	/// Deactivates the arrow only if it is active itself.
	/// </summary>
	public void HideGiftArrow() {
		if(Animation_Arrow.activeSelf) {
			Animation_Arrow.SetActive(false);
		}
	}

	/// <summary>
	/// For example, iceType 2 loads "IceBlock_2".
	/// </summary>
	public GameObject CreateIceBlock(int iceType = 1)
	{
		return ResourcesLoader.CreateObject("IceBlock_" + iceType);
	}

	public GameObject CreateFireEffect()
	{
		return ResourcesLoader.CreateObject("Animation_BurningDebuff");
	}

	public GameObject CreateLightEffect()
	{
		return ResourcesLoader.CreateObject("Animation_LightDebuff");
	}

	/// <summary>
	/// fName is prefixed with "Animation/" before Init; type is passed through.
	/// </summary>
	public GameObject CreateEffectAnimation(Vector3 pos,string fName,int type = 1)
	{
		GameObject effect = GameObjectPool.Instance.CreateObject("SpriteAnimation");
		effect.transform.parent = Game_Layer;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = pos;
		effect.GetComponent<EffectAnimationLogic>().Init("Animation/" + fName,type);
		return effect;
	}
							

	/// <summary>
	/// 获取游戏屏幕上Touch的位置
	/// </summary>
	public Vector3 GetTouchPoint()
	{
		return AutoScale.GetTouch(mMainCamera,Game_Layer);
	}
	
	/// <summary>
	/// A touch on "Background" or on any object whose name starts with "Duck" counts as a shot.
	/// IsStartShootTouch accepts only "Background".
	/// </summary>
	public bool IsShootTouch()
	{
		GameObject touchObj = AutoScale.GetTouchObject(mMainCamera);
		if(touchObj != null)
		{
			if(touchObj.name == "Background" || touchObj.name.StartsWith("Duck"))
			{
				return true;
			}
		}
		
		return false;
	}
	
	public bool IsStartShootTouch()
	{
		GameObject touchObj = AutoScale.GetTouchObject(mMainCamera);
		if(touchObj != null && touchObj.name == "Background")
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// x of -1 keeps the random spawn position. y is applied only when x is given, so passing x
	/// alone also places the enemy at y -1.
	/// </summary>
	public GameObject CreateAddEnemy(int enemyID=1,float x=-1,float y=-1,int level=1)
	{
		GameObject enemy = CreateEnemy(enemyID,level);
		
		if(x != -1) {
			enemy.transform.localPosition = new Vector3(x,y,enemy.transform.localPosition.z);
		}
		
		return enemy;
	}

	/// <summary>
	/// Decrements the pending count at the same moment the enemy joins the list, so the two
	/// together in CheckAllEnemyDie stay consistent.
	/// </summary>
	public void AddEnemyLogic(EnemyLogic enemyLogic)
	{
		mWaitAddEnemyCount--;
		this.mEnemyList.Add(enemyLogic);
	}

	/// <summary>
	/// Last removed enemy's position, used by StartSlowGame as the focus of the end zoom.
	/// </summary>
	private Vector3 mLastEnemyPosition = Vector3.zero;
	public void RemoveEnemy(EnemyLogic enemyLogic)
	{
		mLastEnemyPosition = enemyLogic.transform.localPosition;
		this.mEnemyList.Remove(enemyLogic);
	}
	
	#region 对象树创建相关
	
	public void CreateThrowObject(CAttack attack,AttackerObject attackTarget)
	{
		CreateEnemyBullet(attack,attackTarget);
	}
	
	#endregion
	
	#region 寻找目标
	
	/// <summary>
	/// Builds a CSelector from the arguments. enemyGroup is a bit mask and defaults to 3.
	/// </summary>
	public EnemyLogic[] GetRangeEnemys(Vector3 targetPoint,float hurtDistance,int enemyGroup=3,int distanceType=Distance_Middle,bool isSort=false)
	{
		CSelector selector = new CSelector();
		selector.mTargetPoint = targetPoint;
		selector.mSelectRange   = hurtDistance;
		selector.mEnemyPositionMask  = enemyGroup;
		selector.mDistanceType = distanceType;
		selector.mIsSort       = isSort;
		
		return SelectEnemy(selector);
	}
	
	/// <summary>
	/// Keeps an enemy only when all of its mask bits are inside the selector's mask. For example,
	/// selector mask 3 accepts enemy masks 1, 2 and 3 but not 4. Enemies with no mLogic are
	/// skipped. mTmpTarget and mTmpDistance are written onto each enemy so HurtEnemyAlgorithm_1 can
	/// read them later. The distance test is strict (&lt;).
	/// </summary>
	public EnemyLogic[] SelectEnemy(CSelector selector)
	{
		List<EnemyLogic> rangeEnemyList = new List<EnemyLogic>();
		
		foreach(EnemyLogic logic in this.mEnemyList)
		{
			if(logic.mLogic == null) {
				continue;
			}

			if((selector.mEnemyPositionMask & logic.mLogic.mEnemyMask) != logic.mLogic.mEnemyMask)
			{
				continue;
			}
			
			//需要保存临时的值
			logic.mTmpTarget = selector.mTargetPoint;
				
			// Any other distance type leaves mTmpDistance at whatever an earlier selection wrote.
			if(selector.mDistanceType == Distance_Middle)
			{
				logic.mTmpDistance = logic.DistanceToPoint(selector.mTargetPoint+ new Vector3(0, -TableManager.GetEnemyAnimation(logic.mEnemyID).mHeight/2, 0));
			}
			else if(selector.mDistanceType == Distance_X)
			{
				logic.mTmpDistance = logic.DistanceToPointX(selector.mTargetPoint.x);
			}
			
			if(logic.mTmpDistance < selector.mSelectRange)
			{
				//得到了hurtDistance以内的敌人
				rangeEnemyList.Add(logic);
			}
		}
		
		EnemyLogic[] enemyList = rangeEnemyList.ToArray();
		
		//排序
		if(selector.mIsSort)
		{
			//冒泡排序，按照tmpDistance进行排序
			EnemyLogic tmpEnemy = null;
			
			for(int i=0;i<enemyList.Length-1;i++)
			{
				for(int j=0;j<enemyList.Length-1-i;j++)
				{
					if(enemyList[j].mTmpDistance > enemyList[j+1].mTmpDistance)
					{
						tmpEnemy = enemyList[j];
						enemyList[j] = enemyList[j+1];
						enemyList[j+1] = tmpEnemy;
					}
				}
			}
		}
		
		return enemyList;
	}
	
	/// <summary>
	/// Damage is applied only when mAttack is positive. Algorithm 1 spreads damage with distance
	/// falloff, and Fixed hits every selected enemy for the full amount. Buffers are added even
	/// when the attack is zero. CreateBuffer is called once to test for a buffer and again for each
	/// enemy rather than sharing the tested result.
	/// </summary>
	public void AttackEnemy(CSelector selector,CAttack attackInfo)
	{

		
		EnemyLogic[] enemyList = SelectEnemy(selector);
		
		
		if( attackInfo.mAttack > 0)
		{
			switch(attackInfo.mAttackAlgorithm)
			{
			case 1:
			HurtEnemyAlgorithm_1(enemyList,attackInfo.mAttack,selector.mSelectRange);
				break;
			case EAttackAlgorithm.Fixed:
			HurtEnemyAlgorithm_2(enemyList,attackInfo.mAttack);
				break;
			}
		}
		
		if(EnemyBuffer.CreateBuffer(attackInfo) != null) {
			foreach(EnemyLogic enemy in enemyList) {
				if(enemy == null) {
					continue;
				}
				enemy.mLogic.mBufferManager.AddBuffer(EnemyBuffer.CreateBuffer(attackInfo));
			}
		}
	}

	/// <summary>
	/// Applies damage first, then adds a buffer if the attack defines one.
	/// </summary>
	public void AttackEnemy(EnemyLogic logic,CAttack attackInfo)
	{
		logic.Attacked(attackInfo.mAttack);
		if(logic != null && EnemyBuffer.CreateBuffer(attackInfo) != null) {
			logic.mLogic.mBufferManager.AddBuffer(EnemyBuffer.CreateBuffer(attackInfo));
		}
	}

	/// <summary>
	/// Uses one selector for enemies, items and ships. Items use the selector's point and range,
	/// ships use the range only.
	/// </summary>
	public void EffectAttack(CSelector selector, CAttack attackInfo) {
		AttackEnemy(selector,attackInfo);
		AttackItem(selector.mTargetPoint,selector.mSelectRange,attackInfo);
		AttackShip(selector, attackInfo);
	}
	
	//EnemyLogic 要进行排序
	public void HurtEnemyAlgorithm_1(EnemyLogic[] enemyList,int attack,float hurtDistance)
	{
		//按照公式分摊伤害。
		for(int i=0,remainHP = attack; i < enemyList.Length && remainHP > 0; i++)
		{
			int destoryHP = (int)(attack*(1-(enemyList[i].mTmpDistance*enemyList[i].mTmpDistance)/(hurtDistance*hurtDistance)));
			
			if( destoryHP > remainHP )
			{
				destoryHP = remainHP;
			}

			if(mGameMode == EGameMode.Pvp)
			{
				TestNetManager.Instance.mClient.PostSendAttack(enemyList[i].mEnemyID,destoryHP);
			}

			int realHurt = enemyList[i].Attacked(destoryHP);

			remainHP -= realHurt; 
		}
	}
	
	/// <summary>
	/// Each selected enemy takes the full attack. In PvP the hit is also posted after it is
	/// applied.
	/// </summary>
	public void HurtEnemyAlgorithm_2(EnemyLogic[] enemyList,int attack)
	{
		foreach(EnemyLogic enemy in enemyList)
		{
			enemy.Attacked(attack);

			if(mGameMode == EGameMode.Pvp)
			{
				TestNetManager.Instance.mClient.PostSendAttack(enemy.mEnemyID,attack);
			}
		}
	}
	
	public void HurtEnemy(EnemyLogic logic,int attack)
	{
		logic.Attacked(attack);
	}
	
	/// <summary>
	/// Each helper adds a new buffer object to the enemy's buffer manager.
	/// </summary>
	public void BurnEnemy(EnemyLogic enemyLogic, float bufferTime,float burningTime,int attack)
	{
		enemyLogic.mLogic.mBufferManager.AddBuffer(new EnemyBufferBurning(bufferTime,burningTime,attack));
	}

	public void FreezeEnemy(EnemyLogic enemyLogic, float bufferTime)
	{
		enemyLogic.mLogic.mBufferManager.AddBuffer(new EnemyBufferFreezing(bufferTime));
	}

	public void SlowEnemy(EnemyLogic enemyLogic, float bufferTime,float slowArg)
	{
		enemyLogic.mLogic.mBufferManager.AddBuffer(new EnemyBufferSlowing(bufferTime,slowArg));
	}
	
	public void StopEnemy(EnemyLogic enemyLogic, float bufferTime)
	{
		enemyLogic.mLogic.mBufferManager.AddBuffer(new EnemyBufferStopping(bufferTime));
	}

	/// <summary>
	/// The link effect starts 20 units right of and above fromObj, just in front of toObj in z. It
	/// is rotated and stretched to reach toObj, plays a sound and is destroyed after deleteTime.
	/// </summary>
	public void LightLinkEnemy(GameObject fromObj,GameObject toObj,float deleteTime)
	{
		GameObject LightObj = ResourcesLoader.CreateObject("LightEffectT");

		LightObj.transform.parent = Game_Layer;
		LightObj.transform.localPosition = new Vector3(fromObj.transform.localPosition.x + 20,fromObj.transform.localPosition.y + 20,toObj.transform.localPosition.z - 0.1f);
		LightObj.transform.localScale = Vector3.one;

		float distance = Vector3.Distance(fromObj.transform.localPosition,toObj.transform.localPosition);
		float angle = DefensePirateTool.GetAngle(fromObj.transform.localPosition,toObj.transform.localPosition);
		LightObj.GetComponent<LightEffect>().Init(angle,distance);

		OOAudioPlayer.Instance.PlaySoundOnce("weapon/eletricity");

		GameObject.Destroy(LightObj,deleteTime);
	}

	/// <summary>
	/// Selects enemies by x distance only, using the mask looked up for "Item_209". Enemies not yet
	/// dead start following the storm object.
	/// </summary>
	public void StormEnemy(GameObject stormItem,float hurtDistance)
	{
		Vector3  hurtPoint = stormItem.transform.localPosition;

		EnemyLogic[] enemyList = GetRangeEnemys( hurtPoint,hurtDistance ,TableManager.GetMask("Item_209") ,Distance_X);
		for(int i =0 ;i < enemyList.Length;i++)
		{
			if(!enemyList[i].mLogic.mIsDie)
			{
				enemyList[i].mLogic.SetFollowingObject(stormItem);
			}
		}
	}
	
	/// <summary>
	/// Only enemies currently following this storm object take 32 damage.
	/// </summary>
	public void HitEnemyStorm(GameObject stormItem)
	{
		EnemyLogic[] enemyList = mEnemyList.ToArray();
		
		for(int i=0;i<enemyList.Length;i++)
		{
			if(enemyList[i].mLogic.mFollowingObject == stormItem)
			{
				enemyList[i].Attacked(32);
			}
		}
	}
	
	/// <summary>
	/// Every enemy is told to clear its link to this storm object.
	/// </summary>
	public void ClearEnemyStorm(GameObject stormItem)
	{
		EnemyLogic[] enemyList = mEnemyList.ToArray();
		
		for(int i=0;i<enemyList.Length;i++)
		{
			enemyList[i].mLogic.ClearFollowingObject(stormItem);
		}
	}
	
	/// <summary>
	/// Used on failure to freeze living enemies in place. Dead and null entries are skipped.
	/// </summary>
	public void StandAllEnemy()
	{
		EnemyLogic[] enemyList = mEnemyList.ToArray();
		foreach(EnemyLogic enemy in enemyList)
		{
			if(enemy != null && !enemy.mLogic.mIsDie)
			{
				enemy.mLogic.ChangeStatus("Stand");
			}
		}
	}
	
	public void IdleAllEnemy()
	{
		EnemyLogic[] enemyList = mEnemyList.ToArray();
		foreach(EnemyLogic enemy in enemyList)
		{
			if(enemy != null && !enemy.mLogic.mIsDie)
			{
				enemy.mLogic.ChangeStatus("Idle");
			}
		}
	}

	/// <summary>
	/// Deals 9999999 damage to each enemy. Iterates over a copy because deaths can remove enemies
	/// from the list.
	/// </summary>
	public void KillAllEnemys()
	{
		EnemyLogic[] enemyList = mEnemyList.ToArray();
		foreach(EnemyLogic enemy in enemyList)
		{
			HurtEnemy(enemy,9999999);
		}
	}
	
	#endregion
	
	/// <summary>
	/// Stoppers enemies may target instead of the player. Adding or removing one makes every enemy
	/// refresh its target.
	/// </summary>
	public List<AttackerObject> mStoperList = new List<AttackerObject>();
	
	public void AddStoper(AttackerObject stoper)
	{
		mStoperList.Add(stoper);
		RefreshEnemyTarget();
	}
	
	public void RemoveStoper(AttackerObject stoper)
	{
		mStoperList.Remove(stoper);
		RefreshEnemyTarget();
	}
	
	public void RefreshEnemyTarget()
	{
		EnemyLogic[] enemyList = mEnemyList.ToArray();
		foreach( EnemyLogic enemy in enemyList)
		{
			enemy.mLogic.RefreshTarget();
		}
	}
	
	/// <summary>
	/// Returns the nearest stopper whose x is strictly less than the enemy's, otherwise the
	/// player's attacker. For example, an enemy at x 600 with stoppers at 400 and 700 gets the one
	/// at 400. abortStoper skips stoppers entirely.
	/// </summary>
	public AttackerObject GetPlayerAttacker(Vector3 enemyPos,bool abortStoper = false)
	{
		AttackerObject defaultAttacker = mPlayerLogic.GetComponent<AttackerObject>();
		
		if(abortStoper)
		{
			return defaultAttacker;
		}
		
		float minDistance = 99999;
		if(mStoperList.Count > 0)
		{
			foreach(AttackerObject stoper in mStoperList)
			{
				if(enemyPos.x > stoper.transform.localPosition.x)
				{
					float d = Vector3.Distance(enemyPos,stoper.transform.localPosition);
					if( d < minDistance)
					{
						minDistance = d;
						defaultAttacker = stoper;
					}
				}
			}
		}

		return defaultAttacker;		
	}
	
	/// <summary>
	/// Raised from UseItem with the id of the item that was used.
	/// </summary>
	public event Action<int> onUseItem;
	
	/// <summary>
	/// The item is placed at the touch point returned by GetTouchPoint.
	/// </summary>
	public void OnUseItem(Vector3 mousePos, int itemID,int level)
	{
		Vector3 mousePos2 = mMainCamera.ScreenToWorldPoint(mousePos);
		UseItem(Instance.GetTouchPoint(),itemID,level);
	}

	/// <summary>
	/// Creates the item, records the achievement and game event, then notifies onUseItem listeners.
	/// </summary>
	void UseItem(Vector3 pos,int itemID,int level) {
		Instance.CreateItem(pos,itemID,level);
		AchievementManager.Instance.UsedItem(itemID);

		GameEventManager.GameUseItem(itemID);

		if(onUseItem != null) {
			onUseItem(itemID);
		}
	}

	/// <summary>
	/// The skill is an item id taken from the current skin's data; 0 means the skin has none.
	/// </summary>
	public void OnUseSkill()
	{
		int itemID = TableManager.GetSkinData(LevelDataCenter.Instance.mSkinID, 1).mSkill;
		
		if(itemID == 0) {
			return;
		}

		StartCoroutine(StartUseSkill(LevelDataCenter.Instance.mSkinID,itemID));
	}

	/// <summary>
	/// Shows the skill effect at screen centre, waits one second of scaled time, then reads the
	/// skin level and uses the item at screen centre.
	/// </summary>
	IEnumerator StartUseSkill(int skinID,int itemID) {

		GameObject obj = CreateEffectAnimation(new Vector3(AutoScale.mAutoWidth/2,AutoScale.mAutoHeight/2,-1000),"Effect_Skill",1);
		obj.transform.localScale = new Vector3(1.2f,1.2f,1);
		yield return new WaitForSeconds(1.0f);
		int level = Saver.Instance.GetSkinSave(skinID).Level;
		UseItem(new Vector3(AutoScale.mAutoWidth/2,AutoScale.mAutoHeight/2,0)
		        ,itemID,level);
	}
	
	public void OnChangeWeapon(int weaponID)
	{
		Player.GetComponent<PlayerLogic>().ChangeWeapon(weaponID);
	}
	
	#region 物品列表
	
	public List<ItemLogicBase> mItemList = new List<ItemLogicBase>();
	
	public void AddItem(ItemLogicBase item)
	{
		mItemList.Add(item);
	}
	
	/// <summary>
	/// Removing an item that is not in the list does nothing.
	/// </summary>
	public void RemoveItem(ItemLogicBase item)
	{
		if(!mItemList.Contains(item))
		{
			return;
		}
		mItemList.Remove(item);
	}
	
	/// <summary>
	/// Iterates over a copy and hits items within hurtDistance inclusive, unlike the strict test
	/// used for enemies.
	/// </summary>
	public void AttackItem(Vector3 targetPoint, float hurtDistance, CAttack attackInfo)
	{
		ItemLogicBase[] itemList = mItemList.ToArray();
		
		foreach(ItemLogicBase item in itemList)
		{
			if(item.mItemLogic.DistanceToPoint(targetPoint) <= hurtDistance)
			{
				item.Attacked(attackInfo);
			}
		}
	}
	
	#endregion
	
	#region 宠物列表
	/// <summary>
	/// Only pet ids from 400 to 500 inclusive spawn a pet, placed 300 units above the player.
	/// </summary>
	public void InitPet() {
		if(LevelDataCenter.Instance.mPetID < 400 || LevelDataCenter.Instance.mPetID > 500) {
			return;
		}
		GameObject petObj = ResourcesLoader.CreateObject("Pet");
		petObj.transform.parent = Game_Layer;
		petObj.transform.localPosition = Player.transform.localPosition + new Vector3(0,300,0);
		petObj.transform.localScale = Vector3.one;
	}
	#endregion
	
	/// <summary>
	/// Ids 8, 17 and 301 are bosses. EventEnemyDie ends the level when any of them dies.
	/// </summary>
	public bool IsBossEnemy(int id)
	{
		List<int> bossLists = new List<int>(new int[]{8,17,301});
		return bossLists.Contains(id);
	}
	
	/// <summary>
	/// Notifies the level runner. Only when the runner then reports End are all enemies marked dead
	/// and the slow-motion ending started.
	/// </summary>
	public void CheckAllEnemyDie()
	{
		if(this.mEnemyList.Count <= 0 && mWaitAddEnemyCount <= 0)
		{
			mLogic.mLevelRunner.EnemyAllDie();

			if(mLogic.mLevelRunner.mStatus == ELevelRunnerStatus.End)
			{
				mIsAllEnemyDies = true;
				StartCoroutine(StartSlowGame());
			}
		}
	}
	/// <summary>
	/// Zooms the game layer's parent to 1.3 so focusPos moves to the screen centre, then clamps to
	/// keep the view inside bounds. Example with width 1280, height 720, focus (900, 300) and this
	/// transform at 0: x gives 640 − 1170 = −530, clamped to −384; y gives 360 − 390 = −30, which
	/// stays.
	/// </summary>
	void ScaleEndScreen(Vector3 focusPos) {
		TweenScale.Begin (Game_Layer.parent.gameObject,0.15f,new Vector3 (1.3f,1.3f,1));
		float newPosX = AutoScale.mAutoWidth/2 - focusPos.x * 1.3f;
		float newPosY = AutoScale.mAutoHeight/2 - focusPos.y * 1.3f;

		float posX = Mathf.Clamp(transform.localPosition.x + newPosX,-AutoScale.mAutoWidth*0.3f,0);
		float posY = Mathf.Clamp(transform.localPosition.y + newPosY,-AutoScale.mAutoHeight*0.3f,0);

		TweenPosition.Begin (Game_Layer.parent.gameObject,0.15f,new Vector3(posX,posY,0));
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so at 0.2 time scale the 0.3 s pause lasts 1.5 real
	/// seconds. After it, time scale, sound pitch, zoom and position are restored before
	/// CheckGameEnd runs.
	/// </summary>
	IEnumerator StartSlowGame()
	{
		Time.timeScale = 0.2f;
		OOAudioPlayer.Instance.SetAllSoundPich(0.4f);
		
		ScaleEndScreen (mLastEnemyPosition);
		yield return new WaitForSeconds(0.3f);
		TweenScale.Begin (Game_Layer.parent.gameObject,0.15f,new Vector3 (1,1,1));
		TweenPosition.Begin (Game_Layer.parent.gameObject,0.15f,new Vector3 (0,0,0));
		Time.timeScale = 1;
		OOAudioPlayer.Instance.SetAllSoundPich(1);
		CheckGameEnd();
	}
	
	/// <summary>
	/// Every death adds to the kill counter. A boss death ends the level at once; any other death
	/// checks whether all enemies are gone.
	/// </summary>
	public void EventEnemyDie(int enemyID,int enemyLevel)
	{
		AddEnemyDieCount();
		
		if(IsBossEnemy(enemyID))
		{
			CheckBossDie();
		}
		else
		{
			CheckAllEnemyDie();
		}
	}
	
	/// <summary>
	/// Kills the remaining enemies and force-ends the runner, so the level is won without waiting
	/// for later waves.
	/// </summary>
	void  CheckBossDie()
	{
		KillAllEnemys();
		mLogic.mLevelRunner.ForceEnd();
		mIsAllEnemyDies = true;
		StartCoroutine(StartSlowGame());
	}
	
	private int mGiftCount = 0;
	
	public int mEnemyDieCount = 0;
	public UILabel Label_Kill;
	
	public GameObject Effect_Kill;
	
	/// <summary>
	/// Kill combo counter. Each kill restarts a 2-second timer that calls ClearEnemyDieCount. The
	/// label shows the count with "k" for 1 and "s" for more. Any TweenAlpha on the label is
	/// disabled before the pop animation plays.
	/// </summary>
	public void AddEnemyDieCount()
	{
		mEnemyDieCount ++;
		CancelInvoke("ClearEnemyDieCount");
		Invoke("ClearEnemyDieCount",2);
		Label_Kill.text = mEnemyDieCount + (mEnemyDieCount <= 1 ? "k" : "s");
		TweenAlpha tAlpha = Label_Kill.GetComponent<TweenAlpha>();
		if(tAlpha != null)  {
			tAlpha.enabled = false;
		}
		Label_Kill.gameObject.animation.Play("HitLabelPop");
	}
	
	public void PlayKillEffect(string eName)
	{
		Effect_Kill.transform.SetPositionY(AutoScale.mAutoHeight/3 * 2);
		Effect_Kill.GetComponent<EasyMotion2D.SpriteAnimation>().Play(eName);
	}
	
	public void ClearEnemyDieCount()
	{
		Label_Kill.gameObject.animation.Play("HitLabelHide");
		mEnemyDieCount = 0;
	}
	
	public void EventAddGift()
	{
		mGiftCount ++;
	}
	
	/// <summary>
	/// When the last gift is removed, the level may end.
	/// </summary>
	public void EventRemoveGift()
	{
		mGiftCount --;
		
		if(mGiftCount <= 0)
		{
			CheckGameEnd();
		}
	}
	
	/// <summary>
	/// Finishes only while Playing, after all enemies are dead and with no gifts left. When new
	/// unlocks exist it spawns the unlock duck and returns early, without saving, scheduling
	/// ShowGameWin or clearing the preload caches. Otherwise it saves and shows the win dialog
	/// after one second.
	/// </summary>
	public void CheckGameEnd()
	{
		if(mGameStatus != EGameStatus.Playing ||
		   !mIsAllEnemyDies || 
		   mGiftCount > 0)
		   return;

		LevelClear();

		mGameStatus = EGameStatus.Win;
		mPlayerLogic.PlayWin();

		if(mGameMode == EGameMode.Pvp)
		{
			TestNetManager.Instance.mClient.PostSendGameWin();
		}

		if(UnlockChecker.CheckNewUnlockedObjects(false).Count > 0)
		{
			Debug.Log("UnlockChecker.CheckNewUnlockedObjects");
			LevelDataCenter.Instance.mUnlockList = UnlockChecker.CheckNewUnlockedObjects(true);

			CreateUnlockGiftDuck();
			return;
		}
		else
		{
			Saver.Instance.Save();
			Invoke("ShowGameWin",1);
		}
		
		ClearPreloadAche();
	}
	
	void ClearPreloadAche()
	{
		mEnemyAnimationGroupDic.Clear();
		mItemAnimationGroupDic.Clear();
		//自动回收预加载的音效内存
		OOAudioPlayer.Instance.FreeAche();
	}
	
	/// <summary>
	/// The label rises 150 units over 0.8 s. StartTweenPopLabel fades it from 0.2 s and returns it
	/// to the pool at 1.2 s.
	/// </summary>
	public GameObject CreatePopLabel(string text,Vector3 pos,Color color)
	{
		GameObject popLabel = GameObjectPool.Instance.CreateObject("PopLabel");
		popLabel.transform.parent = Game_Layer;
		popLabel.transform.localScale = Vector3.one;
		popLabel.transform.localPosition = new Vector3(pos.x,pos.y,-100);
		
		popLabel.GetComponent<UILabel>().text = text;
		popLabel.GetComponent<UILabel>().color = color;
		
		
		TweenPosition.Begin(popLabel,0.8f,new Vector3(pos.x,pos.y + 150f,-100));
		
		StartCoroutine(StartTweenPopLabel(popLabel));
		return popLabel;
	}
	
	IEnumerator StartTweenPopLabel(GameObject obj)
	{
		yield return new WaitForSeconds(0.2f);
		TweenAlpha.Begin(obj,0.4f,0);
		yield return new WaitForSeconds(1f);
		GameObjectPool.Instance.DestroyObject(obj);
	}

	public void ShowUnlockDialog()
	{
		GameUIDialogManager.Instance.ShowDialog(DialogType.Unlock);	

		Saver.Instance.Save();
	}
	
	public void OnCloseUnlockDialog()
	{
	}
	
	public void GameEnd()
	{
		OnLeftGameScene();
	}
	
	public void OnLeftGameScene()
	{
	}
	
	/// <summary>
	/// Time scale 0 stops scaled updates. iTween on the camera is paused separately.
	/// </summary>
	public void PauseGame()
	{
		Time.timeScale = 0;
		PauseGameTween();
	}
	
	public void ResumeGame()
	{
		Time.timeScale = 1;
		ResumeGameTween();
	}
	
	public void PauseGameTween()
	{
		iTween.Pause(mMainCamera.gameObject);
	}
	
	public void ResumeGameTween()
	{
		iTween.Resume(mMainCamera.gameObject);
	}
	
	public void AddGold(int gold)
	{
		GameUIGoldManager.Instance.AddGold(gold);
	}
	
	/// <summary>
	/// Called by Invoke one second after the win. The status check skips the dialog if the state
	/// changed in between.
	/// </summary>
	public void ShowGameWin()
	{
		if(mGameStatus != EGameStatus.Win)
			return;

		OOAudioPlayer.Instance.PlaySound("game/game_win");
		GameUIDialogManager.Instance.ShowDialog(DialogType.Win);		
	}

	/// <summary>
	/// Unlocks the next stage only when the cleared stage is the newest unlocked one. For example,
	/// stage 5 with 5 unlocked unlocks stage 6; replaying stage 3 does not.
	/// </summary>
	public void LevelClear() {
		mLogic.GameEnd();
		
		GameEventManager.WinLevel(GlobalVar.CurStageNum);
		
		GameUIGoldManager.Instance.SaveTotalGold();
		
		if(GlobalVar.CurStageNum == Saver.Instance.UnlockedStageAmount)
		{
			Saver.Instance.UnlockNewStage();
			GameBonus.SetStageBonus(0);
		}
	}

	public void LevelFailed() {
		ResumeGameTween();
		OOAudioPlayer.Instance.PlaySound("game/game_failed");
		
		GameEventManager.LoseLevel(GlobalVar.CurStageNum);
		
		mLogic.GameEnd();
		
		ClearPreloadAche();
		
		Saver.Instance.Save();
	}
	
	public void OnGameFailed()
	{
		mLogic.OnGameFailed();
	}
	
	/// <summary>
	/// Acts only from Playing and switches to Lose. PvP reports the loss and shows the lose dialog;
	/// other modes offer a revive.
	/// </summary>
	public void ShowGameFailed()
	{
		if(mGameStatus != EGameStatus.Playing)
			return;
		
		mGameStatus = EGameStatus.Lose;
		StandAllEnemy();
		mLogic.mLevelRunner.PauseGame();
		PauseGameTween();
		if(mGameMode == EGameMode.Pvp)
		{
			TestNetManager.Instance.mClient.PostSendGameLose();

			GameUIDialogManager.Instance.ShowDialog(DialogType.Lose);
		}
		else
		{
			GameUIDialogManager.Instance.ShowDialog(DialogType.Revive);
		}
	}
	
	/// <summary>
	/// Returns to Playing and resumes play. It then uses item 209 at level 1 through OnUseItem,
	/// which also triggers the achievement, the game event and onUseItem.
	/// </summary>
	public void ReviveGame()
	{
		mGameStatus = EGameStatus.Playing;
		ResumeGameTween();
		mPlayerLogic.Revive();
		mLogic.mLevelRunner.ResumeGame();
		//Recover And Revive
		OnUseItem(new Vector3(0,0,0),209,1);
	}
	
	#region 场景缩放相关

	public void ScaleScreen(float toScale = 1.004f,float toTime = 0.1f,float endTime = 0.25f,iTween.EaseType type = iTween.EaseType.easeInOutSine)
	{
		StartCoroutine(StartScaleScreen(toScale,toTime,endTime,type));
	}
	
	/// <summary>
	/// Scales the camera to toScale over toTime, then back to 1 over endTime.
	/// </summary>
	IEnumerator StartScaleScreen(float toScale = 1.004f,float toTime = 0.1f,float endTime = 0.25f,iTween.EaseType type = iTween.EaseType.easeInOutSine)
	{
		
		iTween.ScaleTo(mMainCamera.gameObject, iTween.Hash("scale", new Vector3(toScale,toScale,1), "time", toTime , "easetype", type));
		yield return new WaitForSeconds(toTime);
		iTween.ScaleTo(mMainCamera.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", endTime , "easetype", type));
	}  
	
	public void ShakeScreen(float shake = 0.01f,float time = 0.5f)
	{
		iTween.ShakeScale(mMainCamera.gameObject,new Vector3(shake,shake,0),time);
	}

	/// <summary>
	/// Type 1 is a short zoom pulse and type 2 a camera shake. Other values do nothing.
	/// </summary>
	public void AttackShakeScreen(int type = 1)
	{
		switch(type)
		{
		case 1:
			StartCoroutine(StartScaleScreen(1.002f,0.1f,0.15f));
			break;
		case 2:
			ShakeScreen(0.01f,0.25f);
			break;
		}
	}
	#endregion

	public BloodLogic Spr_Blood;
	
	public void SetBloodPercent(float percent)
	{
		Spr_Blood.SetValue(percent);
	}

	public IceLogic Spr_Ice;
	
	public void ActiveIce(float time)
	{
		Spr_Ice.ActiveIce(time);
	}
	
	public RainSmokeLogic mRainSmoke;
	public ScreenRainLogic mRainScreen;
	public void ActiveRainScreen(float time)
	{
		mRainSmoke.ActiveSmoke(time);
		mRainScreen.ActiveRain();
		RainCloudManager.SetCloudTime(time);
	}
	
	public ScreenPoisonLogic Screen_Posion;
	
	public System.Collections.Generic.List<ShipLogic_Normal> mShipList = new List<ShipLogic_Normal>();
	
	public void AddShip(ShipLogic_Normal ship)
	{
		mShipList.Add(ship);
	}
	
	public void RemoveShip(ShipLogic_Normal ship)
	{
		mShipList.Remove(ship);
	}
	
	/// <summary>
	/// Iterates over a copy. Distance is measured from the attacker's position, not from the
	/// selector's target point, and compared strictly with the range.
	/// </summary>
	public void AttackShip(CSelector selector,CAttack attackInfo)
	{
		ShipLogic_Normal[] shipList = mShipList.ToArray();
		
		foreach(ShipLogic_Normal ship in shipList)
		{
			if(ship.mShipLogic.DistanceToPoint(attackInfo.mAttacker.transform.localPosition) < selector.mSelectRange)
			{
				ship.Attacked();
			}
		}
	}
	

	/// <summary>
	/// Integer division gives the hundreds part; for example 412 gives 4, a pet.
	/// </summary>
	public static int GetIDType(int id) {
		return id / 100;
	}

	/// <summary>
	/// For example, 105 gives "icon_weapon_105". Ids whose type is not 1 to 4 give an empty string.
	/// </summary>
	public static string GetIconName(int id) {
			if(GetIDType(id) == SALE_TYPE_WEAPON) {
				return "icon_weapon_" + id;
			}
			
			if(GetIDType(id) == SALE_TYPE_ITEM) {
				return "icon_item_" + id;
			}
			
			if(GetIDType(id) == SALE_TYPE_SKIN) {
				return "icon_skin_" + id;
			}
			
			if(GetIDType(id) == SALE_TYPE_PET) {
				return "icon_pet_" + id;
			}
			
			return string.Empty;
		}
}
