/*
 * Singleton that routes scene changes through SceneLoader and remembers the scene left last.
 * AsyncLoading reads loadSceneName to pick its target. It also holds an optional mask transition:
 * a mask prefab kept as an inactive, zero-scale child grows over duration, the scene is loaded
 * synchronously, and OnLevelWasLoaded shrinks the mask again if the transition was used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingManager : MonoBehaviour {
	
	/// <summary>
	/// Stays "Main Menu" until a SetLastSceneName call replaces it.
	/// </summary>
	private string LastSceneName = "Main Menu";		//default
	
	public string loadSceneName = "GameMain"; 		//default
	
	private GameObject loading_mask;

    private Vector3 MaxScale = new Vector3(1, 1, 1);
    private Vector3 MinScale = new Vector3(0, 0, 1);
    private float duration = 0.5f;
	
	private bool hasShownMask = false;
	
	
	private static LoadingManager _instance = null;
    public static LoadingManager Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

	// Use this for initialization
	void Start () 
	{
		// The mask is created only once for each instance.
		if(loading_mask == null)
		{
			GameObject maskObj = Resources.Load<GameObject>("GUI/Prefabs/Loading_Picture/loading_mask");
			loading_mask = GameObject.Instantiate(maskObj) as GameObject;
			loading_mask.transform.parent =  transform;
			loading_mask.transform.localScale = MinScale;
			loading_mask.SetActive(false);
		}
		
		hasShownMask = false;
	}
	
	public void SetLastSceneName(string sceneName)
	{
		LastSceneName = sceneName;
	}
	
	public void SetLastSceneName()
	{
		SetLastSceneName(Application.loadedLevelName);
	}
	
	public void LoadScene(string sceneName)
	{
		// The current scene is recorded before switching. BackToLastScene goes through this method
		// too, so each return overwrites the name with the scene being left.
		SetLastSceneName();
		
		switch(sceneName)
		{
			case "Store Scene":
			case "Map Scene":
				// Both branches load asynchronously, because the single-argument overload also
				// passes true.
				LoadSceneDirectly(sceneName, true);
				break;
			default:
				LoadSceneDirectly(sceneName);
				break;
		}
	}
	
	public void BackToLastScene()
	{
		string scene = LastSceneName;
		// Any last scene other than "Main Menu" sends the player to "Map Scene". For example,
		// leaving from "Store Scene" returns to the map.
		if(scene != "Main Menu") scene = "Map Scene";
			
		LoadScene(scene);
	}
	
	void LoadSceneDirectly(string sceneName)
	{
		LoadSceneDirectly(sceneName, true);
	}
	
	void LoadSceneDirectly(string sceneName, bool isAsync)
	{
		SceneLoader.Load(sceneName, isAsync);
	}
	
	void LoadSceneWithAnim(string sceneName)
	{
		// The flag blocks a second transition until HideMask clears it.
		if(!hasShownMask)
		{
			StartCoroutine(ShowMaskAndLoad(sceneName));
			hasShownMask = true;
		}
	}
	
	IEnumerator ShowMaskAndLoad(string scene)
	{
		loading_mask.SetActive(true);
        TweenScale.Begin(loading_mask, duration, MaxScale);
		yield return new WaitForSeconds(duration);
		
		// The load is synchronous and happens only after the mask has fully grown.
		SceneLoader.Load(scene, false);
	}
	
	void OnLevelWasLoaded(int level)
	{
		if(hasShownMask)
		{
			StartCoroutine(HideMask());
		}
	}
	
	IEnumerator HideMask()
	{
		// After the new level loads, the mask waits 0.25 s, shrinks over 0.5 s, and only then is
		// deactivated and the flag reset.
		yield return new WaitForSeconds(duration * 0.5f);
        TweenScale.Begin(loading_mask, duration, MinScale);
        yield return new WaitForSeconds(duration);

		loading_mask.SetActive(false);
		hasShownMask = false;
	}
}
