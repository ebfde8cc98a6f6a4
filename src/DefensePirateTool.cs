/*
 * Static helpers for gameplay code. They deep-copy an object through LitJson and parse numbers
 * with a fallback. They swap the sprite shown by a named part of an EasyMotion2D renderer, taking
 * it from an AvatarGroup, a ready sprite or an NGUI atlas entry. They also pick a weighted random
 * index or a random argument and measure a signed 2D angle.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using LitJson;
using EasyMotion2D;

public class DefensePirateTool{

	public static T CloneObject<T>(T obj)
	{
		// The copy holds only what LitJson writes out and reads back, so members it skips come
		// back at their defaults.
		var jsonStr = JsonMapper.ToJson(obj);
		return JsonMapper.ToObject<T>(jsonStr);
	}

	public static float StringToFloat(string str, float defaultFloat=0)
	{
		float n;

		// Null, empty or unparsable text returns the default instead of throwing.
		if(float.TryParse(str, out n))
		{
			return n;
		}
		return defaultFloat;
	}

	public static int StringToInt(string str, int defaultInt=0)
	{
		int n;
		
		if(int.TryParse(str, out n))
		{
			return n;
		}
		return defaultInt;
	}


	//改变物体图片和图集中的某张游戏子精灵图片
	public static void ChangeAvatar(GameObject changeTarget, AvatarGroup group)
	{
		var tarRend = changeTarget.GetComponent<EasyMotion2D.SpriteRenderer>();
		if(tarRend && group)
		{
			// Names and sprites pair by index, so mSpriteList needs at least as many entries as
			// mNameList; names the renderer lacks are skipped.
			for(int i=0; i<group.mNameList.Count; ++i)
			{
				EasyMotion2D.SpriteTransform sprite = tarRend.GetSpriteTransform(group.mNameList[i]);
				if(sprite != null)
				{
					sprite.overrideSprite = group.mSpriteList[i];
				}
			}
		}
	}

	//改变物体图片和图集中的某张游戏子精灵图片
	public static void ChangeAvatar(GameObject changeTarget, string componentName, EasyMotion2D.Sprite sprite)
	{
		var tarRend = changeTarget.GetComponent<EasyMotion2D.SpriteRenderer>();
		if(tarRend)
		{
			EasyMotion2D.SpriteTransform sprite2 = tarRend.GetSpriteTransform(componentName);
			if(sprite2 != null)
			{
				sprite2.overrideSprite = sprite;
			}
		}
	}


	public static void ChangeAvatar(GameObject changeTarget, string componentName, UIAtlas atlas, string spriteName)
	{
		var tarRend = changeTarget.GetComponent<EasyMotion2D.SpriteRenderer>();
		if(tarRend && atlas)
		{
			UISpriteData spriteData = atlas.GetSprite(spriteName);
			if(spriteData != null)
			{
				EasyMotion2D.SpriteTransform sprite = tarRend.GetSpriteTransform(componentName);
				if(sprite != null)
				{
					// A new Sprite asset is built at runtime from the atlas texture and the
					// entry's pixel rect, with the pivot at its centre: a 64×32 entry gets pivot
					// (32,16).
					EasyMotion2D.Sprite newSprite = ScriptableObject.CreateInstance<EasyMotion2D.Sprite>();
					newSprite.name = newSprite.spriteName = spriteData.name;
					newSprite.image = (Texture2D)atlas.texture;
					Rect r = new Rect();
					r.x = spriteData.x;
					r.y = spriteData.y;
					r.width = spriteData.width;
					r.height = spriteData.height;
					newSprite.imageRect = newSprite.linkedImageRect = r;
					newSprite.pivot = new Vector2(r.width/2, r.height/2);
					newSprite.Init();
					sprite.overrideSprite = newSprite;
				}
			}
		}
	}

	public static void ChangeAvatar(GameObject changeTarget, string componentName, UIAtlas atlas, 
	                                string spriteName, float targetHeight)
	{
		var tarRend = changeTarget.GetComponent<EasyMotion2D.SpriteRenderer>();
		if(tarRend && atlas)
		{
			UISpriteData spriteData = atlas.GetSprite(spriteName);
			if(spriteData != null)
			{
				EasyMotion2D.SpriteTransform sprite = tarRend.GetSpriteTransform(componentName);
				if(sprite != null)
				{
					EasyMotion2D.Sprite newSprite = ScriptableObject.CreateInstance<EasyMotion2D.Sprite>();
					newSprite.name = newSprite.spriteName = spriteData.name;
					newSprite.image = (Texture2D)atlas.texture;
					Rect r = new Rect();
					r.x = spriteData.x;
					r.y = spriteData.y;
					r.width = spriteData.width;
					r.height = spriteData.height;
					newSprite.imageRect = newSprite.linkedImageRect = r;
					newSprite.pivot = new Vector2(r.width/2, r.height/2);
					// Targets of 1 or less keep the sprite's scale; a 48 target on a 32-pixel-high
					// entry multiplies it by 1.5.
					if(targetHeight>1)
					{
						float scaleRate = targetHeight/r.height;
						newSprite.scale = newSprite.scale * scaleRate;
					}
					newSprite.Init();
					sprite.overrideSprite = newSprite;
				}
			}
		}
	}

	public static int RandomSelect(float[] args)
	{
		// An empty array gives -1 and a single entry gives 0 without drawing a random number.
		if(args.Length <= 0) return -1;
		if(args.Length == 1) return 0;
		float count = 0;
		for(int i=0; i<args.Length; ++i)
		{
			count += args[i];
		}
		float temp = 0;
		// The draw lands in the band of running totals it falls below: weights {1,3} give a total
		// of 4, and r under 1 picks 0, otherwise 1. All-zero weights draw 0, pass no band and
		// return -1.
		float r = UnityEngine.Random.Range(0,count);
		for(int i=0; i<args.Length; ++i)
		{
			temp += args[i];
			if(r < temp) return i;
		}
		return -1;
	}
	
	public static float GetAngle(Vector3 pos1, Vector3 pos2) 
	{ 
		// Vector2.Angle gives 0 to 180 degrees from +X in the XY plane, and z is ignored.
		float angle = Vector2.Angle(new Vector2(1,0), new Vector2(pos2.x - pos1.x, pos2.y - pos1.y)); 

		// Negating for targets below pos1 yields a signed range: (0,0) to (0,-1) gives -90.
		if (pos2.y < pos1.y) 
		{ 	
			angle = -angle; 
		} 
		return angle;
	}

	public static object Choose(params System.Object[] args)
	{
		// The int Range excludes its maximum, so every index is valid; an empty argument list
		// throws.
		return args[UnityEngine.Random.Range(0, args.Length)];
	}

	
	
}
