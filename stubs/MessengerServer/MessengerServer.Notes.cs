// Stand-in for the messenger server's unified box: notes (messages), notices and read receipts kept
// for their sender and receivers, IP-phone texts kept for the users of the desk phones they go to,
// and the SMS and MMS each user sends (an SMS gateway is a host: the stand-in records the message
// instead of sending it to a phone), in memory, in the JSON part 003's unified box handler reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;

namespace Dorverix.CafeMessenger.MessengerServer
{
    public sealed partial class MessengerServer
    {
        // Unified box command codes (003 CommandCode, group 0x05).
        public const uint SendMessage = 0x05000001, NotifyMessage = 0x05000002, GetDetailMessage = 0x05000003, SetReadMessage = 0x05000004,
            GetMessageList = 0x05000005, MessageDelete = 0x05000007, SendMessageService = 0x0500000A, SmsDelete = 0x05000081, GetSmsHistory = 0x05000082;

        // How a user sees a note (003 MessageType: sent, received, a received IP-phone text), the
        // classes of a read receipt and an IP-phone text (MessageClass), the class the IP-phone text
        // pages ask with (MessageClass.SMS), the IP-phone text of SendMessageService (SmsSendType),
        // DeleteType.Selected, ReadMode and a number search (016 MessageSearchType).
        private const int TypeSend = 1, TypeReceive = 2, TypeIpt = 4;
        private const int ClassReceipt = 3, ClassIpt = 4, ClassSms = 11, SmsIpt = 2, DeleteSelected = 1, ReadNone = 1, ReadDone = 2, SearchPhoneNumber = 5;
        private const string DateFormat = "yyyyMMddHHmmss";

        private readonly List<Note> _notes = new List<Note>();
        private readonly List<Sms> _sms = new List<Sms>();
        private long _lastNoteId;

        private void RegisterNotes()
        {
            OnNotes(SendMessage, OnSendMessage);
            OnNotes(GetDetailMessage, OnGetDetailMessage);
            OnNotes(SetReadMessage, OnSetReadMessage);
            OnNotes(GetMessageList, OnGetMessageList);
            OnNotes(MessageDelete, OnMessageDelete);
            OnNotes(SendMessageService, OnSendMessageService);
            OnNotes(GetSmsHistory, OnGetSmsHistory);
            OnNotes(SmsDelete, OnSmsDelete);
        }

        private void OnNotes(uint code, Action<Session, CommandHeaderVer6, JObject> handler)
        {
            Handlers[code] = (session, request, body) =>
            {
                lock (_notes)
                    handler(session, request, string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body));
            };
        }

        /// <summary>
        /// A new note (msgID 0 or -1) to the users of rcvIDs. Without files it goes out at once;
        /// with files ("name|0" to upload, "stored name|1" forwarded from the note of refID) the
        /// reply's msgID is what the uploads name, and the sender's second send of that msgID
        /// delivers it. A read receipt is not listed among the reader's sent notes.
        /// </summary>
        private void OnSendMessage(Session session, CommandHeaderVer6 request, JObject json)
        {
            long id = (long)json["msgID"];
            string[] files = Ids(json["files"]);
            Note note = _notes.FirstOrDefault(n => id > 0 && n.Id == id && n.SenderId == session.UserId && !n.Delivered);
            if (id > 0 && note == null)
            {
                Reply(session, request, "sve1", new JObject(new JProperty("msgID", id), new JProperty("msg", "No such note to send.")));
                return;
            }
            if (note == null)
            {
                string[] receivers = Ids(json["rcvIDs"]).Distinct().ToArray();
                string unknown = receivers.FirstOrDefault(r => _data.FindUser(r) == null);
                if (receivers.Length == 0 || unknown != null)
                {
                    Reply(session, request, "sve1", new JObject(new JProperty("msg", unknown == null ? "No receiver." : "No such user: " + unknown)));
                    return;
                }
                int msgClass = (int)json["msgCls"];
                note = NewNote(session.UserId, NameOf(session.UserId), (string)json["msg"], msgClass, receivers);
                note.Receipt = (bool)json["receipt"];
                note.SenderDeleted = msgClass == ClassReceipt;
                long refId = (long)json["refID"];
                Note original = _notes.FirstOrDefault(n => n.Id == refId);
                foreach (string[] file in files.Select(f => f.Split('|')))
                {
                    bool forwarded = file.Length > 1 && file[1] == "1";
                    JObject attached = forwarded && original != null ? original.Files.FirstOrDefault(f => (string)f["name"] == file[0]) : null;
                    attached = attached == null ? new JObject(new JProperty("name", file[0]), new JProperty("size", 0), new JProperty("sta", 0)) : (JObject)attached.DeepClone();
                    note.Files.Add(attached);
                    if (!forwarded)
                        note.Uploads[file[0]] = attached;
                }
            }
            Reply(session, request, "svok", new JObject(new JProperty("msgID", note.Id)));
            if (id > 0 || files.Length == 0)
                Deliver(note);
        }

        /// <summary>
        /// An attachment uploaded for a note (destInfo msgID of FileUploadRequest) is listed under
        /// the name the file server stores it as.
        /// </summary>
        private void NoteFileUploaded(JToken destInfo, JObject file, string stored)
        {
            long id = destInfo == null || destInfo["msgID"] == null ? 0 : (long)destInfo["msgID"];
            lock (_notes)
            {
                Note note = _notes.FirstOrDefault(n => n.Id == id && !n.Delivered);
                JObject attached;
                if (note != null && note.Uploads.TryGetValue((string)file["name"], out attached))
                {
                    attached["name"] = stored;
                    attached["size"] = file["tSize"];
                    note.Uploads.Remove((string)file["name"]);
                }
            }
        }

        private Note NewNote(string senderId, string senderName, string text, int msgClass, IEnumerable<string> receivers)
        {
            Note note = new Note() { Id = ++_lastNoteId, SenderId = senderId, SenderName = senderName, Text = text ?? "", Class = msgClass, Date = DateTime.Now };
            note.Receivers.AddRange(receivers.Select(r => new Receiver() { UserId = r }));
            _notes.Add(note);
            return note;
        }

        /// <summary>
        /// The note reaches each logged-in receiver at once (a received view, which the client
        /// alerts of) and the sender's own clients (the sent view; not of an IP-phone text).
        /// </summary>
        private void Deliver(Note note)
        {
            note.Delivered = true;
            foreach (Receiver receiver in note.Receivers)
                Notify(new[] { receiver.UserId }, NotifyMessage, View(note, receiver.UserId, note.Ipt ? TypeIpt : TypeReceive));
            if (!note.SenderDeleted && !note.Ipt)
                Notify(new[] { note.SenderId }, NotifyMessage, View(note, note.SenderId, TypeSend));
        }

        /// <summary>
        /// The caller's note: the received view to a receiver, the sent view to its sender, with
        /// every receiver of it and whether and when each has read it (003 MessageDetailData).
        /// </summary>
        private void OnGetDetailMessage(Session session, CommandHeaderVer6 request, JObject json)
        {
            Note note = _notes.FirstOrDefault(n => n.Visible && n.Id == (long)json["msgID"]);
            int type = note == null ? 0 : ViewOf(note, session.UserId, TypeSend | TypeReceive | TypeIpt);
            if (type == 0)
            {
                Reply(session, request, "sve1", new JObject(new JProperty("msg", "No such note.")));
                return;
            }
            JObject view = View(note, session.UserId, type, (bool)json["isFull"]);
            view["detailData"] = new JObject(new JProperty("receivers", new JArray(note.Receivers.Select(r =>
            {
                JObject user = _data.FindUser(r.UserId);
                return new JObject(new JProperty("rcvID", r.UserId), new JProperty("rcvNM", user["uNM"]), new JProperty("rcvPoz", user["poz"] ?? ""),
                    new JProperty("rcvGrp", _data.FindGroup((int)user["gID"])?["gNM"] ?? ""), new JProperty("isread", r.ReadTime != null),
                    new JProperty("readTime", r.ReadTime == null ? "" : r.ReadTime.Value.ToString(DateFormat)));
            }))));
            Reply(session, request, "svok", view);
        }

        private void OnSetReadMessage(Session session, CommandHeaderVer6 request, JObject json)
        {
            long id = (long)json["msgID"];
            Receiver receiver = _notes.Where(n => n.Visible && n.Id == id).Select(n => n.Find(session.UserId)).FirstOrDefault();
            if (receiver == null)
            {
                Reply(session, request, "sve1", new JObject(new JProperty("msgID", id), new JProperty("msg", "No such note.")));
                return;
            }
            if (receiver.ReadTime == null)
                receiver.ReadTime = DateTime.Now;
            Reply(session, request, "svok", new JObject(new JProperty("msgID", id)));
        }

        /// <summary>
        /// The caller's notes of msgType (sent, received, received IP-phone texts; IP-phone texts
        /// only when asked with msgCls SMS, notes otherwise), the latest first, dated from sDate to eDate, unread or read only by readMode, found by sender or
        /// receiver name or content, from curCnt on, reqCnt of them.
        /// </summary>
        private void OnGetMessageList(Session session, CommandHeaderVer6 request, JObject json)
        {
            int type = (int)json["msgType"], readMode = (int)json["readMode"], searchType = (int)json["schType"];
            string filter = (string)json["flt"] ?? "";
            IEnumerable<JObject> views = Enumerable.Reverse(_notes).Where(n => n.Visible && n.Ipt == IptBox(json) && InPeriod(n.Date, json) && (filter.Length == 0 || Found(n, searchType, filter)))
                .Select(n => new { Note = n, Type = ViewOf(n, session.UserId, type) }).Where(n => n.Type != 0)
                .Select(n => View(n.Note, session.UserId, n.Type))
                .Where(v => readMode != ReadNone && readMode != ReadDone || ((int)v["isRead"] == 1) == (readMode == ReadDone));
            Reply(session, request, "svok", new JObject(new JProperty("messages", new JArray(views.Skip((int)json["curCnt"]).Take((int)json["reqCnt"])))));
        }

        private bool Found(Note note, int searchType, string filter)
        {
            switch (searchType)
            {
                case SearchSenderName:
                    return note.SenderName.Contains(filter);
                case SearchReceiverName:
                    return note.Receivers.Any(r => NameOf(r.UserId).Contains(filter));
                case SearchContent:
                    return note.Text.Contains(filter);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Drops the caller's notes of msgType from its box: those of msgID (comma-joined) for a
        /// selected delete, all of those dated from sDate to eDate otherwise.
        /// </summary>
        private void OnMessageDelete(Session session, CommandHeaderVer6 request, JObject json)
        {
            bool selected = (int)json["delType"] == DeleteSelected;
            string[] ids = Ids(json["msgID"]);
            foreach (Note note in _notes.Where(n => n.Visible && n.Ipt == IptBox(json) && (selected ? ids.Contains(n.Id.ToString()) : InPeriod(n.Date, json))))
            {
                int type = ViewOf(note, session.UserId, (int)json["msgType"]);
                if (type == TypeSend)
                    note.SenderDeleted = true;
                else if (type != 0)
                    note.Find(session.UserId).Deleted = true;
            }
            Reply(session, request, "svok", null);
        }

        /// <summary>
        /// An SMS or MMS is recorded once per receiver in the sender's SMS history; an IP-phone
        /// text goes to the users whose desk phone (tel1) it names, at its reservation time if it
        /// has one.
        /// </summary>
        private void OnSendMessageService(Session session, CommandHeaderVer6 request, JObject json)
        {
            DateTime date = DateTime.Now;
            if (!string.IsNullOrEmpty((string)json["time"]))
                date = DateTime.ParseExact((string)json["time"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            JArray to = (JArray)json["to"] ?? new JArray();
            if ((int)json["type"] == SmsIpt)
            {
                IEnumerable<string> receivers = to.Select(r => Digits((string)r["no"])).SelectMany(no => _data.users.Where(u => no.Length > 0 && Digits((string)u["tel1"]) == no))
                    .Select(u => (string)u["uID"]).Distinct();
                Note note = NewNote(session.UserId, (string)json["fromNM"] ?? NameOf(session.UserId), (string)json["msg"], ClassIpt, receivers);
                note.Ipt = note.Delivered = true;
                note.Date = date;
                if (note.Visible)
                    Deliver(note);
            }
            else
            {
                foreach (JToken receiver in to)
                {
                    string number = (string)receiver["no"] ?? "";
                    _sms.Add(new Sms()
                    {
                        Owner = session.UserId,
                        Data = new JObject(new JProperty("msgID", ++_lastNoteId), new JProperty("name", string.IsNullOrEmpty((string)receiver["nm"]) ? number : receiver["nm"]),
                            new JProperty("number", number), new JProperty("msg", json["msg"]), new JProperty("date", date.ToString(DateFormat))),
                    });
                }
            }
            Reply(session, request, "svok", null);
        }

        /// <summary>
        /// The caller's SMS and MMS, the latest first, dated from sDate to eDate, found by
        /// receiver name, content or number, from curCnt on, reqCnt of them.
        /// </summary>
        private void OnGetSmsHistory(Session session, CommandHeaderVer6 request, JObject json)
        {
            int searchType = (int)json["schType"];
            string filter = (string)json["flt"] ?? "";
            string field = searchType == SearchReceiverName ? "name" : searchType == SearchContent ? "msg" : searchType == SearchPhoneNumber ? "number" : null;
            Func<string, string> key = text => searchType == SearchPhoneNumber ? Digits(text) : text ?? "";
            IEnumerable<JObject> list = Enumerable.Reverse(_sms).Where(s => s.Owner == session.UserId && InPeriod(DateOf(s), json)
                && (field == null || filter.Length == 0 || key((string)s.Data[field]).Contains(key(filter)))).Select(s => s.Data);
            Send(session, request, CommandType.Server | CommandType.Response, "svok", CommandDataType.ByJson,
                new JArray(list.Skip((int)json["curCnt"]).Take((int)json["reqCnt"])).ToString(Formatting.None));
        }

        private void OnSmsDelete(Session session, CommandHeaderVer6 request, JObject json)
        {
            string[] ids = Ids(json["msgID"]);
            bool selected = (int)json["delType"] == DeleteSelected;
            _sms.RemoveAll(s => s.Owner == session.UserId && (selected ? ids.Contains((string)s.Data["msgID"]) : InPeriod(DateOf(s), json)));
            Reply(session, request, "svok", null);
        }

        /// <summary>
        /// Whether a list or delete is of the IP-phone text pages (msgCls SMS) or of the notes.
        /// </summary>
        private static bool IptBox(JObject json)
        {
            return (int?)json["msgCls"] == ClassSms;
        }

        private static DateTime DateOf(Sms sms)
        {
            return DateTime.ParseExact((string)sms.Data["date"], DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Whether the day is within the request's sDate and eDate (yyyyMMdd, both days in).
        /// </summary>
        private static bool InPeriod(DateTime date, JObject json)
        {
            string day = date.ToString("yyyyMMdd"), from = (string)json["sDate"], to = (string)json["eDate"];
            return (string.IsNullOrEmpty(from) || string.CompareOrdinal(day, from) >= 0) && (string.IsNullOrEmpty(to) || string.CompareOrdinal(day, to) <= 0);
        }

        private static string Digits(string number)
        {
            return new string((number ?? "").Where(char.IsDigit).ToArray());
        }

        private string NameOf(string userId)
        {
            JObject user = _data.FindUser(userId);
            return user == null ? userId : (string)user["uNM"];
        }

        /// <summary>
        /// How the user sees the note among the types asked for (a MessageType mask): as a
        /// receiver of a note or IP-phone text, or as its sender; 0 when it is not in those boxes.
        /// </summary>
        private static int ViewOf(Note note, string userId, int types)
        {
            Receiver receiver = note.Find(userId);
            int received = note.Ipt ? TypeIpt : TypeReceive;
            if ((types & received) != 0 && receiver != null && !receiver.Deleted)
                return received;
            if ((types & TypeSend) != 0 && note.SenderId == userId && !note.SenderDeleted)
                return TypeSend;
            return 0;
        }

        /// <summary>
        /// The note as one user sees it (003 MessageListData): a receiver sees the sender and
        /// whether it has read it, the sender the receivers and whether none (0), all (1) or some
        /// (2) of them have. Its title is the note's text, without its markup unless full.
        /// </summary>
        private JObject View(Note note, string userId, int type, bool full = false)
        {
            bool sent = type == TypeSend;
            int read = note.Receivers.Count(r => r.ReadTime != null);
            return new JObject(
                new JProperty("messageId", note.Id), new JProperty("messageClass", note.Class), new JProperty("messageType", type),
                new JProperty("displayName", sent ? string.Join(", ", note.Receivers.Select(r => NameOf(r.UserId))) : note.SenderName),
                new JProperty("title", full ? note.Text : WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(note.Text, "<[^>]*>", " "), @"\s+", " ")).Trim()),
                new JProperty("isReceipt", note.Receipt ? 1 : 0),
                new JProperty("isRead", sent ? (read == 0 ? 0 : read == note.Receivers.Count ? 1 : 2) : note.Find(userId).ReadTime == null ? 0 : 1),
                new JProperty("date", note.Date.ToString(DateFormat)), new JProperty("isFileExpired", 0),
                new JProperty("dispUserIds", sent ? new JArray(note.Receivers.Select(r => r.UserId)) : new JArray(note.SenderId)),
                new JProperty("files", new JArray(note.Files.Select(f => f.DeepClone()))));
        }

        private sealed class Note
        {
            public long Id;
            public string SenderId, SenderName, Text;
            public int Class;
            public bool Receipt, Ipt, Delivered, SenderDeleted;
            public DateTime Date;
            public readonly List<Receiver> Receivers = new List<Receiver>();
            public readonly List<JObject> Files = new List<JObject>();

            /// <summary>
            /// The files still to be uploaded, by the name the sender gave them.
            /// </summary>
            public readonly Dictionary<string, JObject> Uploads = new Dictionary<string, JObject>();

            /// <summary>
            /// Sent, and not reserved for a later time.
            /// </summary>
            public bool Visible { get { return Delivered && Date <= DateTime.Now; } }

            public Receiver Find(string userId)
            {
                return Receivers.FirstOrDefault(r => r.UserId == userId);
            }
        }

        private sealed class Receiver
        {
            public string UserId;
            public DateTime? ReadTime;
            public bool Deleted;
        }

        private sealed class Sms
        {
            public string Owner;
            public JObject Data;
        }
    }
}
