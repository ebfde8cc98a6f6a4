/*
 * Holds one enemy's active buffers. AddBuffer attaches the enemy and calls Start before listing
 * the buffer, and UpdateBuffer ticks each one. Both RemoveBuffer overloads take buffers out of the
 * list first and, by default, then call End.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Enemy buffer manager. Holding the buffers as a list.
/// </summary>
public class EnemyBufferManager {
		
	public EnemyLogicBase mLogic;
	
	/// <summary>
	/// The m buffer list.
	/// </summary>
	public List<EnemyBuffer> mBufferList=new List<EnemyBuffer>();
	
	public EnemyBufferManager(EnemyLogicBase logic)
	{
		mLogic = logic;
	}
	
	public void UpdateBuffer()
	{
		// Iterates over a copy because a buffer's Update can remove it from the list in the middle
		// of the loop.
		var bufferList = mBufferList.ToArray();
		foreach(var a in bufferList)
		{
			if(a!=null)
			{
				a.OnUpdate();
			}
		}
	}
	
	/// <summary>
	/// Adds the buffer.
	/// </summary>
	/// <param name='buffer'>
	/// Buffer.
	/// </param>
	public void AddBuffer(EnemyBuffer buffer)
	{
		// A buffer offered to a dead enemy is dropped without Start ever running.
		if(mLogic.mIsDie)
			return ;
		
		buffer.mLogic = mLogic;
		
		buffer.Start();
		
		mBufferList.Add(buffer);
	}
	
	public void RemoveBuffer(EnemyBuffer buffer,bool isEnd=true)
	{
		mBufferList.Remove(buffer);
		
		if(isEnd)
			buffer.End();
	}
	
	public EnemyBuffer[] GetBufferList(EEnemyBufferType type)
	{
		var buffers = new List<EnemyBuffer>();
		
		foreach(var a in mBufferList)
		{	
			if(a.mBufferType == type)
			{
				buffers.Add(a);
			}
		}
		
		return buffers.ToArray();
	}
	
	public void RemoveBuffer(EEnemyBufferType type,bool isEnd=true)
	{
		var buffers = GetBufferList(type);
		
		foreach(var a in buffers)
		{
			mBufferList.Remove(a);
			if(isEnd)
				a.End();
		}
	}
	
	public bool ContainsBuffer (EEnemyBufferType type)
	{
		
		if(GetBufferList(type).Length>0)
		{
			return true;
		}
			
		return false;
	}
}
