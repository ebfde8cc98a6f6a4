// The prefabs, clips and FX a stage loads from Resources: enemies, bullets, hit effects, coins, gifts, items,
// the stopper, ducks, the pet, debuff effects, rain cloud, level layers, the HUD and the game-over dialog parts.
using System;
using EasyMotion2D;
using UnityEngine;
using SpriteRenderer = UnityEngine.SpriteRenderer;

static partial class Scenes
{
	/// <summary>Registers Prefabs/NAME: a root of that name with component T, set up by SETUP.</summary>
	static void GamePrefab<T>(string name, Action<T> setup = null) where T : Component
	{
		// The root is named NAME and the path is "Prefabs/" plus NAME. SETUP runs after T is
		// added, and a null SETUP leaves only T on the root.
		Build.Prefab("Prefabs/" + name, () =>
		{
			GameObject go = new GameObject(name);
			T c = Build.Add<T>(go);
			if (setup != null) setup(c);
			return go;
		});
	}

	static void PlainPrefab(string path)
	{
		// The root is named after the last path segment, so "Prefabs/IceBlock_1" gives
		// "IceBlock_1". A path without '/' keeps its whole name, because LastIndexOf returns -1
		// and adding 1 gives index 0.
		Build.Prefab(path, () => new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
	}

	static partial void GameMainAssets()
	{
		// GameUiPanel itself is the factory for the HUD prefab.
		Build.Prefab("GUI/Prefabs/GameUI/UI Panel", GameUiPanel);
		Build.Prefab("GUI/Prefabs/GameUI/GameOverDialog/Gold", () =>
		{
			GameObject go = new GameObject("Gold");
			Build.Label(go.transform, "tag");
			Build.Label(go.transform, "amount").transform.localPosition = new Vector3(120, 0, 0);
			return go;
		});
		Build.Prefab("GUI/Prefabs/GameUI/GameOverDialog/Button", () =>
		{
			GameObject go = new GameObject("Button");
			Build.Add<BoxCollider>(go);
			Build.Add<UISprite>(go);
			return go;
		});

		GamePrefab<EnemyLogic>("Enemy", e =>
		{
			// The enemy control's event target and its mEnemyLogic both point at the enemy's root
			// object.
			e.mAnimationCtr = Anim<EnemyAnimationControl>(e.transform, "Animation", e.gameObject);
			e.mAnimationCtr.mEnemyLogic = e.gameObject;
			e.Group_HP = Build.Add<UIWidget>(e.transform, "Group_HP");
			e.Slider_HP = Build.Add<UISlider>(e.Group_HP.transform, "Slider_HP");
		});
		Build.Prefab("Prefabs/Bullet_Player", () =>
		{
			GameObject go = new GameObject("Bullet_Player");
			// The SpriteAnimation added for BulletLogic is fetched back with GetComponent on the
			// next line so its clips can be set. These seven clips leave out b6, which the pet
			// bullet uses.
			Build.Add<BulletLogic>(go).mAnimation = Build.Add<SpriteAnimation>(go);
			go.GetComponent<SpriteAnimation>().animations = Clips(0.3f, WrapMode.Loop,
				"bullets_b1_Clip", "bullets_b2_Clip", "bullets_b3_Clip", "bullets_b4_Clip", "bullets_b5_Clip", "bullets_b7_Clip", "bullets_b8_Clip");
			return go;
		});
		GamePrefab<BulletEffectLogic>("Bullet_Effect_Hit", b =>
		{
			b.mAnimation = Build.Add<SpriteAnimation>(b.gameObject);
			b.mAnimation.animations = Clips(0.3f, WrapMode.Once, "blood_hit-effect_Clip", "blood_hit-blood_Clip", "blood_hit-blood-2_Clip",
				"blood_dead-blood_Clip", "RSD_boom2_Clip", "bullets_b7_fade_Clip", "bullets_b8_fade_Clip");
		});
		// The control sits on the root itself and has no clips.
		GamePrefab<EffectAnimationLogic>("SpriteAnimation", f => f.mAnimation = AnimOn<SpriteAnimationControl>(f.gameObject, null));
		GamePrefab<FlyCoinLogic>("FlyGold");
		GamePrefab<FlyPieceLogic>("FlyPiece", f =>
		{
			f.mRender = Build.Add<SpriteRenderer>(f.gameObject);
			f.mSpriteList = new[] { BlankSprite() };
		});
		GamePrefab<GiftLogic>("Gift", g =>
		{
			g.Spr_Icon = Build.Add<SpriteRenderer>(g.transform, "Spr_Icon");
			g.Spr_BG = Build.Add<SpriteRenderer>(g.transform, "Spr_BG");
			g.Icon_Atlas = Build.Add<UIAtlas>(g.gameObject);
		});
		GamePrefab<UILabel>("PopLabel");
		GamePrefab<ItemLogic>("Item", i => i.mAnimationCtr = Anim<ItemAnimationControl>(i.transform, "Animation", i.gameObject));
		GamePrefab<EnemyBulletLogic>("Bullet_Enemy", b => b.mAnimation = Build.Add<SpriteAnimation>(b.gameObject));
		GamePrefab<StoperLogic>("Stoper", s =>
		{
			s.mType = EAttackerObjectType.Stoper;
			s.LabelHP = Build.Label(s.transform, "LabelHP");
			// The stopper gets a one-element array holding its single animation control.
			s.mStopAnimations = new ItemAnimationControl[] { Anim<ItemAnimationControl>(s.transform, "Animation", s.gameObject) };
		});
		GamePrefab<GiftDuckLogic>("Duck", d =>
		{
			Build.Add<BoxCollider>(d.gameObject).size = new Vector3(120, 120, 1);
			d.mAnimation = Anim<SpriteAnimationControl>(d.transform, "Animation", d.gameObject,
				Clip("LH_star_Clip", 0.5f), Clip("LH_idle_Clip", 1f, WrapMode.Loop), Clip("LH_open_Clip", 0.5f));
		});
		GamePrefab<PetLogic>("Pet", p => p.mAnimation = Anim<SpriteAnimationControl>(p.transform, "Animation", p.gameObject));
		GamePrefab<PetBulletLogic>("Bullet_Pet", b => b.mAnimationCtr = Anim<SpriteAnimationControl>(b.transform, "Animation", b.gameObject, Clip("bullets_b6_Clip", 0.3f)));
		foreach (string name in new[] { "IceBlock_1", "IceBlock_2", "IceBlock_3", "Animation_BurningDebuff", "Animation_LightDebuff" })
			PlainPrefab("Prefabs/" + name);
		GamePrefab<LightEffect>("LightEffectT", l => Build.Add<UITexture>(l.gameObject));
		GamePrefab<RainCloudLogic>("Animation_RainCloud", r => Build.Add<EasyMotion2D.SpriteRenderer>(r.gameObject));
		for (int area = 1; area <= 3; area++)
			for (int n = 1; n <= 3; n++)
			{
				// name is declared inside the loop body, so each lambda keeps its own value. If
				// the lambdas used area and n directly, they would all see the final values 4 and
				// 4.
				string name = "Level_" + area + "_" + n;
				Build.Prefab("LevelLayers/" + name, () =>
				{
					GameObject go = new GameObject(name);
					// The layer texture is 1380 units wide, wider than the 1280-unit field.
					Build.Add<UITexture>(go).width = 1380;
					Build.Add<BGLayer>(go);
					return go;
				});
			}

		Build.Prefab("FX/FX_GameOver", () =>
		{
			GameObject go = Animated(null, "FX_GameOver").gameObject;
			Build.Obj(go.transform, "New Game Object");
			return go;
		});
		// This registers six clips, from victory_start to failure_idle. Idle clips are 1 s and
		// loop; start and appear clips are 0.5 s and play once.
		foreach (string kind in new[] { "Victory", "Failure" })
			foreach (string state in new[] { "start", "appear", "idle" })
			{
				string name = kind.ToLower() + "_" + state;
				Build.Asset("FX/Animations/GameOver/" + kind + "/" + name, () => Clip(name, state == "idle" ? 1f : 0.5f, state == "idle" ? WrapMode.Loop : WrapMode.Once));
			}
		Build.Prefab("FX/FX_Flash", () =>
		{
			GameObject go = new GameObject("FX_Flash");
			// The RenderQueueSetting goes on a child object, not on the FX_Flash root.
			Build.Add<RenderQueueSetting>(go.transform, "New Game Object");
			return go;
		});
		Build.Prefab("FX/FX_Full_Tip", () =>
		{
			GameObject go = new GameObject("FX_Full_Tip");
			Build.Add<UITexture>(go.transform, "Texture");
			return go;
		});
		Build.Prefab("FX/FX_BombPrice", () =>
		{
			GameObject go = new GameObject("FX_BombPrice");
			Build.Label(go.transform, "price");
			return go;
		});
	}
}
