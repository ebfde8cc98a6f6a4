// "Map Scene": the scrolling map (BigMapManager) with its area arrows, the wealth bar and the navigation buttons;
// the map's prefabs, and the talk and tutorial panels GlobalModule puts over any scene.
using EasyMotion2D;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Buys the map scene under one UI root: the Map object carries the panel, scroll view and
	/// BigMapManager together, and the manager's arrow fields are filled from the buttons made
	/// below, so it can reach them once the scene runs.
	/// </summary>
	static partial void MapScene()
	{
		Transform root = Build.UiRoot("UI Root").transform;
		GameObject map = Build.Obj(root, "Map");
		Build.Add<UIPanel>(map);
		Build.Add<UIScrollView>(map);
		BigMapManager manager = Build.Add<BigMapManager>(map);
		Build.Obj(map.transform, "Stages");
		Build.Add<UITexture>(map.transform, "background");
		// Each arrow is a button that calls the named method on the manager; its transform goes
		// into the manager's field rather than being kept here.
		manager.left_btn = Build.Button(root, "Left_Button", manager, "SetToLastArea").transform;
		manager.right_btn = Build.Button(root, "Right_Button", manager, "SetToNextArea").transform;
		// The two arrows mirror each other at x -580 and 580 on the vertical centre line.
		manager.left_btn.localPosition = new Vector3(-580, 0, 0);
		manager.right_btn.localPosition = new Vector3(580, 0, 0);

		string[] nav = { "Back_Button", "Menu_Button", "Store_Button" };
		UIButtonCtrl.ButtonType[] types = { UIButtonCtrl.ButtonType.Back, UIButtonCtrl.ButtonType.ToMenu, UIButtonCtrl.ButtonType.ToStore };
		for (int i = 0; i < nav.Length; i++)
		{
			GameObject b = Build.Button(root, "Head_Bar/" + nav[i], null, null);
			// The first two buttons sit side by side on the left and Store goes to the far right:
			// i=0 gives x -580, i=1 gives -460, i=2 gives 580, all at y 280.
			b.transform.localPosition = new Vector3(i < 2 ? -580 + i * 120 : 580, 280, 0);
			Build.Add<UIButtonCtrl>(b).buttonType = types[i];
		}
		// The path matches the loop's third button, so Store_Button also gets a StoreButton badge
		// of type Store.
		Build.Add<StoreButton>(root, "Head_Bar/Store_Button").btnType = BaseButtonWithTip.ButtonType.Store;

		// The map's wealth bar is centred at x 0.
		WealthBar(root, 0);
	}

	static partial void MapAssets()
	{
		const string map = "GUI/Prefabs/Map/";
		Build.Prefab(map + "area_stage", () => { GameObject go = new GameObject("area_stage"); go.AddComponent<UISprite>(); return go; });
		for (int i = 1; i <= 3; i++)
		{
			string name = "Stones_" + i;
			// Name is declared inside the loop body, so each lambda keeps its own value and the
			// three prefabs are Stones_1, Stones_2 and Stones_3.
			Build.Prefab(map + name, () => new GameObject(name));
		}
		Build.Prefab(map + "End_Stone", () => new GameObject("End_Stone"));
		Build.Prefab(map + "Stage", () =>
		{
			GameObject go = new GameObject("Stage");
			CommonStage stage = go.AddComponent<CommonStage>();
			// A tap on the stage's button calls CheckToStart on the stage's own CommonStage.
			Transform button = Build.Button(go.transform, "Button", stage, "CheckToStart").transform;
			Build.Sprite(button, "btn_stage", "btn_stage");
			Build.Label(button, "stage_lab");
			Build.Sprite(button, "locker_mark", "locker_mark");
			Build.Sprite(go.transform, "AnimateTarget/Info/info_sprite");
			return go;
		});
		Build.Prefab(map + "Boss_Stage", () =>
		{
			GameObject go = new GameObject("Boss_Stage");
			BossStage stage = go.AddComponent<BossStage>();
			Build.Button(go.transform, "Button", stage, "CheckToStart");
			// The renderer and the animation take the same path, so the boss animation has both on
			// one child.
			Build.Add<EasyMotion2D.SpriteRenderer>(go.transform, "boss_em_anim");
			Build.Add<SpriteAnimation>(go.transform, "boss_em_anim");
			return go;
		});

		Build.Prefab("Prefabs/Panel_Talk", () =>
		{
			GameObject go = new GameObject("Panel_Talk");
			go.AddComponent<UIPanel>();
			PanelTalkManager talk = go.AddComponent<PanelTalkManager>();
			talk.Label_Left = Build.Label(go.transform, "Label_Left");
			talk.Label_Right = Build.Label(go.transform, "Label_Right");
			talk.Label_Left.transform.localPosition = new Vector3(-150, -220, 0);
			talk.Label_Right.transform.localPosition = new Vector3(150, -220, 0);
			// The two speaker heads stand at x -480 and 480, each a renderer and animation made by
			// Head.
			talk.Head_Left = Head(go.transform, "Head_Left", -480);
			talk.Head_Right = Head(go.transform, "Head_Right", 480);
			// A click area of 1280 by 640 covers the panel, so a tap anywhere calls OnNext on the
			// talk manager.
			Build.Button(go.transform, "Collider", talk, "OnNext").GetComponent<BoxCollider>().size = new Vector3(1280, 640, 1);
			return go;
		});
		Build.Prefab("Prefabs/Panel_Tutorials", () =>
		{
			GameObject go = new GameObject("Panel_Tutorials");
			PanelTutorialsManager tut = go.AddComponent<PanelTutorialsManager>();
			tut.Panel_Tutorial = go.AddComponent<UIPanel>();
			tut.Label_Tips = Build.Label(go.transform, "Label_Tips");
			// The tips label pulses in alpha from 0.3 and back (ping-pong); the tween stays off
			// until something enables it.
			TweenAlpha blink = Build.Add<TweenAlpha>(tut.Label_Tips.gameObject);
			blink.from = 0.3f;
			blink.style = UITweener.Style.PingPong;
			blink.enabled = false;
			tut.Finger = Build.Sprite(go.transform, "Finger", "finger").gameObject;
			tut.Texture_Spirit = Build.Add<UITexture>(go.transform, "Texture_Spirit").gameObject;
			tut.mCollider = Build.Button(go.transform, "Collider", tut, "OnClickCollider");
			tut.DragFinger = Build.Sprite(go.transform, "DragFinger", "finger").gameObject;
			Build.Add<TweenPosition>(tut.DragFinger).enabled = false;
			tut.Texture_Mask = Build.Add<UITexture>(go.transform, "Texture_Mask");
			// Iterating a Transform visits only its direct children, so every top-level part of
			// the tutorial panel starts hidden.
			foreach (Transform c in go.transform) c.gameObject.SetActive(false);
			return go;
		});
	}

	/// <summary>
	/// Adds a renderer and an animation at the same path, places them at (x, -150), and returns the
	/// animation for the talk panel's head fields.
	/// </summary>
	static SpriteAnimation Head(Transform parent, string path, float x)
	{
		Build.Add<EasyMotion2D.SpriteRenderer>(parent, path).transform.localPosition = new Vector3(x, -150, 0);
		return Build.Add<SpriteAnimation>(parent, path);
	}
}
