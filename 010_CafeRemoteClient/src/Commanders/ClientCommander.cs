/*
 * Connects a TCP client socket to the relay and turns the app's commands into request telegrams: a
 * HeaderV1 carrying either a compact JSON object with short keys or raw bytes, handed to SendData.
 * Incoming telegrams come back through the three overrides near the end, one each for responses,
 * notifications and requests. Each one switches on CommandCode, wraps the header in a matching
 * event-args type and raises a public event. The same command code can mean different things
 * depending on which override receives it. Mouse and keyboard commands each carry their own locked
 * sequence counter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;
using CafeRemote.Client.Commanders.Events;
using CafeRemote.Client.Data;
using CafeRemote.Core;
using CafeRemote.Core.Commanders.Events;
using CafeRemote.Core.CommonEnum;
using CafeRemote.Core.Commands;
using CafeRemote.Core.Data;
using CafeRemote.Core.Log;
using CafeRemote.Core.Net;
using CafeRemote.Core.Net.Protocols;
using CafeRemote.RelayServer.Net.Events;
using Dorverix.Net.Json;


namespace CafeRemote.Client.Commanders
{
    /// <summary>
    /// Client-side commander on top of NetClientBase; it must be started with one of the
    /// StartCommander overloads before any send method is used, since those rely on the socket set
    /// there.
    /// </summary>
    internal class ClientCommander : NetClientBase
    {
        /// <summary>
        /// Next keyboard sequence number to hand out; read and advanced only inside
        /// NextKeyboardSequnce under _keyboardSeqLocker.
        /// </summary>
        private long _keyboardSeq = 0;
        private object _keyboardSeqLocker = new object();
        /// <summary>
        /// Next mouse sequence number; it has its own locker so mouse and keyboard numbering never
        /// wait on each other.
        /// </summary>
        private long _mouseSeq = 0;
        private object _mouseSeqLocker = new object();

        #region  Events ################################################################################
        public event EventHandler Connected;
        public event EventHandler<NetExceptionArgs> ConnectFailed;
        public event EventHandler<CommandEventArgs> SendImageCompleted;
        public event EventHandler<GetRemoteRoomListEventArgs> GetRemoteRoomListCompleted;
        public event EventHandler<AccessRequestEventArgs> AccessRequestCompleted;
        public event EventHandler<CommandEventArgs> RemoteStartRequestCompleted;
        public event EventHandler<CommandEventArgs> JoinScreenShareCompleted;
        public event EventHandler<CommandEventArgs> ScreenChangeCompleted;
        public event EventHandler<CommandEventArgs> DispAccessCompleted;
        public event EventHandler<DisplayDataEventArgs> DisplayDataReceived;
        public event EventHandler<RemoteStartReqEventArgs> RemoteStartReceived;
        public event EventHandler<ScreenModeChangeEventArgs> ScreenModeChangeReceived;
        public event EventHandler<DisplayQualityEventArgs> DisplayQualityReceived;
        public event EventHandler<MouseControlEventArgs> MouseControlReceived;
        public event EventHandler<KeyboardControlEventArgs> KeyboardControlReceived;
        #endregion ######################################################################################################################################

        #region  Methods ################################################################################
        /// <summary>
        ///     Client Connect
        /// </summary>
        public void StartCommander(bool asyncConn, string ip, int port)
        {
            //********************************************************************
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // Socket options come from the shared RemoteConfigInfo config and are applied before
            // connecting, so the connection uses them from its first byte.
            socket.ReceiveBufferSize = RemoteConfigInfo.Config.StreamBufferSize;
            socket.ReceiveTimeout = RemoteConfigInfo.Config.ReceiveTimeout;
            socket.SendTimeout = RemoteConfigInfo.Config.SendTimeout;
            socket.NoDelay = RemoteConfigInfo.Config.NoDelay;

            // Registers the socket with the base class before connecting, so the async callback
            // below can reach it through ClientSocket.
            SetSocket(socket);

            //********************************************************************
            try
            {
                // With asyncConn the method returns at once and Connected or ConnectFailed fires
                // later on a thread-pool callback; otherwise both are raised on the caller's
                // thread before returning.
                if (asyncConn)
                {
                    // The lambda is the BeginConnect completion callback; exceptions thrown inside
                    // it are not seen by the outer try, which is why it has its own catch.
                    socket.BeginConnect(ip, port, ar =>
                    {
                        try
                        {
                            // EndConnect completes the pending connect and rethrows any connect
                            // error, which lands in the catch below; the null check skips it if
                            // the base class no longer holds a socket.
                            if (ClientSocket != null) ClientSocket.EndConnect(ar);

                            // IsConnected comes from the base class; a connect that ends without
                            // an exception but reports not connected still raises ConnectFailed,
                            // with an empty NetExceptionArgs.
                            if (IsConnected)
                                OnConnected();
                            else
                                OnConnectionFailed(new NetExceptionArgs());
                        }
                        catch (Exception ex)
                        {
                            // Subscribers are told before the error is logged; an exception thrown
                            // by a Connected handler also lands here and is reported as a connect
                            // failure.
                            OnConnectionFailed(new NetExceptionArgs(ex));
                            LogUtil.Error("[AgentUnit.AsyncConnected] Connection Fail... {0}", ex);
                        }
                    }, null);
                }
                else
                {
                    // Blocking connect; on failure Socket.Connect throws a SocketException, which
                    // the outer catch turns into ConnectFailed.
                    socket.Connect(ip, port);

                    if (IsConnected)
                        OnConnected();
                    else
                        OnConnectionFailed(new NetExceptionArgs());
                }
            }
            catch (Exception ex)
            {
                // Catches synchronous errors from BeginConnect or Connect (bad address, refused
                // connection) and from Connected handlers on the blocking path.
                LogUtil.Error("[NetClient.Connect] Socket Connection Fail...Ex:{0}", ex);
                OnConnectionFailed(new NetExceptionArgs(ex));
            }
        }


        /// <summary>
        /// Overload for a socket that the caller has already connected; nothing here checks
        /// IsConnected, so Connected is raised unconditionally.
        /// </summary>
        public void StartCommander(Socket connectedSock)
        {
            SetSocket(connectedSock);

            // Options are applied after SetSocket through ClientSocket, giving the adopted socket
            // the same config values as one created by the other overload.
            ClientSocket.ReceiveBufferSize = RemoteConfigInfo.Config.StreamBufferSize;
            ClientSocket.ReceiveTimeout = RemoteConfigInfo.Config.ReceiveTimeout;
            ClientSocket.SendTimeout = RemoteConfigInfo.Config.SendTimeout;
            ClientSocket.NoDelay = RemoteConfigInfo.Config.NoDelay;

            // Starts receiving and raises Connected exactly as a fresh connection would.
            OnConnected();
        }


        #endregion ######################################################################################################################################


        #region   Internal Methods
        /// <summary>
        /// Returns the current keyboard counter and advances it; the lock gives concurrent callers
        /// distinct values.
        /// </summary>
        private long NextKeyboardSequnce
        {
            get
            {
                long result;
                lock (_keyboardSeqLocker)
                {
                    // Post-increment hands out the old value, so the first number sent is 0.
                    result = _keyboardSeq++;

                    // When the counter reaches Int64.MaxValue it resets to 0, so MaxValue itself
                    // is never returned. Example: with the counter at MaxValue-1 the call returns
                    // MaxValue-1, the counter becomes MaxValue and is reset, and the next call
                    // returns 0.
                    if (_keyboardSeq == Int64.MaxValue)
                        _keyboardSeq = 0;
                }

                return result;
            }
        }

        /// <summary>
        /// Same scheme as NextKeyboardSequnce for mouse messages, with its own counter and lock;
        /// values run 0 to Int64.MaxValue-1 and then wrap to 0.
        /// </summary>
        private long NextMouseSequnce
        {
            get
            {
                long result;
                lock (_mouseSeqLocker)
                {
                    result = _mouseSeq++;

                    if (_mouseSeq == Int64.MaxValue)
                        _mouseSeq = 0;
                }

                return result;
            }
        }
        #endregion ######################################################################################################################################


        #region   Internal Dispatch Methods
        /// <summary>
        ///     Order DispAccess Request
        /// </summary>
        /// <param name="owner"></param>
        public void DispAccess(object owner, string sessionId)
        {
            // The payload is a single JSON field holding the session id under the short key
            // "ssId".
            JsonObjectCollection json = new JsonObjectCollection();
            json.Add(new JsonStringValue("ssId", sessionId));

            // JsonUtility.GenerateIndentedJsonText is a static setting shared by every caller; it
            // is set before SetData so the JSON is produced without indentation.
            JsonUtility.GenerateIndentedJsonText = false;

            // All ten request builders in this class use the same header shape: RequestTelegram,
            // ResponseCode 1 and one CommandCode; only the command code and payload differ.
            var header = new HeaderV1(owner)
            {
                TelegrameType = TelegramTypes.RequestTelegram,
                CommandCode = CommandCodes.DisplaySessionAccess,
                ResponseCode = 1
            };
            header.SetData(json, DataTypes.Json);

            SendData(header);
        }


        /// <summary>
        /// Reached from OnResponseReceived for DisplaySessionAccess and passes the whole reply
        /// header on to DispAccessCompleted.
        /// </summary>
        private void InternalDispAccessResposed(Header header)
        {
            var e = new CommandEventArgs(header);
            OnDispAccessCompleted(e);
        }

        protected void OnDispAccessCompleted(CommandEventArgs e)
        {
            if (DispAccessCompleted != null)
                DispAccessCompleted(this, e);
        }


        #region  Internal > SendImage
        /// <summary>
        ///     Order SendImage
        /// </summary>
        /// <param name="owner"></param>
        internal void SendDisplay(object owner, DisplayInfo[] dispInfos)
        {
            // Concatenates the bytes of each DisplayInfo in array order into one payload. No count
            // or separator is added here, so any boundaries come only from what GetBytes writes.
            // An empty array still sends a header with zero data bytes, and a null array throws at
            // the foreach.
            var buffers = new List<byte>();

            foreach (var dispInfo in dispInfos)
            {
                buffers.AddRange(dispInfo.GetBytes());
            }

            // Raw bytes are assigned straight to Data with DataType Bytes instead of going through
            // SetData, since no JSON is involved.
            HeaderV1 header = new HeaderV1(owner)
                {
                    TelegrameType = TelegramTypes.RequestTelegram,
                    CommandCode = CommandCodes.DisplaySend,
                    ResponseCode = 1,
                    DataType = DataTypes.Bytes,
                    Data = buffers.ToArray()
                };
            SendData(header);
        }

        private void InternalSendImageResposed(Header header)
        {
            var e = new CommandEventArgs(header);
            OnSendImageResposed(e);
        }
        protected virtual void OnSendImageResposed(CommandEventArgs e)
        {
            if (SendImageCompleted != null)
                SendImageCompleted(this, e);
        }

        #endregion ######################################################################################################################################


        #region  Internal > GetRemoteRoomList
        /// <summary>
        ///     Order GetRemoteRoomList
        /// </summary>
        /// <param name="owner"></param>
        internal void GetRemoteRoomList(object owner)
        {
            // Room-list request with no body; the list arrives in the response and is parsed by
            // GetRemoteRoomListEventArgs.
            HeaderV1 header = new HeaderV1(owner);
            header.TelegrameType = TelegramTypes.RequestTelegram;
            header.CommandCode = CommandCodes.GetWatingRoomList;
            header.ResponseCode = 1;
            // DataTypes.None marks the header as having no payload.
            header.DataType = DataTypes.None;
            SendData(header);
        }
        private void InternalGetRemoteRoomList(Header header)
        {
            var e = new GetRemoteRoomListEventArgs(header);
            OnGetRemoteRoomList(e);
        }
        protected virtual void OnGetRemoteRoomList(GetRemoteRoomListEventArgs e)
        {
            if (GetRemoteRoomListCompleted != null) GetRemoteRoomListCompleted(this, e);
        }
        #endregion ######################################################################################################################################

        #region  Internal > AccessOrder
        /// <summary>
        ///     Order AccessOrder Request
        /// </summary>
        /// <param name="owner"></param>
        internal void AccessRequest(object owner, ClientInfo agentInfo)
        {
            // Enum fields are sent as their int values ("rTy", "cTy"); the remaining fields are
            // sent as strings exactly as they sit in agentInfo.
            JsonObjectCollection json = new JsonObjectCollection();
            json.Add(new JsonNumericValue("rTy", (int)agentInfo.RoomType));
            json.Add(new JsonNumericValue("cTy", (int)agentInfo.ClientType));
            json.Add(new JsonStringValue("mac", agentInfo.MacAddress));
            json.Add(new JsonStringValue("macNm", agentInfo.MachineName));
            json.Add(new JsonStringValue("ip", agentInfo.IpAddress));
            json.Add(new JsonStringValue("pwd", agentInfo.RemotePassword));
            json.Add(new JsonStringValue("uId", agentInfo.UserId));
            json.Add(new JsonStringValue("uNm", agentInfo.UserName));

            JsonUtility.GenerateIndentedJsonText = false;

            // The reply is routed by CommandCodes.AccessRequest in OnResponseReceived and raised
            // as AccessRequestCompleted.
            var header = new HeaderV1(owner)
            {
                TelegrameType = TelegramTypes.RequestTelegram,
                CommandCode = CommandCodes.AccessRequest,
                ResponseCode = 1
            };
            header.SetData(json, DataTypes.Json);

            SendData(header);
        }

        private void InternalAccessRequestResponsed(Header header)
        {
            var e = new AccessRequestEventArgs(header);
            OnAccessRequestResponsed(e);
        }
        private void OnAccessRequestResponsed(AccessRequestEventArgs e)
        {
            if (AccessRequestCompleted != null) AccessRequestCompleted(this, e);
        }
        #endregion ######################################################################################################################################


        #region  Internal > RemoteStartRequest
        /// <summary>
        ///     Order RemoteStart Request
        /// </summary>
        /// <param name="owner"></param>
        internal void RemoteStartRequest(object owner, string roomNo, string pwd, RemoteScreenMode screenMode)
        {
            // Room number and password go as strings; the screen mode is the int value of
            // RemoteScreenMode under "scr".
            JsonObjectCollection json = new JsonObjectCollection();
            json.Add(new JsonStringValue("rNo", roomNo));
            json.Add(new JsonStringValue("pwd", pwd));
            json.Add(new JsonNumericValue("scr", (int)screenMode));

            JsonUtility.GenerateIndentedJsonText = false;

            var header = new HeaderV1(owner)
            {
                TelegrameType = TelegramTypes.RequestTelegram,
                CommandCode = CommandCodes.RemoteStartReq,
                ResponseCode = 1
            };
            header.SetData(json, DataTypes.Json);

            SendData(header);
        }

        private void InternalRemoteStartReqResponsed(Header header)
        {
            var e = new CommandEventArgs(header);
            OnRemoteStartReqResponsed(e);
        }
        private void OnRemoteStartReqResponsed(CommandEventArgs e)
        {
            if (RemoteStartRequestCompleted != null) RemoteStartRequestCompleted(this, e);
        }
        #endregion ######################################################################################################################################


        #region  Internal > JoinScreenShareReqest
        /// <summary>
        ///     Order Join ScreenShare Request
        /// </summary>
        /// <param name="owner"></param>
        internal void JoinScreenShareRequest(object owner, string roomNo, string pwd)
        {
            // Same "rNo" and "pwd" keys as RemoteStartRequest but without a screen mode; the reply
            // raises JoinScreenShareCompleted.
            JsonObjectCollection json = new JsonObjectCollection();
            json.Add(new JsonStringValue("rNo", roomNo));
            json.Add(new JsonStringValue("pwd", pwd));

            JsonUtility.GenerateIndentedJsonText = false;

            var header = new HeaderV1(owner)
            {
                TelegrameType = TelegramTypes.RequestTelegram,
                CommandCode = CommandCodes.JoinScreenShare,
                ResponseCode = 1,

            };
            header.SetData(json, DataTypes.Json);

            SendData(header);
        }

        private void InternalJoinScreenShareResponsed(Header header)
        {
            var e = new CommandEventArgs(header);
            OnJoinRemoteShareResponsed(e);
        }
        private void OnJoinRemoteShareResponsed(CommandEventArgs e)
        {
            if (JoinScreenShareCompleted != null) JoinScreenShareCompleted(this, e);
        }
        #endregion ######################################################################################################################################


        #region  Internal > ScreenChange
        /// <summary>
        ///     Order ScreenChange
        /// </summary>
        /// <param name="owner"></param>
        internal void ScreenChangeRequest(object owner, RemoteScreenMode screenMode)
        {
            // Asks for a screen mode change; an incoming ScreenModeChange request arrives through
            // OnRequestReceived and raises ScreenModeChangeReceived.
            JsonObjectCollection json = new JsonObjectCollection();
            json.Add(new JsonNumericValue("scr", (int)screenMode));

            JsonUtility.GenerateIndentedJsonText = false;

            var header = new HeaderV1(owner)
            {
                TelegrameType = TelegramTypes.RequestTelegram,
                CommandCode = CommandCodes.ScreenModeChange,
                ResponseCode = 1
            };
            header.SetData(json, DataTypes.Json);

            SendData(header);
        }

        private void InternalScreenChangeResponsed(Header header)
        {
            var e = new CommandEventArgs(header);
            OnScreenChangeResponsed(e);
        }
        private void OnScreenChangeResponsed(CommandEventArgs e)
        {
            if (ScreenChangeCompleted != null) ScreenChangeCompleted(this, e);
        }
        #endregion ######################################################################################################################################


        #region  Internal > DisplayQuality
        /// <summary>
        ///     Order DisplayQuality
        /// </summary>
        /// <param name="owner"></param>
        internal void DisplayQuality(object owner, DispQualityMode dispQuality)
        {
            // Sends the quality as the int value of DispQualityMode under "dq"; a quality request
            // from the peer raises DisplayQualityReceived.
            JsonObjectCollection json = new JsonObjectCollection();
            json.Add(new JsonNumericValue("dq", (int)dispQuality));

            JsonUtility.GenerateIndentedJsonText = false;

            var header = new HeaderV1(owner)
            {
                TelegrameType = TelegramTypes.RequestTelegram,
                CommandCode = CommandCodes.DisplayQuality,
                ResponseCode = 1
            };

            header.SetData(json, DataTypes.Json);

            SendData(header);
        }

        private void InternalDisplayQualityResponsed(Header header)
        {
        }
        #endregion ######################################################################################################################################
        #endregion  Internal Dispatch Methods


        #region   Internal > Control Methods
        #region   ControlMouse
        /// <summary>
        ///     Order ControlMouse Request
        /// </summary>
        /// <param name="owner"></param>
        public void MouseControlRequest(object owner, ControlActions action, MouseButtons btn, Point p, int delta)
        {
            // Builds one mouse event: action, button, position, wheel delta and a mouse sequence
            // number.
            JsonObjectCollection json = new JsonObjectCollection();
            json.Add(new JsonNumericValue("act", (int)action));
            // MouseButtons is a flags enum, so several buttons held together are sent as one
            // combined int.
            json.Add(new JsonNumericValue("btn", (int)btn));
            json.Add(new JsonNumericValue("x", p.X));
            json.Add(new JsonNumericValue("y", p.Y));
            json.Add(new JsonNumericValue("delta", delta));
            // The sequence number is taken while the payload is built, so it follows the order in
            // which callers reach this line.
            json.Add(new JsonNumericValue("seq", NextMouseSequnce));

            JsonUtility.GenerateIndentedJsonText = false;

            var header = new HeaderV1(owner)
            {
                TelegrameType = TelegramTypes.RequestTelegram,
                CommandCode = CommandCodes.MouseControl,
                ResponseCode = 1
            };
            header.SetData(json, DataTypes.Json);

            SendData(header);
        }
        #endregion ################################################################################


        #region  ControlKey
        /// <summary>
        ///     Order ControlKey Request
        /// </summary>
        /// <param name="owner"></param>
        public void KeyboardControlRequest(object owner, ControlActions action, Keys key)
        {
            // Builds one keyboard event with the action, key and a keyboard sequence number.
            JsonObjectCollection json = new JsonObjectCollection();
            json.Add(new JsonNumericValue("act", (int)action));
            // The whole Keys value is cast, so any modifier bits combined into it (Shift, Control,
            // Alt) travel in the same int as the key code.
            json.Add(new JsonNumericValue("key", (int)key));
            json.Add(new JsonNumericValue("seq", NextKeyboardSequnce));

            JsonUtility.GenerateIndentedJsonText = false;

            var header = new HeaderV1(owner)
            {
                TelegrameType = TelegramTypes.RequestTelegram,
                CommandCode = CommandCodes.KeyboardControl,
                ResponseCode = 1
            };
            header.SetData(json, DataTypes.Json);

            SendData(header);
        }
        #endregion ################################################################################


        #region  Received Methods
        #region  Internal > Mouse
        /// <summary>
        /// Handles a mouse command sent by the peer. A failure while parsing the payload in
        /// MouseControlEventArgs or inside a MouseControlReceived handler is logged with the raw
        /// payload and swallowed, so base.OnRequestReceived still runs.
        /// </summary>
        private void InternalMouseControl(Header header)
        {
            try
            {
                var e = new MouseControlEventArgs(header);
                OnMouseControl(e);
            }
            catch (Exception ex)
            {
                LogUtil.Error("[ClientCommander.InternalControlKeyUp] Key Value Parse Fail...  KeyData:{0}  {1}", header.DataToString(), ex);
            }
        }

        protected void OnMouseControl(MouseControlEventArgs e)
        {
            if (MouseControlReceived != null)
                MouseControlReceived(this, e);
        }
        #endregion ########################################################################################


        #region  Internal > Key
        /// <summary>
        /// Keyboard counterpart of InternalMouseControl: a failure while parsing or handling is
        /// logged with the raw payload and does not leave OnRequestReceived.
        /// </summary>
        private void InternalKeyboardControl(Header header)
        {
            try
            {
                var e = new KeyboardControlEventArgs(header);
                OnKeyboardControl(e);
            }
            catch (Exception ex)
            {
                LogUtil.Error("[ClientCommander.InternalControlKeyDown] Key Value Parse Fail...  KeyData:{0}  {1}", header.DataToString(), ex);
            }
        }

        protected void OnKeyboardControl(KeyboardControlEventArgs e)
        {
            if (KeyboardControlReceived != null)
                KeyboardControlReceived(this, e);
        }
        #endregion ########################################################################################
        #endregion  Received Methods
        #endregion ######################################################################################################################################

        #region  Internal > Notify
        /// <summary>
        /// RemoteStartReq arriving as a notification: the peer is starting a remote session, as
        /// opposed to a reply to this client's own RemoteStartRequest.
        /// </summary>
        private void InternalRemoteStartReceived(Header header)
        {
            var e = new RemoteStartReqEventArgs(header);
            OnRemoteStartReceived(e);
        }
        protected void OnRemoteStartReceived(RemoteStartReqEventArgs e)
        {
            if (RemoteStartReceived != null)
                RemoteStartReceived(this, e);
        }

        /// <summary>
        /// DisplaySend arriving as a notification carries screen data; DisplayDataEventArgs reads
        /// it from the header.
        /// </summary>
        private void InternalDisplaySendReceived(Header header)
        {
            var e = new DisplayDataEventArgs(header);
            OnDisplaySendReceived(e);
        }
        protected void OnDisplaySendReceived(DisplayDataEventArgs e)
        {
            if (DisplayDataReceived != null)
                DisplayDataReceived(this, e);
        }


        /// <summary>
        /// ScreenModeChange arriving as a request from the peer; unlike the mouse and keyboard
        /// handlers there is no try/catch, so a parse or handler exception leaves OnRequestReceived
        /// before its base call.
        /// </summary>
        private void InternalScreenChangeReceived(Header header)
        {
            var e = new ScreenModeChangeEventArgs(header);
            OnScreenChangedReceived(e);
        }
        protected void OnScreenChangedReceived(ScreenModeChangeEventArgs e)
        {
            if (ScreenModeChangeReceived != null)
                ScreenModeChangeReceived(this, e);
        }


        /// <summary>
        /// DisplayQuality arriving as a request from the peer, raised as DisplayQualityReceived.
        /// </summary>
        private void InternalDisplayQualityReceived(Header header)
        {
            var e = new DisplayQualityEventArgs(header);
            OnDisplayQualityReceived(e);
        }
        protected void OnDisplayQualityReceived(DisplayQualityEventArgs e)
        {
            if (DisplayQualityReceived != null)
                DisplayQualityReceived(this, e);
        }
        #endregion ######################################################################################################################################

        #region  Events - Connection
        /// <summary>
        /// Routes replies to this client's own requests. Each case matches a request builder above
        /// by CommandCode. For example, a DisplaySend reply raises SendImageCompleted, while a
        /// DisplaySend notification raises DisplayDataReceived.
        /// </summary>
        protected override void OnResponseReceived(DataReceivedEventArgs e)
        {
            switch (e.ReceiveData.CommandCode)
            {
                    #region Response
                case CommandCodes.AccessRequest:
                    InternalAccessRequestResponsed(e.ReceiveData);
                    break;

                case CommandCodes.DisplaySessionAccess:
                    InternalDispAccessResposed(e.ReceiveData);
                    break;

                // A reply to RemoteStartRequest; the same code arriving as a notification goes to
                // InternalRemoteStartReceived instead.
                case CommandCodes.RemoteStartReq:
                    InternalRemoteStartReqResponsed(e.ReceiveData);
                    break;

                case CommandCodes.JoinScreenShare:
                    InternalJoinScreenShareResponsed(e.ReceiveData);
                    break;

                case CommandCodes.GetWatingRoomList:
                    InternalGetRemoteRoomList(e.ReceiveData);
                    break;

                case CommandCodes.ScreenModeChange:
                    InternalScreenChangeResponsed(e.ReceiveData);
                    break;

                // Acknowledges a SendDisplay call; it is not screen data.
                case CommandCodes.DisplaySend:
                    InternalSendImageResposed(e.ReceiveData);
                    break;

                case CommandCodes.DisplayQuality:
                    InternalDisplayQualityResponsed(e.ReceiveData);
                    break;
                    #endregion

                case CommandCodes.MouseControl: // 응답 필요없음...
                    break;

                case CommandCodes.KeyboardControl: // 응답 필요없음...
                    break;

                // Unknown codes are only logged with their enum name; Enum.GetName returns null
                // for a value that has no name, and the log line then shows nothing.
                default:
                    LogUtil.Warning("[ClientCommander.OnResponseReceived] Unknown Command Receive!!! : {0}", Enum.GetName(typeof(CommandCodes), e.ReceiveData.CommandCode));
                    break;
            }

            // The base handler runs after every switch case, including unknown codes, unless a
            // handler above has thrown.
            base.OnResponseReceived(e);
        }


        /// <summary>
        /// Routes telegrams that the server pushes without a prior request from this client; only
        /// RemoteStartReq and DisplaySend are recognised.
        /// </summary>
        protected override void OnNotificationReceived(DataReceivedEventArgs e)
        {
            switch (e.ReceiveData.CommandCode)
            {
                case CommandCodes.RemoteStartReq:
                    InternalRemoteStartReceived(e.ReceiveData);
                    break;

                case CommandCodes.DisplaySend:
                    InternalDisplaySendReceived(e.ReceiveData);
                    break;

                default:
                    LogUtil.Warning("[ClientCommander.OnNotificationReceived] Unknown Command Receive!!! : {0}", Enum.GetName(typeof(CommandCodes), e.ReceiveData.CommandCode));
                    break;
            }
            base.OnNotificationReceived(e);
        }


        /// <summary>
        /// Routes commands the peer asks this client to carry out: input injection, screen mode and
        /// quality.
        /// </summary>
        protected override void OnRequestReceived(DataReceivedEventArgs e)
        {
            switch (e.ReceiveData.CommandCode)
            {
                case CommandCodes.MouseControl:
                    InternalMouseControl(e.ReceiveData);
                    break;

                case CommandCodes.KeyboardControl:
                    InternalKeyboardControl(e.ReceiveData);
                    break;

                case CommandCodes.ScreenModeChange:
                    InternalScreenChangeReceived(e.ReceiveData);
                    break;

                case CommandCodes.DisplayQuality:
                    InternalDisplayQualityReceived(e.ReceiveData);
                    break;


                default:
                    LogUtil.Warning("[ClientCommander.OnRequestReceived] Unknown Command Receive!!! : {0}", Enum.GetName(typeof(CommandCodes), e.ReceiveData.CommandCode));
                    break;
            }

            base.OnRequestReceived(e);
        }


        /// <summary>
        /// The base class is initialised and receiving started before subscribers are told, so
        /// replies to anything a Connected handler sends are already being read.
        /// </summary>
        protected void OnConnected()
        {
            InitializeSocket();
            DataReceiveStart();

            if (Connected != null)
                Connected(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only raises ConnectFailed; it does not close or release the socket.
        /// </summary>
        private void OnConnectionFailed(NetExceptionArgs e)
        {
            if (ConnectFailed != null)
                ConnectFailed(this, e);
        }
        #endregion ######################################################################################################################################

        /// <summary>
        /// The finalizer clears the listed event subscriptions when the commander is collected.
        /// </summary>
        ~ClientCommander()           // destructor
        {
            SendImageCompleted = null;
            GetRemoteRoomListCompleted = null;
            AccessRequestCompleted = null;
            RemoteStartRequestCompleted = null;
            ScreenChangeCompleted = null;
            DisplayDataReceived = null;
            RemoteStartReceived = null;
            ScreenModeChangeReceived = null;
            MouseControlReceived = null;
            KeyboardControlReceived = null;
        }
    }
}
