/*
 * Loads a scene after running optional pre-load callbacks in order, skipping null ones. With
 * asyncLoad, it stores the target name on LoadingManager and loads the "Game Loading" scene
 * instead. A null or empty target logs an error and runs no callbacks. The other overloads wrap
 * one action or none.
 */
using UnityEngine;

public class SceneLoader {
	
    private static string asyncLoadScene = "Game Loading";
	
	public static void Load(string targetSceneName, LoadAction[] actionsBeforeLoad, bool asyncLoad = false)
	{
		if(string.IsNullOrEmpty(targetSceneName))
		{
			Debug.LogError("The 'targetSceneName' can not be null or empty!");
			return;
		}
		
		// run the actions before loading.
		if(actionsBeforeLoad != null && actionsBeforeLoad.Length > 0)
		{
			foreach (LoadAction action in actionsBeforeLoad) 
			{	
				if(action != null)
				{
					action();
				}	
			}
		}
		
		if (asyncLoad) 
		{
            LoadingManager.Instance.loadSceneName = targetSceneName;
			Application.LoadLevel (SceneLoader.asyncLoadScene);
		} 
		else 
		{
			Application.LoadLevel (targetSceneName);
		}
	}

	public static void Load(string targetSceneName, LoadAction actionBeforeLoad, bool asyncLoad = false) 
	{
		// A null action becomes a one-element array holding null, which the loop skips.
		SceneLoader.Load(targetSceneName, new LoadAction[]{actionBeforeLoad}, asyncLoad);	
	}

	public static void Load(string targetSceneName, bool asyncLoad = false) 
	{
		SceneLoader.Load (targetSceneName, new LoadAction[0], asyncLoad);
	}

}
