/*
 * Shows the store tip while GlobalVar.objectsToShownInStore has entries, and loads the store scene
 * through LoadingManager.
 */
using UnityEngine;

public class StoreButton : BaseButtonWithTip {
	
	protected override bool HasSomethingChanged ()
	{
		return hasItemsUnlocked();
	}

	private bool hasItemsUnlocked()
	{
		return (GlobalVar.objectsToShownInStore.Count > 0);
	}

	public void LoadStoreScene()
	{
        LoadingManager.Instance.LoadScene("Store Scene");
	}

}
