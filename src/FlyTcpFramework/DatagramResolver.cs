/*
 * Frames messages with a 2-byte little-endian length prefix. Pack adds the prefix, and Depack
 * removes whole frames from a SessionBuffer while leaving partial data for later.
 */
using System;
using System.Collections.Generic;

namespace FlyTcpFramework
{
    public class DatagramResolver
    {
        /// <summary>
        /// 拆包
        /// </summary>
        public virtual List<byte[]> Depack(SessionBuffer sessionBuffer)
        {
            List<byte[]> datagrams = new List<byte[]>();
            while (sessionBuffer.Count >= 2)
            {
                // Reads the payload length as low byte + high byte * 256. Example: the header
                // bytes 05 00 mean 5, so 7 buffered bytes are needed.
                int len = sessionBuffer.BufferBytes[sessionBuffer.Start] + sessionBuffer.BufferBytes[sessionBuffer.Start + 1] * 256;

                if (sessionBuffer.Count >= len + 2)
                {
                    // Skips the 2 header bytes and takes len payload bytes, so the returned
                    // datagram has no prefix.
                    byte[] item = sessionBuffer.PopBuffer(2, len);
                    datagrams.Add(item);
                }
                else
                {
                    // An incomplete frame stays in the buffer until more bytes arrive through
                    // PushBytes.
                    break;
                }
            }
            return datagrams;
        }

        /// <summary>
        /// 封包
        /// </summary>
        public virtual byte[] Pack(byte[] packBuffer)
        {

            int bufferLength = packBuffer.Length;
            byte[] newBuffer = new byte[bufferLength + 2];
            Buffer.BlockCopy(packBuffer, 0, newBuffer, 2, bufferLength);
            // The header fits lengths from 0 to 65535. Example: 300 is written as 44 then 1.
            newBuffer[0] = (byte)(bufferLength % 256);
            newBuffer[1] = (byte)(bufferLength / 256);
            return newBuffer;
        }
    }
}
