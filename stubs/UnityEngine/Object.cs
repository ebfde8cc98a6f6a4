// Stand-in for the Unity engine's Object, ScriptableObject and asset types: Unity's null semantics, Destroy, Instantiate, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		string m_Name;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		/// <summary>
		/// Built from the runtime's identity hash code, which need not be unique across live
		/// objects, unlike Unity's instance IDs, which are.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }

		public override int GetHashCode() { return GetInstanceID(); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0f); }

		public static void Destroy(Object o, float t)
		{
			if (IsNull(o)) return;
			Engine.ScheduleDestroy(o, Time.time + t);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject;
			if (o is Component) go = ((Component)o).gameObject;
			if (go != null) go.transform.root.gameObject.m_Persistent = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindObjects(type)) return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Engine.FindObjects(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type t)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(t);
			o.name = "";
			Engine.Call(o, "Awake");
			Engine.Call(o, "OnEnable");
			return o;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public TextAsset(string text) { this.text = text; }
		public override string ToString() { return text; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; m_Pixels = new Color[width * height]; }

		public void SetPixel(int x, int y, Color c) { if (m_Pixels != null && x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = c; }
		/// <summary>
		/// Does nothing here, whereas Unity uploads the pixels set so far to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Rect rect;
		public Texture2D texture;

		/// <summary>
		/// The pivot and pixelsPerUnit arguments are ignored here, whereas Unity uses them to place
		/// and size the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			s.name = texture != null ? texture.name : "";
			return s;
		}
	}

	public class Material : Object
	{
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		public void SetFloat(string n, float f) { m_Floats[n] = f; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
	}
}
