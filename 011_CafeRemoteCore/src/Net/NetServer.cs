using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CafeRemote.Core.Net;
using CafeRemote.Core.Log;
using CafeRemote.RelayServer.Net.Events;

namespace CafeRemote.Core.Net
{
    /// <summary>
    /// Server Listen Class
    /// </summary>
    public class NetServer
    {
        /// <summary>
        /// Events
        /// </summary>
        public event EventHandler<ClientAcceptedEventArgs> ClientAccepted;
        /// <summary>
        /// Raised from InternalListenStop only when a live listener was stopped, so it can fire on
        /// the listen thread or on the caller's thread.
        /// </summary>
        public event EventHandler ClientListenStopped;
        /// <summary>
        /// Raised from the IsListening setter, only on a real change of value, on whichever thread
        /// made the change.
        /// </summary>
        public event EventHandler ListeningStatusChanged;

        private TcpListener _tcpListener = null;
        private Thread _listenTrd = null;
        private bool _isListening = false;
        private readonly object _stopLock = new object();

        /// <summary>
        /// Listening Status
        /// </summary>
        public bool IsListening
        {
            get { return _isListening; }
            set
            {
                // Same-value assignments are ignored so subscribers see only true transitions.
                if (_isListening != value)
                {
                    _isListening = value;
                    //Listening status changed!
                    if(ListeningStatusChanged != null)
                    {
                        ListeningStatusChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Listen IP
        /// </summary>
        public IPAddress IPAddress { get; private set; }

        /// <summary>
        /// Listen Port
        /// </summary>
        public int Port { get; private set; }

        public NetServer()
        {
            // _isListening already starts false, so this assignment raises no event.
            IsListening = false;
        }

        /// <summary>
        /// Finalizer drops all subscribers; it runs only once nothing references this server, so no
        /// event can be raised afterwards anyway.
        /// </summary>
        ~NetServer()
        {
            ClientAccepted = null;
            ClientListenStopped = null;
            ListeningStatusChanged = null;
        }

        /// <summary>
        /// Listen Start
        /// </summary>
        /// <param name="port"></param>
        public void ListenStart(int port)
        {
            // The port returned by GetLocalNetworkInfo is discarded; only the local address is
            // used, with the port passed in.
            string strLocalAddress = string.Empty;
            string strPort = string.Empty;
            DataUtils.GetLocalNetworkInfo(out strPort, out strLocalAddress);
            ListenStart(strLocalAddress, port);
        }

        /// <summary>
        /// Listen Start
        /// </summary>
        /// <param name="ip">IP Address</param>
        /// <param name="port">Port Number</param>
        public void ListenStart(string ip, int port)
        {
            //If thread is living, stop it
            InternalListenStop();

            // Parse throws FormatException on a bad address; by then the previous listener has
            // already been stopped.
            IPAddress = IPAddress.Parse(ip);
            Port = port;

            try
            {
                // Accepting blocks, so listening runs on its own thread and ListenStart returns at
                // once.
                _listenTrd = new Thread(new ThreadStart(ListenProc));
                _listenTrd.Start();
            }
            catch(Exception ex)
            {
                LogUtil.Error("[NetServer.ListenStart] Listen thread start fail... : {0}", ex);
            }
        }

        /// <summary>
        /// Listen Thread Procedure
        /// </summary>
        private void ListenProc()
        {
            try
            {
                // Thrown on the listen thread inside the try, so it is logged and handled below.
                if(this.IPAddress == null || this.Port == 0)
                {
                    throw new ArgumentException("[NetServer.ListenProc] Listen IP or Port is empty!!");
                }

                LogUtil.Info("[NetServer.ListenProc] NetServer Listen Starting...  Port:{0}", this.Port);

                _tcpListener = new TcpListener(IPAddress, Port);
                _tcpListener.Start();
                // Set only after Start succeeds, so ListeningStatusChanged fires true only for a
                // bound listener.
                IsListening = true;

                TcpClient acceptClient = null;
                // AcceptTcpClient blocks, so this flag alone cannot end the loop; stopping the
                // listener makes the pending accept throw and leaves through the catch.
                while (IsListening)
                {
                    //wait for client connection
                    acceptClient = _tcpListener.AcceptTcpClient();
                    // Each client is handed to the thread pool so a slow ClientAccepted subscriber
                    // does not delay the next accept.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ClientAcceptHandler), acceptClient);
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("[NetServer.ListenProc] Server listening died... : {0}", ex);
            }
            finally
            {
                // On any exit the listener is released and the stopped event raised, but only while
                // this thread is still the current listen thread; it gives up its slot first so it
                // is not aborted by itself.
                lock (_stopLock)
                {
                    if (_listenTrd == Thread.CurrentThread)
                    {
                        _listenTrd = null;
                        InternalListenStop();
                    }
                }
            }
        }

        /// <summary>
        /// Client Accepted Callback
        /// </summary>
        /// <param name="target"></param>
        private void ClientAcceptHandler(object target)
        {
            // The event args receive the client as is; disposing it is left to subscribers.
            var client = (TcpClient)target;
            OnClientAccepted(new ClientAcceptedEventArgs(client));
        }
        
        /// <summary>
        /// Internal listening logic stop controller
        /// </summary>
        private void InternalListenStop()
        {
            Thread listenTrd;
            lock (_stopLock)
            {
            // Cleared first so the listen loop will not continue even if Stop below throws.
            IsListening = false;

            if (_tcpListener != null)
            {
                try
                {
                    _tcpListener.Stop();
                    // Cleared before the event so a second stop call does not raise
                    // ClientListenStopped again.
                    _tcpListener = null;
                    OnClientListenStopped();
                    
                }
                catch(Exception ex)
                {
                    LogUtil.Warning("[NetServer.InternalListenStop] Listen thread stop fail..: {0}", ex);
                }
            }
            listenTrd = _listenTrd;
            _listenTrd = null;
            }
            if (listenTrd != null)
            {
                try
                {
                    // When called from another thread, Abort ends a listen thread still blocked in
                    // accept; a restart therefore never leaves two listeners.
                    listenTrd.Abort();
                }
                catch(Exception ex)
                {
                    LogUtil.Warning("[NetServer.InternalListenStop] Listen thread stop fail..: {0}", ex);
                }
            }
        }

        /// <summary>
        /// Raise Client Accepted event
        /// </summary>
        /// <param name="e">Client connected Information</param>
        private void OnClientAccepted(ClientAcceptedEventArgs e)
        {
            // Handlers run on a thread-pool thread, never on the UI thread.
            if(ClientAccepted != null)
            {
                ClientAccepted(this, e);
            }
        }

        /// <summary>
        /// Raise Client Listen Stopped event
        /// </summary>
        private void OnClientListenStopped()
        {
            if(ClientListenStopped != null)
            {
                ClientListenStopped(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Close
        /// </summary>
        public void Close()
        {
            // Synchronous: the listener is stopped and the listen thread aborted before this
            // returns.
            InternalListenStop();
        }
    }
}
