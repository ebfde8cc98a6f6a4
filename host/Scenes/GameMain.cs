// "GameMain": the battle field (GameMain with GameMainManager, the player, camera, anchors, the Background
// collider and the screen effects) and the in-game HUD prefab "GUI/Prefabs/GameUI/UI Panel".
using EasyMotion2D;
using UnityEngine;
using SpriteRenderer = UnityEngine.SpriteRenderer;

static partial class Scenes
{
	/// <summary>A SpriteAnimation with a control of type T sending its events and messages to TARGET.</summary>
	static T Anim<T>(Transform parent, string path, GameObject target, params SpriteAnimationClip[] clips) where T : SpriteAnimationControl
	{
		// Creates, or reuses, the object at PATH and then wires it exactly as AnimOn does.
		return AnimOn<T>(Build.Obj(parent, path), target, clips);
	}

	/// <summary>
	/// Build.Add reuses components already on GO, but animations is always replaced by CLIPS. With
	/// no clips given, the params array is empty, so the animation holds no clips. With a null
	/// TARGET, the control sends its events to its own object.
	/// </summary>
	static T AnimOn<T>(GameObject go, GameObject target, params SpriteAnimationClip[] clips) where T : SpriteAnimationControl
	{
		SpriteAnimation a = Build.Add<SpriteAnimation>(go);
		a.animations = clips;
		T ctr = Build.Add<T>(go);
		ctr.mAnimation = a;
		// The full namespace is needed here because this file aliases SpriteRenderer to Unity's
		// sprite renderer.
		ctr.mRender = Build.Add<EasyMotion2D.SpriteRenderer>(go);
		ctr.mObjectTarget = target != null ? target : go;
		return ctr;
	}

	/// <summary>
	/// All clips share one length and wrap mode, in the order of NAMES. For example, the four
	/// gun-fire names at 0.1f and Once give four clips of 0.1 s that play once.
	/// </summary>
	static SpriteAnimationClip[] Clips(float length, WrapMode wrap, params string[] names)
	{
		SpriteAnimationClip[] c = new SpriteAnimationClip[names.Length];
		for (int i = 0; i < names.Length; i++) c[i] = Clip(names[i], length, wrap);
		return c;
	}

	/// <summary>A screen-sized sprite with a blank picture (the screen effects read its size).</summary>
	static SpriteRenderer ScreenSprite(Transform parent, string path)
	{
		// Uses Unity's SpriteRenderer, through the alias, not EasyMotion2D's.
		SpriteRenderer r = Build.Add<SpriteRenderer>(parent, path);
		r.sprite = BlankSprite();
		return r;
	}

	static UnityEngine.Sprite BlankSprite()
	{
		// Each call makes a new 1×1 texture with a centred pivot at one pixel per unit, so the
		// sprite is one unit square.
		return UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 1f);
	}

	static partial void GameMain()
	{
		// UiRoot made the camera as a child named "Camera". Once it is renamed below, a later
		// lookup of "Camera" under this root no longer finds it.
		GameObject root = Build.UiRoot("UI Root");
		Build.Add<AutoScale>(root);
		Transform t = root.transform;
		Camera cam = t.Find("Camera").GetComponent<Camera>();
		cam.name = "Camera_Main";
		Build.Obj(t, "Anchor_Top", 0, 320);
		Transform center = Build.Obj(t, "Anchor_Center").transform;
		// Creating the path also creates Anchor_BottomLeft, the parent of Game.
		Transform game = Build.Obj(t, "Anchor_BottomLeft/Game", 0, 0).transform;
		// The anchor is moved by half of a 1280×640 field, so Game's origin is the field's
		// bottom-left corner. A child of Game at (640, 320) then sits at (0, 0) relative to the UI
		// root.
		game.parent.localPosition = new Vector3(-640, -320, 0);

		// The manager's object is created at scene top level, outside UI Root.
		GameMainManager m = Build.Add<GameMainManager>(new GameObject("GameMain"));
		m.mMainCamera = cam;
		m.mGameBG = Build.Add<UITexture>(game, "Texture_BG");
		// Texture_BG and Background are placed at different depths, 100 and 50.
		m.mGameBG.transform.localPosition = new Vector3(640, 320, 100);
		GameObject bg = Build.Obj(game, "Background", 640, 320);
		// The Obj overload always sets z to 0, so the depth of 50 has to be set again here.
		bg.transform.localPosition = new Vector3(640, 320, 50);
		// The collider spans the whole 1280×640 field, so a press anywhere on it reaches
		// Background.
		Build.Add<BoxCollider>(bg).size = new Vector3(1280, 640, 1);
		m.Game_Layer = Build.Obj(game, "Game_Layer").transform;

		// The player stands at (130, 110) in Game_Layer, which is near the field's bottom-left
		// corner.
		GameObject player = Build.Obj(m.Game_Layer, "Player", 130, 110);
		m.Player = player;
		PlayerLogic p = Build.Add<PlayerLogic>(player);
		p.mType = EAttackerObjectType.Player;
		// The player's control gets no clips and sends its events to the player object.
		p.mAnimationCtr = Anim<PlayerAnimationControl>(player.transform, "Animation", player);
		// The muzzle effect is a child of the player's Animation object, so it moves with it. Its
		// events stay on the effect object itself.
		p.Effect_BulletStartCtr = Anim<SpriteAnimationControl>(p.mAnimationCtr.transform, "Effect_BulletStart", null,
			Clips(0.1f, WrapMode.Once, "gun fire_c1-fire_Clip", "gun fire_c2-fire_Clip", "gun fire_c3-fire_Clip", "gun fire_c5-fire_Clip"));
		// This is the same SpriteAnimation that the control above drives.
		p.Effect_BulletStart = p.Effect_BulletStartCtr.mAnimation;
		// Placed 150 units above the player and hidden until shown.
		p.Animation_Yun = Build.Obj(player.transform, "Animation_Yun", 0, 150);
		p.Animation_Yun.SetActive(false);
		m.Spr_Boat = Build.Add<SpriteRenderer>(player.transform, "Boat");
		// Animation_Arrow is a sibling of the player in Game_Layer and starts hidden.
		m.Animation_Arrow = Build.Obj(m.Game_Layer, "Animation_Arrow");
		m.Animation_Arrow.SetActive(false);
		// This sits 100 units above the field centre. It has three one-second clips but no control
		// component.
		m.Effect_Kill = Build.Obj(game, "Effect_Kill", 640, 420);
		Build.Add<SpriteAnimation>(m.Effect_Kill).animations = Clips(1f, WrapMode.Once, "Kill_DoubleKill", "Kill_NiceShot", "Kill_Great");
		// Label_Kill is parented to Anchor_Center rather than Game, so its (400, 150) offset is
		// measured from the root's centre.
		m.Label_Kill = Build.Label(center, "Label_Kill");
		m.Label_Kill.transform.localPosition = new Vector3(400, 150, 0);
		Build.Add<Animation>(m.Label_Kill.gameObject);
		// TweenAlpha starts disabled so it does not run until code enables it.
		Build.Add<TweenAlpha>(m.Label_Kill.gameObject).enabled = false;

		Transform screen = Build.Obj(center, "Screen").transform;
		// ScreenSprite gives each effect a sprite to read its size from. The logic component then
		// goes on that same object.
		m.Spr_Ice = Build.Add<IceLogic>(ScreenSprite(screen, "Spr_Ice").gameObject);
		m.mRainScreen = Build.Add<ScreenRainLogic>(ScreenSprite(screen, "Rain_Screen").gameObject);
		m.mRainSmoke = Build.Add<RainSmokeLogic>(Build.Add<UITexture>(screen, "Rain_Smoke").gameObject);
		m.Screen_Posion = Build.Add<ScreenPoisonLogic>(Build.Obj(screen, "Screen_Posion"));
		m.Spr_Blood = Build.Add<BloodLogic>(ScreenSprite(screen, "Spr_Blood").gameObject);
		// Ice and rain each point at the other, and blood holds both of them.
		m.Spr_Ice.OtherScreenObject = new[] { m.mRainScreen.gameObject };
		m.mRainScreen.OtherScreenObject = new[] { m.Spr_Ice.gameObject };
		m.Spr_Blood.mOtherEffects = new[] { m.Spr_Ice.gameObject, m.mRainScreen.gameObject };
		// Deactivation comes after all the wiring, so every screen effect starts hidden. The
		// references set above still point at these objects.
		foreach (Transform s in screen) s.gameObject.SetActive(false);
	}

	/// <summary>The in-game HUD: HP and energy, gold, bullets, progress, pause, weapon and item slots, the dialogs.</summary>
	static GameObject GameUiPanel()
	{
		// This root has no UIRoot or camera of its own.
		GameObject ui = new GameObject("UI Panel");
		Build.Add<UIPanel>(ui);
		Transform t = ui.transform;

		// The HP and energy managers share HP_Panel, so one object holds both bars.
		GameObject hp = Build.Obj(t, "HP_Panel", -470, 270);
		Build.Add<GameUIHpManager>(hp);
		GameUIEnergyManager energy = Build.Add<GameUIEnergyManager>(hp);
		Build.Add<UIProgressBar>(hp.transform, "HP_Progress");
		// The nested path reuses the HP_Progress object created on the line above.
		Build.Sprite(hp.transform, "HP_Progress/foreClip");
		Build.Label(hp.transform, "HP_Progress/hp_label");
		// Energy_Progress sits 30 units below HP_Progress's panel origin.
		Build.Add<UIProgressBar>(Build.Obj(hp.transform, "Energy_Progress", 0, -30));
		Build.Label(hp.transform, "Energy_Progress/energy_label");
		// EventDelegate calls CheckToReleaseEnergy by name on the energy manager.
		Build.Button(hp.transform, "sprite_bg", energy, "CheckToReleaseEnergy").transform.localPosition = new Vector3(-120, -10, 0);

		GameObject gold = Build.Obj(t, "Cur_Gold", 0, 280);
		Build.Add<GameUIGoldManager>(gold);
		Build.Sprite(gold.transform, "gold_icon", "icon_gold").transform.localPosition = new Vector3(-40, 0, 0);
		Build.Label(gold.transform, "gold_amount");

		GameObject bullets = Build.Obj(t, "Bullet_Group", -470, 200);
		Build.Add<GameUIBulletManager>(bullets);
		// type_1 holds twelve bullet sprites. type_2 holds a label and ten sprites, and type_3 a
		// label and a bar. Each group object is created by its first path.
		for (int i = 1; i <= 12; i++) Build.Sprite(bullets.transform, "type_1/bullet_" + i);
		Build.Label(bullets.transform, "type_2/group_amount");
		for (int i = 1; i <= 10; i++) Build.Sprite(bullets.transform, "type_2/bullet_" + i);
		Build.Label(bullets.transform, "type_3/group_amount");
		Build.Add<UIProgressBar>(bullets.transform, "type_3/progress_bar");

		GameObject process = Build.Obj(t, "Game_ProcessBar", 300, 280);
		Build.Add<GameProcessManager>(process);
		Build.Add<UIProgressBar>(process);
		// GameButton adds a GameButtonCtrl instead of a UIButton. The button type decides what a
		// press does.
		GameButton(t, "Pasue Button", GameButtonCtrl.Button.PasueOrBack, 590, 280);

		GameObject weapons = Build.Obj(t, "Weapon_Icons", -560, -250);
		Build.Add<GameUIWeaponManager>(weapons);
		GameObject items = Build.Obj(t, "Item_Icons", 200, -250);
		Build.Add<GameUIItemManager>(items);
		// The slots step 110 units apart within each group: x = 0, 110, 220 and 330.
		for (int i = 1; i <= 4; i++)
		{
			Slot(weapons.transform, "Weapon_Pos_" + i, "WeaponPos", i, "weapon_icon", "bullet_amount", "selected_bg");
			Slot(items.transform, "Item_Pos_" + i, "ItemPos", i, "item_icon", "item_amount", "cd_mask", "price_icon");
		}
		Build.Sprite(t, "IconSprite");

		GameUIDialogManager dialogs = Build.Add<GameUIDialogManager>(ui);
		dialogs.pauseDialog = Build.Obj(t, "PauseDialog");
		// The four pause buttons are spaced 80 units apart, from y = 120 down to -120. Resume
		// reuses the same PasueOrBack type as the pause button.
		GameButton(dialogs.pauseDialog.transform, "btn_resume", GameButtonCtrl.Button.PasueOrBack, 0, 120);
		GameButton(dialogs.pauseDialog.transform, "btn_map", GameButtonCtrl.Button.ToMapScene, 0, 40);
		GameButton(dialogs.pauseDialog.transform, "btn_store", GameButtonCtrl.Button.ToStoreScene, 0, -40);
		GameButton(dialogs.pauseDialog.transform, "btn_menu", GameButtonCtrl.Button.ToMenuScene, 0, -120);

		dialogs.reviveDialog = Build.Obj(t, "ReviveDialog");
		ReviveManager revive = Build.Add<ReviveManager>(dialogs.reviveDialog);
		revive.reviveDialog = dialogs.reviveDialog;
		// The countdown sprite starts on "revive_time_5".
		revive.revive_time_num = Build.Sprite(dialogs.reviveDialog.transform, "revive_time_num", "revive_time_5");
		// Building the label first creates btn_revive. Build.Button on the next line then reuses
		// that object and adds the collider and button to it.
		revive.price_lab = Build.Label(dialogs.reviveDialog.transform, "btn_revive/price_lab");
		Build.Button(dialogs.reviveDialog.transform, "btn_revive", revive, "CheckToRevive").transform.localPosition = new Vector3(0, -100, 0);

		dialogs.unlockDialog = Build.Obj(t, "NewUnlockDialog");
		NewUnlockDialog unlock = Build.Add<NewUnlockDialog>(dialogs.unlockDialog);
		unlock.mAnimation = Anim<SpriteAnimationControl>(dialogs.unlockDialog.transform, "Animation", null,
			Clip("jiesuo_chuxian_Clip", 0.8f), Clip("jiesuo_idle_Clip", 1f, WrapMode.Loop));
		unlock.mIconAtlas = Build.Add<UIAtlas>(dialogs.unlockDialog.transform, "IconAtlas");
		unlock.mNameAtlas = Build.Add<UIAtlas>(dialogs.unlockDialog.transform, "NameAtlas");
		Build.Button(dialogs.unlockDialog.transform, "btn_ok", unlock, "ShowWinDialog").transform.localPosition = new Vector3(0, -200, 0);

		dialogs.gameOverDialog = Build.Obj(t, "GameOverDialog");
		Build.Add<GameOverDialog>(dialogs.gameOverDialog);
		// Content and Buttons start as empty containers.
		Build.Obj(dialogs.gameOverDialog.transform, "Content");
		Build.Obj(dialogs.gameOverDialog.transform, "Buttons");

		dialogs.buyBombDialog = Build.Obj(t, "BuyBombDialog");
		BuyBombDialog bomb = Build.Add<BuyBombDialog>(dialogs.buyBombDialog);
		Build.Button(dialogs.buyBombDialog.transform, "btn_confirm", bomb, "Confirm").transform.localPosition = new Vector3(-100, -100, 0);
		Build.Button(dialogs.buyBombDialog.transform, "btn_cancel", bomb, "Cancel").transform.localPosition = new Vector3(100, -100, 0);
		// All five dialogs start inactive in the prefab, after their children are built.
		foreach (GameObject d in new[] { dialogs.pauseDialog, dialogs.reviveDialog, dialogs.unlockDialog, dialogs.gameOverDialog, dialogs.buyBombDialog })
			d.SetActive(false);
		return ui;
	}

	static void GameButton(Transform parent, string path, GameButtonCtrl.Button type, float x, float y)
	{
		GameObject go = Build.Obj(parent, path, x, y);
		// The collider is the same 100×60 that Build.Button uses.
		Build.Add<BoxCollider>(go).size = new Vector3(100, 60, 1);
		Build.Add<GameButtonCtrl>(go).buttonType = type;
	}

	/// <summary>A weapon or item slot: tagged, with a collider, an icon sprite, an amount label and its other sprites.</summary>
	static void Slot(Transform parent, string name, string tag, int i, string icon, string amount, params string[] sprites)
	{
		// Slot i sits at x = (i - 1) × 110 in its group. The tag comes from the caller, and the
		// extra sprites are created in the order given.
		GameObject go = Build.Obj(parent, name, (i - 1) * 110, 0);
		go.tag = tag;
		Build.Add<UIWidget>(go);
		Build.Add<BoxCollider>(go).size = new Vector3(100, 100, 1);
		Build.Sprite(go.transform, icon);
		Build.Label(go.transform, amount);
		foreach (string s in sprites) Build.Sprite(go.transform, s);
	}
}
