/*
 * Builds the Store scene's four card lists at Start: one card per id of the config lists, cloned
 * from the type's template, named <Type>_<id> (the card reads its id back from the name), put
 * under the type's grid and initialised. Objects unlocked since the last visit get the "new" mark
 * and are recorded as shown in the store. A package bought in the store unlocks its card here.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreCardListManager : MonoBehaviour
{
	private static StoreCardListManager _instance;
	public static StoreCardListManager Instance
	{
		get { return _instance; }
	}

	public GameObject weaponCardTemplate;
	public GameObject itemCardTemplate;
	public GameObject skinCardTemplate;
	public GameObject petCardTemplate;

	public Transform weaponGrid;
	public Transform itemGrid;
	public Transform skinGrid;
	public Transform petGrid;

	private Dictionary<int, CardBehaviorMgr> cardDic = new Dictionary<int, CardBehaviorMgr>();

	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		CreateCards("Weapon_", GlobalVar.WeaponIdList, weaponCardTemplate, weaponGrid);
		CreateCards("Item_", GlobalVar.ItemIdList, itemCardTemplate, itemGrid);
		CreateCards("Skin_", GlobalVar.SkinIdList, skinCardTemplate, skinGrid);
		CreateCards("Pet_", GlobalVar.PetIdList, petCardTemplate, petGrid);

		List<int> newIds = GlobalVar.objectsToShownInStore;
		foreach(int id in newIds)
		{
			if(cardDic.ContainsKey(id))
			{
				cardDic[id].SetNewState(true);
			}
		}
		Saver.Instance.AddNewShownOpenedObjectInStore(newIds);
	}

	private void CreateCards(string nameHead, List<int> idList, GameObject template, Transform grid)
	{
		foreach(int id in idList)
		{
			GameObject obj = Instantiate(template) as GameObject;
			// The name must be set before InitCard, which reads the id back from it.
			obj.name = nameHead + id;
			obj.transform.parent = grid;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.SetActive(true);

			CardBehaviorMgr card = obj.GetComponent<CardBehaviorMgr>();
			card.InitCard();
			cardDic[id] = card;
		}

		UIGrid uiGrid = grid.GetComponent<UIGrid>();
		if(uiGrid != null)
		{
			uiGrid.Reposition();
		}
	}

	public void UnlockCardByPackageAction(int id)
	{
		if(cardDic.ContainsKey(id))
		{
			cardDic[id].UnlockByPackageAction(id);
		}
	}

	/// <summary>
	/// Lets every card re-check whether its unlock or upgrade price can be paid.
	/// </summary>
	public void RefreshEnableStates()
	{
		foreach(CardBehaviorMgr card in cardDic.Values)
		{
			card.RefreshEnableStates();
		}
	}
}
