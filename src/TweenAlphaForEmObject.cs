/*
 * Begin reuses or adds this fader on an object, starts it from the first EasyMotion2D renderer's
 * alpha (1 if there is none) and re-enables it; Update then writes the interpolated alpha into
 * every child renderer each frame until the fade ends and the fader disables itself.
 */
using UnityEngine;

/// <summary>
/// Fades the alpha of the EasyMotion2D sprite renderers on an object and its children over time.
/// </summary>
public class TweenAlphaForEmObject : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;

	private float mTime;

	public static TweenAlphaForEmObject Begin(GameObject go, float duration, float alpha)
	{
		TweenAlphaForEmObject tw = go.GetComponent<TweenAlphaForEmObject>();
		if (tw == null)
			tw = go.AddComponent<TweenAlphaForEmObject>();
		EasyMotion2D.SpriteRenderer render = go.GetComponentInChildren<EasyMotion2D.SpriteRenderer>();
		tw.from = render != null ? render.color.a : 1f;
		tw.to = alpha;
		tw.duration = duration;
		tw.mTime = 0f;
		tw.enabled = true;
		return tw;
	}

	void Update()
	{
		mTime += Time.deltaTime;
		// A zero or negative duration jumps straight to the target alpha; with duration 2, after
		// 0.5 s the factor is 0.25.
		float factor = duration > 0f ? Mathf.Clamp01(mTime / duration) : 1f;
		float alpha = Mathf.Lerp(from, to, factor);
		foreach (EasyMotion2D.SpriteRenderer render in GetComponentsInChildren<EasyMotion2D.SpriteRenderer>())
			render.color.a = alpha;
		if (factor >= 1f)
			enabled = false;
	}
}
