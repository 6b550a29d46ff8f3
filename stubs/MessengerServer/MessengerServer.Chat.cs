// Stand-in for the messenger server's chat: rooms with their members, messages, read marks,
// favourites and history, kept in memory per room, in the JSON part 003's chat handler reads.
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;

namespace Dorverix.CafeMessenger.MessengerServer
{
    public sealed partial class MessengerServer
    {
        // Chat command codes (003 CommandCode, group 0x09).
        public const uint ChatRoomList = 0x09000001, ChatList = 0x09000002, CreateChatRoom = 0x09000003, ChatRoomInfo = 0x09000004,
            SendChat = 0x09000006, ReadChat = 0x09000007, ExitChatRoom = 0x09000008, ChatterInvite = 0x09000009,
            SetFavoriteChatRoom = 0x0900000A, ChatRoomHistoryList = 0x0900000B, ChatRoomHistoryDelete = 0x0900000C;
        public const uint NotiInvitedChatter = 0x09000020, NotiCreatedChatRoom = 0x09000021, NotiChangedFavorite = 0x09000023,
            NotiChat = 0x09000024, NotiExitChatRoom = 0x09000025, NotiChatUnreadCount = 0x09000026;

        // The typing notice (009 ChatType.InputNotify) is relayed, not stored; history search fields (016 MessageSearchType).
        private const byte ChatTypeInputNotify = 0x09;
        private const int SearchSenderName = 1, SearchReceiverName = 2, SearchContent = 3, SearchChatTitle = 6;

        private readonly List<ChatRoom> _rooms = new List<ChatRoom>();

        private void RegisterChat()
        {
            Handlers[CreateChatRoom] = OnCreateChatRoom;
            Handlers[ChatRoomInfo] = (session, request, body) => OnRoom(session, request, body, (room, chatter) => Reply(session, request, "svok", RoomView(room, session.UserId)));
            Handlers[ChatRoomList] = OnChatRoomList;
            Handlers[ChatList] = OnChatList;
            Handlers[SendChat] = OnSendChat;
            Handlers[ReadChat] = (session, request, body) => OnRoom(session, request, body, (room, chatter) => OnReadChat(session, request, room, chatter, JObject.Parse(body)));
            Handlers[ChatterInvite] = (session, request, body) => OnRoom(session, request, body, (room, chatter) => OnChatterInvite(session, request, room, JObject.Parse(body)));
            Handlers[ExitChatRoom] = (session, request, body) => OnRoom(session, request, body, (room, chatter) => OnExitChatRoom(session, request, room, chatter, JObject.Parse(body)));
            Handlers[SetFavoriteChatRoom] = (session, request, body) => OnRoom(session, request, body, (room, chatter) =>
            {
                int setVal = (int)JObject.Parse(body)["setVal"];
                chatter.Favorite = setVal == 1;
                JObject change = new JObject(new JProperty("roomId", room.RoomId), new JProperty("setVal", setVal));
                Reply(session, request, "svok", change);
                Notify(new[] { session.UserId }, NotiChangedFavorite, change);
            });
            Handlers[ChatRoomHistoryList] = OnChatRoomHistoryList;
            Handlers[ChatRoomHistoryDelete] = OnChatRoomHistoryDelete;
        }

        /// <summary>
        /// The room of the request's roomId with the caller among its chatters (left or not), under
        /// the rooms' lock; "sve1" when there is none.
        /// </summary>
        private void OnRoom(Session session, CommandHeaderVer6 request, string body, Action<ChatRoom, Chatter> action)
        {
            string roomId = (string)JObject.Parse(body)["roomId"];
            lock (_rooms)
            {
                ChatRoom room = _rooms.FirstOrDefault(r => r.RoomId == roomId);
                Chatter chatter = room == null ? null : room.Find(session.UserId);
                if (chatter == null)
                    Reply(session, request, "sve1", new JObject(new JProperty("roomId", roomId), new JProperty("msg", "No such chat room.")));
                else
                    action(room, chatter);
            }
        }

        /// <summary>
        /// A room of the caller, the users and the members of the groups (and their sub-groups);
        /// two people who already share a room of their own get that room again. The others
        /// hear of a new room.
        /// </summary>
        private void OnCreateChatRoom(Session session, CommandHeaderVer6 request, string body)
        {
            JObject json = JObject.Parse(body);
            string[] groupIds = Ids(json["groupIds"]);
            List<string> members = new List<string>() { session.UserId };
            members.AddRange(Ids(json["userIds"]).Where(id => _data.FindUser(id) != null));
            foreach (string groupId in groupIds)
                members.AddRange(GroupMembers(int.Parse(groupId)));
            members = members.Distinct().ToList();
            if (members.Count < 2)
            {
                Reply(session, request, "sve1", new JObject(new JProperty("msg", "No one to chat with.")));
                return;
            }

            lock (_rooms)
            {
                ChatRoom room = groupIds.Length > 0 || members.Count > 2 ? null
                    : _rooms.FirstOrDefault(r => !r.ByGroup && r.Chatters.Count == 2 && r.Chatters.All(c => !c.Exited && members.Contains(c.UserId)));
                if (room != null)
                {
                    Reply(session, request, "svok", RoomView(room, session.UserId));
                    return;
                }
                room = new ChatRoom()
                {
                    RoomId = "R" + (_rooms.Count + 1).ToString("D6"), HistoryId = _rooms.Count + 1, Created = DateTime.Now, LastTime = DateTime.Now, ByGroup = groupIds.Length > 0,
                    RoomName = string.Join(", ", members.Select(id => (string)_data.FindUser(id)["uNM"])),
                };
                room.Chatters.AddRange(members.Select(id => new Chatter() { UserId = id }));
                _rooms.Add(room);
                Reply(session, request, "svok", RoomView(room, session.UserId));
                foreach (string member in members.Where(id => id != session.UserId))
                    Notify(new[] { member }, NotiCreatedChatRoom, RoomView(room, member));
            }
        }

        private IEnumerable<string> GroupMembers(int groupId)
        {
            return _data.Members(groupId).Select(u => (string)u["uID"]).Concat(_data.SubGroups(groupId).SelectMany(g => GroupMembers((int)g["gID"])));
        }

        /// <summary>
        /// The caller's rooms, the latest first, from the curPage-th (the rooms the client
        /// holds already), cnt of them.
        /// </summary>
        private void OnChatRoomList(Session session, CommandHeaderVer6 request, string body)
        {
            JObject json = JObject.Parse(body);
            lock (_rooms)
            {
                IEnumerable<ChatRoom> rooms = _rooms.Where(r => r.Find(session.UserId) != null && !r.Find(session.UserId).Exited)
                    .OrderByDescending(r => r.LastTime).Skip((int)json["curPage"]).Take((int)json["cnt"]);
                Reply(session, request, "svok", new JObject(new JProperty("roomList", new JArray(rooms.Select(r => RoomView(r, session.UserId))))));
            }
        }

        /// <summary>
        /// A page of the room's messages, newest first: up to cnt at or before lastSeq
        /// (direc 0), or the cnt at or after it (direc 1), each with its current unread count.
        /// </summary>
        private void OnChatList(Session session, CommandHeaderVer6 request, string body)
        {
            JObject json = JObject.Parse(body);
            long lastSeq = (long)json["lastSeq"];
            int count = (int)json["cnt"];
            OnRoom(session, request, body, (room, chatter) =>
            {
                IEnumerable<JObject> chats = (int)json["direc"] == 0
                    ? room.Chats.Where(c => (long)c["chatSequence"] <= lastSeq).Reverse().Take(count)
                    : room.Chats.Where(c => (long)c["chatSequence"] >= lastSeq).Take(count).Reverse();
                Reply(session, request, "svok", new JObject(new JProperty("roomId", room.RoomId),
                    new JProperty("chatList", new JArray(chats.Select(c => WithUnreadCount(room, c))))));
            });
        }

        /// <summary>
        /// Stores the chat with the room's next sequence and the time, and sends it to every
        /// logged-in chatter of the room, the sender too (its window completes the chat by its
        /// chatId). A typing notice only goes to the others.
        /// </summary>
        private void OnSendChat(Session session, CommandHeaderVer6 request, string body)
        {
            JObject chat = JObject.Parse(body);
            OnRoom(session, request, body, (room, chatter) =>
            {
                if (chatter.Exited)
                {
                    Reply(session, request, "sve1", new JObject(new JProperty("roomId", room.RoomId), new JProperty("msg", "You have left the chat room.")));
                    return;
                }
                chat["chatterId"] = session.UserId;
                if (string.IsNullOrEmpty((string)chat["chatterInfo"]))
                    chat["chatterInfo"] = _data.FindUser(session.UserId)["uNM"];
                chat["chatTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                if ((byte)chat["chatType"] == ChatTypeInputNotify)
                {
                    Reply(session, request, "svok", null);
                    Notify(room.Active.Where(c => c != chatter).Select(c => c.UserId), NotiChat, chat);
                    return;
                }
                room.LastTime = DateTime.Now;
                chat["chatSequence"] = room.LastSequence + 1;
                room.Chats.Add(chat);
                JObject sent = WithUnreadCount(room, chat);
                Reply(session, request, "svok", sent);
                Notify(room.Active.Select(c => c.UserId), NotiChat, sent);
            });
        }

        /// <summary>
        /// Marks the room read up to readSeq (never back, never past the last chat) and tells
        /// the other chatters, whose unread counts fall.
        /// </summary>
        private void OnReadChat(Session session, CommandHeaderVer6 request, ChatRoom room, Chatter chatter, JObject json)
        {
            chatter.Read = Math.Max(chatter.Read, Math.Min((long)json["readSeq"], room.LastSequence));
            Reply(session, request, "svok", new JObject(new JProperty("roomId", room.RoomId), new JProperty("readSeq", chatter.Read)));
            Notify(room.Active.Where(c => c != chatter).Select(c => c.UserId), NotiChatUnreadCount,
                new JObject(new JProperty("roomId", room.RoomId), new JProperty("chatterId", chatter.UserId), new JProperty("readSeq", chatter.Read)));
        }

        /// <summary>
        /// Adds the users (or brings back those who had left) from the room's last sequence on;
        /// the room's chatters hear who came, and the newcomers get the room.
        /// </summary>
        private void OnChatterInvite(Session session, CommandHeaderVer6 request, ChatRoom room, JObject json)
        {
            List<Chatter> invited = new List<Chatter>();
            foreach (string userId in Ids(json["userIds"]).Where(id => _data.FindUser(id) != null).Distinct())
            {
                Chatter chatter = room.Find(userId);
                if (chatter != null && !chatter.Exited)
                    continue;
                if (chatter == null)
                    room.Chatters.Add(chatter = new Chatter() { UserId = userId });
                chatter.Exited = chatter.HistoryDeleted = false;
                chatter.Entered = chatter.Read = room.LastSequence;
                invited.Add(chatter);
            }
            Reply(session, request, "svok", new JObject(new JProperty("roomId", room.RoomId)));
            if (invited.Count == 0)
                return;
            Notify(room.Active.Select(c => c.UserId), NotiInvitedChatter, new JObject(new JProperty("roomId", room.RoomId),
                new JProperty("chatterList", new JArray(invited.Select(c => new JObject(new JProperty("chatterId", c.UserId), new JProperty("chatterInfo", _data.FindUser(c.UserId)["uNM"])))))));
            foreach (Chatter chatter in invited)
                Notify(new[] { chatter.UserId }, NotiCreatedChatRoom, RoomView(room, chatter.UserId));
        }

        /// <summary>
        /// The caller leaves the room, keeping its history when isSave is 1; the chatters (the
        /// caller too) hear of it.
        /// </summary>
        private void OnExitChatRoom(Session session, CommandHeaderVer6 request, ChatRoom room, Chatter chatter, JObject json)
        {
            int isSave = (int)json["isSave"];
            string[] told = room.Active.Select(c => c.UserId).ToArray();
            chatter.Exited = true;
            chatter.ExitedSeq = room.LastSequence;
            chatter.HistoryDeleted |= isSave != 1;
            Reply(session, request, "svok", new JObject(new JProperty("roomId", room.RoomId), new JProperty("isSave", isSave)));
            Notify(told, NotiExitChatRoom, new JObject(new JProperty("roomId", room.RoomId), new JProperty("chatterId", chatter.UserId),
                new JProperty("chatterInfo", _data.FindUser(chatter.UserId)["uNM"])));
        }

        /// <summary>
        /// The caller's rooms that hold messages and whose history it has kept: of a type
        /// (1 two people, 2 more, 3 made of groups), made between sDate and eDate, found by
        /// title, content or a chatter's name, sorted by date or name, from curCnt on.
        /// </summary>
        private void OnChatRoomHistoryList(Session session, CommandHeaderVer6 request, string body)
        {
            JObject json = JObject.Parse(body);
            int chatType = (int)json["chatType"], sort = (int)json["sort"], searchType = (int)json["schType"];
            string from = (string)json["sDate"], to = (string)json["eDate"], filter = (string)json["flt"] ?? "";
            lock (_rooms)
            {
                IEnumerable<ChatRoom> rooms = _rooms.Where(r => r.Chats.Count > 0 && r.Find(session.UserId) != null && !r.Find(session.UserId).HistoryDeleted
                    && (chatType == 1 ? !r.ByGroup && r.Chatters.Count == 2 : chatType == 2 ? !r.ByGroup && r.Chatters.Count > 2 : chatType != 3 || r.ByGroup)
                    && string.CompareOrdinal(r.Created.ToString("yyyyMMdd"), from) >= 0 && string.CompareOrdinal(r.Created.ToString("yyyyMMdd"), to) <= 0
                    && (filter.Length == 0 || Found(r, searchType, filter)));
                Func<ChatRoom, object> key = r => (sort & 0x10) != 0 ? (object)r.RoomName : r.Created;
                rooms = (sort & 0x01) != 0 ? rooms.OrderBy(key) : rooms.OrderByDescending(key);
                JArray list = new JArray(rooms.Skip((int)json["curCnt"]).Take((int)json["reqCnt"]).Select(r => new JObject(
                    new JProperty("roomId", r.RoomId), new JProperty("historyId", r.HistoryId), new JProperty("roomName", r.RoomName),
                    new JProperty("createDate", r.Created.ToString("yyyy-MM-dd")), new JProperty("lastChatSequence", r.LastSequence),
                    new JProperty("chatterCount", r.Chatters.Count))));
                Send(session, request, CommandType.Server | CommandType.Response, "svok", CommandDataType.ByJson, list.ToString(Formatting.None));
            }
        }

        private bool Found(ChatRoom room, int searchType, string filter)
        {
            switch (searchType)
            {
                case SearchChatTitle:
                    return room.RoomName.Contains(filter);
                case SearchContent:
                    return room.Chats.Any(c => c["chatContent"].Type == JTokenType.String && ((string)c["chatContent"]).Contains(filter));
                case SearchSenderName:
                case SearchReceiverName:
                    return room.Chatters.Any(c => ((string)_data.FindUser(c.UserId)["uNM"]).Contains(filter));
                default:
                    return true;
            }
        }

        /// <summary>
        /// Drops the rooms of roomIdList (all of them when it is empty) from the caller's
        /// history, and answers with the list it was given.
        /// </summary>
        private void OnChatRoomHistoryDelete(Session session, CommandHeaderVer6 request, string body)
        {
            JArray roomIds = (JArray)JObject.Parse(body)["roomIdList"] ?? new JArray();
            lock (_rooms)
            {
                foreach (ChatRoom room in _rooms.Where(r => roomIds.Count == 0 || roomIds.Any(id => (string)id == r.RoomId)))
                {
                    Chatter chatter = room.Find(session.UserId);
                    if (chatter != null)
                        chatter.HistoryDeleted = true;
                }
            }
            Reply(session, request, "svok", new JObject(new JProperty("roomIdList", roomIds)));
        }

        /// <summary>
        /// The room as one user sees it (003 ChatRoomDetailData): its favourite, read mark and
        /// new messages, the others' ids and every chatter's sequences.
        /// </summary>
        private JObject RoomView(ChatRoom room, string userId)
        {
            Chatter me = room.Find(userId) ?? new Chatter();
            JObject last = room.Chats.LastOrDefault();
            return new JObject(
                new JProperty("roomId", room.RoomId), new JProperty("roomName", room.RoomName),
                new JProperty("lastChatType", last == null ? 0 : last["chatType"]), new JProperty("lastChatContent", last == null ? "" : last["chatContent"]),
                new JProperty("lastChatTime", room.LastTime.ToString("yyyy-MM-dd HH:mm:ss")), new JProperty("lastChatSequence", room.LastSequence),
                new JProperty("favorite", me.Favorite), new JProperty("chatterCount", room.Active.Count()),
                new JProperty("enteredSequence", me.Entered), new JProperty("readSequence", me.Read),
                new JProperty("newChatCount", room.Chats.Count(c => (long)c["chatSequence"] > me.Read && (string)c["chatterId"] != userId)),
                new JProperty("dispUserIds", new JArray(room.Active.Where(c => c.UserId != userId).Select(c => c.UserId))),
                new JProperty("chatterIdList", new JArray(room.Chatters.Select(c => new JObject(
                    new JProperty("chatterId", c.UserId), new JProperty("enteredSequence", c.Entered), new JProperty("readSequence", c.Read),
                    new JProperty("exitedSequence", c.ExitedSeq), new JProperty("isExited", c.Exited))))));
        }

        /// <summary>
        /// The chat with the number of chatters still to read it, counted as the chat window
        /// counts them: the others in the room who entered after it or have read less.
        /// </summary>
        private static JObject WithUnreadCount(ChatRoom room, JObject chat)
        {
            long sequence = (long)chat["chatSequence"];
            JObject copy = (JObject)chat.DeepClone();
            copy["unreadChatterCount"] = room.Active.Count(c => c.UserId != (string)chat["chatterId"] && (c.Entered > sequence || c.Read < sequence));
            return copy;
        }

        /// <summary>
        /// Ids the client sends comma-joined (003's Json helper), or as an array.
        /// </summary>
        private static string[] Ids(JToken ids)
        {
            if (ids == null)
                return new string[0];
            IEnumerable<string> items = ids.Type == JTokenType.Array ? ids.Values<string>() : ((string)ids).Split(',');
            return items.Select(id => id.Trim()).Where(id => id.Length > 0).ToArray();
        }

        /// <summary>
        /// Sends a Notify frame to each logged-in session of the users.
        /// </summary>
        private void Notify(IEnumerable<string> userIds, uint code, JObject body)
        {
            Session[] targets;
            lock (_sessions)
                targets = _sessions.Where(s => s.UserId != null && userIds.Contains(s.UserId)).ToArray();
            foreach (Session target in targets)
            {
                CommandHeaderVer6 header = new CommandHeaderVer6() { CommandCode = code, UniqueId = CommandHeaderVer6.GetUniqueID(), Locale = "ko_kr" };
                Send(target, header, CommandType.Server | CommandType.Notify, "svok", CommandDataType.ByJson, body.ToString(Formatting.None));
            }
        }

        private sealed class ChatRoom
        {
            public string RoomId, RoomName;
            public long HistoryId;
            public DateTime Created, LastTime;
            public bool ByGroup;
            public readonly List<Chatter> Chatters = new List<Chatter>();
            public readonly List<JObject> Chats = new List<JObject>();

            public IEnumerable<Chatter> Active { get { return Chatters.Where(c => !c.Exited); } }

            public long LastSequence { get { return Chats.Count == 0 ? 0 : (long)Chats[Chats.Count - 1]["chatSequence"]; } }

            public Chatter Find(string userId)
            {
                return Chatters.FirstOrDefault(c => c.UserId == userId);
            }
        }

        private sealed class Chatter
        {
            public string UserId;
            public long Entered, Read, ExitedSeq;
            public bool Exited, Favorite, HistoryDeleted;
        }
    }
}
