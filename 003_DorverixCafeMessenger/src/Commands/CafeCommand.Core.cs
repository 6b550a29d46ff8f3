using System;
using System.Collections;
using System.Collections.Generic;

using Newtonsoft.Json;

using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Commands.Events.Chat;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.Net.Json;

using static Dorverix.CafeMessenger.LogUtil;

namespace Dorverix.CafeMessenger.Commands
{
    /// <summary>
    /// The core of CafeCommand: one handler per command group (the top byte of the command code)
    /// and the dispatcher that hands every incoming command to the handler of its group.
    /// </summary>
    public partial class CafeCommand : CafeCommandBase
    {
        #region Events - login and my info

        public event EventHandler<LoginEventArgs> LoginSuccess;
        public event EventHandler<LoginEventArgs> LoginDuplicate;
        public event EventHandler<CommandEventArgs> LoginInvalid;
        public event EventHandler Logouted;
        public event EventHandler<UpdateEventArgs> UpdateProgram;

        /// <summary>
        /// The login id has other positions to choose from; the sender is the PositionDataRapper.
        /// </summary>
        public event EventHandler<LoginEventArgs> AdditionalPositionLogin;
        public event EventHandler<MyInfoEventArgs> MyInfoChanged;
        public event EventHandler<StatusEventArgs> MyStatusChanged;
        public event EventHandler<PersonalNotiEventArgs> PersonalNotiChanged;
        #endregion

        #region Events - contacts
        public event EventHandler<DataTableEventArgs> GroupListRecevied;
        public event EventHandler<GroupEventArgs> GroupInfoChanged;
        public event EventHandler<GroupJoinEventArgs> GroupJoinCompleted;
        public event EventHandler<UserEventArgs> UserInfoChanged;
        public event EventHandler<UserEventArgs> UserJoinCompleted;
        public event EventHandler<UserMoveEventArgs> UserMoveCompleted;
        public event EventHandler<DataTableEventArgs> UserAddRangeCompleted;
        public event EventHandler<Core.ErrorEventArgs> UserAddRangeFailure;
        public event EventHandler<DataTableEventArgs> NotifyAliasReceived;
        public event EventHandler<CommandEventArgs> UserAliasModifyCompleted;
        #endregion

        #region Events - chat (cleared in Close)
        public event EventHandler<ChatRoomInfoEventArgs> GetChatRoomForModifyCompleted;
        public event EventHandler<ChatRoomInfoEventArgs> ModifyChatRoomCompleted;
        #endregion

        #region Organization bridges
        // Organization raises the events of this class through these.
        internal EventHandler<DataTableEventArgs> OnUserListReceived { get { return UserListRecevied; } }
        internal EventHandler<UserInfoEventArgs> OnGetDetailInfoCompleted { get { return GetUserDetailInfoCompleted; } }
        internal EventHandler<UserInfoEventArgs> OnGetDetailInfoFailure { get { return GetUserDetailInfoFailure; } }
        internal EventHandler<UserInfoEventArgs> OnUserDelete { get { return DeleteUserCompleted; } }
        internal EventHandler<UserMemoEventArgs> OnUserMemoChanged { get { return UserMemoChanged; } }
        #endregion

        private readonly Common _common;
        private readonly Contacts _contacts;
        private readonly Telephone _telephone;
        private readonly UnifiedBox _unifiedBox;
        private readonly Rss _rss;
        private readonly Management _management;
        private readonly Chatting _chatting;
        private readonly ExApi _exApi;
        private readonly ManagementApi _managementApi;
        private readonly AddOnService _addOnService;
        private readonly DorrodorMcid _dorrodorMcid;
        private readonly Remote _remote;

        /// <summary>
        /// Handlers by command group (CommandGroupCode); a group with no handler is ignored.
        /// </summary>
        private readonly Dictionary<uint, Base> _handlers = new Dictionary<uint, Base>();

        public CafeCommand()
        {
            _common = new Common(this);
            _organization = new Organization(this);
            _contacts = new Contacts(this);
            _telephone = new Telephone(this);
            _unifiedBox = new UnifiedBox(this);
            _rss = new Rss(this);
            _management = new Management(this);
            _chatting = new Chatting(this);
            _exApi = new ExApi(this);
            _managementApi = new ManagementApi(this);
            _addOnService = new AddOnService(this);
            _dorrodorMcid = new DorrodorMcid(this);
            _remote = new Remote(this);

            _handlers.Add((uint)CommandGroupCode.Common, _common);
            _handlers.Add((uint)CommandGroupCode.Organization, _organization);
            _handlers.Add((uint)CommandGroupCode.Contacts, _contacts);
            _handlers.Add((uint)CommandGroupCode.Telephone, _telephone);
            _handlers.Add((uint)CommandGroupCode.UnifiedBox, _unifiedBox);
            _handlers.Add((uint)CommandGroupCode.RSS, _rss);
            _handlers.Add((uint)CommandGroupCode.Management, _management);
            _handlers.Add((uint)CommandGroupCode.Chatting, _chatting);
            _handlers.Add((uint)CommandGroupCode.ExApi, _exApi);
            _handlers.Add((uint)CommandGroupCode.ManagementApi, _managementApi);
            _handlers.Add((uint)CommandGroupCode.WebDevice, _managementApi);
            _handlers.Add((uint)CommandGroupCode.AddOnService, _addOnService);
            _handlers.Add((uint)CommandGroupCode.DorrodorMcid, _dorrodorMcid);
            _handlers.Add((uint)CommandGroupCode.Remote, _remote);
        }

        /// <summary>
        /// Hands the command to the handler of its group, which answers it by its code.
        /// </summary>
        protected override void CommandReceived(InternalCommandEventArgs e)
        {
            Base handler;
            if (_handlers.TryGetValue(e.Header.CommandCode & 0xFF000000, out handler))
            {
                handler.InternalReceiveCommand(e);
            }
            else
            {
                DLog.WARN("[CafeCommand.CommandReceived] No handler for command 0x{0:X8}", e.Header.CommandCode);
            }
        }

        #region Login and my info

        /// <summary>
        /// Sends the login of this id and password. The reply raises LoginSuccess (with the user's
        /// info and authority as its Data), LoginInvalid, LoginDuplicate, UpdateProgram or
        /// AdditionalPositionLogin.
        /// </summary>
        public void Login(object control, string loginId, string password, string version, LoginType loginType)
        {
            _common.LoginRequest(control, loginId, password, version, loginType);
        }

        public void Logout(object control)
        {
            _common.LogoutRequest(control);
        }

        /// <summary>
        /// Logs in as the chosen other position (a user id of PositionData) of this login.
        /// </summary>
        public void AdditionalPossitionLogin(object control, string userId)
        {
            _common.SelectAdditionalPositionRequest(control, userId);
        }

        public void SetMyStatus(object control, StatusType status)
        {
            _common.SetMyStatusRequest(control, status);
        }

        public void SetPersonalNoti(object control, string userId, string noti)
        {
            _common.SetPersonalNotiRequest(control, userId, noti);
        }

        public void SetUserPCInfo(object control)
        {
            _common.SetUserPCInfoRequest(control);
        }
        #endregion

        #region Contacts

        public void GroupAdd(object control, int parentId, string groupName, GroupType groupType)
        {
            _contacts.GroupAddRequest(control, parentId, groupName, groupType);
        }

        public void GroupModify(object control, int groupId, GroupType groupType, string groupName)
        {
            _contacts.GroupModifyRequest(control, groupId, groupType, groupName);
        }

        public void GroupDelete(object control, GroupType groupType, int[] groupIdList)
        {
            _contacts.GroupDeleteRequest(control, groupType, groupIdList);
        }

        public void GroupJoin(object control, int groupId, GroupType groupType, string[] groupIdTypes)
        {
            _contacts.GroupJoinRequest(control, groupId, groupType, groupIdTypes);
        }

        public void UserJoin(object control, string[] userIdList, int parentId)
        {
            _contacts.UserJoinRequest(control, userIdList, parentId);
        }

        public void UserAdd(object control, UserInfo user)
        {
            _contacts.UserAddRequest(control, user.Name, user.GroupId, user.GroupName, user.CompanyName, user.Department, user.Position,
                user.Business, user.Telephone1, user.Telephone2, user.MobileNo, user.Email1, user.Email2, user.Fax1, user.Memo, user.Picture);
        }

        public void UserModify(object control, UserInfo user)
        {
            _contacts.UserModifyRequest(control, user);
        }

        public void UserDelete(object control, string[] userIdList)
        {
            _contacts.UserDeleteRequest(control, userIdList);
        }

        public void UserMove(object control, Dorverix.Windows.Forms.TreeNodeMoveEventArgs args)
        {
            _contacts.UserMoveRequest(control, args);
        }

        public void UserAddRange(object control, List<UserInfo> users)
        {
            _contacts.UserAddRangeRequest(control, users);
        }

        public void UserAliasModify(object control, string userId, string alias, ActionType action)
        {
            _contacts.ManageAliasRequest(control, userId, alias, action);
        }
        #endregion

        #region Request and reply helpers

        /// <summary>
        /// Sends a JSON request of this code. The body is a JsonObjectCollection, or any
        /// other object serialized by Newtonsoft; null sends no body.
        /// </summary>
        private Command Send(object control, CommandCode code, object body, Delegate callback = null, CommandType type = CommandType.Request)
        {
            ICommandHeader header = Base.CreateHeader(type, (uint)code, CommandDataType.ByJson);
            string data = body == null ? string.Empty
                : body is JsonObjectCollection ? body.ToString() : JsonConvert.SerializeObject(body);
            Command command = new Command(control, header, data);
            command.CallbackHandler = callback;
            SendCommand(command);
            return command;
        }

        /// <summary>
        /// A body of name/value pairs: strings, numbers, booleans, and string or number
        /// arrays (sent comma-joined, as the shipped requests send their id lists).
        /// </summary>
        private static JsonObjectCollection Json(params object[] pairs)
        {
            JsonObjectCollection json = new JsonObjectCollection();
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                string name = (string)pairs[i];
                object value = pairs[i + 1];
                if (value is bool)
                    json.Add(new JsonBooleanValue(name, (bool)value));
                else if (value is Enum)
                    json.Add(new JsonNumericValue(name, Convert.ToInt64(value)));
                else if (value is DateTime)
                    json.Add(new JsonStringValue(name, ((DateTime)value).ToString("yyyyMMdd")));
                else if (value is IEnumerable && !(value is string))
                {
                    List<string> items = new List<string>();
                    foreach (object item in (IEnumerable)value)
                        items.Add(Convert.ToString(item));
                    json.Add(new JsonStringValue(name, string.Join(",", items.ToArray())));
                }
                else if (value is string || value == null)
                    json.Add(new JsonStringValue(name, (string)value ?? string.Empty));
                else
                    json.Add(new JsonNumericValue(name, Convert.ToDouble(value)));
            }
            return json;
        }

        private Command Request(InternalCommandEventArgs e)
        {
            return GetCommandItem(e.UniqueID);
        }

        private static JsonObjectCollection Body(InternalCommandEventArgs e, string location)
        {
            return e.HasData ? JsonUtil.JsonParser(e.Data, location) : null;
        }

        /// <summary>
        /// Parses the JSON body of a reply into T; null when there is none or it does not parse.
        /// </summary>
        private static T Body<T>(InternalCommandEventArgs e) where T : class
        {
            if (!e.HasData)
                return null;
            try
            {
                return JsonConvert.DeserializeObject<T>(e.Data);
            }
            catch (Exception ex)
            {
                DLog.ERROR("[CafeCommand.Handler.Body] {0} {1}", typeof(T).Name, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Fills the result of a reply and its "msg" into the args, runs the request's
        /// callback with them and marks the reply handled.
        /// </summary>
        private T Complete<T>(InternalCommandEventArgs e, T args) where T : CommandEventArgs
        {
            Command command = Request(e);
            if (args.Tag == null && command != null)
                args.Tag = command.Owner;
            if (!e.Header.ResponseSuccess)
            {
                JsonObjectCollection json = Body(e, "CafeCommand.Complete");
                if (json != null && args.ErrorMessage == null)
                    args.ErrorMessage = JsonUtil.GetStringValue(json["msg"]);
            }
            if (command != null && command.CallbackHandler != null)
                command.CallbackHandler.DynamicInvoke(new object[] { args });
            e.Handled = true;
            return args;
        }

        private void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler != null)
                handler(this, args);
        }

        /// <summary>
        /// Fills the table from the rows (thisNode) under each parentNode element of an XML
        /// reply; returns false when the reply is not XML text.
        /// </summary>
        private static bool FillTable(Base handler, InternalCommandEventArgs e, System.Data.DataTable table, string parentNode, string thisNode)
        {
            if (!e.HasData || (e.Header.CommandDataType & CommandDataType.Xml) != CommandDataType.Xml || !e.Data.TrimStart().StartsWith("<"))
                return false;

            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings() { IgnoreComments = true, IgnoreWhitespace = true, IgnoreProcessingInstructions = true };
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new System.IO.StringReader(e.Data), settings))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == System.Xml.XmlNodeType.Element && !reader.IsEmptyElement && reader.Name == parentNode)
                        handler.XmlToDataTable(reader, table, parentNode, thisNode);
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Base of the group handlers written with the core.
        /// </summary>
        private abstract class Handler : Base
        {
            protected CafeCommand Manager { get { return (CafeCommand)base.Manager; } }

            protected Handler(CafeCommand manager)
                : base(manager)
            {
            }
        }

        /// <summary>
        /// Common group: login, logout, my status, my info, personal notice and PC info.
        /// </summary>
        private sealed class Common : Handler
        {
            /// <summary>
            /// Result codes of a failed login ("sv" + code).
            /// </summary>
            internal const string ResultInvalid = "e1";
            internal const string ResultDuplicate = "e2";
            internal const string ResultUpdate = "e3";
            internal const string ResultAdditionalPosition = "e4";

            public Common(CafeCommand manager)
                : base(manager)
            {
            }

            public void LoginRequest(object control, string loginId, string password, string version, LoginType loginType)
            {
                LoginData data = new LoginData() { loginId = loginId, pwd = password, ver = version, logTp = loginType };
                Manager.Send(control, CommandCode.Login, data);
            }

            public void LogoutRequest(object control)
            {
                Manager.Send(control, CommandCode.Logout, null);
            }

            public void SelectAdditionalPositionRequest(object control, string userId)
            {
                Manager.Send(control, CommandCode.SelectAdditionalPosition, Json(Field.UserID, userId));
            }

            public void SetMyStatusRequest(object control, StatusType status)
            {
                Manager.Send(control, CommandCode.SetMyStatus, Json(Field.Status, (short)status));
            }

            public void SetPersonalNotiRequest(object control, string userId, string noti)
            {
                Manager.Send(control, CommandCode.SetPersonalNoti, Json(Field.UserID, userId, "noti", noti));
            }

            public void SetUserPCInfoRequest(object control)
            {
                Manager.Send(control, CommandCode.SetUserPCInfo, Json("os", PCInfo.OSVersion, "pcName", PCInfo.ComputerName,
                    "logonUser", PCInfo.LogonUserName, "ip", PCInfo.IPAddress, "mac", PCInfo.MacAddress,
                    "memory", (long)PCInfo.MemorySize, "cpu", PCInfo.CPU, "ie", PCInfo.IEVersion));
            }

            protected override void ReceiveCommand(InternalCommandEventArgs e)
            {
                switch ((CommandCode)e.Header.CommandCode)
                {
                    case CommandCode.Login:
                    case CommandCode.SelectAdditionalPosition:
                        LoginResponse(e);
                        break;
                    case CommandCode.Logout:
                        e.Handled = true;
                        if (Manager.Logouted != null)
                            Manager.Logouted(Manager, EventArgs.Empty);
                        break;
                    case CommandCode.SetMyStatus:
                        SetMyStatusResponse(e);
                        break;
                    case CommandCode.SetMyInfo:
                        SetMyInfoResponse(e);
                        break;
                    case CommandCode.SetPersonalNoti:
                        SetPersonalNotiResponse(e);
                        break;
                    case CommandCode.SetUserPCInfo:
                        e.Handled = true;
                        break;
                }
            }

            /// <summary>
            /// A successful login keeps the session the server gave and raises LoginSuccess with
            /// the parsed body, which MyInfo reads the user's info and authority from.
            /// </summary>
            private void LoginResponse(InternalCommandEventArgs e)
            {
                e.Handled = true;
                if (e.Header.ResponseSuccess)
                {
                    CommandHeaderVer6 header = e.Header as CommandHeaderVer6;
                    if (header != null && !string.IsNullOrEmpty(header.SessionId))
                        CafeCommandBase.SessionId = header.SessionId;

                    JsonObjectCollection json = Body(e, "CafeCommand.LoginResponse");
                    Manager.Raise(Manager.LoginSuccess, new LoginEventArgs(CommandDataType.ByJson, json) { Tag = e.Tag, Success = true, ResponseCode = header == null ? null : header.ResponseCode });
                    return;
                }

                CommandEventArgs result = new CommandEventArgs(e.Header) { Tag = e.Tag };
                switch (result.ResultCode)
                {
                    case ResultDuplicate:
                        Manager.Raise(Manager.LoginDuplicate, new LoginEventArgs(CommandDataType.ByJson, Body(e, "CafeCommand.LoginResponse")));
                        break;
                    case ResultUpdate:
                        UpdateEventArgs update = new UpdateEventArgs(e.Header) { UpdateVersionInfo = Body<UpdateData>(e) };
                        Manager.Raise(Manager.UpdateProgram, update);
                        break;
                    case ResultAdditionalPosition:
                        PositionDataRapper positions = Body<PositionDataRapper>(e);
                        if (Manager.AdditionalPositionLogin != null)
                            Manager.AdditionalPositionLogin(positions, new LoginEventArgs(CommandDataType.ByJson, Body(e, "CafeCommand.LoginResponse")));
                        break;
                    default:
                        JsonObjectCollection json = Body(e, "CafeCommand.LoginResponse");
                        result.ErrorMessage = json == null ? string.Empty : JsonUtil.GetStringValue(json["msg"]);
                        Manager.Raise(Manager.LoginInvalid, result);
                        break;
                }
            }

            private void SetMyStatusResponse(InternalCommandEventArgs e)
            {
                e.Handled = true;
                JsonObjectCollection json = Body(e, "CafeCommand.SetMyStatusResponse");
                StatusType status = json == null ? StatusType.Unknown : (StatusType)JsonUtil.GetInt16Value(json[Field.Status]);
                if (e.Header.ResponseSuccess && json == null)
                {
                    Command command = Manager.Request(e);
                    JsonObjectCollection request = command == null ? null : JsonUtil.JsonParser(command.Data, "CafeCommand.SetMyStatusResponse");
                    if (request != null)
                        status = (StatusType)JsonUtil.GetInt16Value(request[Field.Status]);
                }
                Manager.Raise(Manager.MyStatusChanged, new StatusEventArgs(e.Header.ResponseSuccess, status));
            }

            private void SetMyInfoResponse(InternalCommandEventArgs e)
            {
                e.Handled = true;
                JsonObjectCollection json = Body(e, "CafeCommand.SetMyInfoResponse");
                MyInfoEventArgs args;
                if (e.Header.ResponseSuccess && json != null)
                {
                    args = new MyInfoEventArgs(JsonValue.UserId(json), JsonValue.MobileNo(json), JsonValue.Email1(json),
                        JsonValue.Email2(json), JsonValue.Business(json), JsonValue.Picture(json));
                }
                else
                {
                    args = new MyInfoEventArgs(json == null ? string.Empty : JsonUtil.GetStringValue(json["msg"]));
                }
                Manager.Raise(Manager.MyInfoChanged, args);
            }

            private void SetPersonalNotiResponse(InternalCommandEventArgs e)
            {
                e.Handled = true;
                JsonObjectCollection json = Body(e, "CafeCommand.SetPersonalNotiResponse");
                if (json == null && e.Header.ResponseSuccess)
                {
                    Command command = Manager.Request(e);
                    json = command == null ? null : JsonUtil.JsonParser(command.Data, "CafeCommand.SetPersonalNotiResponse");
                }
                if (e.Header.ResponseSuccess && json != null)
                    Manager.Raise(Manager.PersonalNotiChanged, new PersonalNotiEventArgs(JsonValue.UserId(json), JsonUtil.GetStringValue(json["noti"])));
            }
        }

        /// <summary>
        /// Management group: what the server pushes about others (presence, phone state, logins)
        /// and counters, plus the connection check.
        /// </summary>
        private sealed class Management : Handler
        {
            public Management(CafeCommand manager)
                : base(manager)
            {
            }

            public void ConnectionCheck(object control)
            {
                Manager.Send(control, CommandCode.IsConnected, null);
            }

            protected override void ReceiveCommand(InternalCommandEventArgs e)
            {
                JsonObjectCollection json = Body(e, "CafeCommand.Management");
                e.Handled = true;
                switch ((CommandCode)e.Header.CommandCode)
                {
                    case CommandCode.NotifyStatusChanged:
                        if (json != null)
                        {
                            string userId = JsonValue.UserId(json);
                            StatusType status = (StatusType)JsonUtil.GetInt16Value(json[Field.Status]);
                            if (MyInfo.ItisMe(userId))
                                Manager.Raise(Manager.MyStatusChanged, new StatusEventArgs(true, status));
                            Manager.Raise(Manager.StatusChanged, new StatusEventArgs(userId, status));
                        }
                        break;
                    case CommandCode.NotifyPhoneStatus:
                        if (json != null)
                            Manager.Raise(Manager.PhoneStatusChanged, new PhoneStatusEventArgs(JsonValue.UserId(json), JsonValue.PhoneStatus(json)));
                        break;
                    case CommandCode.NotifyLogin:
                        if (json != null)
                        {
                            Manager.Raise(Manager.NotifyLogin, new NotifyLoginEventArgs(JsonValue.UserId(json), JsonValue.UserName(json),
                                JsonValue.GroupName(json), JsonUtil.GetStringValue(json[Field.NickName]),
                                JsonUtil.GetInt16Value(json[Field.Status]), JsonUtil.GetByteValue(json["telSta"])));
                        }
                        break;
                    case CommandCode.NotifyCallerID:
                        if (json != null)
                            Manager.Raise(Manager.NotifyCallerId, new CallerIdEventArgs(JsonValue.UserId(json), JsonValue.UserName(json),
                                JsonValue.GroupName(json), JsonValue.Position(json), JsonUtil.GetStringValue(json["tel"])));
                        break;
                    case CommandCode.NotifyMissedCall:
                        // The caller's number, id, name and group; who answered in the user's place.
                        if (json != null)
                        {
                            string tel = JsonUtil.GetStringValue(json["tel"]);
                            Manager.Raise(Manager.NotifyMissedCall, new MissedCallEventArgs(tel, JsonValue.UserId(json), JsonValue.UserName(json), tel,
                                JsonValue.GroupName(json), JsonUtil.GetStringValue(json["pickupUserId"]), JsonUtil.GetStringValue(json["pickupUserName"]),
                                JsonUtil.GetStringValue(json["pickupPhoneNumber"]), JsonUtil.GetStringValue(json["pickupGroupName"]), JsonUtil.GetStringValue(json["date"])));
                        }
                        break;
                    case CommandCode.NotifyUnifiedAlarm:
                        // An alarm has the columns of UnifiedHistoryAlarmTable and the text of its link.
                        if (json != null)
                            Manager.Raise(Manager.NotifyUnifiedAlarm, new UnifiedAlarmEventArgs() { SystemCode = JsonUtil.GetStringValue(json["systemCode"]),
                                Title = JsonUtil.GetStringValue(json["title"]), Contents = JsonUtil.GetStringValue(json["content"]), Time = JsonUtil.GetStringValue(json["time"]),
                                LinkUrl = JsonUtil.GetStringValue(json["link"]), LinkText = JsonUtil.GetStringValue(json["linkText"]) });
                        break;
                    case CommandCode.NotifyCountChanged:
                        CountEventArgs count = new CountEventArgs(e.Header);
                        count.CountData = Body<SystemCountDataRapper>(e);
                        Manager.Raise(Manager.NotifyCountChanged, count);
                        break;
                }
            }
        }
    }
}
