// Stand-in for iTween: a component on the target that tweens a value, position or scale over frames and sends the named callbacks.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only four curves exist here, while iTween's EaseType has many more, such as easeInQuad,
	/// spring and easeOutBounce. A name that is missing from this enum fails TryParse in Launch and
	/// leaves the tween linear.
	/// </summary>
	public enum EaseType { linear, easeOutCubic, easeInOutSine, easeOutExpo }

	string mKind, mKey;
	Hashtable mArgs;
	float mTime = 1f, mDelay, mElapsed;
	EaseType mEase = EaseType.easeOutExpo;
	bool mLoop, mStarted, mPaused;
	Vector3 mStart, mEnd;
	Vector3[] mPath;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd argument count silently drops the last argument here, whereas iTween logs an
		// error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }

	public static void ShakeScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), "shake");
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.mPaused = true;
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.mPaused = false;
	}

	// Editor gizmo only.
	public static void DrawPath(Transform[] path)
	{
	}

	// Keys are read case-blind; a new tween replaces one of the same kind (and onupdate method) on the target.
	static void Launch(GameObject target, Hashtable args, string kind)
	{
		args = new Hashtable(args, System.StringComparer.OrdinalIgnoreCase);
		string key = kind + args["onupdate"];
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.mKey != key) continue;
			old.enabled = false;
			Destroy(old);
		}
		iTween t = target.AddComponent<iTween>();
		t.mKind = kind;
		t.mKey = key;
		t.mArgs = args;
		if (args.Contains("time")) t.mTime = System.Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) t.mDelay = System.Convert.ToSingle(args["delay"]);
		object ease = args["easetype"];
		if (ease is EaseType) t.mEase = (EaseType)ease;
		else if (ease != null) System.Enum.TryParse(ease.ToString(), true, out t.mEase); // unknown names: linear
		// Only the string "loop" repeats a tween here; iTween also accepts its LoopType enum and
		// pingPong, which this stub plays once like no loop.
		t.mLoop = "loop".Equals(args["looptype"]);
	}

	void Update()
	{
		if (mPaused) return;
		if (mDelay > 0)
		{
			mDelay -= Time.deltaTime;
			return;
		}
		if (!mStarted) Begin();
		mElapsed += Time.deltaTime;
		float p = mTime > 0 ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		Apply(Ease(p), p);
		if (p < 1f) return;
		if (mLoop)
		{
			mElapsed = 0;
			return;
		}
		enabled = false;
		Destroy(this);
		Call("oncomplete", mArgs["oncompleteparams"]);
	}

	void Begin()
	{
		mStarted = true;
		if (mKind == "move")
		{
			Transform[] path = mArgs["path"] as Transform[];
			if (path == null) mPath = new Vector3[] { transform.position, (Vector3)mArgs["position"] };
			else
			{
				mPath = new Vector3[path.Length];
				for (int i = 0; i < path.Length; i++) mPath[i] = path[i].position;
			}
		}
		mStart = transform.localScale;
		if (mKind == "scale") mEnd = (Vector3)mArgs["scale"];
		if (mKind == "shake") mEnd = (Vector3)mArgs["amount"];
	}

	void Apply(float e, float p)
	{
		if (mKind == "value")
		{
			object from = mArgs["from"], to = mArgs["to"];
			if (from is Vector3) Call("onupdate", (Vector3)from + ((Vector3)to - (Vector3)from) * e);
			else
			{
				float a = System.Convert.ToSingle(from), v = a + (System.Convert.ToSingle(to) - a) * e;
				Call("onupdate", to is int ? (object)Mathf.RoundToInt(v) : v);
			}
		}
		else if (mKind == "move")
		{
			float f = e * (mPath.Length - 1);
			int i = Mathf.Clamp((int)f, 0, Mathf.Max(0, mPath.Length - 2));
			transform.position = mPath.Length > 1 ? Vector3.Lerp(mPath[i], mPath[i + 1], f - i) : mPath[0];
		}
		else if (mKind == "scale") transform.localScale = mStart + (mEnd - mStart) * e;
		else if (p >= 1f) transform.localScale = mStart;
		else transform.localScale = mStart + Vector3.Scale(mEnd, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * (1f - p);
	}

	float Ease(float t)
	{
		switch (mEase)
		{
		case EaseType.easeOutCubic:
			t = 1f - t;
			return 1f - t * t * t;
		case EaseType.easeInOutSine:
			return (1f - Mathf.Cos(Mathf.PI * t)) / 2f;
		case EaseType.easeOutExpo:
			return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
		return t;
	}

	// Sends the method named under key to key+"target" (default this object).
	void Call(string key, object value)
	{
		string method = mArgs[key] as string;
		if (method == null) return;
		GameObject target = mArgs[key + "target"] as GameObject;
		if (target == null) target = gameObject;
		target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}
}
