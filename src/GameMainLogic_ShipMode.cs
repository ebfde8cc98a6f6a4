/*
 * Spawns ships in waves while the game is playing. A timed state machine in Update creates one
 * ship and may create a second, then waits until the manager's ship list is empty before it arms
 * the timer for the next wave.
 */
using UnityEngine;

public class GameMainLogic_ShipMode : GameMainLogic
{
    float mShipTick;
    /// <summary>
    /// The states are: 1 waits for the first ship, 2 waits for the optional second ship, 3 is a
    /// short pause, and 4 waits for the wave to be cleared.
    /// </summary>
    int mState = 1;
    GameObject mStartShip;

    public GameMainLogic_ShipMode(GameMainManager manager)
    {
        mManager = manager;
        InitLevelRunner();
    }

    public override void Start()
    {
        mManager.CreateStartShip();
        RandomTick();
    }

    void RandomTick()
    {
        // The int overload of Random.Range leaves out the maximum, so the delay is 10 or 11
        // seconds.
        mShipTick = Random.Range(10, 12);
    }

    bool CanCreateShip()
    {
        return true;
    }

    bool NextWaveShip()
    {
        if (GameMainManager.Instance.mShipList.Count <= 0)
        {
            return true;
        }
        return false;
    }

    void CreateShip()
    {
        if (GameMainManager.Instance.mGameStatus == EGameStatus.Playing)
        {
            GameMainManager.Instance.CreateNormalShip();
        }
    }

    public override void Update()
    {
        base.Update();
        if (GameMainManager.Instance.mGameStatus == EGameStatus.Playing)
        {
            RandomDuckUpdate();

            // The timer only runs while the status is Playing, so any other status freezes the
            // wave.
            if (mShipTick > 0)
            {
                mShipTick -= Time.deltaTime;
            }
            // Example: after a 10 s wait the first ship appears. Five seconds later a second ship
            // appears with probability one half. One second after that, state 4 begins checking
            // the ship list each frame.
            if (mState == 1)
            {
                if (mShipTick <= 0 && CanCreateShip())
                {
                    mState = 2;
                    mShipTick = 5.0f;
                    CreateShip();
                }
            }
            else if (mState == 2)
            {
                if (mShipTick <= 0)
                {
                    if (Random.value < 0.5f && CanCreateShip())
                    {
                        CreateShip();
                    }
                    mState = 3;
                    mShipTick = 1.0f;
                }
            }
            else if (mState == 3)
            {
                if (mShipTick <= 0)
                {
                    mState = 4;
                }
            }
            else if (mState == 4)
            {
                if (NextWaveShip())
                {
                    RandomTick();
                    mState = 1;
                }
            }
        }
    }
}
