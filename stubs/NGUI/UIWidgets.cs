// Stand-ins for NGUI's UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel, UIPanel and UIRoot: they keep the state the game sets.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	[SerializeField] protected Texture mTexture;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public virtual Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// There is no art to measure, so the size stays as it is.
	public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
	public enum Flip { Nothing }

	public Type type;
	public FillDirection fillDirection;
	public Flip flip;
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIPanel : UIRect
{
	public Vector2 clipOffset;
	[SerializeField] protected float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}
