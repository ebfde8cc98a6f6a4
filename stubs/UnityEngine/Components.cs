// Stand-in for the Unity engine's built-in components: camera, colliders and raycasts, renderers, audio, Animation and Animator.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An orthographic camera: screen points map linearly onto the world around it.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;

		float UnitsPerPixel { get { return 2f * orthographicSize * transform.lossyScale.y / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), new Vector3(0, 0, 1)); }
	}

	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger;

		internal virtual bool Contains(Vector3 world) { return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override bool Contains(Vector3 world)
		{
			Vector3 l = transform.InverseTransformPoint(world) - center;
			return Math.Abs(l.x) <= size.x / 2f && Math.Abs(l.y) <= size.y / 2f;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>Hits the nearest (smallest z) enabled collider whose box holds the ray's point.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			// The distance argument is ignored, and only the ray's origin is tested against each
			// box's x and y extent; Unity traces the whole ray up to that distance and reports the
			// true hit point and distance.
			hit = new RaycastHit();
			bool found = false;
			foreach (Object o in Engine.FindObjects(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.enabled || !c.Contains(ray.origin)) continue;
				float d = c.transform.position.z - ray.origin.z;
				if (!found || d < hit.distance) { hit.collider = c; hit.distance = d; hit.point = ray.origin; found = true; }
			}
			return found;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int n) { Array.Resize(ref positions, n); }
		public void SetPosition(int i, Vector3 p) { if (i >= 0 && i < positions.Length) positions[i] = p; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		bool m_Playing;
		float m_StartTime;

		public bool isPlaying { get { return m_Playing && (loop || clip == null || Time.realtimeSinceStartup - m_StartTime < clip.length); } }
		public void Play() { m_Playing = clip != null; m_StartTime = Time.realtimeSinceStartup; }
		public void Stop() { m_Playing = false; }
	}

	/// <summary>The legacy Animation component: remembers the clip it was asked to play.</summary>
	public class Animation : Behaviour
	{
		public string playing;
		/// <summary>
		/// Any name is accepted and true is always returned; Unity's Animation.Play returns false
		/// when no clip has that name.
		/// </summary>
		public bool Play(string name) { playing = name; return true; }
	}

	public struct AnimatorStateInfo
	{
		public float length;
		public float normalizedTime;
	}

	/// <summary>The Animator: keeps its parameters; each state lasts stateLength seconds.</summary>
	public class Animator : Behaviour
	{
		public float stateLength = 0.5f;
		Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		public List<string> triggers = new List<string>();

		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public bool GetBool(string name) { bool b; return m_Bools.TryGetValue(name, out b) && b; }
		public void SetTrigger(string name) { triggers.Add(name); }
		/// <summary>
		/// Every state reports itself finished (normalizedTime 1) with length stateLength, whatever
		/// the layer; Unity's reports the progress of the state that is playing.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { length = stateLength, normalizedTime = 1f }; }
	}
}
