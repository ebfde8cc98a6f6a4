/*
 * Single-peer PVP link: one side hosts a TcpSvr on port 9999 and the other connects with a TcpCli,
 * and both feed received text into a static queue. mSide records the role, 1 for host and 2 for
 * joiner, and SendText picks the server or client path from it. Update drains the queue under
 * mLock into RecvText, which handles commands 101 to 104: peer ready, add enemy, peer lost and
 * enter game. Scene changes are deferred through mNextScene so that Update performs the load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FlyTcpFramework;
using System.Net;
using System.Diagnostics;

public class TestNetManager_1 : UnityEngine.MonoBehaviour
{
    public int mSide;

	public TcpSvr mServer = null;
    /// <summary>
    /// Connection id of the most recent peer to connect; the host sends every message only to this
    /// id.
    /// </summary>
    int mServerClient = 0;

	public TcpCli mCli = null;

    //双方都已准备好
    public bool mIsOtherReady = false;
    public bool mIsSelfReady = false;

    public int mStatus;
    public bool mIsConnectting = false;

	public static Queue<string> mCmdList = new Queue<string>();

	public int mSceneID = 0;

	public object mLock = new object();

	public string mNextScene = string.Empty;

	public static TestNetManager_1 Instance = null;

	// Use this for initialization
	void Start ()
	{
		Instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A pending scene name is loaded once and then cleared, so later frames do not reload it.
		if (mNextScene != string.Empty)
		{
			UnityEngine.Application.LoadLevel(mNextScene);
			mNextScene = string.Empty;
		}

		lock (mLock)
		{
			while (mCmdList.Count > 0)
			{
				RecvText(mCmdList.Dequeue());
			}
		}
	}
	public void OnGUI()
	{
		// The map buttons appear only while the scene with build index 2 is loaded, as tracked by
		// OnLevelWasLoaded.
		if (mSceneID == 2)
		{
			GUIMap();
		}
	}
	
	private void GUIMap()
	{
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width/2, UnityEngine.Screen.height - 100, 100, 100),"PVP"))
		{
			UnityEngine.Application.LoadLevel("PVP");
		}
		// Only the host (side 1) with a connected peer sees Start; pressing it tells the peer to
		// enter with 104, then enters locally.
		if (mIsConnectting && mSide == 1)
		{
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + 100, UnityEngine.Screen.height - 100, 100, 100), "Start"))
			{
				PostStartGame();
				EnterGame();
			}
		}
	}

    //创建房间
	public void CreateRoom(string name)
	{
		mServer = new TcpSvr(IPAddress.Any, 9999, 10, new Coder());
		mServer.Resovlver = new DatagramResolver();
		mServer.ServerFull += ServerFull;
		mServer.ClientConn += ClientConn;
		mServer.ClientClose += ClientClose;
		mServer.RecvData += RecvData;

		mSide = 1;

		mServer.Start();
	}
    //加入房间
	public void JoinGame(string ip)
	{
		UnityEngine.Debug.Log("Join:" + ip);
		mCli = new TcpCli(new Coder());
		mCli.Resovlver = new DatagramResolver();
		mCli.ConnectedServer += new NetEvent(OnConnectedServer);
		mCli.DisConnectedServer += new NetEvent(OnDisConnectedServer);
		mCli.ReceivedDatagram += new NetEvent(OnReceivedDatagram);
		mCli.Connect(ip, 9999);
		mSide = 2;
	}
    //服务端接口
	private void ClientConn(object sender, NetEventArgs e)
	{
		UnityEngine.Debug.Log("ClientConn");
		mIsConnectting = true;
		// A later connection overwrites this id, so the host talks only to the newest peer.
		mServerClient = e.Client.ID.ID;

		// The host here and the joiner in OnConnectedServer both ask TestPVPManager to move to the
		// map scene once linked.
		TestPVPManager.NextScene = "Map Scene";
	}

	private void ServerFull(object sender, NetEventArgs e)
	{
		UnityEngine.Debug.Log("ServerFull");
	}
	private void ClientClose(object sender, NetEventArgs e)
	{
		UnityEngine.Debug.Log("ClientClose");
        mIsConnectting = false;
        // Losing the peer stops the host server entirely, so a new room needs CreateRoom again.
        mServer.Stop();
	}
	private void RecvData(object sender, NetEventArgs e)
	{
		UnityEngine.Debug.Log("RecvData");
		NetRecvText(ServerTools.GetString(e.Client.DataBuffer.BufferBytes, 0));
	}
    //客户端接口
    public void OnConnectedServer(object sender, NetEventArgs e)
    {
        UnityEngine.Debug.Log("OnConnectedServer");
        mIsConnectting = true;
        TestPVPManager.NextScene = "Map Scene";
    }
    public void OnDisConnectedServer(object sender, NetEventArgs e)
    {
        UnityEngine.Debug.Log("OnDisConnectedServer");
        mIsConnectting = false;
	}
    public void OnReceivedDatagram(object sender, NetEventArgs e)
    {
		UnityEngine.Debug.Log("OnReceivedDatagram");
        NetRecvText(ServerTools.GetString(e.Client.DataBuffer.BufferBytes, 0));
    }
	//开始游戏
	
	public void EnterGame()
    {
        // Ready flags are cleared on entry so the next round starts with neither side ready.
        mStatus = 1;
        LevelDataCenter.Instance.mIsPVP = true;
        mIsSelfReady = false;
        mIsOtherReady = false;
        mNextScene = "GameMain";
    }

	public void OnLevelWasLoaded(int idx)
	{
		mSceneID = idx;
	}


	public void SendText(string text)
	{
		// Until CreateRoom or JoinGame sets mSide, it stays 0 and SendText sends nothing.
		if (mSide == 1)
		{
		    mServer.SendText(mServerClient, ServerTools.GetBytes(text));

		}
		else if (mSide == 2)
		{
			mCli.SendText(ServerTools.GetBytes(text));
		}
	}

	//向服务端发送开始游戏
	public void PostSendGameReady()
	{
		Hashtable jsonTable = new Hashtable();
		jsonTable["cmd"] = "101";
		SendText(MiniJSON.jsonEncode(jsonTable));
	}
    //向服务端发送增加敌人
    public void PostSendCreateEnemy(int enemy, int level)
    {
        Hashtable jsonTable = new Hashtable();
        jsonTable["cmd"] = "102";
        // id and lv are sent as strings, which is why RecvText parses them with TryParse instead
        // of casting.
        jsonTable["id"] = enemy.ToString();
        jsonTable["lv"] = level.ToString();
        SendText(MiniJSON.jsonEncode(jsonTable));
    }
    //向服务端发送输掉游戏
	public void PostSendGameLose()
	{
		Hashtable jsonTable = new Hashtable();
		jsonTable["cmd"] = "103";
		SendText(MiniJSON.jsonEncode(jsonTable));
	}
    //通知对方进入游戏
	public void PostStartGame()
	{
		Hashtable jsonTable = new Hashtable();
		jsonTable["cmd"] = "104";
		SendText(MiniJSON.jsonEncode(jsonTable));
	}


    public void NetRecvText(string text)
    {
        lock (mLock)
        {
            mCmdList.Enqueue(text);
        }        
    }

    public void RecvText(string text)
    {
        UnityEngine.Debug.Log(text);
        Hashtable table = MiniJSON.jsonDecode(text) as Hashtable;
        if (table == null)
        {
            return;
        }
        string cmd = table["cmd"] as string;
        if (cmd == "101")
        {
            mIsOtherReady = true;
        }
        else if (cmd == "102")
        {
            int id;
            int lv;
            // A missing or non-numeric id or lv, or no running game manager, drops the command
            // silently.
            if (int.TryParse(table["id"] as string, out id)
                && int.TryParse(table["lv"] as string, out lv)
                && GameMainManager.Instance != null)
            {
                GameMainManager.Instance.CreateAddEnemy(id, -1, -1, lv);
            }
        }
        else if (cmd == "103")
        {
            // The peer's loss is our win; it is applied only while still playing, so a late
            // message cannot flip a finished game.
            if (GameMainManager.Instance != null && GameMainManager.Instance.mGameStatus 
                == EGameStatus.Playing)
            {
                GameMainManager.Instance.mGameStatus = EGameStatus.Win;
                GameMainManager.Instance.StandAllEnemy();
                GameUIDialogManager.Instance.ShowDialog(DialogType.Win);
            }
        }
        else if (cmd == "104")
        {
            EnterGame();
        }
    }
}

public class RoomServerData
{
    /// <summary>
    /// MinValue makes an entry that was never refreshed older than any refreshed one.
    /// </summary>
    public System.DateTime mLastRefresh = System.DateTime.MinValue;
    public string mName;
    public string ip;

    public void Refresh(string name)
    {
        mName = name;
        mLastRefresh = System.DateTime.Now;
    }
}
