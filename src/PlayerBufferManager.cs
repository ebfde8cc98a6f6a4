/*
 * Holds a player's active buffs. AddBuffer binds a buff to the player and runs its Start,
 * UpdateBuffer ticks each buff every frame, and removal runs End unless isEnd is false. The
 * player's Can checks query ContainsBuffer.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class PlayerBufferManager
{
    public List<PlayerBuffer> mBufferList = new List<PlayerBuffer>();

    public PlayerLogic mLogic = null;
    public PlayerBufferManager(PlayerLogic logic)
    {
        mLogic = logic;
    }

    public void UpdateBuffer()
    {
        // Iterates a copy because a buff's Update may remove itself from mBufferList, and changing
        // the list inside its own foreach would throw.
        PlayerBuffer[] bufferObj = mBufferList.ToArray();
        foreach (PlayerBuffer item in bufferObj)
        {
            if (item != null)
                item.OnUpdate();
        }
    }

    public void AddBuffer(PlayerBuffer buffer)
    {
        buffer.mLogic = mLogic;
        buffer.OnStart();
        mBufferList.Add(buffer);
    }

    public void RemoveBuffer(PlayerBuffer buffer, bool isEnd = true)
    {
        mBufferList.Remove(buffer);
        if (isEnd)
            buffer.OnEnd();
    }

    public PlayerBuffer[] GetBufferList(EPlayerBufferType type)
    {
        List<PlayerBuffer> pblist = new List<PlayerBuffer>();
        foreach (PlayerBuffer item in mBufferList)
        {
            if (item.mBufferType == type)
                pblist.Add(item);
        }
        return pblist.ToArray();
    }

    /// <summary>
    /// Removes every buff of the given type. AddBuffer does no duplicate check, so several buffs of
    /// one type can coexist.
    /// </summary>
    public void RemoveBuffer(EPlayerBufferType type, bool isEnd = true)
    {
        PlayerBuffer[] pblist = GetBufferList(type);
        foreach (PlayerBuffer item in pblist)
        {
            mBufferList.Remove(item);
            if (isEnd)
                item.OnEnd();
        }
    }

    public bool ContainsBuffer(EPlayerBufferType type)
    {
        if (GetBufferList(type).Length > 0)
            return true;
        return false;
    }

}
