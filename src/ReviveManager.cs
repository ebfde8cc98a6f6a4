/*
 * Runs the revive countdown on the revive dialog. While the dialog is enabled it counts down five
 * real-time seconds, updates the number sprite and lets the player pay jewels to revive. When time
 * runs out it fails the level instead. The price doubles with each earlier revive, using the
 * shared revive count kept by GameUIDialogManager.
 */
using UnityEngine;

public class ReviveManager : MonoBehaviour {

    #region Public vars

    const float MaxReviveTime = 5f;
    public GameObject reviveDialog;

    public UISprite revive_time_num;
    public UILabel price_lab;

    #endregion

    #region Private vars

    float startReviveTime = 0; //The time that begin reviving count
    bool startCountTime = false; 
    float realDeltaTime = 0;

    private int _basePrice = 1;

    #endregion

    private float remain_time = MaxReviveTime;

    private int RevivePrice
    {
        // The price is the base price times 2 to the power of earlier revives. Counts 0, 1, 2 and
        // 3 give 1, 2, 4 and 8.
        get
        {
            int times = Mathf.Max(0, GameUIDialogManager.ReviveTimes);
            return _basePrice * (int) Mathf.Pow(2, times);
        }
    }

    void OnEnable()
    {
        // Real time is used so the countdown keeps running even when the game's time scale is
        // paused.
        this.startReviveTime = Time.realtimeSinceStartup;
        startCountTime = true;
        GameMainManager.Instance.PauseGameTween();

        price_lab.text = string.Empty + RevivePrice;
    }

    void OnDisable()
    {
        this.remain_time = MaxReviveTime;
        // MaxReviveTime is 5, so the sprite resets to "revive_time_5".
        this.revive_time_num.spriteName = "revive_time_" + MaxReviveTime;
        startReviveTime = 0; startCountTime = false;
        realDeltaTime = 0;
    }

	// Update is called once per frame
	void Update () {
        if (this.startCountTime)
        {
            realDeltaTime = Time.realtimeSinceStartup - startReviveTime;
            if (realDeltaTime >= MaxReviveTime)
            {
                this.GameLosed();
            }

            remain_time = MaxReviveTime - realDeltaTime;
            // The countdown is rounded up. For example, 1.3 seconds elapsed leaves 3.7, which
            // shows "revive_time_4".
            revive_time_num.spriteName = "revive_time_" + Mathf.CeilToInt(remain_time);
        }
	}

    #region Revive logic

    void GameLosed()
    {
        GameMainManager.Instance.LevelFailed();
        GameUIDialogManager.Instance.ShowDialog(DialogType.Lose);
        GameUIDialogManager.Instance.HideReviveDialog();
    }

    void Revive()
    {
        // Calls OnDisable directly to stop the countdown and reset the timer.
        this.OnDisable();
        GameMainManager.Instance.ReviveGame();
        GameUIDialogManager.Instance.HideReviveDialog();
    }

    public void CheckToRevive()
    {
        int now = Saver.Instance.MyTotal_Jewel;
        int price = RevivePrice;

        // The jewels are spent and the revive count is raised before reviving, so the next revive
        // costs double.
        if (now >= price)
        {
            Wealth.Instance.Cost(WealthType.Jewel, price);
            // Consume jewel
            GameUIDialogManager.ReviveTimes++;

            Revive();

            // Log
            GameEventManager.BuyProp(EPropType.Revive, 0, EPriceType.Jewel, price);
        }
        else
        {
            TipMessageManager.Instance.ShowSysTip(TipMessageManager.TipType.LackOfJewel);
        }
    }

    #endregion
}
