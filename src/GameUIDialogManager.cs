/*
 * Scene-wide access point that shows and hides the in-game dialog objects it holds by toggling
 * their active state. Win and lose both open the same game-over dialog, passing 1 or 0. The
 * buy-bomb pair pauses the game on show and resumes it only on the cancel path.
 */
using UnityEngine;

public class GameUIDialogManager : MonoBehaviour
{
	#region  Singleton instance

	/// <summary>
	/// Set in Awake with no check, so Instance returns the most recently awakened manager, and null
	/// before any Awake.
	/// </summary>
	private static GameUIDialogManager _instance = null;
	public static GameUIDialogManager Instance {
		get {
			return _instance;
		}
	}

    #endregion
    /// <summary>
    /// Static, so it outlives the manager, but Awake resets it to 0 every time a manager wakes.
    /// </summary>
    public static int ReviveTimes;

	public GameObject pauseDialog;
    public GameObject reviveDialog;
    public GameObject unlockDialog;
    public GameObject gameOverDialog;
    public GameObject buyBombDialog;

	void Awake()
	{
		_instance = this;

        ReviveTimes = 0;
	}

	public void ShowDialog( DialogType dialogType )
	{
		switch (dialogType)
		{
            case DialogType.Win:
                ShowWinDialog();
                break;
            case DialogType.Lose:
                ShowLoseDialog();
                break;
            case DialogType.Revive:
                ShowReviveDialog();
                break;
            case DialogType.Unlock:
                ShowUnlockDialog();
                break;
            // BuyBomb is accepted here but opens nothing; that dialog is shown through
            // ShowBuyBombDialog, which also pauses the game.
            case DialogType.BuyBomb:
                break;
		}
	}

    void ShowUnlockDialog()
    {
        unlockDialog.SetActive(true);
    }

    void ShowReviveDialog()
    {
        reviveDialog.SetActive(true);
    }

    public void HideReviveDialog()
    {
        reviveDialog.SetActive(false);
    }

    public void ShowPauseDialog()
    {
        pauseDialog.SetActive(true);
    }

    public void HidePauseDialog()
    {
        pauseDialog.SetActive(false);
    }

    public void ShowBuyBombDialog()
    {
        buyBombDialog.SetActive(true);
        GameSetting.PauseGame();
    }

    public void HideBuyBombDialogAndResume()
    {
        buyBombDialog.SetActive(false);
        GameSetting.ResumeGame();
    }

    /// <summary>
    /// BuyBombDialog.Confirm calls this after opening the payment dialog, so the game stays paused.
    /// </summary>
    public void HideBuyBombDialog()
    {
        buyBombDialog.SetActive(false);
    }

    void ShowWinDialog()
    {
        gameOverDialog.SetActive(true);
        gameOverDialog.GetComponent<GameOverDialog>().ShowGameResult(1);
    }

    void ShowLoseDialog()
    {
        gameOverDialog.SetActive(true);
        gameOverDialog.GetComponent<GameOverDialog>().ShowGameResult(0);
    }
}
