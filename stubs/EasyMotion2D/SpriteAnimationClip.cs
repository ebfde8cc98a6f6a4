// Stand-in for EasyMotion2D's SpriteAnimationClip and SpriteAnimationEvent: a clip's length, frame rate, wrap mode and timed events.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
	public class SpriteAnimationClip : Object
	{
		public float length;
		public float frameRate = 30f;
		public WrapMode wrapMode;
		public List<SpriteAnimationEvent> events = new List<SpriteAnimationEvent>();
	}

	[System.Serializable]
	public class SpriteAnimationEvent
	{
		public float time;
		public string stringParameter;
	}
}
