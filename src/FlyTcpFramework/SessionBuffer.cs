/*
 * Keeps received bytes in an array as a window from Start spanning Count bytes. PushBytes appends
 * at the end of the window, and PopBuffer takes bytes from the front. DatagramResolver reads the
 * window directly through BufferBytes.
 */
using System;

namespace FlyTcpFramework
{
    public class SessionBuffer
    {
        int _Start = 0;
        int _Count = 0;
        byte[] _Buffer;

        public SessionBuffer(byte[] buffer)
        {
            // Uses the given array as its storage.
            _Buffer = buffer;
        }
        public SessionBuffer(int buffSize)
        {
            _Buffer = new byte[buffSize];
        }

        public int Start
        {
            get { return _Start; }
        }

        public int Count
        {
            get { return _Count; }
        }

        public byte[] BufferBytes
        {
            get { return _Buffer; }
        }

        public void PushBytes(byte[] byteDatas)
        {
            int required = _Count + byteDatas.Length;
            // When the new bytes would run past the end of the array, the data is first moved to
            // the front. The array grows only if the data still does not fit. Example: with size
            // 8, Start 5, Count 2 and 3 new bytes, 2 bytes move to index 0 and the new bytes go to
            // index 2.
            if (_Start + required > _Buffer.Length)
            {
                if (_Count > 0)
                {
                    Buffer.BlockCopy(_Buffer, _Start, _Buffer, 0, _Count);
                }
                _Start = 0;
                if (required > _Buffer.Length)
                {
                    // Grows to exactly the required size.
                    Array.Resize(ref _Buffer, required);
                }
            }
            Buffer.BlockCopy(byteDatas, 0, _Buffer, _Start + _Count, byteDatas.Length);
            _Count += byteDatas.Length;
        }

        public byte[] PopBuffer(int offset, int len)
        {
            byte[] byteData = new byte[len];
            Buffer.BlockCopy(_Buffer, _Start + offset, byteData, 0, len);
            // Consumes the skipped offset and the returned bytes together.
            _Count = _Count - len - offset;
            _Start = _Start + len + offset;
            if (_Count == 0)
            {
                // Resets to the front when empty, so later pushes start at index 0.
                _Start = 0;
            }
            return byteData;
        }
    }
}
