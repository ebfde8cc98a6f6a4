// Stand-in for NGUI's UIToggle: an on/off value, one on per group, onChange delegates, flipped by OnClick.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	static List<UIToggle> list = new List<UIToggle>();

	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;
	bool mStarted;

	// Before Start the value is startsActive, so callers may read back what they just set.
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else Set(value);
		}
	}

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	// The starting state goes through Set, so onChange reports it (toggled panels and sprites follow it).
	void Start()
	{
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive);
	}

	void OnClick()
	{
		if (enabled && (group == 0 || !value)) value = !value;
	}

	void Set(bool state)
	{
		if (mIsActive == state) return;
		mIsActive = state;
		if (state) TurnOffGroup();
		UIToggle prev = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = prev;
	}

	void TurnOffGroup()
	{
		if (group == 0) return;
		foreach (UIToggle t in list.ToArray())
			if (t != this && t != null && t.group == group) t.value = false;
	}
}
