/*
 * Refreshes what depends on the player's wealth besides the wealth bar (WealthUI): after every
 * cost or gain the store cards re-check whether their unlock or upgrade price can be paid, which
 * colours their buttons. It sits on the persistent payment UI root and acts in any scene that
 * has store cards.
 */
using UnityEngine;

public class WealthObserver : MonoBehaviour
{
	private static WealthObserver _instance;
	public static WealthObserver Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
	}

	public void RefreshAll()
	{
		if(StoreCardListManager.Instance != null)
		{
			StoreCardListManager.Instance.RefreshEnableStates();
		}
	}
}
