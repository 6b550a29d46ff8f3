using CafeRemote.Client.Commanders;
using CafeRemote.Client.Commanders.Events;
using CafeRemote.Client.Data;
using CafeRemote.Core;
using CafeRemote.Core.CommonEnum;
using CafeRemote.Core.Commanders.Events;
using CafeRemote.Core.Data;
using CafeRemote.Core.Log;
using CafeRemote.Core.Net.Protocols;
using CafeRemote.RelayServer.Net.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace CafeRemote.Client.Controller
{
    /// <summary>
    /// Drives one remote-support session over two relay connections. The main commander handles
    /// access, the room list, remote start, input forwarding and heartbeats. The sub commander is
    /// opened only after a remote start succeeds, and it carries display data. A failure on either
    /// connection ends the whole session.
    /// </summary>
    public class RemoteController : ICafeRemoteBaseEvents
    {
        #region field

        private List<RemoteRoomInfo> _remoteRoomList = new List<RemoteRoomInfo>();

        /// <summary>
        /// Created signaled; only GetRoomList waits on it, after resetting it.
        /// </summary>
        private AutoResetEvent _roomListAutoEv = new AutoResetEvent(true);

        private System.Threading.Timer _connectionCheckTimer;

        private ClientCommander _mainCmd;
        private ClientCommander _subCmd;

        private FrmController _frmControl;
        private bool _remoteFlag;
        #endregion field

        #region event

        /// <summary>
        /// 연결이 끊어질때
        /// </summary>
        public event EventHandler Disconnected;

        /// <summary>
        /// 연결 실패
        /// </summary>
        public event EventHandler ConnectFailed;

        /// <summary>
        /// 엑세스 요청 완료
        /// </summary>
        public event EventHandler AccessCompleted;

        /// <summary>
        /// 원격 시작될 레
        /// </summary>
        public event EventHandler RemoteStarted;

        /// <summary>
        /// 원격 종료 될때
        /// </summary>
        public event EventHandler RemoteStopped;
        #endregion event

        #region property

        /// <summary>
        /// 부모 주인 컨트롤
        /// </summary>
        public Control OwnerControl { get; private set; }

        /// <summary>
        /// 일반 연결 여부
        /// </summary>
        public bool IsConnected
        {
            get { return _mainCmd != null && _mainCmd.IsConnected; }
        }

        /// <summary>
        /// 보조 연결 여부
        /// </summary>
        public bool IsSubConnected
        {
            get { return _subCmd != null && _subCmd.IsConnected; }
        }

        /// <summary>
        /// 연결체크 할 주기
        /// </summary>
        public int ConnectionCheckPeriod { get; set; }

        /// <summary>
        /// 원격에서 표현 모드
        /// </summary>
        public RemoteScreenMode ScreenMode { get; set; }

        /// <summary>
        /// 서버로부터 받은 키값
        /// </summary>
        public string SessionId { get; private set; }

        /// <summary>
        /// 원격할 룸번호
        /// </summary>
        public string RoomNo { get; set; }

        /// <summary>
        /// 로컬 클라이언트 정보
        /// </summary>
        public ClientInfo LocalInfo { get; private set; }
        #endregion

        /// <summary>
        /// 리모트 컨트롤러 생성자
        /// </summary>
        /// <param name="owner"></param>
        public RemoteController(Control owner)
        {
            OwnerControl = owner;

            // Disposing the owner ends the session.
            OwnerControl.Disposed += (snd, ev) =>
            {
                Close();
            };

            ConnectionCheckPeriod = RemoteConfigInfo.Config.ConnectionCheckPeriod;
            ScreenMode = RemoteScreenMode.All;

            string ip = string.Empty;
            string mac = string.Empty;
            DataUtils.GetLocalNetworkInfo(out ip, out mac);

            // The controller identifies itself by its local IP, machine name and MAC.
            LocalInfo = new ClientInfo(RemoteRoomType.RemoteControl,
                                       RemoteClientType.Control,
                                       ip,
                                       Environment.MachineName,
                                       mac,
                                       string.Empty,
                                       string.Empty,
                                       string.Empty);
        }


        /// <summary>
        /// 시작
        /// </summary>
        public void Start()
        {
            _mainCmd = new ClientCommander();
            _mainCmd.Connected += MainCmd_Connected;
            _mainCmd.ConnectFailed += MainCmd_ConnectFailed;
            _mainCmd.Disconnected += MainCmd_Disconnected;
            _mainCmd.AccessRequestCompleted += MainCmd_AccessRequestCompleted;
            _mainCmd.RemoteStartRequestCompleted += MainCmd_RemoteStartRequestCompleted;
            _mainCmd.GetRemoteRoomListCompleted += MainCmd_GetRemoteRoomListCompleted;
            _mainCmd.DisplayDataReceived += DisplayDataReceived;

            // Handlers are attached before connecting, so the Connected event that starts access
            // is not missed.
            _mainCmd.StartCommander(RemoteConfigInfo.Config.IsAsyncMode,
                                 RemoteConfigInfo.Config.RelayServerIP,
                                 RemoteConfigInfo.Config.RelayServerPort);
        }

        /// <summary>
        /// 지정된 룸에 조인하고 원격에 들어간다
        /// </summary>
        /// <param name="roomNo"></param>
        public void Join(string roomNo)
        {
            // Not connected means no request and no error; RoomNo is set only when the request is
            // sent.
            if (IsConnected)
            {
                RoomNo = roomNo;

                _mainCmd.RemoteStartRequest(this,
                                     RoomNo,
                                     LocalInfo.RemotePassword,
                                     ScreenMode);
            }
        }

        /// <summary>
        /// 원격 방 목록 가져오기
        /// </summary>
        /// <returns>원격 룸 정보 목록</returns>
        public RemoteRoomInfo[] GetRoomList()
        {
            if (IsConnected)
            {
                _mainCmd.GetRemoteRoomList(this);
                // The wait ends when the room-list handler calls Set, which it does whether the
                // reply succeeded, failed or threw during parsing. After 3000 ms without a Set,
                // the caller gets whatever the list holds: the previous result or a partly filled
                // one. When not connected, no request is sent and the last list is returned as is.
                _roomListAutoEv.Reset();
                _roomListAutoEv.WaitOne(3000);
            }

            return _remoteRoomList.ToArray();
        }

        /// <summary>
        /// 디스플에이 수신 시작 
        /// </summary>
        private void DisplayReceiveStart()
        {
            // Invoke is synchronous, so the window exists before the display connection starts
            // below. Display data arriving later then finds _frmControl set instead of ending the
            // session.
            OwnerControl.Invoke(new MethodInvoker(() =>
            {
                // Only one viewer window exists at a time; a window left from an earlier start is
                // closed and disposed first.
                if (_frmControl != null)
                {
                    _frmControl.Close();
                    _frmControl.Dispose();
                }

                _frmControl = new FrmController();

                _frmControl.ScreenModeChanged += (snd, ev) =>
                {
                    // The main connection can drop while the window is still open, so input and
                    // mode changes are sent only while it is connected.
                    if (IsConnected)
                    {
                        _mainCmd.ScreenChangeRequest(this, ev.ScreenMode);
                    }
                };

                _frmControl.DispQualityModeChanged += (snd, ev) =>
                {
                    if (IsConnected)
                    {
                        _mainCmd.DisplayQuality(this, ev.DispQulity);
                    }
                };

                _frmControl.MouseControlled += (snd, ev) =>
                {
                    if (IsConnected)
                    {
                        _mainCmd.MouseControlRequest(this,
                                                     ev.Action,
                                                     ev.MouseEv.Button,
                                                     ev.MouseEv.Location,
                                                     ev.MouseEv.Delta);
                    }
                };

                _frmControl.KeyboardControlled += (snd, ev) =>
                {
                    if (IsConnected)
                    {
                        _mainCmd.KeyboardControlRequest(this,
                                                        ev.Action,
                                                        ev.KeyEv.KeyCode);
                    }
                };

                // Shown as owned by OwnerControl, so it stays above the owner.
                _frmControl.Show(OwnerControl);
                _frmControl.BringToFront();
            }));

            SubCmd_DisplayReceiveStart();
        }

        /// <summary>
        /// 보조 Command 디스플에이 수신 시작 
        /// </summary>
        private void SubCmd_DisplayReceiveStart()
        {
            // A display commander left from an earlier start is closed before being replaced.
            if (_subCmd != null)
            {
                _subCmd.Close();
                _subCmd = null;
            }

            _subCmd = new ClientCommander();
            _subCmd.Connected += (snd, ev) =>
            {
                // SessionId comes from the main connection's access reply. The relay uses it to
                // tie this display connection to that session.
                _subCmd.DispAccess(this, SessionId);
            };

            _subCmd.ConnectFailed += (snd, ev) =>
            {
                LogUtil.Info("[AgentUnit.RemoteStartReceived] Display Commander Connection Fail. {0}", ev);
                // A failed or lost display connection closes the main connection too.
                InternalClose();
            };

            _subCmd.Disconnected += (snd, ev) =>
            {
                LogUtil.Info("[AgentUnit.RemoteStartReceived] Display Commander Disconnected. {0}", ev);
                InternalClose();
            };

            _subCmd.DispAccessCompleted += (snd, ev) =>
            {
                if (!ev.Success)
                {
                    LogUtil.Warning("[RemoteController.DisplayCommandStart..DispAccessCompleted] Access fail! {0}", ev.Message);
                    InternalClose();
                }
            };

            // Both commanders deliver display data to the same handler.
            _subCmd.DisplayDataReceived += DisplayDataReceived;
            _subCmd.StartCommander(RemoteConfigInfo.Config.IsAsyncMode, RemoteConfigInfo.Config.RelayServerIP, RemoteConfigInfo.Config.RelayServerPort);
        }

        /// <summary>
        /// 디스플레이 데이타 도착
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisplayDataReceived(object sender, DisplayDataEventArgs e)
        {
            // Display data arriving with no window, or after the user closed it, ends the whole
            // session.
            if (_frmControl == null ||
                _frmControl.IsDisposed)
            {
                InternalClose();
                LogUtil.Warning("[RemoteController.SuCmd_DisplayDataReceived]");
                return;
            }

            // Until the window handle exists, frames are dropped instead of ending the session.
            if (!_frmControl.IsHandleCreated)
            {
                return;
            }

            _frmControl.SetDisplayInfos(e.DisplayInfoList.ToArray());
        }

        /// <summary>
        /// 서버에 연결되면
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainCmd_Connected(object sender, EventArgs e)
        {
            // Heartbeats start as soon as the socket connects, before access is granted.
            StartConnectionCheck();
            AccessRequest();
        }

        /// <summary>
        /// 서버 연결 실패 핸들러
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainCmd_ConnectFailed(object sender, NetExceptionArgs e)
        {
            // A connect failure does not go through InternalClose, so RemoteStopped is not raised;
            // only ConnectFailed is.
            StopConnectionCheck();
            CloseCommand();
            OnConnectFailed();
        }

        /// <summary>
        /// 서버 연결 끊김 핸들러
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainCmd_Disconnected(object sender, NetExceptionArgs e)
        {
            // InternalClose raises RemoteStopped, if a session had started, before Disconnected is
            // raised.
            StopConnectionCheck();
            InternalClose();
            OnDisconnected();
        }

        /// <summary>
        /// 액세스 요청응답
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainCmd_AccessRequestCompleted(object sender, AccessRequestEventArgs e)
        {
            if (e.Success)
            {
                SessionId = e.SessionId;

                // A room number in the access reply replaces one set earlier.
                if (!string.IsNullOrEmpty(e.RoomNo))
                {
                    RoomNo = e.RoomNo;
                }
                
                // With a room number already known, the remote start is requested here without a
                // call to Join. AccessCompleted is raised after that request is sent.
                if (!string.IsNullOrEmpty(RoomNo))
                {
                    _mainCmd.RemoteStartRequest(this,
                                         RoomNo,
                                         LocalInfo.RemotePassword,
                                         ScreenMode);
                }
                
                OnAccessCompleted();
            }
            else
            {
                LogUtil.Warning("[RemoteController.MainCmd_RemoteStartReceived] Access Request Fail! {0}", e.Message);
                InternalClose();
            }
        }

        /// <summary>
        /// 리모트 시작 요청에 대한 응답
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainCmd_RemoteStartRequestCompleted(object sender,CommandEventArgs e)
        {
            if (e.Success)
            {
                // Sets _remoteFlag so that a later close raises RemoteStopped. The event fires
                // before the viewer window is created.
                OnRemoteStarted();
                DisplayReceiveStart();
            }
            else
            {
                LogUtil.Warning("[RemoteController.MainCmd_RemoteStartReceived] RemoteStart Request Fail! {0}", e.Message);
                InternalClose();
            }
        }

        /// <summary>
        /// 리모트 룸 요청에 대한 응답
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainCmd_GetRemoteRoomListCompleted(object sender, GetRemoteRoomListEventArgs e)
        {
            if (e.Success)
            {
                RemoteRoomInfo room = null;
                try
                {
                    using (XmlReader xmlTree = XmlReader.Create(new StringReader(e.RemoteRoomListXmlData)))
                    {
                        string tagName = string.Empty;

                        xmlTree.ReadToFollowing("rooms");
                        // The list is cleared only once a "rooms" element is reached. An
                        // unsuccessful reply leaves the previous list in place. A parse error
                        // midway leaves the rooms read so far.
                        _remoteRoomList.Clear();

                        // tagName holds the innermost open element, so each text node is assigned
                        // to the field named by that element. A room is added only at its closing
                        // tag. Field text outside a room is ignored because room is null there.
                        while (xmlTree.Read())
                        {
                            switch (xmlTree.NodeType)
                            {
                                case XmlNodeType.Element:
                                    tagName = xmlTree.Name;
                                    switch (tagName)
                                    {
                                        case "room":
                                            room = new RemoteRoomInfo();
                                            break;
                                    }

                                    break;

                                case XmlNodeType.Text:
                                    if (room != null)
                                    {
                                        switch (tagName)
                                        {
                                            case "rNo":
                                                room.SetRoomNo(xmlTree.Value); ;
                                                break;
                                            case "rTy":
                                                // Byte.Parse throws on text that is not a number
                                                // from 0 to 255. The catch below then stops parsing,
                                                // and the rooms added before it stay in the list.
                                                room.SetRoomType((RemoteRoomType)Byte.Parse(xmlTree.Value));
                                                break;
                                            case "rPwd":
                                                room.SetRoomPassword(xmlTree.Value);
                                                break;
                                            case "ip":
                                                room.SetAgentAddress(xmlTree.Value);
                                                break;
                                            case "mac":
                                                room.MacAddress = xmlTree.Value;
                                                break;
                                            case "macNm":
                                                room.MachineName = xmlTree.Value;
                                                break;
                                            case "uId":
                                                room.AgentUserId = xmlTree.Value;
                                                break;
                                            case "uNm":
                                                room.AgentUserName = xmlTree.Value;
                                                break;
                                            case "date":
                                                room.SetRequestDate(xmlTree.Value);
                                                break;
                                        }
                                    }
                                    break;

                                case XmlNodeType.EndElement:
                                    tagName = xmlTree.Name;
                                    switch (tagName)
                                    {
                                        case "room":
                                            if (room != null)
                                            {
                                                _remoteRoomList.Add(room);
                                                room = null;
                                            }
                                            break;
                                    }
                                    // Cleared after each closing tag, so text that follows a
                                    // closed element is not attributed to it.
                                    tagName = string.Empty;
                                    break;

                                case XmlNodeType.Attribute:
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.Error("[Controller_RemoteList.SetRemoteRoomList] Room list xml parse excpetion!! {0}", ex);
                }
			}

            _roomListAutoEv.Set();
        }

        /// <summary>
        /// 닫기
        /// </summary>
        public void Close()
        {
            InternalClose();
        }

        /// <summary>
        /// 내부적으로 닫기
        /// </summary>
        private void InternalClose()
        {
            // The window is taken from the field once, so a second close (the display connection's
            // Disconnected, raised while this one closes the commanders, or another network thread)
            // finds none instead of queueing on a window whose handle the first close destroyed.
            FrmController frmControl = Interlocked.Exchange(ref _frmControl, null);
            if (frmControl != null &&
                !frmControl.IsDisposed)
            {
                // BeginInvoke queues the close on the window's thread without blocking the network
                // thread calling here.
                frmControl.BeginInvoke(new MethodInvoker(() =>
                {
                    frmControl.Close();
                    frmControl.Dispose();
                }));
            }

            // Heartbeats stop before the connections close. RemoteStopped fires at most once per
            // started session, because OnRemoteStopped clears the flag.
            StopConnectionCheck();
            CloseCommand();
            OnRemoteStopped();
        }

        private void CloseCommand()
        {
            // Only commanders that still report a connection are closed. The fields are not
            // cleared.
            if (IsConnected)
            {
                _mainCmd.Close();
            }

            if (IsSubConnected)
            {
                _subCmd.Close();
            }
        }

        #region Service
        /// <summary>
        /// 액세스 요청
        /// </summary>
        private void AccessRequest()
        {
            _mainCmd.AccessRequest(this, LocalInfo);
        }

        /// <summary>
        /// 연결 체크 시작
        /// </summary>
        protected void StartConnectionCheck()
        {
            // Stopping first keeps a reconnect from leaving two heartbeat timers running.
            StopConnectionCheck();

            // Both the first delay and the interval are ConnectionCheckPeriod in milliseconds. For
            // example, 5000 gives the first heartbeat at 5 s, then one every 5 s. Zero sends a
            // single heartbeat at once, and -1 sends none. Other negative values throw. The period
            // is read when this runs, so a change takes effect on the next connect.
            _connectionCheckTimer = new System.Threading.Timer(ConnectionCheckProc, null, ConnectionCheckPeriod, ConnectionCheckPeriod);

            LogUtil.Info("[Agent.StartConnectionCheck] Connection Check Started!");
        }

        /// <summary>
        /// 연결 체크 정지
        /// </summary>
        protected void StopConnectionCheck()
        {
            if (_connectionCheckTimer != null)
            {
                try
                {
                    // Dispose does not wait for a callback that is already running, so one more
                    // heartbeat may still be sent.
                    _connectionCheckTimer.Dispose();
                    _connectionCheckTimer = null;

                    LogUtil.Info("[Agent.StopConnectionCheck] Connection Check Stopped!");
                }
                catch (Exception ex)
                {
                    LogUtil.Error("[Agent.StopConnectionCheck] Connection Check Timer Stop Error :{0}", ex);
                }
            }
        }

        /// <summary>
        /// 연결 체크 로직
        /// </summary>
        /// <param name="target"></param>
        private void ConnectionCheckProc(Object target)
        {
            // Runs on a thread-pool thread. Once the main connection is gone, the timer stops
            // itself instead of sending.
            if (!IsConnected)
            {
                StopConnectionCheck();
                return;
            }

            // The heartbeat is a bare request header with no data.
            Header header = new HeaderV1(this)
            {
                TelegrameType = Core.Commands.TelegramTypes.RequestTelegram,
                CommandCode = Core.Commands.CommandCodes.ConnectionCheck,
                ResponseCode = (short)Core.Commands.ResponseCodes.Success,
                DataType = Core.Commands.DataTypes.None
            };
            _mainCmd.SendData(header);
        }
        #endregion Service

        #region OnEvent

        /// <summary>
        /// 접속 끊김
        /// </summary>
        private void OnDisconnected()
        {
            if (Disconnected != null)
            {
                Disconnected(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// 접속 실패
        /// </summary>
        private void OnConnectFailed()
        {
            if (ConnectFailed != null)
            {
                ConnectFailed(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// 엑세스 완료
        /// </summary>
        private void OnAccessCompleted()
        {
            if (AccessCompleted != null)
            {
                AccessCompleted(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// 시작됨
        /// </summary>
        private void OnRemoteStarted()
        {
            _remoteFlag = true;

            if (RemoteStarted != null)
            {
                RemoteStarted(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// 원격 중지됨
        /// </summary>
        private void OnRemoteStopped()
        {
            // The flag keeps RemoteStopped from firing when no session started, or a second time
            // for one session.
            if (_remoteFlag)
            {
                _remoteFlag = false;

                if (RemoteStopped != null)
                {
                    RemoteStopped(this, System.EventArgs.Empty);
                }
            }
        }
        #endregion OnEvent
    }
}
