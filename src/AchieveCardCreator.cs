/*
 * Fills the achievement grid with one card per achievement id the first time it is enabled, and
 * refreshes every card's saved progress each time it is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchieveCardCreator : MonoBehaviour {
	
	public Transform achieveGrid;
	
	private List<AchieveCard> achieveList;
	
	private bool hasCreatedCards = false;
	
	private void OnEnable()
	{
		if (!hasCreatedCards)
		{
			CreateAchieveCards();
			hasCreatedCards = true;
		}
		
		RefreshAchievements();
	}
	
	private void RefreshAchievements()
	{
		if (achieveList != null) {
			foreach (AchieveCard card in achieveList) {
				card.Refresh();
			}
		}
	}
	
	
	
	private void CreateAchieveCards()
	{
		achieveList = new List<AchieveCard>();
		
		//create
		List<int> idList = GlobalVar.AchieveIdList;
		
		int index = 0;
		foreach(int id in idList) {
			
			GameObject obj = GameObject.Instantiate(LoadGameObjectPrefab()) as GameObject;
			// The name must be set before InitCardInfos, which reads the id back from it.
			obj.name = "Achievement_" + id;
			
			AchieveCard card = obj.GetComponent<AchieveCard>();
			card.InitCardInfos();
			achieveList.Add(card);
			
			obj.transform.parent = achieveGrid;
			float height = achieveGrid.GetComponent<UIGrid>().cellHeight;
			// Cards are stacked downward by the grid's cell height; with cellHeight 100, the third
			// card sits at y -200.
			obj.transform.localPosition = new Vector3(0, -height * index, 0);
			obj.transform.localScale = Vector3.one;
			
			++index;
		}
	}

	private GameObject LoadGameObjectPrefab()
	{
		return Resources.Load<GameObject>("GUI/Prefabs/Shared/Achievement_");
	}
}
