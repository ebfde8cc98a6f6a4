/*
 * Host and client glue for the room game: CreateRoom starts a TestNetServer and joins it through a
 * loopback TestNetClient, while JoinGame only connects a client. NetRecvText queues received texts
 * under mLock. Update hands them to the client's RecvText and also loads any scene named in
 * mNextScene.
 */
using System;
using System.Collections.Generic;

public class TestNetManager : UnityEngine.MonoBehaviour
{
	public static Queue<string> mCmdList = new Queue<string>();

	public TestNetServer mServer;
	public TestNetClient mClient;

	public int mSceneID;
	public object mLock = new object();

	public string mNextScene = string.Empty;

	public static TestNetManager Instance = null;

	// Use this for initialization
	void Start ()
	{
		String save = "客户端退出 ";
	
		Instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (mNextScene != string.Empty)
		{
			UnityEngine.Application.LoadLevel(mNextScene);
			mNextScene = string.Empty;
		}

		lock (mLock)
		{
			// Messages stay queued until a client exists; the queue is static, so it outlives this
			// instance.
			while (mClient != null && mCmdList.Count > 0)
			{
				mClient.RecvText(mCmdList.Dequeue());
			}
		}
	}
	public void OnGUI()
	{
	}
	
	private void GUIMap()
	{
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width/2, UnityEngine.Screen.height - 100, 100, 100),"PVP"))
		{
			UnityEngine.Application.LoadLevel("PVP");
		}
		if (mServer != null && UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + 100, UnityEngine.Screen.height - 100, 100, 100), "Start"))
		{
			PostStartGame();
		}
	}
	//创建房间
	public void CreateRoom(string name)
	{		
		mServer = new TestNetServer();
		mServer.CreateRoom();

		mClient = new TestNetClient();
		mClient.JoinGame("127.0.0.1");
	}
	//加入房间
	public void JoinGame(string ip)
	{
		mClient = new TestNetClient();
		mClient.JoinGame(ip);
	}

	public void OnLevelWasLoaded(int idx)
	{
		mSceneID = idx;
	}

	//向服务端发送开始
	public void PostStartGame()
	{
		// CreateRoom must have run first; a client that only joined has no server, and mServer is
		// null.
		mServer.SendStartGame();
	}

	public void NetRecvText(string text)
	{
		lock (mLock)
		{
			mCmdList.Enqueue(text);
		}
	}
}
