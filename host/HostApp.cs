// The host: does the engine's part for a player. It starts the game, steps frames (1/30 s each), delivers taps,
// keys and GUI presses, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public class HostApp
{
	public readonly List<string> Output = new List<string>();
	public bool Quit { get { return Engine.QuitRequested; } }

	// Network threads log too (as Unity allows), so lines are added one at a time.
	void Print(string line) { lock (Output) { Output.Add(line); Console.WriteLine(line); } }

	public void Start(string dataDir)
	{
		Engine.Reset();
		Engine.Log = Print;
		Application.persistentDataPath = Path.GetFullPath(dataDir ?? Path.Combine(Environment.CurrentDirectory, "data"));
		Engine.Scenes = new List<string>(Scenes.Names);
		Engine.SceneBuilder = Scenes.Create;
		Scenes.RegisterAssets();
		Engine.LoadScene(Scenes.Names[0]);
	}

	public void Step(int frames) { for (int i = 0; i < frames && !Quit; i++) Engine.Step(); }

	public void Wait(float seconds) { Step(Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime))); }

	/// <summary>Runs one typed command, as the player types it.</summary>
	public void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		try
		{
			switch (cmd)
			{
				case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "click": Click(arg); break;
				case "press": Press(arg, true); break;
				case "release": Press(arg, false); break;
				case "touch": Touch(arg, true); break;
				case "move": Touch(arg, false); break;
				case "untouch": Input.SetButton(0, false); Step(1); break;
				case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); break;
				case "gui": GUI.Press(arg); Step(1); break;
				case "show": Show(arg); break;
				case "add": AddBehaviour(arg); break;
				case "quit": Application.Quit(); Step(1); break;
				default: Print("? unknown command: " + cmd); break;
			}
		}
		catch (Exception e) { Print("? " + e.Message); }
	}

	/// <summary>A key for one frame; Mouse0..Mouse2 click that mouse button where the pointer is.</summary>
	void Key(KeyCode key)
	{
		int button = key - KeyCode.Mouse0;
		if (button < 0 || button > 2) { Input.TapKey(key); Step(1); return; }
		Input.SetButton(button, true);
		Step(1);
		Input.SetButton(button, false);
		Step(1);
	}

	/// <summary>What the editor's "add component" does: a new object in the scene with the named behaviour and
	/// its inspector fields set from the FIELD=VALUE words that follow; then it wakes.</summary>
	void AddBehaviour(string arg)
	{
		string[] words = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Type t = typeof(Saver).Assembly.GetType(words[0]);
		if (t == null || !typeof(Component).IsAssignableFrom(t)) { Print("? no behaviour named " + words[0]); return; }
		Component c = Scenes.AddBehaviour(words[0], t);
		for (int i = 1; i < words.Length; i++)
		{
			string[] kv = words[i].Split('=');
			FieldInfo f = t.GetField(kv[0], BindingFlags.Public | BindingFlags.Instance);
			if (f == null) Print("? no inspector field " + kv[0]);
			else f.SetValue(c, Convert.ChangeType(kv[1], f.FieldType, CultureInfo.InvariantCulture));
		}
		c.gameObject.SetActive(true);
		Step(1);
	}

	GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null) Print("? no active object at " + path);
		return go;
	}

	void PointAt(GameObject go)
	{
		Vector3 p = ScreenPoint(go.transform);
		Input.mousePosition = new Vector3(p.x, p.y, 0);
	}

	/// <summary>An NGUI click: OnPress(true), OnPress(false), OnClick (which runs UIButton.onClick), then a frame.</summary>
	public void Click(string path)
	{
		GameObject go = Find(path);
		if (go == null) return;
		PointAt(go);
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (go.activeInHierarchy) go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		Step(1);
	}

	void Press(string path, bool down)
	{
		GameObject go = Find(path);
		if (go == null) return;
		PointAt(go);
		Input.SetButton(0, down);
		go.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
		Step(1);
	}

	void Touch(string arg, bool down)
	{
		string[] xy = arg.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
		Input.mousePosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
		if (down) Input.SetButton(0, true);
		Step(1);
	}

	/// <summary>The screen point of an object, seen through the camera of its own root (else the first camera).</summary>
	public static Vector3 ScreenPoint(Transform t)
	{
		Camera cam = t.root.GetComponentInChildren<Camera>();
		if (cam == null) cam = UnityEngine.Object.FindObjectOfType<Camera>();
		Vector3 w = t.position;
		return cam != null ? cam.WorldToScreenPoint(w) : new Vector3(w.x + Screen.width / 2f, w.y + Screen.height / 2f, 0);
	}

	/// <summary>Prints the active objects under PATH (all scene roots when empty) with what they show.</summary>
	public void Show(string path)
	{
		List<Transform> roots = new List<Transform>();
		if (path.Length > 0) { GameObject go = Find(path); if (go == null) return; roots.Add(go.transform); }
		else foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) if (go.transform.parent == null) roots.Add(go.transform);
		Print("== " + Application.loadedLevelName + (path.Length > 0 ? " / " + path : ""));
		foreach (Transform r in roots) ShowTree(r, 0);
	}

	void ShowTree(Transform t, int depth)
	{
		if (!t.gameObject.activeSelf) return;
		Vector3 p = ScreenPoint(t);
		StringBuilder sb = new StringBuilder();
		sb.Append(' ', depth * 2).Append(t.name).Append(" (").Append(Math.Round(p.x)).Append(',').Append(Math.Round(p.y)).Append(')');
		foreach (Component c in t.GetComponents<Component>())
		{
			if (c is Behaviour && !((Behaviour)c).enabled) continue;
			if (c is UILabel) sb.Append(" label=\"").Append(((UILabel)c).text).Append('"');
			else if (c is UISprite) sb.Append(" sprite=").Append(((UISprite)c).spriteName);
			else if (c is TextMesh) sb.Append(" text=\"").Append(((TextMesh)c).text).Append('"');
			else if (c is UIToggle) sb.Append(" toggle=").Append(((UIToggle)c).value ? "on" : "off");
			else if (c is UIProgressBar) sb.Append(" bar=").Append(((UIProgressBar)c).value.ToString("0.##", CultureInfo.InvariantCulture));
			if (c is UIBasicSprite && ((UIBasicSprite)c).type == UIBasicSprite.Type.Filled) sb.Append(" fill=").Append(((UIBasicSprite)c).fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
		}
		Print(sb.ToString());
		foreach (Transform c in t) ShowTree(c, depth + 1);
	}
}
