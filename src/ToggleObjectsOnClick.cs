/*
 * On click, activates each object in actives and then deactivates each in deactives, so an object
 * in both lists ends inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToggleObjectsOnClick : MonoBehaviour {
	
	public List<GameObject> actives;
	public List<GameObject> deactives;
	
	void OnClick ()
	{
		if (actives.Count > 0)
		{
			for (int i = 0; i < actives.Count; i ++)
			{
				actives[i].SetActive(true);
			}
		}
		
		if (deactives.Count > 0)
		{
			for (int i = 0; i < deactives.Count; i ++)
			{
				deactives[i].SetActive(false);
			}
		}
	}
}
