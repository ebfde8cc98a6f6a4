/*
 * Singleton that shows or hides an assigned dialog mask; Instance is set in Awake, so it is null
 * before then and the most recent Awake wins.
 */
using UnityEngine;

public class MaskManager : MonoBehaviour
{
	private static MaskManager _instance;
	
	public static MaskManager Instance
	{
		get
		{
			return _instance;
		}
	}

	public GameObject dialogMask;

	private void Awake()
	{
		_instance = this;
	}

	public void SetDialogMask()
	{
		SetMaskActive(true);
	}

	public void HideDialogMask()
	{
		SetMaskActive(false);
	}

	private void SetMaskActive(bool isActive)
	{
		if (dialogMask != null)
		{
			dialogMask.SetActive(isActive);
		}
	}
}
