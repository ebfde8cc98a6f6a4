/*
 * Reads little-endian integers and length-prefixed UTF-8 strings from a byte array. A cursor moves
 * forward past each value read, so values must be read in the order they were written.
 */
using UnityEngine;

public class PackageData
{
    public byte[] mBytes;
    public int mStart;

    public PackageData(byte[] recvBytes,int start = 0)
    {
        mStart = start;
        mBytes = recvBytes;
    }

    public void SetStart(int start)
    {
        mStart = start;
    }



    public short GetInt16()
    {
        // Example: the bytes FF FF give 65535, and the cast to short makes that -1. GetUShort
        // reads the same bytes as 65535.
        int code = (mBytes[mStart] + (mBytes[mStart + 1] << 8));
        mStart += 2;
        return (short)code;
    }

    public ushort GetUShort()
    {
        int code = (mBytes[mStart] + (mBytes[mStart + 1] << 8));
        mStart += 2;
        return (ushort)code;
    }

    public int GetInt32()
    {
        int code = (mBytes[mStart] + (mBytes[mStart + 1] << 8) + (mBytes[mStart + 2] << 16) + (mBytes[mStart + 3] << 24));
        mStart += 4;
        return code;
    }

    /// <summary>
    /// Reads at start without moving any cursor and returns 0 when the array holds fewer than 4
    /// bytes.
    /// </summary>
    public static int GetBuferInt32(byte[] bytes, int start = 0)
    {
        if (bytes.Length < 4)
        {
            return 0;
        }
        return bytes[start] + (bytes[start + 1] << 8) + (bytes[start + 2] << 16) + (bytes[start + 3] << 24);
    }

    public string GetString()
    {
        // Reads the format ServerTools.GetBytes writes: a ushort byte count followed by that many
        // UTF-8 bytes. It throws when the count exceeds the bytes left.
        int length = GetUShort();
        if (length > mBytes.Length - mStart)
        {
            throw new System.ArgumentOutOfRangeException("length");
        }
        string msg = System.Text.Encoding.UTF8.GetString(mBytes, mStart, length);
        mStart += length;
        return msg;
    }
}
