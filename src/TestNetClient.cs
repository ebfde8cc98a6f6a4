/*
 * Client end of the room game: it connects to the room server on port 9999 and hands each received
 * datagram, as text, to TestNetManager's queue. It later decodes the JSON commands passed back
 * from that queue in RecvText. Server commands drive the game: 201 starts the level, 204 switches
 * to the GameMain scene in PVP mode, 202 adds an enemy, 205 applies a hit to the static boss, and
 * 206 and 207 end the match as a loss or a win. The Post methods send outgoing commands as JSON
 * with a cmd string.
 */
using System;
using System.Collections;
using System.Text;
using FlyTcpFramework;
using UnityEngine;

public class TestNetClient 
{
    public TcpCli mCli = null;

	public static EnemyLogic mBoss;

    public void JoinGame(string ip)
    {
        UnityEngine.Debug.Log("Join:" + ip);
        // The server side is built with the same Coder and DatagramResolver types, so both ends
        // frame datagrams alike.
        mCli = new TcpCli(new Coder());
        mCli.Resovlver = new DatagramResolver();
        mCli.ConnectedServer += new NetEvent(OnConnectedServer);
        mCli.DisConnectedServer += new NetEvent(OnDisConnectedServer);
        mCli.ReceivedDatagram += new NetEvent(OnReceivedDatagram);
        mCli.Connect(ip, 9999);
    }
 
    public void OnConnectedServer(object sender, NetEventArgs e)
    {
		
	}
    public void OnDisConnectedServer(object sender, NetEventArgs e)
    {

	}
    public void OnReceivedDatagram(object sender, NetEventArgs e)
    {
		// This only enqueues the text; game state changes happen later, when TestNetManager.Update
		// drains the queue into RecvText.
		TestNetManager.Instance.NetRecvText(ServerTools.GetString(e.Client.DataBuffer.BufferBytes, 0));
	}

	public void SendText(String txt)
    {
        UnityEngine.Debug.Log("Client Send:" + txt);
        mCli.SendText(ServerTools.GetBytes(txt));
    }

	public void RecvText(string text)
	{
		UnityEngine.Debug.Log("Client Recv:" + text);
		Hashtable table = MiniJSON.jsonDecode(text) as Hashtable;
		if (table == null)
		{
			return;
		}
		string cmd = table["cmd"] as string;
		switch (cmd)
		{
			case "201":
				GameMainManager.Instance.mLogic.SendMessage("StartGame");
				break;
			case "204":
				LevelDataCenter.Instance.mIsPVP = true;
				TestNetManager.Instance.mNextScene = "GameMain";
				break;
			case "205":
				// Decoded JSON numbers arrive as Double, so a hit value that is not a number drops
				// the command, and the cast goes through Double before truncating to int.
				if (!(table["hit"] is Double))
				{
					break;
				}
				int attacked = (int)(Double)table["hit"];
				mBoss.Attacked(attacked);
				break;
			case "202":
				if (!(table["id"] is Double) || !(table["lv"] is Double))
				{
					break;
				}
				int id = (int)(Double)table["id"];
				int lv = (int)(Double)table["lv"];
				GameMainManager.Instance.CreateAddEnemy(id, -1, -1, lv);
				break;
			case "203":
				break;
			case "206":
				if (GameMainManager.Instance != null 
					&& GameMainManager.Instance.mGameStatus == EGameStatus.Playing)
				{
					GameMainManager.Instance.mGameStatus = EGameStatus.Lose;
					GameMainManager.Instance.StandAllEnemy();
					GameUIDialogManager.Instance.ShowDialog(DialogType.Lose);
				}
				break;
			case "207":
				if (GameMainManager.Instance != null
					&& GameMainManager.Instance.mGameStatus == EGameStatus.Playing)
				{
					GameMainManager.Instance.mGameStatus = EGameStatus.Win;
					GameMainManager.Instance.StandAllEnemy();
					GameUIDialogManager.Instance.ShowDialog(DialogType.Win);
				}
				break;
		}
	}

	//向服务器发送攻击boss
	public void PostSendAttack(int id, int attack)
	{
		// Only hits on the enemy with id 8 are reported; any other id sends nothing.
		if (id == 8)
		{
			Hashtable jsonTable = new Hashtable();
			jsonTable["cmd"] = "205";
			jsonTable["hit"] = attack;
			SendText(MiniJSON.jsonEncode(jsonTable));
		}
	}

	//向服务端发送开始游戏
	public void PostSendGameReady()
	{
		Hashtable jsonTable = new Hashtable();
		jsonTable["cmd"] = "201";
		SendText(MiniJSON.jsonEncode(jsonTable));
	}
	
	//游戏失败情况
	public void PostSendGameLose()
	{
		Hashtable jsonTable = new Hashtable();
		jsonTable["cmd"] = "203";
		SendText(MiniJSON.jsonEncode(jsonTable));
	}
	//游戏胜利时候
	public void PostSendGameWin()
	{
		Hashtable jsonTable = new Hashtable();
		jsonTable["cmd"] = "206";
		SendText(MiniJSON.jsonEncode(jsonTable));
	}
}
