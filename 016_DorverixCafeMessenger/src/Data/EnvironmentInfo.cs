/*
 * Keeps the messenger's user settings in one encrypted JSON file and maps them to five typed
 * groups: basic, notify, chat, etc and phone. The constructor builds each group with the folder
 * paths it needs. Read first turns a leftover plain-text copy into the encrypted file, then
 * decrypts and parses the file and hands each group the child object stored under that group's
 * Name. Write asks every group for a fresh named object, joins the objects and encrypts the result
 * back to the same path. Read should run before Write, because until then the groups' properties
 * hold only type defaults.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using static Dorverix.CafeMessenger.LogUtil;
using Dorverix.CafeMessenger.Security;
using Dorverix.Net.Json;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// Owns the five group objects for its whole lifetime; the getters return the same instances,
    /// so callers change settings in place and persist them with Write.
    /// </summary>
    internal sealed class EnvironmentInfo
    {
        #region Fields

        /// <summary>
        /// Resolved once in the constructor from the localized string table, and used by FileName
        /// whenever no name has been set.
        /// </summary>
        private readonly string DefaultFileName;

        private string _path;
        private string _fileName;

        /// <summary>
        /// Last parsed or written JSON tree. It starts as an empty collection, and a failed
        /// decrypt, parse or cast leaves it unchanged, so the group Reads at the end of Read then
        /// run against the previous tree.
        /// </summary>
        private JsonObjectCollection _json;

        private BasicInfo _basic;
        private NotifyInfo _notify;
        private ChatInfo _chat;
        private PhoneInfo _phone;
        private EtcEnvInfo _etcEnvInfo;

        #endregion

        #region Fields (for Encrypt / Decrypt)

        /// <summary>
        /// Encoding name from the localized string table, used only to read the leftover plain-text
        /// settings file during Read.
        /// </summary>
        private string CodePage { get; set; }

        #endregion

        #region Properties (for Environment)

        /// <summary>환경 파일을 보관할 폴더</summary>
        public string Path
        {
            get
            {
                // Never returns null, so FullPath can still be formatted when no folder was given.
                if (!String.IsNullOrEmpty(_path))
                    return _path;

                return String.Empty;
            }
            set { _path = value; }
        }

        /// <summary>환경 파일 이름</summary>
        public string FileName
        {
            get
            {
                if (!String.IsNullOrEmpty(_fileName))
                    return _fileName;

                return DefaultFileName;
            }
            set { _fileName = value; }
        }

        /// <summary>환경 파일의 전체 경로 및 파일명</summary>
        private string FullPath
        {
            // Joins folder and name with a backslash: a folder of C:\App and a name of settings
            // give C:\App\settings, while an empty Path gives the rooted \settings.
            get { return String.Format(@"{0}\{1}", Path, FileName); }
        }

        public BasicInfo Basic
        {
            get { return _basic; }
        }

        public NotifyInfo Notify
        {
            get { return _notify; }
        }

        public ChatInfo Chat
        {
            get { return _chat; }
        }

        public EtcEnvInfo Etc
        {
            get { return _etcEnvInfo; }
        }

        public PhoneInfo Phone
        {
            get { return _phone; }
        }

        #endregion

        #region Methods

        /// <summary>EnvironmentInfo 클래스의 초기화 시 기본 환경으로 설정한다.</summary>
        public EnvironmentInfo(string appPath, string baseDownPath)
        {
            DefaultFileName = Localizer.GetString(StringID.Fname_Environment);
            CodePage = Localizer.GetString(StringID.DefaultEncodingCodePage);

            // The settings file lives in the application folder, and the same folder is passed to
            // NotifyInfo as the base for its Sound subfolder.
            _path = appPath;

            _json = new JsonObjectCollection();

            // The groups are created without defaults; their properties stay at type defaults
            // until Read calls each group's Read, which applies SetDefault when its object is
            // absent.
            _basic = new BasicInfo(baseDownPath);
            _notify = new NotifyInfo(appPath);
            _chat = new ChatInfo();
            _etcEnvInfo = new EtcEnvInfo();
            _phone = new PhoneInfo();
        }

        /// <summary>사용자 정보로 값 읽기</summary>
        public void Read()
        {
            // FileInfo caches the file state, so this object is refreshed after the migration step
            // below may have created the file.
            System.IO.FileInfo envFileName = new System.IO.FileInfo(FullPath);
            // FullPath with any trailing 'x' characters removed; the region below treats a
            // non-empty file at this path as a plain-text copy to migrate.
            System.IO.FileInfo completeFileName = new System.IO.FileInfo(FullPath.TrimEnd('x'));

            #region 삭제되지 않은 x파일이 있을 시 암호화된 환경파일 생성 (업그레이드시 루틴 존재하지 않도록 추가)

            // A non-empty plain-text copy is migrated: if no encrypted file exists yet, its whole
            // text is read with the configured encoding and encrypted into FullPath. The copy is
            // then emptied rather than deleted, so the Length check fails on the next Read and the
            // migration does not repeat.
            if (completeFileName.Exists && completeFileName.Length > 0)
            {
                if (!envFileName.Exists)
                {
                    TextReader reader = new StreamReader(completeFileName.FullName, Encoding.GetEncoding(CodePage));
                    FileCryptography.Encrypt(FullPath, reader.ReadToEnd(), Localizer.GetString(StringID.Key_Environment));
                    reader.Dispose();
                    // Without Refresh, Exists below would still report the state seen before
                    // Encrypt created the file.
                    envFileName.Refresh();
                }

                // Truncate mode opens the existing file and cuts it to zero bytes; SetLength(0)
                // sets the same length again.
                FileStream reset = completeFileName.Open(FileMode.Truncate);
                reset.SetLength(0);
                reset.Close();
            }

            #endregion

            // If no encrypted file exists, _json keeps its previous content and the group Reads
            // below run against that.
            if (envFileName.Exists)
            {
                try
                {
                    #region 암호화된 string으로 변환 후 json객체로 파싱하기

                    // 암호화된 environment 파일 오픈
                    string decrypt = FileCryptography.Decrypt(FullPath, Localizer.GetString(StringID.Key_Environment));

                    JsonTextParser jsonParser = new JsonTextParser();

                    // The cast throws when the parsed root is not a collection; that exception is
                    // caught below like a decrypt or parse error and is only logged.
                    JsonObject jsonObj = jsonParser.Parse(decrypt);
                    _json = (JsonObjectCollection) jsonObj;

                    #endregion
                }
                catch (Exception err)
                {
                    DLog.ERROR(String.Format("EnvironmentInfo.Read Exception: {0}", err));
                }
            }

            // Each group looks up its own object by Name. BasicInfo goes first and also loads the
            // UI language from the root path, and ChatInfo raises ChatTopMostChanged if the loaded
            // value differs from the current one.
            _basic.Read(_json[_basic.Name]);
            _notify.Read(_json[_notify.Name]);
            _chat.Read(_json[_chat.Name]);
            _etcEnvInfo.Read(_json[_etcEnvInfo.Name]);
            _phone.Read(_json[_phone.Name]);
        }

        /// <summary>사용자 정보로 파일 쓰기</summary>
        public void Write()
        {
            try
            {
                // A new collection replaces the tree, so any key not produced by one of the groups
                // is dropped from the file.
                _json = new JsonObjectCollection();

                // BasicInfo.Write also saves the UI language through the localizer as a side
                // effect, before the file itself is encrypted.
                _json.Add(_basic.Write());
                _json.Add(_notify.Write());
                _json.Add(_chat.Write());
                _json.Add(_etcEnvInfo.Write());
                _json.Add(_phone.Write());

                // Serialized JSON text; despite the variable name it stays plain until Encrypt
                // writes it.
                String encrypt =  _json.ToString();

                // Encrypted with the same localized key string that Read passes to Decrypt; the
                // two must match for the file to load again.
                FileCryptography.Encrypt(FullPath, encrypt, Localizer.GetString(StringID.Key_Environment));

            }
            catch (Exception err)
            {
                // Every failure is logged and swallowed, including a null sound setting when Write
                // runs before Read, so callers get no signal that the file was not written.
                DLog.ERROR(String.Format("Environment.Write Exception: {0}", err));
            }
        }
        #endregion

        #region Sub classes for SubInfos

        /// <summary>모든 Info의 기본이 되는 정보를 정의</summary>
        internal abstract class SubInfoBase
        {
            /// <summary>
            /// Backs Name, which is the key of this group's object in the settings file; each
            /// subclass sets it once in its constructor.
            /// </summary>
            private string _name;

            /// <summary>
            /// Assigns every setting its coded default; each Read calls it when its object is null
            /// or carries another name.
            /// </summary>
            protected internal abstract void SetDefault();

            /// <summary>
            /// Receives the child object that EnvironmentInfo.Read found under Name and fills the
            /// properties from its keys.
            /// </summary>
            protected internal abstract void Read(JsonObject jsonObj);

            /// <summary>
            /// Returns a collection named after Name, so EnvironmentInfo.Read can find it again by
            /// the same key.
            /// </summary>
            protected internal abstract JsonObject Write();

            #region Properties (name)

            public string Name
            {
                get
                {
                    // Never returns null, so the name comparisons in Read and the lookups by Name
                    // always have a string to work with.
                    if (!String.IsNullOrEmpty(_name))
                        return _name;

                    return String.Empty;
                }
                protected set { _name = value; }
            }

            #endregion

            internal SubInfoBase()
            {
            }
        }

        /// <summary>
        /// Startup, login, idle and lock settings plus the download folder and UI language. The
        /// short keys such as bcAS and DP must stay identical in Read and Write.
        /// </summary>
        internal class BasicInfo : SubInfoBase
        {
            #region Fields

            //환경 변수 값들의 기본으로 지정할 값 지정 - SetDefault 함수에서 사용
            private const bool DefaultAutoStart = true;
            private const bool DefaultSavedId = true;
            private const bool DefaultAutoLogin = false;
            private const bool DefaultUseLeave = true;
            private const int DefaultLeaveTime = 15;
            private const bool DefaultUseMsnLock = true;
            private const int DefaultMsnLockTime = 15;

            private const DoubleClickAction DefaultDoubleClickAction = DoubleClickAction.Chatting;
            private readonly bool DefaultUseUserToolTip;
            /// <summary>
            /// The constructor overwrites this with a two-letter code, so the full culture name
            /// from this initializer only holds until then.
            /// </summary>
            private readonly string DefaultUICultureName = System.Globalization.CultureInfo.CurrentUICulture.Name;

            internal readonly string DefaultDownloadPath;

            private readonly bool DefaultUseSilverMode;

            /// <summary>
            /// Stored flag; the AutoLogin getter masks it with SavedId.
            /// </summary>
            private bool _autoLogin;

            private string _downPath;

            #endregion

            #region Properties (chatting info)

            public bool AutoStart { get; set; }

            public bool SavedId { get; set; }

            public bool AutoLogin
            {
                // Auto-login is reported only when the id is saved: with SavedId false and a
                // stored true the getter returns false, but the stored value survives and comes
                // back when SavedId is turned on.
                get { return !SavedId ? false : _autoLogin; }
                set { _autoLogin = value; }
            }

            public bool UseLeave { get; set; }

            public int LeaveTime { get; set; }

            public bool UseMsnLock { get; set; }

            public int MsnLockTime { get; set; }

            /// <summary>사용자 목록중 사용자를 더블 클릭 시 수행할 동작</summary>
            public DoubleClickAction DoubleClickAction { get; set; }

            public bool UseUserToolTip { get; set; }

            public string DownPath
            {
                get { return _downPath; }
                set
                {
                    // Any assignment through the property tries to create the folder; a creation
                    // failure, such as an invalid path, is only logged and the value is kept.
                    // SetDefault and Read assign _downPath directly and skip this.
                    _downPath = value;

                    if (Directory.Exists(_downPath))
                        return;

                    try
                    {
                        Directory.CreateDirectory(_downPath);
                    }
                    catch (Exception err)
                    {
                        DLog.ERROR(String.Format("EnvironmentInfo.ChatInfo.DataPath[Set] Exception: {0}", err));
                    }
                }
            }

            /// <summary>
            /// Not stored in this group's JSON object; Read loads it and Write saves it through the
            /// localizer at the application root.
            /// </summary>
            public string UICultureName { get; set; }

            public bool UseSilverMode { get; set; }

            #endregion

            #region Methods

            internal BasicInfo(string downPath)
            {
                Name = "basic";
                // The Personal special folder, a backslash and downPath, so the default download
                // folder sits inside the user's personal folder.
                DefaultDownloadPath = String.Format(@"{0}\{1}", Environment.GetFolderPath(Environment.SpecialFolder.Personal), downPath);

                // Only Korean and English are kept and any other language falls back to English: a
                // ja-JP culture gives ja and becomes en, while ko-KR stays ko.
                String defaultLanguage = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower();
                defaultLanguage = ! "ko".Equals(defaultLanguage) && !"en".Equals(defaultLanguage) ? "en" : defaultLanguage;

                this.DefaultUICultureName = defaultLanguage;

                DefaultUseSilverMode = false;
            }

            /// <summary>사용자 정보에 기본 채팅 환경 설정하기</summary>
            protected internal override void SetDefault()
            {
                // _downPath is set directly instead of through DownPath, so applying defaults does
                // not create the folder; the language default is the ko or en code chosen in the
                // constructor.
                AutoStart = DefaultAutoStart;
                SavedId = DefaultSavedId;
                AutoLogin = DefaultAutoLogin;
                UseLeave = DefaultUseLeave;
                LeaveTime = DefaultLeaveTime;
                UseMsnLock = DefaultUseMsnLock;
                MsnLockTime = DefaultMsnLockTime;
                DoubleClickAction = DefaultDoubleClickAction;
                UseUserToolTip = DefaultUseUserToolTip;
                UICultureName = DefaultUICultureName;
                _downPath = DefaultDownloadPath;
                UseSilverMode = DefaultUseSilverMode;
            }

            protected internal override void Read(JsonObject jsonObj)
            {
                // Needs both an object and a matching name; anything else, including a group
                // object stored under the wrong name, resets every setting to its default.
                if (jsonObj != null && string.Equals(jsonObj.Name, Name))
                {
                    JsonObjectCollection json = (JsonObjectCollection)jsonObj;
                    // JsonUtil supplies the default as fallback, and the emptiness check below
                    // also catches an empty or null result.
                    _downPath = JsonUtil.GetStringValue(json["DP"], DefaultDownloadPath);

                    if (string.IsNullOrEmpty(_downPath))
                        _downPath = DefaultDownloadPath;

                    // Runs before the other settings are read. It only tries to create the folder,
                    // and the path is kept even when creation is skipped or fails.
                    CheckDownloadPath();
                    AutoStart = JsonUtil.GetBooleanValue(json["bcAS"], DefaultAutoStart);
                    SavedId = JsonUtil.GetBooleanValue(json["bcIS"], DefaultSavedId);
                    // Read after SavedId, though the order does not matter because the getter
                    // applies the SavedId mask on every read.
                    AutoLogin = JsonUtil.GetBooleanValue(json["bcAL"], DefaultAutoLogin);
                    UseLeave = JsonUtil.GetBooleanValue(json["bcUL"], DefaultUseLeave);
                    LeaveTime = JsonUtil.GetInt32Value(json["bcLT"], DefaultLeaveTime);
                    UseMsnLock = JsonUtil.GetBooleanValue(json["bcML"], DefaultUseMsnLock);
                    MsnLockTime = JsonUtil.GetInt32Value(json["bcMLT"], DefaultMsnLockTime);
                    // The language comes from the localizer's store at the application root, not
                    // from this JSON object.
                    UICultureName = Localizer.LoadLanguage(CoreUtils.RootPath);

                    // Stored as a byte. A stored ShowContextMenu is replaced with the default
                    // Chatting, so that action never survives a reload; a byte with no matching
                    // enum name passes through unchanged.
                    DoubleClickAction action = (DoubleClickAction) JsonUtil.GetByteValue(json["bcDCA"], (byte) DefaultDoubleClickAction);
                    DoubleClickAction = action == DoubleClickAction.ShowContextMenu ? DefaultDoubleClickAction : action;

                    UseUserToolTip = JsonUtil.GetBooleanValue(json["bcUTT"], DefaultUseUserToolTip);
                    UseSilverMode = JsonUtil.GetBooleanValue(json["bcUSM"], DefaultUseSilverMode);
                }
                else
                    SetDefault();
            }

            protected internal override JsonObject Write()
            {
                // The keys come in a different order than in Read; Read looks them up by key, so
                // their order in the file does not matter.
                JsonObjectCollection obj = new JsonObjectCollection
                {
                    new JsonBooleanValue("bcAS", AutoStart),
                    new JsonBooleanValue("bcIS", SavedId),
                    new JsonBooleanValue("bcAL", AutoLogin),
                    new JsonBooleanValue("bcUL", UseLeave),
                    new JsonNumericValue("bcLT", LeaveTime),
                    new JsonBooleanValue("bcML", UseMsnLock),
                    new JsonNumericValue("bcMLT", MsnLockTime),
                    new JsonNumericValue("bcDCA", (byte) DoubleClickAction),
                    new JsonBooleanValue("bcUTT", UseUserToolTip),
                    new JsonStringValue("DP", DownPath),
                    new JsonBooleanValue("bcUSM", UseSilverMode),
                };
                obj.Name = Name;

                // Side effect: the language goes to a separate store at the root path, and an
                // exception here ends EnvironmentInfo.Write in its catch before anything is
                // encrypted.
                Localizer.SaveLanguage(CoreUtils.RootPath, UICultureName);

                return obj;
            }

            /// <summary>
            /// Tries to make sure the download folder exists without touching drives that are
            /// absent or not ready.
            /// </summary>
            private void CheckDownloadPath()
            {
                // The converted path is used only for the checks; the creation calls below use
                // _downPath as stored.
                DirectoryInfo dirInfo = new DirectoryInfo(CoreUtils.ConvertFolderPath(_downPath));
                // A UNC path such as \\server\share\down has no local drive to test, so it is
                // created directly when it is missing.
                bool isNetworkPath = dirInfo.FullName.StartsWith(@"\\");

                if (isNetworkPath)
                {
                    if (dirInfo.Exists) return;

                    try
                    {
                        Directory.CreateDirectory(_downPath);
                    }
                    catch (Exception err)
                    {
                        DLog.ERROR(String.Format("Environment.ChatInfo.Read Exception: {0}", err));
                    }
                }
                else
                {
                    // A path on a drive that does not exist, or on one that is not ready such as
                    // an empty removable drive, is left alone, so no creation is tried.
                    if (!dirInfo.Root.Exists) return;

                    DriveInfo dirDriveInfo = new DriveInfo(dirInfo.Root.Name);

                    if (!dirDriveInfo.IsReady) return;
                    if (Directory.Exists(_downPath)) return;

                    try
                    {
                        Directory.CreateDirectory(_downPath);
                    }
                    catch (Exception err)
                    {
                        DLog.ERROR(String.Format("Environment.ChatInfo.Read2 Exception: {0}", err));
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Chat window settings; ChatTopMost is the only one that raises a change event.
        /// </summary>
        internal class ChatInfo : SubInfoBase
        {
            #region Fields

            //환경 변수 값들의 기본으로 지정할 값 지정 - SetDefault 함수에서 사용
            private const ChatSaveMode DefaultChatSave = ChatSaveMode.Save;
            private const bool DefaultChatTopMost = false;

            private bool _chatTopMost;

            #endregion

            #region Properties (chatting info)

            public ChatSaveMode ChatSave { get; set; }

            public bool ChatTopMost
            {
                get { return _chatTopMost; }
                set
                {
                    // Equal values return early, so the event fires only on a real change,
                    // including changes made by SetDefault and Read.
                    if (_chatTopMost == value)
                        return;

                    _chatTopMost = value;

                    if (ChatTopMostChanged != null)
                        ChatTopMostChanged(this, EventArgs.Empty);
                }
            }

            public event EventHandler ChatTopMostChanged;

            #endregion

            #region Methods

            internal ChatInfo()
            {
                Name = "chat";
            }

            /// <summary>사용자 정보에 기본 채팅 환경 설정하기</summary>
            protected internal override void SetDefault()
            {
                ChatSave = DefaultChatSave;
                ChatTopMost = DefaultChatTopMost;
            }

            protected internal override void Read(JsonObject jsonObj)
            {
                if (jsonObj != null && string.Equals(jsonObj.Name, Name))
                {
                    JsonObjectCollection json = (JsonObjectCollection) jsonObj;

                    // Stored as a byte and cast back to the enum; the fallback is Save.
                    ChatSave = (ChatSaveMode) JsonUtil.GetByteValue(json["CSM"], (byte) DefaultChatSave);
                    ChatTopMost = JsonUtil.GetBooleanValue(json["CTM"], DefaultChatTopMost);
                }
                else
                    SetDefault();
            }

            protected internal override JsonObject Write()
            {
                JsonObjectCollection obj = new JsonObjectCollection
                {
                    new JsonNumericValue("CSM", (byte) ChatSave),
                    new JsonBooleanValue("CTM", ChatTopMost)
                };
                obj.Name = Name;

                return obj;
            }
            #endregion
        }

        /// <summary>
        /// Alert switches and per-event sounds. Each sound is kept in the file as a flag,path
        /// string in which the flag 1 means the sound is enabled.
        /// </summary>
        internal class NotifyInfo : SubInfoBase
        {
            #region Fields

            //환경 변수 값들의 기본으로 지정할 값 지정 - SetDefault 함수에서 사용
            private const bool DefaultAlertChat = true;
            private const AlertChatAction DefaultAlertChatAction = AlertChatAction.Notify; // Notify: Popup, Sound
            private const bool DefaultAlertMessage = true;
            private const AlertMessageAction DefaultAlertMessageAction = AlertMessageAction.Popup;
            private const bool DefaultAlertUnifiedAlram = true;
            private const AlertCloseAction DefaultAlertUnifiedAlramAction = AlertCloseAction.Confirm;
            private const bool DefaultAlertSms = true;
            private const bool DefaultAlertSound = true;
            /// <summary>
            /// Each default is a flag and a bare file name, and the sound folder is added in front
            /// when it becomes a SoundInfo. The 0 here starts the login sound off; the other
            /// defaults start enabled.
            /// </summary>
            private const string DefaultSoundLogin = "0,buddy_login.wav";
            private const string DefaultSoundCall = "1,recv_call.wav";
            private const string DefaultSoundMessage = "1,recv_msg.wav";
            private const string DefaultSoundFile = "1,trans_comp.wav";
            private const string DefaultSoundChat = "1,recv_chat.wav";
            private const string DefaultSoundSms = "1,recv_msg.wav";

            #endregion

            #region Properties (alert)

            /// <summary>
            /// The application folder followed by \Sound\ with a trailing backslash, so bare file
            /// names can be appended directly.
            /// </summary>
            public string Path { get; set; }

            /// <summary>채팅 도착 시 초대 창 출력 여부</summary>
            public bool AlertChat { get; set; }

            /// <summary>모바일 메신저 도착 시 창 출력 여부</summary>
            public bool AlertSms { get; set; }

            public bool AlertMessage { get; set; }
            /// <summary>메시지가 도착했을 때 알림을 처리할 방식 설정 </summary>
            public AlertMessageAction AlertMessageAction { get; set; }

            /// <summary>채팅이 도착했을 때 알림을 처리할 방식 설정 </summary>
            public AlertChatAction AlertChatAction { get; set; }

            public bool AlertSound { get; set; }

            /// <summary>통합 알람 창 경보 소리 사용여부</summary>
            public bool AlertUnifiedAlram { get; set; }

            public AlertCloseAction AlertUnifiedAlramAction { get; set; }

            /// <summary>로그인 이벤트 발생 시 소리로 알려줄 정보</summary>
            public SoundInfo SoundLogin { get; set; }

            /// <summary>음성 통화 이벤트 발생 시 소리로 알려줄 정보</summary>
            public SoundInfo SoundCall { get; set; }

            /// <summary>쪽지 도착 시 소리로 알려줄 정보</summary>
            public SoundInfo SoundMessage { get; set; }

            /// <summary>파일 전송/수신 이벤트 발생 시 소리로 알려줄 정보</summary>
            public SoundInfo SoundFile { get; set; }

            /// <summary>채팅 도착 시 소리로 알려줄 정보</summary>
            public SoundInfo SoundChat { get; set; }

            /// <summary> SMS 도착 시 소리로 알려줄 정보</summary>
            public SoundInfo SoundSms { get; set; }

            #endregion

            #region Methods

            internal NotifyInfo(string path)
            {
                Name = "notify";
                Path = path + @"\Sound\";
            }

            /// <summary>사용자 정보에 기본 채팅 환경 설정하기</summary>
            protected internal override void SetDefault()
            {
                AlertChat = DefaultAlertChat;
                AlertChatAction = DefaultAlertChatAction;
                AlertSms = DefaultAlertSms;
                AlertMessage = DefaultAlertMessage;
                AlertMessageAction = DefaultAlertMessageAction;
                AlertSound = DefaultAlertSound;
                AlertUnifiedAlram = DefaultAlertUnifiedAlram;
                AlertUnifiedAlramAction = DefaultAlertUnifiedAlramAction;

                // Bare file names are combined with Path, so the default chat sound becomes the
                // app folder's Sound\recv_chat.wav with Used true.
                SoundLogin = new SoundInfo(DefaultSoundLogin, Path);
                SoundCall = new SoundInfo(DefaultSoundCall, Path);
                SoundMessage = new SoundInfo(DefaultSoundMessage, Path);
                SoundFile = new SoundInfo(DefaultSoundFile, Path);
                SoundChat = new SoundInfo(DefaultSoundChat, Path);
                SoundSms = new SoundInfo(DefaultSoundSms, Path);
            }

            /// <summary>
            /// A non-null entry holds a string that Write produced with the full path, so no prefix
            /// is added; a null entry gets the sound folder as prefix to match the bare default
            /// file names.
            /// </summary>
            private string GetBasePath(JsonObject json)
            {
                return (json != null) ? String.Empty : Path;
            }

            protected internal override void Read(JsonObject jsonObj)
            {
                if (jsonObj != null && string.Equals(jsonObj.Name, Name))
                {
                    JsonObjectCollection json = (JsonObjectCollection) jsonObj;

                    AlertChat = JsonUtil.GetBooleanValue(json["atCH"], DefaultAlertChat);
                    AlertChatAction = (AlertChatAction) JsonUtil.GetByteValue(json["atCHA"], (byte) DefaultAlertChatAction);
                    AlertSms = JsonUtil.GetBooleanValue(json["atSM"], DefaultAlertSms);
                    AlertMessage = JsonUtil.GetBooleanValue(json["atMG"], DefaultAlertMessage);
                    AlertMessageAction = (AlertMessageAction) JsonUtil.GetByteValue(json["atMA"], (byte) DefaultAlertMessageAction);
                    AlertSound = JsonUtil.GetBooleanValue(json["atSN"], DefaultAlertSound);
                    AlertUnifiedAlram = JsonUtil.GetBooleanValue(json["atUA"], DefaultAlertUnifiedAlram);
                    AlertUnifiedAlramAction = (AlertCloseAction) JsonUtil.GetByteValue(json["atUAA"], (byte) DefaultAlertUnifiedAlramAction);

                    String value = JsonUtil.GetStringValue(json["snLG"], DefaultSoundLogin);
                    // If snLG is null, the default 0,buddy_login.wav gives Used false and a Path
                    // ending in \Sound\buddy_login.wav; a stored 1,D:\a.wav gives Used true and
                    // Path D:\a.wav.
                    SoundLogin = new SoundInfo(value, GetBasePath(json["snLG"]));

                    value = JsonUtil.GetStringValue(json["snCA"], DefaultSoundCall);
                    SoundCall = new SoundInfo(value, GetBasePath(json["snCA"]));

                    value = JsonUtil.GetStringValue(json["snMG"], DefaultSoundMessage);
                    SoundMessage = new SoundInfo(value, GetBasePath(json["snMG"]));

                    value = JsonUtil.GetStringValue(json["snFI"], DefaultSoundFile);
                    SoundFile = new SoundInfo(value, GetBasePath(json["snFI"]));

                    value = JsonUtil.GetStringValue(json["snCH"], DefaultSoundChat);
                    SoundChat = new SoundInfo(value, GetBasePath(json["snCH"]));

                    value = JsonUtil.GetStringValue(json["snSM"], DefaultSoundSms);
                    SoundSms = new SoundInfo(value, GetBasePath(json["snSM"]));
                }
                else
                    SetDefault();
            }

            protected internal override JsonObject Write()
            {
                // Each sound is written with its full path, which GetBasePath relies on when the
                // value is read back.
                JsonObjectCollection obj = new JsonObjectCollection
                {
                    new JsonBooleanValue("atCH", AlertChat),
                    new JsonNumericValue("atCHA", (byte) AlertChatAction),
                    new JsonBooleanValue("atSM", AlertSms),
                    new JsonBooleanValue("atMG", AlertMessage),
                    new JsonNumericValue("atMA", (byte) AlertMessageAction),
                    new JsonBooleanValue("atSN", AlertSound),
                    new JsonBooleanValue("atUA", AlertUnifiedAlram),
                    new JsonNumericValue("atUAA", (byte) AlertUnifiedAlramAction),
                    new JsonStringValue("snLG", SoundLogin.ToString()),
                    new JsonStringValue("snCA", SoundCall.ToString()),
                    new JsonStringValue("snMG", SoundMessage.ToString()),
                    new JsonStringValue("snFI", SoundFile.ToString()),
                    new JsonStringValue("snCH", SoundChat.ToString()),
                    new JsonStringValue("snSM", SoundSms.ToString())
                };
                obj.Name = Name;

                return obj;
            }
            #endregion

            #region Sub classes

            /// <summary>
            /// One sound setting: whether it plays and the full path of its file. SetInfo and
            /// ToString convert it from and to the flag,path string.
            /// </summary>
            internal class SoundInfo
            {
                #region Properties (for read/write sound info)

                public bool Used { get; set; }

                public string Path { get; set; }

                #endregion

                #region Methods

                public SoundInfo()
                {
                    Used = false;
                    Path = String.Empty;
                }

                public SoundInfo(bool use, string path)
                {
                    Used = use;
                    Path = path;
                }

                public SoundInfo(string info, string path)
                {
                    SetInfo(info, path);
                }

                // short([1,sound.wav])형식과 입력받은 기본 경로를 받아서 변환
                public void SetInfo(string info, string basePath)
                {
                    // Anything other than exactly two comma-separated parts clears the setting: an
                    // empty string, a bare name, or a path that itself contains a comma all give
                    // Used false and an empty Path.
                    if (!String.IsNullOrEmpty(info))
                    {
                        string[] values = info.Split(',');

                        if (values.Length == 2)
                        {
                            // Only the exact text 1 enables the sound; 0, true or a 1 with spaces
                            // around it all leave it disabled.
                            Used = String.Equals(values[0], "1");
                            // basePath is empty for stored values and the sound folder for
                            // defaults.
                            Path = basePath + values[1];
                        }
                        else
                        {
                            Used = false;
                            Path = String.Empty;
                        }
                    }
                    else
                    {
                        Used = false;
                        Path = String.Empty;
                    }
                }

                /// <summary>
                /// True when no file is set, as after a malformed string.
                /// </summary>
                public bool IsEmpty()
                {
                    return String.IsNullOrEmpty(Path);
                }

                /// <summary>SoundInfo를 short format 으로 출력</summary>
                public override string ToString()
                {
                    // Round-trips with SetInfo as long as Path has no comma: Used true and
                    // C:\s.wav give 1,C:\s.wav, and an empty Path gives 1, or 0, which SetInfo
                    // reads back as an empty Path.
                    return (String.Join(",", new[] {(Used ? "1" : "0"), Path}));
                }

                #endregion
            }

            #endregion
        }

        /// <summary>
        /// Call alert settings; the missed-call close action is stored as a byte like the other
        /// enum settings.
        /// </summary>
        internal class PhoneInfo : SubInfoBase
        {
            #region Fields

            //환경 변수 값들의 기본으로 지정할 값 지정 - SetDefault 함수에서 사용
            private const bool DefaultPickupConfirm = true;
            private const bool DefaultAlertCall = true;
            private const bool DefaultAlertMissCall = true;
            private const AlertCloseAction DefaultAlertMissCallAction = AlertCloseAction.Confirm;

            #endregion

            #region Properties (phone)

            public bool AlertCall { get; set; }

            public bool AlertMissCall { get; set; }

            public AlertCloseAction AlertMissCallAction { get; set; }

            public bool PickupConfirm { get; set; }
            #endregion

            internal PhoneInfo()
            {
                Name = "phone";
            }

            #region Methods

            /// <summary>사용자 정보에 기본 채팅 환경 설정하기</summary>
            protected internal override void SetDefault()
            {
                AlertCall = DefaultAlertCall;
                AlertMissCall = DefaultAlertMissCall;
                AlertMissCallAction = DefaultAlertMissCallAction;
                PickupConfirm = DefaultPickupConfirm;
            }

            protected internal override void Read(JsonObject jsonObj)
            {
                if (jsonObj != null && string.Equals(jsonObj.Name, Name))
                {
                    JsonObjectCollection json = (JsonObjectCollection) jsonObj;

                    AlertCall = JsonUtil.GetBooleanValue(json["atCA"], DefaultAlertCall);
                    AlertMissCall = JsonUtil.GetBooleanValue(json["atMC"], DefaultAlertMissCall);
                    AlertMissCallAction = (AlertCloseAction) JsonUtil.GetByteValue(json["atMCA"], (byte) DefaultAlertMissCallAction);
                    PickupConfirm = JsonUtil.GetBooleanValue(json["PC"], DefaultPickupConfirm);
                }
                else
                {
                    SetDefault();
                }
            }

            protected internal override JsonObject Write()
            {
                JsonObjectCollection obj = new JsonObjectCollection
                {
                    new JsonBooleanValue("atCA", AlertCall),
                    new JsonBooleanValue("atMC", AlertMissCall),
                    new JsonNumericValue("atMCA", (byte) AlertMissCallAction),
                    new JsonBooleanValue("PC", PickupConfirm),
                };
                obj.Name = Name;

                return obj;
            }
            #endregion
        }

        /// <summary>
        /// Chat and message fonts and colors, window and list view options, and theme choices.
        /// </summary>
        internal class EtcEnvInfo : SubInfoBase
        {
            #region Fields

            //환경 변수 값들의 기본으로 지정할 값 지정 - SetDefault 함수에서 사용
            private const bool DefaultViewMsgUser = true;
            private const int DefaultChatInputHeight = 80;
            private const UserListViewMode DefaultMsgUserViewMode = UserListViewMode.DetailList;
            private const bool DefaultCloseAtSizeSave = true;
            private const bool DefaultCloseAtLocationSave = true;
            private const ColorTheme DefaultColorTheme = ColorTheme.Silver;
            private const MainTheme DefaultMainTheme = MainTheme.Default;
            private const SizeMode DefaultSizeMode = SizeMode.Normal;

            private const bool DefaultDialingFormAlwaysTop = false;

            /// <summary>
            /// The colors are fields rather than auto-properties because FontFromString fills them
            /// through ref parameters.
            /// </summary>
            private Color _chatColor;
            private Color _msgColor;

            /// <summary>
            /// SetDefault assigns this Font instance itself to ChatFont, so until Read or an
            /// assignment replaces it, the current and the default font are the same object.
            /// </summary>
            private readonly Font DefaultChatFont = new Font("맑은 고딕", 9, FontStyle.Regular);
            private readonly Color DefaultChatColor = Color.Black;
            private readonly Font DefaultMessageFont = new Font("맑은 고딕", 9, FontStyle.Regular);
            private readonly Color DefaultMessageColor = Color.Black;
            private readonly string DefaultUserDisplayType = Localizer.GetString(StringID.DefaultViewType);
            private readonly string DefaultCustomViewItem = Localizer.GetString(StringID.DefaultViewItem);
            /// <summary>
            /// The constructor overwrites this with a localized string, so the empty initializer
            /// only holds until then.
            /// </summary>
            private readonly String DefaultColorThemeVer5 = "";
            private readonly String DefaultMainThemeVer5 = "Default";
            private readonly bool DefaultUseNameSort;

            #endregion

            #region Properties (chatting)

            public Font ChatFont { get; set; }

            public Color ChatColor
            {
                get { return _chatColor; }
                set { _chatColor = value; }
            }

            public Font MessageFont { get; set; }

            public Color MessageColor
            {
                get { return _msgColor; }
                set { _msgColor = value; }
            }

            /// <summary>메신저 창에서 왼쪽 사용자 정보를 보여줄지 여부</summary>
            public bool ViewMsgUser { get; set; }

            public int ChatInputHeight { get; set; }

            public UserListViewMode MessageUserViewMode { get; set; }

            public bool CloseAtSizeSave { get; set; }

            public bool CloseAtLocationSave { get; set; }

            /// <summary>메신저 창에서 사용자 정보를 보여줄 View Type(UserCustomDisplayType 열거형 참고) - Default(온/오프라인), Custom(사용자 지정)</summary>
            public string UserDisplayType { get; set; }

            /// <summary>사용자 지정시에 보여줄 정보 유형(name^auto_title^state_message)</summary>
            public string CustomViewItem { get; set; }

            /// <summary>
            /// 선택한 사용자 색상 정보<br />
            /// Silver, Red, Green, Blue, Violet 중 하나이며 그 외의 값은 Default로 대체
            /// </summary>
            public ColorTheme ColorTheme { get; set; }

            /// <summary>
            /// 선택한 메인 색상 정보<br />
            /// Default, Silver, White, Custom 중 하나이며 그 외의 값은 Default로 대체
            /// </summary>
            public MainTheme MainTheme { get; set; }

            /// <summary>
            /// 선택한 색상 테마 스타일<br />
            /// </summary>
            public string ColorThemeVer5 { get; set; }

            /// <summary>
            /// 선택한 메인 테마 스타일<br />
            /// </summary>
            public string MainThemeVer5 { get; set; }

            public bool UseNameSort { get; set; }

            public bool DialingFormAlwaysTop { get; set; }

            #endregion

            #region Methods

            internal EtcEnvInfo()
            {
                Name = "etc";
                this.DefaultColorThemeVer5 = Localizer.GetString(StringID.DefaultColorTheme);
            }

            /// <summary>
            /// Colors go straight into the fields, and both fonts are set to the shared default
            /// Font instances rather than new copies.
            /// </summary>
            protected internal override void SetDefault()
            {
                _chatColor = DefaultChatColor;
                _msgColor = DefaultMessageColor;
                ChatFont = DefaultChatFont;
                MessageFont = DefaultMessageFont;
                MessageUserViewMode = DefaultMsgUserViewMode;
                ViewMsgUser = DefaultViewMsgUser;
                ChatInputHeight = DefaultChatInputHeight;
                CloseAtSizeSave = DefaultCloseAtSizeSave;
                CloseAtLocationSave = DefaultCloseAtLocationSave;
                UserDisplayType = DefaultUserDisplayType;
                CustomViewItem = DefaultCustomViewItem;

                ColorTheme = DefaultColorTheme;
                MainTheme = DefaultMainTheme;

                ColorThemeVer5 = DefaultColorThemeVer5;
                MainThemeVer5 = DefaultMainThemeVer5;

                UseNameSort = DefaultUseNameSort;

                DialingFormAlwaysTop = DefaultDialingFormAlwaysTop;
            }

            protected internal override void Read(JsonObject jsonObj)
            {
                if (jsonObj != null && string.Equals(jsonObj.Name, Name))
                {
                    JsonObjectCollection json = (JsonObjectCollection) jsonObj;

                    // The fallback passed to GetStringValue is built from the default font and
                    // color, so when it is used it decodes through the same FontFromString path as
                    // a stored value.
                    string information = ClientUtils.FontToString(DefaultChatFont, DefaultChatColor);
                    string buffer = JsonUtil.GetStringValue(json["CF"], information);
                    // FontFromString returns the font and writes the decoded color into _chatColor
                    // through the ref parameter.
                    ChatFont = ClientUtils.FontFromString(buffer, ref _chatColor);

                    information = ClientUtils.FontToString(DefaultMessageFont, DefaultMessageColor);
                    buffer = JsonUtil.GetStringValue(json["MF"], information);
                    MessageFont = ClientUtils.FontFromString(buffer, ref _msgColor);

                    ViewMsgUser = JsonUtil.GetBooleanValue(json["VwMsgUsr"], DefaultViewMsgUser);
                    // Read as Int32 and written as int, unlike the theme values below.
                    MessageUserViewMode = (UserListViewMode) JsonUtil.GetInt32Value(json["MsgUsrVw"], (int) DefaultMsgUserViewMode);
                    ChatInputHeight = JsonUtil.GetInt32Value(json["ChatInpHgt"], DefaultChatInputHeight);
                    CloseAtSizeSave = JsonUtil.GetBooleanValue(json["bcCS"], DefaultCloseAtSizeSave);
                    CloseAtLocationSave = JsonUtil.GetBooleanValue(json["bcCL"], DefaultCloseAtLocationSave);
                    UserDisplayType = JsonUtil.GetStringValue(json["bcDT"], DefaultUserDisplayType);
                    CustomViewItem = JsonUtil.GetStringValue(json["bcCV"], DefaultCustomViewItem);
                    // Written as int but read back through GetByteValue, so stored theme values
                    // are expected to fit in a byte.
                    ColorTheme = (ColorTheme) JsonUtil.GetByteValue(json["bcCT"], (byte) DefaultColorTheme);
                    MainTheme = (MainTheme) JsonUtil.GetByteValue(json["bcMT"], (byte) DefaultMainTheme);

                    ColorThemeVer5 = JsonUtil.GetStringValue(json["bcCTv5"], DefaultColorThemeVer5);
                    MainThemeVer5 = JsonUtil.GetStringValue(json["bcMTv5"], DefaultMainThemeVer5);
                    UseNameSort = JsonUtil.GetBooleanValue(json["bcUNS"], DefaultUseNameSort);
                    DialingFormAlwaysTop = JsonUtil.GetBooleanValue(json["DLAT"], DefaultDialingFormAlwaysTop);

                }
                else
                    SetDefault();
            }

            /// <summary>
            /// Every key here must match its key in Read exactly; a key renamed on one side only
            /// would make Read use that setting's fallback.
            /// </summary>
            protected internal override JsonObject Write()
            {
                JsonObjectCollection obj = new JsonObjectCollection
                {
                    new JsonStringValue("CF", ClientUtils.FontToString(ChatFont, _chatColor)),
                    new JsonStringValue("MF", ClientUtils.FontToString(MessageFont, _msgColor)),
                    new JsonNumericValue("MsgUsrVw", (int) MessageUserViewMode),
                    new JsonBooleanValue("VwMsgUsr", ViewMsgUser),
                    new JsonNumericValue("ChatInpHgt", ChatInputHeight),
                    new JsonBooleanValue("bcCS", CloseAtSizeSave),
                    new JsonBooleanValue("bcCL", CloseAtLocationSave),
                    new JsonStringValue("bcDT", UserDisplayType),
                    new JsonStringValue("bcCV", CustomViewItem),
                    new JsonNumericValue("bcCT", (int) ColorTheme),
                    new JsonNumericValue("bcMT", (int) MainTheme),
                    new JsonStringValue("bcCTv5", ColorThemeVer5),
                    new JsonStringValue("bcMTv5", MainThemeVer5),
                    new JsonBooleanValue("bcUNS", UseNameSort),
                    new JsonBooleanValue("DLAT", DialingFormAlwaysTop),
                };
                obj.Name = Name;

                return obj;
            }
            #endregion
        }

        #endregion
    }
}
