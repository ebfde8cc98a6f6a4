/*
 * TCP server: accepts clients on a background thread, gives each a Session with a new id and its
 * own background receive thread, and raises the events from those threads. Stop closes every
 * socket so the threads end; no event is raised after Stop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FlyTcpFramework
{
    public class TcpSvr
    {
        IPAddress _ip;
        int _port;
        /// <summary>
        /// Used both as the listen backlog and as the most sessions kept at once.
        /// </summary>
        int _maxClient;
        Coder _coder;
        DatagramResolver _resolver;
        Socket _svrSock;
        /// <summary>
        /// Read and written only under the _sessions lock, together with the session table, so
        /// Stop, Start and the threads agree on whether the server runs.
        /// </summary>
        bool _isRun = false;
        /// <summary>
        /// Incremented atomically per accepted socket, so the first client gets id 1 and a rejected
        /// client still uses up an id.
        /// </summary>
        int _nextId = 0;
        Dictionary<int, Session> _sessions = new Dictionary<int, Session>();

        public event NetEvent ClientConn;
        public event NetEvent ClientClose;
        public event NetEvent RecvData;
        public event NetEvent ServerFull;

        public TcpSvr(IPAddress ip, int port, int maxClient, Coder coder)
        {
            _ip = ip;
            _port = port;
            _maxClient = maxClient;
            _coder = coder;
        }

        // Without a resolver each read is reported as one datagram.
        public DatagramResolver Resovlver
        {
            get { return _resolver; }
            set { _resolver = value; }
        }

        public void Start()
        {
            // Checking and setting _isRun under the lock means a second Start while running
            // returns without binding the port again.
            lock (_sessions)
            {
                if (_isRun)
                {
                    return;
                }
                _svrSock = new Socket(_ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                _svrSock.Bind(new IPEndPoint(_ip, _port));
                _svrSock.Listen(_maxClient);
                _isRun = true;
            }
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            // The socket goes in as the thread argument, so after a Stop and a new Start the old
            // loop still waits on its own closed socket and ends.
            thread.Start(_svrSock);
        }

        // Safe to call from an event handler: it only closes sockets and never waits for threads.
        public void Stop()
        {
            List<Session> sessions;
            lock (_sessions)
            {
                if (!_isRun)
                {
                    return;
                }
                _isRun = false;
                // Sessions are copied and cleared under the lock but closed after it, so no socket
                // call runs while the lock is held.
                sessions = new List<Session>(_sessions.Values);
                _sessions.Clear();
            }
            // Closing the listener makes the blocked Accept throw, which ends AcceptLoop; closing
            // each session ends its receive thread.
            _svrSock.Close();
            foreach (Session session in sessions)
            {
                session.Close();
            }
        }

        // An unknown id is ignored.
        public void SendText(int id, byte[] data)
        {
            Session session;
            lock (_sessions)
            {
                // Only the lookup is locked; the send itself runs under the session's own send
                // lock.
                _sessions.TryGetValue(id, out session);
            }
            if (session != null)
            {
                session.Send(data, _coder, _resolver);
            }
        }

        void AcceptLoop(object svrSock)
        {
            while (true)
            {
                Socket cliSock;
                try
                {
                    cliSock = ((Socket)svrSock).Accept();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                Session session = new Session(new SessionId(Interlocked.Increment(ref _nextId)), cliSock);
                bool full;
                lock (_sessions)
                {
                    // A client accepted just as Stop ran is closed here, and the loop ends without
                    // an event.
                    if (!_isRun)
                    {
                        cliSock.Close();
                        return;
                    }
                    // With maxClient 2 and two sessions kept, the third client finds Count 2 >= 2
                    // and is rejected without being stored.
                    full = _sessions.Count >= _maxClient;
                    if (!full)
                    {
                        _sessions[session.ID.ID] = session;
                    }
                }
                if (full)
                {
                    // Raised before the close, while the rejected socket is still open.
                    Raise(ServerFull, session);
                    session.Close();
                    continue;
                }
                // Raised before the receive thread starts, so a client's RecvData never comes
                // before its ClientConn.
                Raise(ClientConn, session);
                Thread thread = new Thread(ReceiveLoop);
                thread.IsBackground = true;
                thread.Start(session);
            }
        }

        void ReceiveLoop(object state)
        {
            Session session = (Session)state;
            session.ReceiveLoop(_coder, _resolver, delegate { Raise(RecvData, session); });
            bool removed;
            lock (_sessions)
            {
                // After Stop, _isRun is false and the table is already cleared, so ClientClose is
                // not raised; Remove succeeds at most once per session, so it is reported once.
                removed = _isRun && _sessions.Remove(session.ID.ID);
            }
            if (removed)
            {
                Raise(ClientClose, session);
            }
        }

        void Raise(NetEvent netEvent, Session session)
        {
            // Handlers run on the accept or receive thread that raises the event, not on the
            // thread that called Start.
            if (netEvent != null)
            {
                netEvent(this, new NetEventArgs(session));
            }
        }
    }
}
