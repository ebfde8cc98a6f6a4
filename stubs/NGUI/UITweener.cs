// Stand-in for NGUI's UITweener: moves a factor from 0 to 1 over duration each frame and samples it through animationCurve.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	float mDirection = 1f;
	float mDelayLeft = -1f;

	protected abstract void OnUpdate(float factor);

	protected void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (mDelayLeft < 0f) mDelayLeft = delay;
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) return;
			dt = -mDelayLeft;
			mDelayLeft = 0f;
		}
		mFactor += duration > 0f ? mDirection * dt / duration : mDirection;
		if (style == Style.Loop)
		{
			mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }
			mFactor = Mathf.Clamp01(mFactor);
		}
		else if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
			// onFinished runs without setting a current tweener, unlike NGUI, where
			// UITweener.current names the tweener while its onFinished delegates run.
			EventDelegate.Execute(onFinished);
			return;
		}
		Sample(mFactor);
	}

	void Sample(float factor)
	{
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(factor) : factor);
	}

	public void PlayForward() { Play(true); }

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	// Adds the tween to go, or reuses the one there, set to run once from the start over duration.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.style = Style.Once;
		tw.duration = duration;
		tw.mFactor = 0f;
		tw.mDirection = 1f;
		tw.mDelayLeft = -1f;
		tw.enabled = true;
		return tw;
	}
}
