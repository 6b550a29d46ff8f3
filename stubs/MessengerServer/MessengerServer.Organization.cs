// Stand-in for the messenger server: the organisation and contacts requests of part 003 (search,
// memo, floating, personal notice, the user's own groups, colleagues and personal contacts, aliases
// and the buddy list backup), answered from the organisation and from what each user keeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;

namespace Dorverix.CafeMessenger.MessengerServer
{
    public sealed partial class MessengerServer
    {
        public const string OWN_DATA_FILE = "messenger-own-data.json";

        // Command codes (003 CommandCode) of the organisation and contacts groups.
        public const uint SetPersonalNoti = 0x01000007;
        public const uint SetUserMemo = 0x02000009, SetFloating = 0x0200000A, GetMyChatExportData = 0x0200000D, UploadMyChatData = 0x0200000E;
        public const uint GroupAdd = 0x03000002, GroupModify = 0x03000003, GroupDelete = 0x03000004, NotifyAlias = 0x03000006, ManageAlias = 0x03000007;
        public const uint UserJoin = 0x03000011, UserAdd = 0x03000012, UserModify = 0x03000013, UserDelete = 0x03000014, UserMove = 0x03000015;
        public const uint UserAddRange = 0x03000016, GroupJoin = 0x03000017;

        // Group types (003 GroupType) of a user's own groups (the contact import asks for its root
        // with Department) and of a search, the user type of what a user keeps (UserType.Personal)
        // and the actions (ActionType) the replies carry.
        private const byte GroupTypePersonal = 3, GroupTypeMyChat = 7, GroupTypeDepartment = 19, GroupTypeSearch = 5;
        private const byte PersonalUser = 2;
        private const int ActionAdd = 0, ActionModify = 1, ActionDelete = 2;

        // What UserSearchType asks to match: name, phone numbers, business or position, department.
        private const int SearchName = 1, SearchTel = 2, SearchBiz = 4, SearchDept = 8;

        private static readonly string[] UserColumns = { "uID", "ruID", "uNM", "gID", "cNM", "dept", "poz", "biz", "tel1", "tel2", "mob1", "eml1", "eml2", "fax1", "memo", "pic", "seq", "noti" };
        private static readonly string[] GroupColumns = { "gTY", "gID", "gNM", "pID", "rgID", "seq" };

        private Dictionary<string, OwnData> _own = new Dictionary<string, OwnData>();
        private string _ownFile;

        /// <summary>
        /// What one user keeps on the server: own groups (gTY, gID, gNM, pID, rgID, seq), the
        /// colleagues in them (uID and ruID the colleague's id, gID, seq) and personal contacts (uID
        /// "p..", no ruID, the user columns), memos and aliases by user id, floating users and the
        /// personal notice.
        /// </summary>
        public sealed class OwnData
        {
            public List<JObject> groups { get; set; } = new List<JObject>();
            public List<JObject> users { get; set; } = new List<JObject>();
            public Dictionary<string, string> memos { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, string> aliases { get; set; } = new Dictionary<string, string>();
            public List<JObject> floating { get; set; } = new List<JObject>();
            public string noti { get; set; }
            public string pic { get; set; }
        }

        /// <summary>
        /// Keeps what users change in this file, so it stands across restarts of the server.
        /// </summary>
        public void KeepOwnData(string file)
        {
            _ownFile = file;
            if (File.Exists(file))
                _own = JsonConvert.DeserializeObject<Dictionary<string, OwnData>>(File.ReadAllText(file));
            foreach (KeyValuePair<string, OwnData> item in _own)
            {
                JObject user = _data.FindUser(item.Key);
                if (user != null && item.Value.noti != null)
                    user["noti"] = item.Value.noti;
                if (user != null && item.Value.pic != null)
                    user["pic"] = item.Value.pic;
            }
        }

        /// <summary>
        /// The user's own picture ("stored name,size,date" as UserPictureInfo reads it), which their
        /// rows, detail and login carry from now on.
        /// </summary>
        private void SetPicture(string userId, string stored, long size)
        {
            lock (_own)
            {
                OwnOf(userId).pic = string.Format("{0},{1},{2:yyyyMMddHHmmss}", stored, size, DateTime.Now);
                _data.FindUser(userId)["pic"] = OwnOf(userId).pic;
                SaveOwnData();
            }
        }

        private void SaveOwnData()
        {
            if (_ownFile != null)
                File.WriteAllText(_ownFile, JsonConvert.SerializeObject(_own, Formatting.Indented));
        }

        private void RegisterOrganization()
        {
            Register(SetPersonalNoti, OnSetPersonalNoti);
            Register(SetUserMemo, OnSetUserMemo);
            Register(SetFloating, OnSetFloating);
            Register(GetMyChatExportData, (request, own, json) => Reply(request, "svok", new JObject(new JProperty("data", ExportXml(own)))));
            Register(UploadMyChatData, OnUploadMyChatData);
            Register(GroupAdd, OnGroupAdd);
            Register(GroupModify, OnGroupModify);
            Register(GroupDelete, OnGroupDelete);
            Register(GroupJoin, OnGroupJoin);
            Register(ManageAlias, OnManageAlias);
            Register(UserJoin, OnUserJoin);
            Register(UserAdd, OnUserAdd);
            Register(UserModify, OnUserModify);
            Register(UserDelete, OnUserDelete);
            Register(UserMove, OnUserMove);
            Register(UserAddRange, OnUserAddRange);
        }

        /// <summary>
        /// A request of a logged-in user: the handler gets it with its body and that user's own
        /// data, answers it, and the change is kept after it.
        /// </summary>
        private sealed class OwnRequest
        {
            public Session Session;
            public CommandHeaderVer6 Header;
        }

        private void Register(uint code, Action<OwnRequest, OwnData, JObject> handler)
        {
            Handlers[code] = (session, request, body) =>
            {
                if (session.UserId == null)
                {
                    Reply(session, request, "svee", new JObject(new JProperty("msg", "Not logged in.")));
                    return;
                }
                lock (_own)
                {
                    handler(new OwnRequest() { Session = session, Header = request }, OwnOf(session.UserId), string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body));
                    SaveOwnData();
                }
            };
        }

        private void Reply(OwnRequest request, string resCode, JObject body)
        {
            Reply(request.Session, request.Header, resCode, body);
        }

        private OwnData OwnOf(string userId)
        {
            OwnData own;
            if (!_own.TryGetValue(userId, out own))
                _own[userId] = own = new OwnData();
            return own;
        }

        #region Lists

        /// <summary>
        /// Answers a user list of the user's own groups or a search (true), or leaves the list of
        /// an organisation group to OnGetUserList (false).
        /// </summary>
        private bool GetOwnList(Session session, CommandHeaderVer6 request, JObject json, byte groupType)
        {
            StringBuilder xml = new StringBuilder("<root><grps>");
            if (groupType == GroupTypeSearch)
            {
                xml.Append("</grps><users>");
                foreach (JObject user in Search((string)json["sch"], (int?)json["schTY"] ?? 0))
                    AppendUser(xml, user, (string)_data.FindGroup((int)user["gID"])?["gNM"], 1, StatusOf((string)user["uID"]));
            }
            else if ((groupType == GroupTypePersonal || groupType == GroupTypeMyChat || groupType == GroupTypeDepartment) && session.UserId != null)
            {
                int groupId = (int)json["gID"];
                lock (_own)
                {
                    OwnData own = OwnOf(session.UserId);
                    foreach (JObject group in own.groups.Where(g => (int)g["pID"] == groupId))
                    {
                        xml.Append("<grp>");
                        AppendElements(xml, group, GroupColumns);
                        xml.AppendFormat("<cCnt>{0}</cCnt></grp>", own.groups.Count(g => (int)g["pID"] == (int)group["gID"]) + own.users.Count(u => (int)u["gID"] == (int)group["gID"]));
                    }
                    xml.Append("</grps><users>");
                    foreach (JObject user in own.users.Where(u => (int)u["gID"] == groupId))
                        AppendOwnUser(xml, own, user);
                }
            }
            else
            {
                return false;
            }
            xml.Append("</users></root>");
            Send(session, request, CommandType.Server | CommandType.Response, "svok", CommandDataType.ByXml, xml.ToString());
            return true;
        }

        /// <summary>
        /// The users whose name, phone numbers, business or position, or department (as the search
        /// type asks; none asks for all) hold the text, ignoring case; an empty text finds none.
        /// </summary>
        private IEnumerable<JObject> Search(string text, int searchType)
        {
            text = (text ?? string.Empty).Trim();
            if (searchType == 0)
                searchType = SearchName | SearchTel | SearchBiz | SearchDept;
            Func<JObject, string[], bool> holds = (user, names) => names.Any(n => ((string)user[n] ?? string.Empty).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            return text.Length == 0 ? Enumerable.Empty<JObject>() : _data.users.Where(u =>
                ((searchType & SearchName) != 0 && holds(u, new[] { "uNM" }))
                || ((searchType & SearchTel) != 0 && holds(u, new[] { "tel1", "tel2", "mob1" }))
                || ((searchType & SearchBiz) != 0 && holds(u, new[] { "biz", "poz" }))
                || ((searchType & SearchDept) != 0 && (holds(u, new[] { "dept" }) || holds(_data.FindGroup((int)u["gID"]) ?? new JObject(), new[] { "gNM" }))));
        }

        /// <summary>
        /// Every user column is sent, empty when the user has no value (the client reads an org
        /// member's ruID as an empty string).
        /// </summary>
        private static void AppendUser(StringBuilder xml, JObject user, string groupName, int userType, short status)
        {
            xml.Append("<user>");
            foreach (string name in UserColumns)
                xml.AppendFormat("<{0}>{1}</{0}>", name, SecurityElement.Escape(user[name]?.ToString() ?? string.Empty));
            xml.AppendFormat("<gNM>{0}</gNM><uTY>{1}</uTY><sta>{2}</sta><telSta>0</telSta></user>", SecurityElement.Escape(groupName ?? string.Empty), userType, status);
        }

        /// <summary>
        /// A colleague in the user's own group is listed with the colleague's columns and presence
        /// and the user's memo of them; a personal contact with its own columns.
        /// </summary>
        private void AppendOwnUser(StringBuilder xml, OwnData own, JObject item)
        {
            JObject user = item;
            JObject colleague = item["ruID"] == null ? null : _data.FindUser((string)item["ruID"]);
            if (colleague != null)
            {
                user = new JObject(colleague.Properties().Where(p => p.Name != "loginId" && p.Name != "password" && p.Name != "authority"));
                user.Merge(item);
                user["memo"] = MemoOf(own, (string)item["ruID"]);
            }
            AppendUser(xml, user, (string)own.groups.FirstOrDefault(g => (int)g["gID"] == (int)item["gID"])?["gNM"], PersonalUser,
                colleague == null ? (short)0 : StatusOf((string)colleague["uID"]));
        }

        /// <summary>
        /// The personal contact of this id that the session's user keeps, for the user detail.
        /// </summary>
        private JObject OwnUser(Session session, string userId)
        {
            lock (_own)
                return session.UserId == null ? null : OwnOf(session.UserId).users.FirstOrDefault(u => (string)u["uID"] == userId && u["ruID"] == null);
        }

        /// <summary>
        /// The user detail as the session's user sees it: a personal contact of theirs in their
        /// own group, anyone else with their memo of them.
        /// </summary>
        private void AddOwnInfo(Session session, JObject info)
        {
            lock (_own)
            {
                if (session.UserId == null)
                    return;
                OwnData own = OwnOf(session.UserId);
                JObject contact = OwnUser(session, (string)info["uID"]);
                if (contact == null)
                {
                    info["memo"] = MemoOf(own, (string)info["uID"]);
                    return;
                }
                info["gNM"] = own.groups.FirstOrDefault(g => (int)g["gID"] == (int)contact["gID"])?["gNM"];
                info["uTY"] = PersonalUser;
                info["sta"] = 0;
            }
        }

        private static string MemoOf(OwnData own, string userId)
        {
            string memo;
            return userId != null && own.memos.TryGetValue(userId, out memo) ? memo : string.Empty;
        }
        #endregion

        #region Memo, floating, notice, alias

        private void OnSetUserMemo(OwnRequest request, OwnData own, JObject json)
        {
            string userId = (string)json["uID"], memo = (string)json["memo"] ?? string.Empty;
            JObject contact = (byte?)json["uTY"] == PersonalUser ? own.users.FirstOrDefault(u => (string)u["uID"] == userId && u["ruID"] == null) : null;
            if (contact != null)
                contact["memo"] = memo;
            else if (memo.Length == 0)
                own.memos.Remove(userId);
            else
                own.memos[userId] = memo;
            Reply(request, "svok", new JObject(new JProperty("uID", userId), new JProperty("uTY", json["uTY"]), new JProperty("memo", memo)));
        }

        /// <summary>
        /// Adds or removes floating users ({"action":..,"data":[{uID,uTY}]}); an add is answered
        /// with the rows of the users, as the floating windows show them.
        /// </summary>
        private void OnSetFloating(OwnRequest request, OwnData own, JObject json)
        {
            List<JObject> items = (json["data"] as JArray ?? new JArray()).OfType<JObject>().ToList();
            own.floating.RemoveAll(f => items.Any(i => JToken.DeepEquals(i, f)));
            if ((int)json["action"] != ActionAdd)
            {
                Reply(request, "svok", json);
                return;
            }
            own.floating.AddRange(items);
            StringBuilder xml = new StringBuilder("<root><users>");
            foreach (JObject item in items)
            {
                JObject user = _data.FindUser((string)item["uID"]);
                JObject contact = own.users.FirstOrDefault(u => (string)u["uID"] == (string)item["uID"] && u["ruID"] == null);
                if (user != null)
                    AppendUser(xml, user, (string)_data.FindGroup((int)user["gID"])?["gNM"], 1, StatusOf((string)user["uID"]));
                else if (contact != null)
                    AppendOwnUser(xml, own, contact);
            }
            xml.Append("</users></root>");
            Send(request.Session, request.Header, CommandType.Server | CommandType.Response, "svok", CommandDataType.ByXml, xml.ToString());
        }

        /// <summary>
        /// The personal notice of the user goes with their info to everyone logged in.
        /// </summary>
        private void OnSetPersonalNoti(OwnRequest request, OwnData own, JObject json)
        {
            own.noti = (string)json["noti"] ?? string.Empty;
            _data.FindUser(request.Session.UserId)["noti"] = own.noti;
            JObject notice = new JObject(new JProperty("uID", request.Session.UserId), new JProperty("noti", own.noti));
            Reply(request, "svok", notice);
            Broadcast(request.Session, SetPersonalNoti, notice);
        }

        /// <summary>
        /// Sets ({"uID","aliasNM","aTY"}) or removes (an empty alias or a delete) the name the user
        /// shows for another; the aliases come to the user after each login.
        /// </summary>
        private void OnManageAlias(OwnRequest request, OwnData own, JObject json)
        {
            string alias = (string)json["aliasNM"];
            if (string.IsNullOrEmpty(alias) || (int?)json["aTY"] == ActionDelete)
                own.aliases.Remove((string)json["uID"]);
            else
                own.aliases[(string)json["uID"]] = alias;
            Reply(request, "svok", null);
        }

        private void SendAliases(Session session)
        {
            StringBuilder xml = new StringBuilder("<root><users>");
            lock (_own)
            {
                foreach (KeyValuePair<string, string> alias in OwnOf(session.UserId).aliases)
                    xml.AppendFormat("<user><uID>{0}</uID><alias>{1}</alias></user>", SecurityElement.Escape(alias.Key), SecurityElement.Escape(alias.Value));
            }
            xml.Append("</users></root>");
            CommandHeaderVer6 header = new CommandHeaderVer6() { CommandCode = NotifyAlias, UniqueId = CommandHeaderVer6.GetUniqueID(), Locale = "ko_kr" };
            Send(session, header, CommandType.Server | CommandType.Notify, "svok", CommandDataType.ByXml, xml.ToString());
        }
        #endregion

        #region Own groups

        /// <summary>
        /// A new group of the user ({"gTY","gNM","pID"}); a name its parent holds already is
        /// refused with "e1".
        /// </summary>
        private void OnGroupAdd(OwnRequest request, OwnData own, JObject json)
        {
            string name = ((string)json["gNM"] ?? string.Empty).Trim();
            int parentId = (int)json["pID"];
            if (own.groups.Any(g => (int)g["pID"] == parentId && (string)g["gNM"] == name))
            {
                Reply(request, "sve1", new JObject(new JProperty("msg", "A group of this name is there already.")));
                return;
            }
            JObject group = NewGroup(own, (byte)json["gTY"], name, parentId, -1);
            Reply(request, "svok", Action(group, ActionAdd));
        }

        private JObject NewGroup(OwnData own, byte groupType, string name, int parentId, int refGroupId)
        {
            int groupId = Math.Max(100, _data.groups.Concat(_own.Values.SelectMany(o => o.groups)).Select(g => (int)g["gID"]).DefaultIfEmpty().Max()) + 1;
            JObject group = new JObject(new JProperty("gTY", groupType), new JProperty("gID", groupId), new JProperty("gNM", name), new JProperty("pID", parentId),
                new JProperty("rgID", refGroupId), new JProperty("seq", own.groups.Count(g => (int)g["pID"] == parentId) + 1));
            own.groups.Add(group);
            return group;
        }

        private static JObject Action(JObject item, int action)
        {
            JObject result = (JObject)item.DeepClone();
            result["aTY"] = action;
            return result;
        }

        private void OnGroupModify(OwnRequest request, OwnData own, JObject json)
        {
            string name = ((string)json["gNM"] ?? string.Empty).Trim();
            JObject group = own.groups.FirstOrDefault(g => (int)g["gID"] == (int)json["gID"]);
            if (group == null)
            {
                Reply(request, "sve0", new JObject(new JProperty("msg", "No such group.")));
                return;
            }
            if (own.groups.Any(g => g != group && (int)g["pID"] == (int)group["pID"] && (string)g["gNM"] == name))
            {
                Reply(request, "sve1", new JObject(new JProperty("msg", "A group of this name is there already.")));
                return;
            }
            group["gNM"] = name;
            Reply(request, "svok", Action(group, ActionModify));
        }

        /// <summary>
        /// Deletes the groups ({"gTY","gID":"1,2"}) with their sub-groups and what they hold.
        /// </summary>
        private void OnGroupDelete(OwnRequest request, OwnData own, JObject json)
        {
            foreach (string id in ((string)json["gID"] ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                DeleteGroup(own, int.Parse(id));
            Reply(request, "svok", Action(json, ActionDelete));
        }

        private static void DeleteGroup(OwnData own, int groupId)
        {
            foreach (JObject child in own.groups.Where(g => (int)g["pID"] == groupId && (int)g["gID"] != groupId).ToList())
                DeleteGroup(own, (int)child["gID"]);
            own.groups.RemoveAll(g => (int)g["gID"] == groupId);
            own.users.RemoveAll(u => (int)u["gID"] == groupId);
        }

        /// <summary>
        /// Copies organisation groups ({"gID","gTY","groups":"id|type,.."}) under the user's group
        /// gID, each with its members; a group copied already, or unknown, is listed as failed.
        /// </summary>
        private void OnGroupJoin(OwnRequest request, OwnData own, JObject json)
        {
            JArray failed = new JArray();
            foreach (string entry in ((string)json["groups"] ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int groupId;
                int.TryParse(entry.Split('|')[0], out groupId);
                JObject source = _data.FindGroup(groupId);
                if (source == null || own.groups.Any(g => (int?)g["rgID"] == groupId))
                {
                    failed.Add(new JObject(new JProperty("gID", groupId), new JProperty("gNM", source?["gNM"] ?? ""),
                        new JProperty("msg", source == null ? "No such group." : "The group is in the list already.")));
                    continue;
                }
                JObject group = NewGroup(own, (byte)json["gTY"], (string)source["gNM"], (int)json["gID"], groupId);
                foreach (JObject member in _data.Members(groupId))
                    AddColleague(own, (string)member["uID"], (int)group["gID"]);
            }
            Reply(request, "svok", new JObject(new JProperty("gID", json["gID"]), new JProperty("gTY", json["gTY"]), new JProperty("faildGrps", failed)));
        }
        #endregion

        #region Own users

        /// <summary>
        /// Adds colleagues ({"uID":"a,b","pID"}) to the user's group; "e3" when each is in the
        /// list already.
        /// </summary>
        private void OnUserJoin(OwnRequest request, OwnData own, JObject json)
        {
            string[] ids = ((string)json["uID"] ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int added = ids.Count(id => AddColleague(own, id, (int)json["pID"]));
            if (added == 0)
                Reply(request, "sve3", new JObject(new JProperty("msg", "The users are in the list already.")));
            else
                Reply(request, "svok", null);
        }

        private bool AddColleague(OwnData own, string userId, int groupId)
        {
            if (_data.FindUser(userId) == null || own.users.Any(u => (string)u["ruID"] == userId))
                return false;
            own.users.Add(new JObject(new JProperty("uID", userId), new JProperty("ruID", userId), new JProperty("gID", groupId),
                new JProperty("seq", own.users.Count(u => (int)u["gID"] == groupId) + 1)));
            return true;
        }

        /// <summary>
        /// A personal contact: the columns UserColumns names, in the group gID, under a new id.
        /// </summary>
        private JObject NewContact(OwnData own, JObject json)
        {
            int number = 1000 + _own.Values.SelectMany(o => o.users).Count(u => u["ruID"] == null) + 1;
            while (_own.Values.Any(o => o.users.Any(u => (string)u["uID"] == "p" + number)))
                number++;
            JObject contact = new JObject(UserColumns.Where(c => json[c] != null && c != "ruID").Select(c => new JProperty(c, json[c])));
            contact["uID"] = "p" + number;
            contact["gID"] = (int)json["gID"];
            contact["seq"] = own.users.Count(u => (int)u["gID"] == (int)json["gID"]) + 1;
            own.users.Add(contact);
            return contact;
        }

        private void OnUserAdd(OwnRequest request, OwnData own, JObject json)
        {
            JObject contact = Action(NewContact(own, json), ActionAdd);
            contact["gTY"] = GroupTypePersonal;
            contact["uTY"] = PersonalUser;
            Reply(request, "svok", contact);
        }

        private void OnUserModify(OwnRequest request, OwnData own, JObject json)
        {
            JObject contact = own.users.FirstOrDefault(u => (string)u["uID"] == (string)json["uID"] && u["ruID"] == null);
            if (contact == null)
            {
                Reply(request, "sve0", new JObject(new JProperty("msg", "No such contact.")));
                return;
            }
            foreach (string column in UserColumns.Where(c => json[c] != null && c != "uID" && c != "ruID" && c != "seq"))
                contact[column] = json[column];
            Reply(request, "svok", null);
        }

        private void OnUserDelete(OwnRequest request, OwnData own, JObject json)
        {
            string[] ids = ((string)json["uID"] ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            own.users.RemoveAll(u => ids.Contains((string)u["uID"]));
            Reply(request, "svok", null);
        }

        /// <summary>
        /// Moves groups (type 0) and users (type 1) of the user under the group gID; a group is
        /// not moved under itself or its own sub-groups ("e1").
        /// </summary>
        private void OnUserMove(OwnRequest request, OwnData own, JObject json)
        {
            int target = (int)json["gID"];
            List<JObject> sources = (json["source"] as JArray ?? new JArray()).OfType<JObject>().ToList();
            for (JObject group = own.groups.FirstOrDefault(g => (int)g["gID"] == target); group != null; group = own.groups.FirstOrDefault(g => (int)g["gID"] == (int)group["pID"] && g != group))
            {
                if (sources.Any(s => (int)s["type"] == 0 && (string)s["id"] == group["gID"].ToString()))
                {
                    Reply(request, "sve1", new JObject(new JProperty("msg", "A group cannot go under itself.")));
                    return;
                }
            }
            foreach (JObject source in sources)
            {
                if ((int)source["type"] == 0)
                    own.groups.Where(g => g["gID"].ToString() == (string)source["id"]).ToList().ForEach(g => g["pID"] = target);
                else
                    own.users.Where(u => (string)u["uID"] == (string)source["id"]).ToList().ForEach(u => u["gID"] = target);
            }
            Reply(request, "svok", null);
        }

        /// <summary>
        /// Adds many personal contacts ({"users":[..]}, an address book import); the reply lists
        /// them as XML.
        /// </summary>
        private void OnUserAddRange(OwnRequest request, OwnData own, JObject json)
        {
            StringBuilder xml = new StringBuilder("<root><users>");
            foreach (JObject item in (json["users"] as JArray ?? new JArray()).OfType<JObject>())
                AppendOwnUser(xml, own, NewContact(own, item));
            xml.Append("</users></root>");
            Send(request.Session, request.Header, CommandType.Server | CommandType.Response, "svok", CommandDataType.ByXml, xml.ToString());
        }
        #endregion

        #region Buddy list backup

        /// <summary>
        /// The user's groups and users as one XML document (root/grps/grp, root/users/user).
        /// </summary>
        private static string ExportXml(OwnData own)
        {
            StringBuilder xml = new StringBuilder("<root><grps>");
            foreach (JObject group in own.groups)
            {
                xml.Append("<grp>");
                AppendElements(xml, group, GroupColumns);
                xml.Append("</grp>");
            }
            xml.Append("</grps><users>");
            foreach (JObject user in own.users)
            {
                xml.Append("<user>");
                AppendElements(xml, user, UserColumns);
                xml.Append("</user>");
            }
            return xml.Append("</users></root>").ToString();
        }

        /// <summary>
        /// Adds the groups and users of an exported document ({"data":xml}) under new ids; a
        /// colleague in the list already stays where they are. With imprtTy Change they replace
        /// the user's buddy groups (those under root 3, as the client picks them).
        /// </summary>
        private void OnUploadMyChatData(OwnRequest request, OwnData own, JObject json)
        {
            XElement root;
            try
            {
                root = XElement.Parse((string)json["data"] ?? string.Empty);
            }
            catch (System.Xml.XmlException ex)
            {
                Reply(request, "sve0", new JObject(new JProperty("msg", ex.Message)));
                return;
            }
            Dictionary<int, int> ids = new Dictionary<int, int>();
            Func<XElement, string, string> value = (e, name) => (string)e.Element(name) ?? string.Empty;
            Func<int, int> newId = id => ids.ContainsKey(id) ? ids[id] : id;
            if (value(root, "imprtTy") == "Change")
                own.groups.Where(g => (int)g["pID"] == 3 && (byte)g["gTY"] == GroupTypePersonal).ToList().ForEach(g => DeleteGroup(own, (int)g["gID"]));
            foreach (XElement group in root.Elements("grps").Elements("grp"))
            {
                int refGroupId;
                int.TryParse(value(group, "rgID"), out refGroupId);
                ids[int.Parse(value(group, "gID"))] = (int)NewGroup(own, byte.Parse(value(group, "gTY")), value(group, "gNM"), newId(int.Parse(value(group, "pID"))), refGroupId == 0 ? -1 : refGroupId)["gID"];
            }
            foreach (XElement user in root.Elements("users").Elements("user"))
            {
                int groupId = newId(int.Parse(value(user, "gID")));
                if (user.Element("ruID") != null)
                    AddColleague(own, value(user, "ruID"), groupId);
                else
                    NewContact(own, new JObject(user.Elements().Where(e => e.Name != "uID").Select(e => new JProperty(e.Name.LocalName, e.Name == "gID" ? (object)groupId : e.Value))));
            }
            Reply(request, "svok", null);
        }
        #endregion
    }
}
