/*
 * Abstract base for one TCP connection that frames commands as an eight-byte length, a one-byte
 * header length, a versioned header and a text or binary body. Either it connects as a client, in
 * blocking or BeginConnect style with optional SSL client authentication, or it wraps a socket
 * that is already connected. Receive reads one frame per call, parses the header by version and
 * raises CommandReceived. Sends go out through BeginSend or SslStream.BeginWrite; the SSL path
 * goes through a synchronized queue drained by a single sender thread, which starts the next write
 * only after the previous callback has cleared a busy flag. File transfers run on their own
 * threads over the same socket or SslStream, and Close tears down the stream and socket and raises
 * Disconnected once until the next successful connect.
 */
using System.IO.Compression;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Net.Sockets;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Text;
using System.Threading;

using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;
using Dorverix.CafeMessenger.Core.Data;
using Dorverix.CafeMessenger.Core.Properties;
using Dorverix.CafeMessenger.Log;
using Dorverix.Log;

namespace Dorverix.CafeMessenger.Core.Net
{
	/// <summary>
	/// 네트워크를 통한 송/수신 기능을 제공한다.
	/// </summary>
	public abstract class NetworkCore : IDisposable
	{
		#region Const

		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// 소켓 송신 루틴의 인터리브 기본 시간
		/// </summary>
		private const int DefaultSend_SleepTime = 4;
		/// <summary>
		/// 소켓 수신 루틴의 인터리브 기본 시간
		/// </summary>
		private const int DefaultReceive_SleepTime = 4;
		/// <summary>
		/// 소켓 송신 루틴의 타임아웃 기본 밀리초
		/// </summary>
		private const int DefaultSendTimeOut = 300000;	// 5분
		/// <summary>
		/// 소켓 수신 루틴의 타임아웃 기본 밀리초
		/// </summary>
		private const int DefaultReceiveTimeOut = 300000;	// 5분
		/// <summary>
		/// Milliseconds the SSL sender thread sleeps on each pass of its queue loop, whether or not
		/// it sent anything.
		/// </summary>
		private const int SSL_THREAD_SLEEP = 1;
		//////////////////////////////////////////////////////////////////////////

		#endregion //const

		#region Event

		/// <summary>
		/// 원격지 호스트에 연결이 되었을 때 발생한다.
		/// </summary>
		public event EventHandler Connected;
		/// <summary>
		/// 원격지 호스트에 연결이 끊겼을 때 발생한다.
		/// </summary>
		public event EventHandler Disconnected;
		/// <summary>
		/// 원격지 호스트에 연결을 실패했을 때 발생한다.
		/// </summary>
		public event EventHandler<ErrorEventArgs> ConnectFailure;
		/// <summary>
		/// 원격지 호스트에 명령 전문을 전송하였을 때 발생한다.
		/// </summary>
		public event EventHandler<CommandCoreEventArgs> CommandSended;
		/// <summary>
		/// 원격지 호스트에 명령 전문을 전송하지 못했을 때 발생한다.
		/// </summary>
		public event EventHandler<CommandErrorEventArgs> CommandSendFailure;
		/// <summary>
		/// 원격지 호스트로부터 명령 전문을 수신하였을 때 발생한다.
		/// </summary>
		public event EventHandler<CommandCoreEventArgs> CommandReceived;
		/// <summary>
		/// 원격지 호스트로부터 명령 전문을 수신할 수 없을 때 발생한다.
		/// </summary>
		public event EventHandler<ErrorEventArgs> ReceiveFailure;

		#endregion //event

		#region Declare

		/// <summary>
		/// 네트워크 이름
		/// </summary>
		private string _name;
		/// <summary>
		/// 소켓 객체
		/// </summary>
		protected Socket _socket;
		/// <summary>
		/// SslStream 객체
		/// </summary>
		protected SslStream _ssl;
		/// <summary>
		/// IP 정보
		/// </summary>
		private IpInfo _ipInfo;
		/// <summary>
		/// 네트워크 동작모드
		/// </summary>
		private NetworkMode _networkMode;
		/// <summary>
		/// 연결 여부
		/// </summary>
		private bool _isConnected;
		/// <summary>
		/// 접속 시작하여 연결이 이루어졌는가? 
		/// </summary>
		private bool _areadyAsyncConnect;

		/// <summary>
		/// 사용 인코딩 타입
		/// </summary>
		private string _codePage;
		/// <summary>
		/// 송신 타임 아웃
		/// </summary>
		private readonly int _sendTimeOut;
		/// <summary>
		/// 수신 타임 아웃
		/// </summary>
		private readonly int _receiveTimeOut;
		/// <summary>
		/// 송신 가능 상태
		/// </summary>
		private bool _isRunSender;
		/// <summary>
		/// 수신 가능 상태
		/// </summary>
		private bool _isRunReceiver;
		/// <summary>
		/// 로그 기록기
		/// </summary>
		private ILog _logWriter;
		/// <summary>
		/// 연결 종료 여부 (외부와의 접속이 끊어진 경우에 True 된다.)
		/// </summary>
		private bool _isDisconnected;
		/// <summary>
		/// Busy flag for the SSL queue. SendCommandSSL sets it before starting a write, and
		/// SetSending(false) clears it after EndWrite or after a failure. The sender thread
		/// dequeues only while it is false, so at most one queued BeginWrite is in flight on the
		/// SslStream.
		/// </summary>
		private bool _sendingCommandSSL;
		/// <summary>
		/// Thread running the parameterless SendCommandSSL loop; it is created by
		/// StartSslSenderThread.
		/// </summary>
		private Thread _sendThreadSSL;
		/// <summary>
		/// Loop flag for the SSL sender thread. Close and OnDisconnected clear it so the thread
		/// leaves its loop after its current sleep.
		/// </summary>
		private bool _isRunSenderSSL;

		#endregion

		#region Props

		/// <summary>
		/// 원격지 호스트에 연결이 되었을 때 발생한다.
		/// </summary>
		protected virtual void OnConnected() { if ( this.Connected != null )  this.Connected( this, EventArgs.Empty ); }
		/// <summary>
		/// 원격지 호스트에 연결이 끊겼을 때 발생한다.
		/// </summary>
		protected virtual void OnDisconnected() { IsRunSenderSSL = false; if ( _commandQueueSSL != null )  _commandQueueSSL.Clear(); if ( this.Disconnected != null )  this.Disconnected( this, EventArgs.Empty ); }
		/// <summary>
		/// 원격지 호스트에 연결을 실패했을 때 발생한다.
		/// </summary>
		protected virtual void OnConnectFailure( ErrorEventArgs e ) { if ( this.ConnectFailure != null )  this.ConnectFailure( this, e ); }
		/// <summary>
		/// 원격지 호스트에 명령 전문을 전송하였을 때 발생한다.
		/// </summary>
		protected virtual void OnCommandSended( CommandCoreEventArgs e ) { if ( this.CommandSended != null )  this.CommandSended( this, e ); }
		/// <summary>
		/// 원격지 호스트에 명령 전문을 전송하지 못했을 때 발생한다.
		/// </summary>
		protected virtual void OnCommandSendFailure( CommandErrorEventArgs e ) { if ( this.CommandSendFailure != null )  this.CommandSendFailure( this, e ); }
		/// <summary>
		/// 원격지 호스트로부터 명령 전문을 수신하였을 때 발생한다.
		/// </summary>
		protected virtual void OnCommandReceived( CommandCoreEventArgs e ) { if ( this.CommandReceived != null )  this.CommandReceived( this, e ); }
		/// <summary>
		/// 원격지 호스트로부터 명령 전문을 수신할 수 없을 때 발생한다.
		/// </summary>
		protected virtual void OnReceiveFailure( ErrorEventArgs e ) { if ( this.ReceiveFailure != null )  this.ReceiveFailure( this, e ); }
		/// <summary>
		/// 네트워크 이름
		/// </summary>
		public string Name
		{
			get { return _name; }
			// Setting the name also rebuilds the log source name, so for a subclass named
			// ClientNet and a Name of "A" the logs carry "ClientNet[A]".
			protected set
			{
				_name = value;
				this._logName = this.GetType().Name + "[" + _name + "]";
			}
		}
		/// <summary>
		/// IPEndPoint 멤버가 설정되어 있는가?
		/// </summary>
		public bool HasIPEndPoint { get { return _ipInfo.HasIPEndPoint; } }
		/// <summary>
		/// IP 주소
		/// </summary>
		public string Address { get { return _ipInfo.Address; } }
		/// <summary>
		/// 포트 주소
		/// </summary>
		public int Port { get { return _ipInfo.Port; } }
		/// <summary>
		/// 네트워크 동작모드
		/// </summary>
		public NetworkMode NetworkMode { get { return _networkMode; } }
		/// <summary>
		/// 현재 연결 여부
		/// 서버모드의 경우 연결 이벤트가 발생하더라도 연결 여부를 변화시키지 않는다.
		/// </summary>
		public bool IsConnected
		{
			// The connection counts as live only with a mode other than None, a socket, the
			// internal flag and Socket.Connected all true; Socket.Connected only reflects the last
			// operation, so a dropped peer shows up after the next failed I/O.
			get
			{
				if ( NetworkMode == NetworkMode.None )
					return false;

				if ( _socket == null )
					return false;

				return (_isConnected && _socket.Connected);
			}
			protected set
			{
				// Only Client mode stores the new value. In other modes the flag keeps whatever
				// the constructor took from the accepted socket, so InternalConnected and
				// InternalDisconnected do not change it there.
				if ( NetworkMode == NetworkMode.Client )
				{
					if ( _isConnected != value )
					{
						_isConnected = value;
					}
				}
				// Every assignment, in any mode, also ends a pending asynchronous connect, so the
				// connect success, failure and disconnect paths all clear that guard as a side
				// effect.
				this.AreadyAsyncConnect = false;
			}
		}
		/// <summary>
		/// 다른 호스트에 대건 비동기 Socket.BeginConnect() 호출을 하여 응답이 오지 않은 상태인가?
		/// </summary>
		protected bool AreadyAsyncConnect
		{
			// True from the start of ConnectAsync until its callback finishes; ConnectAsync
			// returns at once while it is set, so only one BeginConnect is outstanding.
			get { return _areadyAsyncConnect; }
			private set { _areadyAsyncConnect = value; }
		}
		/// <summary>
		/// 현재 연결 소켓에서 사용하는 인코딩
		/// </summary>
		public string CodePage
		{
			get { return _codePage; }
			set
			{
				_codePage = value;
			}
		}
		/// <summary>
		/// 송신 타임 아웃
		/// </summary>
		public int SendTimeOut { get { return _sendTimeOut; } }
		/// <summary>
		/// 수신 타임 아웃
		/// </summary>
		public int ReceiveTimeOut { get { return _receiveTimeOut; } }
		/// <summary>
		/// 송신 스레드 실행 여부
		/// </summary>
		public bool IsRunSender { get { return _isRunSender; } protected set { _isRunSender = value; } }
		/// <summary>
		/// 수신 스레드 실행 여부
		/// </summary>
		public bool IsRunReceiver { get { return _isRunReceiver; } protected set { _isRunReceiver = value; } }
		/// <summary>
		/// 소켓 통신시 SSL을 사용할 것인가? ( 기본값은 False 이다. SSL을 사용할 경우 반드시 Listen 핸들러에서 이 값을 True로 설정해주어야 한다. )
		/// </summary>
		public bool UseSsl { get; set; }
		/// <summary>
		/// Commands waiting for the SSL sender thread. Queue.Synchronized makes single Enqueue and
		/// Dequeue calls thread-safe, and Close and OnDisconnected clear it, which drops any sends
		/// still pending.
		/// </summary>
		private Queue _commandQueueSSL = Queue.Synchronized( new Queue() );
		/// <summary>
		/// Serializes StartSslSenderThread so that concurrent enqueuers cannot both see the flag as
		/// false and start two sender threads.
		/// </summary>
		private readonly object SslSendLocker = new object();
		/// <summary>
		/// SSL Send 스레드 실행여부
		/// </summary>
		public bool IsRunSenderSSL { get { return _isRunSenderSSL; } private set { _isRunSenderSSL = value; } }
		/// <summary>
		/// 로그 기록기
		/// </summary>
		public ILog LogWriter { get { return _logWriter; } set { _logWriter = value; } }
		/// <summary>
		/// 기록된 로그 이름
		/// </summary>
		public string OutputLogName { get { return _logName; } }
		/// <summary>
		/// Stays empty until Name is set, so logs written before that carry no source name.
		/// </summary>
		private string _logName = string.Empty;
		
		#endregion

		#region Constructor & Destructor

		/// <summary>
		/// NetworkCore 클래스 생성자
		/// 타임아웃을 지정하지 않으면 기본값(5분)을 사용한다.
		/// </summary>
		protected NetworkCore( NetworkMode netMode, IpInfo ipInfo, int sendTimeout, int receiveTimeout )
		{
			// Main constructor for an unconnected instance; the connection is opened later by
			// Connect or ConnectAsync using the stored address.
			_networkMode = netMode;
			_ipInfo = ipInfo;
			_isConnected = false;
			_codePage = Resources.CodePage;
			_sendTimeOut = sendTimeout;
			_receiveTimeOut = receiveTimeout;
			// Initialize is virtual and runs here, so an override executes before the derived
			// constructor's own body has set its fields.
			this.Initialize();
		}
		/// <summary>
		/// Uses the five-minute defaults, 300000 ms, for both socket timeouts.
		/// </summary>
		protected NetworkCore( NetworkMode netMode, IpInfo ipInfo )
			: this( netMode, ipInfo, DefaultSendTimeOut, DefaultReceiveTimeOut )
		{
		}
		protected NetworkCore( NetworkMode netMode, string address, string port )
			: this( netMode, new IpInfo( address, port ) )
		{
		}
		protected NetworkCore( NetworkMode netMode, string address, int port )
			: this( netMode, new IpInfo( address, port ) )
		{
		}
		protected NetworkCore( NetworkMode netMode, string address, string port, int sendTimeout, int receiveTimeout )
			: this( netMode, new IpInfo( address, port ), sendTimeout, receiveTimeout )
		{
		}
		protected NetworkCore( NetworkMode netMode, string address, int port, int sendTimeout, int receiveTimeout )
			: this( netMode, new IpInfo( address, port ), sendTimeout, receiveTimeout )
		{
		}
		/// <summary>
		/// Wraps a socket that is already connected, such as one returned by Accept; the address
		/// and port are taken from its remote endpoint, which must be an IPEndPoint for the cast to
		/// succeed.
		/// </summary>
		protected NetworkCore( NetworkMode netMode, Socket socket )
		{
			_networkMode = netMode;
			_socket = socket;

			IPEndPoint ipe = (IPEndPoint)socket.RemoteEndPoint;
			_ipInfo = new IpInfo( ipe.Address.ToString(), ipe.Port );
			// Seeds the connection flag from the socket, since the IsConnected setter ignores
			// assignments outside Client mode.
			_isConnected = socket.Connected;
			_codePage = Resources.CodePage;
			_sendTimeOut = DefaultSendTimeOut;
			_receiveTimeOut = DefaultReceiveTimeOut;
			this.Initialize();
		}
		/// <summary>
		/// The finalizer detaches every handler before Dispose, so the Close it triggers logs the
		/// disconnect but raises no event to subscribers.
		/// </summary>
		~NetworkCore()
		{
			Connected = null;
			Disconnected = null;
			ConnectFailure = null;
			CommandSended = null;
			CommandSendFailure = null;
			CommandReceived = null;
			ReceiveFailure = null;

			Dispose();
		}

		#endregion //Constructor & Destructor

		/// <summary>
		/// 객체 초기화
		/// </summary>
		protected virtual void Initialize() { this.IsRunSender = false; this.IsRunReceiver = false; }
		/// <summary>
		/// 소켓과 자원을 정리한다.
		/// </summary>
		public virtual void Dispose()
		{
			// Dispose only closes; InternalDisconnected's guard keeps a later call from the
			// finalizer from logging a second disconnect, as long as no reconnect happened in
			// between.
			Close();
		}
		/// <summary>
		/// 설정된 인코딩을 반환한다.
		/// </summary>
		private Encoding GetEncoding()
		{
			// Both directions use UTF-8; the CodePage property is not consulted here.
			return Encoding.UTF8;
		}
		/// <summary>
		/// 새로운 소켓 개체를 생성하고 Blocking Mode로 설정한다.
		/// </summary>
		protected void CreateSocket()
		{
			// 기존 소켓을 닫는다.
			if ( _socket != null )
			{
				// Any previous socket is closed before a replacement is created, so a reconnect
				// does not leave the old connection open.
				_socket.Close();
				_socket = null;
			}
			// 새로운 Socket을 생성한다.
			_socket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );

			// These timeouts, in milliseconds, bound only synchronous Send and Receive calls; the
			// Begin/End operations are not affected by them.
			this._socket.ReceiveTimeout = this.ReceiveTimeOut;
			this._socket.SendTimeout = this.SendTimeOut;

			LogCode tempCode = LogCode.Info_CreateSocket;
			string tempSubject = LogMessage.GetLogSubject( tempCode );
			string tempMessage = LogMessage.GetLogMessage( tempCode, ReceiveTimeOut, SendTimeOut );

			// Logged at level 5 with both timeout values in the message.
			this.WriteLog( tempCode, 5, tempSubject, tempMessage, null );
		}

		/// <summary>
		/// 데이터를 송수신하는 스레드를 시작한다.
		/// Note! Listen에서 정상적으로 Accept이 완료되면 자동으로 실행된다.
		/// </summary>
		/// <returns>생성과 시작이 성공적이었으면 true, 실패했으면 false를 반환</returns>
		public virtual bool StartSender()
		{
			// The base sender does nothing and reports failure; derived classes supply the thread
			// that calls the send methods.
			bool result = false;
			return result;
		}

		/// <summary>
		/// 데이터를 수신하기 위한 스레드를 시작한다.
		/// Note! Listen에서 정상적으로 Accept이 완료되면 자동으로 실행된다.
		/// </summary>
		/// <returns>생성과 시작이 성공적이었으면 true, 실패했으면 false를 반환</returns>
		public virtual bool StartReceiver()
		{
			// The base receiver does nothing and reports failure; a derived class's thread is
			// expected to call Receive repeatedly, and the file processes call this after a
			// transfer to resume reading commands.
			bool result = false;
			return result;
		}

		/// <summary>
		/// 원격지 호스트에 연결을 시도한다.
		/// </summary>
		public void Connect()
		{
			// Reconnects to the address stored at construction or by the last Connect or
			// ConnectAsync that had a valid endpoint.
			Connect( this._ipInfo );
		}
		/// <summary>
		/// 원격지 호스트에 연결을 시도한다.
		/// </summary>
		/// <param name="address">IP 주소 문자열</param>
		/// <param name="port">포트 번호</param>
		public void Connect( String address, int port )
		{
			Connect( new IpInfo( address, port ) );
		}
		/// <summary>
		/// 원격지 호스트에 연결을 시도한다.
		/// </summary>
		/// <param name="address">IP 주소 문자열</param>
		/// <param name="port">포트 번호</param>
		public void Connect( String address, string port )
		{
			Connect( new IpInfo( address, port ) );
		}
		/// <summary>
		/// 원격지 호스트에 연결을 시도한다.
		/// </summary>
		/// <param name="ipInfo">IP 정보</param>
		public void Connect( IpInfo ipInfo )
		{
			// 유효성 검사
			if ( ipInfo.HasIPEndPoint )
			{
				// The stored address is replaced only when the new one resolves to an endpoint;
				// otherwise nothing is attempted, the flag is cleared in Client mode and no event
				// is raised.
				_ipInfo = ipInfo;
				Connect( _ipInfo.GetIPEndPoint() );
			}
			else
			{
				this.IsConnected = false;
			}
		}
		/// <summary>
		/// 원격지 호스트에 연결을 시도한다.
		/// </summary>
		/// <param name="endPoint">네트워크 주소와 서비스 포트 번호를 결합시킨 정보</param>
		public void Connect( IPEndPoint endPoint )
		{
			// Both guards return without raising any event, so a repeated call on a live
			// connection, or a call in server mode, is silently ignored.
			if ( IsConnected )
				return;

			if ( NetworkMode != NetworkMode.Client )
				return;

			ErrorEventArgs error = new ErrorEventArgs();

			try
			{
				// CreateSocket closes the previous socket first, so a failed attempt leaves a
				// fresh, unconnected socket in the field.
				CreateSocket();
				_socket.Connect( endPoint );
				if ( UseSsl )
				{
					// Passing false for ownsSocket means disposing the SslStream does not close
					// the socket; Close closes the two separately.
					var nsStream = new NetworkStream( _socket, false );
					_ssl = new SslStream( nsStream, false, new RemoteCertificateValidationCallback( ValidateServerCertificate ), null );
					// The stored address string is sent as the target host and is what the server
					// certificate's name is checked against in ValidateServerCertificate.
					_ssl.AuthenticateAsClient( _ipInfo.Address );
				}

				// Reached only after the TCP connect and, with SSL, the handshake both succeed; a
				// handshake failure is not in the listed catches and lands in the general
				// Exception handler.
				error.SetHasError( false );
			}
			catch ( ArgumentNullException ane )
			{
				error.SetHasError( true );
				error.SetError( ane.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_ArgumentNull;
				error.Exception = ane;
			}
			catch ( SocketException se )
			{
				error.SetHasError( true );
				error.SetError( SocketExceptionProcess( se ) );
				error.Remarks = Resources.ExpRmk_SocketConnect_Socket;
				error.Exception = se;
			}
			catch ( ObjectDisposedException ode )
			{
				error.SetHasError( true );
				error.SetError( ode.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_ObjectDisposed;
				error.Exception = ode;
			}
			catch ( SecurityException se )
			{
				error.SetHasError( true );
				error.SetError( se.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_Security;
				error.Exception = se;
			}
			catch ( InvalidOperationException ioe )
			{
				error.SetHasError( true );
				error.SetError( ioe.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_InvalidOperation;
				error.Exception = ioe;
			}
			catch ( Exception ex )
			{
				error.SetHasError( true );
				error.SetError( ex.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_ObjectDisposed;
				error.Exception = ex;
			}
			finally
			{
				// On success the disconnect guard is reset so the next Close raises Disconnected
				// again, then InternalConnected sets the flag and raises Connected; on failure
				// ConnectFailure is raised with the collected error.
				if ( !error.HasError )
				{
					this._isDisconnected = false;
					this.InternalConnected();
				}
				else
				{
					this.InternalConnectFailure( error, Resources.ExpLoc_Connect );
				}
			}
		}

		/// <summary>
		/// 원격지 호스트에 비동기 연결을 시도한다.
		/// </summary>
		public void ConnectAsync()
		{
			ConnectAsync( this._ipInfo );
		}
		/// <summary>
		/// 원격지 호스트에 비동기 연결을 시도한다.
		/// </summary>
		/// <param name="address">IP 주소 문자열</param>
		/// <param name="port">포트 번호</param>
		public void ConnectAsync( String address, int port )
		{
			ConnectAsync( new IpInfo( address, port ) );
		}
		/// <summary>
		/// 원격지 호스트에 비동기 연결을 시도한다.
		/// </summary>
		/// <param name="address">IP 주소 문자열</param>
		/// <param name="port">포트 번호</param>
		public void ConnectAsync( String address, string port )
		{
			ConnectAsync( new IpInfo( address, port ) );
		}
		/// <summary>
		/// 원격지 호스트에 비동기 연결을 시도한다.
		/// </summary>
		/// <param name="ipInfo">IP 정보</param>
		public void ConnectAsync( IpInfo ipInfo )
		{
			// 유효성 검사
			if ( ipInfo.HasIPEndPoint )
			{
				_ipInfo = ipInfo;
				ConnectAsync( _ipInfo.GetIPEndPoint() );
			}
			else
			{
				this.IsConnected = false;
			}
		}
		/// <summary>
		/// 원격지 호스트에 비동기 연결을 시도한다.
		/// </summary>
		/// <param name="endPoint">네트워크 주소와 서비스 포트 번호를 결합시킨 정보</param>
		public void ConnectAsync( IPEndPoint endPoint )
		{
			// An outstanding BeginConnect makes further calls return at once; unlike Connect, an
			// already live connection is not checked here.
			if ( this.AreadyAsyncConnect )
				return;

			if ( this.NetworkMode != NetworkMode.Client )
				return;

			ErrorEventArgs error = new ErrorEventArgs();

			try
			{
				// Set before the socket is created so that a second call made meanwhile is turned
				// away by the guard above.
				this.AreadyAsyncConnect = true;

				CreateSocket();

				// 비동기 동기화 콜백에 대한 이벤트 핸들러를 등록한다.
				_socket.BeginConnect( endPoint, new AsyncCallback( this.ConnectAsyncCallback ), _socket );
				
				error.SetHasError( false );
			}
			catch ( ArgumentNullException ane )
			{
				error.SetHasError( true );
				error.SetError( ane.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_ArgumentNull;
				error.Exception = ane;
			}
			catch ( SocketException se )
			{
				error.SetHasError( true );
				error.SetError( SocketExceptionProcess( se ) );
				error.Remarks = Resources.ExpRmk_SocketConnect_Socket;
				error.Exception = se;
			}
			catch ( ObjectDisposedException ode )
			{
				error.SetHasError( true );
				error.SetError( ode.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_ObjectDisposed;
				error.Exception = ode;
			}
			catch ( SecurityException se )
			{
				error.SetHasError( true );
				error.SetError( se.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_Security;
				error.Exception = se;
			}
			catch ( InvalidOperationException ioe )
			{
				error.SetHasError( true );
				error.SetError( ioe.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_InvalidOperation;
				error.Exception = ioe;
			}
			catch ( Exception ex )
			{
				error.SetHasError( true );
				error.SetError( ex.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_InvalidOperation;
				error.Exception = ex;
			}
			finally
			{
				// Stays true only if BeginConnect was issued; on failure the guard is cleared, and
				// InternalConnectFailure clears it again through the IsConnected setter.
				this.AreadyAsyncConnect = !error.HasError;
				if ( error.HasError )
				{
					this.InternalConnectFailure( error, Resources.ExpLoc_ConnectAsync );
				}
			}
		}
		/// <summary>
		/// ConnectAsync()에 대한 콜백 함수
		/// </summary>
		private void ConnectAsyncCallback( IAsyncResult ar )
		{
			ErrorEventArgs error = new ErrorEventArgs();

			try
			{
				// 처음 소켓개체로부터 상태정보를 얻는다.
				Socket socket = (Socket)ar.AsyncState;

				// 연결 작업을 완료한다.
				socket.EndConnect( ar );

				if ( UseSsl )
				{
					// The SSL layer wraps the _socket field, which is the same object as the state
					// socket unless CreateSocket ran again before this callback.
					var nsStream = new NetworkStream( _socket, false );
					_ssl = new SslStream( nsStream, false, new RemoteCertificateValidationCallback( ValidateServerCertificate ), null );
					_ssl.AuthenticateAsClient( _ipInfo.Address );
				}

				error.SetHasError( false );
			}
			catch ( ArgumentNullException ane )
			{
				error.SetHasError( true );
				error.SetError( ane.Message );
				error.Remarks = Resources.ExpRmk_SockAsyncCallBack_ArgumentNull;
				error.Exception = ane;
			}
			catch ( ArgumentException ae )
			{
				error.SetHasError( true );
				error.SetError( ae.Message );
				error.Remarks = Resources.ExpRmk_SockAsyncCallBack_Argument;
				error.Exception = ae;
			}
			catch ( SocketException se )
			{
				error.SetHasError( true );
				error.SetError( SocketExceptionProcess( se ) );
				error.Remarks = Resources.ExpRmk_SocketConnect_Socket;
				error.Exception = se;
			}
			catch ( ObjectDisposedException ode )
			{
				error.SetHasError( true );
				error.SetError( ode.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_ObjectDisposed;
				error.Exception = ode;
			}
			catch ( InvalidOperationException ioe )
			{
				error.SetHasError( true );
				error.SetError( ioe.Message );
				error.Remarks = Resources.ExpRmk_SockAsyncCallBack_InvalidOperation;
				error.Exception = ioe;
			}
			catch ( IOException oe )
			{
				error.SetHasError( true );
				error.SetError( oe.Message );
				error.Remarks = "IO와 관련된 부분에 발생한 오류: 확인 필요!";
				error.Exception = oe;
			}
			catch ( Exception ex )
			{
				error.SetHasError( true );
				error.SetError( ex.Message );
				error.Remarks = "Unkonwn Exception!";
				error.Exception = ex;
			}
			finally
			{
				// The callback runs on a thread-pool thread, so Connected and ConnectFailure from
				// an asynchronous connect are raised on that thread, not on the caller's.
				AreadyAsyncConnect = false;
				if ( !error.HasError )
				{
					this._isDisconnected = false;
					InternalConnected();
				}
				else
				{
					InternalConnectFailure( error, Resources.ExpLoc_ConnectAsyncCallback );
				}
			}
		}
		public bool ValidateServerCertificate(
		  object sender,
		  X509Certificate certificate,
		  X509Chain chain,
		  SslPolicyErrors sslPolicyErrors )
		{
			// A server certificate is accepted only when the platform reports no policy errors at
			// all; a name mismatch, a chain error or a missing certificate all reject it and fail
			// AuthenticateAsClient.
			return sslPolicyErrors == SslPolicyErrors.None;
		}
		/// <summary>
		/// 활성화된 소켓을 닫는다.
		/// </summary>
		public void Close()
		{
			ErrorEventArgs error = new ErrorEventArgs();
			try
			{
				// Clearing the run flags first lets receiver and sender loops in other threads
				// stop at their next check, and queued SSL commands are discarded.
				this.IsRunReceiver = false;
				this.IsRunSender = false;
				this.IsRunSenderSSL = false;
				if ( null != _commandQueueSSL )
					_commandQueueSSL.Clear();
			}
			catch ( SocketException se )
			{
				error.SetHasError( true );
				error.SetError( SocketExceptionProcess( se ) );
				error.Remarks = Resources.ExpRmk_SocketClose_Socket;
				error.Exception = se;
			}
			catch ( ObjectDisposedException ode )
			{
				error.SetHasError( true );
				error.SetError( ode.Message );
				error.Remarks = Resources.ExpRmk_SocketClose_ObjectDisposed;
				error.Exception = ode;
			}
			catch ( Exception ex )
			{
				error.SetHasError( true );
				error.SetError( ex.Message );
				error.Remarks = "Unkonwn Exception!";
				error.Exception = ex;
			}
			finally
			{
				// The SslStream is closed before the socket, and each teardown has its own try so
				// that a failure in one does not skip the other; both fields end up null.
				if ( UseSsl && null != _ssl )
				{
					try
					{
						_ssl.Close();
						_ssl.Dispose();
					}
					catch ( Exception ex )
					{
						LogUtil.DLog.ERROR( "NetworkCore.Close(SslStream) Name: {0} / Exception: {1}", Name, ex );
					}
					finally
					{
						_ssl = null;
					}
				}

				if ( null != _socket )
				{
					try
					{
						// Shutdown(Both) stops sending and receiving before Close, so a peer
						// blocked in a read sees the end of the stream.
						_socket.Shutdown( SocketShutdown.Both );
						_socket.Close();
					}
					catch ( Exception ex )
					{
						LogUtil.DLog.ERROR( "NetworkCore.Close(Socket) Name: {0} / Exception: {1}", Name, ex.ToString() );
					}
					finally
					{
						_socket = null;
					}
				}
				if ( error.HasError )
					this.WriteErrorLog( LogCode.None
					, Resources.ExpLoc_SocketClose
					, null
					, error.Message
					, null
					, error.Exception
					, null
					, error.Remarks
					);

				// Runs on every Close, even for a connection that never opened; the
				// _isDisconnected guard lets only the first call after a connect log and raise
				// Disconnected.
				InternalDisconnected();
			}
		}

		/// <summary>
		/// 연결된 소켓이 원격지 호스트와 연결 여부 체크한다. Send() 메소드를 이용
		/// </summary>
		/// <remarks>
		/// 1바이트의 데이터를 소켓으로 보내는 것으로 연결 여부를 체크하며, 실패하면 연결을 닫는다.
		/// </remarks>
		/// <returns>현재 소켓이 원격지 호스트에 연결되어 있으면 true, 그렇지 않으면 false.</returns>
		protected bool ConnectionCheck()
		{
			// Probes a connection by writing one byte: a plain socket sends a one-byte zero array
			// and SSL writes 0x00 through the stream. The byte reaches the peer as ordinary stream
			// data.
			if ( !IsConnected )
				return false;

			if ( _socket == null )
			{
				// 소켓 객체가 없는데 연결 상태로 체크되어 있는 경우이므로 연결 종료 처리를 한다.
				Close();
				return false;
			}

			ErrorEventArgs error = null;

			bool result = false;

			try
			{
				int snd = 0;
				if ( !UseSsl )
				{
					snd = _socket.Send( new byte[1] );
				}
				else
				{
					// With SSL but no SslStream the count stays 0, so the check fails and the
					// connection is closed below.
					if ( null != _ssl )
					{
						_ssl.WriteByte( 0x00 );
						snd = 1;
					}
				}
				result = ( 1 == snd );
			}
			catch ( ArgumentNullException ane )
			{
				error = new ErrorEventArgs();
				error.SetHasError( true );
				error.SetError( ane.Message );
				error.Exception = ane;
			}
			catch ( IOException ioe )
			{
				error = new ErrorEventArgs();
				error.SetHasError( true );
				error.SetError( ioe.Message );
				error.Exception = ioe;
			}
			catch ( NotSupportedException nse )
			{
				error = new ErrorEventArgs();
				error.SetHasError( true );
				error.SetError( nse.Message );
				error.Exception = nse;
			}
			catch ( ObjectDisposedException ode )
			{
				error = new ErrorEventArgs();
				error.SetHasError( true );
				error.SetError( ode.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_ObjectDisposed;
				error.Exception = ode;
			}
			catch ( InvalidOperationException ioe )
			{
				error = new ErrorEventArgs();
				error.SetHasError( true );
				error.SetError( ioe.Message );
				error.Exception = ioe;
			}
			catch ( SocketException se )
			{
				error = new ErrorEventArgs();
				error.SetHasError( true );
				error.SetError( SocketExceptionProcess( se ) );
				error.Remarks = Resources.ExpRmk_SocketConnect_Socket;
				error.Exception = se;
			}
			catch ( Exception ex )
			{
				error = new ErrorEventArgs();
				error.SetHasError( true );
				error.SetError( ex.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_Socket;
				error.Exception = ex;
			}

			// Errors are logged under the send-failure code with the method and network name as
			// location.
			if ( null != error && error.HasError )
			{
				this.WriteErrorLog( LogCode.Event_CommandSendFailure, string.Format( "{0} Name: {1}", "NetworkCore.ConnectionCheck", Name ), null,
									error.Message, null, error.Exception, null, error.Remarks );
			}

			// Any false result, whether a short write or any caught exception, closes the
			// connection and so raises Disconnected.
			if ( !result )
			{
				Close();
			}

			return result;
		}

		/// <summary>
		/// 소켓전송 Exception을 표준 Socket의 구현 설정대로 처리한다.
		/// </summary>
		protected string SocketExceptionProcess( SocketException ex )
		{
			string tempMessage = string.Empty;

			// Maps the socket error code to a localized resource message. The outer switch covers
			// the startup and name-resolution codes, the nested one the usual socket codes; for
			// example ConnectionRefused yields SockErr_ConnectionRefused.
			switch ( ex.SocketErrorCode )
			{
				case SocketError.SystemNotReady:
					tempMessage = Resources.SockErr_SystemNotReady;
					break;
				case SocketError.VersionNotSupported:
					tempMessage = Resources.SockErr_VersionNotSupported;
					break;
				case SocketError.NotInitialized:
					tempMessage = Resources.SockErr_NotInitialized;
					break;
				case SocketError.Disconnecting:
					tempMessage = Resources.SockErr_Disconnecting;
					break;
				case SocketError.TypeNotFound:
					tempMessage = Resources.SockErr_TypeNotFound;
					break;
				case SocketError.HostNotFound:
					tempMessage = Resources.SockErr_HostNotFound;
					break;
				case SocketError.TryAgain:
					tempMessage = Resources.SockErr_TryAgain;
					break;
				case SocketError.NoRecovery:
					tempMessage = Resources.SockErr_NoRecovery;
					break;
				case SocketError.NoData:
					tempMessage = Resources.SockErr_NoData;
					break;
				default:
					switch ( ex.SocketErrorCode )
					{
						#region Native Socket
						case SocketError.SocketError:
							tempMessage = Resources.SockErr_SocketError;
							break;
						case SocketError.Success:
							tempMessage = Resources.SockErr_Success;
							break;
						case SocketError.OperationAborted:
							tempMessage = Resources.SockErr_OperationAborted;
							break;
						case SocketError.IOPending:
							tempMessage = Resources.SockErr_IOPending;
							break;
						case SocketError.Interrupted:
							tempMessage = Resources.SockErr_Interrupted;
							break;
						case SocketError.AccessDenied:
							tempMessage = Resources.SockErr_AccessDenied;
							break;
						case SocketError.Fault:
							tempMessage = Resources.SockErr_Fault;
							break;
						case SocketError.InvalidArgument:
							tempMessage = Resources.SockErr_InvalidArgument;
							break;
						case SocketError.TooManyOpenSockets:
							tempMessage = Resources.SockErr_TooManyOpenSockets;
							break;
						case SocketError.WouldBlock:
							tempMessage = Resources.SockErr_WouldBlock;
							break;
						case SocketError.InProgress:
							tempMessage = Resources.SockErr_InProgress;
							break;
						case SocketError.AlreadyInProgress:
							tempMessage = Resources.SockErr_AlreadyInProgress;
							break;
						case SocketError.NotSocket:
							tempMessage = Resources.SockErr_NotSocket;
							break;
						case SocketError.DestinationAddressRequired:
							tempMessage = Resources.SockErr_DestinationAddressRequired;
							break;
						case SocketError.MessageSize:
							tempMessage = Resources.SockErr_MessageSize;
							break;
						case SocketError.ProtocolType:
							tempMessage = Resources.SockErr_ProtocolType;
							break;
						case SocketError.ProtocolOption:
							tempMessage = Resources.SockErr_ProtocolOption;
							break;
						case SocketError.ProtocolNotSupported:
							tempMessage = Resources.SockErr_ProtocolNotSupported;
							break;
						case SocketError.SocketNotSupported:
							tempMessage = Resources.SockErr_SocketNotSupported;
							break;
						case SocketError.OperationNotSupported:
							tempMessage = Resources.SockErr_OperationNotSupported;
							break;
						case SocketError.ProtocolFamilyNotSupported:
							tempMessage = Resources.SockErr_ProtocolFamilyNotSupported;
							break;
						case SocketError.AddressFamilyNotSupported:
							tempMessage = Resources.SockErr_AddressFamilyNotSupported;
							break;
						case SocketError.AddressAlreadyInUse:
							tempMessage = Resources.SockErr_AddressAlreadyInUse;
							break;
						case SocketError.AddressNotAvailable:
							tempMessage = Resources.SockErr_AddressNotAvailable;
							break;
						case SocketError.NetworkDown:
							tempMessage = Resources.SockErr_NetworkDown;
							break;
						case SocketError.NetworkUnreachable:
							tempMessage = Resources.SockErr_NetworkUnreachable;
							break;
						case SocketError.NetworkReset:
							tempMessage = Resources.SockErr_NetworkReset;
							break;
						case SocketError.ConnectionAborted:
							tempMessage = Resources.SockErr_ConnectionAborted;
							break;
						case SocketError.ConnectionReset:
							tempMessage = Resources.SockErr_ConnectionReset;
							break;
						case SocketError.NoBufferSpaceAvailable:
							tempMessage = Resources.SockErr_NoBufferSpaceAvailable;
							break;
						case SocketError.IsConnected:
							tempMessage = Resources.SockErr_IsConnected;
							break;
						case SocketError.NotConnected:
							tempMessage = Resources.SockErr_NotConnected;
							break;
						case SocketError.Shutdown:
							tempMessage = Resources.SockErr_Shutdown;
							break;
						case SocketError.TimedOut:
							tempMessage = Resources.SockErr_TimedOut;
							break;
						case SocketError.ConnectionRefused:
							tempMessage = Resources.SockErr_ConnectionRefused;
							break;
						case SocketError.HostDown:
							tempMessage = Resources.SockErr_HostDown;
							break;
						case SocketError.HostUnreachable:
							tempMessage = Resources.SockErr_HostUnreachable;
							break;
						case SocketError.ProcessLimit:
							tempMessage = Resources.SockErr_ProcessLimit;
							break;
						#endregion
					}
					break;
			}

			// A code that neither switch lists yields an empty string.
			return tempMessage;
		}

		#region Event Raise

		/// <summary>
		/// Fire the Connected event
		/// </summary>
		private void InternalConnected()
		{
			// This only changes state in Client mode; in other modes Connected is raised while the
			// flag keeps its constructor value.
			this.IsConnected = true;		// IsConnected Check

			LogCode tempCode = LogCode.Event_Connected;
			string tempSubject = LogMessage.GetLogSubject( tempCode );
			string tempMessage = LogMessage.GetLogMessage( tempCode, this._ipInfo.ToString() );

			this.WriteLog( tempCode, 0, tempSubject, tempMessage, null );

			OnConnected();
		}

		/// <summary>
		/// Fire the ConnectFailure event
		/// </summary>
		/// <param name="e">이벤트 인수 클래스 객체 - Error정보</param>
		private void InternalConnectFailure( ErrorEventArgs e, string location )
		{
			// Clearing the flag also clears the pending async connect guard through the setter.
			this.IsConnected = false;	// 연결 실패 시 IsConnected Check

			LogCode tempCode = LogCode.Event_ConnectFailure;
			string tempSubject = LogMessage.GetLogSubject( tempCode );
			string tempMessage = LogMessage.GetLogMessage( tempCode, this._ipInfo.ToString(), e.Message );

			this.WriteErrorLog( tempCode, location, tempSubject, tempMessage, e.Message, e.Exception, null, e.Remarks );

			OnConnectFailure( e );
		}

		/// <summary>
		/// Fire the Disconnected event
		/// </summary>
		private void InternalDisconnected()
		{
			// Close can run from several places (receive errors, ConnectionCheck, Dispose, the
			// finalizer); this guard lets only the first one after each connect report the
			// disconnect.
			if ( _isDisconnected )  // 중복 이벤트 일어나는 것을 방어한다.
				return;
			// Set before OnDisconnected runs, so a handler that calls Close again returns here
			// without a second event.
			_isDisconnected = true;
			this.IsConnected = false;

			LogCode tempCode = LogCode.Event_Disconnected;
			string tempSubject = LogMessage.GetLogSubject( tempCode );
			string tempMessage = LogMessage.GetLogMessage( tempCode, this._ipInfo.ToString() );

			this.WriteLog( tempCode, 0, tempSubject, tempMessage, null );

			LogUtil.DLog.DEBUG( "{0} Name: {1} / Msg: {2}", "NetworkCore.InternalDisconnected", Name, tempMessage );

			// OnDisconnected also stops the SSL sender loop and empties its queue before raising
			// the event.
			OnDisconnected();
		}

		/// <summary>
		/// Fire the CommandSended event
		/// </summary>
		/// <param name="e">이벤트 인수 클래스 객체</param>
		private void InternalCommandSended( CommandCoreEventArgs e )
		{
			LogCode tempCode = LogCode.Event_CommandSended;
			string tempSubject = LogMessage.GetLogSubject( tempCode );
			// The event args format themselves for the log message, and their raw data goes in as
			// the log data field.
			string tempMessage = e.Write();

			this.WriteLog( tempCode, 5, tempSubject, tempMessage, e.GetData() );

			OnCommandSended( e );
		}

		/// <summary>
		/// Fire the CommandSendFailure event
		/// </summary>
		/// <param name="e">이벤트 인수 클래스 객체</param>
		private void InternalCommandSendFailure( CommandErrorEventArgs e, string location )
		{
			LogCode tempCode = LogCode.Event_CommandSendFailure;
			string tempSubject = LogMessage.GetLogSubject( tempCode );
			string tempMessage = e.Write();

			this.WriteErrorLog( tempCode, location, tempSubject, tempMessage, e.Error.Message, e.Error.Exception, null, e.Error.Remarks );

			OnCommandSendFailure( e );
		}

		/// <summary>
		/// Fire the CommandReceived event
		/// </summary>
		/// <param name="e">이벤트 인수 클래스 객체</param>
		private void InternalCommandReceived( CommandCoreEventArgs e )
		{
			LogCode tempCode = LogCode.Event_CommandReceived;
			string tempSubject = LogMessage.GetLogSubject( tempCode );
			string tempMessage = e.Write();

			this.WriteLog( tempCode, 5, tempSubject, tempMessage, e.GetData() );

			OnCommandReceived( e );
		}

		/// <summary>
		/// Fire the ReceiveFailure event
		/// </summary>
		/// <param name="e">이벤트 인수 클래스 객체</param>
		private void InternalReceiveFailure( ErrorEventArgs e, string location )
		{
			LogCode tempCode = LogCode.Event_ReceiveFailure;
			string tempSubject = LogMessage.GetLogSubject( tempCode );

			// The error's own message is the log message; the data field is left null.
			this.WriteErrorLog( tempCode, location, tempSubject, e.Message, null, e.Exception, null, e.Remarks );

			OnReceiveFailure( e );
		}

		#endregion //Event Raise

		#region Network Log Write

		protected virtual void WriteErrorLog( LogCode code, string location, string subject, string message, string data, Exception exception, byte[] rawData, string remarks )
		{
			// Error entries are written at level 0, with the numeric log code and a source of the
			// log name followed by the location string.
			LogMessage log = new LogMessage( LogType.Error, LogCategory.Network, 0
									, ( int ) code
									, this.OutputLogName + " " + location
									, subject
									, message
									, data
									, exception
									, rawData
									, remarks
									);
			WriteLog( log );
		}
		/// <summary>
		/// Message-type overloads without a log code; marked unused, they write code 0.
		/// </summary>
		[Obsolete( "Unused" )]
		protected virtual void WriteLog( byte level, string subject, string message, string data )
		{
			WriteLog( LogType.Message, level, subject, message, data );
		}
		[Obsolete( "Unused" )]
		protected virtual void WriteLog( LogType type, byte level, string subject, string message, string data )
		{
			LogMessage Log = new LogMessage( type, LogCategory.Network, level, 0, OutputLogName, subject, message, data );
			WriteLog( Log );
		}

		/// <summary>
		/// The overload used by the event helpers: a message entry carrying the numeric code and
		/// the log source name.
		/// </summary>
		protected virtual void WriteLog( LogCode code, byte level, string subject, string message, string data )
		{
			LogMessage Log = new LogMessage( LogType.Message, LogCategory.Network, level, ( int ) code, OutputLogName, subject, message, data );
			WriteLog( Log );
		}

		[Obsolete( "Unused" )]
		protected virtual void WriteLog( LogCode code, byte level, string subject, string message, string data, string remarks )
		{
			LogMessage Log = new LogMessage( LogType.Message, LogCategory.Network, level, ( int ) code, OutputLogName, subject, message, data, remarks );
			WriteLog( Log );
		}
		/// <summary>
		/// 정의된 로그메시지를 기록한다.
		/// </summary>
		/// <param name="logMsg">기록할 로그 메시지</param>
		protected virtual void WriteLog( LogMessage logMsg )
		{
			// Entries go to the optional LogWriter and, when CoreUtils.UseNetLog is on, also to
			// the debug log with their remarks.
			if ( LogWriter != null )
			{
				LogWriter.Write( logMsg );
			}

			if ( CoreUtils.UseNetLog )
			{
				LogUtil.DLog.DEBUG( "[NET]::{0}\r\n{1}\r\n", logMsg, logMsg.Remarks );
			}
		}

		#endregion

		#region Receive Thread

		/// <summary>
		/// 데이터를 수신하기 위한 스레드 처리 핸들러
		/// </summary>
		protected void Receive()
		{
			// Reads exactly one frame per call and then returns; a receiver thread is expected to
			// call it in a loop while IsRunReceiver holds.
			if ( !IsConnected ) { return; }

			// The eight-byte length from the frame prefix; whether it includes the header depends
			// on the protocol version.
			long commandIndex = 0;	// 전체 길이
			long commandSize = 0;	// 데이터 길이
			long receiveSize = 0;	// 수신 데이터 크기

			byte commandProtocolSize = 0;

			byte[] commandProtocol = null;

			byte commandProtocolVer;	// 전문 프로토콜 버전
			ICommandHeader commandHeader = null;	// 전문 공통 헤더

			ErrorEventArgs error = new ErrorEventArgs();

			// 수신시간 측정
			DateTime receiveStart = DateTime.Now;
			DateTime receiveEnd = DateTime.MinValue;

			try
			{
				// 전문 길이 크기(8) + 공통 프로토콜 길이 크기(1) 만큼 받음 
				commandProtocol = InternalReceive( new byte[9], 0, 9, ref error );

				if( commandProtocol == null )
				{
					return;
				}
				else { receiveStart = DateTime.Now; }
			}
			catch ( Exception ex )
			{
				LogUtil.DLog.ERROR( "[NetworkCore_Receive.Recieve] Ex:{0}", ex );
			}
			
			receiveSize = (commandProtocol != null) ? commandProtocol.Length : 0;

			// A short prefix, for example 4 of 9 bytes, skips parsing and leaves the header size
			// at 0, so the next read asks for nothing, gets null and ends this call.
			if ( !error.HasError && receiveSize == 9L )
			{
				try
				{
					// BitConverter reads the length in the machine's byte order. For example, a
					// prefix holding 1200 followed by a byte of 30 means a 30-byte header comes
					// next.
					commandIndex = BitConverter.ToInt64( commandProtocol, 0 );
					commandProtocolSize = commandProtocol[8];
				}
				catch ( Exception ex )
				{
					error.SetHasError( true );
					error.SetError( ex.Message );
					error.Exception = ex;
				}
			}

			if ( !error.HasError )
			{
				commandProtocol = null;
				// Reads the header bytes exactly as sized by the prefix's ninth byte.
				commandProtocol = InternalReceive( new byte[commandProtocolSize], 0, commandProtocolSize, ref error );

				if ( commandProtocol == null )
				{
					return;
				}
			}

			receiveSize += ( commandProtocol != null ) ? commandProtocol.Length : 0;


			// The header is used only when all of it arrived: with a 30-byte header the running
			// total must be 9 + 30 = 39.
			if ( !error.HasError && receiveSize - 9 == commandProtocolSize )
			{
				// The first header byte selects the header layout.
				commandProtocolVer = commandProtocol[0];

				switch ( commandProtocolVer )
				{
					// For Version_1 and for version 2 the prefix value is the body length alone,
					// so a prefix of 1200 means 1200 body bytes follow.
					case ( byte ) CommandProtocolVersion.Version_1:
					case 2:
						commandHeader = new CommandHeaderVer1();
						commandHeader.SetData( commandProtocol );
						commandSize = commandIndex;
						break;
					// For Version_6 the prefix counts the header too, so a prefix of 1200 with a
					// 30-byte header leaves 1170 body bytes.
					case ( byte ) CommandProtocolVersion.Version_6:
						commandHeader = new CommandHeaderVer6();
						commandHeader.SetData( commandProtocol );
						commandSize = commandIndex - commandProtocolSize;
						break;
					default:
						LogUtil.DLog.ERROR( "[NetworkCore_Receive.Receive] Unknown ProtocolVersion Ver: {0}", commandProtocolVer );
						// An unknown version reads the raw socket to the end of the stream and
						// discards it. The header stays null, so no event is raised;
						// NetworkStream's default does not own the socket, so disposing it leaves
						// the socket open.
						using ( NetworkStream stream = new NetworkStream( _socket ) )
						{
							using ( StreamReader reader = new StreamReader( stream ) )
							{
								reader.ReadToEnd();
							}
						}

						break;
				}
			}

			string commandOjbect = string.Empty;	// 전문 데이터
			MemoryStream commandStream = null;
			StreamReader commandReader = null;

			// A body is read only for a parsed header and a positive length; a zero length still
			// produces an event with an empty body.
			if ( commandHeader != null && !error.HasError && commandSize > 0 )
			{
				// The data type is tested as bit flags and Xml is checked first, so a value
				// carrying both the Xml and Binary bits is read as text.
				if ( ( (ushort)commandHeader.CommandDataType & (ushort)CommandDataType.Xml ) == (ushort)CommandDataType.Xml )
				{
					// The text reader strips 0x1E bytes while reading, and the result is decoded
					// as UTF-8 from position 0.
					commandStream = (MemoryStream)ReceiveToStream( commandSize, ref error );
					receiveEnd = DateTime.Now;

					commandReader = new StreamReader( commandStream, GetEncoding() );

					// This adds the stored length after 0x1E bytes were removed, so the total can
					// be smaller than the bytes actually read from the wire.
					receiveSize += commandStream.Length;

					commandOjbect = commandReader.ReadToEnd();
				}
				else if ( ( (ushort)commandHeader.CommandDataType & (ushort)CommandDataType.Binary ) == (ushort)CommandDataType.Binary )
				{
					commandStream = (MemoryStream)ReceiveToBinaryStream( commandSize, ref error );
					receiveEnd = DateTime.Now;
				}
				else
				{
					// A type carrying neither flag has its body bytes left unread.
					receiveEnd = DateTime.Now;
				}
			}
			else if ( !error.HasError && commandSize == 0 )
			{
				receiveEnd = DateTime.Now;
			}

			if ( commandHeader != null && !error.HasError )
			{
				CommandCoreEventArgs commandEventArgs;
				// Unlike the bit tests above, this uses exact equality: only a plain Binary type
				// gets the stream, and every other type gets the text, which stays empty when no
				// text was read.
				if ( commandHeader.CommandDataType == CommandDataType.Binary )
				{
					commandEventArgs = new CommandCoreEventArgs( commandHeader, commandStream, receiveStart, receiveEnd, receiveSize );
				}
				else if ( commandHeader.CommandDataType == CommandDataType.Xml )
				{
					commandEventArgs = new CommandCoreEventArgs( commandHeader, commandOjbect, receiveStart, receiveEnd, receiveSize );
				}
				else
				{
					commandEventArgs = new CommandCoreEventArgs( commandHeader, commandOjbect, receiveStart, receiveEnd, receiveSize );
				}

				InternalCommandReceived( commandEventArgs );

				// A handler can set an exit code on the args; this stops both the receive and send
				// loops without closing the socket.
				if ( commandEventArgs.HasExitCode )
				{
					LogUtil.DLog.DEBUG( "[NetworkCore_Receive.Receive] _____________NetworkCore.Receive HasExitCode" );
					this.IsRunReceiver = false;
					this.IsRunSender = false;
				}
			}

			// Reports errors from header parsing and body reading; errors inside InternalReceive
			// were already reported there.
			if ( error.HasError )
			{
				InternalReceiveFailure( error, Resources.ExpLoc_Receive );
			}
		}

		/// <summary>
		/// Fills the buffer by repeated reads until size bytes have arrived or a read returns 0,
		/// and returns a new array of just the bytes read; returns null when nothing was read or an
		/// error occurred.
		/// </summary>
		private byte[] InternalReceive( byte[] buffer, int offset, int size, ref ErrorEventArgs error )
		{
			byte[] data = null;

			int readSize = 0;
			try
			{
				if ( UseSsl )
				{
					int readLen = 0;
					// SslStream.Read can return fewer bytes than asked, so the loop continues from
					// offset + readSize until the request is met.
					while ( readSize < size )
					{
						readLen = _ssl.Read( buffer, offset + readSize, size - readSize );
						readSize += readLen;

						if ( readLen <= 0 )
						{
							LogUtil.DLog.DEBUG( "NetworkCore.Receive.InternalReceive Time: {0}", DateTime.Now.ToString( "HH:mm:ss.fff" ) );
							break;
						}
					}
				}
				else
				{
					int readLen = 0;
					while ( readSize < size )
					{
						readLen = _socket.Receive( buffer, offset + readSize, size - readSize, SocketFlags.None );
						readSize += readLen;

						if ( readLen <= 0 )
						{
							break;
						}
					}
				}

				// Zero bytes while the receiver is meant to run usually means the peer closed.
				// ConnectionCheck then probes with a one-byte write and closes the connection if
				// it fails, which raises Disconnected.
				if ( readSize == 0 && IsRunReceiver )
				{
					ConnectionCheck();
				}

				error.SetHasError( false );
			}
			catch ( SocketException se )
			{
				error.SetHasError( true );
				error.SetError( SocketExceptionProcess( se ) );
				error.Exception = se;
			}
			catch ( ObjectDisposedException ode )
			{
				error.SetHasError( true );
				error.SetError( ode.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_Socket;
				error.Exception = ode;
			}
			catch ( SecurityException se )
			{
				error.SetHasError( true );
				error.SetError( se.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_Security;
				error.Exception = se;
			}
			catch ( Exception ex )
			{
				error.SetHasError( true );
				error.SetError( ex.Message );
				error.Exception = ex;
			}
			finally
			{
				if ( error.HasError )
				{
					LogUtil.DLog.ERROR( "NetworkCore.InternalReceive-{0}: {1}", Name, error.Exception );
					// Close runs before ReceiveFailure so that handlers already see the connection
					// as closed.
					Close();
					InternalReceiveFailure( error, Resources.ExpLoc_Receive );
				}
				else if ( readSize != 0 )
				{
					data = new byte[readSize];
					// A partial read returns a shorter array: asking for 9 and getting 4 before
					// the stream ended returns 4 bytes, which Receive then rejects by its size
					// check.
					Array.Copy( buffer, offset, data, 0, readSize );
				}
			}
			return data;
		}

		/// <summary>
		/// Reads a text body of dataSize bytes into a memory stream, dropping every 0x1E byte. The
		/// socket receive buffer is enlarged for the read and restored afterwards.
		/// </summary>
		private Stream ReceiveToStream( long dataSize, ref ErrorEventArgs error )
		{
			MemoryStream result = new MemoryStream();
			int readBufferSize = 0;
			int readSize = 0;
			long totalReadSize = 0;

			int socketBufferSize = 0;
			int recieveBufferSize = 0;

			byte[] recieveBuffer = null;

			SocketError socketErrorCode = SocketError.Success;
			try
			{
				socketBufferSize = _socket.ReceiveBufferSize;		// 수신 버퍼 사이즈 저장
				// Five times the current buffer size: a default of 8192 gives 40960-byte reads.
				recieveBufferSize = socketBufferSize * 5; // 수신 버퍼 사이즈

				recieveBuffer = new byte[recieveBufferSize];

				_socket.ReceiveBufferSize = recieveBufferSize;

				// Stops when all bytes are counted, when the plain socket reports an error through
				// its out parameter (that overload does not throw for socket errors), or when a
				// read returns 0.
				while ( dataSize - totalReadSize > 0 && socketErrorCode == SocketError.Success )
				{
					// Each read asks for the smaller of the buffer size and what remains; with
					// 40960 and 100000 bytes the reads ask for 40960, 40960, then 18080.
					readBufferSize = (int)Math.Min( recieveBufferSize, dataSize - totalReadSize );  // 수신버퍼사이즈 또는 남은 dataSize 중 작은 값을 수신
					recieveBuffer.Initialize();
					// SSL 여부에 따라 수신
					if ( UseSsl )
					{
						readSize = _ssl.Read( recieveBuffer, 0, readBufferSize );
					}
					else
					{
						readSize = _socket.Receive( recieveBuffer, 0, readBufferSize, SocketFlags.None, out socketErrorCode );
					}
					// Counts raw wire bytes, including the 0x1E bytes dropped below, so the loop
					// is bounded by the length from the prefix.
					totalReadSize += readSize;

					 // #30 문자 제거
					for ( int idx = 0; idx < readSize; idx++ )
					{
						if ( recieveBuffer[idx] != 0x1e )
							result.WriteByte( recieveBuffer[idx] );
					}

					if ( readSize == 0 )
					{
						break;
					}
				}
			}
			catch ( SocketException se )
			{
				error.SetHasError( true );
				error.SetError( SocketExceptionProcess( se ) );
				error.Remarks = Resources.ExpRmk_SocketConnect_Socket;
				error.Exception = se;
			}
			catch ( ObjectDisposedException ode )
			{
				error.SetHasError( true );
				error.SetError( ode.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_ObjectDisposed;
				error.Exception = ode;
			}
			catch ( SecurityException se )
			{
				error.SetHasError( true );
				error.SetError( se.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_Security;
				error.Exception = se;
			}
			catch ( Exception ex )
			{
				error.SetHasError( true );
				error.SetError( ex.Message );
				error.Remarks = Resources.ExpRmk_SocketClose_ObjectDisposed;
				error.Exception = ex;
			}
			finally
			{
				// The original buffer size is restored even after an error, as long as the socket
				// still exists.
				if ( _socket != null ) { _socket.ReceiveBufferSize = socketBufferSize; }		// 수신 버퍼 사이즈 원래대로 변환
				// Rewinds the stream so the caller reads it from the start.
				result.Position = 0;
			}

			return result;
		}

		/// <summary>
		/// Same read loop as ReceiveToStream, but every byte is kept, for binary bodies.
		/// </summary>
		private Stream ReceiveToBinaryStream( long dataSize, ref ErrorEventArgs error )
		{
			MemoryStream result = new MemoryStream();
			int readBufferSize = 0;
			int readSize = 0;
			long totalReadSize = 0;

			int socketBufferSize = 0;
			int recieveBufferSize = 0;

			byte[] recieveBuffer = null;

			SocketError socketErrorCode = SocketError.Success;
			try
			{
				socketBufferSize = _socket.ReceiveBufferSize;		// 수신 버퍼 사이즈 저장
				recieveBufferSize = socketBufferSize * 5; // 수신 버퍼 사이즈

				recieveBuffer = new byte[recieveBufferSize];

				_socket.ReceiveBufferSize = recieveBufferSize;

				while ( dataSize - totalReadSize > 0 && socketErrorCode == SocketError.Success )
				{
					readBufferSize = (int)Math.Min( recieveBufferSize, dataSize - totalReadSize );  // 수신버퍼사이즈 또는 남은 dataSize 중 작은 값을 수신
					recieveBuffer.Initialize();
					// SSL 여부에 따라 수신
					if ( UseSsl )
					{
						readSize = _ssl.Read( recieveBuffer, 0, readBufferSize );
					}
					else
					{
						readSize = _socket.Receive( recieveBuffer, 0, readBufferSize, SocketFlags.None, out socketErrorCode );
					}
					totalReadSize += readSize;

					for ( int idx = 0; idx < readSize; idx++ )
					{
						result.WriteByte( recieveBuffer[idx] );
					}

					if ( readSize == 0 )
					{
						break;
					}
				}
			}
			catch ( SocketException se )
			{
				error.SetHasError( true );
				error.SetError( SocketExceptionProcess( se ) );
				error.Remarks = Resources.ExpRmk_SocketConnect_Socket;
				error.Exception = se;
			}
			catch ( ObjectDisposedException ode )
			{
				error.SetHasError( true );
				error.SetError( ode.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_ObjectDisposed;
				error.Exception = ode;
			}
			catch ( SecurityException se )
			{
				error.SetHasError( true );
				error.SetError( se.Message );
				error.Remarks = Resources.ExpRmk_SocketConnect_Security;
				error.Exception = se;
			}
			catch ( Exception ex )
			{
				error.SetHasError( true );
				error.SetError( ex.Message );
				error.Remarks = Resources.ExpRmk_SocketClose_ObjectDisposed;
				error.Exception = ex;
			}
			finally
			{
				if ( _socket != null ) { _socket.ReceiveBufferSize = socketBufferSize; }		// 수신 버퍼 사이즈 원래대로 변환
				result.Position = 0;
			}

			return result;
		}


		#endregion //Receive Thread

		#region File Receive

		
		/// <summary>
		/// 파일 다운로드를 수행하는데 필요한 정보를 설정한다.
		/// </summary>
		/// <param name="command">파일 전송 전문</param>
		/// <param name="args">클라이언트상에서 다운로드 받을 경로 및 파일 크기</param>
		public void ReceiveFile( Command command, FileTransmitBase args )
		{
			// The download runs on its own thread over the current socket and, with SSL, the
			// current SslStream, so it reads from the same connection that commands use.
			ReceiveFileAsyncProcess process = new ReceiveFileAsyncProcess( this, _socket, command, args );
			process.UseSsl = UseSsl;
			if ( UseSsl )
			{
				process.Ssl = _ssl;
			}
			Thread thread = new Thread( process.Start );
			// The thread name carries the target path for debugging.
			thread.Name = string.Format( "{0}.ReceiveFile: [{1}]", GetType().FullName, args.FullName );
			thread.Start();
		}

		/// <summary>
		/// 비동기 파일 처리에 대한 기본 클래스
		/// </summary>
		private abstract class FileAsyncProcessBase
		{
			/// <summary>
			/// 메인 통신 객체
			/// </summary>
			protected NetworkCore _owner;
			/// <summary>
			/// 파일 전송 전문
			/// </summary>
			protected Command _command;
			/// <summary>
			/// 파일 전송 정보
			/// </summary>
			protected FileTransmitBase _info;
			/// <summary>
			/// 소켓
			/// </summary>
			protected Socket _socket;
			/// <summary>
			/// SslStream 객체
			/// </summary>
			internal SslStream Ssl { get; set; }
			/// <summary>
			/// SslStream 사용 여부
			/// </summary>
			internal bool UseSsl { get; set; }

			/// <summary>
			/// 프로세스에 대한 이름
			/// </summary>
			private readonly string _name;
			/// <summary>
			/// 프로세스에 대한 이름
			/// </summary>
			protected string Name { get { return _name; } }
			/// <summary>
			/// 전송 정보
			/// </summary>
			protected FileTransmitBase Info { get { return _info; } set { _info = value; } }

			/// <summary>
			/// 네트워크 동작 모드
			/// </summary>
			protected NetworkMode NetworkMode { get { return _owner.NetworkMode; } }
			/// <summary>
			/// 파일 처리를 시작한다.
			/// </summary>
			public abstract void Start();

			/// <summary>
			/// FileAysncProcessBase 형식의 생성자
			/// </summary>
			/// <param name="owner">파일 처리를 수행하는 NetworkCore 객체</param>
			/// <param name="command">파일 전송 전문에 대한 Commander 객체</param>
			public FileAsyncProcessBase( NetworkCore owner, Socket socket, Command command, FileTransmitBase info, string name )
			{
				// The socket and command are captured at creation; a later reconnect of the owner
				// does not change them.
				_owner = owner;
				_socket = socket;
				_command = command;
				_info = info;
				_name = name;
			}
			/// <summary>
			/// 원격지 호스트에 대하여 새로운 명령 전문 수신 작업을 하도록 한다.
			/// </summary>
			protected void StartReceiver()
			{
				// Resumes command reading on the owner once the file bytes have passed over the
				// shared connection.
				_owner.StartReceiver();
			}
			/// <summary>
			/// 원격지 호스트에 대하여 새로운 명령 전문 송신 작업을 하도록 한다.
			/// </summary>
			protected void StartSender()
			{
				_owner.StartSender();
			}
			/// <summary>
			/// 파일 전송 총량을 설정한다.
			/// </summary>
			/// <param name="size">설정할 파일 전송 총량</param>
			protected void SetTotalSize( long size )
			{
				// Sets the expected length on the transfer info, which progress is measured
				// against.
				_info.ExpectedLength = size;
			}
			/// <summary>
			/// 파일 전송량을 설정한다.
			/// </summary>
			/// <param name="size">설정할 파일 전송량</param>
			protected void SetTransmitSize( long size )
			{
				// A negative progress value is clamped to 0 before it is recorded.
				if ( size < 0 )
					size = 0;

				_info.SetTransmitLength( size );
			}

			/// <summary>
			/// 파일전송의 성공을 알린다.
			/// </summary>
			[Obsolete( @"파일사이즈 만큼 전송이 되었다면 자동으로 발생한다." )]
			protected void OnTransmitCompleted() { }
			/// <summary>
			/// 파일전송의 실패을 알린다.
			/// </summary>
			/// <param name="message">감지된 에러 메시지</param>
			protected void OnTransmitFailure( string message, LogCategory category, LogCode code)
			{
				_info.SetTransmitFailure( message, category, code );
			}

			protected void OnTransmitFailure( ErrorEventArgs e )
			{
				// Logs through the owner first, then passes the error to the transfer info.
				WriteErrorLog( e );

				_info.OnTransmitFailure( e );
			}

			protected virtual void WriteErrorLog( ErrorEventArgs e )
			{
				// The entry uses the error's log code, the process name as source, and the
				// exception's message and full text as message and data.
				LogMessage Log = new LogMessage( LogType.Error, LogCategory.Network, 0
								, ( int ) e.LogCode
								, Name
								, e.Message
								, e.Exception == null ? string.Empty : e.Exception.Message
								, e.Exception == null ? string.Empty : e.Exception.ToString()
								, ""
								);

				_owner.WriteLog( Log );
			}
		}

		/// <summary>
		/// 송신 명령 Async 상태 객체
		/// </summary>
		private class CommandAsyncState
		{
			/// <summary>
			/// 전송 명령
			/// </summary>			
			private Command _command;
			/// <summary>
			/// 상태 객체
			/// </summary>
			private object _state;

			/// <summary>
			/// 전송 명령
			/// </summary>
			public Command Command
			{
				get { return _command; }
			}
			/// <summary>
			/// 상태 객체
			/// </summary>
			public object State
			{
				get { return _state; }
			}

			/// <summary>
			/// CommandAsyncState 클래스 생성자
			/// </summary>
			/// <param name="command">커맨드 전문</param>
			/// <param name="state">상태 객체</param>
			public CommandAsyncState( Command command, object state )
			{
				_command = command;
				_state = state;
			}
		}

		/// <summary>
		/// 파일수신 비동기 처리를 처리하는 클래스
		/// </summary>
		private class ReceiveFileAsyncProcess : FileAsyncProcessBase
		{
			/// <summary>
			/// 파일 전송 단위 바이트 수 : 2의 승수값으로 지정해야 효율이 높음
			/// </summary>
			private const int BUFFER_POW = 64;

			/// <summary>
			/// ReceiveFileAsyncProcess 형식의 생성자
			/// </summary>
			/// <param name="owner">파일 처리를 수행하는 NetworkCore 객체</param>
			/// <param name="command">파일 전송 전문에 대한 Commander 객체</param>
			public ReceiveFileAsyncProcess( NetworkCore owner, Socket socket, Command command, FileTransmitBase info )
				: base( owner, socket, command, info, "ReceiveFileAsyncProcess" )
			{
			}

			/// <summary>
			/// 파일 처리를 시작한다.
			/// </summary>
			public override void Start()
			{
				// The initial 1 << 16 is replaced by the socket's actual size, which is what the
				// finally block restores.
				int defaultReceiveBufferSize = 1 << 16;
				defaultReceiveBufferSize = _socket.ReceiveBufferSize;
				// Enlarged tenfold for the transfer, for example 8192 becomes 81920.
				_socket.ReceiveBufferSize = _socket.ReceiveBufferSize * 10;
				ErrorEventArgs error = new ErrorEventArgs();
				FileStream fileStream = null;					// 클라이언트 다운로드용 저장경로에 저장될 스트림 개체
				FileInfo fileInfo = null;

				long expectedSize = 0;					// 서버에서 다운로드 받을 파일 크기
				int readBufferSize = 0;						// 실제 읽은 버퍼 크기
				int readSize = 0;						// 실제 읽은 파일 크기
				long readTotalSize = 0;						// 실제 읽은 파일 총 크기

				int sendBufferSize = 0;						// 다운로드 여부를 전송할 버퍼 크기

				// The chunk size is 65536 bytes with SSL; otherwise it is the enlarged socket
				// buffer size.
				int sendSize = UseSsl ? 1 << 16 : _socket.ReceiveBufferSize;					// 수신 버퍼 크기
				byte[] buffer = new byte[sendSize];								// 파일 송수신

				SocketError socketErrorCode = SocketError.Success;

				try
				{
					// The target folder is created when missing, so a new download path does not
					// fail on the directory.
					string convertPath = CoreUtils.ConvertFolderPath( _info.LocalPath );
					DirectoryInfo directoryInfo = new DirectoryInfo( convertPath );
					if ( directoryInfo.Exists == false )
					{
						directoryInfo.Create();
					}

					fileInfo = null;
					int fileOverwriteCount = 0;
					string fileOverName = string.Empty;
					string filePath = Info.FullName;		// 클라이언트에서 새로 생성하는 경로
					fileInfo = new FileInfo( filePath );
					string saveFileName = fileInfo.Name;
					// The file name without its extension: "report.pdf" gives "report".
					fileOverName = fileInfo.Name.Substring( 0, fileInfo.Name.Length - fileInfo.Extension.Length );

					// Without overwrite, candidate names "report (1).pdf", "report (2).pdf" and so
					// on are probed in the same folder until one does not exist, and that name is
					// kept.
					if ( Info.IsOverWrite == false )
					{
						while ( fileInfo.Exists )
						{
							// The first pass only builds the "(1)" candidate; later passes check
							// whether the previous candidate is free and stop there.
							if ( fileOverwriteCount != 0 )
							{
								fileInfo = new FileInfo( filePath );
								if ( fileInfo.Exists == false )
								{
									break;
								}
							}
							fileOverwriteCount++;
							filePath = string.Format( "{0}\\{1} ({2}){3}", fileInfo.DirectoryName, fileOverName, fileOverwriteCount, fileInfo.Extension );
							saveFileName = string.Format( "{0} ({1}){2}", fileOverName, fileOverwriteCount, fileInfo.Extension );

							Thread.Sleep( 1 );
						}
					}
					// Records the name actually used, which differs from the requested one when a
					// numbered candidate was chosen.
					_info.LocalSavedName = saveFileName;

					// 실제 파일 스트림을 개체를 생성한다.
					fileStream = new FileStream( filePath, FileMode.OpenOrCreate,
					  System.Security.AccessControl.FileSystemRights.Write, FileShare.Read, sendSize, FileOptions.RandomAccess );

					FileIOPermission filePermission = new FileIOPermission( FileIOPermissionAccess.Write | FileIOPermissionAccess.Append, filePath );
				}
				catch ( ArgumentNullException ane )
				{
					error.SetHasError( true );
					error.SetError( ane.ToString() );
				}
				catch ( ArgumentOutOfRangeException aore )
				{
					error.SetHasError( true );
					error.SetError( aore.ToString() );
				}

				catch ( ArgumentException ae )
				{
					error.SetHasError( true );
					error.SetError( ae.ToString() );
				}
				catch ( FileNotFoundException fnfe )
				{
					error.SetHasError( true );
					error.SetError( fnfe.ToString() );
				}
				catch ( PlatformNotSupportedException pnse )
				{
					error.SetHasError( true );
					error.SetError( pnse.ToString() );
				}
				catch ( SecurityException se )
				{
					error.SetHasError( true );
					error.SetError( se.ToString() );
				}

				catch ( DirectoryNotFoundException dnfe )
				{
					error.SetHasError( true );
					error.SetError( dnfe.ToString() );
				}
				catch ( UnauthorizedAccessException uae )
				{
					error.SetHasError( true );
					error.SetError( uae.ToString() );
				}
				catch ( PathTooLongException ptle )
				{
					error.SetHasError( true );
					error.SetError( ptle.ToString() );
				}
				catch ( IOException ioe )
				{
					error.SetHasError( true );
					error.SetError( ioe.ToString() );
				}
				catch ( NotSupportedException nse )
				{
					error.SetHasError( true );
					error.SetError( nse.ToString() );
				}
				catch ( Exception ex )
				{
					error.SetHasError( true );
					error.SetError( ex.ToString() );
				}
				finally
				{
					// A setup failure closes the file so it is not left open when no bytes will be
					// received.
					if ( error.HasError && fileStream != null )
					{
						fileStream.Close();
						fileStream.Dispose();
						fileStream = null;

					}
				}

				// 다운로드 여부를 서버로 전송한다.
				if ( !error.HasError )
				{
					try
					{
						// Sends the command header with a body length of 0 as the download
						// request; the peer answers with the raw file bytes.
						byte[] sendBuffer = _command.Header.GetBytes( 0 );
						sendBufferSize = 0;

						_command.Size = 0;

						if ( UseSsl )
						{
							Ssl.Write( sendBuffer, 0, sendBuffer.Length );
							sendBufferSize = sendBuffer.Length;
						}
						else
						{
							sendBufferSize = _socket.Send( sendBuffer, 0, sendBuffer.Length, SocketFlags.None, out socketErrorCode );
						}

						// A short send, or an SSL write that throws, counts as a failed request
						// and skips the download.
						if ( sendBufferSize != sendBuffer.Length )
						{
							error.SetHasError( true );
							error.SetError( "다운로드 전문을 보내지 못함" );
						}
						// readTotalSize is still 0 here, so the command size stays 0 until the
						// download loop runs.
						_command.Size = readTotalSize;

					}
					catch ( ArgumentNullException ane )
					{
						error.SetHasError( true );
						error.SetError( ane.ToString() );
					}
					catch ( ArgumentOutOfRangeException aore )
					{
						error.SetHasError( true );
						error.SetError( aore.ToString() );
					}

					catch ( SocketException se )
					{
						error.SetHasError( true );
						error.SetError( se.ToString() );
					}
					catch ( ObjectDisposedException ode )
					{
						error.SetHasError( true );
						error.SetError( ode.ToString() );
					}
					catch ( Exception ex )
					{
						error.SetHasError( true );
						error.SetError( ex.ToString() );
					}
				}

				// 파일을 다운로드
				if ( !error.HasError )
				{
					try
					{
						// The expected length comes from the transfer info, not from any frame
						// prefix.
						expectedSize = _info.Length;
						SetTotalSize( expectedSize );

						// Writing starts at Index, so a resumed download continues after the bytes
						// already on disk.
						fileStream.Position = _info.Index;
						fileStream.SetLength( _info.Index );		// an overwritten file keeps none of its old bytes after the received ones

						// Reads min(chunk, remaining): a 150000-byte file with 65536-byte chunks
						// reads 65536, 65536, then 18928 bytes.
						while ( expectedSize - readTotalSize > 0 && socketErrorCode == SocketError.Success )
						{
							readBufferSize = (int)Math.Min( sendSize, expectedSize - readTotalSize );
							if ( UseSsl )
							{
								readSize = Ssl.Read( buffer, 0, readBufferSize );
							}
							else
							{
								readSize = _socket.Receive( buffer, 0, readBufferSize, SocketFlags.None, out socketErrorCode );
							}

							// A zero read means the peer closed before the whole file arrived, so
							// the transfer is aborted as a failure.
							if ( readSize == 0 )
							{
								throw new Exception( "[NetworkCore_Receive.Start] RceiveSize Is Zero...  Stop Receive!!" );
							}

							fileStream.Write( buffer, 0, readSize );
							fileStream.Flush();
							// Each chunk is flushed to disk before progress is updated, so the
							// reported progress never runs ahead of what is written.
							readTotalSize += readSize;

							SetTransmitSize( readTotalSize );
							// Pauses 4 ms after each chunk.
							Thread.Sleep( DefaultReceive_SleepTime );		// 수신 소켓 데이터 인터리브
							buffer.Initialize();
						}

						fileStream.Close();		// the reply that the receiver reads next has its handler open the file
						// In Client mode the owner's receiver restarts after the file bytes, so
						// command reading resumes on the connection.
						if ( NetworkMode == NetworkMode.Client )
						{
							StartReceiver();
						}
					}
					catch ( ArgumentNullException ane )
					{
						error.SetHasError( true );
						error.SetError( ane.ToString() );
					}
					catch ( ArgumentOutOfRangeException aore )
					{
						error.SetHasError( true );
						error.SetError( aore.ToString() );
					}
					catch ( SocketException se )
					{
						error.SetHasError( true );
						error.SetError( se.ToString() );
					}
					catch ( ObjectDisposedException ode )
					{
						error.SetHasError( true );
						error.SetError( ode.ToString() );
						// A disposed socket is dropped here so the finally block does not touch
						// it.
						_socket = null;
					}
					catch ( Exception ex )
					{
						error.SetHasError( true );
						error.SetError( ex.ToString() );
					}
					finally
					{
						if ( fileStream != null )
						{
							fileStream.Close();
							fileStream.Dispose();
						}

						// The receive buffer is restored only while the socket is still connected.
						if ( _socket != null && _socket.Connected )
						{
							_socket.ReceiveBufferSize = defaultReceiveBufferSize;
						}
					}
				}

				// Success needs no error and every expected byte read; any other outcome is
				// reported through OnTransmitFailure.
				if ( !error.HasError && expectedSize == readTotalSize )
				{
					OnTransmitCompleted();
				}
				else
				{
					if ( fileStream != null )
					{
						fileStream.Close();
						fileStream.Dispose();
					}
					OnTransmitFailure( error );
				}
			}
		}

		/// <summary>
		/// 파일전송 비동기 처리를 처리하는 클래스
		/// </summary>
		private class SendFileAsyncProcess : FileAsyncProcessBase
		{
			/// <summary>
			/// 파일 전송 단위 바이트 수 : 2의 승수값으로 지정해야 효율이 높음
			/// </summary>
			private const int BUFFER_POW = 16;

			/// <summary>
			/// SendFileAsyncProcess 형식의 생성자
			/// </summary>
			/// <param name="owner">파일 처리를 수행하는 NetworkCore 객체</param>
			/// <param name="command">파일 전송 전문에 대한 Commander 객체</param>
			public SendFileAsyncProcess( NetworkCore owner, Socket socket, Command command, FileTransmitBase info )
				: base( owner, socket, command, info, "SendFileAsyncProcess" )
			{

			}

			/// <summary>
			/// 파일 처리를 시작한다.
			/// </summary>
			public override void Start()
			{
				// The initial 16384 is replaced by the socket's actual send buffer size, which the
				// finally block restores.
				int defaultReceiveBufferSize = 16384;
				defaultReceiveBufferSize = _socket.SendBufferSize;
				_socket.SendBufferSize = _socket.SendBufferSize * 10;
				ErrorEventArgs error = new ErrorEventArgs();

				FileStream fileStream = null;										// 전송할 파일의 스트림 개체

				long expectedSize = 0;												// 전송할 전체 크기
				int readBufferSize = 0;													// 실제 읽은 버퍼 크기
				int sendBufferSize = 0;													// 실제 보낸 크기
				long sendTotalSize = 0;													// 실제 보낸 총 크기

				// The chunk size is 16384 bytes with SSL; otherwise it is the enlarged socket send
				// buffer size.
				int sendSize = UseSsl ? 1 << 14 : _socket.SendBufferSize;																// 파일을 전송할 버퍼 크기
				byte[] buffer = new byte[sendSize];								// 파일 송수신

				SocketError socketErrorCode = SocketError.Success;

				// 전송할 파일 스트림을 얻는다.
				try
				{
					// A missing file becomes an error without opening anything; others may still
					// read and write the file while it is sent.
					if ( File.Exists( Info.FullName ) )
					{
						FileIOPermission filePermission = new FileIOPermission( FileIOPermissionAccess.Read, Info.FullName );
						fileStream = new FileStream( Info.FullName, FileMode.Open, System.Security.AccessControl.FileSystemRights.Read, FileShare.ReadWrite, sendSize, FileOptions.RandomAccess );
						error.SetHasError( false );
					}
					else
					{
						error.SetHasError( true );
						error.SetError( "FileNotFound : " + Info.FullName );
					}
				}
				catch ( ArgumentNullException ane )
				{
					error.SetHasError( true );
					error.SetError( "ArgumentNullException" );
					error.Exception = ane;
				}
				catch ( ArgumentOutOfRangeException aore )
				{
					error.SetHasError( true );
					error.SetError( "ArgumentOutOfRangeException" );
					error.Exception = aore;
				}

				catch ( ArgumentException ae )
				{
					error.SetHasError( true );
					error.SetError( "ArgumentException" );
					error.Exception = ae;
				}
				catch ( FileNotFoundException fnfe )
				{
					error.SetHasError( true );
					error.SetError( "FileNotFoundException" );
					error.Exception = fnfe;
				}
				catch ( PlatformNotSupportedException pnse )
				{
					error.SetHasError( true );
					error.SetError( "PlatformNotSupportedException" );
					error.Exception = pnse;
				}
				catch ( SecurityException se )
				{
					error.SetHasError( true );
					error.SetError( "SecurityException" );
					error.Exception = se;
				}

				catch ( DirectoryNotFoundException dnfe )
				{
					error.SetHasError( true );
					error.SetError( "DirectoryNotFoundException" );
					error.Exception = dnfe;
				}
				catch ( UnauthorizedAccessException uae )
				{
					error.SetHasError( true );
					error.SetError( "UnauthorizedAccessException" );
					error.Exception = uae;
				}
				catch ( PathTooLongException ptle )
				{
					error.SetHasError( true );
					error.SetError( "PathTooLongException" );
					error.Exception = ptle;
				}
				catch ( IOException ioe )
				{
					error.SetHasError( true );
					error.SetError( ioe.ToString() );
					error.Exception = ioe;
				}
				catch ( NotSupportedException nse )
				{
					error.SetHasError( true );
					error.SetError( "IOException" );
					error.Exception = nse;
				}
				catch ( Exception ex )
				{
					error.SetHasError( true );
					error.SetError( "Exception" );
					error.Exception = ex;
				}


				// 파일을 업로드 & 서버로 전송
				if ( !error.HasError )
				{
					try
					{
						// Sends no more than the file actually holds, even if the info states a
						// larger length.
						long size = Math.Min( _info.Length, fileStream.Length );
						int hederLength = 0;
						int remainSize = 0;

						// In Client mode the header for the file length is placed at the front of
						// the buffer, and remainSize makes the first read fill only the space
						// after it.
						if ( NetworkMode == NetworkMode.Client )
						{
							// 헤더 정보 추가 기록시 byte[] 배열을 리턴
							byte[] getHeaderBytes = _command.Header.GetBytes( size );
							remainSize = hederLength = getHeaderBytes.Length;
							Array.Copy( getHeaderBytes, buffer, hederLength );
						}

						// The total includes the header: a 100000-byte file with a 40-byte header
						// gives 100040 bytes to send.
						expectedSize = size + hederLength;

						if ( NetworkMode == NetworkMode.Client )
							_command.Size = expectedSize;

						SetTotalSize( expectedSize );

						// Reading starts at Index, so an upload can resume partway through the
						// file.
						fileStream.Position = _info.Index;

						_info.Start();

						while ( expectedSize - sendTotalSize > 0 && socketErrorCode == SocketError.Success )
						{
							// On the first pass the read is shortened by the header: with
							// 16384-byte chunks and a 40-byte header it reads 16344 file bytes and
							// sends 16384.
							readBufferSize = (int)Math.Min( sendSize, expectedSize - sendTotalSize );
							// FileStream.Read may return fewer bytes than asked, so the bytes sent
							// are the count actually read plus any header bytes.
							readBufferSize = fileStream.Read( buffer, remainSize, readBufferSize - remainSize );
							readBufferSize = readBufferSize + remainSize;

							if ( UseSsl )
							{
								// SslStream.Write sends the whole count or throws, so the full
								// count is taken as sent.
								Ssl.Write( buffer, 0, readBufferSize );
								sendBufferSize = readBufferSize;
							}
							else
							{
								sendBufferSize = _socket.Send( buffer, 0, readBufferSize, SocketFlags.None, out socketErrorCode );
							}

							sendTotalSize += sendBufferSize;

							// Progress is reported without the header, so it counts file bytes
							// only.
							SetTransmitSize( sendTotalSize - hederLength );
							Thread.Sleep( DefaultSend_SleepTime );		// 송신 소켓 데이터 인터리브
							// The header goes out only once; later reads fill the buffer from
							// index 0.
							remainSize = 0;
							buffer.Initialize();
						}

						// A client then waits for the server's reply; a server instead answers
						// with a response header after the file bytes.
						if ( NetworkMode == NetworkMode.Client )
						{
							StartReceiver();
						}
						else
						{
							// The server reply marks the header as Response | Server, with
							// response code 1 for the Ver1 layout or "pcok" for the Ver6 layout.
							if ( _command.Header is CommandHeaderVer1 )
							{
								((CommandHeaderVer1)_command.Header).CommandType = CommandType.Response | CommandType.Server;
								((CommandHeaderVer1)_command.Header).ResponseCode = 1;
							}
							else if ( _command.Header is CommandHeaderVer6 )
							{
								((CommandHeaderVer6)_command.Header).CommandType = CommandType.Response | CommandType.Server;
								((CommandHeaderVer6)_command.Header).ResponseCode = "pcok";
							}

							Command sendCommand = new Command (this, _command.Header, string.Empty);
							
							// The reply goes out through the owner's normal asynchronous send,
							// with an empty body.
							_owner.SendCommandAsync(sendCommand);
						}
					}
					catch ( ArgumentNullException ane )
					{
						error.SetHasError( true );
						error.SetError( "ArgumentNullException" );
						error.Exception = ane;
					}
					catch ( ArgumentOutOfRangeException aore )
					{
						error.SetHasError( true );
						error.SetError( "ArgumentOutOfRangeException" );
						error.Exception = aore;
					}
					catch ( SocketException se )
					{
						error.SetHasError( true );
						error.SetError( _owner.SocketExceptionProcess( se ) );
						error.Exception = se;
					}
					catch ( ObjectDisposedException ode )
					{
						error.SetHasError( true );
						error.SetError( "ObjectDisposedException" );
						error.Exception = ode;
					}
					catch ( Exception ex )
					{
						error.SetHasError( true );
						error.SetError( "Exception" );
						error.Exception = ex;
					}
					finally
					{
						if ( fileStream != null )
						{
							fileStream.Dispose();
						}

						if ( _socket != null )
						{
							try
							{
								// Restores the send buffer size; if the socket was disposed
								// meanwhile, this is only logged.
								_socket.SendBufferSize = defaultReceiveBufferSize;
							}
							catch ( ObjectDisposedException ode )
							{
								ErrorEventArgs errorLog = new ErrorEventArgs();
								errorLog.SetHasError( true );
								errorLog.SetError( "Socket ObjectDisposedException" );
								errorLog.Exception = ode;
								WriteErrorLog( errorLog );
							}
						}
					}
				}

				// Success needs no error and every byte of file and header sent.
				if ( !error.HasError && expectedSize == sendTotalSize )
				{
					OnTransmitCompleted();
				}
				else
				{
					OnTransmitFailure( error );
				}
			}
		}
		#endregion //File Receive

		#region Send()
		#region [SSL Sending]
		/// <summary>
		/// Starts the SSL sender thread unless the flag shows one running; the lock keeps two
		/// enqueuers from starting two threads.
		/// </summary>
		public void StartSslSenderThread()
		{
			lock ( SslSendLocker )
			{
				if ( !IsRunSenderSSL )
				{
					IsRunSenderSSL = false;
					_sendThreadSSL = new Thread( SendCommandSSL );
					_sendThreadSSL.Name = string.Format( "{0}.SenderThreadSSL.{1}", GetType().FullName, Name );
					try
					{
						_sendThreadSSL.Start();
						IsRunSenderSSL = true;
					}
					catch ( Exception ex )
					{
						// If the thread cannot start, the flag is cleared so the next enqueue
						// tries again.
						IsRunSenderSSL = false;
						LogUtil.DLog.ERROR( "[{0}] {1}", "NetworkCore_Send.StartSslSendeThread", ex );
					}
				}
			}
		}
		/// <summary>
		/// Queues a command for the single SSL sender thread, starting the thread if needed;
		/// commands are sent in enqueue order.
		/// </summary>
		protected void SendCommandSSL( Command command )
		{
			// SSL
			_commandQueueSSL.Enqueue( command );
			StartSslSenderThread();
		}
		/// <summary>
		/// Sender loop: while connected and running, it takes the next command only when no write
		/// is in flight, marks the queue busy and starts the write, then sleeps 1 ms each pass.
		/// </summary>
		private void SendCommandSSL()
		{
			IsRunSenderSSL = true;
			Command command = null;
			while ( IsConnected && IsRunSenderSSL )
			{
				if ( !_sendingCommandSSL && _commandQueueSSL.Count > 0 )
				{
					command = (Command)_commandQueueSSL.Dequeue();

					if ( null != command )
					{
						SetSending( true );
						SendCommandAsync( command );
					}
				}
				Thread.Sleep( SSL_THREAD_SLEEP );
			}
			// On exit the busy flag and run flag are cleared so a later enqueue can start a fresh
			// thread.
			SetSending( false );
			IsRunSenderSSL = false;
		}
		/// <summary>
		/// The busy flag is written under the queue object's lock.
		/// </summary>
		private void SetSending( bool isSending )
		{
			lock ( _commandQueueSSL )
			{
				_sendingCommandSSL = isSending;
			}
		}
		#endregion [SSL Sending]

		/// <summary>
		/// Obsolete; it builds the frame bytes and sends nothing.
		/// </summary>
		[Obsolete( "미사용" )]
		public void SendCommand(ICommandHeader header, string message)
		{
			if (header != null)
			{
                byte[] sendData = null;
                sendData = GetCommandToBytes(header, message);
			}
		}

		/// <summary>
		/// Builds the full frame and starts one asynchronous send. The outcome is reported from the
		/// callback as CommandSended or CommandSendFailure; errors caught here only clear the SSL
		/// busy flag and raise no event.
		/// </summary>
		protected void SendCommandAsync( Command command )
		{
			// 전문 공통  헤더를 byte[] 형태로 얻음

			ErrorEventArgs error = new ErrorEventArgs();

			if ( command.Header != null )
			{
				byte[] sendBuffer = null;
				sendBuffer = GetCommandToBytes( command.Header, command.ObjectData );
				// Size covers the header and the body, which is what the callback compares the
				// sent count with.
				command.Size = sendBuffer != null ? sendBuffer.Length : 0;

				try
				{
					if ( sendBuffer != null )
					{
						// 비동기 콜백 처리를 위한 상태 클래스 생성
						var localState = new CommandAsyncState( command, UseSsl ? (object)_ssl : (object)_socket );
						command.StartTime = DateTime.Now;
						// 비동기 동기화 콜백에 대한 이벤트 핸들러를 등록한다.
						if ( null != _socket )
						{
							if ( UseSsl )
							{
								try
								{
									_ssl.BeginWrite( sendBuffer, 0, (int)command.Size, new AsyncCallback( this.SendCommandAsyncCallback ), localState );
								}
								catch ( Exception )
								{
									// A failed BeginWrite frees the SSL queue so the next command
									// can go out.
									SetSending( false );
								}
							}
							else
							{
								_socket.BeginSend( sendBuffer, 0, (int)command.Size, SocketFlags.None, new AsyncCallback( this.SendCommandAsyncCallback ), localState );
							}
						}
					}
					else
					{
						error.SetHasError( true );
						error.SetError( "전문 데이터를 만들지 못했습니다." );
					}

				}
				catch ( SocketException se )
				{
					error.SetHasError( true );
					error.SetError( SocketExceptionProcess( se ) );
					error.Exception = se;
				}
				catch ( ArgumentOutOfRangeException aore )
				{
					error.SetHasError( true );
					error.SetError( aore.Message );
					error.Exception = aore;
				}
				catch ( ObjectDisposedException ode )
				{
					error.SetHasError( true );
					error.SetError( ode.Message );
					error.Exception = ode;
				}
				catch ( System.Exception ex )
				{
					error.SetHasError( true );
					error.SetError( ex.Message );
					error.Remarks = "Unkonwn Exception!";
					error.Exception = ex;
				}
				finally
				{
					if ( error.HasError )
					{
						SetSending( false );
					}
				}
			}
			else
			{
				error.SetHasError( true );
				error.SetError( "전문 헤더가 없습니다." );
				SetSending( false );
			}
		}
		/// <summary>
		/// SendCommandAsync()에 대한 콜백 함수
		/// </summary>
		/// <param name="ar">비동기 작업 결과</param>
		private void SendCommandAsyncCallback( IAsyncResult ar )
		{
			// Ends the asynchronous send: EndWrite for SSL, which counts the whole frame as sent
			// and frees the queue, or EndSend for a plain socket, whose returned count must equal
			// the frame size.
			ErrorEventArgs error = new ErrorEventArgs();

			CommandAsyncState state = (CommandAsyncState)ar.AsyncState;
			object acceptedState;
			if ( UseSsl )
			{
				acceptedState = (SslStream)state.State;
			}
			else
			{
				acceptedState = (Socket)state.State;
			}

			int sendedSize = 0;
			try
			{
				if ( UseSsl )
				{
					((SslStream)acceptedState).EndWrite( ar );
					sendedSize = (int)state.Command.Size;
					SetSending( false );
				}
				else
				{

					sendedSize = ((Socket)acceptedState).EndSend( ar );
				}
				// The end time is taken after EndWrite or EndSend, so the reported duration covers
				// the whole send.
				state.Command.EndTime = DateTime.Now;
				// A plain-socket send that returns fewer bytes than the frame size counts as a
				// failure.
				if ( sendedSize == state.Command.Size )
				{
					error.SetHasError( false );
				}
				else
				{
					error.SetHasError( true );
					error.SetError( "모든 데이터를 보내지 못했습니다." );
				}

			}
			catch ( ArgumentNullException ane )
			{
				error.SetHasError( true );
				error.SetError( ane.Message );
				error.Exception = ane;
			}
			catch ( ArgumentException ae )
			{
				error.SetHasError( true );
				error.SetError( ae.Message );
				error.Exception = ae;
			}
			catch ( ObjectDisposedException ode )
			{
				error.SetHasError( true );
				error.SetError( ode.Message );
				error.Exception = ode;
			}
			catch ( InvalidOperationException ioe )
			{
				error.SetHasError( true );
				error.SetError( ioe.Message );
				error.Exception = ioe;
			}
			catch ( SocketException se )
			{
				error.SetHasError( true );
				error.SetError( SocketExceptionProcess( se ) );
				error.Exception = se;
			}
			catch ( System.Exception ex )
			{
				error.SetHasError( true );
				error.SetError( ex.Message );
				error.Remarks = "Unkonwn Exception!";
				error.Exception = ex;
			}
			finally
			{
				if ( !error.HasError )
				{
					// The sent event carries the command's header, data, timing and size.
					CommandCoreEventArgs e = new CommandCoreEventArgs( state.Command.Header, state.Command.Data, state.Command.StartTime, state.Command.EndTime, state.Command.Size );

					InternalCommandSended( e );
				}
				else
				{
					CommandErrorEventArgs e = new CommandErrorEventArgs( state.Command.Header, state.Command.Data, error );
					InternalCommandSendFailure( e, Resources.ExpLoc_SendCommandAsyncCallback );
				}
			}
		}

		/// <summary>
		/// Builds header + body bytes: a string becomes UTF-8 with 0x1E bytes removed, a byte array
		/// is used as is, and a MemoryStream is read whole and then disposed. Any other data type
		/// gets no body and a length of 0.
		/// </summary>
		private byte[] GetCommandToBytes(ICommandHeader header, object data)
		{
			int dataLength = 0;
			int headerLength = 0;

			byte[] result = null;

			byte[] headerBody = null;
			byte[] body = null;
			try
			{
				// The type is matched by its short name, so only those exact types take a body
				// branch.
				string dataType = data.GetType().Name;

				if (string.Compare(dataType, typeof(string).Name) == 0)
				{
					// Xml 형식의 전문 임
					Encoding encoding = GetEncoding();
					string textBody = data as string;
					// An empty string produces a header with a body length of 0.
					if (!string.IsNullOrEmpty(textBody))
					{
						dataLength = encoding.GetByteCount(textBody);
                        byte[] orgBytes = encoding.GetBytes(textBody);
                        // The body is sized to the encoded text, but only the first orgLength
                        // bytes are copied into the frame. For example, "a", 0x1E, "b" encodes to
                        // 3 bytes and leaves a 2-byte body.
                        body = new byte[orgBytes.Length];
                        int orgLength = 0;
                        // delimiter 제거
                        foreach (var item in orgBytes)
                        {
                            if (item != 0x1e)
                            {
                                body[orgLength] = item;
                                orgLength++;
                            }
                        }
                        dataLength = orgLength;
					}
				}
				else if (string.Compare(dataType, typeof(byte[]).Name) == 0)
				{
					byte[] binBody = (byte[])data;
					dataLength = binBody.Length;
					body = binBody;
				}
                else if (string.Compare(dataType, typeof(MemoryStream).Name) == 0)
                {
                    MemoryStream stream = data as MemoryStream;
                    try
                    {
                        body = new byte[stream.Length];
                        stream.Position = 0;
                        stream.Read(body, 0, (int)stream.Length);
                        dataLength = body.Length;
                    }
                    finally
                    {
                        if (stream != null)
                        {
                            // The caller's stream is disposed after it is read, so it cannot be
                            // reused.
                            stream.Dispose();
                        }
                    }
                }
				// The header is built for the final body length, after any 0x1E bytes were
				// removed.
				headerBody = header.GetBytes(dataLength);
				headerLength = headerBody.Length;

				result = new byte[(headerLength + dataLength)];

				// 헤더 입력
				Array.Copy(headerBody, 0, result, 0, headerLength);
				if (body != null)
				{
					// 데이터 입력
					Array.Copy(body, 0, result, headerLength, dataLength);
				}

			}
			catch (Exception ex)
			{
				LogUtil.DLog.ERROR("[Network.Core.GetCommandBytes] {0}", ex.ToString());
			}
			// Any failure, including null data, is logged and yields null, which SendCommandAsync
			// treats as a frame it could not build.
			return result == null ? null : (byte[])result.Clone();
		}

		#endregion //Send

		#region Compress&Decompress

		/// <summary>
		/// byte[]를 압축한 후 byte[]로 변환한다.
		/// </summary>
		/// <param name="message">압축 대상 byte[]</param>
		/// <returns>압축된 byte[]</returns>
		private byte[] CompressToArray(byte[] message)
		{
			// Gzip-compresses a byte array in memory.
			byte[] sendBytes = null;

			MemoryStream result = new MemoryStream ();
			// leaveOpen is true so the memory stream is still readable after Close has flushed the
			// gzip footer.
			GZipStream zip = new GZipStream (result, CompressionMode.Compress, true);

			zip.Write(message, 0, message.Length);
			zip.Close();

			sendBytes = result.ToArray ();

			result.Close();

			return sendBytes;
		}

		#endregion //Compress&Decompress

		/// <summary>
		/// Synchronously sends over the plain socket in chunks of the socket's send buffer size,
		/// pausing 4 ms between chunks. With 10000 bytes and an 8192-byte buffer it sends 8192 and
		/// then 1808.
		/// </summary>
		protected long Send( byte[] buffer, int offset, int size, ref ErrorEventArgs error )
		{
			long ret = 0;
			if ( IsConnected )
			{
				try
				{
					int msgLen = 0;
					int sendLen = 0;
					int readLen = 0;

					int writedSize = 0;
					int socketBufferSize = _socket.SendBufferSize;
					SocketError sockErr = SocketError.Success;
					// The length to send is size minus offset, counted from offset.
					msgLen = size - offset;

					// Stops once all bytes are counted or the out parameter reports a socket
					// error; that overload does not throw for socket errors.
					while ( msgLen - writedSize > 0 && sockErr == SocketError.Success )
					{
						sendLen = Math.Min( socketBufferSize, msgLen - writedSize );
						
						readLen = _socket.Send( buffer, offset + writedSize, sendLen, SocketFlags.None, out sockErr );
						writedSize += readLen;
						Thread.Sleep( DefaultSend_SleepTime );
					}

					// The return value is the offset argument; the count sent is kept only in
					// writedSize.
					ret = offset;
					error.SetHasError( false );
				}
				catch ( ArgumentNullException ane )
				{
					error.SetHasError( true );
					error.SetError( ane.ToString() );

				}
				catch ( ArgumentOutOfRangeException aore )
				{
					error.SetHasError( true );
					error.SetError( aore.ToString() );
				}
				catch ( SocketException se )
				{
					error.SetHasError( true );
					error.SetError( se.ToString() );
				}
				catch ( ObjectDisposedException ode )
				{
					error.SetHasError( true );
					error.SetError( ode.ToString() );
				}
				catch ( System.Exception ex )
				{
					error.SetHasError( true );
					error.SetError( ex.Message );
					error.Remarks = "Unkonwn Exception!";
					error.Exception = ex;

				}
			}
			else
			{
				// Without a connection nothing is sent and the error is filled in for the caller.
				error.SetHasError( true );
				error.SetError( "원격지 호스트에 연결되어 있지 않습니다." );
			}

			return ret;
		}
		/// <summary>
		/// Starts the upload on its own thread over the current socket and, with SSL, the current
		/// SslStream.
		/// </summary>
		public void SendFile( Command command, FileTransmitBase args )
		{
			SendFileAsyncProcess process = new SendFileAsyncProcess( this, _socket, command, args );
			process.UseSsl = UseSsl;
			if ( UseSsl )
			{
				process.Ssl = _ssl;
			}
			Thread thread = new Thread( process.Start );
			thread.Name = string.Format( "{0}.SendFile: [{1}]", GetType().FullName, args.FullName );
			thread.Start();
		}
	}
}
