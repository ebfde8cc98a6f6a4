// Stand-in for the Unity engine's services: Time, Input, Application, Resources, PlayerPrefs, Debug, Screen, GUI, WWW and yields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Reset() { timeScale = 1f; deltaTime = time = unscaledDeltaTime = realtimeSinceStartup = 0f; }

		/// <summary>
		/// Steps by Engine.FrameTime each frame, so realtimeSinceStartup and unscaledDeltaTime
		/// follow the fixed frame step, not the wall clock as they do in Unity.
		/// </summary>
		internal static void Advance()
		{
			unscaledDeltaTime = Engine.FrameTime;
			realtimeSinceStartup += Engine.FrameTime;
			deltaTime = Engine.FrameTime * timeScale;
			time += deltaTime;
		}
	}

	public static class Input
	{
		internal static bool[] s_Held = new bool[3], s_Down = new bool[3], s_Up = new bool[3];
		internal static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>(), s_KeysHeld = new HashSet<KeyCode>(), s_KeysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		internal static void Reset()
		{
			mousePosition = acceleration = new Vector3(0, 0, 0);
			s_Held = new bool[3]; s_Down = new bool[3]; s_Up = new bool[3];
			s_KeysDown.Clear(); s_KeysHeld.Clear(); s_KeysUp.Clear();
		}

		/// <summary>The host presses (true) or releases (false) a mouse button; the edge lasts one frame.</summary>
		public static void SetButton(int button, bool held)
		{
			if (s_Held[button] == held) return;
			s_Held[button] = held;
			if (held) s_Down[button] = true; else s_Up[button] = true;
		}

		/// <summary>The host presses a key for one frame.</summary>
		public static void TapKey(KeyCode key) { s_KeysDown.Add(key); s_KeysHeld.Add(key); }

		internal static void EndFrame()
		{
			s_Down = new bool[3]; s_Up = new bool[3];
			s_KeysUp.Clear();
			foreach (KeyCode k in s_KeysHeld) s_KeysUp.Add(k);
			s_KeysHeld.Clear();
			s_KeysDown.Clear();
		}

		public static bool GetMouseButton(int b) { return s_Held[b]; }
		public static bool GetMouseButtonDown(int b) { return s_Down[b]; }
		public static bool GetMouseButtonUp(int b) { return s_Up[b]; }
		public static bool GetKeyDown(KeyCode k) { return s_KeysDown.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return s_KeysUp.Contains(k); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, writable fields here; in Unity these are read-only properties that report the
		/// actual screen or window size.
		/// </summary>
		public static int width = 1280;
		public static int height = 640;
	}

	public static class Application
	{
		/// <summary>
		/// Fixed to Android and writable here, unlike Unity, where it reports the platform the
		/// player actually runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isEditor;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
		public static string dataPath = AppContext.BaseDirectory;
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate;

		public static void LoadLevel(string name) { Engine.PendingScene = name; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { m_Scene = name };
			Engine.PendingAsync = op;
			return op;
		}

		/// <summary>
		/// Only logs here, where Unity opens the URL; Quit likewise only logs and sets a flag
		/// instead of closing the application.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("[OpenURL] " + url); }
		public static void Quit() { Engine.Log("[Quit]"); Engine.QuitRequested = true; }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds, m_Until;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal string m_Scene;
		internal float m_Progress;
		public bool allowSceneActivation = true;
		public float progress { get { return m_Progress; } }
		public bool isDone { get { return m_Progress >= 1f; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log("[Log] " + message); }
		public static void LogWarning(object message) { Engine.Log("[Warning] " + message); }
		public static void LogError(object message) { Engine.Log("[Error] " + message); }
	}

	public static class Resources
	{
		static Dictionary<string, Func<Object>> s_Makers = new Dictionary<string, Func<Object>>();
		static Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		/// <summary>Where the text assets (tables) lie: src/Resources copied beside the build output.</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>The host registers a prefab or asset under its Resources path.</summary>
		public static void Register(string path, Func<Object> make) { s_Makers[path] = make; s_Loaded.Remove(path); }

		internal static void Reset() { s_Loaded.Clear(); }

		static readonly Type[] s_Art = { typeof(Texture), typeof(Sprite), typeof(AudioClip), typeof(Material), typeof(Mesh) };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			Object o;
			if (!s_Loaded.TryGetValue(path, out o) || Object.IsNull(o))
			{
				Func<Object> make;
				if (s_Makers.TryGetValue(path, out make)) o = make();
				else if (File.Exists(Path.Combine(Root, path + ".txt"))) o = new TextAsset(File.ReadAllText(Path.Combine(Root, path + ".txt")));
				else o = null;
				if (o != null) { o.name = Path.GetFileName(path); s_Loaded[path] = o; }
			}
			if (o != null && type.IsInstanceOfType(o)) return o;
			// When nothing is found for an art type, an empty instance is made and cached under
			// the path, unlike Unity, which returns null for a missing asset.
			if (o == null && IsArt(type))
			{
				o = (Object)Activator.CreateInstance(type, true);
				o.name = Path.GetFileName(path);
				s_Loaded[path] = o;
				return o;
			}
			return null;
		}

		static bool IsArt(Type type)
		{
			foreach (Type t in s_Art) if (t.IsAssignableFrom(type)) return true;
			return type.Name == "SpriteAnimationClip";
		}

		public static T[] LoadAll<T>(string folder) where T : Object
		{
			List<T> list = new List<T>();
			string prefix = folder.TrimEnd('/') + "/";
			List<string> keys = new List<string>(s_Makers.Keys);
			string dir = Path.Combine(Root, folder);
			if (Directory.Exists(dir))
				foreach (string f in Directory.GetFiles(dir, "*.txt")) keys.Add(prefix + Path.GetFileNameWithoutExtension(f));
			keys.Sort(StringComparer.Ordinal);
			foreach (string k in keys)
			{
				if (!k.StartsWith(prefix) || k.IndexOf('/', prefix.Length) >= 0) continue;
				T o = Load(k, typeof(T)) as T;
				if (o != null && !list.Contains(o)) list.Add(o);
			}
			return list.ToArray();
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Reset() { s_Values = null; }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
					s_Values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return s_Values;
			}
		}

		/// <summary>
		/// Writes the whole file on every change, whereas Unity keeps changes in memory until Save
		/// is called or the application quits.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }

		static string Get(string key, char kind)
		{
			string v;
			return Values.TryGetValue(key, out v) && v.Length > 0 && v[0] == kind ? v.Substring(2) : null;
		}

		public static void SetInt(string key, int value) { Set(key, "i:" + value); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
		public static int GetInt(string key, int d) { string v = Get(key, 'i'); return v == null ? d : int.Parse(v); }
		public static float GetFloat(string key, float d) { string v = Get(key, 'f'); return v == null ? d : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string d) { string v = Get(key, 's'); return v == null ? d : v; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public static class GUI
	{
		/// <summary>True in the frame after the host's `gui CAPTION` for that caption, or when the mouse is released inside R.</summary>
		public static bool Button(Rect r, string text) { return text == Engine.GuiPressedNow || Input.GetMouseButtonUp(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)); }
		public static bool RepeatButton(Rect r, string text) { return text == Engine.GuiPressedNow; }

		/// <summary>The host presses a GUI button: it answers true in the next frame's OnGUI.</summary>
		public static void Press(string caption) { Engine.GuiPressed = caption; }
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string key, string value) { m_Fields.Add(new KeyValuePair<string, string>(key, value)); }
	}

	/// <summary>A real HTTP request on a worker task; isDone turns true when it ends.</summary>
	public class WWW : YieldInstruction
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		volatile bool m_Done;
		public string url { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
		public bool isDone { get { return m_Done; } }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = form == null ? await s_Client.GetAsync(url)
						: await s_Client.PostAsync(url, new FormUrlEncodedContent(form.m_Fields));
					bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; bytes = new byte[0]; }
				m_Done = true;
			});
		}
	}
}
