// Stand-in for the messenger server: accepts the client's connection, reads and writes its frames
// with part 006's own CommandHeaderVer6, and answers each command through one handler per code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;

namespace Dorverix.CafeMessenger.MessengerServer
{
    /// <summary>
    /// Listens on 127.0.0.1 and answers the commands of Handlers by their code (CommandCode of
    /// part 003); each group's Register method adds its codes to Handlers.
    /// </summary>
    public sealed partial class MessengerServer
    {
        public const int DEFAULT_PORT = 7000;
        public const string DATA_FILE = "messenger-data.json";

        // Command codes (003 CommandCode) the server answers or sends.
        public const uint Login = 0x01000001, Logout = 0x01000002, SetMyStatus = 0x01000003, SelectAdditionalPosition = 0x01000006, SetUserPCInfo = 0x01000008;
        public const uint GetUserList = 0x02000001, GetUserDetailInfo = 0x02000008;
        public const uint IsConnected = 0x08000001, NotifyLogin = 0x08000003, NotifyStatusChanged = 0x08000006;

        // Status values (003 StatusType) and login result codes (the client's CafeCommand.Common).
        private const short StatusLogout = 0, StatusOnLine = 1;
        private const string ResultInvalid = "sve1", ResultDuplicate = "sve2", ResultUpdate = "sve3", ResultAdditionalPosition = "sve4";

        private readonly MessengerData _data;
        private readonly List<Session> _sessions = new List<Session>();
        private TcpListener _listener;
        private Timer _keepAlive;

        /// <summary>
        /// The handler of each command code: it gets the session, the request header and body.
        /// </summary>
        public Dictionary<uint, Action<Session, CommandHeaderVer6, string>> Handlers { get; } = new Dictionary<uint, Action<Session, CommandHeaderVer6, string>>();

        public int Port { get; private set; }

        public MessengerServer(MessengerData data)
        {
            _data = data;
            Handlers[Login] = OnLogin;
            Handlers[SelectAdditionalPosition] = OnSelectAdditionalPosition;
            Handlers[IsConnected] = (session, request, body) => Reply(session, request, "svok", null);
            Handlers[Logout] = OnLogout;
            Handlers[SetMyStatus] = OnSetMyStatus;
            Handlers[SetUserPCInfo] = (session, request, body) => Reply(session, request, "svok", null);
            Handlers[GetUserList] = OnGetUserList;
            Handlers[GetUserDetailInfo] = OnGetUserDetailInfo;
            RegisterChat();
            RegisterFiles();
            RegisterOrganization();
            RegisterPhone();
            RegisterNotes();
            RegisterRemote();
            RegisterSite();
        }

        /// <summary>
        /// Port 0 takes a free port; Port tells which.
        /// </summary>
        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "MessengerServer.Accept" }.Start();
            // The client drops a connection that stays silent for 5 minutes.
            _keepAlive = new Timer(state => Broadcast(null, IsConnected, null), null, 120000, 120000);
        }

        public void Stop()
        {
            if (_keepAlive != null)
                _keepAlive.Dispose();
            _listener.Stop();
            Files.Stop();
            lock (_sessions)
            {
                foreach (Session session in _sessions.ToArray())
                    session.Close();
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Session session = new Session(client);
                lock (_sessions)
                    _sessions.Add(session);
                new Thread(() => Serve(session)) { IsBackground = true, Name = "MessengerServer.Session" }.Start();
            }
        }

        private void Serve(Session session)
        {
            try
            {
                CommandHeaderVer6 header;
                string body;
                while (session.Read(out header, out body))
                {
                    Action<Session, CommandHeaderVer6, string> handler;
                    if (Handlers.TryGetValue(header.CommandCode, out handler))
                        handler(session, header, body);
                    else if ((header.CommandType & CommandType.Request) == CommandType.Request)
                        Reply(session, header, "svee", new JObject(new JProperty("msg", "Not supported by the stand-in")));
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                lock (_sessions)
                    _sessions.Remove(session);
                session.Close();
                if (session.UserId != null)
                    Broadcast(session, NotifyStatusChanged, new JObject(new JProperty("uID", session.UserId), new JProperty("sta", StatusLogout)));
            }
        }

        #region Handlers

        /// <summary>
        /// Checks the id and password; a right login gets the user's info and authority, a wrong
        /// one "sve1", an id already logged in elsewhere "sve2", a client of another version than the
        /// data file's update "sve3" with that update. A login id that several users (positions)
        /// share gets "sve4" with the positions to choose from. The others hear of the login.
        /// </summary>
        private void OnLogin(Session session, CommandHeaderVer6 request, string body)
        {
            JObject json = JObject.Parse(body);
            string loginId = (string)(json["loginId"] ?? json["lID"]);
            JObject user = _data.FindLogin(loginId);
            if (user == null || (string)user["password"] != (string)json["pwd"])
            {
                Reply(session, request, ResultInvalid, new JObject(new JProperty("msg", "The id or the password is wrong.")));
                return;
            }
            if (!string.IsNullOrEmpty((string)_data.update["version"]) && (string)_data.update["version"] != (string)json["ver"])
            {
                // The client is to restart updated: it exits at once when it finds itself disconnected.
                Reply(session, request, ResultUpdate, _data.update);
                session.Close();
                return;
            }

            JObject[] positions = _data.users.Where(u => (string)u["loginId"] == loginId).ToArray();
            if (positions.Length > 1)
            {
                session.PositionsOf = loginId;
                Reply(session, request, ResultAdditionalPosition, new JObject(new JProperty("additionalPosition", new JArray(positions.Select(p => new JObject(
                    new JProperty("userId", p["uID"]), new JProperty("userName", p["uNM"]), new JProperty("poz", p["poz"] ?? ""),
                    new JProperty("deptName", _data.FindGroup((int)p["gID"])?["gNM"] ?? ""), new JProperty("tel", p["tel1"] ?? ""),
                    new JProperty("mail", p["eml1"] ?? ""), new JProperty("biz", p["biz"] ?? ""), new JProperty("masterUserId", ""), new JProperty("topGroupId", 0)))))));
                return;
            }
            LoginAs(session, request, user);
        }

        /// <summary>
        /// Logs the session in as the position (user id) chosen from its login's positions.
        /// </summary>
        private void OnSelectAdditionalPosition(Session session, CommandHeaderVer6 request, string body)
        {
            string userId = (string)JObject.Parse(body)["uID"];
            JObject user = _data.users.FirstOrDefault(u => session.PositionsOf != null && (string)u["loginId"] == session.PositionsOf && (string)u["uID"] == userId);
            if (user == null)
            {
                Reply(session, request, ResultInvalid, new JObject(new JProperty("msg", "No such position.")));
                return;
            }
            LoginAs(session, request, user);
        }

        private void LoginAs(Session session, CommandHeaderVer6 request, JObject user)
        {
            string userId = (string)user["uID"];
            lock (_sessions)
            {
                if (_sessions.Any(s => s.UserId == userId))
                {
                    Reply(session, request, ResultDuplicate, new JObject(new JProperty("msg", "The id is logged in elsewhere.")));
                    return;
                }
                session.UserId = userId;
                session.Status = StatusOnLine;
                session.SessionId = Guid.NewGuid().ToString("N");
            }

            Reply(session, request, "svok", LoginInfo(user));
            SendAliases(session);
            JObject group = _data.FindGroup((int)user["gID"]);
            Broadcast(session, NotifyLogin, new JObject(new JProperty("uID", userId), new JProperty("uNM", user["uNM"]),
                new JProperty("gNM", group == null ? "" : group["gNM"]), new JProperty("sta", StatusOnLine), new JProperty("telSta", 0)));
            Broadcast(session, NotifyStatusChanged, new JObject(new JProperty("uID", userId), new JProperty("sta", StatusOnLine)));
        }

        private JObject LoginInfo(JObject user)
        {
            JObject group = _data.FindGroup((int)user["gID"]) ?? new JObject(new JProperty("gID", 0), new JProperty("gNM", ""), new JProperty("pID", 0));
            JObject parent = _data.FindGroup((int)group["pID"]);
            return new JObject(
                new JProperty("userId", user["uID"]), new JProperty("userName", user["uNM"]),
                new JProperty("groupId", group["gID"]), new JProperty("groupName", group["gNM"]),
                new JProperty("parentGroupId", group["pID"]), new JProperty("parentGroupName", parent == null ? "" : parent["gNM"]),
                new JProperty("fullGroupPath", GroupPath(group)), new JProperty("companyName", user["cNM"] ?? ""),
                new JProperty("position", user["poz"] ?? ""), new JProperty("extensionNumber", user["tel1"] ?? ""),
                new JProperty("mobile", user["mob1"] ?? ""), new JProperty("email1", user["eml1"] ?? ""), new JProperty("biz", user["biz"] ?? ""),
                new JProperty("picturePath", user["pic"] ?? ""), new JProperty("status", StatusOnLine), new JProperty("phoneStatus", 0), new JProperty("personalNotice", user["noti"] ?? ""), new JProperty("empNo", user["empNo"] ?? ""),
                new JProperty("authority", user["authority"] ?? _data.authority), new JProperty("userConfig", _data.userConfig),
                new JProperty("links", Site["links"] ?? new JArray()));
        }

        private string GroupPath(JObject group)
        {
            List<string> names = new List<string>();
            for (JObject g = group; g != null && names.Count < 32; g = (int)g["pID"] == (int)g["gID"] ? null : _data.FindGroup((int)g["pID"]))
                names.Insert(0, (string)g["gNM"]);
            return string.Join(" > ", names);
        }

        private void OnLogout(Session session, CommandHeaderVer6 request, string body)
        {
            Reply(session, request, "svok", null);
            string userId = session.UserId;
            session.UserId = null;
            if (userId != null)
                Broadcast(session, NotifyStatusChanged, new JObject(new JProperty("uID", userId), new JProperty("sta", StatusLogout)));
        }

        private void OnSetMyStatus(Session session, CommandHeaderVer6 request, string body)
        {
            session.Status = (short)JObject.Parse(body)["sta"];
            Reply(session, request, "svok", new JObject(new JProperty("sta", session.Status)));
            Broadcast(session, NotifyStatusChanged, new JObject(new JProperty("uID", session.UserId), new JProperty("sta", session.Status)));
        }

        /// <summary>
        /// The sub-groups and the members of the asked group, as the XML the client's
        /// organization tree reads (root/grps/grp and root/users/user).
        /// </summary>
        private void OnGetUserList(Session session, CommandHeaderVer6 request, string body)
        {
            JObject json = JObject.Parse(body);
            int groupId = (int)json["gID"];
            byte groupType = (byte)json["gTY"];
            if (GetOwnList(session, request, json, groupType))
                return;

            StringBuilder xml = new StringBuilder("<root><grps>");
            foreach (JObject group in _data.SubGroups(groupId))
            {
                xml.Append("<grp>");
                AppendElements(xml, group, "gTY", "gID", "gNM", "pID", "seq");
                xml.AppendFormat("<cCnt>{0}</cCnt></grp>", _data.ChildCount((int)group["gID"]));
            }
            xml.Append("</grps><users>");
            foreach (JObject user in _data.Members(groupId))
                AppendUser(xml, user, (string)_data.FindGroup(groupId)?["gNM"], 1, StatusOf((string)user["uID"]));
            xml.Append("</users></root>");
            Send(session, request, CommandType.Server | CommandType.Response, "svok", CommandDataType.ByXml, xml.ToString());
        }

        private void OnGetUserDetailInfo(Session session, CommandHeaderVer6 request, string body)
        {
            JObject json = JObject.Parse(body);
            JObject user = (byte?)json["uTY"] == PersonalUser ? OwnUser(session, (string)json["uID"]) : _data.FindUser((string)json["uID"]);
            if (user == null)
            {
                Reply(session, request, "sve1", new JObject(new JProperty("msg", "No such user.")));
                return;
            }
            JObject info = new JObject(user.Properties().Where(p => p.Name != "loginId" && p.Name != "password" && p.Name != "authority"));
            info["gNM"] = _data.FindGroup((int)user["gID"])?["gNM"];
            info["uTY"] = 1;
            info["sta"] = StatusOf((string)user["uID"]);
            AddOwnInfo(session, info);
            Reply(session, request, "svok", info);
        }
        #endregion

        private short StatusOf(string userId)
        {
            lock (_sessions)
            {
                Session session = _sessions.FirstOrDefault(s => s.UserId == userId);
                return session == null ? StatusLogout : session.Status;
            }
        }

        private static void AppendElements(StringBuilder xml, JObject item, params string[] names)
        {
            foreach (string name in names)
            {
                if (item[name] != null)
                    xml.AppendFormat("<{0}>{1}</{0}>", name, SecurityElement.Escape(item[name].ToString()));
            }
        }

        #region Frames

        private void Reply(Session session, CommandHeaderVer6 request, string resCode, JObject body)
        {
            Send(session, request, CommandType.Server | CommandType.Response, resCode, CommandDataType.ByJson, body == null ? string.Empty : body.ToString(Formatting.None));
        }

        /// <summary>
        /// Tells every logged-in client but the one named of a change (a Notify frame).
        /// </summary>
        private void Broadcast(Session except, uint code, JObject body)
        {
            Session[] others;
            lock (_sessions)
                others = _sessions.Where(s => s != except && s.UserId != null).ToArray();
            foreach (Session other in others)
            {
                CommandHeaderVer6 header = new CommandHeaderVer6() { CommandCode = code, UniqueId = CommandHeaderVer6.GetUniqueID(), Locale = "ko_kr" };
                Send(other, header, CommandType.Server | CommandType.Notify, "svok", CommandDataType.ByJson, body == null ? string.Empty : body.ToString(Formatting.None));
            }
        }

        internal static void Send(Session session, CommandHeaderVer6 request, CommandType type, string resCode, CommandDataType dataType, string body)
        {
            CommandHeaderVer6 header = new CommandHeaderVer6()
            {
                CommandType = type,
                CommandCode = request.CommandCode,
                CommandDataType = dataType,
                UniqueId = request.UniqueId,
                ResponseCode = resCode,
                Locale = string.IsNullOrEmpty(request.Locale) ? "ko_kr" : request.Locale,
                OwnerId = session.UserId ?? string.Empty,
                SessionId = session.SessionId ?? string.Empty,
            };
            session.Write(header, Encoding.UTF8.GetBytes(body));
        }
        #endregion

        /// <summary>
        /// One client connection: reads and writes frames (8-byte length, 1-byte header length,
        /// the version 6 header, the body).
        /// </summary>
        public sealed class Session
        {
            private readonly TcpClient _client;
            private readonly NetworkStream _stream;

            public string UserId { get; set; }
            public string SessionId { get; set; }

            /// <summary>
            /// The login id whose positions were offered (sve4) and not yet chosen.
            /// </summary>
            public string PositionsOf { get; set; }
            public short Status { get; set; }

            public Session(TcpClient client)
            {
                _client = client;
                _stream = client.GetStream();
            }

            public bool Read(out CommandHeaderVer6 header, out string body)
            {
                body = null;
                long length;
                if (!ReadHeader(out header, out length))
                    return false;
                byte[] bodyBytes = ReadBytes((int)length);
                if (bodyBytes == null)
                    return false;
                body = Encoding.UTF8.GetString(bodyBytes);
                return true;
            }

            /// <summary>
            /// Reads a frame up to its body; length is the count of body bytes that follow.
            /// </summary>
            public bool ReadHeader(out CommandHeaderVer6 header, out long length)
            {
                header = null;
                length = 0;
                byte[] prefix = ReadBytes(9);
                if (prefix == null)
                    return false;
                int headerLength = prefix[8];
                byte[] headerBytes = ReadBytes(headerLength);
                if (headerBytes == null)
                    return false;
                length = BitConverter.ToInt64(prefix, 0) - headerLength;
                header = new CommandHeaderVer6();
                header.SetData(headerBytes);
                return true;
            }

            /// <summary>
            /// Copies the next count bytes of the connection; false when it closes first.
            /// </summary>
            public bool CopyTo(Stream output, long count)
            {
                byte[] buffer = new byte[81920];
                while (count > 0)
                {
                    int n = _stream.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
                    if (n <= 0)
                        return false;
                    output.Write(buffer, 0, n);
                    count -= n;
                }
                return true;
            }

            /// <summary>
            /// Sends the rest of input as bare bytes, with no frame around them.
            /// </summary>
            public void WriteRaw(Stream input)
            {
                lock (this)
                    input.CopyTo(_stream);
            }

            private byte[] ReadBytes(int count)
            {
                byte[] buffer = new byte[count];
                int read = 0;
                while (read < count)
                {
                    int n = _stream.Read(buffer, read, count - read);
                    if (n <= 0)
                        return null;
                    read += n;
                }
                return buffer;
            }

            public void Write(CommandHeaderVer6 header, byte[] body)
            {
                byte[] prefix = header.GetBytes(body.Length);
                lock (this)
                {
                    try
                    {
                        _stream.Write(prefix, 0, prefix.Length);
                        _stream.Write(body, 0, body.Length);
                    }
                    catch (IOException)
                    {
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                }
            }

            public void Close()
            {
                _client.Close();
            }
        }
    }
}
