// Stand-in for NGUI's EventDelegate: a target behaviour and method name (with the objects set as its parameters) or a callback.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[System.Serializable]
	public class Parameter
	{
		public Object obj;
		public Parameter(Object obj) { this.obj = obj; }
	}

	public MonoBehaviour target;
	public string methodName;
	public Parameter[] parameters;
	Callback mCallback;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	/// <summary>
	/// This stub keeps only the callback, so target and methodName stay null; NGUI instead fills
	/// them from a callback whose target is a MonoBehaviour.
	/// </summary>
	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		int n = parameters != null ? parameters.Length : 0;
		for (System.Type t = target.GetType(); t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(flags))
			{
				if (m.Name != methodName || m.GetParameters().Length != n) continue;
				object[] args = new object[n];
				for (int i = 0; i < n; i++) args[i] = parameters[i].obj;
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
				return;
			}
		Debug.LogWarning("EventDelegate: no method " + methodName + " on " + target.GetType().Name);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null) list[i].Execute();
	}
}
