/*
 * Event argument types for the network layer. One carries a newly accepted TcpClient. The other
 * wraps an exception as an error code, message text and the exception itself, which NetClientBase
 * hands to its Disconnected handlers.
 */
using CafeRemote.Core.Net;


using System;
using System.Net.Sockets;

namespace CafeRemote.RelayServer.Net.Events
{
    /// <summary> 
    /// Client Accept Event Argument
    /// </summary>
    public class ClientAcceptedEventArgs : EventArgs
    {
        public TcpClient AcceptedClient { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ClientAcceptedEventArgs(TcpClient client)
        {
            AcceptedClient = client;
        }
    }

    /// <summary> 
    /// Network Exception Event Argument
    /// </summary>
    public class NetExceptionArgs : EventArgs
    {
        public Exception Ex { get; internal set; }
        public Int32 NetErrCode { get; internal set; }
        public string Message { get; internal set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public NetExceptionArgs() { }
        /// <summary>
        /// Constructor
        /// </summary>
        public NetExceptionArgs(Exception ex)
        {
            // A general exception gets -1 as NetErrCode, while the SocketException overload below
            // stores the socket's own ErrorCode.
            NetErrCode = -1;
            Message = ex.ToString();
            Ex = ex;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public NetExceptionArgs(SocketException ex)
        {
            NetErrCode = ex.ErrorCode;
            Message = ex.ToString();
            Ex = ex;
        }

        /// <summary>
        /// Message already holds ex.ToString(), and Ex is formatted through ToString too, so the
        /// exception text appears twice in this output.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[NetExceptionArgs] NetErrCode:{0} Msg:{1} Ex:{2}", 
                                     NetErrCode, Message, Ex);
        }
    }
}
