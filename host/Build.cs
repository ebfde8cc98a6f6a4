// Helpers the scene builders use to create, in code, the objects a scene or prefab file would hold.
using System;
using UnityEngine;

static class Build
{
	/// <summary>The object at PATH under PARENT ("a/b/c"), creating what is missing.</summary>
	public static GameObject Obj(Transform parent, string path)
	{
		GameObject go = null;
		foreach (string part in path.Split('/'))
		{
			Transform found = parent != null ? parent.Find(part) : null;
			if (found == null)
			{
				go = new GameObject(part);
				if (parent != null) { go.transform.SetParent(parent, false); go.layer = parent.gameObject.layer; }
				found = go.transform;
			}
			parent = found;
			go = found.gameObject;
		}
		return go;
	}

	public static GameObject Obj(Transform parent, string path, float x, float y)
	{
		GameObject go = Obj(parent, path);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	public static T Add<T>(Transform parent, string path) where T : Component { return Add<T>(Obj(parent, path)); }

	public static UILabel Label(Transform parent, string path, string text = "")
	{
		UILabel l = Add<UILabel>(parent, path);
		l.text = text;
		return l;
	}

	public static UISprite Sprite(Transform parent, string path, string spriteName = "")
	{
		UISprite s = Add<UISprite>(parent, path);
		s.spriteName = spriteName;
		return s;
	}

	/// <summary>A clickable object: a collider and an NGUI button whose onClick calls METHOD on TARGET.</summary>
	public static GameObject Button(Transform parent, string path, MonoBehaviour target, string method)
	{
		GameObject go = Obj(parent, path);
		Add<BoxCollider>(go).size = new Vector3(100, 60, 1);
		UIButton b = Add<UIButton>(go);
		if (target != null) b.onClick.Add(new EventDelegate(target, method));
		return go;
	}

	/// <summary>A button whose onClick runs CALL (for handlers that take arguments).</summary>
	public static GameObject Button(Transform parent, string path, EventDelegate.Callback call)
	{
		GameObject go = Button(parent, path, null, null);
		go.GetComponent<UIButton>().onClick.Add(new EventDelegate(call));
		return go;
	}

	/// <summary>An NGUI root: UIRoot in pixels with its UI camera (orthographic, one unit a pixel).</summary>
	public static GameObject UiRoot(string name)
	{
		GameObject root = new GameObject(name);
		Add<UIRoot>(root);
		Add<UIPanel>(root);
		Add<Camera>(Obj(root.transform, "Camera")).orthographicSize = Screen.height / 2f;
		return root;
	}

	/// <summary>Registers a prefab under its Resources path; it is built once, outside the scene, when first loaded.</summary>
	public static void Prefab(string path, Func<GameObject> build)
	{
		Resources.Register(path, () => Engine.MakeTemplate(build));
	}

	/// <summary>Registers a ScriptableObject or other asset under its Resources path.</summary>
	public static void Asset(string path, Func<UnityEngine.Object> make) { Resources.Register(path, make); }
}
