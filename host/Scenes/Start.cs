// "First Loading", "Story" and "Game Loading", and the prefabs every scene shares.
using EasyMotion2D;
using UnityEngine;

static partial class Scenes
{
	/// <summary>A clip of LENGTH seconds; each event is (time, stringParameter).</summary>
	public static SpriteAnimationClip Clip(string name, float length, WrapMode wrap = WrapMode.Once, params object[] events)
	{
		SpriteAnimationClip c = new SpriteAnimationClip();
		c.name = name;
		c.length = length;
		c.wrapMode = wrap;
		// Events come in (time, text) pairs; a trailing unpaired element is ignored. For example,
		// Clip("Attack", 0.7f, WrapMode.Once, 0.4f, "Attack") gives one event at 0.4 seconds.
		for (int i = 0; i + 1 < events.Length; i += 2)
			c.events.Add(new SpriteAnimationEvent { time = System.Convert.ToSingle(events[i]), stringParameter = (string)events[i + 1] });
		return c;
	}

	/// <summary>An AnimationGroup asset holding CLIPS under their names.</summary>
	public static AnimationGroup Group(params SpriteAnimationClip[] clips)
	{
		AnimationGroup g = ScriptableObject.CreateInstance<AnimationGroup>();
		foreach (SpriteAnimationClip c in clips)
			g.mAnimationGroup.Add(new CAnimationGroup { mAnimationName = c.name, mAnimationClip = c, mIsLoop = c.wrapMode == WrapMode.Loop });
		return g;
	}

	/// <summary>A SpriteAnimation with its SpriteAnimationControl (wired as a scene would) holding CLIPS.</summary>
	public static SpriteAnimationControl Animated(Transform parent, string path, params SpriteAnimationClip[] clips)
	{
		GameObject go = Build.Obj(parent, path);
		SpriteAnimation a = Build.Add<SpriteAnimation>(go);
		a.animations = clips;
		SpriteAnimationControl ctr = Build.Add<SpriteAnimationControl>(go);
		// The control is pointed at the animation and renderer on its own object.
		ctr.mAnimation = a;
		ctr.mRender = Build.Add<EasyMotion2D.SpriteRenderer>(go);
		return ctr;
	}

	/// <summary>A scene's wealth bar at X: gold, jewel and oil amounts (WealthUI); each "+" first offers the packages,
	/// then opens the payment tab of its currency (MessageSender).</summary>
	public static void WealthBar(Transform root, float x)
	{
		// The bar stands at (x, 280); each currency gets a child at x -200, 0 and 200, in the
		// order Gold, Jewel, Oil.
		GameObject bar = Build.Obj(root, "Wealth_Bar", x, 280);
		WealthUI wealth = Build.Add<WealthUI>(bar);
		MessageSender sender = Build.Add<MessageSender>(bar);
		string[] kinds = { "Gold", "Jewel", "Oil" };
		UILabel[] amounts = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			Build.Obj(bar.transform, kinds[i], -200 + i * 200, 0);
			Build.Sprite(bar.transform, kinds[i] + "/icon", "icon_" + kinds[i].ToLower());
			amounts[i] = Build.Label(bar.transform, kinds[i] + "/amount");
			// The method name is built from the currency, such as TryToShowPayDialogWithJewel; the
			// + button sits 70 right of its amount.
			Build.Button(bar.transform, kinds[i] + "/Add_Button", sender, "TryToShowPayDialogWith" + kinds[i]).transform.localPosition = new Vector3(70, 0, 0);
		}
		// Labels are assigned by index in the order of kinds, so index 1 is the jewel amount and
		// index 2 the oil amount.
		wealth.gold_lab = amounts[0];
		wealth.jewel_lab = amounts[1];
		wealth.oil_lab = amounts[2];
	}

	static void FirstLoading()
	{
		GameObject root = Build.UiRoot("UI Root");
		Build.Add<LoadThenStart>(Build.Obj(root.transform, "Loading"));
		Build.Label(root.transform, "Loading/Label", "Loading...");
		// The persistent managers live on their own object outside the UI root.
		GameObject persistent = new GameObject("PersistentObject");
		Build.Add<PersistentObject>(persistent);
		Build.Add<LoadingManager>(persistent);
		Build.Add<TestNetManager>(persistent);
		Build.Add<TestNetManager_1>(persistent);
		PaymentRoot();
	}

	static void Story()
	{
		GameObject root = Build.UiRoot("UI Root");
		// The story is a single clip of 10 seconds that StartStoryManager controls.
		SpriteAnimationControl ctr = Animated(root.transform, "Story", Clip("story_manhua_Clip", 10f));
		Build.Add<StartStoryManager>(root).mAnimationCtr = ctr;
	}

	static void GameLoading()
	{
		GameObject root = Build.UiRoot("UI Root");
		Build.Add<AsyncLoading>(Build.Obj(root.transform, "Loading"));
		// The tip label sits under the Loading object and is given to TipShower.
		Build.Add<TipShower>(root).tipsLabel = Build.Label(root.transform, "Loading/Tip_Label");
	}

	static void SharedAssets()
	{
		Build.Prefab("GUI/Prefabs/Loading_Picture/loading_mask", () => new GameObject("loading_mask"));
		Build.Prefab("FX/FX_Tip_New", () => new GameObject("FX_Tip_New"));
		Build.Prefab("FX/FX_Tip_Info", () => new GameObject("FX_Tip_Info"));
		Build.Prefab("FX/FX_CD_Anim", () => { GameObject go = new GameObject("FX_CD_Anim"); go.AddComponent<SpriteAnimation>(); return go; });
		Build.Prefab("Prefabs/GlobalModule", () =>
		{
			GameObject go = new GameObject("GlobalModule");
			GlobalModule g = go.AddComponent<GlobalModule>();
			g.Texture_Mask = Build.Add<UITexture>(go.transform, "Texture_Mask");
			// The global mask starts hidden.
			g.Texture_Mask.gameObject.SetActive(false);
			return go;
		});
	}

	/// <summary>
	/// PaymentRoot is the partial method whose body is in Payment.cs.
	/// </summary>
	static partial void PaymentRoot();
}
