using UnityEngine;
using EasyMotion2D;

public class GuiTool
{
	private static readonly Color FadeColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	/// <summary>
	/// Gives the sprite its atlas size, then scales it to the height keeping its proportions.
	/// </summary>
	public static void FixSpriteSize(UISprite sprite, int height)
	{
		sprite.MakePixelPerfect();
		if (sprite.height > 0)
			sprite.SetDimensions(sprite.width * height / sprite.height, height);
	}

	/// <summary>
	/// Plays the cool-down effect once over the object, then removes it. The layer name has no
	/// use here; the render queue is kept on the effect.
	/// </summary>
	public static void PlayCdFxAnim(Transform parent, string layer, int renderQueue)
	{
		GameObject fx = Object.Instantiate(Resources.Load<GameObject>("FX/FX_CD_Anim")) as GameObject;
		fx.transform.parent = parent;
		fx.transform.localPosition = new Vector3(0, 0, -12);
		fx.transform.localScale = Vector3.one;
		fx.AddComponent<RenderQueueSetting>().RenderQueue = renderQueue;

		SpriteAnimation anim = fx.GetComponent<SpriteAnimation>();
		string clipName = "cd_clip";
		if (anim[clipName] == null)
			anim.AddClip(Resources.Load<SpriteAnimationClip>("FX/Animations/CD/" + clipName), clipName);
		anim.Play(clipName);
		Object.Destroy(fx, anim[clipName].length);
	}

	public static void SetToFadeSprite(UISprite sprite)
	{
		sprite.color = FadeColor;
	}

	public static void SetBackToOriginSprite(UISprite sprite)
	{
		sprite.color = Color.white;
	}
}
