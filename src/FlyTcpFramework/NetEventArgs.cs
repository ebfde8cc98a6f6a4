/*
 * Carries the Session tied to a network event, and its constructor guarantees that the session is
 * never null.
 */
using System;

namespace FlyTcpFramework
{
    public class NetEventArgs : EventArgs
    {
        Session _client;

        public NetEventArgs(Session client)
        {
            if (client == null)
            {
                throw new ArgumentNullException();
            }
            _client = client;
        }
        /// <summary>
        /// 返回该事件处理器处理的客户端
        /// </summary>
        public Session Client
        {
            get
            {
                return _client;
            }
        }
    }
}
