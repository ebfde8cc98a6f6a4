/*
 * Loads the scene named by LoadingManager.Instance.loadSceneName in the background and holds back
 * its activation. Meanwhile a counter climbs one step per frame toward the load progress, and then
 * on to 100, before the scene is allowed to switch in.
 */
using UnityEngine;
using System.Collections;

public class AsyncLoading: MonoBehaviour 
{
	void Start()
	{
		StartCoroutine(LoadScene());
	}

	IEnumerator LoadScene()
	{
		int displayProgress = 0;
		yield return new WaitForSeconds(0.2f);
		
		AsyncOperation loading = Application.LoadLevelAsync(LoadingManager.Instance.loadSceneName);
		loading.allowSceneActivation = false;
		
		// While activation is held, Unity stops progress at 0.9, so this loop ends there. For
		// example, at progress 0.45 the inner loop counts displayProgress up to 45, one step per
		// frame.
		while(!loading.isDone && loading.progress < 0.9f)
		{
			while(displayProgress < (int)(loading.progress *100))
			{
				displayProgress++;
				UpdateLoadingProgress(displayProgress);
				yield return new WaitForEndOfFrame();
			}
			yield return null;
		}
		while(displayProgress<100)
		{
			displayProgress++;
			UpdateLoadingProgress(displayProgress);
			yield return new WaitForEndOfFrame();
		}
		
		loading.allowSceneActivation = true;
		yield return loading;
	}
	
	void UpdateLoadingProgress(int value)
	{
	}	
}
