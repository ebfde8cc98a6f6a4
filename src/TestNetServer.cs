/*
 * Room server for the host: it tracks each connected client in mCliDic by connection id and
 * handles their JSON commands as they arrive. SendStartGame broadcasts 204 and resets everyone.
 * Each client's 201 then marks it ready, and once all are ready 201 is broadcast back. Boss hits
 * are relayed to the other clients along with a new enemy for them. Win and lose reports become
 * 206 or 207 for the remaining players.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FlyTcpFramework;
using System.Net;
using System.Diagnostics;
using System.Linq;
using System.Text;

public class TestNetServerCliData
{
	public int mID = -1;
	public bool mIsReady = false;
	public int mStatus = 0;//1准备 2胜利 3失败 4未准备
}

public class TestNetServer 
{
	public TcpSvr mServer = null;

	private Dictionary<int, TestNetServerCliData> mCliDic = new Dictionary<int, TestNetServerCliData>();
	
	public int mBossHP = 0;

	public bool mIsWin = false;

    public void CreateRoom()
    {
		mServer = new TcpSvr(IPAddress.Any, 9999, 10, new Coder());
		mServer.Resovlver = new DatagramResolver();
		mServer.ServerFull += ServerFull;
		mServer.ClientConn += ClientConn;
		mServer.ClientClose += ClientClose;
		mServer.RecvData += RecvData;
		mServer.Start();

		mBossHP = TableManager.GetEnemyData(8).mHP;

	}

	private void ClientConn(object sender, NetEventArgs e)
	{
		TestNetServerCliData cliData = new TestNetServerCliData();
		cliData.mID = e.Client.ID.ID;
		cliData.mStatus = 4;

		mCliDic[cliData.mID] = cliData;
	}

	private void ServerFull(object sender, NetEventArgs e)
	{
		UnityEngine.Debug.Log("ServerFull");
	}
	private void ClientClose(object sender, NetEventArgs e)
	{
		UnityEngine.Debug.Log("Client Close...................");
		mCliDic.Remove(e.Client.ID.ID);
	}
	private void RecvData(object sender, NetEventArgs e)
	{
		NetRecvText(ServerTools.GetString(e.Client.DataBuffer.BufferBytes, 0), e.Client.ID.ID);
	}

	/// <summary>
	/// Copies every client id except withOut into a new list; the default -1 leaves out no id
	/// unless a client has id -1.
	/// </summary>
	private List<int> GetSendList(int withOut = -1)
	{
		List<int> sendList = new List<int>();

		foreach (int cliId in mCliDic.Keys)
		{
			if (cliId != withOut)
			{
				sendList.Add(cliId);
			}
		}

		return sendList;
	}

	public void SendText(string text, int withOut = -1)
	{
		List<int> sendList = GetSendList(withOut);
		UnityEngine.Debug.Log("Server Send:" + sendList.Count + text);
		foreach (int cliId in sendList)
		{
			mServer.SendText(cliId, ServerTools.GetBytes(text));
		}
		
		
	}

	//给所有客户端发送开始游戏
	public void SendStartGame()
	{
		DisReadyAll();
		mIsWin = false;

		Hashtable jsonTable = new Hashtable();
		jsonTable["cmd"] = "204";
		SendText(MiniJSON.jsonEncode(jsonTable));
	}

	//给所有客户端发送确认开始游戏
	public void SendStartLevel()
	{
		Hashtable jsonTable = new Hashtable();
		jsonTable["cmd"] = "201";
		SendText(MiniJSON.jsonEncode(jsonTable));
	}

	public void PlayerLose(int id)
	{
		// The indexer throws if id is not in mCliDic, for example when that client has already
		// closed.
		TestNetServerCliData cliData = mCliDic[id];
		cliData.mStatus = 3;

		List<int> idList = new List<int>();
		//失败只有一方的情况
		foreach (TestNetServerCliData data in mCliDic.Values)
		{
			if (data.mStatus == 1)
			{
				idList.Add(data.mID);
			}
		}

		// The last player still in status 1 is told with 207 that it won. For example, with three
		// playing and one losing, two remain and nothing is sent.
		if (idList.Count == 1)
		{
			Hashtable jsonTable = new Hashtable();
			jsonTable["cmd"] = "207";
			mServer.SendText(idList[0], ServerTools.GetBytes(MiniJSON.jsonEncode(jsonTable)));
		}
	}

	public void PlayerWin(int id)
	{
		TestNetServerCliData cliData = mCliDic[id];
		cliData.mStatus = 2;
		mIsWin = true;

		Hashtable jsonTable = new Hashtable();
		jsonTable["cmd"] = "206";
		// Passing id as withOut sends 206 to everyone except the winner, and TestNetClient treats
		// 206 as a loss.
		SendText(MiniJSON.jsonEncode(jsonTable), id);
	}

	public void PlayerHitBoss(int id, int hitHP)
	{
		Random r = new Random(DateTime.Now.Millisecond);
		
		Hashtable createSoldier = new Hashtable();
		createSoldier["cmd"] = "202";
		// Random.Next excludes its upper bound, so the enemy id is 1 to 6. lv grows by one per 50
		// hit points: a hit of 120 gives 1 + 2 = 3.
		createSoldier["id"] = r.Next(1, 7);
		createSoldier["lv"] = 1 + hitHP / 50;
		SendText(MiniJSON.jsonEncode(createSoldier), id);

		Hashtable jsonTable = new Hashtable();
		jsonTable["cmd"] = "205";
		jsonTable["hit"] = hitHP;
		SendText(MiniJSON.jsonEncode(jsonTable), id);
	}

	//是否都准备好了
	public bool IsAllReady()
	{
		// An empty room counts as all ready, since the loop has nothing to reject.
		foreach (TestNetServerCliData cliData in mCliDic.Values)
		{
			if (cliData.mIsReady == false)
			{
				return false;
			}
		}

		return true;
	}

	public void DisReadyAll()
	{
		foreach (TestNetServerCliData cliData in mCliDic.Values)
		{
			cliData.mIsReady = false;
			// Status 1 marks every client as playing, which PlayerLose relies on when looking for
			// a sole survivor.
			cliData.mStatus = 1;
		}
	}

	public void PlayerReady(int id)
	{
		TestNetServerCliData cliData = mCliDic[id];
		cliData.mIsReady = true;
		if (IsAllReady())
		{
			SendStartLevel();
		}
	}

    public void NetRecvText(String text, int id = -1)
    {
		UnityEngine.Debug.Log("Server recv:" + text);
		Hashtable table = MiniJSON.jsonDecode(text) as Hashtable;
		if (table == null)
		{
			return;
		}
		string cmd = table["cmd"] as string;
		switch (cmd)
		{
			case "205":
				if (!(table["hit"] is Double))
				{
					break;
				}
				int hitHP = (int)(Double)table["hit"];
				PlayerHitBoss(id, hitHP);
				break;
			case "203":
				PlayerLose(id);
				break;
			case "206":
				PlayerWin(id);
				break;
			case "201":
				PlayerReady(id);
				break;
			case "202":
				break;
		}
    }
}
