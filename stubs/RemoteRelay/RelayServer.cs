// Stand-in for the CafeRemote relay server: sessions, rooms, and the forwarding of display blocks
// and control requests between a room's agent (remote agent or screen share host) and its
// controllers/viewers, as CafeRemote.Client's ClientCommander expects them (Commands/CommandCodes.cs).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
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

namespace CafeRemote.RelayServer
{
    internal class RelaySession
    {
        public string SessionId;
        public ClientInfo Info;
        public RelayConnection Main;
        public RelayConnection Display;
        public RelayRoom Room;
    }

    internal class RelayRoom
    {
        public string RoomNo;
        public RelaySession Agent;
        public List<RelaySession> Members = new List<RelaySession>();
        public bool Started;
        public DateTime RequestDate = DateTime.Now;
        /// <summary>Last block at each position, sent to a member whose display connection joins later.</summary>
        public Dictionary<Point, DisplayInfo> Blocks = new Dictionary<Point, DisplayInfo>();
    }

    public class RelayServer
    {
        public const int DEFAULT_PORT = 7878;
        /// <summary>
        /// Clients read with a 30 s receive timeout (RECEIVE_TIMEOUT), and a display connection
        /// sends nothing itself, so the relay checks every connection well within that time.
        /// </summary>
        public const int CONNECTION_CHECK_PERIOD = 10000;

        private readonly object _sync = new object();
        private readonly Dictionary<string, RelaySession> _sessions = new Dictionary<string, RelaySession>();
        private readonly Dictionary<string, RelayRoom> _rooms = new Dictionary<string, RelayRoom>();
        private readonly List<RelayConnection> _connections = new List<RelayConnection>();
        private readonly NetServer _server = new NetServer();
        private System.Threading.Timer _checkTimer;
        private int _roomSeq;

        public RelayServer()
        {
            _server.ClientAccepted += (snd, e) =>
            {
                var conn = new RelayConnection(e.AcceptedClient.Client);
                conn.RequestReceived += (s, ev) => HandleRequest(conn, ev.ReceiveData);
                conn.Disconnected += (s, ev) => HandleDisconnected(conn);
                lock (_sync)
                    _connections.Add(conn);
                conn.StartReceive();
            };
        }

        public bool IsListening { get { return _server.IsListening; } }

        public void Start(string ip, int port)
        {
            _server.ListenStart(ip, port);
            _checkTimer = new System.Threading.Timer(ConnectionCheckProc, null, CONNECTION_CHECK_PERIOD, CONNECTION_CHECK_PERIOD);
        }

        public void Close()
        {
            if (_checkTimer != null)
                _checkTimer.Dispose();
            _server.Close();
            RelayConnection[] connections;
            lock (_sync)
                connections = _connections.ToArray();
            foreach (var conn in connections)
                conn.Close();
        }

        private void ConnectionCheckProc(object state)
        {
            RelayConnection[] connections;
            lock (_sync)
                connections = _connections.ToArray();
            foreach (var conn in connections)
            {
                conn.SendData(new HeaderV1(this)
                {
                    TelegrameType = TelegramTypes.S_RelayServer | TelegramTypes.D_Request,
                    CommandCode = CommandCodes.ConnectionCheck,
                    ResponseCode = (short)ResponseCodes.Success
                });
            }
        }

        private void HandleRequest(RelayConnection conn, Header req)
        {
            try
            {
                switch (req.CommandCode)
                {
                    case CommandCodes.ConnectionCheck:
                        break;
                    case CommandCodes.AccessRequest:
                        Access(conn, req);
                        break;
                    case CommandCodes.GetWatingRoomList:
                        Respond(conn, req, DataTypes.Xml, RoomListXml());
                        break;
                    case CommandCodes.DisplaySessionAccess:
                        DisplayAccess(conn, req);
                        break;
                    case CommandCodes.RemoteStartReq:
                    case CommandCodes.JoinScreenShare:
                        JoinRoom(conn, req);
                        break;
                    case CommandCodes.ScreenModeChange:
                    case CommandCodes.DisplayQuality:
                        Respond(conn, req, ForwardToAgent(conn, req) ? null : "Not in a room");
                        break;
                    case CommandCodes.MouseControl:
                    case CommandCodes.KeyboardControl:
                        ForwardToAgent(conn, req);
                        break;
                    case CommandCodes.DisplaySend:
                        DisplaySend(conn, req);
                        break;
                    default:
                        Respond(conn, req, "Unknown command");
                        break;
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("[RelayServer.HandleRequest] {0} Fail... {1}", req, ex);
                Respond(conn, req, ex.Message);
            }
        }

        private void Access(RelayConnection conn, Header req)
        {
            var json = DataUtils.JsonParser(req.DataToString(), "RelayServer.Access");
            if (json == null)
            {
                Respond(conn, req, "Access data is not JSON");
                return;
            }

            var info = new ClientInfo((RemoteRoomType)JsonUtil.GetInt32Value(json["rTy"]),
                                      (RemoteClientType)JsonUtil.GetInt32Value(json["cTy"]),
                                      JsonUtil.GetStringValue(json["mac"]),
                                      JsonUtil.GetStringValue(json["macNm"]),
                                      JsonUtil.GetStringValue(json["ip"]),
                                      JsonUtil.GetStringValue(json["pwd"]),
                                      JsonUtil.GetStringValue(json["uId"]),
                                      JsonUtil.GetStringValue(json["uNm"]));
            var session = new RelaySession { SessionId = DataUtils.GetTimeBaseGUID(), Info = info, Main = conn };

            lock (_sync)
            {
                _sessions[session.SessionId] = session;
                conn.Session = session;

                // An agent (the PC to control, or the screen share host) opens its own waiting room,
                // numbered by its user id when it gives one.
                if (info.ClientType == RemoteClientType.Agent)
                {
                    string roomNo = info.UserId;
                    if (string.IsNullOrEmpty(roomNo) || _rooms.ContainsKey(roomNo))
                        roomNo = (++_roomSeq).ToString("D6");
                    session.Room = new RelayRoom { RoomNo = roomNo, Agent = session };
                    _rooms[roomNo] = session.Room;
                }
            }

            var res = new JsonObjectCollection();
            res.Add(new JsonStringValue("ssId", session.SessionId));
            res.Add(new JsonStringValue("rNo", session.Room == null ? string.Empty : session.Room.RoomNo));
            JsonUtility.GenerateIndentedJsonText = false;
            Respond(conn, req, DataTypes.Json, res.ToString());
            LogUtil.Info("[RelayServer.Access] {0} Session:{1} Room:{2}", info, session.SessionId, session.Room == null ? "-" : session.Room.RoomNo);
        }

        private string RoomListXml()
        {
            lock (_sync)
            {
                return new XElement("rooms", _rooms.Values.Where(r => !r.Started).Select(r => new XElement("room",
                    new XElement("rNo", r.RoomNo),
                    new XElement("rTy", (byte)r.Agent.Info.RoomType),
                    new XElement("rPwd", r.Agent.Info.RemotePassword),
                    new XElement("ip", r.Agent.Info.IpAddress),
                    new XElement("mac", r.Agent.Info.MacAddress),
                    new XElement("macNm", r.Agent.Info.MachineName),
                    new XElement("uId", r.Agent.Info.UserId),
                    new XElement("uNm", r.Agent.Info.UserName),
                    new XElement("date", r.RequestDate.ToString("yyyy-MM-dd HH:mm:ss"))))).ToString(SaveOptions.DisableFormatting);
            }
        }

        /// <summary>
        /// RemoteStartReq (controller) and JoinScreenShare (viewer): {rNo, pwd[, scr]}. The first
        /// member to join starts the room: its agent gets the RemoteStart notify and begins sending.
        /// </summary>
        private void JoinRoom(RelayConnection conn, Header req)
        {
            var session = conn.Session;
            var json = DataUtils.JsonParser(req.DataToString(), "RelayServer.JoinRoom");
            if (session == null || json == null)
            {
                Respond(conn, req, "Access first");
                return;
            }

            string roomNo = JsonUtil.GetStringValue(json["rNo"]);
            string pwd = JsonUtil.GetStringValue(json["pwd"]);
            string fail = null;
            bool start = false;
            RelayRoom room;
            lock (_sync)
            {
                if (!_rooms.TryGetValue(roomNo, out room))
                {
                    fail = "No such room: " + roomNo;
                }
                else if (room.Agent.Info.RemotePassword != pwd)
                {
                    fail = "Wrong room password";
                }
                else
                {
                    if (!room.Members.Contains(session))
                        room.Members.Add(session);
                    session.Room = room;
                    start = !room.Started;
                    room.Started = true;
                }
            }

            Respond(conn, req, fail);
            if (start)
            {
                var notify = new JsonObjectCollection();
                notify.Add(new JsonStringValue("rNo", room.RoomNo));
                notify.Add(new JsonStringValue("pwd", pwd));
                notify.Add(new JsonNumericValue("scr", req.CommandCode == CommandCodes.RemoteStartReq ? JsonUtil.GetInt32Value(json["scr"]) : 0));
                JsonUtility.GenerateIndentedJsonText = false;
                var header = new HeaderV1(this) { TelegrameType = TelegramTypes.S_RelayServer | TelegramTypes.D_Notify, CommandCode = CommandCodes.RemoteStartReq, ResponseCode = 1 };
                header.SetData(notify, DataTypes.Json);
                room.Agent.Main.SendData(header);
            }
        }

        /// <summary>
        /// {ssId} on a session's second (display) connection. A member gets the room's current
        /// screen at once.
        /// </summary>
        private void DisplayAccess(RelayConnection conn, Header req)
        {
            var json = DataUtils.JsonParser(req.DataToString(), "RelayServer.DisplayAccess");
            string ssId = json == null ? null : JsonUtil.GetStringValue(json["ssId"]);
            RelaySession session = null;
            DisplayInfo[] blocks = null;
            lock (_sync)
            {
                if (ssId != null && _sessions.TryGetValue(ssId, out session))
                {
                    session.Display = conn;
                    conn.Session = session;
                    if (session.Room != null && session.Room.Agent != session)
                        blocks = session.Room.Blocks.Values.ToArray();
                }
            }

            Respond(conn, req, session == null ? "Unknown session" : null);
            if (blocks != null && blocks.Length > 0)
                conn.SendData(DisplayNotify(blocks.SelectMany(b => b.GetBytes()).ToArray()));
        }

        /// <summary>
        /// Display blocks from a room's agent go to every member's display connection.
        /// </summary>
        private void DisplaySend(RelayConnection conn, Header req)
        {
            var session = conn.Session;
            List<RelayConnection> targets = new List<RelayConnection>();
            lock (_sync)
            {
                var room = session == null ? null : session.Room;
                if (room == null || room.Agent != session)
                {
                    Respond(conn, req, "Not a room agent");
                    return;
                }

                var blocks = new DisplayDataEventArgs(req).DisplayInfoList;
                foreach (var block in blocks)
                {
                    var any = room.Blocks.Values.FirstOrDefault();
                    if (any != null && (any.ScreenWidth != block.ScreenWidth || any.ScreenHeight != block.ScreenHeight))
                        room.Blocks.Clear();
                    room.Blocks[new Point(block.PositionX, block.PositionY)] = block;
                }
                targets.AddRange(room.Members.Where(m => m.Display != null).Select(m => m.Display));
            }

            Respond(conn, req, null);
            var notify = DisplayNotify(req.Data);
            foreach (var target in targets)
                target.SendData(notify);
        }

        /// <summary>
        /// Control and screen requests from a member go to its room's agent unchanged.
        /// </summary>
        private bool ForwardToAgent(RelayConnection conn, Header req)
        {
            RelayConnection agent = null;
            lock (_sync)
            {
                var session = conn.Session;
                if (session != null && session.Room != null && session.Room.Agent != session)
                    agent = session.Room.Agent.Main;
            }
            if (agent == null)
                return false;

            agent.SendData(req);
            return true;
        }

        private void HandleDisconnected(RelayConnection conn)
        {
            var closing = new List<RelaySession>();
            lock (_sync)
            {
                _connections.Remove(conn);
                var session = conn.Session;
                if (session == null)
                    return;

                if (session.Display == conn)
                {
                    session.Display = null;
                    return;
                }

                _sessions.Remove(session.SessionId);
                closing.Add(session);
                var room = session.Room;
                if (room != null && room.Agent == session)
                {
                    // The agent left: the room ends for everyone in it.
                    _rooms.Remove(room.RoomNo);
                    closing.AddRange(room.Members);
                    foreach (var m in room.Members)
                        _sessions.Remove(m.SessionId);
                }
                else if (room != null)
                {
                    room.Members.Remove(session);
                }
            }
            foreach (var s in closing)
                CloseSession(s);
        }

        private static void CloseSession(RelaySession s)
        {
            if (s.Display != null)
                s.Display.Close();
            s.Main.Close();
        }

        private static Header DisplayNotify(byte[] data)
        {
            return new HeaderV1(null)
            {
                TelegrameType = TelegramTypes.S_RelayServer | TelegramTypes.D_Notify,
                CommandCode = CommandCodes.DisplaySend,
                ResponseCode = 1,
                DataType = DataTypes.Bytes,
                Data = data
            };
        }

        /// <summary>
        /// A response to req: success when failMsg is null, else code 0 with {"msg": failMsg}.
        /// </summary>
        private static void Respond(RelayConnection conn, Header req, string failMsg)
        {
            var res = new HeaderV1(null) { TelegrameType = TelegramTypes.S_RelayServer | TelegramTypes.D_Response, CommandCode = req.CommandCode };
            if (failMsg == null)
            {
                res.ResponseCode = (short)ResponseCodes.Success;
            }
            else
            {
                res.ResponseCode = (short)ResponseCodes.Fail;
                res.SetData((JsonObjectCollection)DataUtils.MakeJsonFailMsg(failMsg), DataTypes.Json);
                LogUtil.Warning("[RelayServer.Respond] {0} Fail: {1}", req.CommandCode, failMsg);
            }
            conn.SendData(res);
        }

        private static void Respond(RelayConnection conn, Header req, DataTypes dataType, string data)
        {
            var res = new HeaderV1(null) { TelegrameType = TelegramTypes.S_RelayServer | TelegramTypes.D_Response, CommandCode = req.CommandCode, ResponseCode = (short)ResponseCodes.Success };
            res.SetData(data, dataType);
            conn.SendData(res);
        }
    }
}
