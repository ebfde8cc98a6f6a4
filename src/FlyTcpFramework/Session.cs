/*
 * One TCP connection: its id, its socket, the bytes received but not yet framed, and the datagram
 * being reported. DataBuffer holds that datagram from index 0, so callers read it at offset 0.
 */
using System;
using System.Net.Sockets;

namespace FlyTcpFramework
{
    public class Session
    {
        SessionId _id;
        Socket _cliSock;
        SessionBuffer _dataBuffer;
        SessionBuffer _recvBuffer = new SessionBuffer(1024);
        object _sendLock = new object();

        public Session(SessionId id, Socket cliSock)
        {
            _id = id;
            _cliSock = cliSock;
        }

        public SessionId ID
        {
            get { return _id; }
        }

        public Socket ClientSocket
        {
            get { return _cliSock; }
        }

        // The datagram being reported, without its frame header.
        public SessionBuffer DataBuffer
        {
            get { return _dataBuffer; }
        }

        // Blocks on the socket until it closes. Each read is decoded, then with a resolver it is
        // added to the pending bytes and every whole datagram is reported once; a frame split over
        // two reads waits in the pending bytes. Without a resolver each read is one datagram.
        internal void ReceiveLoop(Coder coder, DatagramResolver resolver, Action onDatagram)
        {
            byte[] buf = new byte[4096];
            while (true)
            {
                int n;
                try
                {
                    n = _cliSock.Receive(buf);
                }
                catch (SocketException)
                {
                    break;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                if (n <= 0)
                {
                    break;
                }
                byte[] data = coder.GetDecodingBytes(buf, 0, n);
                if (resolver == null)
                {
                    Report(data, onDatagram);
                    continue;
                }
                _recvBuffer.PushBytes(data);
                foreach (byte[] datagram in resolver.Depack(_recvBuffer))
                {
                    Report(datagram, onDatagram);
                }
            }
            Close();
        }

        void Report(byte[] datagram, Action onDatagram)
        {
            SessionBuffer buffer = new SessionBuffer(datagram.Length);
            buffer.PushBytes(datagram);
            _dataBuffer = buffer;
            onDatagram();
        }

        // Frames with the resolver (if any), then encodes. A peer that is gone or not yet connected
        // drops the data; its receive loop reports the close.
        internal void Send(byte[] data, Coder coder, DatagramResolver resolver)
        {
            if (resolver != null)
            {
                data = resolver.Pack(data);
            }
            data = coder.GetEncodingBytes(data);
            lock (_sendLock)
            {
                try
                {
                    _cliSock.Send(data);
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        internal void Close()
        {
            _cliSock.Close();
        }
    }
}
