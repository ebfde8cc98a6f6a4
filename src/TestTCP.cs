/*
 * Tests raw TCP. OnGUI opens connections and sends a packet built by ServerTools. Update polls the
 * most recently opened socket and logs how many bytes arrived, the seconds since the last connect
 * or send, and the bytes themselves. Start and SendIt use BinaryWriter, which writes
 * little-endian, to show how integers turn into bytes; for example, short 10 prints as 10_0_.
 */
using UnityEngine;
using System.Net.Sockets;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class TestTCP : MonoBehaviour 
{
	public Socket mSocket;
	// Where Connect opens its connections: an inspector setting.
	public string mHost = "203.0.113.10";
	int count = 0;
	/// <summary>
	/// Receive buffer reused on every read; only the bytes the last read received are valid.
	/// </summary>
	byte[] mByts = new byte[10240];
	
	/// <summary>
	/// Reset on each connect and send, so Update can log how long a reply took.
	/// </summary>
	DateTime mRequestTime = DateTime.Now;
	
	/// <summary>
	/// Keeps every opened socket referenced, although only the last one, mSocket, is ever read.
	/// </summary>
	List<Socket> mSocktList = new List<Socket>();
	// Use this for initialization
	void Start () 
	{
		MemoryStream stream = new MemoryStream ();
		
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write((short)10);
		writer.Flush ();
		PrintByte( stream.ToArray() );
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A zero timeout makes Poll return at once, so Update never waits for data.
		if( mSocket != null && mSocket.Poll(0, SelectMode.SelectRead) )
		{
			int received = mSocket.Receive( mByts, SocketFlags.None );
			
			Debug.Log(received);
			// A read of 0 bytes means the peer closed, so reading stops; the empty result is still
			// logged below.
			if( received == 0 )
				mSocket = null;
			
			Debug.Log((DateTime.Now - mRequestTime).TotalSeconds);
			PrintByte( mByts, received );
		}
	}
	
	/// <summary>
	/// Logs the bytes as decimal numbers each followed by "_". A count of -1 means the whole array.
	/// </summary>
	public void PrintByte( byte[] bytes, int count = -1 )
	{
		if( count == -1 )
			count = bytes.Length;
		string val = string.Empty;
		for( int i = 0; i < count; i++ )
		{
			val += (bytes[i]).ToString() + "_";
		}
		Debug.Log(val);
	}
	
	void OnGUI()
	{
		// RepeatButton fires on every frame the button is held. Each firing opens five blocking
		// connections and leaves mSocket on the last one.
		if( GUI.RepeatButton(new Rect(0, 0, 100, 100), "Connect: " + count ) )
		{
			mRequestTime = DateTime.Now;
			for( int i = 0; i < 5; i++ )
			{
				count++;
				mSocket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
				mSocket.Connect( mHost, 8520 );
				mSocktList.Add( mSocket );
			}
		}
		if( GUI.Button( new Rect(100, 100, 100, 100), "Send" ) && mSocket != null )
		{
			mRequestTime = DateTime.Now;
			mSocket.Send( ServerTools.GetBytes((ushort)2, "abcdef" ) );
		}
	}
	
	public void SendIt()
	{
		MemoryStream stream = new MemoryStream ();
		
		BinaryWriter writer = new BinaryWriter(stream);
		
		byte[] tt = System.Text.Encoding.UTF8.GetBytes( "He##llo!!!##" );
		
		// Writes two ushorts, so four bytes go out.
		writer.Write( (ushort)2 );
		writer.Write( (ushort)8101 );
		
		writer.Flush();
		mSocket.Send( stream.ToArray() );
		PrintByte( stream.ToArray() );
	}
}
