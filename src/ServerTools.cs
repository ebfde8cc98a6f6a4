/*
 * Holds static helpers that build and read raw message bytes. GetBytes packs values in
 * little-endian order, and the getters read integers and strings at fixed offsets without any
 * cursor.
 */
using UnityEngine;
using System.IO;
using System.Text;
class ServerTools
{

    public ServerTools()
    {

    }

    /// <summary>
    /// 打印字节
    /// </summary>
    public static void PrintByte(byte[] bytes, int count = -1)
    {
        // A count of -1 means the whole array, and the bytes are logged in decimal joined by
        // underscores.
        if (count == -1)
        {
            count = bytes.Length;
        }
        string msg = string.Empty;
        for (int i = 0; i < count; i++)
        {
            msg += bytes[i] + "_";
        }
        Debug.Log(msg);
    }


    /// <summary>
    /// 聚合字节
    /// </summary>
	public static byte[] GetBytes(params System.Object[] objs)
	{
        MemoryStream mem = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(mem);
        // Each int takes 4 bytes and each ushort takes 2. Values of other types are skipped
        // without error, so an argument of any other integer type adds no bytes.
        foreach (System.Object obj in objs)
        {
            if (obj is int)
            {
                writer.Write((int)obj);
            }
            else if (obj is ushort)
            {
                writer.Write((ushort)obj);
            }
            else if (obj is string)
            {

                byte[] stringBytes = Encoding.UTF8.GetBytes((string)obj);
                // Writes the byte count rather than the character count, because UTF-8 characters
                // can take several bytes.
                writer.Write((ushort)stringBytes.Length);
                writer.Write(stringBytes);
            }
            else if (obj is byte[])
            {
                writer.Write((byte[])obj);
            }
        
        }
        writer.Flush();
        return mem.ToArray();
	}
    public static ushort GetUShort(byte[] bytes,int start)
    {
        int code = (bytes[start] + (bytes[start + 1] << 8));
        return (ushort)code;
    }

    public static int GetInt32(byte[] bytes, int start)
    {
        return (bytes[start] + (bytes[start + 1] << 8) + (bytes[start + 2] << 16) + (bytes[start + 3] << 24));
    }

    public static string GetString(byte[] bytes, int start)
    {
        ushort length = ServerTools.GetUShort(bytes, start);
        // The text starts 2 bytes after start, just past its length prefix.
        return System.Text.Encoding.UTF8.GetString(bytes, start + 2, length);
    }

}
