/*
 * TCP client: Connect returns at once and a background thread connects, raises ConnectedServer,
 * then one ReceivedDatagram per datagram, and DisConnectedServer when the connection ends or the
 * connect fails.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace FlyTcpFramework
{
    public class TcpCli
    {
        Coder _coder;
        DatagramResolver _resolver;
        Session _session;

        public event NetEvent ConnectedServer;
        public event NetEvent DisConnectedServer;
        public event NetEvent ReceivedDatagram;

        public TcpCli(Coder coder)
        {
            _coder = coder;
        }

        // Without a resolver each read is reported as one datagram.
        public DatagramResolver Resovlver
        {
            get { return _resolver; }
            set { _resolver = value; }
        }

        public void Connect(string ip, int port)
        {
            Session session = new Session(new SessionId(0), new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp));
            _session = session;
            Thread thread = new Thread(delegate()
            {
                try
                {
                    session.ClientSocket.Connect(ip, port);
                }
                catch (SocketException)
                {
                    session.Close();
                    Raise(DisConnectedServer, session);
                    return;
                }
                Raise(ConnectedServer, session);
                session.ReceiveLoop(_coder, _resolver, delegate { Raise(ReceivedDatagram, session); });
                Raise(DisConnectedServer, session);
            });
            thread.IsBackground = true;
            thread.Start();
        }

        // Data sent before the connection is made is dropped.
        public void SendText(byte[] data)
        {
            _session.Send(data, _coder, _resolver);
        }

        void Raise(NetEvent netEvent, Session session)
        {
            if (netEvent != null)
            {
                netEvent(this, new NetEventArgs(session));
            }
        }
    }
}
