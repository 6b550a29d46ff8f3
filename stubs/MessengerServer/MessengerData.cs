// Stand-in for the messenger server: its users, passwords and organisation, read from its data file.
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dorverix.CafeMessenger.MessengerServer
{
    /// <summary>
    /// The organisation the server answers with: groups (gID, gNM, pID, gTY, seq), users
    /// (loginId, password, uID, uNM, gID and the other user columns) and the authority and
    /// configuration every login gets, and the file server. A user logs in with loginId as typed;
    /// its uID, the id the server gives out, is in capitals, as the client compares ids (it
    /// upper-cases a chatter's id before it asks MyInfo.ItisMe, and keeps a room's chatters upper-cased).
    /// </summary>
    public sealed class MessengerData
    {
        public List<JObject> groups { get; set; } = new List<JObject>();
        public List<JObject> users { get; set; } = new List<JObject>();
        public JObject authority { get; set; } = new JObject();
        public JObject userConfig { get; set; } = new JObject();

        /// <summary>
        /// The file server the messenger server names for each file: "ip" and "port" it answers
        /// with, and the "folder" (beside the exe) it stores the files in.
        /// </summary>
        public JObject fileServer { get; set; } = new JObject();

        /// <summary>
        /// The update announced to a client that logs in with another version: "version",
        /// "checkSum" (the lowercase MD5 of CafeMessenger_&lt;version&gt;.zip) and "updateUrl" (the
        /// folder the updater downloads it from). An empty version announces none.
        /// </summary>
        public JObject update { get; set; } = new JObject();

        /// <summary>
        /// The site's "links" given at login (name, url, param, type), "bookmarks" (type, id, name,
        /// url, idx, list), "meetingRooms" (seq, rname,
        /// makeUserName, date, pwd), the users' "alarms" (uID, id, title, systemCode, content,
        /// time, link) and "efaxes" (userID, title, transNumber, date, faxType: 003's EFaxInfo).
        /// </summary>
        public JObject site { get; set; }

        /// <summary>
        /// What the groupware web stand-in (GroupwareWeb.cs) answers: the approval "boxes", the
        /// "approvals" waiting in them per empNo and the "mails" per mailbox (mailId).
        /// </summary>
        public JObject groupware { get; set; }

        public static MessengerData Load(string file)
        {
            return JsonConvert.DeserializeObject<MessengerData>(File.ReadAllText(file));
        }

        public JObject FindLogin(string loginId)
        {
            return users.FirstOrDefault(u => (string)u["loginId"] == loginId);
        }

        public JObject FindUser(string userId)
        {
            return users.FirstOrDefault(u => (string)u["uID"] == userId);
        }

        public JObject FindGroup(int groupId)
        {
            return groups.FirstOrDefault(g => (int)g["gID"] == groupId);
        }

        public IEnumerable<JObject> SubGroups(int groupId)
        {
            return groups.Where(g => (int)g["pID"] == groupId && (int)g["gID"] != groupId);
        }

        public IEnumerable<JObject> Members(int groupId)
        {
            return users.Where(u => (int)u["gID"] == groupId);
        }

        /// <summary>
        /// How many groups and users a group holds; the tree expands a group only when it has some.
        /// </summary>
        public int ChildCount(int groupId)
        {
            return SubGroups(groupId).Count() + Members(groupId).Count();
        }
    }
}
