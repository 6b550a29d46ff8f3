// Stand-in for the messenger server's site services: the links given at login, web bookmarks, meeting rooms, the counters a
// user is told of at login, and the unified alarms and e-fax notices (from the data file's "site").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;

namespace Dorverix.CafeMessenger.MessengerServer
{
    public sealed partial class MessengerServer
    {
        // Command codes (003 CommandCode) of the bookmarks, meeting rooms, counters and alarms.
        public const uint GetMyBookmarkList = 0x0D000011, SetMyBookmarkInfo = 0x0D000012;
        public const uint ConfirmMtRoom = 0x05000016, GetMtRoomList = 0x05000017;
        public const uint UnifiedHistoryAlarmSearch = 0x05000070, UnifiedHistoryAlarmDelete = 0x05000071;
        public const uint NotifyCountChanged = 0x0800000C, NotifyUnifiedAlarm = 0x08000010, NotifyEFax = 0x0C000002;

        // BookMarkActionType and BookMarkType (003), DeleteType.Selected.
        private const int BookmarkAdd = 1, BookmarkModify = 2, BookmarkDelete = 3, BookmarkMove = 4, BookmarkGroup = 1;

        /// <summary>
        /// Each user's own bookmarks: a tree of {type, id, name, url, idx, list}.
        /// </summary>
        private readonly Dictionary<string, JArray> _bookmarks = new Dictionary<string, JArray>();
        private long _lastBookmarkId;

        private JObject Site { get { return _data.site ?? new JObject(); } }

        private void RegisterSite()
        {
            Handlers[GetMyBookmarkList] = OnSite(OnGetMyBookmarkList);
            Handlers[SetMyBookmarkInfo] = OnSite(OnSetMyBookmarkInfo);
            Handlers[GetMtRoomList] = OnSite(OnGetMtRoomList);
            Handlers[ConfirmMtRoom] = OnSite(OnConfirmMtRoom);
            Handlers[UnifiedHistoryAlarmSearch] = OnSite(OnUnifiedHistoryAlarmSearch);
            Handlers[UnifiedHistoryAlarmDelete] = OnSite(OnUnifiedHistoryAlarmDelete);

            // A user who logs in is told of the counts and of the alarms not yet shown.
            Action<Session, CommandHeaderVer6, string> login = Handlers[Login];
            Handlers[Login] = (session, request, body) =>
            {
                login(session, request, body);
                if (session.UserId != null)
                    lock (_bookmarks)
                        TellLogin(session);
            };
        }

        private Action<Session, CommandHeaderVer6, string> OnSite(Action<Session, CommandHeaderVer6, JObject> handler)
        {
            return (session, request, body) =>
            {
                if (session.UserId == null)
                {
                    Reply(session, request, "svee", new JObject(new JProperty("msg", "Not logged in.")));
                    return;
                }
                lock (_bookmarks)
                    handler(session, request, string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body));
            };
        }

        #region Bookmarks

        /// <summary>
        /// The site's bookmarks ("manager") and the user's own ("user").
        /// </summary>
        private void OnGetMyBookmarkList(Session session, CommandHeaderVer6 request, JObject json)
        {
            Reply(session, request, "svok", new JObject(new JProperty("manager", Site["bookmarks"] ?? new JArray()),
                new JProperty("user", BookmarksOf(session.UserId))));
        }

        /// <summary>
        /// Adds (a new id), modifies, deletes or moves one of the user's bookmarks ({aTY, type, pID
        /// "0" for the top, id, name, url, idx}); the reply is the request as done, with the id.
        /// Siblings keep their idx 0, 1, 2... in order, as the menu inserts them by it.
        /// </summary>
        private void OnSetMyBookmarkInfo(Session session, CommandHeaderVer6 request, JObject json)
        {
            JArray root = BookmarksOf(session.UserId);
            int action = (int)json["aTY"];
            JObject item = action == BookmarkAdd ? null : FindBookmark(root, (string)json["id"]);
            JArray parent = ListOf(root, (string)json["pID"]);
            if ((action != BookmarkAdd && item == null) || ((action == BookmarkAdd || action == BookmarkMove) && parent == null))
            {
                Reply(session, request, "sve1", new JObject(new JProperty("msg", "No such bookmark or folder.")));
                return;
            }

            if (action == BookmarkAdd)
            {
                item = new JObject(new JProperty("type", (int)json["type"]), new JProperty("id", (++_lastBookmarkId).ToString()),
                    new JProperty("name", (string)json["name"]), new JProperty("url", (string)json["url"] ?? ""), new JProperty("list", new JArray()));
                json["id"] = item["id"];
                Insert(parent, item, (int)json["idx"]);
            }
            else if (action == BookmarkModify)
            {
                item["name"] = (string)json["name"];
                item["url"] = (string)json["url"] ?? "";
            }
            else if (action == BookmarkDelete || action == BookmarkMove)
            {
                JArray from = (JArray)item.Parent;
                item.Remove();
                Renumber(from);
                if (action == BookmarkMove)
                {
                    if (FindBookmark(item, (string)json["pID"]) != null)
                    {
                        Insert(from, item, (int)item["idx"]);
                        Reply(session, request, "sve1", new JObject(new JProperty("msg", "A folder can't go into itself.")));
                        return;
                    }
                    Insert(parent, item, (int)json["idx"]);
                }
            }
            if (item.Parent != null)
                json["idx"] = item["idx"];
            Reply(session, request, "svok", json);
        }

        private JArray BookmarksOf(string userId)
        {
            JArray list;
            if (!_bookmarks.TryGetValue(userId, out list))
                _bookmarks[userId] = list = new JArray();
            return list;
        }

        private static JObject FindBookmark(JContainer list, string id)
        {
            return list.DescendantsAndSelf().OfType<JObject>().FirstOrDefault(b => (string)b["id"] == id);
        }

        /// <summary>
        /// The top list for "0" (or none), else the list of the folder of that id.
        /// </summary>
        private static JArray ListOf(JArray root, string id)
        {
            if (string.IsNullOrEmpty(id) || id == "0")
                return root;
            JObject folder = FindBookmark(root, id);
            return folder == null || (int)folder["type"] != BookmarkGroup ? null : (JArray)folder["list"];
        }

        private static void Insert(JArray list, JObject item, int index)
        {
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), item);
            Renumber(list);
        }

        private static void Renumber(JArray list)
        {
            for (int i = 0; i < list.Count; i++)
                list[i]["idx"] = i;
        }
        #endregion

        #region Meeting rooms

        /// <summary>
        /// The site's meeting rooms as the XML rooms/room (seq, rname, makeUserName, date, ispw).
        /// </summary>
        private void OnGetMtRoomList(Session session, CommandHeaderVer6 request, JObject json)
        {
            StringBuilder xml = new StringBuilder("<root><rooms>");
            foreach (JObject room in Site["meetingRooms"] ?? new JArray())
            {
                xml.Append("<room>");
                AppendElements(xml, room, "seq", "rname", "makeUserName", "date");
                xml.AppendFormat("<ispw>{0}</ispw></room>", string.IsNullOrEmpty((string)room["pwd"]) ? 0 : 1);
            }
            xml.Append("</rooms></root>");
            Send(session, request, CommandType.Server | CommandType.Response, "svok", CommandDataType.ByXml, xml.ToString());
        }

        /// <summary>
        /// {seq, pwd}: "svok" when the room's password is that one, else "sve1".
        /// </summary>
        private void OnConfirmMtRoom(Session session, CommandHeaderVer6 request, JObject json)
        {
            JToken room = (Site["meetingRooms"] ?? new JArray()).FirstOrDefault(r => (string)r["seq"] == (string)json["seq"]);
            if (room == null)
                Reply(session, request, "sve1", new JObject(new JProperty("msg", "No such meeting room.")));
            else if (((string)room["pwd"] ?? "") != ((string)json["pwd"] ?? ""))
                Reply(session, request, "sve1", new JObject(new JProperty("msg", "The password is wrong.")));
            else
                Reply(session, request, "svok", new JObject(new JProperty("seq", room["seq"])));
        }
        #endregion

        #region Counters and alarms

        /// <summary>
        /// The counts of the user's unread notes and missed calls not yet read (their buttons'
        /// names), then each alarm and e-fax notice of the user not yet shown.
        /// </summary>
        private void TellLogin(Session session)
        {
            int unread;
            lock (_notes)
                unread = _notes.Count(n => n.Visible && n.Find(session.UserId) != null && !n.Find(session.UserId).Deleted && n.Find(session.UserId).ReadTime == null);
            int missed = Pbx.Run(Pbx.GetCallList, session.UserId, new JObject(new JProperty("callType", 3), new JProperty("readMode", 1)))["calls"].Count();
            PushTo(session, NotifyCountChanged, new JObject(new JProperty("countItems", new JArray(
                new JObject(new JProperty("name", "missedMessage"), new JProperty("cnt", unread)),
                new JObject(new JProperty("name", "missedCall"), new JProperty("cnt", missed))))));

            foreach (JObject alarm in AlarmsOf(session.UserId).Where(a => !((bool?)a["isRead"] ?? false)))
            {
                PushTo(session, NotifyUnifiedAlarm, new JObject(alarm.Properties().Where(p => p.Name != "uID")));
                alarm["isRead"] = true;
            }
            foreach (JObject fax in (Site["efaxes"] ?? new JArray()).OfType<JObject>().Where(f => (string)f["userID"] == session.UserId && !((bool?)f["isRead"] ?? false)))
            {
                PushTo(session, NotifyEFax, fax);
                fax["isRead"] = true;
            }
        }

        /// <summary>
        /// The user's alarms whose time (yyyyMMddHHmmss) falls in sDate to eDate (yyyyMMdd), as
        /// the XML alarms/alarm (id, title, systemCode, content, time, link, isRead).
        /// </summary>
        private void OnUnifiedHistoryAlarmSearch(Session session, CommandHeaderVer6 request, JObject json)
        {
            string from = (string)json["sDate"], to = (string)json["eDate"];
            StringBuilder xml = new StringBuilder("<root><alarms>");
            foreach (JObject alarm in AlarmsOf(session.UserId).Where(a => string.IsNullOrEmpty(from) || string.CompareOrdinal(((string)a["time"]).Substring(0, 8), from) >= 0)
                .Where(a => string.IsNullOrEmpty(to) || string.CompareOrdinal(((string)a["time"]).Substring(0, 8), to) <= 0))
            {
                xml.Append("<alarm>");
                AppendElements(xml, alarm, "id", "title", "systemCode", "content", "time", "link");
                xml.AppendFormat("<isRead>{0}</isRead></alarm>", (bool?)alarm["isRead"] ?? false);
            }
            xml.Append("</alarms></root>");
            Send(session, request, CommandType.Server | CommandType.Response, "svok", CommandDataType.ByXml, xml.ToString());
        }

        /// <summary>
        /// Deletes the user's alarms of the ids ({delType} 1), or all of them.
        /// </summary>
        private void OnUnifiedHistoryAlarmDelete(Session session, CommandHeaderVer6 request, JObject json)
        {
            string[] ids = (json["id"] ?? new JArray()).Select(id => (string)id).ToArray();
            foreach (JObject alarm in AlarmsOf(session.UserId).Where(a => (int?)json["delType"] != 1 || ids.Contains((string)a["id"])).ToArray())
                alarm.Remove();
            Reply(session, request, "svok", null);
        }

        private IEnumerable<JObject> AlarmsOf(string userId)
        {
            return (Site["alarms"] ?? new JArray()).OfType<JObject>().Where(a => (string)a["uID"] == userId);
        }

        private static void PushTo(Session session, uint code, JObject body)
        {
            CommandHeaderVer6 header = new CommandHeaderVer6() { CommandCode = code, UniqueId = CommandHeaderVer6.GetUniqueID(), Locale = "ko_kr" };
            Send(session, header, CommandType.Server | CommandType.Notify, "svok", CommandDataType.ByJson, body.ToString(Formatting.None));
        }
        #endregion
    }
}
