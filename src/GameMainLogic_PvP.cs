/*
 * Runs a networked match. The first Update tells the network client that this side is ready. A
 * message that arrives through SendMessage starts the match a single time, sets the status to
 * Playing and spawns the boss enemy that the client holds.
 */
using UnityEngine;

public class GameMainLogic_PvP : GameMainLogic
{
    public event System.Action<string> Hello;

    bool mIsStart = false;
    bool mIsInit = false;

    public GameMainLogic_PvP(GameMainManager manager)
    {
        mManager = manager;
        InitLevelRunner();
    }

    public void CM(string cc)
    {
    }

    public override void Start()
    {
        GameUIItemManager.Instance.InitIconsWithRealSelect();
        GameUIWeaponManager.Instance.InitIconsWithRealSelect();
        Hello += CM;    
    }

    public override void StartGame()
    {
        // This guard means repeated messages create only one boss.
        if (mIsStart)
        {
            return;
        }
        mIsStart = true;

        GameMainManager.Instance.mGameStatus = EGameStatus.Playing;

        TestNetClient.mBoss = GameMainManager.Instance.CreateAddEnemy(8, -1, -1, 1).GetComponent<EnemyLogic>();
    }

    public override void Update()
    {
        // This runs once. base.Update is not called in this mode.
        if (!mIsInit)
        {
            mIsInit = true;
            TestNetManager.Instance.mClient.PostSendGameReady();
        }
        
    }

    public override void SendMessage(string str)
    {
        StartGame();
    }
}
