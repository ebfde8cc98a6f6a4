// The special stage's slot machine: "Prefabs/LaBa" (a mask, its animation and three reels of icons) and the icon
// that flies from a reel into its weapon or item slot, "Prefabs/LaBa_FlyIcon".
using UnityEngine;
using SpriteRenderer = UnityEngine.SpriteRenderer;

static partial class Scenes
{
	static partial void FirstPlayAssets()
	{
		GamePrefab<LaBaManager>("LaBa", m =>
		{
			Transform t = m.transform;
			m.mMask = Build.Add<UITexture>(t, "Mask").gameObject;
			m.mAnimationControl = Anim<SpriteAnimationControl>(t, "Animation", null, Clip("lb_tishi_Clip", 0.5f), Clip("lb_xunhuan_Clip", 1f, WrapMode.Loop),
				Clip("lb_open_Clip", 0.5f), Clip("lb_idle_Clip", 1f, WrapMode.Loop));
			m.mScrollPanel = new LaBaScrollPanel[3];
			for (int i = 0; i < 3; i++)
			{
				LaBaScrollPanel reel = Build.Add<LaBaScrollPanel>(Build.Obj(t, "Reel_" + (i + 1), i * 130 - 160, -40));
				reel.Move_Items = new System.Collections.Generic.List<GameObject>();
				for (int n = 0; n < 3; n++)
				{
					GameObject item = Build.Obj(reel.transform, "Item_" + (n + 1), 0, n * 120);
					Build.Sprite(item.transform, "Icon");
					reel.Move_Items.Add(item);
				}
				m.mScrollPanel[i] = reel;
			}
		});
		GamePrefab<LaBaFlyIcon>("LaBa_FlyIcon", f =>
		{
			f.Spr_BG = Build.Add<SpriteRenderer>(f.transform, "Spr_BG");
			f.Spr_Icon = Build.Add<SpriteRenderer>(f.transform, "Spr_Icon");
			f.Icon_Atlas = Build.Add<UIAtlas>(f.gameObject);
		});
	}
}
