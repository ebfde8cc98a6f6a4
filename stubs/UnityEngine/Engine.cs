// Stand-in for the Unity engine's player loop: the scene's objects, lifecycle messages, coroutines, invokes,
// deferred destroys, scene loading and cloning. The host (host/) drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		static List<GameObject> s_Objects = new List<GameObject>();
		static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static List<Component> s_PendingAwake = new List<Component>();
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static List<Action> s_Later = new List<Action>();
		static int s_Defer;

		class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float repeat; }

		/// <summary>Builds the named scene's objects (set by the host).</summary>
		public static Action<string> SceneBuilder;
		/// <summary>The scenes in build order, for Application.loadedLevel.</summary>
		public static List<string> Scenes = new List<string>();
		/// <summary>Where Debug.Log and the engine's own messages go.</summary>
		public static Action<string> Log = s => Console.WriteLine(s);
		public static bool QuitRequested;
		internal static bool BuildingTemplate;
		internal static string PendingScene;
		internal static AsyncOperation PendingAsync;
		internal static string GuiPressed, GuiPressedNow;

		/// <summary>Runs an action at the start of the next frame (outside callers answering later).</summary>
		public static void Later(Action a) { s_Later.Add(a); }

		/// <summary>Clears all engine state, as a new start of the program does.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
			s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_PendingAwake.Clear(); s_Later.Clear();
			s_Defer = 0; BuildingTemplate = false; PendingScene = null; PendingAsync = null; QuitRequested = false;
			GuiPressed = GuiPressedNow = null;
			// Random.seed is set to the same number on each reset, so every run draws the same
			// sequence; Unity seeds its generator differently on each start.
			Time.Reset(); Input.Reset(); Resources.Reset(); PlayerPrefs.Reset(); Random.seed = 12345;
			Application.loadedLevelName = ""; Application.loadedLevel = -1;
		}

		/// <summary>Creates a prefab or template: its objects live outside the scene and never wake until cloned.</summary>
		public static GameObject MakeTemplate(Func<GameObject> build)
		{
			bool was = BuildingTemplate;
			BuildingTemplate = true;
			try { return build(); }
			finally { BuildingTemplate = was; }
		}

		/// <summary>Loads a scene at once (the program's first scene).</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (go.transform.m_Parent == null && !go.m_Persistent && !go.m_Destroyed) DestroyNow(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = Scenes.IndexOf(name);
			Log("[Scene] " + name);
			s_Defer++;
			try { if (SceneBuilder != null) SceneBuilder(name); }
			catch (Exception e) { LogException(e); }
			finally { s_Defer--; }
			FlushAwake();
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (b.m_Awoken && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
					Call(b, "OnLevelWasLoaded", Application.loadedLevel);
		}

		/// <summary>Runs one frame: Start, Update, coroutines, invokes, LateUpdate, OnGUI, end of frame.</summary>
		public static void Step()
		{
			Time.Advance();
			GuiPressedNow = GuiPressed;
			GuiPressed = null;
			foreach (Action a in s_Later.ToArray()) { s_Later.Remove(a); try { a(); } catch (Exception e) { LogException(e); } }
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (Runs(b) && !b.m_Started)
				{
					b.m_Started = true;
					object r = Call(b, "Start");
					if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, "Start");
				}
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (Runs(b) && b.m_Started) Call(b, "Update");
			RunCoroutines(false);
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.owner.m_Destroyed || Time.time < e.time || !s_Invokes.Contains(e)) continue;
				if (e.repeat >= 0f) e.time += Math.Max(e.repeat, 0.0001f); else s_Invokes.Remove(e);
				Call(e.owner, e.method); // like Unity, an invoke still runs after its object is deactivated
			}
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (Runs(b) && b.m_Started) Call(b, "LateUpdate");
			// OnGUI is called once a frame here, with no event to tell layout from repaint; Unity
			// calls it at least twice a frame, once for each GUI event.
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (Runs(b) && b.m_Started) Call(b, "OnGUI");
			GuiPressedNow = null;
			RunCoroutines(true);
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
				if (d.Value <= Time.time) { s_Destroys.Remove(d); if (!d.Key.m_Destroyed) DestroyNow(d.Key); }
			Input.EndFrame();
			if (PendingAsync != null && PendingAsync.m_Progress >= 0.9f && PendingAsync.allowSceneActivation)
			{
				AsyncOperation op = PendingAsync;
				PendingAsync = null;
				LoadScene(op.m_Scene);
				op.m_Progress = 1f;
			}
			else if (PendingAsync != null) PendingAsync.m_Progress = Math.Min(0.9f, PendingAsync.m_Progress + 0.3f);
			if (PendingScene != null)
			{
				string s = PendingScene;
				PendingScene = null;
				LoadScene(s);
			}
			if (QuitRequested)
				foreach (MonoBehaviour b in s_Behaviours.ToArray())
					if (!b.m_Destroyed) Call(b, "OnApplicationQuit");
		}

		static bool Runs(MonoBehaviour b) { return !b.m_Destroyed && b.m_Awoken && b.m_Enabled && b.m_GameObject.activeInHierarchy; }

		// ---- objects ----

		internal static void Register(GameObject go) { if (!go.m_Template) s_Objects.Add(go); }

		internal static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed) yield return go;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in Objects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.m_Components.ToArray())
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static List<GameObject> Hierarchy(GameObject root, bool includeInactive)
		{
			List<GameObject> list = new List<GameObject>();
			AddHierarchy(root.transform, includeInactive, list);
			return list;
		}

		static void AddHierarchy(Transform t, bool includeInactive, List<GameObject> list)
		{
			if (t.m_Destroyed || (!includeInactive && !t.m_GameObject.m_ActiveSelf)) return;
			list.Add(t.m_GameObject);
			foreach (Transform c in t.m_Children.ToArray()) AddHierarchy(c, includeInactive, list);
		}

		internal static T[] Collect<T>(GameObject root, bool children, bool includeInactive, bool first)
		{
			List<T> list = new List<T>();
			List<GameObject> gos = children ? Hierarchy(root, includeInactive || !root.activeInHierarchy) : new List<GameObject> { root };
			foreach (GameObject go in gos)
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && c is T)
					{
						list.Add((T)(object)c);
						if (first) return list.ToArray();
					}
			return list.ToArray();
		}

		// ---- lifecycle ----

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (c.m_GameObject.m_Template) return;
			if (b != null) s_Behaviours.Add(b);
			if (s_Defer > 0) { s_PendingAwake.Add(c); return; }
			if (c.m_GameObject.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				if (b.m_Awoken) return;
				b.m_Awoken = true;
				Call(b, "Awake");
				if (b.m_Enabled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy) Call(b, "OnEnable");
			}
		}

		static void FlushAwake()
		{
			if (s_Defer > 0) return;
			List<Component> list = new List<Component>(s_PendingAwake);
			s_PendingAwake.Clear();
			foreach (Component c in list)
				if (!c.m_Destroyed && c.m_GameObject.activeInHierarchy) Wake(c);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (go.m_Template || s_Defer > 0) return;
			// The object itself (now inactive when it was switched off) and its children that are active themselves.
			List<GameObject> gos = new List<GameObject> { go };
			foreach (Transform c in go.transform.m_Children.ToArray()) AddHierarchy(c, false, gos);
			foreach (GameObject g in gos)
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.m_Destroyed) continue;
					if (nowActive)
					{
						if (!b.m_Awoken) Wake(b);
						else if (b.m_Enabled) Call(b, "OnEnable");
					}
					else
					{
						StopCoroutines(b, x => true);
						if (b.m_Awoken && b.m_Enabled) Call(b, "OnDisable");
					}
				}
		}

		internal static void EnabledChanged(Behaviour bh)
		{
			MonoBehaviour b = bh as MonoBehaviour;
			if (b == null || !b.m_Awoken || b.m_Destroyed || !b.m_GameObject.activeInHierarchy) return;
			Call(b, b.m_Enabled ? "OnEnable" : "OnDisable");
		}

		internal static void ScheduleDestroy(Object o, float at) { s_Destroys.Add(new KeyValuePair<Object, float>(o, at)); }

		internal static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			if (go != null)
			{
				List<GameObject> all = Hierarchy(go, true);
				foreach (GameObject g in all)
				{
					bool active = g.activeInHierarchy;
					foreach (Component c in g.m_Components.ToArray())
						DestroyComponent(c, active);
				}
				foreach (GameObject g in all)
				{
					g.m_Destroyed = true;
					s_Objects.Remove(g);
				}
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				return;
			}
			Component comp = o as Component;
			if (comp != null)
			{
				DestroyComponent(comp, comp.m_GameObject.activeInHierarchy);
				comp.m_GameObject.m_Components.Remove(comp);
				return;
			}
			o.m_Destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.m_Destroyed) return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				StopCoroutines(b, x => true);
				s_Invokes.RemoveAll(e => e.owner == b);
				if (active && b.m_Awoken && b.m_Enabled) Call(b, "OnDisable");
				if (b.m_Awoken) Call(b, "OnDestroy");
				s_Behaviours.Remove(b);
			}
			c.m_Destroyed = true;
		}

		// ---- messages ----

		internal static MethodInfo Method(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo m;
			if (s_Methods.TryGetValue(key, out m)) return m;
			for (Type x = t; x != null && m == null; x = x.BaseType)
				foreach (MethodInfo mi in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; if (mi.GetParameters().Length == 0) break; }
			s_Methods[key] = m;
			return m;
		}

		/// <summary>Calls a method by name (public or not) as Unity's messages do; logs what it throws.</summary>
		public static object Call(object target, string name, object value = null)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new object[] { Coerce(value, ps[0].ParameterType) };
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (Exception e) { LogException(e); }
			return null;
		}

		static object Coerce(object v, Type t)
		{
			if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(v)) return v;
			try { return Convert.ChangeType(v, t); } catch { return t.IsValueType ? Activator.CreateInstance(t) : null; }
		}

		internal static bool Send(GameObject go, string method, object value)
		{
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.m_Destroyed || Method(b.GetType(), method) == null) continue;
				any = true;
				Call(b, method, value);
			}
			return any;
		}

		public static void LogException(Exception e)
		{
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Log("[Exception] " + e.GetType().Name + ": " + e.Message + " " + where);
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { m_Name = name, m_Owner = owner };
			c.m_Stack.Push(routine);
			// Started on an inactive object, the coroutine comes back already done with nothing
			// logged; Unity also refuses to start it but logs an error saying the object is
			// inactive.
			if (!owner.m_GameObject.activeInHierarchy) { c.m_Done = true; return c; }
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (c.m_Owner == owner && match(c)) { c.m_Done = true; s_Coroutines.Remove(c); }
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || c.m_Owner.m_Destroyed) { s_Coroutines.Remove(c); continue; }
				if ((c.m_Wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (Ready(c.m_Wait)) Advance(c);
			}
		}

		static bool Ready(object wait)
		{
			if (wait is WaitForSeconds) return Time.time >= ((WaitForSeconds)wait).m_Until;
			if (wait is Coroutine) return ((Coroutine)wait).m_Done;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return true;
		}

		static void Advance(Coroutine c)
		{
			c.m_Wait = null;
			while (c.m_Stack.Count > 0)
			{
				IEnumerator e = c.m_Stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { LogException(ex); more = false; c.m_Stack.Clear(); }
				if (c.m_Done) return;
				if (!more) { if (c.m_Stack.Count > 0) c.m_Stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { c.m_Stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) ((WaitForSeconds)y).m_Until = Time.time + ((WaitForSeconds)y).m_Seconds;
				c.m_Wait = y;
				return;
			}
			c.m_Done = true;
			s_Coroutines.Remove(c);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(e => e.owner == owner && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_Invokes.Exists(e => e.owner == owner && (method == null || e.method == method));
		}

		// ---- cloning (Instantiate) ----

		internal static Object Clone(Object original)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (original is Component) src = ((Component)original).gameObject;
			if (src == null) return CloneAsset(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			s_Defer++;
			GameObject copy;
			try
			{
				copy = CloneTree(src.transform, null, map).gameObject;
				foreach (KeyValuePair<Object, Object> p in new List<KeyValuePair<Object, Object>>(map))
					if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
				copy.name = src.name + "(Clone)";
				copy.transform.localPosition = src.transform.position;
			}
			finally { s_Defer--; }
			FlushAwake();
			return original is Component ? map[original] : copy;
		}

		static Transform CloneTree(Transform t, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = t.gameObject;
			GameObject n = new GameObject(g.name);
			n.m_ActiveSelf = g.m_ActiveSelf;
			n.tag = g.tag;
			n.layer = g.layer;
			n.transform.localPosition = t.localPosition;
			n.transform.localScale = t.localScale;
			n.transform.localEulerAngles = t.localEulerAngles;
			map[g] = n;
			map[t] = n.transform;
			if (parent != null) { n.transform.m_Parent = parent; parent.m_Children.Add(n.transform); }
			foreach (Component c in g.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_GameObject = n;
				if (c is Behaviour) ((Behaviour)nc).m_Enabled = ((Behaviour)c).m_Enabled;
				n.m_Components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in t.m_Children) CloneTree(child, n.transform, map);
			foreach (Component nc in n.m_Components) if (!(nc is Transform)) ComponentAdded(nc);
			return n.transform;
		}

		static Object CloneAsset(Object original)
		{
			Object o = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, o, new Dictionary<Object, Object>());
			o.name = original.name + "(Clone)";
			return o;
		}

		static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

		internal static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list;
			if (s_Fields.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)) list.Add(f);
				}
			s_Fields[type] = list;
			return list;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				object v = CloneValue(f.GetValue(from), f.FieldType, map);
				if (v != Skip) f.SetValue(to, v);
			}
		}

		static readonly object Skip = new object();

		// Copies a value as Unity's serialisation would; Skip for what Unity doesn't serialise (the clone keeps its own).
		static object CloneValue(object v, Type declared, Dictionary<Object, Object> map)
		{
			// A null field stays null in the copy; Unity's serialisation would instead give the
			// clone a new default instance of a serialisable class.
			if (v == null) return null;
			if (v is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)v, out mapped) ? mapped : v;
			}
			Type t = v.GetType();
			// Delegates are copied by reference into the clone; Unity does not serialise delegate
			// fields, so its clone keeps whatever its own initialiser set.
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object x = CloneValue(a.GetValue(i), t.GetElementType(), map); n.SetValue(x == Skip ? null : x, i); }
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList a = (IList)v;
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in a) { object y = CloneValue(x, t.GetGenericArguments()[0], map); n.Add(y == Skip ? null : y); }
				return n;
			}
			if (t.IsValueType && t.IsSerializable)
			{
				object n = v;
				CopyFields(v, n, map);
				return n;
			}
			if (t.IsSerializable && !t.IsValueType)
			{
				// The copy is made without running a constructor and keeps the original's private,
				// unmarked field values; a Unity clone runs the type's constructor and carries
				// over only the serialised fields.
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object x = f.IsPublic || f.GetCustomAttribute<SerializeField>() != null ? CloneValue(f.GetValue(v), f.FieldType, map) : f.GetValue(v);
					f.SetValue(n, x == Skip ? null : x);
				}
				return n;
			}
			return t.IsValueType ? v : Skip;
		}
	}
}
