/*
 * Sets up the first-play level. The level runner reads the level 0 script. Start gives the player
 * and the UI a fixed loadout of weapons and items, shows the touch-to-shoot tutorial and starts
 * the game through the manager, and StartGame runs the level script. A failure while playing
 * freezes all enemies, fades the screen and loads the map scene two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameMainLogic_FirstPlay : GameMainLogic
{
    public GameMainLogic_FirstPlay(GameMainManager manager)
    {
        mManager = manager;
        InitLevelRunner();
    }

    public override void InitLevelRunner()
    {
        mLevelRunner = new LevelScriptRunner();
        mLevelRunner.Init(OOFormArray.ReadFromResources("Levels/Level_" + 0));
    }

    public override void Start()
    {
        GameMainManager.Instance.mGameBG.mainTexture =
            Resources.Load<Texture2D>("Background/Background_" + 3);

        // These are parallel arrays: weapon idArray[i] is given with count numArray[i] and placed
        // in UI slot i + 1, so slots 1 to 4 hold 102, 106, 108 and 109.
        int[] idArray = { 102, 106, 108, 109 };
        int[] numArray = { 5, 5, 1, 5 };
        for (int i = 0; i < idArray.Length; i++)
        {
            GameMainManager.Instance.mPlayerLogic.AddWeapon(idArray[i], numArray[i]);
            GameMainManager.Instance.mPlayerLogic.AddWeaponAnimation(idArray[i]);
            GameUIWeaponManager.Instance.AddWeapon(1 + i, idArray[i], numArray[i], false);
        }

        GameUIWeaponManager.Instance.DetermineAllItems();
        GameUIWeaponManager.Instance.ShowWeapon(1);

        // Each of the four items gets a count of 5 and goes in slots 1 to 4 in this order.
        int[] itemIdArray = { 207, 201, 202, 203 };
        for (int i = 0; i < idArray.Length; i++)
        {
            GameUIItemManager.Instance.AddItem(1 + i, itemIdArray[i], 5, false);
        }

        GameUIItemManager.Instance.DetermineAllItems();

        GlobalModule.Instance.ShowTutorials("Tutorial_TouchToShoot");

        mManager.StartGame();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnGameFailed()
    {
        // Only the first failure during play is handled. Calls after a win or a loss return early,
        // so the fade coroutine cannot be started twice.
        if (mManager.mGameStatus != EGameStatus.Playing)
        {
            return;
        }
        mManager.mGameStatus = EGameStatus.Lose;
        mManager.StandAllEnemy();
        mManager.StartCoroutine(ShowFadeMask());
    }

    IEnumerator ShowFadeMask()
    {
        Debug.Log("ShowFadeMask");
        GlobalModule.Instance.FadeMask();
        yield return new WaitForSeconds(2.0f);
        LoadingManager.Instance.LoadScene("Map Scene");
    }

    public override void StartGame()
    {
        mLevelRunner.Start();
    }
}
