using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Drawing2D;

using CafeRemote.Core;
using Dorverix.Windows;
using CafeRemote.Core.Log;
using CafeRemote.Core.Data;
using CafeRemote.Core.Commanders.Events;
using CafeRemote.Core.CommonEnum;



using CafeRemote.Client.ScreenShare;
using CafeRemote.Client.Manager;
using CafeRemote.Client.Commanders;
using CafeRemote.Client.Commanders.Events;
using CafeRemote.Client.Data;

namespace CafeRemote.Client.ScreenShare
{
    /// <summary>
    /// Uses a main commander for access and room handling, and a second display commander for image
    /// blocks. ClientType selects the host or viewer path.
    /// </summary>
    public class ScreenShareClient : ICafeRemoteBaseEvents
    {
        #region ICafeRemoteBaseEvents PropertyAndEvents
        #region LogWrited Event
        public event EventHandler LogWrited
        {
            add { m_OnLogInsert += value; }
            remove { m_OnLogInsert -= value; }
        }


        private EventHandler m_OnLogInsert;

        #endregion LogWrited Event
        public event EventHandler Disconnected
        {
            add { m_OnDisconnected += value; }
            remove { m_OnDisconnected -= value; }
        }
        public event EventHandler ConnectFailed
        {
            add { m_OnConnetFail += value; }
            remove { m_OnConnetFail -= value; }
        }
        public event EventHandler AccessCompleted
        {
            add { m_OnAccessCompleted += value; }
            remove { m_OnAccessCompleted -= value; }
        }
        public event EventHandler RemoteStarted
        {
            add { m_OnRemoteStarted += value; }
            remove { m_OnRemoteStarted -= value; }
        }
        public event EventHandler RemoteStopped
        {
            add { m_OnRemoteStopped += value; }
            remove { m_OnRemoteStopped -= value; }
        }
        private EventHandler m_OnDisconnected;
        private EventHandler m_OnConnetFail;
        private EventHandler m_OnAccessCompleted;
        private EventHandler m_OnRemoteStarted;
        private EventHandler m_OnRemoteStopped;






        #endregion ICafeRemoteBaseEvents PropertyAndEvents
        public Control OwnerControl { get; private set; }
        /// <summary>
        /// False when no main commander exists, including after close.
        /// </summary>
        public bool IsConnected { get { return m_mainCmd == null ? false : m_mainCmd.IsConnected; } }
        public RemoteClientType ClientType { get; private set; }



        #region Public Interface
        /// <summary>화면 캡쳐관련 관리자</summary>
        private DisplayShareManager m_CaptureMgr = new DisplayShareManager();
        /// <summary>로그인 성공시 명령어 처리기</summary>
        private ClientCommander m_mainCmd;

        private ClientCommander m_dispCmd;


        #region log 관련 
        public bool LogEnable
        {
            get { return LogUtil.LogEnable; }
            set { LogUtil.LogEnable = value; }
        }
        public bool RaiseLogEvent
        {
            get { return LogUtil.RaiseLogEvent; }
            set { LogUtil.RaiseLogEvent = value; }
        }
        internal void OnLogWrited(object sender, LogUtil.LogEventArgs e)
        {

            // The log message is passed as sender.
            if (m_OnLogInsert != null)
                m_OnLogInsert(e.LogMessage, e);

        }

        #endregion log 관련 

        #region 화면을 통신으로 보내기

        FrmShareArea m_frmCaptureArea;
        void DisplayBlockChanged(object sender, DisplayShareManager.DisplayBlockChangedEventArgs e)
        {
            // Blocks produced after close, when the main commander is null, are dropped.
            if (m_mainCmd == null) return;
            m_mainCmd.SendDisplay(this, e.DisplayInfos);
        }
        #endregion 화면을 통신으로 보내기

        #region Start DispShare
        public void StartDisplayShare()
        {

            // Set before connecting, because ClientConnected sends ClientType in the access
            // request.
            ClientType = RemoteClientType.Agent;
            RelayServerConnect();

        }
        #endregion Start DispShare
        #region Join Work
        private string m_roomNo = string.Empty;
        public void JoinDispShare(string rNo)
        {
            // Kept until the access request succeeds, then sent with the join request.
            m_roomNo = rNo;
            ClientType = RemoteClientType.Spectator;
            RelayServerConnect();
        }

        #endregion Join Work

        #region Connect
        private void RelayServerConnect()
        {
            // A second start while connected is ignored. After a close, a new commander is
            // created.
            if (IsConnected)
            {
                LogUtil.Warning("[ScreenShareClient.RelayServerConnect] Already Connected!");
                return;
            }
            m_mainCmd = new ClientCommander();
            // Handlers are attached before StartCommander, so events raised while connecting reach
            // them.
            InitNetClientEvent();
            m_mainCmd.StartCommander(RemoteConfigInfo.Config.IsAsyncMode, RemoteConfigInfo.Config.RelayServerIP, RemoteConfigInfo.Config.RelayServerPort);
        }

        private void InitNetClientEvent()
        {
            if (m_mainCmd == null) return;

            // Removing before adding keeps a single subscription per handler if this runs twice on
            // the same commander.
            m_mainCmd.Connected -= new EventHandler(ClientConnected);
            m_mainCmd.Connected += new EventHandler(ClientConnected);

            m_mainCmd.Disconnected -= new EventHandler<CafeRemote.RelayServer.Net.Events.NetExceptionArgs>(ClientDisconnected);
            m_mainCmd.Disconnected += new EventHandler<CafeRemote.RelayServer.Net.Events.NetExceptionArgs>(ClientDisconnected);

            m_mainCmd.ConnectFailed -= new EventHandler<CafeRemote.RelayServer.Net.Events.NetExceptionArgs>(ClientConnectFailed);
            m_mainCmd.ConnectFailed += new EventHandler<CafeRemote.RelayServer.Net.Events.NetExceptionArgs>(ClientConnectFailed);

            m_mainCmd.AccessRequestCompleted -= new EventHandler<AccessRequestEventArgs>(ClientAccessRequestCompleted);
            m_mainCmd.AccessRequestCompleted += new EventHandler<AccessRequestEventArgs>(ClientAccessRequestCompleted);

            m_mainCmd.JoinScreenShareCompleted -= new EventHandler<CommandEventArgs>(ClientJoinScreenShareCompleted);
            m_mainCmd.JoinScreenShareCompleted += new EventHandler<CommandEventArgs>(ClientJoinScreenShareCompleted);

            m_mainCmd.RemoteStartReceived -= new EventHandler<RemoteStartReqEventArgs>(ClientRemoteStartReceived);
            m_mainCmd.RemoteStartReceived += new EventHandler<RemoteStartReqEventArgs>(ClientRemoteStartReceived);
        }
        /// <summary>
        /// Viewer path. After a successful room join, a separate display connection is opened to
        /// receive image blocks.
        /// </summary>
        void ClientJoinScreenShareCompleted(object sender, CommandEventArgs e)
        {
            if (e.Success)
            {
                // Any earlier display commander is closed first, so only one feeds
                // ClientDisplayDataReceived.
                if (m_dispCmd != null)
                {
                    m_dispCmd.Close();
                    m_dispCmd = null;
                }

                m_dispCmd = new ClientCommander();
                m_dispCmd.Connected += delegate(object snd, EventArgs ev)
                {
                    // The display connection authenticates with the SessionId stored from the main
                    // connection's access response.
                    m_dispCmd.DispAccess(this, SessionId);
                };
                m_dispCmd.ConnectFailed += delegate(object snd, CafeRemote.RelayServer.Net.Events.NetExceptionArgs ev)
                {
                    LogUtil.Info("[frmAgent.RemoteStartReceived] Display Commander Connection Fail. {0}", ev);
                    InternalCloseClient();
                };
                m_dispCmd.Disconnected += delegate(object snd, CafeRemote.RelayServer.Net.Events.NetExceptionArgs ev)
                {
                    LogUtil.Info("[frmAgent.RemoteStartReceived] Display Commander Disconnected. {0}", ev);
                    InternalCloseClient();
                };
                m_dispCmd.DispAccessCompleted += delegate(object snd, CommandEventArgs ev)
                {
                    LogUtil.Info("[frmAgent.RemoteStartReceived] Display Access {0} {1}", ev.Success, ev.Message);
                    if (ev.Success)
                    {
                        OnRemoteStarted();
                    }
                    else
                        Close();
                };
                m_dispCmd.DisplayDataReceived += new EventHandler<DisplayDataEventArgs>(ClientDisplayDataReceived);
                m_dispCmd.StartCommander(RemoteConfigInfo.Config.IsAsyncMode, RemoteConfigInfo.Config.RelayServerIP, RemoteConfigInfo.Config.RelayServerPort);

            }
            else
            {
                LogUtil.Warning("[ScreenShareClient.ClientJoinScreenShareCompleted] Room join fail!. {0}", e.Message);
                Close();
            }
        }
        /// <summary>
        /// Host path. The relay asks this host to start, and capture begins once display access
        /// succeeds.
        /// </summary>
        void ClientRemoteStartReceived(object sender, RemoteStartReqEventArgs e)
        {
            if (m_dispCmd != null)
            {
                m_dispCmd.Close();
                m_dispCmd = null;
            }

            m_dispCmd = new ClientCommander();
            m_dispCmd.Connected += delegate(object snd, EventArgs ev)
            {
                m_dispCmd.DispAccess(this, SessionId);
            };
            m_dispCmd.ConnectFailed += delegate(object snd, CafeRemote.RelayServer.Net.Events.NetExceptionArgs ev)
            {
                LogUtil.Info("[frmAgent.RemoteStartReceived] Display Commander Connection Fail. {0}", ev);
                InternalCloseClient();
            };
            m_dispCmd.Disconnected += delegate(object snd, CafeRemote.RelayServer.Net.Events.NetExceptionArgs ev)
            {
                LogUtil.Info("[frmAgent.RemoteStartReceived] Display Commander Disconnected. {0}", ev);
                InternalCloseClient();
            };
            m_dispCmd.DispAccessCompleted += delegate(object snd, CommandEventArgs ev)
            {
                LogUtil.Info("[frmAgent.RemoteStartReceived] Display Access {0} {1}", ev.Success, ev.Message);
                if (ev.Success)
                {
                    // Invoke runs synchronously on the owner's UI thread, so m_frmCaptureArea is
                    // already the new form when the capture handler is bound to its GetShareBitmap
                    // just after.
                    OwnerControl.Invoke((MethodInvoker)delegate()
                    {
                        //Close Old Form
                        if (m_frmCaptureArea != null && !m_frmCaptureArea.IsDisposed && m_frmCaptureArea != null)
                            m_frmCaptureArea.Close();
                        //FormShow
                        m_frmCaptureArea = new FrmShareArea();
                        m_frmCaptureArea.Show(OwnerControl);
                        // Closing the share-area window closes the whole client.
                        m_frmCaptureArea.FormClosed += delegate(object snd1, FormClosedEventArgs ev1)
                        {
                            Close();
                        };
                        m_frmCaptureArea.BringToFront();
                        m_frmCaptureArea.TopMost = true;
                        Win32.ShowWindowAsync(m_frmCaptureArea.Handle, 5);//SW_SHOW
                        Win32.SetForegroundWindow(m_frmCaptureArea.Handle);


                    });
                    m_CaptureMgr.MakeDisplayBipmapHandler = new DisplayShareManager.MakeDisplayBitmap(m_frmCaptureArea.GetShareBitmap);
                    m_CaptureMgr.StartDiplaySend();
                    OnRemoteStarted();
                }
                else
                    Close();
            };
            m_dispCmd.DisplayDataReceived += new EventHandler<DisplayDataEventArgs>(ClientDisplayDataReceived);
            m_dispCmd.StartCommander(RemoteConfigInfo.Config.IsAsyncMode, RemoteConfigInfo.Config.RelayServerIP, RemoteConfigInfo.Config.RelayServerPort);

        }
        #endregion Connect



        public bool IsChangeShareImage
        {
            get
            {
                bool ret;
                lock (_isChangeShareImageLocker)
                    ret = _isChangeShareImge;

                return ret;
            }
            private set
            {
                lock (_isChangeShareImageLocker)
                    _isChangeShareImge = value;
            }
        }
        bool _isChangeShareImge;
        Bitmap _shareImage;
        object _isChangeShareImageLocker = new object();
        object _dispImgLocker = new object();
        /// <summary>
        /// Clears the change flag and returns the same bitmap instance that later batches draw
        /// into, and that is disposed when the screen size changes.
        /// </summary>
        public Bitmap GetShareImage()
        {
            IsChangeShareImage = false;
            return _shareImage;
        }
        void ClientDisplayDataReceived(object sender, DisplayDataEventArgs e)
        {

            // An empty batch leaves the canvas and the change flag untouched.
            if (e.DisplayInfoList.Count == 0) return;

            lock (_dispImgLocker)
            {
                // The canvas size comes from the first block's screen size and applies to the
                // whole batch. If the remote screen changes to 1920x1080, a new blank 1920x1080
                // canvas replaces the old one and earlier content is lost.
                Size orgSize = new Size(e.DisplayInfoList[0].ScreenWidth, e.DisplayInfoList[0].ScreenHeight);
                try
                {
                    // The canvas is kept while the size is unchanged, so areas not resent in this
                    // batch keep the pixels from earlier batches.
                    if (_shareImage == null || _shareImage.Width != orgSize.Width || _shareImage.Height != orgSize.Height)
                    {

                        if (_shareImage != null)
                            _shareImage.Dispose();
                        _shareImage = new Bitmap(orgSize.Width, orgSize.Height);
                    }
                }
                catch { }

                try
                {
                    using (Graphics gp = Graphics.FromImage(_shareImage))
                    {

                        foreach (DisplayData display in e.DisplayInfoList)
                        {
                            var arry = DataUtils.DynamicDecompress(display.Data);
                            using (Bitmap bmp = DataUtils.ByteArrayToBitmap(arry))
                            {


                                gp.SmoothingMode = SmoothingMode.HighQuality;
                                gp.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                gp.PixelOffsetMode = PixelOffsetMode.HighQuality;
                                // Each decoded block is scaled into its target rectangle. A 64x64
                                // image with BlockWidth and BlockHeight of 128 is drawn at twice
                                // its size.
                                Rectangle r = new Rectangle(display.PositionX, display.PositionY, display.BlockWidth, display.BlockHeight);
                                gp.DrawImage(bmp, r, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);

                            }
                        }

                    }
                }
                catch { }
                // Set after every non-empty batch, after the drawing attempt.
                IsChangeShareImage = true;
            }
        }
        void ClientAccessRequestCompleted(object sender, AccessRequestEventArgs e)
        {
            // Raised on both success and failure, before SessionId is updated.
            if (m_OnAccessCompleted != null)
                m_OnAccessCompleted(this, e);

            if (e.Success)
            {
                this.SessionId = e.SessionId;
                // Only the viewer acts here. The host waits for RemoteStartReceived.
                switch (this.ClientType)
                {
                    case RemoteClientType.Spectator:
                        // The room number must have been given to JoinDispShare before connecting.
                        if (string.IsNullOrEmpty(m_roomNo))
                        {
                            LogUtil.Warning("[ScreenShareClient.ClientConnected] RoomNo is empty!");
                            InternalCloseClient();
                            return;

                        }
                        // The join result arrives in ClientJoinScreenShareCompleted.
                        m_mainCmd.JoinScreenShareRequest(this, m_roomNo, string.Empty);
                        break;

                }

            }
            else
            {
                Close();
                LogUtil.Info("[frmAgent.ClientAccessRequestrCompleted] ClientAccess Fail :{0}", e.Message);
            }

        }
        void ClientConnectFailed(object sender, CafeRemote.RelayServer.Net.Events.NetExceptionArgs e)
        {
            // The client is closed before the event is raised, so handlers already see IsConnected
            // false.
            InternalCloseClient();
            OnConnectFailed(e);
        }
        void OnConnectFailed(CafeRemote.RelayServer.Net.Events.NetExceptionArgs e)
        {
            if (m_OnConnetFail != null)
                m_OnConnetFail(this, e);
        }
        void ClientDisconnected(object sender, CafeRemote.RelayServer.Net.Events.NetExceptionArgs e)
        {
            // The client is closed before the event is raised, so handlers already see IsConnected
            // false.
            InternalCloseClient();
            OnDisconnected(e);
        }
        void OnDisconnected(CafeRemote.RelayServer.Net.Events.NetExceptionArgs e)
        {
            if (m_OnDisconnected != null)
                m_OnDisconnected(this, e);
        }
        void ClientConnected(object sender, EventArgs e)
        {
            string localIP = string.Empty;
            string macAddr = string.Empty;

            DataUtils.GetLocalNetworkInfo(out localIP, out macAddr);
            ClientInfo cInfo = new ClientInfo(RemoteRoomType.ScreenShare, this.ClientType,
                                                localIP, Environment.MachineName, macAddr, string.Empty, UserId, UserName);

            // UserId is generated on its first read if none was set.
            m_mainCmd.AccessRequest(this, cInfo);

        }
        void OnRemoteStarted()
        {
            // RemoteStarted is reported at most once per run. The flag is set only when a handler
            // received it.
            if (!_remoteRunEvFlag && m_OnRemoteStarted != null)
            {
                m_OnRemoteStarted(this, EventArgs.Empty);
                _remoteRunEvFlag = true;
            }
        }

        bool _remoteRunEvFlag;
        #region Close

        /// <summary>
        /// Every step checks for null or disposal first, so the repeated calls from disconnect,
        /// connect-fail and form-close handlers find nothing left to dispose.
        /// </summary>
        void InternalCloseClient()
        {
            if (m_mainCmd != null)
            {
                m_mainCmd.Dispose();
                m_mainCmd = null;
            }

            if (this.m_CaptureMgr != null)
            {
                m_CaptureMgr.StopDiplaySend();
            }
            if (m_frmCaptureArea != null && !m_frmCaptureArea.IsDisposed)
            {
                // Close can be reached from network callbacks, so the form is closed on its own UI
                // thread. Its FormClosed handler calls Close again, which then finds m_mainCmd
                // null and the form disposed.
                m_frmCaptureArea.BeginInvoke((MethodInvoker)delegate()
                {
                    m_frmCaptureArea.Close();
                });
            }
            OnRemoteStopped();
            DataUtils.MemCollect();

        }
        void OnRemoteStopped()
        {
            // RemoteStopped is reported only after RemoteStarted was reported, and then resets for
            // the next run.
            if (_remoteRunEvFlag && m_OnRemoteStopped != null)
            {
                m_OnRemoteStopped(this, EventArgs.Empty);
                _remoteRunEvFlag = false;
            }
        }
        /// <summary>
        /// disconnect from server
        /// </summary>
        public void Close()
        {

            InternalCloseClient();
        }
        public string SessionId { get; set; }
        /// <summary>
        /// Falls back to the main connection's state when no display commander exists.
        /// </summary>
        public bool IsDispConnected
        {
            get
            {
                if (m_dispCmd != null)
                    return m_dispCmd.IsConnected;

                return m_mainCmd == null ? false : m_mainCmd.IsConnected;
            }

        }
        public string UserName { get; set; }
        string _userId = null;
        public string UserId
        {
            get
            {
                // Generated once from a time-based GUID and then kept, so repeated reads return
                // the same id.
                if (string.IsNullOrEmpty(_userId))
                    _userId = DataUtils.GetTimeBaseGUID();

                return _userId;
            }
            set
            {
                _userId = value;
            }
        }
        /// <summary>화면 공유 및 제어 명령어 처리기</summary>
        private ClientCommander DispCommander
        {
            get
            {
                if (m_dispCmd != null) return m_dispCmd;
                return this.m_mainCmd;
            }
        }
        #endregion Close
        #endregion Public Interface
        #region CTOR, DTOR
        /// <summary>
        /// CTOR
        /// </summary>
        internal ScreenShareClient(Control owner)
        {
            // Disposing the owner control closes the client.
            this.OwnerControl = owner;
            this.OwnerControl.Disposed += delegate(object snd, EventArgs ev)
            {
                Close();
            };

            // Subscribes to a static event, so LogUtil keeps a reference to this instance.
            LogUtil.LogWrited += new EventHandler<LogUtil.LogEventArgs>(OnLogWrited);


            m_CaptureMgr.DisplayBlockChanged += new EventHandler<DisplayShareManager.DisplayBlockChangedEventArgs>(DisplayBlockChanged);

        }
        /// <summary>
        /// Drops all event subscribers when the finalizer runs.
        /// </summary>
        ~ScreenShareClient()
        {
            this.m_OnDisconnected = null;
            this.m_OnConnetFail = null;
            this.m_OnAccessCompleted = null;
            this.m_OnRemoteStarted = null;
            this.m_OnRemoteStopped = null;
        }
        #endregion CTOR, DTOR
    }
}
