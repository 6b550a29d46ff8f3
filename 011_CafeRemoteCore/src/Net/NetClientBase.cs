using CafeRemote.Core.Commanders.Events;
using CafeRemote.Core.Commands;
using CafeRemote.Core.Log;
using CafeRemote.Core.Net.Protocols;
using CafeRemote.RelayServer.Net.Events;

using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace CafeRemote.Core.Net
{
    /// <summary>
    /// 소켓 연결 기본 객체
    /// </summary>
    public class NetClientBase : IDisposable
    {
        #region Events

        /// <summary>
        /// 서버 확인 요청 수신.
        /// </summary>
        public event EventHandler<DataReceivedEventArgs> RequestReceived;

        /// <summary>
        /// 명령/신호(요청 API) 응답 수신.
        /// </summary>
        public event EventHandler<DataReceivedEventArgs> ResponseReceived;


        /// <summary>
        /// 서버로 부터 알림 수신.
        /// Notification Frame에서 D_Notify Type처리하고 알림 메세지 수신
        /// </summary>
        public event EventHandler<DataReceivedEventArgs> NotificationReceived;


        /// <summary>
        /// 데이터 송신 완료.
        /// </summary>
        public event EventHandler<CommandEventArgs> DataSendCompleted;

        /// <summary>
        /// 접속 끊김 발생.
        /// </summary>
        public event EventHandler<NetExceptionArgs> Disconnected;
        #endregion Events

        #region Properties

        /// <summary>
        /// Socket 정상 연결 여부 확인.
        /// </summary>
        public bool IsConnected
        {
            // Socket.Connected reflects the last completed IO, so this can stay true for a dropped
            // peer until a read or write fails.
            get { return _clientSock != null && _clientSock.Connected; }
        }

        /// <summary>
        /// 통신 쓰레드 시작(socket 이용) 유무
        /// </summary>
        public bool IsReading { get; set; } //ReceiveData 쓰레드의 수신 continue, stop으로 stream 메시지 수신 관리

        protected Socket ClientSocket { get { return _clientSock; } }

        /// <summary>
        /// Passed to Header.ReadData for every frame read; it defaults to 1024 bytes.
        /// </summary>
        public int ReceiveBufferSize { get; set; }

        public int ReceiveTimeout { get; set; }    //수신 Timeout (milisec)

        public int SendTimeout { get; set; }       //송신 Timeout (milisec)

        //송신 옵션
        protected bool IsAsyncWrite { get; set; }

        //[프로퍼티] IP정보
        public string IpEndPointAddress { get; private set; }
        #endregion Properties

        #region Definitions

        private Socket _clientSock;
        private Socket _dispSock;

        private NetworkStream _stream;

        private BinaryReader _reader; //Socket내 메소드 Read()는 Read data 직접 notify 방식 => 성능이슈 -> BinaryReader를 통하여 Thread에서 수신Data메시지/전문을 주기적으로 체크한다.
        private BinaryWriter _writer; //Socket내 메소드 Write()는 Write data 직접 notify 방식 => 한번에 추가 전체를 보냄 -> streaming으로 buffer에 저장하고, BinaryWirter에서 Thread에서 buffer를 체크하여 메시지/전문 송/수신한다.

        private Thread _receiveTrd;

        /// <summary>
        /// OnDisconnected(Exception) raises the event only while this is true and clears it once
        /// the event is raised.
        /// </summary>
        private bool _isConnected;

        /// <summary>
        /// constructor
        /// </summary>
        public NetClientBase()
        {
            IsReading = false;
            // Sends default to BeginWrite with a completion event; derived classes can switch to
            // the blocking writer.
            IsAsyncWrite = true;

            ReceiveBufferSize = 1024; //data수신량(1024) // byte 값
            ReceiveTimeout = 30000;
            SendTimeout = 30000; //milli. 초 // millisecc 설정
        }

        #endregion Definitions


        #region Methods
        /// <summary>
        /// 서버객체로부터 부여받은 Socket에 대한 처리.
        /// </summary>
        /// <param name="sock"></param>
        protected void SetSocket(Socket sock)  // Socket : 서버인스턴스 변수
        {
            // Releases the previous reader, writer, stream and socket before taking the new one;
            // InitializeSocket must follow to build the streams.
            InternalSocketClose();
            _clientSock = sock;     //_clientSock 변수에 넣는 작업
        }

        /// <summary>
        /// Socket 생성 이후 통신을 위한 Stream 및 BinaryReader/BinaryWriter 인스턴스 생성.
        /// _clientSock 시작 부분
        /// </summary>
        protected void InitializeSocket()
        {
            try
            {
                // RemoteEndPoint may be missing or not an IPEndPoint; that failure only logs,
                // leaves IpEndPointAddress as it was, and the streams are still created.
                IPEndPoint remote = _clientSock.RemoteEndPoint as IPEndPoint;
                IpEndPointAddress = remote.Address.ToString();
            }
            catch (Exception e)
            {
                LogUtil.Error("[AcceptedClient.AcceptedClient(Socket sock)] Find client address find fail... {0}", e);
            }

            // The reader and writer share this one stream, so closing either closes it; the socket
            // is closed separately in InternalSocketClose.
            _stream = new NetworkStream(_clientSock);
            _reader = new BinaryReader(_stream);
            _writer = new BinaryWriter(_stream);

            // Until this is true, OnDisconnected reports nothing, so a socket already down at this
            // point never raises Disconnected.
            _isConnected = _clientSock.Connected;
        }


        /// <summary>
        /// 연결종료. File Read write stop -> _clientsock, _reader, 등등의 변수 Close
        /// </summary>
        public virtual void Close()
        {
            // IsReading is cleared after the close, so only a call that finds it still set raises
            // the disconnect.
            InternalSocketClose();

            if (IsReading)
            {
                IsReading = false;
                OnDisconnected(new Exception("[NetClientBase.Close] Net Close!"));
            }
        }


        /// <summary>
        /// 송수신 쓰레드 종료 및 내부 IO Handle Dispose.
        /// </summary>
        public virtual void Dispose()
        {
            Close();

            // Handlers are removed only after Close, so its disconnect still reaches them, while
            // later pool or BeginWrite callbacks find no subscribers.
            Disconnected = null;
            RequestReceived = null;
            ResponseReceived = null;
            NotificationReceived = null;
            DataSendCompleted = null;
        }

        /// <summary>
        /// 상대방 호스트로 부터 초당 적정 수신 Data 양을 수신 하기 위한 쓰레드를 시작.
        /// </summary>
        /// <returns></returns>
        protected bool DataReceiveStart()
        {
            try
            {
                // Needs SetSocket to have run; with no socket the catch below closes everything
                // and reports a disconnect.
                if (!_clientSock.Connected)
                {
                    LogUtil.Warning("[NetBase.SetStream] Client is not connected!!");
                    return false;
                }

                ReceiveThreadStart();
                return true;
            }
            catch (Exception e)
            {
                LogUtil.Error("[NetBase.SetStram] Stream Set Ex:{0}", e);
                InternalSocketClose();
                OnDisconnected(e);
                return false;
            }
        }

        /// <summary>
        /// 지정한 Sock으로 부터 Thread수신시작(송수신 쓰레드 시작)
        /// #Thread는 송수신 개별적으로 필요하나 Sock은 1개만 있어도 양방향 통신으로 송수신 가능
        /// </summary>
        private void ReceiveThreadStart()
        {
            // A previous receive thread is stopped before a new one starts, so one client never
            // has two loops reading the same BinaryReader.
            if (_receiveTrd != null)
            {
                try
                {
                    _receiveTrd.Abort();
                    _receiveTrd = null;
                }
                catch (Exception e)
                {
                    LogUtil.Warning("[NetBase.DataReceiveStart] Thread Stop Fail.. Ex:{0}", e);
                }
            }

            try
            {
                _receiveTrd = new Thread(ReceiveDataProc); //Thread내 로직 실행
                // Threads start as foreground by default, so this one keeps the process alive
                // until its loop ends.
                _receiveTrd.Start();                    //동작 쓰레드 실행
            }
            catch (Exception e)
            {
                LogUtil.Error("[NetBase.DataReceiveStart] Thread Start Fail...Ex:{0}", e);
            }
        }

        /// <summary>
        /// _clientSock에 있는 메시지를 지속적으로 체크 수신 Buffer(1024) 체크
        /// Thread를 이용하여 Method 실행
        /// </summary>
        private void ReceiveDataProc()
        {
            // Set on the receive thread itself, so IsReading can still read false right after
            // DataReceiveStart returns.
            IsReading = true;

            try
            {
                Header header = null;
                // The loop ends when IsReading is cleared, the socket reports disconnected, or
                // ReadData throws.
                while (IsReading && IsConnected)
                {
                    // A new header for each frame, because its reference goes to the pool worker
                    // and must not be overwritten by the next read.
                    header = new HeaderV1(null); //수신한  Header 프로토콜을 HeaderV1방식을 이용하여 생성
                    header.ReadData(_reader, ReceiveBufferSize);// _clientSock.Connected = true, IsReading = true일경우 buffer에 수신 전문/메시지를 1024 byte만큼 가져옴

                    // Handlers run on pool threads, so frames can be handled out of order and
                    // while the next frame is being read.
                    ThreadPool.QueueUserWorkItem(DataReceiveHandle, new DataReceivedEventArgs(header)); //수신 이벤트 처리는 ThreadPool 워커쓰레드에서 진행
                }
            }
            catch (Exception e)
            {
                LogUtil.Error("[NetBase.ReceiveDataProc] Data Receive Fail. {0}", e);
            }
            finally
            {
                // On every exit, a normal stop included, the disconnect is reported before the
                // sockets are closed.
                IsReading = false;
                OnDisconnected(new Exception("[NetClientBase.ReceiveDataProc] DataReceive Stop!!"));
                try
                {
                    InternalSocketClose();
                }
                catch (Exception e)
                {
                    LogUtil.Error("[NetClientBase.ReceiveDataProc] Sock Close Error:{0}", e);
                }
            }
        }

        /// <summary>
        /// 메시지 수신시 이벤트를 발생하기 위한 내부 메소드.
        /// </summary>
        /// <param name="target"></param>
        private void DataReceiveHandle(object target)
        {
            OnDataReceived((DataReceivedEventArgs)target);
        }

        /// <summary>
        /// Data를 제작된 프로토콜을 이용하여 바이트형 배열인 데이터를 Stream에 Write한다.
        /// 상대방에게 Data를 송신.
        /// </summary>
        /// <param name="header"></param>
        public void SendData(Header header) //SendData에는 Header 기반의 프로토콜로 부터 송신한 전문을 생성하여 byte[] 배열로 송신
        {
            try
            {
                var body = header.ToBytes();
                // An empty frame is dropped with only a warning; neither a completion nor a
                // disconnect event follows.
                if (body == null || body.Length < 1)
                {
                    LogUtil.Warning("[NetClientBase.SendData] SendData Is Empty!  Header:{0}", header);
                    return;
                }

                if (IsAsyncWrite)
                {
                    lock (_stream)
                    {
                        // The header travels as the async state so the completion event can report
                        // which frame was sent.
                        _stream.BeginWrite(body, 0, body.Length, SendDataHandler, header);
                    }
                }
                else
                {
                    lock (_writer)
                    {
                        _writer.Write(body);
                        _writer.Flush();
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.Warning("[NetClientBase.SendData] Data Send Fail...  Ex:{0}", e);
                // Any send failure, including a stream already closed, is reported as a
                // disconnect.
                OnDisconnected(e);
            }
        }

        /// <summary>
        /// BeginWrite에 대한 callback Method. stream에 Write된 데이터 전송 완료를 Callback.
        /// </summary>
        /// <param name="ar">비동기 완료에 대한 Callback을 위한 인터페이스</param>
        private void SendDataHandler(IAsyncResult ar)
        {
            try
            {
                // Runs on an IO completion thread; _stream may already be null after a close,
                // which lands in the NullReferenceException branch.
                _stream.Flush();
                _stream.EndWrite(ar);

                Header header = ar.AsyncState as Header;
                OnSendDataCompleted(header);
            }
            catch (NullReferenceException nre)
            {
                LogUtil.Error("[NetClientBase.SendDataHandler] Null Ref - _stream:{0} Ex:{1}", _stream, nre);
                // The disconnect is raised only while the socket still reports connected, and
                // before the socket is closed.
                if (IsConnected)
                {
                    OnDisconnected(nre);
                    InternalSocketClose();
                }
            }
            catch (Exception e)
            {
                LogUtil.Error("[NetClientBase.SendDataHandler] Data Write Error : {0}", e);
                if (IsConnected)
                {
                    OnDisconnected(e);
                    InternalSocketClose();
                }
            }
        }

        /// <summary>
        /// Send된 데이터에 대한 완료 Callback.
        /// </summary>
        /// <param name="header">완료된 Header Data</param>
        protected virtual void OnSendDataCompleted(Header header)
        {
            if (DataSendCompleted != null)
            {
                CommandEventArgs eventArgs = new CommandEventArgs();
                // The sent header is passed to handlers through Tag.
                eventArgs.Tag = header;
                DataSendCompleted(this, eventArgs); // 이벤트가 발생되면 GUI에서 eventhandler 실행
            }
        }

        #endregion Methods

        #region Internal Processes

        /// <summary>
        /// 소켓 및 스트림에 대한 Disconnect 처리.
        /// </summary>
        protected virtual void InternalSocketClose()
        {
            // Each resource closes in its own try, so one failure does not stop the rest; a field
            // is set to null only when its close succeeds.
            if (_reader != null)
            {
                try
                {
                    _reader.Close();
                    _reader = null;
                }
                catch (Exception e)
                {
                    LogUtil.Warning("[NetBase.InternalDisconnectSocket] BinaryReader Close Fail... {0}", e);
                }
            }

            if (_writer != null)
            {
                try
                {
                    _writer.Close();
                    _writer = null;
                }
                catch (Exception e)
                {
                    LogUtil.Warning("[NetBase.InternalDisconnectSocket] BinaryWriter Close Fail... {0}", e);
                }
            }

            if (_stream != null)
            {
                try
                {
                    _stream.Close();
                    _stream = null;
                }
                catch (Exception e)
                {
                    LogUtil.Warning("[NetBase.InternalDisconnectSocket] Stream Close Fail... {0}", e);
                }
            }

            try
            {
                if (_clientSock != null)
                {
                    _clientSock.Close();
                    _clientSock = null;
                }
            }
            catch (Exception e)
            {
                LogUtil.Warning("[NetBase.InternalDisconnectSocket] TcpClient Close Fail... {0}", e);
            }

            // The receive thread is not joined here; only IsReading is cleared, and only while the
            // thread's state is Running.
            if (_receiveTrd != null)
            {
                try
                {
                    if (_receiveTrd.ThreadState == ThreadState.Running)
                        IsReading = false;
                }
                catch (Exception e)
                {
                    LogUtil.Warning("[NetBase.InternalDisconnectSocket] Receive Socket Fail... {0}", e);
                }
            }
        }

        /// <summary>
        /// Call acceptedClient Delegate OnDataReceived 수신 Data 유형에 따른 처리 호출.
        /// </summary>
        /// <remarks>
        /// Type : auto - Request : 상대방에게 데이터 전달 요구
        ///                       - Response : Request 요구에 대한 응답(요구 처리 완료 포함)
        ///                       - Notification : 상대방에게 일방적인 정보 전송
        /// ModType : 전체송신, 선택송신, 통보, 응답
        /// </remarks>
        private void OnDataReceived(DataReceivedEventArgs e) //AccepedClient에 있는 OnDataReceived eventhandler 호출
        {
            var dataType = e.ReceiveData.TelegrameType;

            // Frames are dispatched by TelegMode; a frame with any other mode is dropped without
            // an event.
            switch (e.ReceiveData.TelegMode)
            {
                case TelegramTypes.D_Request:
                    OnRequestReceived(e);
                    break;
                case TelegramTypes.D_Response:
                    OnResponseReceived(e); //AcceptedClient에서 OnResponseReceived() void 형태로 GUI에서 eventhandler를 받는다 => 이벤트 발생
                    break;
                case TelegramTypes.D_Notify:
                    OnNotificationReceived(e);
                    break;

                default:
                    break;
            }
        }



        /// <summary>
        /// 상대방의 Sock 정보 수신 완료(명령 수신) 이벤트 발생.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnRequestReceived(DataReceivedEventArgs e)
        {
            if (RequestReceived != null)
                RequestReceived(this, e);
        }

        /// <summary>
        /// 상대방의 Sock 정보 수신 완료(알림 수신) 이벤트 발생.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnNotificationReceived(DataReceivedEventArgs e)
        {
            if (NotificationReceived != null) //NotificationReceived 메시지를 수신할 경우
                NotificationReceived(this, e);
        }

        /// <summary>
        /// 내가 보낸 명령/요청에 대한 상대방의 회신이 Sock으로 수신 되었을 경우.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnResponseReceived(DataReceivedEventArgs e)
        {
            if (ResponseReceived != null)
                ResponseReceived(this, e); //ResponseReceived에 있는 eventhandler 호출
        }

        /// <summary>
        /// 접속 끊김 발생에 대한 Callback Handler.
        /// </summary>
        /// <param name="ex"></param>
        protected virtual void OnDisconnected(Exception ex)
        {
            // Once the event is raised, the cleared flag stops any later call from raising the
            // event again.
            if (_isConnected)
            {
                _isConnected = false;
                OnDisconnected(new NetExceptionArgs(ex));
            }
        }

        /// <summary>
        /// 접속 끊김 발생에 대한 Callback Handler.
        /// </summary>
        /// <param name="arg"></param>
        protected virtual void OnDisconnected(NetExceptionArgs arg)
        {
            // Raised on whichever thread found the loss: the receive thread, an IO completion
            // thread, or the thread calling Close or SendData.
            if (Disconnected != null)
                Disconnected(this, arg);
        }

        #endregion Internal Processes
    }
}
