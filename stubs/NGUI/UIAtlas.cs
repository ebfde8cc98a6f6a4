// Stand-in for NGUI's UIAtlas and UISpriteData: any sprite name gives a blank sprite on a blank texture.
using UnityEngine;

public class UISpriteData
{
	public string name;
	public int x;
	public int y;
	public int width;
	public int height;
}

public class UIAtlas : MonoBehaviour
{
	Texture mTexture;

	public Texture texture
	{
		get
		{
			if (mTexture == null) mTexture = new Texture2D(1, 1);
			return mTexture;
		}
	}

	public UISpriteData GetSprite(string name)
	{
		UISpriteData sd = new UISpriteData();
		sd.name = name;
		return sd;
	}
}
