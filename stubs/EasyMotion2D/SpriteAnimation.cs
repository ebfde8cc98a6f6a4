// Stand-in for EasyMotion2D's SpriteAnimation and SpriteAnimationState: plays named clip states over time and sends each clip event to the object's OnEvent.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
	public class SpriteAnimation : MonoBehaviour
	{
		// Clips set on a prefab; each becomes a state under its clip's name.
		public SpriteAnimationClip[] animations = new SpriteAnimationClip[0];
		public float timeScale = 1f;
		Dictionary<string, SpriteAnimationState> mStates;
		int mPlays;

		public Dictionary<string, SpriteAnimationState> animationStates
		{
			get
			{
				if (mStates == null)
				{
					mStates = new Dictionary<string, SpriteAnimationState>();
					foreach (SpriteAnimationClip c in animations)
						if (c != null) AddClip(c, c.name);
				}
				return mStates;
			}
		}

		public SpriteAnimationState this[string name]
		{
			get
			{
				SpriteAnimationState s;
				animationStates.TryGetValue(name, out s);
				return s;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (SpriteAnimationState s in animationStates.Values)
					if (s.enabled) return true;
				return false;
			}
		}

		public void AddClip(SpriteAnimationClip clip, string newName)
		{
			AddClip(clip, newName, 0, int.MaxValue);
		}

		// firstFrame..lastFrame (0-based, at the clip's frame rate) limit the state to part of the clip.
		public void AddClip(SpriteAnimationClip clip, string newName, int firstFrame, int lastFrame)
		{
			if (clip == null) return;
			SpriteAnimationState s = new SpriteAnimationState();
			s.name = newName;
			s.clip = clip;
			s.wrapMode = clip.wrapMode;
			float rate = clip.frameRate > 0 ? clip.frameRate : 30f;
			s.start = Mathf.Min(clip.length, firstFrame / rate);
			s.length = Mathf.Min(clip.length, (lastFrame + 1f) / rate) - s.start;
			animationStates[newName] = s;
		}

		public void Clear()
		{
			animationStates.Clear();
			mPlays++;
		}

		public bool Play(string name)
		{
			SpriteAnimationState s = this[name];
			if (s == null) return false;
			StopAll();
			s.enabled = true;
			return true;
		}

		public void CrossFade(string name)
		{
			Play(name);
		}

		public void Stop()
		{
			StopAll();
		}

		public void StopAll()
		{
			foreach (SpriteAnimationState s in animationStates.Values)
			{
				s.enabled = s.paused = false;
				s.time = 0;
			}
			mPlays++;
		}

		public void Pause(string name)
		{
			SpriteAnimationState s = this[name];
			if (s != null) s.paused = true;
		}

		public void Resume(string name)
		{
			SpriteAnimationState s = this[name];
			if (s != null) s.paused = false;
		}

		public bool IsPlaying(string name)
		{
			SpriteAnimationState s = this[name];
			return s != null && s.enabled;
		}

		void Update()
		{
			foreach (SpriteAnimationState s in animationStates.Values)
			{
				if (!s.enabled) continue;
				if (!s.paused) Advance(s, Time.deltaTime * timeScale * s.speed);
				return;
			}
		}

		// Moves the state on by delta, firing the events passed; Once/Default stop at the end,
		// ClampForever holds the end and keeps playing, Loop/PingPong wrap.
		void Advance(SpriteAnimationState s, float delta)
		{
			int play = mPlays;
			bool loop = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong;
			float from = s.time, to = from + delta;
			while (true)
			{
				bool end = to >= s.length;
				if (!Fire(s, from, end ? s.length : to, end && !loop, play)) return;
				if (!end)
				{
					s.time = to;
					return;
				}
				if (!loop || s.length <= 0)
				{
					s.time = loop ? 0 : s.length;
					s.enabled = loop || s.wrapMode == WrapMode.ClampForever;
					return;
				}
				from = 0;
				to -= s.length;
			}
		}

		// Sends events in [from, to) (and at to when the clip ends there); false if a receiver played or stopped.
		bool Fire(SpriteAnimationState s, float from, float to, bool withEnd, int play)
		{
			foreach (SpriteAnimationEvent e in s.clip.events.ToArray())
			{
				float t = e.time - s.start;
				if (t >= from && (t < to || withEnd && t == to && from < to))
				{
					gameObject.SendMessage("OnEvent", e, SendMessageOptions.DontRequireReceiver);
					if (play != mPlays) return false;
				}
			}
			return true;
		}
	}

	public class SpriteAnimationState
	{
		public string name;
		public SpriteAnimationClip clip;
		public float length;
		public float time;
		public float speed = 1f;
		public WrapMode wrapMode;
		public bool enabled;
		internal bool paused;
		internal float start;

		public float normalizedTime
		{
			get { return length > 0 ? time / length : 1f; }
			set { time = value * length; }
		}
	}
}
