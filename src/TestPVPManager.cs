/*
 * Finds and joins rooms over the LAN through UDP broadcasts on port 9998. SendRoomName broadcasts
 * this instance's random name. RecvUpdate loops forever on a bound socket and passes each
 * datagram's sender IP and decoded name to RefreshServer, which keeps one RoomServerData per IP in
 * mRoomDic. JoinRoom looks rooms up by name, aborts mRecvThread when it is set, and hands the IP
 * to TestNetManager. Scene changes go through the static NextScene, which Update polls and clears.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class TestPVPManager : MonoBehaviour
{
    public int mStatus = 0;

    public string mName = string.Empty;

    public static UdpClient recv;
    public static IPEndPoint mRecvPoint;
    Thread mRecvThread;

    public static string NextScene = string.Empty;

    System.Collections.Generic.Dictionary<string, RoomServerData> mRoomDic = new System.Collections.Generic.Dictionary<string, RoomServerData>();

    // Use this for initialization
    void Start()
    {
        // Names fall in Test100 to Test998, because Random.Range with ints excludes its upper
        // bound.
        mName = "Test" + Random.Range(100, 999).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (NextScene != string.Empty)
        {
            // Load suitable scene
            Application.LoadLevel(NextScene);

            // Clearing it after the load keeps the next frame from loading the same scene again.
            NextScene = string.Empty;
        }
    }

    public void OnGUI()
    {
    }

    public void JoinRoom(string roomName)
    {
        foreach (RoomServerData item in mRoomDic.Values)
        {
            // Every room with a matching name triggers a join, so the same name on two IPs leads
            // to two JoinGame calls.
            if (item.mName == roomName)
            {
                // Stop search server
                if (mRecvThread != null)
                {
                    mRecvThread.Abort();
                }
                TestNetManager.Instance.JoinGame(item.ip);
            }
        }
    }

    public void SendRoomName()
    {
        try
        {
            // UDP廣播用
            Socket sender = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            IPEndPoint endpoint = new IPEndPoint(IPAddress.Broadcast, 9998);
            string strName = System.Net.Dns.GetHostName();
            // sender程式只要傳送一次資料即可，如果接收窗有開啟的話。
            byte[] bytes = ServerTools.GetBytes(mName);
            // Broadcast must be enabled before SendTo targets IPAddress.Broadcast, or the send
            // throws and ends in the catch below.
            sender.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
            sender.SendTo(bytes, endpoint);
            sender.Close();
        }
        catch (System.Exception)
        {
            Debug.Log("Send Error!!!");
        }
    }

    public void RefreshServer(string ip, string sname)
    {
        // Entries are keyed by IP, so a host that announces a new name updates its existing entry
        // instead of adding a second one.
        if (mRoomDic.ContainsKey(ip))
        {
            mRoomDic[ip].Refresh(sname);
        }
        else
        {
            RoomServerData data = new RoomServerData();
            data.mName = sname;
            data.ip = ip;
            data.mLastRefresh = System.DateTime.Now;
            mRoomDic[ip] = data;
        }
    }

    public void RecvUpdate()
    {
        Socket recver = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        IPEndPoint HostIp = new IPEndPoint(IPAddress.Any, 9998);
        recver.Bind(HostIp);
        // ReceiveFrom overwrites senderRemote with each sender's address, and HostIp only supplies
        // the starting value.
        EndPoint senderRemote = HostIp;
        byte[] bytes = new byte[1024];

        while (true)
        {
            int recvlen = recver.ReceiveFrom(bytes, ref senderRemote);
            string ip = senderRemote.ToString().Split(':')[0];
            string sname = ServerTools.GetString(bytes, 0);
            RefreshServer(ip, sname);
        }
    }

    public void OnApplicationQuit()
    {
        if (mRecvThread != null)
        {
            mRecvThread.Abort();
        }
        Debug.Log("End game...");
    }
}
