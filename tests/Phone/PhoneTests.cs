using System;
using System.Collections.Concurrent;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Biz;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.MessengerServer;
using Dorverix.CafeMessenger.UnifiedBox;
using Newtonsoft.Json.Linq;
using Xunit;
using static CafeMessenger.Tests.ProgramRun;

namespace CafeMessenger.Tests.Phone
{
    /// <summary>
    /// The phone jobs through CafeCommand, one client per user as SystemLoader joins it, against
    /// the messenger server stand-in and its PBX on a free 127.0.0.1 port. The users' desk phones
    /// are their extensions: kim 1000, lee 1001, park 1002 (lee and park share a group), choi 1003,
    /// jung 1004 (a counsellor, whose calls are all recorded).
    /// </summary>
    public class PhoneTests : ServerRun
    {
        /// <summary>
        /// Dials the number from the caller's desk phone; the call's id.
        /// </summary>
        private string Dial(CafeCommand caller, string number)
        {
            var dialled = On<PhoneEventArgs>(h => caller.PhoneCallCompleted += h);
            caller.PhoneCall(this, number);
            PhoneEventArgs call = Next(dialled);
            Assert.True(call.Success, call.ErrorMessage);
            return call.CallID;
        }

        private void Answer(CafeCommand called, string callId)
        {
            var answered = On<PhoneEventArgs>(h => called.AnswerCallCompleted += h);
            called.AnswerCall(this, callId);
            Assert.True(Next(answered).Success);
        }

        private CallListEventArgs CallList(CafeCommand command, CallType type, ReadMode readMode)
        {
            var lists = new BlockingCollection<CallListEventArgs>();
            command.GetCallList(this, lists.Add, type, readMode, DateTime.Today.AddDays(-7), DateTime.Today, 0, 25, 0, "");
            return Next(lists);
        }

        [Fact]
        public void Dial_RingsTheCalledDeskPhone_AndItsUserGetsTheCallersId()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee");
            var callerIds = On<CallerIdEventArgs>(h => lee.NotifyCallerId += h);
            var phones = On<PhoneStatusEventArgs>(h => kim.PhoneStatusChanged += h);

            Assert.False(string.IsNullOrEmpty(Dial(kim, "1001")));

            CallerIdEventArgs callerId = Next(callerIds);
            Assert.Equal("KIM", callerId.UserId);
            Assert.Equal("Kim Minsu", callerId.UserName);
            Assert.Equal("Dorverix", callerId.GroupName);
            Assert.Equal("Director", callerId.Position);
            Assert.Equal("1000", callerId.Number);
            PhoneStatusEventArgs[] states = { Next(phones), Next(phones) };
            Assert.Contains(states, s => s.UserId == "LEE" && s.Status == PhoneStatusType.Ring);
            Assert.Contains(states, s => s.UserId == "KIM" && s.Status == PhoneStatusType.Active);
        }

        [Fact]
        public void HangUp_BeforeTheAnswer_GivesTheCalledUserAMissedCall()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee");
            var missed = On<MissedCallEventArgs>(h => lee.NotifyMissedCall += h);
            var hungUp = On<PhoneEventArgs>(h => kim.HangUpCompleted += h);

            kim.HangUp(this, Dial(kim, "1001"));

            Assert.True(Next(hungUp).Success);
            MissedCallEventArgs call = Next(missed);
            Assert.Equal("KIM", call.SenderId);
            Assert.Equal("Kim Minsu", call.SenderName);
            Assert.Equal("1000", call.SenderTel);
            Assert.Equal("Dorverix", call.SenderGroup);
            Assert.Equal("", call.PickupId);
        }

        [Fact]
        public void CallHistory_ShowsTheCallToBothUsers_WithTheMemoSet_AndReadMarksTheMissedCallsRead()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee");
            var missed = On<MissedCallEventArgs>(h => lee.NotifyMissedCall += h);
            string callId = Dial(kim, "1001");
            kim.HangUp(this, callId);
            Next(missed);

            CallData sent = Assert.Single(CallList(kim, CallType.All, ReadMode.All).CallList);
            Assert.Equal(CallType.OutBound, sent.callType);
            Assert.Equal("LEE", sent.userId);
            Assert.Equal("1001", sent.phoneNumber);
            CallData missedCall = Assert.Single(CallList(lee, CallType.Missed, ReadMode.NoneRead).CallList);
            Assert.Equal(callId, missedCall.callId);
            Assert.Equal("Kim Minsu", missedCall.userName);
            Assert.Equal(0, missedCall.isRead);

            var memos = On<CommandEventArgs>(h => lee.CallMemoModifyCompleted += h);
            lee.SetCallMemo(this, callId, "call back after lunch");
            CallMemoModifyEventArgs memo = Assert.IsType<CallMemoModifyEventArgs>(Next(memos));
            Assert.Equal(missedCall.callSeq, memo.CallSeq);
            Assert.Equal("call back after lunch", memo.Memo);
            Assert.Equal("call back after lunch", Assert.Single(CallList(lee, CallType.All, ReadMode.All).CallList).memo);
            Assert.Equal("", Assert.Single(CallList(kim, CallType.All, ReadMode.All).CallList).memo);

            var reads = new BlockingCollection<CallEventArgs>();
            var readEvents = On<CallEventArgs>(h => lee.SetReadMissedCallCompleted += h);
            lee.SetReadMissedCall(this, reads.Add, 1, 0);
            Assert.True(Next(reads).IsAll);
            Assert.True(Next(readEvents).IsAll);
            Assert.Empty(CallList(lee, CallType.Missed, ReadMode.NoneRead).CallList);
        }

        [Fact]
        public void CallForwarding_IsSetAndReadBack_AndSendsTheCallsOn()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee"), park = LogIn("park");
            var set = On<PhoneEventArgs>(h => lee.SetCallForwardingCompleted += h);
            var info = On<PhoneEventArgs>(h => lee.GetCallForwardingInfoCompleted += h);
            var parksCallerIds = On<CallerIdEventArgs>(h => park.NotifyCallerId += h);

            lee.SetCallForwarding(this, true, "1002");
            Assert.True(Next(set).IsActive);
            lee.GetCallForwardingInfo(this);
            PhoneEventArgs forwarding = Next(info);
            Assert.True(forwarding.IsActive);
            Assert.Equal("1002", forwarding.Telephone);

            Dial(kim, "1001");
            Assert.Equal("KIM", Next(parksCallerIds).UserId);

            lee.SetCallForwarding(this, false, string.Empty);
            Assert.False(Next(set).IsActive);
            lee.GetCallForwardingInfo(this);
            Assert.False(Next(info).IsActive);
        }

        [Fact]
        public void NightDuty_IsSet_AndTheNextLoginReadsItBack()
        {
            CafeCommand choi = LogIn("choi");
            var nightDuty = On<NightDutyEventArgs>(h => choi.NightDutySetCompleted += h);
            var logouts = On<EventArgs>(h => choi.Logouted += (s, e) => h(s, e));

            choi.SetNightDuty(this, Auth_NightDuty.NightDuty, "on the phone until 22:00");
            NightDutyEventArgs set = Next(nightDuty);
            Assert.True(set.Success);
            Assert.Equal(Auth_NightDuty.NightDuty, set.NightDutyActive);
            choi.Logout(this);
            Next(logouts);

            BlockingCollection<LoginEventArgs> login = null;
            LogIn("choi", c => login = On<LoginEventArgs>(h => c.LoginSuccess += h));
            MyInfo.Instance.SetData(Next(login).Data);
            Assert.Equal(Auth_NightDuty.NightDuty, MyInfo.Instance.Auth.NightDuty);
        }

        [Fact]
        public void Audit_IsSwitchedOn_AndTheNextLoginOffersToSwitchItOff()
        {
            CafeCommand jung = LogIn("jung");
            var audits = On<PhoneEventArgs>(h => jung.SetAuditCompleted += h);
            var logouts = On<EventArgs>(h => jung.Logouted += (s, e) => h(s, e));

            jung.SetAudit(this, true);
            PhoneEventArgs audit = Next(audits);
            Assert.True(audit.Success);
            Assert.True(audit.IsActive);
            jung.Logout(this);
            Next(logouts);

            BlockingCollection<LoginEventArgs> login = null;
            LogIn("jung", c => login = On<LoginEventArgs>(h => c.LoginSuccess += h));
            MyInfo.Instance.SetData(Next(login).Data);
            Assert.Equal(Auth_Audit.Block, MyInfo.Instance.Auth.Audit);
        }

        [Fact]
        public void Pickup_ListsTheCallRingingInTheGroup_AndAnswersIt()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee"), park = LogIn("park");
            var lists = On<DataTableEventArgs>(h => park.PickupListRecevied += h);
            var picked = On<PhoneEventArgs>(h => park.CallPickupCompleted += h);
            var missed = On<MissedCallEventArgs>(h => lee.NotifyMissedCall += h);
            string callId = Dial(kim, "1001");

            park.GetCallPickupList(this);
            DataRow ringing = Assert.Single(Next(lists).Tables[0].Rows.Cast<DataRow>());
            Assert.Equal("LEE", ringing["sID"]);
            Assert.Equal("Kim Minsu", ringing["sNM"]);
            Assert.Equal(callId, ringing["cID"]);

            park.CallPickup(this, (string)ringing["sID"]);
            PhoneEventArgs pickup = Next(picked);
            Assert.True(pickup.Success);
            Assert.Equal(callId, pickup.CallID);
            Assert.Equal("PARK", Next(missed).PickupId);

            // The program keeps the id of the calls it placed only: a picked-up call is hung up without one.
            var hungUp = On<PhoneEventArgs>(h => park.HangUpCompleted += h);
            park.HangUp(this, string.Empty);
            Assert.Equal(callId, Next(hungUp).CallID);
        }

        [Fact]
        public void Pickup_WithNothingRinging_GivesTheEmptyList()
        {
            CafeCommand park = LogIn("park");
            var empty = On<EventArgs>(h => park.PickupListEmptyReceived += (s, e) => h(s, e));

            park.GetCallPickupList(this);

            Next(empty);
        }

        [Fact]
        public void Transfer_HandsTheAnsweredCallOnToAColleague()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee"), park = LogIn("park");
            var parksCallerIds = On<CallerIdEventArgs>(h => park.NotifyCallerId += h);
            var transfers = On<PhoneEventArgs>(h => lee.SetCallTransferCompleted += h);
            Answer(lee, Dial(kim, "1001"));

            lee.SetCallTransfer(this, "PARK");

            Assert.True(Next(transfers).Success);
            Assert.Equal("KIM", Next(parksCallerIds).UserId);
            // The unified box's Received page asks so.
            Assert.Equal("KIM", Assert.Single(CallList(lee, CallType.InBound, ReadMode.NEWEST).CallList).userId);
        }

        [Fact]
        public void CallToABusyPhone_LeavesAVoiceMail()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee"), choi = LogIn("choi");
            var voiceMails = On<VoiceMailEventArgs>(h => lee.AlertVoiceMail += h);
            Answer(lee, Dial(kim, "1001"));

            Dial(choi, "1001");

            VoiceMailEventArgs voiceMail = Next(voiceMails);
            Assert.Equal("1003", voiceMail.Tel);
            Assert.Equal(VoiceMailType.VMS, voiceMail.MsgType);
        }

        [Fact]
        public void Recording_AskedForInACall_SendsTheRecordingNoticeWhenStopped()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee");
            var recordings = On<VoiceRecordingEventArgs>(h => lee.NotifyVoiceRecording += h);
            string callId = Dial(kim, "1001");
            Answer(lee, callId);

            lee.VoiceRecordingAction(this, int.Parse(callId), VoiceRecordingAction.Start);
            lee.VoiceRecordingAction(this, int.Parse(callId), VoiceRecordingAction.Stop);

            VoiceRecordingEventArgs recording = Next(recordings);
            Assert.True(recording.Result);
            Assert.Equal("1000", recording.Telephone);
            Assert.EndsWith(".wav", recording.Message);
        }

        /// <summary>
        /// A receiver is added on the command thread; closing the window disposes the receivers'
        /// table, which takes its lock, so the add must not keep it while it waits on the window.
        /// </summary>
        [Fact]
        public void SoundBroadcastingWindow_AReceiverAdded_LeavesTheTableFreeForTheWindowToClose()
        {
            LoggedIn(Server.Port, "kim", main =>
            {
                frmSoundBroadcasting form = new frmSoundBroadcasting(SystemLoader.CafeCommand);
                form.Show();
                object receivers = Field<object>(form, "_handler");
                DataTable table = Field<DataTable>(receivers, "_dtUser");
                receivers.GetType().GetMethod("UserAdd", new[] { typeof(string) }).Invoke(receivers, new object[] { "LEE" });
                // The window's messages are not pumped until the add has taken the table or is done.
                for (var watch = System.Diagnostics.Stopwatch.StartNew(); table.Rows.Count == 0 && watch.Elapsed < Wait; )
                    if (Monitor.TryEnter(table)) Monitor.Exit(table); else break;
                bool free = Monitor.TryEnter(table, 2000);
                if (free) Monitor.Exit(table);
                Assert.True(free, "the add keeps the table while it waits on the window");
                Assert.True(PumpUntil(() => Field<Label>(form, "lblCount").Text.Contains("1")));
                receivers.GetType().GetMethod("UserRemoveAll").Invoke(receivers, null);
                Assert.True(PumpUntil(() => Field<Label>(form, "lblCount").Text.Contains("0")));
                form.Close();
            });
        }

        [Fact]
        public void SoundBroadcasting_StartsWithItsIdAndStops_AndWantsReceivers()
        {
            CafeCommand kim = LogIn("kim");
            var results = On<CommandEventArgs>(h => kim.SoundBroadcastingCompleted += h);

            kim.SoundBroadcasting(this, 1, "fire drill", "", 0);
            CommandEventArgs none = Next(results);
            Assert.False(none.Success);
            Assert.False(string.IsNullOrEmpty(none.ErrorMessage));

            kim.SoundBroadcasting(this, 1, "fire drill", "LEE,PARK", 0);
            CommandEventArgs started = Next(results);
            Assert.True(started.Success);
            long id = Assert.IsType<long>(started.Tag);
            kim.SoundBroadcasting(this, 2, "fire drill", "LEE,PARK", id);
            CommandEventArgs stopped = Next(results);
            Assert.True(stopped.Success);
            Assert.Null(stopped.Tag);
        }

        [Fact]
        public void Mcid_ACallToACounsellorShowsTheCallerAndTheirLastCallsWithTheMemo_AndItsTransferTakesAMemoOn()
        {
            CafeCommand kim = LogIn("kim"), jung = LogIn("jung"), park = LogIn("park");
            var mcids = On<McidEventArgs>(h => jung.McidNotify += h);
            var callerIds = On<CallerIdEventArgs>(h => jung.NotifyCallerId += h);
            var phones = On<PhoneStatusEventArgs>(h => park.PhoneStatusChanged += h);
            var memos = On<CommandEventArgs>(h => jung.McidInsertMemoCompleted += h);
            var hungUp = On<PhoneEventArgs>(h => kim.HangUpCompleted += h);

            string first = Dial(kim, "1004");
            McidInfo ringing = Next(mcids).Info;
            Assert.Equal(first, ringing.CallID);
            Assert.Equal(CallType.InBound, ringing.CallType);
            Assert.Equal(McidType.Employee, ringing.McidType);
            Assert.Equal("Kim Minsu", ringing.EmployeeInfo.Name);
            Assert.Equal("1000", ringing.EmployeeInfo.Extension);
            Assert.Empty(ringing.CallHistoryList);
            // frmNotifyMcid offers to answer an incoming call while the phone is held.
            Assert.Contains(new[] { Next(phones), Next(phones) }, s => s.UserId == "JUNG" && s.Status == PhoneStatusType.Held);
            Answer(jung, first);
            jung.McidInsertMemo(this, CommandDataType.TerminateNotifyType, first, "wants a quote", string.Empty);
            Assert.True(Next(memos).Success);
            kim.HangUp(this, first);
            Next(hungUp);

            string second = Dial(kim, "1004");
            McidCallHistoryInfo last = Assert.Single(Next(mcids).Info.CallHistoryList);
            Assert.Equal("wants a quote", last.Memo);
            Assert.Equal(CallType.Odering, last.CallType);
            Assert.Equal("1000", last.Telephone);
            Answer(jung, second);
            var transfers = On<CommandEventArgs>(h => jung.McidConsultTransferCompleted += h);
            var parksCallerIds = On<CallerIdEventArgs>(h => park.NotifyCallerId += h);
            jung.McidTransfer(this, (int)Dorverix.CafeMessenger.TransferTypes.General, "1002", second, "quote sent", null);
            Assert.True(Next(transfers).Success);
            Assert.Equal("KIM", Next(parksCallerIds).UserId);
            kim.HangUp(this, second);
            Next(hungUp);

            Assert.Equal("quote sent", Assert.Single(CallList(park, CallType.All, ReadMode.All).CallList).memo);
            Assert.Empty(callerIds);
        }

        [Fact]
        public void Softphone_SignedOutLeavesThePhoneUnregisteredUntilItSignsIn_AndTellsTheUsersClients()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee");
            var replies = On<SoftphoneEventArgs>(h => lee.SoftphoneResponse += h);
            var notices = On<SoftphoneEventArgs>(h => lee.NotifySoftphone += h);
            var phones = On<PhoneStatusEventArgs>(h => kim.PhoneStatusChanged += h);

            lee.SoftPhoneLogoutCompleted(this);

            Assert.True(Next(replies).Success);
            Assert.Equal(258, Next(notices).RequestType);
            PhoneStatusEventArgs signedOut = Next(phones);
            Assert.Equal("LEE", signedOut.UserId);
            Assert.Equal(PhoneStatusType.UnREGISTERED, signedOut.Status);
            lee.SoftPhoneLoginCompleted(this);
            Assert.Equal(257, Next(replies).RequestType);
            Assert.Equal(PhoneStatusType.Idle, Next(phones).Status);
        }

        [Fact]
        public void RandomPickup_AnswersACallRingingInTheGroup()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee"), park = LogIn("park");
            var picked = On<PhoneEventArgs>(h => park.CallRndPickupCompleted += h);
            var missed = On<MissedCallEventArgs>(h => lee.NotifyMissedCall += h);
            string callId = Dial(kim, "1001");

            park.CallRndPickup(this);

            PhoneEventArgs pickup = Next(picked);
            Assert.True(pickup.Success);
            Assert.Equal(callId, pickup.CallID);
            Assert.Equal("PARK", Next(missed).PickupId);
        }

        /// <summary>
        /// The program logged in as kim, its action handlers joined to its form, as FormsTests logs it in.
        /// </summary>
        [Fact]
        public void UserMenu_DialsTheChosenColleaguesMobile_AndAddsAnotherByConferenceCall()
        {
            CafeCommand jung = LogIn("jung");
            var mcids = On<McidEventArgs>(h => jung.McidNotify += h);
            LoggedIn(Server.Port, "kim", main =>
            {
                var dialled = On<PhoneEventArgs>(h => SystemLoader.CafeCommand.PhoneCallCompleted += h);
                UserTable users = new UserTable();
                DataRow lee = users.NewRow();
                lee[UserTable.COL_USER_ID] = "LEE";
                lee[UserTable.COL_USER_TYPE] = (byte)UserType.UcUser;
                lee[UserTable.COL_MOBI_NO1] = "010-1000-0002";
                users.Rows.Add(lee);
                UxBarItem mobile = UxBarItem.FromString(Localizer.GetString("Sid.Mnu_UCallMobile"));

                ActionManager.ActionProc(main, new ActionEventArgs(main, null, mobile, new[] { new UserInfo(lee) }));
                PhoneEventArgs call = null;
                Assert.True(PumpUntil(() => dialled.TryTake(out call)));
                Assert.Equal("010-1000-0002", call.Telephone);

                UserInfo other = new UserInfo() { ID = "JUNG", Name = "Jung Yuna", Telephone1 = "1004", Department = "Client Team" };
                ActionManager.ActionProc(main, new ActionEventArgs(main, null, "conf_call", new[] { other }));
                frmConfCallConfirm form = null;
                Assert.True(PumpUntil(() => (form = Application.OpenForms.OfType<frmConfCallConfirm>().FirstOrDefault()) != null));
                Assert.Equal("1004", form.Telephone);
                ((Button)form.Controls.Find("btnConfCallRequest", true).Single()).PerformClick();
                McidEventArgs ringing = null;
                Assert.True(PumpUntil(() => mcids.TryTake(out ringing)));
                Answer(jung, ringing.Info.CallID);
                Assert.True(PumpUntil(() => !string.IsNullOrEmpty(form.CallID)));
                ((Button)form.Controls.Find("btnConfCallStart", true).Single()).PerformClick();
                Assert.True(PumpUntil(() => form.IsDisposed));
            });
        }

        /// <summary>
        /// Kim has no call to add anyone to, so the conference request is refused; with the phone
        /// still idle, the request button comes back for another try.
        /// </summary>
        [Fact]
        public void ConferenceCall_RefusedRequest_CanBeAskedAgain()
        {
            LoggedIn(Server.Port, "kim", main =>
            {
                UserInfo other = new UserInfo() { ID = "JUNG", Name = "Jung Yuna", Telephone1 = "1004", Department = "Client Team" };
                ActionManager.ActionProc(main, new ActionEventArgs(main, null, "conf_call", new[] { other }));
                frmConfCallConfirm form = null;
                Assert.True(PumpUntil(() => (form = Application.OpenForms.OfType<frmConfCallConfirm>().FirstOrDefault()) != null));
                Button request = (Button)form.Controls.Find("btnConfCallRequest", true).Single();
                bool told = false;
                Settings.Messenger.WhenShown<DevExpress.XtraEditors.XtraMessageBoxForm>(box => { told = true; box.DialogResult = DialogResult.OK; });
                request.PerformClick();
                Assert.True(PumpUntil(() => told && request.Enabled));
                form.Close();
            });
        }

        /// <summary>
        /// Kim asks to be told when Lee, who is on a call, is free for one: the notice waits for
        /// Lee's hang-up (the monitor looks every 5 s).
        /// </summary>
        [Fact]
        public void AvailableAlarm_ForACall_ComesWhenTheWatchedUserHangsUp()
        {
            CafeCommand lee = LogIn("lee");
            LoggedIn(Server.Port, "kim", main =>
            {
                SystemLoader.CafeCommand.GetUserList(main, GroupType.Company, 23, false);
                Assert.True(PumpUntil(() => DataManager.GetUserInfo("LEE") != null));
                string callId = Dial(lee, "1002");
                Assert.True(PumpUntil(() => DataManager.GetStatusValue("LEE").PhoneStatus == PhoneStatusType.Active));

                AlarmMonitor.Add("LEE", false, true);
                Assert.False(PumpUntil(() => Application.OpenForms.OfType<frmUseableAlarm>().Any()));
                lee.HangUp(this, callId);
                frmUseableAlarm alarm = null;
                Assert.True(PumpUntil(() => (alarm = Application.OpenForms.OfType<frmUseableAlarm>().FirstOrDefault()) != null));
                alarm.Close();
            });
        }

        /// <summary>
        /// Delete all asks first; Esc on the question keeps the reservations.
        /// </summary>
        [Fact]
        public void ReservationList_DeleteAllDeclined_KeepsTheReservations()
        {
            LoggedIn(Server.Port, "kim", main =>
            {
                CallReserveScheduler scheduler = SystemLoader.CallReserveScheduler;
                try
                {
                    scheduler.Add(new CallReserveInfo() { ReserveTime = "2030-01-02 09:30", TelNumber = "1003" });
                    ActionManager.ActionProc(main, new ActionEventArgs(main, null, "call_reserve_list", null));
                    frmCallReserveList list = null;
                    Assert.True(PumpUntil(() => (list = Application.OpenForms.OfType<frmCallReserveList>().FirstOrDefault()) != null));
                    bool asked = false;
                    Settings.Messenger.WhenShown<DevExpress.XtraEditors.XtraMessageBoxForm>(box => { asked = true; ((Button)box.CancelButton).PerformClick(); });
                    Settings.Messenger.Click(list.Controls.Find("btnDelAll", true).Single());
                    Assert.True(asked);
                    Assert.Equal(1, scheduler.CallReserveDt.Rows.Count);
                    list.Close();
                }
                finally
                {
                    scheduler.RemoveAll();
                    File.Delete(scheduler.CallReserveFilePath);
                }
            });
        }

        /// <summary>
        /// Delete all on a call history page asks to delete the calls of the dates its list shows.
        /// </summary>
        [Theory]
        [InlineData(UnifiedBoxPages.MissedCall, "callMissedHistoryBox")]
        [InlineData(UnifiedBoxPages.AllCall, "callAllHistoryBox")]
        [InlineData(UnifiedBoxPages.RecvCall, "callRecvHistoryBox")]
        [InlineData(UnifiedBoxPages.SendCall, "callSendHistoryBox")]
        public void CallHistoryPage_DeleteAll_DeletesTheDatesTheListShows(UnifiedBoxPages page, string field)
        {
            // lee's desk phone answers a call from kim, calls kim, and misses a call from kim.
            string Desk(string user, uint code, string name, string value) => (string)Server.Pbx.Run(code, user, new JObject(new JProperty(name, value)))["cId"];
            string call = Desk("KIM", Pbx.PhoneCall, "tel", "1001");
            Desk("LEE", Pbx.AnswerCall, "cId", call);
            Desk("KIM", Pbx.HangUp, "cId", call);
            Desk("LEE", Pbx.HangUp, "cId", Desk("LEE", Pbx.PhoneCall, "tel", "1000"));
            Desk("KIM", Pbx.HangUp, "cId", Desk("KIM", Pbx.PhoneCall, "tel", "1001"));
            string deleted = null;
            var delete = Server.Handlers[Pbx.CallDelete];
            Server.Handlers[Pbx.CallDelete] = (session, request, body) => { deleted = body; delete(session, request, body); };
            LoggedIn(Server.Port, "lee", main =>
            {
                using (frmUnifiedBox box = new frmUnifiedBox(page, null))
                {
                    box.Show();
                    UnifiedBoxSearchBar search = Field<UnifiedBoxControlBase>(box, field).searchBar;
                    Assert.True(PumpUntil(() => search.BtnAllDel.Enabled), "no call listed");
                    // Yes to the question, then OK to the message that the delete is done.
                    bool done = false;
                    Settings.Messenger.WhenShown(f => f.GetType().Name == "MessageBoxForm", f =>
                    {
                        f.DialogResult = DialogResult.Yes;
                        Settings.Messenger.WhenShown(g => g != f && g.GetType().Name == "MessageBoxForm", g => { g.BeginInvoke(new MethodInvoker(() => g.DialogResult = DialogResult.OK)); done = true; });
                    });
                    Settings.Messenger.Click(search.BtnAllDel);
                    Assert.True(PumpUntil(() => done), "the delete was not done");
                    JObject range = JObject.Parse(deleted);
                    Assert.Equal(new[] { search.SearchStartDate.ToString("yyyyMMdd"), search.SearchEndDate.ToString("yyyyMMdd") }, new[] { (string)range["sDate"], (string)range["eDate"] });
                }
            });
        }

        [Fact]
        public void CallHistory_TypeColumn_NamesEachKindOfCall()
        {
            string[] texts = new[] { CallType.OutBound, CallType.InBound, CallType.Missed }
                .Select(Dorverix.CafeMessenger.UnifiedBox.UnifiedBoxUtils.getCallTypeToString).ToArray();

            Assert.DoesNotContain("", texts);
            Assert.Equal(3, texts.Distinct().Count());
        }

        [Theory]
        [InlineData("01010000001", true, '0', MobileNumDisplayType.HyphenIn, "010-1000-0001", CoreUtils.PhoneType.MobilePhone)]
        [InlineData("010-1000-0001", true, '0', MobileNumDisplayType.Global, "+82-10-1000-0001", CoreUtils.PhoneType.MobilePhone)]
        [InlineData("0212345678", true, '0', MobileNumDisplayType.HyphenIn, "02-1234-5678", CoreUtils.PhoneType.LocalPhone)]
        [InlineData("031-123-4567", true, '0', MobileNumDisplayType.HyphenIn, "031-123-4567", CoreUtils.PhoneType.LocalPhone)]
        [InlineData("07012345678", true, '0', MobileNumDisplayType.HyphenIn, "070-1234-5678", CoreUtils.PhoneType.HiTalk)]
        [InlineData("15881234", true, '0', MobileNumDisplayType.HyphenIn, "1588-1234", CoreUtils.PhoneType.Number)]
        [InlineData("5551234", true, '0', MobileNumDisplayType.HyphenIn, "555-1234", CoreUtils.PhoneType.DirectPhone)]
        [InlineData("1001", true, '0', MobileNumDisplayType.HyphenIn, "1001", CoreUtils.PhoneType.InLine)]
        [InlineData("901012345678", false, '9', MobileNumDisplayType.HyphenIn, "9-010-1234-5678", CoreUtils.PhoneType.MobilePhone)]
        [InlineData("ext. 12", true, '0', MobileNumDisplayType.HyphenIn, "ext. 12", CoreUtils.PhoneType.Etc)]
        public void ConvertPhoneNumber_HyphenatesByTheKindOfNumber(string number, bool isKorea, char prefix, MobileNumDisplayType display, string shown, CoreUtils.PhoneType kind)
        {
            CoreUtils.PhoneType type = CoreUtils.PhoneType.Etc;
            Assert.Equal(shown, CoreUtils.ConvertPhoneNumber(number, isKorea, prefix, display, ref type));
            Assert.Equal(kind, type);
        }

        [Fact]
        public void Reservation_FiresInItsMinuteOnly()
        {
            if (DateTime.Now.Second >= 58)
                Thread.Sleep(3000);
            var scheduler = new CallReserveScheduler() { CallReserveFilePath = Path.GetTempFileName() };
            scheduler.Add(new CallReserveInfo() { ReserveTime = DateTime.Now.ToString(CallReserveInfo.ReserveTimeFormat), TelNumber = "1002" });
            // A reservation's sno is the time of its adding to the millisecond.
            Thread.Sleep(2);
            scheduler.Add(new CallReserveInfo() { ReserveTime = DateTime.Now.AddMinutes(1).ToString(CallReserveInfo.ReserveTimeFormat), TelNumber = "1001", Memo = "quarterly report" });
            var raised = On<CallReserveRaiseEventArgs>(h => scheduler.CallReserveRaiseEvent += h);

            scheduler.ScheduleCheckStart();

            // The first check is at the next minute's start.
            CallReserveRaiseEventArgs check;
            Assert.True(raised.TryTake(out check, TimeSpan.FromSeconds(62)));
            CallReserveInfo due = Assert.Single(check.CallReserveList);
            scheduler.ScheduleCheckStop();
            Assert.True(check.RaiseTime.Second < 2);
            File.Delete(scheduler.CallReserveFilePath);
            Assert.Equal("1001", due.TelNumber);
            Assert.Equal("quarterly report", due.Memo);
        }

        [Fact]
        public void Reservations_AreKeptInTheUsersFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "_CallReserve.dat");
            try
            {
                var scheduler = new CallReserveScheduler() { CallReserveFilePath = file };
                scheduler.Add(new CallReserveInfo() { ReserveTime = "2030-01-02 09:30", TelNumber = "1003", Memo = "contract", UserId = "choi", UserName = "Choi Hyun" });

                var loaded = new CallReserveScheduler() { CallReserveFilePath = file };
                loaded.LoadCallReserve();

                CallReserveInfo info = new CallReserveInfo(Assert.Single(loaded.CallReserveDt.Rows.Cast<DataRow>()));
                Assert.Equal("2030-01-02 09:30", info.ReserveTime);
                Assert.Equal("1003", info.TelNumber);
                Assert.Equal("choi", info.UserId);
                Assert.Equal("Choi Hyun", info.UserName);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
