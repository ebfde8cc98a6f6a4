// Stand-ins for NGUI's UIProgressBar, UISlider, UIGrid and UIScrollView: bar values, grid cells, scroll amounts.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar { }

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	void Start() { Reposition(); }

	// Lays the active children out one cell apart, in child order.
	public void Reposition()
	{
		int n = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * n, 0f, z) : new Vector3(0f, -cellHeight * n, z);
			++n;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public Vector2 dragAmount;

	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		dragAmount = new Vector2(x, y);
	}

	public void UpdateScrollbars() { }
}
