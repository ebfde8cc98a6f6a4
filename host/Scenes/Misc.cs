// The host's `add`: a new object with a behaviour, wired as a designer would before play (what the behaviour
// gets from its object or its inspector fields), and the enemy animation assets the animation viewer steps through.
using System;
using EasyMotion2D;
using UnityEngine;

static partial class Scenes
{
	/// <summary>A new object NAME in the scene with behaviour TYPE and what it needs beside it, asleep until its
	/// inspector fields are set.</summary>
	public static Component AddBehaviour(string name, Type type)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		Component c = go.AddComponent(type);
		if (c is TestScroolView) go.AddComponent<UIScrollView>();
		else if (c is AutoFade) go.AddComponent<UIWidget>();
		else if (c is EMAnimPlayer) go.AddComponent<SpriteAnimation>();
		else if (c is FlashLighting) ((FlashLighting)c).mChildRender = Lines(go);
		else if (c is TestLight) ((TestLight)c).mChildRender = Lines(go);
		else if (c is TestTrial) ((TestTrial)c).mCamera = UnityEngine.Object.FindObjectOfType<Camera>();
		else if (c is TestRight) ((TestRight)c).mFollow = Build.Sprite(go.transform, "Bar");
		else if (c is TestTCP) ((TestTCP)c).mHost = "127.0.0.1";
		else if (c is UniDragonClass) ((UniDragonClass)c).mText = Resources.Load<TextAsset>("DragonBones/skeleton");
		else if (c is AutoMove) { ((AutoMove)c).obj_1 = Build.Obj(go.transform, "Obj_1").transform; ((AutoMove)c).obj_2 = Build.Obj(go.transform, "Obj_2").transform; }
		else if (c is RotateByEllipse) Ellipse((RotateByEllipse)c);
		else if (c is DemoAllAnimation) Viewer((DemoAllAnimation)c);
		return c;
	}

	static LineRenderer Lines(GameObject go)
	{
		go.AddComponent<LineRenderer>();
		return Build.Add<LineRenderer>(go.transform, "Child");
	}

	// The object to move and a closed path round the object, 200 wide and 100 high.
	static void Ellipse(RotateByEllipse r)
	{
		r.moveObj = Build.Obj(r.transform, "Moving");
		r.path = new Transform[5];
		for (int i = 0; i < 5; i++)
			r.path[i] = Build.Obj(r.transform, "Path_" + i, 100 * Mathf.Cos(i * Mathf.PI / 2), 50 * Mathf.Sin(i * Mathf.PI / 2)).transform;
	}

	// The viewer draws through its own camera (one unit a pixel); its rows are copies of an enemy template
	// that plays a clip, shows a label and can be touched.
	static void Viewer(DemoAllAnimation v)
	{
		v.mCamera = v.gameObject.AddComponent<Camera>();
		v.mCamera.orthographicSize = Screen.height / 2f;
		v.Prefab = Engine.MakeTemplate(() =>
		{
			GameObject go = new GameObject("Enemy");
			go.AddComponent<SpriteAnimation>();
			go.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
			go.AddComponent<DemoSelectAnimation>().LabelText = Build.Add<TextMesh>(go.transform, "Label");
			return go;
		});
	}

	// Every enemy the viewer's themes list, beside those the game's own levels use (Animations.cs).
	static partial void MiscAssets()
	{
		for (int id = 1; id <= 701; id++)
			if ((id <= 61 || id == 101 || id == 201 || id == 701) && Array.IndexOf(EnemyIds, id) < 0)
				Build.Asset("AnimationGroup/Enemy2/Enemy_" + id, () => Group(Clip("Idle", 1f, WrapMode.Loop), Clip("Move", 0.8f, WrapMode.Loop),
					Clip("Attack", 0.7f, WrapMode.Once, 0.4f, "Attack"), Clip("Die", 0.6f)));
		Build.Prefab("FX/FX_Ripple", () => { GameObject go = new GameObject("FX_Ripple"); go.AddComponent<TweenAlpha>().to = 0f; return go; });
	}
}
