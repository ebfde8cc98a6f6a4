/*
 * On scene start, initialises saving, checks for a new day, waits loadTime (5 s) and then loads
 * the next scene.
 */
using UnityEngine;
using System.Collections;



public class LoadThenStart : MonoBehaviour 
{
    string sceneName;
    float loadTime = 5f;

    IEnumerator Start()
    {
        Saver.Instance.InitSave();
        CheckTime.CheckNewDay();
        yield return new WaitForSeconds(loadTime);
        GameStart();
    }

    /// <summary>
    /// Loads the "Story" scene when StartStoryManager.CanLoadStory() returns true, and "Main Menu"
    /// otherwise. It is static, so it can be called without an instance.
    /// </summary>
    public static void GameStart()
    {
        string nextSceneName = string.Empty;
        if (string.IsNullOrEmpty(nextSceneName))
        {
            nextSceneName = "Main Menu";
        }

        if (StartStoryManager.CanLoadStory())
        {
            nextSceneName = "Story";
        }

        SceneLoader.Load(nextSceneName, false);
    }
}
