/*
 * Plays the start animation and sound on click, then loads the next scene 1.5 seconds later.
 * isPlaying blocks repeat clicks until the delayed call runs. With UseDaShuang at 1 (also the
 * default), a player who has not passed the first tutorial goes to GameMain. Otherwise that
 * tutorial is marked finished and the map scene loads.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour 
{
	
	private bool isPlaying;
	private Animator animator;
	private float waitTime = 1.5f;
	
	void Start () 
	{
		isPlaying = false;
		animator = GetComponent<Animator>();
	}

	void OnClick()
	{
		if(!isPlaying) 
		{
			animator.SetTrigger("Play");
			PlaySound();
			// Invoke calls by name, so this string must match the method name.
			Invoke("StopAnimAndLoadToMap", waitTime);
			isPlaying = true;
		}
	}

	/**
	 * Play sound.
	 */
	private void PlaySound()
	{
		SoundPlayManager.PlaySound(ESoundName.ui_TitleStart, 1.0f);
	}

	private void OnAnimationEnd()
	{
	}

	/**
	 * Stop the animate and load to map scene.
	 */
	private void StopAnimAndLoadToMap()
	{
		isPlaying = false;
		ToMapScene();
	}

	private void ToMapScene()
	{
		if (Config.GetIntValue(Config.EIntValue.UseDaShuang, 1) == 1)
		{
			if (!PanelTutorialsManager.HasPassedFirstTutorial())
			{
                LoadingManager.Instance.LoadScene("GameMain");
				return;
			}
		}
		else
		{
			//直接跳过第一次教学
			if(!PanelTutorialsManager.HasPassedFirstTutorial())
			{
				PanelTutorialsManager.FinishPlayTutorial();
			}
		}
        LoadingManager.Instance.LoadScene("Map Scene");
	}
}
