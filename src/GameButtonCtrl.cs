/*
 * Handles in-game buttons for scene changes, replay, next stage and pause, chosen by buttonType.
 * Scene changes go through AsyncLoadScene. It records the current scene with LoadingManager and
 * passes SceneLoader a pre-load action. That action, SaveData, restores the time scale and ends
 * the game when leaving GameMain. Pausing freezes Time.timeScale and stops game tweens; resuming
 * reverses both.
 */
using UnityEngine;

public class GameButtonCtrl : MonoBehaviour {
	
	public enum Button{
		ToMapScene,
		ToStoreScene,
		ToMenuScene,
		PasueOrBack,
		Replay,
		ToNextStage,
	};
	
	public Button buttonType;
    #region method

	void OnClick() 
	{
		CheckOnTriggered ();
	}

	public void CheckOnTriggered()
	{
		switch (buttonType) {
		case Button.ToMapScene:
			AsyncLoadMapScene();
			break;
		case Button.ToStoreScene:
			AsyncLoadStoreScene();
			break;
		case Button.ToMenuScene:
			AsyncLoadMainMenu();
			break;
		case Button.Replay:
			CheckToReplay();
			break;
		case Button.ToNextStage:
			ToNextStage();
			break;
		case Button.PasueOrBack:
			PasueOrBack();
			break;
		default:
			break;
		}
	}

	private void PasueOrBack()
	{
		// A time scale above 0 counts as running and pauses the game; 0 resumes it at 1. SaveData
		// resets the scale before any scene change, so a paused game is not frozen in the next
		// scene.
		if (Time.timeScale > 0)
		{
			GameMainManager.Instance.PauseGameTween();
			GameUIDialogManager.Instance.ShowPauseDialog();
			Time.timeScale = 0;
		}
		else if (Time.timeScale < 1)
		{
			Time.timeScale = 1;
			GameMainManager.Instance.ResumeGameTween();
			GameUIDialogManager.Instance.HidePauseDialog();
		}
	}

	/**
	 * check to see if you can replay the current level.
	 */
	private void CheckToReplay()
	{
		GlobalVar.isReplay = true;
		AsyncLoadMapScene ();
	}

	/**
	 * To the next stage.
	 */
	private void ToNextStage()
	{
		// Both replay paths set isReplay; this one also advances the stage before reloading the
		// map.
		GlobalVar.isReplay = true;
		GlobalVar.GoNextStage ();
		AsyncLoadMapScene ();
	}

	private void CostOil()
	{
		Wealth.Instance.Cost (WealthType.Oil, 1, false);
		SetNewSaveTime ();
	}

	private void SetNewSaveTime()
	{
		// The save time is recorded only when the oil total reads exactly 4 after spending.
		if (Saver.Instance.MyTotal_Oil == 4) {
			Saver.Instance.SaveLastSaveTime (System.DateTime.Now, false);
			Saver.Instance.Save ();
		}
	}
	private void AsyncLoadMainMenu()
	{
		LoadAction saveAction = new LoadAction(SaveData);
		AsyncLoadScene ("Main Menu", saveAction);
	}
	
	private void AsyncLoadMapScene()
	{
		LoadAction saveAction = new LoadAction (SaveData);
		AsyncLoadScene("Map Scene", saveAction);
	}
	
	private void AsyncLoadStoreScene()
	{
		LoadAction saveAction = new LoadAction (SaveData);
		AsyncLoadScene("Store Scene", saveAction);
	}
	
	private void AsyncLoadGameMain()
	{
		LoadAction resetTimeScale = new LoadAction (ResetTimeScale);
		AsyncLoadScene ("GameMain", resetTimeScale);
	}
	
	/// <summary>
	/// asyncLoad defaults to true here, so these scenes go through SceneLoader's loading scene.
	/// </summary>
	private void AsyncLoadScene(string targetSceneName, LoadAction actionBeforeLoad, bool asyncLoad = true){
        LoadingManager.Instance.SetLastSceneName();
        SceneLoader.Load(targetSceneName, actionBeforeLoad, asyncLoad);
	}
	
	// Let timeScale back to normale level anyway.
	private void ResetTimeScale()
	{
		Time.timeScale = 1;
	}
	
	private void SaveData()
	{
		ResetTimeScale ();
		// GameEnd runs only when leaving from GameMain; leaving menus or the map does not end a
		// game.
		if (Application.loadedLevelName == "GameMain") 
		{
			GameMainManager.Instance.GameEnd();
		}
	}
    #endregion
}
