// Stand-in for the PBX (the telephone exchange) that the messenger server commands: a plain
// exchange with no voice, which keeps the calls between the users' desk phones, their forwarding,
// night duty and audit settings and call histories, and tells the users' clients what happens.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;

using Newtonsoft.Json.Linq;

namespace Dorverix.CafeMessenger.MessengerServer
{
    /// <summary>
    /// Each user's desk phone is the extension "tel1" of the data file; a call to any other number
    /// (a mobile "mob1" or an outside number) goes out on an outside line, which answers at once.
    /// A desk phone that rings tells its user's client who calls; a call hung up before its called
    /// side answers is a missed call for it; a call to a phone already in a call goes to its voice
    /// mailbox. A counsellor's phone shows the customer-call (MCID) window instead of the caller's
    /// id; a user whose authority records all calls gets each call's recording notice. Every
    /// command answers with its reply body, or throws Refusal with the reason.
    /// </summary>
    public sealed class Pbx
    {
        // Command codes (003 CommandCode) the PBX answers or sends.
        public const uint SetAudit = 0x04000001, PhoneCall = 0x04000002, HangUp = 0x04000003, SetCallForwarding = 0x04000004,
            GetCallForwardingInfo = 0x04000005, SetHoTransfer = 0x04000006, GetCallPickupList = 0x04000007, CallPickup = 0x04000008,
            SetNightDuty = 0x04000009, ConferenceCallReq = 0x0400000A, ConferenceCallCancel = 0x0400000B, ConferenceCallStart = 0x0400000D,
            SoundBroadcasting = 0x0400000E, SoftphoneReq = 0x04000010, AnswerCall = 0x04000011, CallRndPickup = 0x04000013;
        public const uint GetCallList = 0x05000006, CallDelete = 0x05000008, SetReadMissedCall = 0x05000009,
            AlertVoiceMail = 0x0500000B, VoiceRecordingAction = 0x05000010, NotifyVoiceRecording = 0x05000012, ModifyCallMemo = 0x05000014;
        public const uint NotifyPhoneStatus = 0x08000002, NotifyCallerID = 0x08000007, NotifyMissedCall = 0x08000008;
        public const uint McidNotify = 0x20000001, McidConsultTransfer = 0x20000003, McidInsertMemo = 0x20000006;

        // Phone states (003 PhoneStatusType), call kinds (003 CallType, the MCID history's incoming
        // call 5), recording actions (003 VoiceRecordingAction) and recording authority (003
        // Auth_VoiceRecord: all calls), the MCID caller kinds (003 McidType).
        private const int Idle = 0, Talking = 1, Ringing = 2, Held = 3, Unregistered = 6;
        private const int OutBound = 1, InBound = 2, Missed = 3, McidIncoming = 5;
        private const int RecordStart = 1, RecordStop = 2, RecordAll = 2;
        private const int McidUnknown = 0, McidEmployee = 2;

        private readonly MessengerData _data;
        private readonly Action<string, uint, JObject> _notify;
        private readonly object _lock = new object();
        private readonly List<Call> _calls = new List<Call>();
        private readonly Dictionary<string, string> _forwarding = new Dictionary<string, string>();
        private readonly Dictionary<string, List<JObject>> _history = new Dictionary<string, List<JObject>>();
        private readonly Dictionary<string, int> _told = new Dictionary<string, int>();
        private readonly Dictionary<long, string> _broadcasts = new Dictionary<long, string>();
        private readonly HashSet<string> _softphonesOff = new HashSet<string>();
        private long _lastId = 1000;

        /// <summary>
        /// The requests the PBX answers: the user id of the asking session and the request body
        /// give the reply body.
        /// </summary>
        public Dictionary<uint, Func<string, JObject, JObject>> Commands { get; }

        /// <summary>
        /// notify sends a notice to a user's client when it is logged in (a null user: to every
        /// logged-in client).
        /// </summary>
        public Pbx(MessengerData data, Action<string, uint, JObject> notify)
        {
            _data = data;
            _notify = notify;
            Commands = new Dictionary<uint, Func<string, JObject, JObject>>()
            {
                { PhoneCall, Dial }, { AnswerCall, Answer }, { HangUp, OnHangUp }, { SetHoTransfer, Transfer },
                { CallPickup, Pickup }, { CallRndPickup, Pickup }, { SetCallForwarding, Forward }, { GetCallForwardingInfo, ForwardingInfo },
                { ConferenceCallReq, Conference }, { ConferenceCallCancel, CancelConference }, { ConferenceCallStart, StartConference },
                { SetNightDuty, NightDuty }, { SetAudit, Audit }, { SoundBroadcasting, Broadcast }, { VoiceRecordingAction, Record },
                { GetCallList, CallList }, { ModifyCallMemo, Memo }, { SetReadMissedCall, ReadMissedCalls }, { CallDelete, DeleteCalls },
                { McidConsultTransfer, McidTransfer }, { McidInsertMemo, McidMemo }, { SoftphoneReq, Softphone },
            };
        }

        /// <summary>
        /// Runs a command under the PBX's lock, then tells every client of the phones whose state it
        /// changed.
        /// </summary>
        public JObject Run(uint code, string userId, JObject request)
        {
            lock (_lock)
            {
                try
                {
                    if (userId == null)
                        throw new Refusal("Log in first.");
                    return Commands[code](userId, request);
                }
                finally
                {
                    TellPhoneStates();
                }
            }
        }

        #region Calls

        /// <summary>
        /// Calls a number from the user's desk phone ({tel} gives {tel, cId}).
        /// </summary>
        private JObject Dial(string userId, JObject request)
        {
            string number = (string)request["tel"];
            if (Digits(number).Length == 0)
                throw new Refusal("No number to call.");
            if (PartyOf(userId) != null)
                throw new Refusal("Your phone is in a call.");

            Call call = NewCall(userId, number);
            if (IsCounsellor(userId))
                Mcid(call, call.Parties[0], OutBound);
            return new JObject(new JProperty("tel", number), new JProperty("cId", call.Id));
        }

        private Call NewCall(string userId, string number)
        {
            Call call = new Call() { Id = (++_lastId).ToString() };
            Party caller = Desk(userId);
            caller.Placed = caller.Answered = true;
            Party called = Reach(number);
            call.Parties.Add(caller);
            call.Parties.Add(called);
            _calls.Add(call);
            Ring(call, called);
            return call;
        }

        /// <summary>
        /// The called side's desk phone answers ({cId}).
        /// </summary>
        private JObject Answer(string userId, JObject request)
        {
            Call call = CallOf((string)request["cId"]);
            Party party = call.Parties.FirstOrDefault(p => p.UserId == userId && !p.Answered);
            if (party == null)
                throw new Refusal("Your phone does not ring for this call.");
            party.Answered = true;
            party.Since = DateTime.Now;
            return new JObject(new JProperty("tel", call.Other(party).Number), new JProperty("cId", call.Id));
        }

        /// <summary>
        /// The user's phone leaves the call ({cId}); the call ends when no two phones are left in it
        /// talking, and a phone that never answered has missed it. With no id (a call the client
        /// did not place, such as one picked up) the user's phone puts down its call.
        /// </summary>
        private JObject OnHangUp(string userId, JObject request)
        {
            Party mine = PartyOf(userId);
            Call call = string.IsNullOrEmpty((string)request["cId"]) && mine != null ? CallOfParty(mine) : CallOf((string)request["cId"]);
            Party party = call.Parties.FirstOrDefault(p => p.UserId == userId);
            if (party == null)
                throw new Refusal("You are not in this call.");
            string number = call.Other(party).Number;
            Leave(call, party, null, true);
            return new JObject(new JProperty("tel", number), new JProperty("cId", call.Id));
        }

        /// <summary>
        /// Hands the user's call on to a colleague's desk phone, or to a number ({uID}): the user
        /// leaves the call and the colleague's phone rings.
        /// </summary>
        private JObject Transfer(string userId, JObject request)
        {
            return HandOn(userId, (string)request["uID"], null);
        }

        /// <summary>
        /// The MCID window's transfer ({tel}, {memo}): the call goes on to the number as a
        /// transfer does, and the memo waits in the call for the one it goes to (in their
        /// history). The stand-in has no consultation hold, so every kind ({type}) hands on at once.
        /// </summary>
        private JObject McidTransfer(string userId, JObject request)
        {
            return HandOn(userId, (string)request["tel"], (string)request["memo"]);
        }

        private JObject HandOn(string userId, string target, string memo)
        {
            Party party = PartyOf(userId);
            if (party == null || !party.Answered)
                throw new Refusal("You have no call to transfer.");
            JObject user = _data.FindUser(target);
            Party to = Reach(user != null ? (string)user["tel1"] : target);
            to.Memo = memo;
            Call call = CallOfParty(party);
            call.Parties.Add(to);
            Leave(call, party, null, false);
            Ring(call, to);
            return new JObject(new JProperty("tel", to.Number), new JProperty("cId", call.Id));
        }

        /// <summary>
        /// Answers, on the user's phone, a call ringing at a colleague of the user's group:
        /// {rcvID} names the colleague, no body takes any one of them.
        /// </summary>
        private JObject Pickup(string userId, JObject request)
        {
            string receiverId = (string)request["rcvID"];
            Party ringing = Pickups(userId).FirstOrDefault(p => receiverId == null || p.UserId == receiverId);
            if (ringing == null)
                throw new Refusal("No call rings in your group.");
            if (PartyOf(userId) != null)
                throw new Refusal("Your phone is in a call.");

            Call call = CallOfParty(ringing);
            Party picker = Desk(userId);
            picker.Answered = true;
            call.Parties.Add(picker);
            Leave(call, ringing, picker, false);
            return new JObject(new JProperty("tel", call.Other(picker).Number), new JProperty("cId", call.Id));
        }

        /// <summary>
        /// The calls that ring at the desk phones of the user's group, but the user's own, as the
        /// pickup list's XML (pickups/pickup: the ringing colleague sID, rNM, rTel, rGrp, the
        /// caller sNM, sTel, sGrp, date and cID).
        /// </summary>
        public string PickupList(string userId)
        {
            StringBuilder xml = new StringBuilder("<pickups>");
            lock (_lock)
            {
                foreach (Party party in Pickups(userId))
                {
                    Call call = CallOfParty(party);
                    Party caller = call.Other(party);
                    xml.Append("<pickup>");
                    Element(xml, "sID", party.UserId);
                    Element(xml, "rNM", party.Name);
                    Element(xml, "rTel", party.Number);
                    Element(xml, "rGrp", party.Group);
                    Element(xml, "sNM", caller.Name);
                    Element(xml, "sTel", caller.Number);
                    Element(xml, "sGrp", caller.Group);
                    Element(xml, "date", party.Since.ToString("yyyyMMddHHmmss"));
                    Element(xml, "cID", call.Id);
                    xml.Append("</pickup>");
                }
            }
            return xml.Append("</pickups>").ToString();
        }

        private IEnumerable<Party> Pickups(string userId)
        {
            JObject user = _data.FindUser(userId);
            return _calls.SelectMany(c => c.Parties).Where(p => !p.Answered && p.UserId != null && p.UserId != userId
                && user != null && (int)_data.FindUser(p.UserId)["gID"] == (int)user["gID"]).ToList();
        }

        /// <summary>
        /// Rings a number from the user's call ({tel, opt} gives the new call's {cId}); once it
        /// answers, StartConference joins it to the user's call, CancelConference drops it.
        /// </summary>
        private JObject Conference(string userId, JObject request)
        {
            Party party = PartyOf(userId);
            if (party == null || !party.Answered)
                throw new Refusal("You have no call to add to.");
            Call call = NewCall(userId, (string)request["tel"]);
            call.ConferenceOf = CallOfParty(party);
            return new JObject(new JProperty("cId", call.Id));
        }

        private JObject CancelConference(string userId, JObject request)
        {
            Call call = CallOf((string)request["cId"]);
            Party party = call.Parties.FirstOrDefault(p => p.UserId == userId && p.Placed);
            if (call.ConferenceOf == null || party == null)
                throw new Refusal("No such conference call.");
            Leave(call, party, null, true);
            return new JObject(new JProperty("cId", call.Id));
        }

        private JObject StartConference(string userId, JObject request)
        {
            Call call = CallOf((string)request["cId"]);
            Party party = call.Parties.FirstOrDefault(p => p.UserId == userId && p.Placed);
            Party joining = party == null ? null : call.Other(party);
            if (call.ConferenceOf == null || joining == null || !joining.Answered || !_calls.Contains(call.ConferenceOf))
                throw new Refusal("The conference call can't start: it isn't answered, or your call is over.");
            _calls.Remove(call);
            call.ConferenceOf.Parties.Add(joining);
            call.ConferenceOf.Joined.Add(call.Id);
            return new JObject(new JProperty("cId", call.ConferenceOf.Id));
        }

        /// <summary>
        /// Starts ({act} 1) or stops ({act} 2) recording the user's side of a call ({cId}); the
        /// stop, or the end of the call, sends the recording notice.
        /// </summary>
        private JObject Record(string userId, JObject request)
        {
            int act = (int)request["act"];
            if (act != RecordStart && act != RecordStop)
                return new JObject();
            Call call = CallOf((string)request["cId"]);
            Party party = call.Parties.FirstOrDefault(p => p.UserId == userId && p.Answered);
            if (party == null)
                throw new Refusal("You are not talking in this call.");
            if (act == RecordStop && party.RecordedSince.HasValue)
                Recorded(party, call.Other(party));
            party.RecordedSince = act == RecordStart ? DateTime.Now : (DateTime?)null;
            return new JObject();
        }

        private void Recorded(Party party, Party other)
        {
            _notify(party.UserId, NotifyVoiceRecording, new JObject(new JProperty("tel", other.Number), new JProperty("result", true),
                new JProperty("msg", string.Format("{0:yyyyMMdd_HHmmss}_{1}_{2}.wav", party.RecordedSince, Digits(party.Number), Digits(other.Number)))));
        }

        /// <summary>
        /// A phone that joined the call rings: a user's desk phone tells the user's client who
        /// calls, or, already in another call, is busy and takes a voice mail; an outside line
        /// answers.
        /// </summary>
        private void Ring(Call call, Party party)
        {
            if (party.UserId == null)
            {
                party.Answered = true;
                return;
            }
            Party caller = call.Other(party);
            if (_calls.Any(c => c != call && c.Parties.Any(p => p.UserId == party.UserId)))
            {
                _notify(party.UserId, AlertVoiceMail, new JObject(new JProperty("id", ++_lastId), new JProperty("tel", caller.Number),
                    new JProperty("time", DateTime.Now.ToString("yyyyMMddHHmmss")), new JProperty("msgTY", 0), new JProperty("url", ""),
                    new JProperty("contentTel", caller.Number), new JProperty("confirm", 0)));
                Leave(call, party, null, false);
                return;
            }
            if (IsCounsellor(party.UserId))
            {
                Mcid(call, party, InBound);
                return;
            }
            _notify(party.UserId, NotifyCallerID, new JObject(new JProperty("cId", call.Id), new JProperty("uID", caller.UserId ?? ""),
                new JProperty("uNM", caller.Name), new JProperty("gNM", caller.Group), new JProperty("poz", caller.Position),
                new JProperty("tel", caller.Number)));
        }

        /// <summary>
        /// A counsellor's desk phone shows the customer-call (MCID) window of its call in place of
        /// the caller-ID notice, once its state is told: the other side, a colleague's details
        /// (an outside number is the caller's own phone) and the counsellor's last three calls
        /// with that number.
        /// </summary>
        private void Mcid(Call call, Party party, int type)
        {
            Party other = call.Other(party);
            JObject user = other.UserId != null ? _data.FindUser(other.UserId) : Owner("mob1", other.Number);
            JArray history = new JArray(Calls(party.UserId).Where(c => Digits((string)c["phoneNumber"]) == Digits(other.Number)).Take(3)
                .Select(c => new JObject(new JProperty("name", c["userName"]), new JProperty("tel", c["phoneNumber"]),
                    new JProperty("callType", (int)c["callType"] == OutBound ? OutBound : McidIncoming), new JProperty("date", c["date"]),
                    new JProperty("duration", c["duration"]), new JProperty("memo", c["memo"]))));
            TellPhoneStates();
            _notify(party.UserId, McidNotify, new JObject(new JProperty("cId", call.Id), new JProperty("tel", other.Number),
                new JProperty("callType", type), new JProperty("mcidType", user == null ? McidUnknown : McidEmployee),
                new JProperty("uID", user?["uID"] ?? ""), new JProperty("uNM", user?["uNM"] ?? ""), new JProperty("poz", user?["poz"] ?? ""),
                new JProperty("dept", user?["dept"] ?? ""), new JProperty("tel1", user?["tel1"] ?? ""), new JProperty("mob1", user?["mob1"] ?? other.Number),
                new JProperty("pic", user?["pic"] ?? ""), new JProperty("history", history)));
        }

        /// <summary>
        /// A phone leaves the call and its user's history gets the call; with one phone left, the
        /// call ends. pickup names who answered a ringing phone's call in its place; a phone that
        /// missed the call is told so, unless it hung up itself.
        /// </summary>
        private void Leave(Call call, Party party, Party pickup, bool byItself)
        {
            Party other = call.Other(party);
            call.Parties.Remove(party);
            call.LastLeft = party;
            if (party.UserId != null)
            {
                if (party.RecordedSince.HasValue && party.Answered)
                    Recorded(party, other);
                int type = party.Placed ? OutBound : party.Answered ? InBound : Missed;
                JObject record = History(party, other, call, type, pickup);
                if (type == Missed && !byItself)
                {
                    _notify(party.UserId, NotifyMissedCall, new JObject(new JProperty("cId", call.Id), new JProperty("uID", other.UserId ?? ""),
                        new JProperty("uNM", other.Name), new JProperty("gNM", other.Group), new JProperty("tel", other.Number),
                        new JProperty("date", record["date"]), new JProperty("pickupUserId", record["pickupUserId"]),
                        new JProperty("pickupUserName", record["pickupUserName"]), new JProperty("pickupPhoneNumber", record["pickupPhoneNumber"]),
                        new JProperty("pickupGroupName", pickup == null ? "" : pickup.Group)));
                }
            }

            if (call.Parties.Count < 2 && _calls.Remove(call))
            {
                foreach (Party rest in call.Parties.ToList())
                    Leave(call, rest, null, false);
            }
        }

        /// <summary>
        /// The phone of a number: a user's desk phone (or the number it is forwarded to), else an
        /// outside line, named after the user whose mobile it is.
        /// </summary>
        private Party Reach(string number)
        {
            JObject user = Owner("tel1", number);
            string forward;
            if (user != null && _forwarding.TryGetValue((string)user["uID"], out forward))
                user = Owner("tel1", number = forward);
            if (user != null)
                return Desk((string)user["uID"]);
            user = Owner("mob1", number);
            Party outside = user == null ? new Party() { Name = "", Position = "", Group = "", Since = DateTime.Now } : Desk((string)user["uID"]);
            outside.UserId = null;
            outside.Number = number;
            return outside;
        }

        private JObject Owner(string phone, string number)
        {
            return Digits(number).Length == 0 ? null : _data.users.FirstOrDefault(u => Digits((string)u[phone]) == Digits(number));
        }

        private Party Desk(string userId)
        {
            JObject user = _data.FindUser(userId);
            JObject group = _data.FindGroup((int)user["gID"]);
            return new Party()
            {
                UserId = userId, Name = (string)user["uNM"], Position = (string)user["poz"] ?? "",
                Group = group == null ? "" : (string)group["gNM"], Number = (string)user["tel1"] ?? "", Since = DateTime.Now,
                RecordedSince = Authority(userId, "voiceRecord") == RecordAll ? DateTime.Now : (DateTime?)null,
            };
        }

        private Call CallOf(string callId)
        {
            Call call = FindCall(callId);
            if (call == null)
                throw new Refusal("No such call.");
            return call;
        }

        /// <summary>
        /// The call of the id, or of a call joined to it as a conference.
        /// </summary>
        private Call FindCall(string callId)
        {
            return _calls.FirstOrDefault(c => c.Id == callId || c.Joined.Contains(callId));
        }

        private Call CallOfParty(Party party)
        {
            return _calls.First(c => c.Parties.Contains(party));
        }

        /// <summary>
        /// The user's phone in a call other than a conference call being set up.
        /// </summary>
        private Party PartyOf(string userId)
        {
            return _calls.Where(c => c.ConferenceOf == null).SelectMany(c => c.Parties).FirstOrDefault(p => p.UserId == userId);
        }

        /// <summary>
        /// Tells every logged-in client of each desk phone whose state changed ({uID, telSta}). A
        /// counsellor's phone is held while its call is put through, as the MCID window reads it;
        /// a phone whose softphone signed out is unregistered.
        /// </summary>
        private void TellPhoneStates()
        {
            foreach (JObject user in _data.users)
            {
                string userId = (string)user["uID"];
                List<Party> parties = _calls.SelectMany(c => c.Parties).Where(p => p.UserId == userId).ToList();
                int state = parties.Any(p => p.Answered) ? Talking : parties.Any() ? (IsCounsellor(userId) ? Held : Ringing)
                    : _softphonesOff.Contains(userId) ? Unregistered : Idle;
                int told;
                if (_told.TryGetValue(userId, out told) ? told != state : state != Idle)
                {
                    _told[userId] = state;
                    _notify(null, NotifyPhoneStatus, new JObject(new JProperty("uID", userId), new JProperty("telSta", state)));
                }
            }
        }
        #endregion

        #region Settings

        /// <summary>
        /// Forwards the user's desk phone to a number ({act} 1, {tel}) or stops it ({act} 0).
        /// </summary>
        private JObject Forward(string userId, JObject request)
        {
            string number = (string)request["tel"];
            if ((int)request["act"] == 1)
            {
                if (Digits(number).Length == 0)
                    throw new Refusal("No number to forward to.");
                _forwarding[userId] = number;
            }
            else
            {
                _forwarding.Remove(userId);
            }
            return ForwardingInfo(userId, request);
        }

        private JObject ForwardingInfo(string userId, JObject request)
        {
            string number;
            bool active = _forwarding.TryGetValue(userId, out number);
            return new JObject(new JProperty("act", active ? 1 : 0), new JProperty("tel", number ?? ""));
        }

        /// <summary>
        /// Night duty on ({act} 1) or off (2), for a user whose authority has it (1 or 2); the
        /// next login's authority carries it.
        /// </summary>
        private JObject NightDuty(string userId, JObject request)
        {
            int act = (int)request["act"];
            if (!IsIn(Authority(userId, "nightDuty"), 1, 2) || !IsIn(act, 1, 2))
                throw new Refusal("You have no night duty.");
            SetAuthority(userId, "nightDuty", act);
            return new JObject(new JProperty("act", act));
        }

        /// <summary>
        /// Audit on ({act} 1) or off (0), for a user whose authority has it (1 or 2). The client
        /// keeps the next step: 2 (Block) while audit is on, 1 (Use) while it is off; the next
        /// login's authority carries the same.
        /// </summary>
        private JObject Audit(string userId, JObject request)
        {
            int act = (int)request["act"];
            if (!IsIn(Authority(userId, "audit"), 1, 2))
                throw new Refusal("You have no audit.");
            SetAuthority(userId, "audit", act == 1 ? 2 : 1);
            return new JObject(new JProperty("act", act));
        }

        /// <summary>
        /// The user's softphone signs in ({reqTy} 1 in its low byte, the vendor in the high byte)
        /// or out (2): out, the user's phone is unregistered. Every client of the user is told
        /// ({reqTy}, {msg}).
        /// </summary>
        private JObject Softphone(string userId, JObject request)
        {
            int type = (int?)request["reqTy"] ?? 0;
            if ((type & 0xFF) == 1)
                _softphonesOff.Remove(userId);
            else if ((type & 0xFF) == 2)
                _softphonesOff.Add(userId);
            JObject reply = new JObject(new JProperty("reqTy", type), new JProperty("msg", (string)request["msg"] ?? ""));
            _notify(userId, SoftphoneReq, reply);
            return reply;
        }

        /// <summary>
        /// A counsellor (authority counselor) takes customer calls in the MCID window.
        /// </summary>
        private bool IsCounsellor(string userId)
        {
            return Authority(userId, "counselor") == 1;
        }

        private int Authority(string userId, string name)
        {
            JToken authority = _data.FindUser(userId)["authority"] ?? _data.authority;
            return (int?)authority[name] ?? 0;
        }

        private void SetAuthority(string userId, string name, int value)
        {
            JObject user = _data.FindUser(userId);
            JObject authority = (JObject)(user["authority"] ?? _data.authority).DeepClone();
            authority[name] = value;
            user["authority"] = authority;
        }

        /// <summary>
        /// Starts a sound broadcast to the desk phones of the users named ({act} 1, {rcvIDs},
        /// {title} gives its {id}) or stops it ({act} 2, {id}).
        /// </summary>
        private JObject Broadcast(string userId, JObject request)
        {
            if ((int)request["act"] == 1)
            {
                string[] receivers = ((string)request["rcvIDs"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (!receivers.Any(id => id != userId && _data.FindUser(id) != null))
                    throw new Refusal("Choose the phones to broadcast to.");
                _broadcasts[++_lastId] = userId;
                return new JObject(new JProperty("id", _lastId));
            }
            string owner;
            long id = (long?)request["id"] ?? 0;
            if (!_broadcasts.TryGetValue(id, out owner) || owner != userId)
                throw new Refusal("No such broadcast.");
            _broadcasts.Remove(id);
            return new JObject();
        }
        #endregion

        #region Call history

        /// <summary>
        /// Writes the call to the user's history (003 CallData): the other side, when and how long
        /// the two talked (from the later of the two phones' answers),
        /// read (0 for a missed call), memo and who answered in the user's place.
        /// </summary>
        private JObject History(Party party, Party other, Call call, int type, Party pickup)
        {
            JObject record = new JObject(
                new JProperty("callSeq", ++_lastId), new JProperty("callType", type), new JProperty("callId", call.Id),
                new JProperty("userId", other.UserId ?? ""), new JProperty("userType", other.UserId == null ? 0xFF : 1),
                new JProperty("userName", other.Name), new JProperty("userPosition", other.Position ?? ""),
                new JProperty("phoneNumber", other.Number), new JProperty("isRead", type == Missed ? 0 : 1),
                new JProperty("date", party.Since.ToString("yyyyMMddHHmmss")),
                new JProperty("duration", type == Missed ? "" : (other.Answered ? DateTime.Now - new DateTime(Math.Max(party.Since.Ticks, other.Since.Ticks)) : TimeSpan.Zero).ToString(@"hh\:mm\:ss")), new JProperty("memo", party.Memo ?? ""),
                new JProperty("pickupUserId", pickup == null ? "" : pickup.UserId), new JProperty("pickupUserName", pickup == null ? "" : pickup.Name),
                new JProperty("pickupUserPosition", pickup == null ? "" : pickup.Position), new JProperty("pickupPhoneNumber", pickup == null ? "" : pickup.Number));
            Calls(party.UserId).Insert(0, record);
            return record;
        }

        private List<JObject> Calls(string userId)
        {
            List<JObject> calls;
            if (!_history.TryGetValue(userId, out calls))
                _history[userId] = calls = new List<JObject>();
            return calls;
        }

        /// <summary>
        /// The user's calls newest first ({callType} 4 for all, {readMode} 1 unread, 2 read, 3
        /// both (All, NEWEST), days sDate to eDate, search schType 4 memo, 5 number, others the name, in flt;
        /// curCnt calls skipped, reqCnt given) as {calls}.
        /// </summary>
        private JObject CallList(string userId, JObject request)
        {
            int type = (int)request["callType"], readMode = (int)request["readMode"], search = (int?)request["schType"] ?? 0;
            string from = (string)request["sDate"], to = (string)request["eDate"], filter = (string)request["flt"] ?? "";
            IEnumerable<JObject> calls = Calls(userId).Where(c => type == 4 || (int)c["callType"] == type)
                .Where(c => readMode != 1 && readMode != 2 || (int)c["isRead"] == readMode - 1)
                .Where(c => string.IsNullOrEmpty(from) || string.CompareOrdinal(((string)c["date"]).Substring(0, 8), from) >= 0)
                .Where(c => string.IsNullOrEmpty(to) || string.CompareOrdinal(((string)c["date"]).Substring(0, 8), to) <= 0)
                .Where(c => search == 0 || ((string)c[search == 4 ? "memo" : search == 5 ? "phoneNumber" : "userName"]).Contains(filter))
                .Skip((int?)request["curCnt"] ?? 0);
            int count = (int?)request["reqCnt"] ?? 0;
            return new JObject(new JProperty("calls", new JArray(count > 0 ? calls.Take(count) : calls)));
        }

        /// <summary>
        /// Sets the memo of the user's call ({cId}, {memo} gives its {callSeq, callType, memo}).
        /// </summary>
        private JObject Memo(string userId, JObject request)
        {
            JObject call = Calls(userId).FirstOrDefault(c => (string)c["callId"] == (string)request["cId"]);
            if (call == null)
                throw new Refusal("No such call in your history.");
            call["memo"] = (string)request["memo"] ?? "";
            return new JObject(new JProperty("callSeq", call["callSeq"]), new JProperty("callType", call["callType"]), new JProperty("memo", call["memo"]));
        }

        /// <summary>
        /// The MCID window's memo ({cId}, {memo}): kept for the user's history while the call
        /// lasts, else set as Memo sets it.
        /// </summary>
        private JObject McidMemo(string userId, JObject request)
        {
            Party party = FindCall((string)request["cId"])?.Parties.FirstOrDefault(p => p.UserId == userId);
            if (party == null)
                return Memo(userId, request);
            party.Memo = (string)request["memo"];
            return new JObject(new JProperty("cId", request["cId"]), new JProperty("memo", party.Memo));
        }

        /// <summary>
        /// Marks one missed call read ({mode} 0, {cId} its callSeq) or all of them ({mode} 1).
        /// </summary>
        private JObject ReadMissedCalls(string userId, JObject request)
        {
            long seq = (long?)request["cId"] ?? 0;
            foreach (JObject call in Calls(userId).Where(c => (int)c["callType"] == Missed && ((int)request["mode"] == 1 || (long)c["callSeq"] == seq)))
                call["isRead"] = 1;
            return new JObject();
        }

        /// <summary>
        /// Deletes the chosen calls ({delType} 1, {callSeq} comma-joined) or all calls of the
        /// kind ({delType} 2, {callType}).
        /// </summary>
        private JObject DeleteCalls(string userId, JObject request)
        {
            int type = (int)request["callType"];
            string[] seqs = ((string)request["callSeq"] ?? "").Split(',');
            Calls(userId).RemoveAll(c => (int)request["delType"] == 2 ? type == 4 || (int)c["callType"] == type : seqs.Contains((string)c["callSeq"]));
            return new JObject();
        }
        #endregion

        private static bool IsIn(int value, int first, int second)
        {
            return value == first || value == second;
        }

        private static string Digits(string number)
        {
            return new string((number ?? "").Where(char.IsDigit).ToArray());
        }

        private static void Element(StringBuilder xml, string name, string value)
        {
            xml.AppendFormat("<{0}>{1}</{0}>", name, SecurityElement.Escape(value ?? ""));
        }

        /// <summary>
        /// A request the PBX refuses; its message goes back to the client.
        /// </summary>
        public sealed class Refusal : Exception
        {
            public Refusal(string message)
                : base(message)
            {
            }
        }

        /// <summary>
        /// A call: the phones in it, the call a conference call being set up is for, and the
        /// conference calls joined to it, whose ids stay the call's.
        /// </summary>
        private sealed class Call
        {
            public string Id;
            public readonly List<string> Joined = new List<string>();
            public readonly List<Party> Parties = new List<Party>();
            public Call ConferenceOf;
            public Party LastLeft;

            /// <summary>
            /// Who a phone talks to: the caller for the called side, the called side for the
            /// caller; the last to leave when the phone is alone.
            /// </summary>
            public Party Other(Party party)
            {
                return Parties.FirstOrDefault(p => p != party && (p.Placed || party.Placed))
                    ?? Parties.FirstOrDefault(p => p != party) ?? LastLeft ?? party;
            }
        }

        /// <summary>
        /// A phone in a call: a user's desk phone (UserId) or an outside line (no UserId).
        /// </summary>
        private sealed class Party
        {
            public string UserId, Name, Position, Group, Number, Memo;
            public bool Placed, Answered;
            public DateTime Since;
            public DateTime? RecordedSince;
        }
    }
}
