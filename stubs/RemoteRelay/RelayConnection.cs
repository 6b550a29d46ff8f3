// Stand-in for the CafeRemote relay server: one accepted client connection (main or display),
// read and written with CafeRemote.Core's own NetClientBase and HeaderV1.
using System.Net.Sockets;
using CafeRemote.Core.Net;

namespace CafeRemote.RelayServer
{
    public class RelayConnection : NetClientBase
    {
        /// <summary>
        /// The session this connection belongs to, once its Access or DisplaySessionAccess succeeded.
        /// </summary>
        internal RelaySession Session { get; set; }

        public RelayConnection(Socket sock)
        {
            // Frames to one client may come from several clients' handlers at once; the blocking
            // writer keeps each frame whole.
            IsAsyncWrite = false;
            SetSocket(sock);
            InitializeSocket();
        }

        public bool StartReceive()
        {
            return DataReceiveStart();
        }
    }
}
