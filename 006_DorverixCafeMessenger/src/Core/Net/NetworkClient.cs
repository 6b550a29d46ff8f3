using System.Threading;

using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Data;

namespace Dorverix.CafeMessenger.Core.Net
{
    /// <summary>
    /// The client side of NetworkCore: connects to one server, reads commands on a receive
    /// thread and sends them asynchronously (through the SSL send queue when UseSsl is set).
    /// </summary>
    public class NetworkClient : NetworkCore, ICommandClient
    {
        private readonly object _receiverLocker = new object();
        private Thread _receiveThread;

        public NetworkClient(string name, IpInfo ipInfo)
            : base(NetworkMode.Client, ipInfo)
        {
            Name = name;
        }

        /// <summary>
        /// Timeouts in milliseconds; 0 waits without limit.
        /// </summary>
        public NetworkClient(string name, IpInfo ipInfo, int sendTimeout, int receiveTimeout)
            : base(NetworkMode.Client, ipInfo, sendTimeout, receiveTimeout)
        {
            Name = name;
        }

        /// <summary>
        /// Connects, then starts sending and receiving. A failed connect raises ConnectFailure.
        /// </summary>
        public void Start()
        {
            Connect();

            if (IsConnected)
            {
                StartSender();
                StartReceiver();

                if (UseSsl)
                {
                    StartSslSenderThread();
                }
            }
        }

        /// <summary>
        /// Sends are asynchronous on the socket, so there is no sender thread to start.
        /// </summary>
        public override bool StartSender()
        {
            IsRunSender = IsConnected;
            return IsRunSender;
        }

        /// <summary>
        /// Starts the thread that reads one command after another until the connection closes or
        /// a handler sets HasExitCode (a file transfer then owns the socket and calls this again).
        /// </summary>
        public override bool StartReceiver()
        {
            lock (_receiverLocker)
            {
                if (IsRunReceiver && _receiveThread != null && _receiveThread.IsAlive)
                    return true;

                if (!IsConnected)
                    return false;

                IsRunReceiver = true;
                _receiveThread = new Thread(ReceiveLoop);
                _receiveThread.Name = string.Format("{0}.ReceiverThread.{1}", GetType().FullName, Name);
                _receiveThread.IsBackground = true;
                _receiveThread.Start();
                return true;
            }
        }

        private void ReceiveLoop()
        {
            while (IsRunReceiver && IsConnected)
            {
                Receive();
            }
        }

        public void SendCommand(Command command)
        {
            SendCommand(command, false);
        }

        /// <summary>
        /// With UseSsl a command is queued for the SSL sender thread unless sent direct.
        /// </summary>
        public void SendCommand(Command command, bool direct)
        {
            if (UseSsl && !direct)
            {
                SendCommandSSL(command);
            }
            else
            {
                SendCommandAsync(command);
            }
        }
    }
}
