// Stand-in for EasyMotion2D's SpriteRenderer, SpriteTransform and Sprite: keeps the tint and each part's override sprite (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
	public class SpriteRenderer : MonoBehaviour
	{
		public Color color = Color.white;
		Dictionary<string, SpriteTransform> mParts = new Dictionary<string, SpriteTransform>();

		public SpriteTransform GetSpriteTransform(string name)
		{
			SpriteTransform part;
			if (!mParts.TryGetValue(name, out part))
				mParts[name] = part = new SpriteTransform();
			return part;
		}
	}

	public class SpriteTransform
	{
		public Sprite overrideSprite;
	}

	public class Sprite : ScriptableObject
	{
		public string spriteName;
		public Texture2D image;
		public Rect imageRect;
		public Rect linkedImageRect;
		public Vector2 pivot;
		public Vector2 scale = Vector2.one;

		public void Init()
		{
		}
	}
}
