using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Web;
using Dorverix.Net.Json;
using System.Timers;
using System.Threading;
using Dorverix.CafeMessenger.Core;

namespace Dorverix.CafeMessenger.Data.Info
{
	/// <summary>
	/// Config 정보관리 클래스
	/// 본인 포함.
	/// </summary>
	public sealed class MyInfo : TinyUserInfo
	{
		#region LoginInfo Change Event
		/// <summary>
		/// 현재 내 근무 상태
		/// </summary>
		public event EventHandler StatusChanged;
		/// <summary>
		/// 전화 상태
		/// </summary>
		public event EventHandler PhoneStatusChanged;
		/// <summary>
		/// 야간 담당설정
		/// </summary>
		public event EventHandler NightDutyChanged;
		/// <summary>
		/// 모니터링 설정
		/// </summary>
		public event EventHandler AuditChanged;
		/// <summary>
		/// 녹취설정.
		/// 장비 변경시
		/// 녹취 상태 변경시
		/// </summary>
		public event EventHandler VoiceRecordChanged;
		#endregion

		/// <summary>
		/// 전체에서 하나의 데이터 객체를 가지도록 해준다.
		/// </summary>
		private static MyInfo _myInfo = new MyInfo();
		/// <summary>
		/// MyInfo 인스턴스 생성
		/// </summary>
		public static MyInfo Instance
		{
			get
			{
				// The single instance is created when the type is first used. Its constructor is
				// private, so this is the only instance.
				return _myInfo;
			}
		}

		public abstract class InfoBase
		{
			protected MyInfo _owner; 

			public InfoBase(MyInfo owner)
			{
				_owner = owner;
			}
			public abstract void SetData(object data);

			public void SetProperties(string value)
			{
				// Input is "key=value;key=value". Empty entries are dropped and keys are
				// upper-cased before OnSetValue. For example, "a=1;b;c=2" passes ("A","1") and
				// ("C","2"), and "b" is skipped because it does not split into exactly two parts.
				var parts = value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				string[] keyVal = null;
				foreach (string p in parts)
				{
					keyVal = p.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
					if (keyVal.Length == 2)
					{
						OnSetValue(keyVal[0].ToUpper(), keyVal[1]);
					}
				}
			}
			[Obsolete("구현안됨")]
			protected virtual void OnSetValue(string key, string value) { }
		}

		/// <summary>
		/// 기관 번호
		/// </summary>
		private int _orgId = 1;
		/// <summary>        
		/// 기관번호
		/// </summary>
		public int OrgID
		{
			get 
			{
				return _orgId; 
			}
			set 
			{
				_orgId = value; 
			}
		}

		/// <summary>
		/// 로그인 아이디
		/// </summary>
		private string _loginId;
		/// <summary>
		/// 로그인 아이디
		/// </summary>
		public string LoginId
		{
			get
			{
				return _loginId;
			}
			set
			{
				_loginId = value;
			}
		}
		public string LoginPassword { get; set; }
		
		
		/// <summary>
		/// 19. 사원번호
		/// </summary>
		private string _empNo;
		/// <summary>
		/// 19. 사원번호
		/// </summary>
		public string EmpNo
		{
			get 
			{
				return _empNo; 
			}
			set 
			{ 
				_empNo = value; 
			}
		}

		/// <summary>
		/// 부서 번호
		/// </summary>
		private int _parentId;
		/// <summary>
		/// 부서 번호
		/// </summary>
		public int ParentID
		{
			get 
			{
				return _parentId; 
			}
			private set 
			{
				_parentId = value;
			}
		}

		/// <summary>
		/// 부서명
		/// </summary>
		private string _parentName;
		/// <summary>
		/// 부서명
		/// </summary>
		public string ParentName
		{
			get 
			{ 
				return _parentName; 
			}
			private set 
			{ 
				_parentName = value;
			}
		}

		/// <summary>
		/// 조직 전체 경로명
		/// </summary>
		private string _groupFullName;
		/// <summary>
		/// 부서까지 포함된 조직 명칭
		/// </summary>
		public string GroupFullName
		{
			get 
			{
				return _groupFullName; 
			}
			private set 
			{ 
				_groupFullName = value;
			}
		}
		

		/// <summary>
		/// UP 그룹일경우 정렬용으로 사용 가능.
		/// 최상위 부서 처리
		/// </summary>
		private int _seqDept;
		/// <summary>
		/// 정렬 순서
		/// </summary>
		public int Sequence
		{
			get 
			{ 
				return _seqDept; 
			}
			private set 
			{ 
				_seqDept = value;
			}
		}

		private string _areaCode;
		public string AreaCode
		{
			get
			{ 
				return _areaCode;
			}
			private set 
			{
				_areaCode = value;
			}
		}

		
		private string _officeNum;
		public string OfficeNumber
		{
			get 
			{
				return _officeNum; 
			}
			private set 
			{
				_officeNum = value;
			}
		}

		/// <summary>
		/// 맥 주소
		/// </summary>
		private string _macAddress;
		/// <summary>
		/// 맥 주소
		/// </summary>
		public string MacAddress
		{
			get 
			{
				if (_macAddress != null)
				{
					return _macAddress;
				}
				else
				{
					return string.Empty;
				}
			}
			private set 
			{
				_macAddress = value;
			}
		}
		/// <summary>
		/// (지역번호) ].
		/// 사무실전번
		/// 전화번호[3 or 7]
		/// </summary>
		public string Telephone1WithPrefix
		{
			get
			{
				StringBuilder retVal = new StringBuilder();
				// Each part is added only when non-empty. Area "02", office "123" and Telephone1
				// "4567" give "(02) 123-4567". With no office number, the extension follows the
				// area code directly.
				if (!string.IsNullOrEmpty(_areaCode))
				{
					retVal.AppendFormat("({0})", _areaCode);
				}
				if (!string.IsNullOrEmpty(_officeNum))
				{
					retVal.AppendFormat(" {0}-", _officeNum);
				}
				if (!string.IsNullOrEmpty(Telephone1))
				{
					retVal.Append(Telephone1);
				}

				return retVal.ToString();
			}
		}

		/// <summary>
		/// 현재 내 근무 상태
		/// </summary>
		private StatusType _status;
		/// <summary> 
		/// 현재 내 근무 상태
		/// </summary>
		public StatusType Status
		{
			get 
			{ 
				return _status;
			}
			set
			{
				// The event fires only on a real change, so assigning the current value raises
				// nothing. The same rule holds for PhoneStatus and VoiceRecordStatus.
				if (_status == value) return;

				_status = value;

				if (StatusChanged != null)
				{ StatusChanged(this, EventArgs.Empty); }
			}
		}

		private PhoneStatusType _phoneStatus;
		/// <summary>
		/// 전화 상태
		/// </summary>
		public PhoneStatusType PhoneStatus
		{
			get
			{
				return _phoneStatus;
			}
			set
			{
				if (_phoneStatus == value) { return; }
				_phoneStatus = value;
				if (PhoneStatusChanged != null)
				{ PhoneStatusChanged(this, EventArgs.Empty); }
			}
		}

		/// <summary>
		/// 전화기 상태 체크
		/// </summary>
		public bool IsPhoneActive
		{
			get
			{
				// Both NA and Unknown count as inactive, and every other phone status counts as
				// active.
				if (_phoneStatus == PhoneStatusType.NA ||
					_phoneStatus == PhoneStatusType.Unknown)
				{ return false; }
				return true;
			}
		}

		/// <summary>
		/// 소리 방송 체크
		/// 전화기 상태와 권한에 따라 체크.
		/// </summary>
		public bool SoundBroadCastingEnabled
		{
			// _authInfo is created in the constructor, so Auth is never null here even before
			// login data arrives.
			get { return IsPhoneActive && _authInfo.VoiceBroadcast; }
		}

		/// <summary>
		/// 메시지 방송 체크
		/// 전화기 상태(NA인가 유목코드에 따라서만 체크).
		/// </summary>
		public bool MessageBroadCastingEnabled
		{
			get { return IsPhoneActive; }
		}

		/// <summary>
		/// 상담원인지 체크
		/// </summary>
		public bool IsCounselor
		{
			get;
			private set;
		}

		/// <summary>
		/// 자동녹취 상태
		/// </summary>
		private VoiceRecordingAction _voiceRecSta = VoiceRecordingAction.Stop;
		public VoiceRecordingAction VoiceRecordStatus
		{
			get { return _voiceRecSta; }
			set
			{
				if (_voiceRecSta != value)
				{
					_voiceRecSta = value;
					
					if (VoiceRecordChanged != null)
					{
						VoiceRecordChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// 본인정보 권한 체크
		/// </summary>
		private AuthInfo _authInfo;
		/// <summary>
		/// 인증 정보
		/// </summary>
		public AuthInfo Auth
		{
			get 
			{
				return _authInfo; 
			}
		}

		/// <summary>
		/// 뷱ㅗㄴ인 전화 설정
		/// </summary>
		private ConfigInfo _configInfo;
		public ConfigInfo Config
		{
			get { return _configInfo; }
		}

		/// <summary>
		/// 내가 조회된  조직
		/// </summary>
		public GroupInfo DefaultGroup
		{
			get;
			set;
		}

		/// <summary>
		/// 멘트 녹취 여부
		/// </summary>
		public bool IsMentVoiceRec
		{ 
			get; 
			set; 
		}

        /// <summary>
        /// Email1 에서 아이디만 추출한것
        /// </summary>
        public string MailId
        {
            get
            {
                if (string.IsNullOrEmpty(Email1))
                {
                    return string.Empty;
                }
                // A non-empty Email1 must contain '@', because IndexOf returns -1 otherwise and
                // Substring rejects a negative length. The result is the text before the first
                // '@'.
                return Email1.Substring(0, Email1.IndexOf('@'));
            }
        }

        /// <summary>
        /// Email1 에서 도메인만 추출한것
        /// </summary>
        public string MailDomain
        {
            get
            {
                if (string.IsNullOrEmpty(Email1))
                {
                    return string.Empty;
                }
                // Without an '@', IndexOf + 1 is 0, so the whole Email1 is returned.
                return Email1.Substring(Email1.IndexOf('@') + 1);
            }
        }
        public List<BookMarkInfo> ManagerBookMarkList { get; set; }

        public List<BookMarkInfo> UserBookMarkList { get; set; }

		/// <summary>
		/// 자기자신 기본 생성
		/// 폰 상태 등을 위한것
		/// </summary>
		private MyInfo() : base()
		{
			// The sub-objects exist before any SetData call, so Auth and Config can be read at any
			// time.
			_authInfo = new AuthInfo(this);
			_configInfo = new ConfigInfo(this);
		}

		/// <summary>
		/// 내 정보 비교
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static bool ItisMe(string id)
		{
			// An empty own ID never matches, even when id is also empty. The comparison is ordinal
			// and case-sensitive.
			if (string.IsNullOrEmpty(Instance.ID)
				|| Instance.ID != id)
			{
				return false;
			}
			return true;
		}

		#region Set Information
		/// <summary>
		/// XML에 의한 로그인 정보 설정
		/// 외부로 구현 노출
		/// 2010.08.05
		/// JSON Object 에의한 설정
		/// 외부로 구현 노출
		/// 2010.09.23
		/// </summary>
		public void SetData(object data)
		{
			// Input is dispatched on its runtime type. A string is wrapped in a StringReader that
			// this method closes. A TextReader passed in is not closed here, so the caller keeps
			// ownership of it. Null and any other type are only logged, and the current values
			// stay as they are.
			if (data is string)
			{
				StringReader stringReader = new StringReader((string)data);
				InternalSetData(stringReader);
				stringReader.Close();
				return;
			}
			if (data is TextReader)
			{
				InternalSetData((TextReader)data);
				return;
			}
			if (data is JsonObjectCollection)
			{
				InternalSetData((JsonObjectCollection)data);
				return;
			}
			LogUtil.DLog.ERROR("[MyInfo.SetData] Login Info Data Can Not Parse!!! Type:{0}  Data:{1}", data == null ? "null" : data.GetType().ToString(), data);
		}

		private void InternalSetData(JsonObjectCollection loginDataJson)
		{
			// Status and PhoneStatus are set here, before authority and userConfig, so
			// StatusChanged and PhoneStatusChanged handlers run while Auth and Config still hold
			// the values from the previous load.
			this.ID = JsonUtil.GetStringValue(loginDataJson["userId"]);
			this.Name = JsonUtil.GetStringValue(loginDataJson["userName"]);
			this.ParentID = JsonUtil.GetInt32Value(loginDataJson["parentGroupId"]);
			this.ParentName = JsonUtil.GetStringValue(loginDataJson["parentGroupName"]);
			this.GroupId = JsonUtil.GetInt32Value(loginDataJson["groupId"]);
			this.GroupName = JsonUtil.GetStringValue(loginDataJson["groupName"]);
			this.GroupFullName = JsonUtil.GetStringValue(loginDataJson["fullGroupPath"]);
			this.CompanyName = JsonUtil.GetStringValue(loginDataJson["companyName"]);
			this.Position = JsonUtil.GetStringValue(loginDataJson["position"]);
			this.AreaCode = JsonUtil.GetStringValue(loginDataJson["areaCode"]);
			this.OfficeNumber = JsonUtil.GetStringValue(loginDataJson["officeNumber"]);
			this.Telephone1 = JsonUtil.GetStringValue(loginDataJson["extensionNumber"]);
			this.MobileNo = JsonUtil.GetStringValue(loginDataJson["mobile"]);
			this.Email1 = JsonUtil.GetStringValue(loginDataJson["email1"]);
			this.Business = JsonUtil.GetStringValue(loginDataJson["biz"]);
			this.Picture = JsonUtil.GetStringValue(loginDataJson["picturePath"]);
			this.Status = (StatusType)JsonUtil.GetInt16Value(loginDataJson["status"]);
			// A missing phoneStatus defaults to NA, which IsPhoneActive treats as inactive.
			this.PhoneStatus = (PhoneStatusType)JsonUtil.GetByteValue(loginDataJson["phoneStatus"], (byte)PhoneStatusType.NA);
			this.MacAddress = JsonUtil.GetStringValue(loginDataJson["macAddress"]);
			this.Noti = JsonUtil.GetStringValue(loginDataJson["personalNotice"]);
			this.EmpNo = JsonUtil.GetStringValue(loginDataJson["empNo"]);

			// A missing or non-object authority or userConfig is logged by the sub-object, which
			// then keeps its previous values.
			_authInfo.SetData(loginDataJson["authority"]);
			_configInfo.SetData(loginDataJson["userConfig"]);

		}

		/// <summary>
		/// xml Text 값으로 정보 셋팅
		/// </summary>
		private void InternalSetData(TextReader stream)
		{
			string infoName = "loginUser";

			NameTable bnt = new NameTable();
			bnt.Add(infoName);

			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			settings.IgnoreWhitespace = true;
			settings.IgnoreProcessingInstructions = true;
			settings.NameTable = bnt;

			XmlReader parser = XmlReader.Create(stream, settings);

			// MoveToContent skips the declaration, ReadToDescendant moves to loginUser, and Read
			// steps onto its first child. If loginUser is absent, the reader ends at NodeType None
			// and the loop exits on its first pass.
			parser.MoveToContent();
			parser.ReadToDescendant(infoName);
			parser.Read();
			string value = string.Empty;
			string name  = string.Empty;

			while (true)
			{
				if (parser.NodeType == XmlNodeType.Element)
				{
					name = parser.Name;
					// ReadElementString consumes the whole element and leaves the reader on the
					// next node; it is the only call that moves the reader inside this loop. So
					// every child of loginUser must be a text-only element, and an element with
					// child elements makes ReadElementString throw.
					value = parser.ReadElementString();
					switch (name)
					{
						// An empty orgID falls back to 1 and empty id fields fall back to 0. A
						// non-numeric value makes int.Parse throw.
						case "orgID": OrgID = int.Parse(string.IsNullOrEmpty(value) ? "1" : value); break;
						// Most fields accept both a long tag and a short tag. Whichever appears
						// later in the document wins.
						case "userId":
						case "uID": ID = value; break;
						case "userName":
						case "uNM": Name = value; break;
						case "parentID":
						case "pID":
							ParentID = int.Parse(string.IsNullOrEmpty(value) ? "0" : value); break;
						case "parentName":
						case "pNM": ParentName = value; break;
						case "groupID":
						case "gID":
							GroupId = int.Parse(string.IsNullOrEmpty(value) ? "0" : value); break;
						case "gNM": GroupName = value; break;
						case "fullGroupName":
						case "fgNM": GroupFullName = value; break;
						case "cNM": CompanyName = value; break;
						case "position":
						case "poz": Position = value; break;
						case "areaCode": _areaCode = value; break;
						case "officeNum": _officeNum = value; break;
						case "phoneNumber":
						case "tel1": Telephone1 = value; break;
						case "mobilePhone":
						case "mob1": MobileNo = value; break;
						case "eml1": Email1 = value; break;
						case "eml2": Email2 = value; break;
						case "picture":
						case "pic": Picture = value; break;
						case "biz": Business = value; break;
						case "memo": Memo = value; break;
						case "telSta":
							int p = (int)PhoneStatusType.NA;
							// On failure TryParse writes 0 over the NA default, so an unparsable
							// value yields (PhoneStatusType)0. The byte cast keeps only the low 8
							// bits, so 300 becomes 44.
							int.TryParse(value, out p);
							PhoneStatus = (PhoneStatusType)((byte)p);
							break;
						case "sta":
							short st = (short)StatusType.Unknown;
							// As with telSta, a failed parse leaves 0 rather than Unknown.
							short.TryParse(value, out st);
							Status = (StatusType)st;
							break;
						case "mac": MacAddress = value; break;
						case "empNo": EmpNo = value; break;
						case "auth": _authInfo.SetProperties(value); break;
						case "cfg": _configInfo.SetProperties(value); break;
						// The notice is HTML-decoded only on the XML path. The JSON personalNotice
						// is stored as received.
						case "noti": Noti = HttpUtility.HtmlDecode(value); break;
						case "counselor":
							int v = 0;
							int.TryParse(value, out v);
							// Only the exact value 1 marks a counselor. Any other value, including
							// one that fails to parse, gives false.
							this.IsCounselor  = v == 1;
							break;
						case "svrDateTime":						
							// The value must match yyyyMMddHHmmss exactly or ParseExact throws a
							// FormatException, which ends the whole load. Each svrDateTime element
							// starts a new ticking timer and assigns it to _timer.
							SvrDateTime = DateTime.ParseExact(value, "yyyyMMddHHmmss", new System.Globalization.CultureInfo("ko-KR"));
							StartSvrDateTimeThread();
							break;
					}
				}

				// [2010-02-17] IOE 발생 시 배후 처리 구현.
				if ((parser.Name == infoName && parser.NodeType == XmlNodeType.EndElement) ||
					 parser.NodeType == XmlNodeType.None)
				{ break; }
				// The loop sleeps once per node, adding about a millisecond for each element read.
				Thread.Sleep(1);
			}
			parser.Close();
			parser = null;
		}
		#endregion

		/// <summary>
		/// 서버 시간 적용 스레드
		/// </summary>
		private System.Timers.Timer _timer;
		/// <summary>
		/// 서버 시간 적용 스레드 시작.
		/// </summary>
		private void StartSvrDateTimeThread()
		{
			// [2010-10-19] 서버시간 변경  반영
			StopSvrDateTimeThread();
			_timer = new System.Timers.Timer();
			_timer.Interval = 1000;
			// Elapsed fires on a thread-pool thread. Each tick adds exactly one second, so the
			// clock advances by counting ticks rather than by measuring elapsed time.
			_timer.Elapsed += ( s, e) =>
			{
				SvrDateTime = SvrDateTime.AddSeconds(1);
			};
			_timer.Start();
		}

		/// <summary>
		/// 시간 적용 스레드 중지
		/// [2010-11-24] 프로그램 끝나지 않음 buf 처리
		/// </summary>
		public void StopSvrDateTimeThread()
		{
			// Once _timer is null, a second call does nothing.
			if (_timer != null)
			{
				_timer.Stop();
				_timer.Dispose();
				_timer = null;
			}
		}

		/// <summary>
		/// 나의 UserInfo를 반환한다..
		/// </summary>
		/// <returns></returns>
		public UserInfo GetUserInfo()
		{
			// The returned UserInfo copies the current Status and PhoneStatus. Later changes to
			// MyInfo do not update it.
			return new UserInfo(this)
			{
				UserType = UserType.UcUser,
				Status = this.Status,
				PhoneStatus = this.PhoneStatus
			};
		}

		#region sub class
		#region AuthInfo
        /// <summary>
        /// 내 권한 정보
        /// </summary>
        public sealed class AuthInfo : InfoBase
        {
            /// <summary>
            /// 권한 정보 변경
            /// </summary>
            public event EventHandler AuthInfoChanged;

            public bool Secretary { get; private set; }
            public bool VoiceBroadcast { get; private set; }
            /// <summary>
            /// A change tells MyInfo's AuditChanged (the main window's audit button).
            /// </summary>
            public Auth_Audit Audit
            {
                get { return _audit; }
                set
                {
                    if (_audit == value) return;
                    _audit = value;
                    if (_owner.AuditChanged != null)
                        _owner.AuditChanged(_owner, EventArgs.Empty);
                }
            }
            private Auth_Audit _audit;
            public bool Vms { get; private set; }
            public bool Ars { get; private set; }
            public bool Sms { get { return false; } private set { } }

            /// <summary>
            /// 내 녹취
            /// 01 : 수신녹취
            /// 02 : 발신녹취
            /// 03 : 발수신 동시 녹취
            /// </summary>
            public Auth_VoiceRecord VoiceRecord { get; private set; }

            public Auth_NameCard NameCard { get; private set; }
            public bool UseNameCard
            {
                get
                {
                    return !(NameCard == Auth_NameCard.None);
                }
            }

            /// <summary>
            /// MMS 지원
            /// </summary>
            public bool SupportMMS
            {
                get
                {
                    if (!UseNameCard) return false;
                    // Bit 0x02 of NameCard marks MMS support. For example, NameCard 3 gives true
                    // and 1 gives false; None always gives false.
                    return (NameCard & Auth_NameCard.MMS) == Auth_NameCard.MMS;
                }
            }
            /// <summary>
            /// A change tells MyInfo's NightDutyChanged (the main window's night-duty button).
            /// </summary>
            public Auth_NightDuty NightDuty
            {
                get { return _nightDuty; }
                set
                {
                    if (_nightDuty == value) return;
                    _nightDuty = value;
                    if (_owner.NightDutyChanged != null)
                        _owner.NightDutyChanged(_owner, new Commands.Events.NightDutyEventArgs(true, value));
                }
            }
            private Auth_NightDuty _nightDuty;
            public bool GroupManager { get; private set; }
            public bool Counselor { get; private set; }

            /// <summary>
            /// 메시지 자료 접근(받기/보내기)
            /// </summary>
            public bool MessageFileTrnas { get; private set; }
            /// <summary>
            /// 대화 자료 접근(받기/보내기)
            /// </summary>
            public bool ChatFileTrnas { get; private set; }
            /// <summary>
            /// 내보내기
            /// </summary>
            public bool ContactExport { get; private set; }
            /// <summary>
            /// 가져오기
            /// </summary>
            public bool ContactImport { get; private set; }
            /// <summary>
            /// 개인 연락처 내보내기
            /// </summary>
            public bool OnlyPersonalUserExport { get; private set; }
            /// <summary>
            /// 개인 연락처 탭
            /// </summary>
            public bool PersonalUserTab { get; private set; }
            /// <summary>
            /// 원격 제어
            /// </summary>
            public bool Remote { get; private set; }
            /// <summary>
            /// 화면 공유
            /// </summary>
            public bool ScreenShare { get; private set; }
            /// <summary>
            /// 대화  메신저 이용 
            /// </summary>
            public bool Chat { get; private set; }
            /// <summary>
            /// 메시지 사용 
            /// </summary>
            public bool Message { get; private set; }
            /// <summary>
            /// 주소록 사용
            /// </summary>
            public bool ShowUserInfo { get; private set; }
            /// <summary>
            /// 조직도 보기, 연락처 보기
            /// </summary>
            public bool Organization { get; private set; }
            /// <summary>
            /// 단말기 전화 발신
            /// </summary>
            public bool CallOutbound { get; private set; }
            /// <summary>
            /// 착신전환 및 단말기 착신전환 관련 메뉴
            /// </summary>
            public bool CallForward { get; private set; }
            /// <summary>
            /// 단말기 전화 이동
            /// </summary>
            public bool CallTransfer { get; private set; }
            /// <summary>
            /// 단말기 전화 당겨받기
            /// </summary>
            public bool CallPickup { get; private set; }
            /// <summary>
            /// 문서 저장
            /// </summary>
            public bool DocumentSave { get; private set; }
            /// <summary>
            /// 인쇄하기
            /// </summary>
            public bool Print { get; private set; }

            public AuthInfo(MyInfo owner) : base(owner) { }

            /// <summary>
            /// 각 권한값 설정(PAU; PEU)
            /// </summary>
            /// <param name="value"></param>
            protected override void OnSetValue(string key, string value)
            {
                base.OnSetValue(key, value);
            }

            /// <summary>
            /// 권한 정보 초기 설정
            /// 2010-08-03
            /// payload update 변경에 의한 json data input
            /// </summary>
            public override void SetData(object data)
            {
                var authorityJsonObj = data as JsonObjectCollection; //다른 타입이 넘어오지 않도록 하기
                if (authorityJsonObj == null)
                {
                    LogUtil.DLog.ERROR("[MyInfo.ConfigInfo.SetData] Config Info Json Is Null");
                    return;
                }

                Secretary           = JsonUtil.GetBooleanValue(authorityJsonObj["secretary"]);
                VoiceBroadcast      = JsonUtil.GetBooleanValue(authorityJsonObj["voiceBroadcast"]);
                Audit               = (Auth_Audit)JsonUtil.GetByteValue(authorityJsonObj["audit"]);
                Vms                 = JsonUtil.GetBooleanValue(authorityJsonObj["vms"]);
                Ars                 = JsonUtil.GetBooleanValue(authorityJsonObj["ars"]);
                Sms                 = JsonUtil.GetBooleanValue(authorityJsonObj["sms"]);
                VoiceRecord         = (Auth_VoiceRecord)JsonUtil.GetByteValue(authorityJsonObj["voiceRecord"]);
                NameCard            = (Auth_NameCard)JsonUtil.GetByteValue(authorityJsonObj["nameCard"]);
                NightDuty           = (Auth_NightDuty)JsonUtil.GetByteValue(authorityJsonObj["nightDuty"]);
                GroupManager        = JsonUtil.GetBooleanValue(authorityJsonObj["groupManager"]);
                Counselor           = JsonUtil.GetBooleanValue(authorityJsonObj["counselor"]);
                var tmpFileTransfer = JsonUtil.GetInt32Value(authorityJsonObj["fileTransfer"]);
                // The value holds two decimal digits. The ones digit enables message files and the
                // tens digit enables chat files: 11 enables both, 10 chat only, 1 messages only. A
                // digit other than 1 (as in 21) enables nothing.
                MessageFileTrnas    = tmpFileTransfer % 10 == 1;
                ChatFileTrnas       = tmpFileTransfer / 10 == 1;
                var tmpContactExprtImprtType    = JsonUtil.GetInt32Value(authorityJsonObj["contactExprtImprtType"]);
                ContactExport                   = tmpContactExprtImprtType % 10 == 1;
                ContactImport                   = tmpContactExprtImprtType / 10 == 1;
                OnlyPersonalUserExport          = JsonUtil.GetBooleanValue(authorityJsonObj["onlyPersonalUserExport"]);
                PersonalUserTab                 = JsonUtil.GetBooleanValue(authorityJsonObj["personalUserTab"]);
                Remote                          = JsonUtil.GetBooleanValue(authorityJsonObj["remote"]);
                ScreenShare                     = JsonUtil.GetBooleanValue(authorityJsonObj["screenShare"]);
                Chat                            = JsonUtil.GetBooleanValue(authorityJsonObj["chat"]);
                Message                         = JsonUtil.GetBooleanValue(authorityJsonObj["message"]);
                ShowUserInfo                    = JsonUtil.GetBooleanValue(authorityJsonObj["showUserInfo"]);
                Organization                    = JsonUtil.GetBooleanValue(authorityJsonObj["organization"]);
				string telephoneMode = JsonUtil.GetStringValue(authorityJsonObj["telephoneMode"]);
				if (!string.IsNullOrEmpty(telephoneMode))
				{
					// Each character is a flag in this order: outbound, forward, transfer, pickup.
					// For example, "1010" enables outbound and transfer. Positions past the end of
					// a short string become false. A missing or empty telephoneMode leaves all
					// four as they were.
					CallOutbound					= telephoneMode.Length > 0 ? telephoneMode[0] == '1' : false;
					CallForward						= telephoneMode.Length > 1 ? telephoneMode[1] == '1' : false;
					CallTransfer					= telephoneMode.Length > 2 ? telephoneMode[2] == '1' : false;
					CallPickup						= telephoneMode.Length > 3 ? telephoneMode[3] == '1' : false;

				}
                // DocumentSave and Print are both read from the same saveAndPrint key.
                DocumentSave                    = JsonUtil.GetBooleanValue(authorityJsonObj["saveAndPrint"]);
                Print = JsonUtil.GetBooleanValue(authorityJsonObj["saveAndPrint"]);
               
				// The change event fires once, after every field is set. Audit and NightDuty tell
				// their own changes.
				OnAuthInfoChanged();
            }

			public void OnAuthInfoChanged()
			{
				if (AuthInfoChanged != null)
				{
					AuthInfoChanged(this, EventArgs.Empty);
				}
			}
        }
        #endregion

		#region ConfigInfo

		/// <summary>
		/// 뷱ㅗㄴ인 전화 설정
		/// </summary>
		public sealed class ConfigInfo : InfoBase
		{
			/// <summary>
			/// 전화걸기 접두사
			/// </summary>
			public string Prefix { get; private set; }
			/// <summary>
			/// 채팅 가능 대수(.
			/// 0일 경우 무제한)
			/// </summary>
			public int ChatUserLimit { get; private set; }
			/// <summary>
			/// 메시지 가능 대수(.
			/// 0일 경우 무제한)
			/// </summary>
			public int MessageUserLimit { get; private set; }
			/// <summary>
			/// 공지 가능 대수(.
			/// 0일 경우 무제한)
			/// </summary>
			public int NoticeUserLimit { get; private set; }
			/// <summary>
			/// SMS 발신번호 수정 가능여부
			/// </summary>
			public bool SmsSendNumModify { get; private set; }
			/// <summary>
			/// SMS 사용 가능한 발신번호
			/// </summary>
			public SmsSendNumberType SmsSendNumType { get; private set; }
			/// <summary>
			/// SMS Receive 대상
			/// </summary>
			public SmsReceiverType SmsReceiverType { get; private set; }
			/// <summary>
			/// SMS Receive 대상 제한 수(.
			/// 0 제한 없음)
			/// </summary>
			public int SmsReceiverLimit { get; private set; }
			/// <summary>
			/// SMS Send 제한 수(.
			/// 0 제한 없음)
			/// </summary>
			public int SmsSendLimit { get; private set; }
			/// <summary>
			/// 채팅 이용 시간
			/// </summary>
			public List<TimeFromTo> ChatUseableTimes { get; private set; }
			/// <summary>
			/// 휴대폰 번호 표시 타입
			/// </summary>
			public MobileNumDisplayType MobileNumDisplayType { get; private set; }
			/// <summary>
			/// 나의 설정에 의해서 변경된오딘 상속해지 제한단어들.
			/// </summary>
			public BannedWordCollection BannedWords { get; private set; }
			/// <summary>
			/// Random 수신 여부
			/// </summary>
			public bool UseRandomPickup { get; set; }
			public ConfigInfo(MyInfo owner) : base(owner)
			{
				UseRandomPickup = false;
				ChatUseableTimes = new List<TimeFromTo>();
				BannedWords = new BannedWordCollection();
			}
			/// <summary>
			/// 내 정보값 셋팅.
			/// </summary>
			/// <param name="value"></param>
			protected override void OnSetValue(string key, string value)
			{
				base.OnSetValue(key, value);
			}

			/// <summary>
			/// 설정정보 변경 패스 사용만 
			/// 2010-08-03
			/// payload update 변경에 의한 json data input
			/// </summary>
			public override void SetData(object data)
			{
				var configJsonObj = data as JsonObjectCollection;
				if (configJsonObj == null)
				{
					LogUtil.DLog.ERROR("[MyInfo.ConfigInfo.SetData] Config Info Json Is Null");
					return;
				}

				// Only ChatUseableTimes is reset. BannedWords is not cleared here, so each call
				// adds to the words already held.
				this.ChatUseableTimes.Clear();

				Prefix = JsonUtil.GetStringValue(configJsonObj["prefix"]);
				ChatUserLimit = JsonUtil.GetInt32Value(configJsonObj["chatUserLimit"], 0);
				MessageUserLimit = JsonUtil.GetInt32Value(configJsonObj["messageUserLimit"], 0);
				NoticeUserLimit = JsonUtil.GetInt32Value(configJsonObj["noticeUserLimit"], 0);
				SmsSendNumModify = JsonUtil.GetBooleanValue(configJsonObj["smsSendNumModify"]);
				// A missing smsSendNumType defaults to UcPhone; the other byte-based types default
				// through GetByteValue.
				SmsSendNumType = (SmsSendNumberType)JsonUtil.GetByteValue(configJsonObj["smsSendNumType"], (byte)SmsSendNumberType.UcPhone);
				SmsReceiverType = (SmsReceiverType)JsonUtil.GetByteValue(configJsonObj["smsReceiverType"]);
				SmsReceiverLimit = JsonUtil.GetInt32Value(configJsonObj["smsReceiverLimit"], 0);
				SmsSendLimit = JsonUtil.GetInt32Value(configJsonObj["smsSendLimit"], 0);
				MobileNumDisplayType = (MobileNumDisplayType)JsonUtil.GetByteValue(configJsonObj["mobileNumDisplay"]);
				ChatUseableTimes.AddRange(this.ChatUseableTimeParse(JsonUtil.GetStringValue(configJsonObj["chatUseableTime"])));
				
				var bannedWords = configJsonObj["bannedWordList"] as JsonArrayCollection;
				if (bannedWords != null)
				{
					string word = string.Empty;
					// Entries that are not strings, or are empty, are skipped.
					foreach (JsonObject val in bannedWords)
					{
						word = val.GetValue() as string;
						if (!string.IsNullOrEmpty(word))
						{
							BannedWords.Add(word);
						}
					}
				}
			}

			/// <summary>
			/// 채팅 가능 시간 시간 셋팅
			/// decode
			/// </summary>
			/// <param name="useableTimeStr"></param>
			private TimeFromTo[] ChatUseableTimeParse(string useableTimeStr)
			{
				// The expected format is "HHmm-HHmm" groups separated by commas, for example
				// "1200-1300,1800-0900". Groups that fail to parse are dropped, not reported.
				if (string.IsNullOrEmpty(useableTimeStr)) { return new TimeFromTo[0]; }
				string[] groups = useableTimeStr.Split(new[] { ',' });
				List<TimeFromTo> listGroup = new List<TimeFromTo>();
				TimeFromTo to = null;
				foreach (string s in groups)
				{
					if ((to = TimeFromTo.ParseToTimeFromTo(s)) != null)
					{
						listGroup.Add(to);
					}
				}
				return listGroup.ToArray();
			}

			/// <summary>
			/// 채팅 사용 가능 시간 체크.
			/// </summary>
			/// <returns></returns>
			public bool ChatAccessableCheck()
			{
				// The check returns true when the current time falls inside any listed window. An
				// empty list never blocks chat.
				if (ChatUseableTimes.Count == 0) { return true; }
				foreach (TimeFromTo t in ChatUseableTimes)
				{
					if (t.Contains())
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// 목록 조회 제한 체크용.
			/// </summary>
			public bool HasChatSaveDateLimit { get; set; }


			/// <summary>
			/// 채팅 사용 가능 시간 클래스
			/// </summary>
			public class TimeFromTo
			{
				private int _timeFrom;
				private int _timeTo;

				public string From { get; set; }

				public string To { get; set; }

				public TimeFromTo(string from, string to)
				{
					if (!string.IsNullOrEmpty(from) && from.Length == 4)
					{
						int h, m;
						int.TryParse(from.Substring(0, 2), out h);
						int.TryParse(from.Substring(2, 2), out m);
						// Minutes since midnight: "0930" gives 9*60+30 = 570. Input that is
						// missing or not 4 characters long gives 0, and From stays null. Non-digit
						// parts parse as 0.
						this._timeFrom = h * 60 + m;

						this.From = from.Substring(0, 2) + ":" + from.Substring(2, 2);
					}
					else
					{
						this._timeFrom = 0;
					}

					if (!string.IsNullOrEmpty(to) && to.Length == 4)
					{
						int h, m;
						int.TryParse(to.Substring(0, 2), out h);
						int.TryParse(to.Substring(2, 2), out m);
						this._timeTo = h * 60 + m;

						this.To = to.Substring(0, 2) + ":" + to.Substring(2, 2);
					}
					else
					{
						this._timeTo = 0;
					}
				}
				/// <summary>
				/// 사용 가능 시간내에 있는지 체크
				/// </summary>
				/// <returns></returns>
				public bool Contains()
				{
					int time = DateTime.Now.Hour * 60 + (DateTime.Now).Minute;
					// Both bounds are strict, so the exact From and To minutes count as outside. A
					// window that wraps midnight, such as 1800-0900 (1080 to 540), matches after
					// From or before To.
					// The time is the local DateTime.Now, not SvrDateTime.
					if (this._timeFrom > this._timeTo) { return this._timeFrom < time || time < this._timeTo; }
					return this._timeFrom < time && time < this._timeTo;
				}
				/// <summary>
				/// 문자형 시간을 인스턴스로 변경
				/// </summary>
				/// <returns></returns>
				public static TimeFromTo ParseToTimeFromTo(string data)
				{
					if (string.IsNullOrEmpty(data))
					{
					return null;
				}

					// A group needs exactly one '-'; anything else returns null.
					string[] ints = data.Split(new[] { '-' });

					if (ints != null && ints.Length == 2)
					{
						return new TimeFromTo(ints[0], ints[1]);
					}
					return null;
				}
			}
		}

		
		#endregion
		#endregion
    }
}
