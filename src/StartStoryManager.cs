/*
 * Plays the opening story animation at half speed. Holding the left mouse button runs it at triple
 * speed, and a right click skips it. When the story is skipped or ends, it fades out over a
 * second, marks "TitleStory" as passed and loads "Main Menu". CanLoadStory lets callers know
 * whether the story still needs to be shown.
 */
using UnityEngine;
using System.Collections;

public class StartStoryManager : MonoBehaviour
{
    public SpriteAnimationControl mAnimationCtr;
    private bool mIsLoading;
    private bool mIsInit;

    void Start()
    {
        Time.timeScale = 0.5f;
    }

    void Update()
    {
        // The clip is started in the first Update rather than in Start.
        if (!mIsInit)
        {
            mIsInit = true;
            mAnimationCtr.Play("story_manhua_Clip");
        }
        if (!mIsLoading)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Time.timeScale = 3f;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                Time.timeScale = 0.5f;
            }
            else if (Input.GetMouseButtonDown(1))
            {
                LoadNextLevel();
            }
        }

        // The natural end of the clip triggers loading too; mIsLoading stops both this path and
        // the skip path from firing twice.
        if (!mIsLoading && !mAnimationCtr.IsPlaying())
        {
            LoadNextLevel();
        }
    }

    public void LoadNextLevel()
    {
        mIsLoading = true;
        // Resets timeScale to 1 so the fade and the one-second wait run at normal speed.
        Time.timeScale = 1f;
        TweenAlphaForEmObject.Begin(mAnimationCtr.gameObject, 1f, 0f);
        StartCoroutine(StartLoadNextLevel());
    }

    IEnumerator StartLoadNextLevel()
    {
        yield return new WaitForSeconds(1f);
        Saver.Instance.AddNewTutorial("TitleStory");
        SceneLoader.Load("Main Menu", false);
    }

    public static bool CanLoadStory()
    {
        if (!Saver.Instance.HasPassedTutorial("TitleStory")) return true;
        return false;
    }
}
