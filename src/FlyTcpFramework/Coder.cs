/*
 * Holds the overridable byte steps for received and outgoing data. By default decoding copies a
 * range and encoding returns the input array unchanged.
 */
using System;

namespace FlyTcpFramework
{
    public class Coder
    {
        /// <summary>
        /// 截取字节
        /// </summary>
        public virtual byte[] GetDecodingBytes(byte[] dataBytes, int start, int size)
        {
            // Copies size bytes starting at start into a new array, leaving the source untouched.
            byte[] data = new byte[size];
            Buffer.BlockCopy(dataBytes, start, data, 0, size);
            return data;
        }

        /// <summary>
        /// 编码
        /// </summary>
        public virtual byte[] GetEncodingBytes(byte[] dataBytes)
        {
            return dataBytes;
        }
    }
}
