/*
 * Restores a scroll panel's position and clip offset whenever this object is disabled, so
 * reopening starts at the original scroll. Start records both values, taking the panel from the
 * field, this object or a child.
 */
using UnityEngine;

public class ResetScrollViewPosOnDisable : MonoBehaviour {

	public UIPanel scrollViewPanel;

	private Vector3 InitPos;
	private Vector2 ClipOffset;

	// Use this for initialization
	void Start () {
		if(scrollViewPanel == null)
		{
			scrollViewPanel = GetComponent<UIPanel>();
			if(scrollViewPanel == null)
			{
				scrollViewPanel = GetComponentInChildren<UIPanel>();
			}
		}
		InitPos = scrollViewPanel.transform.localPosition;

		ClipOffset = scrollViewPanel.clipOffset;
	}
	
	void OnDisable()
	{
		scrollViewPanel.transform.localPosition = InitPos;
		scrollViewPanel.clipOffset = ClipOffset;
	}
}
