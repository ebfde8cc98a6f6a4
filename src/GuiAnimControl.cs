/*
 * Pops dialogs open from a shrunk scale to their full scale, and shrinks them back before
 * disabling them, optionally fading a panel alongside. mOriginScales fixes each dialog's full
 * scale the first time it is seen. mHiding marks dialogs with a pending disable, so a show that
 * comes during a hide cancels that disable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows dialogs with a short scale pop (and their panel fading in), and hides them with the
/// reverse before disabling them. Waits in real time, so it also works while the game is paused.
/// </summary>
public class GuiAnimControl : MonoBehaviour
{
	public float duration = 0.2f;
	public float smallScale = 0.8f;

	/// <summary>
	/// Recorded once per dialog, so a dialog first passed in while still mid-tween keeps that
	/// partial scale as its full size.
	/// </summary>
	private Dictionary<GameObject, Vector3> mOriginScales = new Dictionary<GameObject, Vector3>();
	private HashSet<GameObject> mHiding = new HashSet<GameObject>();

	private Vector3 OriginScale(GameObject dialog)
	{
		if (!mOriginScales.ContainsKey(dialog))
			mOriginScales[dialog] = dialog.transform.localScale;
		return mOriginScales[dialog];
	}

	public void ShowDialogAnimately(GameObject dialog)
	{
		Vector3 scale = OriginScale(dialog);
		mHiding.Remove(dialog);
		dialog.SetActive(true);
		// With smallScale 0.8 and a full scale of 1, the dialog starts at 0.8 and grows to 1 over
		// duration.
		dialog.transform.localScale = scale * smallScale;
		TweenScale.Begin(dialog, duration, scale);
	}

	public void HideDialogAndSetDisabled(GameObject dialog)
	{
		TweenScale.Begin(dialog, duration, OriginScale(dialog) * smallScale);
		mHiding.Add(dialog);
		StartCoroutine(DisableLater(dialog));
	}

	public void ShowDialogPanelAnimately(GameObject dialog, UIPanel panel)
	{
		ShowDialogAnimately(dialog);
		if (panel != null)
		{
			panel.alpha = 0f;
			TweenAlpha.Begin(panel.gameObject, duration, 1f);
		}
	}

	public void HideDialogPanelAnimately(GameObject dialog, UIPanel panel)
	{
		if (panel != null)
			TweenAlpha.Begin(panel.gameObject, duration, 0f);
		HideDialogAndSetDisabled(dialog);
	}

	public void ShowPanels(UIPanel[] panels)
	{
		foreach (UIPanel panel in panels)
		{
			if (panel != null)
				panel.alpha = 1f;
		}
	}

	private IEnumerator DisableLater(GameObject dialog)
	{
		float end = Time.realtimeSinceStartup + duration;
		while (Time.realtimeSinceStartup < end)
			yield return null;
		// Skipped when a later show took the dialog out of mHiding or the object was destroyed;
		// the scale reset leaves it at full size for its next show.
		if (dialog != null && mHiding.Remove(dialog))
		{
			dialog.SetActive(false);
			dialog.transform.localScale = OriginScale(dialog);
		}
	}
}
