/*
 * Turns pushed events (caller ID, messages, voice mail, eFax, missed calls, voice recordings,
 * unified alarms, finished file downloads and MCID) into popup windows on the UI thread, often
 * with a sound. Handlers that can fire off the UI thread re-enter themselves through
 * control.Invoke or BeginInvoke and return, so their body runs once on the UI thread. Most popups
 * pass through SetNotifyWindow before Show: it gives each an id, a stack slot from its index in
 * NotifyFormIdList and a subscription to NotifyFormChanged. NotifyFormClosed undoes this and
 * raises NotifyFormChanged so the other popups move up. Initialize must run before events arrive,
 * LoginSuccess starts call-reserve alarms, and a disconnect closes the tracked popups.
 */
namespace Dorverix.CafeMessenger.Manager
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Dorverix.CafeMessenger;
    using Dorverix.CafeMessenger.Biz;
    using Dorverix.CafeMessenger.Commands;
    using Dorverix.CafeMessenger.Commands.Events;
    using Dorverix.CafeMessenger.Core;
    using Dorverix.CafeMessenger.Core.Net;
    using Dorverix.CafeMessenger.Data;
    using Dorverix.CafeMessenger.Data.FileInfo;
    using Dorverix.CafeMessenger.Data.Info;
    using Dorverix.CafeMessenger.JsonSerializableData;
    using Dorverix.CafeMessenger.Manager.ExternalLink;
    using Dorverix.Windows.Forms;

    /// <summary>
    /// 알림 처리 담당 클래스 (Phone/Message/EFax/File/VoiceRecord)
    /// </summary>
    internal class NotifyActionHandler : BaseActionHandler
    {
        #region Event
        /// <summary>
        /// Raised by NotifyFormClosed after a popup leaves, so each popup subscribed in
        /// SetNotifyWindow runs its ResetLocation and moves to its new slot.
        /// </summary>
        public static event EventHandler NotifyFormChanged;
        #endregion Event

        #region Member Field

        /// <summary>
        /// Every popup placed by SetNotifyWindow, in opening order; NotifyFormClosed removes it
        /// again and a disconnect closes the rest.
        /// </summary>
        private static List<SkinNotifyForm> notifyForms = new List<SkinNotifyForm>();

        /// <summary>
        /// Download popups, added after Show and removed by each form's own FormClosed handler; the
        /// key is the form's Name as it stands after SetNotifyWindow.
        /// </summary>
        private static Dictionary<string, frmNotifyDownload> downForms = new Dictionary<string, frmNotifyDownload>();

        /// <summary>
        /// Counter behind DownloadFormsId; it is pre-incremented, so the first name handed out is
        /// "dn1".
        /// </summary>
        private static int downFormId = 0;

        /// <summary>
        /// Created on first use by NotifyFormIdList.
        /// </summary>
        private static List<int> idList;

        /// <summary>
        /// The single missed-call popup; while it is still active, later missed calls rewrite its
        /// text instead of opening another window.
        /// </summary>
        private static frmNotifyMissedCall frmMissedCall;

        /// <summary>
        /// Created at the end of Initialize; its constructor hooks the MCID event.
        /// </summary>
        private McidHandler mcidHandler;

        #endregion Member Field

        #region Information Property

        /// <summary>
        /// Its FileDownloadCompleted event feeds the download popups.
        /// </summary>
        private static ITransmitManager FileManager { get { return SystemLoader.FileManager; } }

        #endregion Information Property

        #region Variable Property

        /// <summary>
        /// Ids of open placed popups in the order they opened; a popup's index here is the slot
        /// passed to GetWindowLocation, so closing one moves every later popup down by one.
        /// </summary>
        public static List<int> NotifyFormIdList
        {
            get
            {
                if (idList == null)
                {
                    idList = new List<int>();
                }
                return idList;
            }
        }

        /// <summary>
        /// Each read advances the counter, so two reads give two names, e.g. "dn1" then "dn2".
        /// </summary>
        private static string DownloadFormsId { get { return "dn" + (++downFormId); } }

        #endregion Variable Property

        #region MCID 관련 핸들러 클래스

        /// <summary>
        /// Keeps at most one MCID popup open, replacing the current one unless the new event
        /// repeats it exactly.
        /// </summary>
        internal class McidHandler
        {
            private frmNotifyMcid _dorrodorNotifyMcid;
            
            public McidHandler()
            {
                Command.McidNotify += DORRODOR_McidNotify;
            }

            /// <summary>
            /// Runs for every MCID event once the handler exists; the AlertCall setting is checked
            /// before any thread switch, so a disabled setting costs no Invoke.
            /// </summary>
            private void DORRODOR_McidNotify(object sender, McidEventArgs e)
            {
                if (SystemLoader.Environment.Phone.AlertCall == false) { return; }

                // Invoke waits for the UI thread, then the return stops the original call from
                // running the body a second time.
                if (control.InvokeRequired == true)
                {
                    control.Invoke(new EventHandler<McidEventArgs>(DORRODOR_McidNotify), sender, e);
                    return;
                }

                // An event is a repeat only when call id, call type, MCID type and telephone all
                // match the open popup. Because the reference is cleared on FormClosed, the same
                // call shows again after the user has closed its popup.
                if (_dorrodorNotifyMcid != null && _dorrodorNotifyMcid.Info.CallID == e.Info.CallID && _dorrodorNotifyMcid.Info.CallType == e.Info.CallType
                    && _dorrodorNotifyMcid.Info.McidType == e.Info.McidType && _dorrodorNotifyMcid.Info.Telephone == e.Info.Telephone)
                {
                    // 동일하다면 Return
                    return;
                }

                // An older popup still on screen is closed first, so only the newest MCID is
                // visible.
                if (ClientUtils.CheckIsActiveForm(_dorrodorNotifyMcid))
                {
                    _dorrodorNotifyMcid.Close();
                    _dorrodorNotifyMcid = null;
                }

                // Errors from building or showing the popup are logged and swallowed, so one bad
                // event does not stop later ones.
                try
                {
                    _dorrodorNotifyMcid = new frmNotifyMcid(e.Info);
                    _dorrodorNotifyMcid.Show();
                    _dorrodorNotifyMcid.FormClosed += new FormClosedEventHandler(_dorrodorNotifyMcid_FormClosed);
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR("{0} Mcid Notification Fail {1}",
                        "NotifyActionHandler.MCIDService.DORRODOR_McidNotfy", ex);
                }
            }

            /// <summary>
            /// Clearing the reference keeps the next event from being compared with, or closing, a
            /// window that is already gone.
            /// </summary>
            private void _dorrodorNotifyMcid_FormClosed(object sender, FormClosedEventArgs e)
            {
                _dorrodorNotifyMcid = null;
            }
        }

        #endregion MCID 관련 핸들러 클래스

        #region 초기화 함수

        /// <summary>
        /// Notify 관련 핸들러 초기화
        /// </summary>
        public override void Initialize()
        {
            // CallerId
            Command.NotifyCallerId += NotifyCallerId;
            // Message
            Command.NotifyMessage += AlertMessage;
            // VoiceMail
            Command.AlertVoiceMail += AlertVoiceMail;
            // eFAX
            Command.NotifyEFax += NotifyEFax;
            // NotifyLogin
            Command.NotifyLogin += NotifyLogin;
            // MissedCall
            Command.NotifyMissedCall += NotifyMissedCall;
            // VoiceRecordResult
            Command.NotifyVoiceRecording += NotifyVoiceRecording;
            // NotifyUnifiedAlarm
            Command.NotifyUnifiedAlarm += NotifyUnifiedAlarm;
            // File Notify
            FileManager.FileDownloadCompleted += FileDownloadCompleted;

            ((CommandBase)Command).CommandClient.Disconnected += CommandClient_Disconnected;

            // Built after the other subscriptions; without it no MCID popup ever appears.
            mcidHandler = new McidHandler();
        }
        #endregion 초기화 함수

        /// <summary>
        /// The reserve file is per user, e.g. ID "u01" gives SettingPath + "u01_CallReserve.dat".
        /// The handler is removed before it is added, so repeated logins leave one subscription:
        /// delegates on the same method and target compare equal, and removing an absent one does
        /// nothing.
        /// </summary>
        public override void LoginSuccess()
        {
            // Callreserve 
            SystemLoader.CallReserveScheduler.CallReserveFilePath = CoreUtils.SettingPath + string.Format("{0}_CallReserve.dat", MyInfo.Instance.ID);
            SystemLoader.CallReserveScheduler.LoadCallReserve();
            SystemLoader.CallReserveScheduler.CallReserveRaiseEvent -= new EventHandler<CallReserveRaiseEventArgs>(CallReserveRaise);
            SystemLoader.CallReserveScheduler.CallReserveRaiseEvent += new EventHandler<CallReserveRaiseEventArgs>(CallReserveRaise);
            SystemLoader.CallReserveScheduler.ScheduleCheckStart();
        }

        /// <summary>
        /// Shows one alarm window per due call reservation, but only for users with outbound-call
        /// permission.
        /// </summary>
        private void CallReserveRaise(object sender, CallReserveRaiseEventArgs e)
        {
            if (MyInfo.Instance.Auth.CallOutbound == false)
            {
                return;
            }

            // A null or empty list ends here, before any thread switch is made.
            if (e.CallReserveList == null || e.CallReserveList.Length == 0)
            {
                return;
            }

            // Posted back asynchronously, so the scheduler does not wait for the windows to open.
            if (control.InvokeRequired)
            {
                BeginInvoke(new EventHandler<CallReserveRaiseEventArgs>(CallReserveRaise), sender, e);
                return;
            }

            // These alarms do not go through SetNotifyWindow, so they are not stacked, not in
            // notifyForms and not closed on disconnect.
            foreach (CallReserveInfo info in e.CallReserveList)
            {
                frmCallReserveAlarm frm = new frmCallReserveAlarm(info);
                frm.Show();
                ClientUtils.BringToFront(frm.Handle);
            }
        }

        #region Properties - CommandClient의 DisConnect 발생시

        /// <summary>
        /// Closes every tracked popup when the command connection drops and stops call-reserve
        /// alarms until the next LoginSuccess.
        /// </summary>
        private void CommandClient_Disconnected(object sender, EventArgs e)
        {
            // If control is already disposed, no Invoke is tried and the cleanup runs on the
            // calling thread. If the Invoke fails, the failure is logged and that call skips the
            // cleanup.
            if (control.IsDisposed == false && control.InvokeRequired == true)
            {
                try
                {
                    control.Invoke(new EventHandler(CommandClient_Disconnected), sender, e);
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR("[NotifyActionHandler.CommandClient_Disconnected] " + ex.ToString());
                }
                return;
            }

            // A closed popup leaves its list (FormClosed), so copies of the lists are walked.
            foreach (var item in notifyForms.ToArray())
            {
                item.Close();
            }
            // Drops any entry still left after the closes.
            notifyForms.Clear();

            // Download popups also went through SetNotifyWindow, so the first loop may already
            // have closed them and their FormClosed handler removed them; this loop closes any
            // that remain.
            foreach (var item in new List<frmNotifyDownload>(downForms.Values))
            {
                item.Close();
            }
            downForms.Clear();

            // The missed-call popup is a placed popup too; clearing the reference makes the next
            // missed call build a fresh window.
            if (frmMissedCall != null)
            {
                frmMissedCall.Close();
                frmMissedCall = null;
            }

            // Equal-delegate removal undoes the subscription made in LoginSuccess.
            SystemLoader.CallReserveScheduler.CallReserveRaiseEvent -= new EventHandler<CallReserveRaiseEventArgs>(CallReserveRaise);
        }
        #endregion Properties - CommandClient의 DisConnect 발생시

        #region CallNotifyChatting - Message/GroupTalk/File/EFax 를 수신받기 위해 호출하는 읽지않은 메시지
        /// <summary>
        /// One counter for every placed popup id, pre-incremented, so the first id is 1 and ids are
        /// not reused while the process runs.
        /// </summary>
        internal static int GetNotifyFormNewId()
        {
            return ++id;
        }

        static int id = 0;
        /// <summary>
        /// 알림 메시지 입력시 호출
        /// [Message/GroupTalk/File/EFax 를 수신받기 위해 호출하는 읽지않은 메시지]
        /// </summary>
        /// <param name="owner">보내는 폼</param>
        /// <param name="param">제목, 메시지</param>
        public static void CallNotifyChatting(Control owner, params string[] param)
        {
            // Goes through ActionManager rather than opening the popup directly; the "notify_chat"
            // key matches the case in InternalProc, which calls NotifyChatting, and that method
            // reads the params array from e.Tag as header, then message.
            UxBarItem barItem = new UxBarItem("control", "notify_chat", "notify_chat");
            ActionEventArgs e = new ActionEventArgs(control, owner, barItem, param);
            ActionManager.ActionProc(control, e);
        }
        #endregion CallNotifyChatting - Message/GroupTalk/File/EFax 를 수신받기 위해 호출하는 읽지않은 메시지

        #region NotifyCallerId - CallerId수신시 호출
        /// <summary>
        /// CallerId수신시 호출되었을 처리 함수
        /// </summary>
        private static void NotifyCallerId(object sender, CallerIdEventArgs e)
        {
            // Caller-ID popups are off entirely when the phone AlertCall setting is false.
            if (SystemLoader.Environment.Phone.AlertCall == false) { return; }

            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<CallerIdEventArgs>(NotifyCallerId), sender, e);
                return;
            }

            // The form is placed before its text is set and before Show.
            frmNotifyCallerId frm = new frmNotifyCallerId();

            SetNotifyWindow(frm);
            string convertPhoneNumber = ClientUtils.ConvertPhoneNumberFullMode(e.Number);
            // Name and position are joined by one space, e.g. "U1" and "Lead" give "U1 Lead"; with
            // no position, only the name is used.
            string userPosition = e.UserName + ((string.IsNullOrEmpty(e.Position) == true) ? "" : (" " + e.Position));

            string group = string.Empty;
            string phoneNumber = string.Empty;
            string message = string.Empty;
            // A caller with no user id gets the bare formatted number and the unknown-caller text.
            // A known caller with a group gets "[group]" and the number in parentheses; a known
            // caller with no group gets no group text and the bare number.
            if (string.IsNullOrEmpty(e.UserId) == true)
            {
                phoneNumber = convertPhoneNumber;
                message = GetStr("Sid.Frm_Noti_Call_Unknown");
            }
            else
            {
                group = (string.IsNullOrEmpty(e.GroupName) == true) ? "" : "[" + e.GroupName + "]";
                phoneNumber = (string.IsNullOrEmpty(e.GroupName) == true) ? convertPhoneNumber : "(" + convertPhoneNumber + ")";
                message = string.Format("{0}{1}", userPosition, GetStr("Sid.Frm_Noti_Call_Known"));
            }
            frm.GroupName = group;
            frm.PhoneNumber = phoneNumber;
            frm.Message = message;
            // Caller-ID popups have no close timer and stay until the user closes them.
            frm.UseCloseTimer = false;
            frm.Show();

            // Sound needs both the global alert-sound switch and the call sound's own Used flag.
            if (SystemLoader.Environment.Notify.AlertSound == false || SystemLoader.Environment.Notify.SoundCall.Used == false) return;
            // Call Sound
            CallPlaySound("NotifyActionHandler.NotifyCallerId", SystemLoader.Environment.Notify.SoundCall.Path);
        }
        #endregion NotifyCallerId - CallerId수신시 호출

        #region AlertMessage - Message 도착시 호출

        /// <summary>
        /// Counts each normal message as unread, then shows it according to the message alert
        /// settings and plays the message sound.
        /// </summary>
        private void AlertMessage(object sender, NotifyMesageEventArgs e)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<NotifyMesageEventArgs>(AlertMessage), sender, e);
                return;
            }
            // Only normal messages are counted or shown; the type check runs after the thread
            // switch.
            if (e.Data.messageType != MessageType.NomalMessage) { return; }

            // 미확인 쪽지 수량 카운트
            int unreadMsgCount = DataManager.CountInfoManager.GetCount("missedMessage");
            // Reads the count and stores it plus one, e.g. 3 unread gives 4. This happens even
            // when the message alert is turned off.
            DataManager.CountInfoManager.AddCount("missedMessage", unreadMsgCount += 1);


            if (SystemLoader.Environment.Notify.AlertMessage == true)
            {
                // Notify shows a popup. Popup opens the message window directly, except while the
                // program is locked, where a popup is used instead. Any other action shows
                // nothing.
                switch (SystemLoader.Environment.Notify.AlertMessageAction)
                {
                    case AlertMessageAction.Notify:
                        ShowMessageAlert(e.Data);
                        break;

                    case AlertMessageAction.Popup:
                        if (Program.IS_LOCK == true)
                        {
                            ShowMessageAlert(e.Data);
                        }
                        else
                        {
                            MessengerActionHandler.CallShowReceiveMessage("", e.Data.messageId);

                        }
                        break;
                }
            }

            // Call Sound
            if (SystemLoader.Environment.Notify.AlertSound == true && SystemLoader.Environment.Notify.SoundMessage.Used == true)
            {
                // The sound depends only on the sound settings, not on whether a popup or window
                // was shown.
                CallPlaySound("NotifyActionHandler.AlertMessage", SystemLoader.Environment.Notify.SoundMessage.Path);
            }
        }

        /// <summary>
        /// Notice-class messages use the notice popup and all others use the message popup. Both
        /// close on their timer, and confirming opens the message by id and closes the popup.
        /// </summary>
        private void ShowMessageAlert(MessageListData msgData)
        {
            if (msgData.messageClass == MessageClass.Notify)
            {
                frmNotifyNotice frm = new frmNotifyNotice();
                frm.SetMessage(msgData);
                frm.UseCloseTimer = true;
                frm.ConfirmClicked += (object sender2, EventArgs e2) =>
                {
                    MessengerActionHandler.CallShowReceiveMessage("", msgData.messageId);
                    frm.Close();
                };
                SetNotifyWindow(frm);
                frm.Show();
            }
            else
            {
                frmNotifyMessage frm = new frmNotifyMessage();
                frm.SetMessage(msgData);
                frm.UseCloseTimer = true;
                frm.ConfirmClicked += (object sender2, EventArgs e2) =>
                {
                    MessengerActionHandler.CallShowReceiveMessage("", msgData.messageId);
                    frm.Close();
                };
                SetNotifyWindow(frm);
                frm.Show();
            }
        }
        #endregion AlertMessage - Message 도착시 호출

        #region AlertVoiceMail - VoceMail 도착시 호출

        /// <summary>
        /// No setting gates the voice-mail popup itself; every event shows one, and only the sound
        /// is optional.
        /// </summary>
        private static void AlertVoiceMail(object sender, VoiceMailEventArgs e)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<VoiceMailEventArgs>(AlertVoiceMail), sender, e);
                return;
            }

            frmNotifyVoiceMail frm = new frmNotifyVoiceMail();
            frm.ConfirmClicked += (object sender2, EventArgs e2) =>
            {
                // The voice-mail type is read by reflection from the form that raised
                // ConfirmClicked; if that form has no such property, a warning is logged and
                // nothing opens.
                System.Reflection.PropertyInfo voiceMailType = sender2.GetType().GetProperty("VoiceMailType");
                if (voiceMailType == null)
                {
                    LogUtil.DLog.WARN(string.Format("{0} VoiceMailType Property not Found", "NotifyActionHandler.AlertVoiceMail"));
                    return;
                }

                // The value is cast only when its runtime type name matches VoiceMailType,
                // compared without regard to case.
                object CV = voiceMailType.GetValue(sender2, null);
                // 객체 형식 및 값 체크
                if (CV != null && string.Compare(CV.GetType().Name, typeof(VoiceMailType).Name, true) == 0)
                {
                    string unifiedBoxTarget = string.Empty;
                    // VPService opens the unified box on "vms" and REMOTE on "ars"; any other type
                    // leaves the target empty and only logs a warning.
                    switch ((VoiceMailType)CV)
                    {
                        case VoiceMailType.VPService: unifiedBoxTarget = "vms"; break;
                        case VoiceMailType.REMOTE: unifiedBoxTarget = "ars"; break;
                    }
                    if (!string.IsNullOrEmpty(unifiedBoxTarget))
                    {
                        CallUnifiedBox("NotifyActionHandler.AlertVoiceMail", unifiedBoxTarget);
                    }
                    else
                    {
                        LogUtil.DLog.WARN(string.Format("{0} UnifiedBox Target is Empty", "NotifyActionHandler.AlertVoiceMail"));
                    }
                }
                else
                {
                    LogUtil.DLog.WARN(string.Format("{0} Property is null or Mismatch Value: {1}", "NotifyActionHandler.AlertVoiceMail", CV));
                }
            };
            SetNotifyWindow(frm);
            frm.SetMessage(e);
            frm.UseCloseTimer = true;
            frm.Show();

            // Call Sound
            if (SystemLoader.Environment.Notify.AlertSound == false
                || SystemLoader.Environment.Notify.SoundMessage.Used == false)
            {
                return;
            }
            // Voice mail uses the message sound settings, not a sound of its own.
            CallPlaySound("NotifyActionHandler.AlertVoiceMail", SystemLoader.Environment.Notify.SoundMessage.Path);
        }
        #endregion AlertVoiceMail - VoceMail 도착시 호출

        #region NotifyEFax - EFax 도착시 호출

        /// <summary>
        /// EFaxNotification 도착시 호출되는 이벤트
        /// </summary>
        private static void NotifyEFax(object sender, NotifyEFaxEventArgs e)
        {
            // Builds an eFax popup from FaxType: a send-result notice becomes a send-failure
            // message, and other types need a folder bit to be shown at all.
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<NotifyEFaxEventArgs>(NotifyEFax), sender, e);
                return;
            }

            byte faxType = e.EFaxInfo.FaxType;
            string message = string.Empty;
            if ((faxType == (byte)EFaxNotificationType.SendResultNoti))
            {
                message = GetStr("Sid.Frm_Noti_Efax_SendFailure");
            }
            else
            {
                string efaxFolderType = string.Empty;
                // Bit 0x20 is checked before 0x10, so 0x31 gives the group text, 0x11 the personal
                // text, and 0x01, with neither bit set, shows no popup.
                if ((faxType & 0x20) == 0x20)
                {
                    efaxFolderType = GetStr("Sid.Frm_Txt_Grp");
                }
                else if ((faxType & 0x10) == 0x10)
                {
                    efaxFolderType = GetStr("Sid.Frm_Noti_Efax_Personal");
                }
                else
                {
                    return;
                }
                message = string.Format(GetStr("Sid.Frm_Noti_Efax_New"), efaxFolderType, e.EFaxInfo.Title);
            }

            // The low four bits choose the subtype, e.g. 0x21 gives (EFaxSubType)1.
            frmNotifyEFax frm = new frmNotifyEFax((EFaxSubType)(faxType & 0x0F));

            SetNotifyWindow(frm);
            // Date must be numeric text for Convert.ToDecimal, and its digits fill the pattern
            // from the right, e.g. "123456789012" gives "1234/56/78 90:12"; an empty Date leaves
            // the title empty.
            frm.Title = (!string.IsNullOrEmpty(e.EFaxInfo.Date)) ? string.Format("{0:####/##/## ##:##}", Convert.ToDecimal(e.EFaxInfo.Date)) : "";
            frm.DateOrNumber = CoreUtils.ConvertPhoneNumber(e.EFaxInfo.TransNumber);
            frm.Message = message;
            // eFax popups have no close timer.
            frm.UseCloseTimer = false;
            // Only the send-success and receive subtypes name an external link, and the browser
            // opens only when that link is configured.
            frm.ConfirmClicked += (object sender2, EventArgs e2) =>
            {
                string linkName = string.Empty;
                if (frm.NotifyType == EFaxSubType.EFaxSendSuccessNoti)
                {
                    linkName = "sndEFax";
                }
                else if (frm.NotifyType == EFaxSubType.EFaxRecvNoti)
                {
                    linkName = "rcvEFax";
                }
                if (DataManager.ExtnalLinkMgr.Contains(linkName))
                {
                    LinkInfo info = DataManager.ExtnalLinkMgr[linkName];
                    CallOpenBrowser("NotifyEFax", info.URL, DataManager.ReplaceParameterCode(info.Parameter));
                }
            };
            frm.Show();
        }
        #endregion NotifyEFax - EFax 도착시 호출

        #region NotifyLogin - 접속 Notification 수신시 호출
        /// <summary>
        /// 접속 Notification 수신시 호출되는 이벤트
        /// </summary>
        private static void NotifyLogin(object sender, NotifyLoginEventArgs e)
        {
        }
        #endregion NotifyLogin - 접속 Notification 수신시 호출

        #region NotifyChatting - Message/GroupTalk/File/EFax 를 수신받기 위해 호출하는 읽지않은 메시지
        /// <summary>
        /// Reached only through InternalProc for "notify_chat", fed by CallNotifyChatting.
        /// </summary>
        private static void NotifyChatting(object sender, ActionEventArgs e)
        {
            if (e.Tag == null)
            {
                LogUtil.DLog.WARN(string.Format("{0} Param is NULL", "NotifyActionHandler.NotifyChatting"));
                return;
            }

            // Element 0 is the header and element 1 the message; a missing element becomes empty
            // text.
            string[] args = e.Tag as string[];
            frmNotifyChatting chatFrm = new frmNotifyChatting();
            // The source is kept in Tag so the confirm click can bring that window back.
            chatFrm.Tag = e.Source;
            chatFrm.Header = (args.Length > 0) ? args[0] : string.Empty;
            chatFrm.Message = (args.Length > 1) ? args[1] : string.Empty;
            chatFrm.ConfirmClicked += (sender2, e2) =>
            {
                if (chatFrm.Tag == null)
                {
                    return;
                }
                // Only a Form source is restored; anything else makes confirm do nothing.
                Form _owner = chatFrm.Tag as Form;
                if (_owner == null)
                {
                    return;
                }
                // While locked, the user is told to unlock, the program is woken, and the popup
                // stays open.
                if (Program.IS_LOCK == true)
                {
                    XtraMessageBox.Show(control, "메신저가 잠금상태 입니다.\r\n잠금을 해제하세요.", "메신저 잠금");
                    Program.WakeUpProgram();
                    return;
                }
                // The owner is restored from minimized and shown if hidden, then the popup closes
                // itself.
                if (_owner.WindowState == FormWindowState.Minimized)
                {
                    _owner.WindowState = FormWindowState.Normal;
                }
                if (_owner.Visible == false)
                {
                    _owner.Show();
                }
                if (chatFrm.Visible == true)
                {
                    chatFrm.Close();
                }
            };
            chatFrm.FormClosed += (sender2, e2) =>
            {
                chatFrm.ConfirmClicked -= null;
                chatFrm.FormClosed -= null;
            };
            SetNotifyWindow(chatFrm);
            chatFrm.Show();
            // Marks the action as handled for the ActionManager pipeline.
            e.Handled = true;

            // Chat popups use the chat sound settings.
            if (SystemLoader.Environment.Notify.AlertSound == false || SystemLoader.Environment.Notify.SoundChat.Used == false) return;
            CallPlaySound("NotifyActionHandler.NotifyChatting", SystemLoader.Environment.Notify.SoundChat.Path);
        }
        #endregion NotifyChatting - Message/GroupTalk/File/EFax 를 수신받기 위해 호출하는 읽지않은 메시지

        #region NotifyMissedCall - 부재중 Notification 수신시 호출
        /// <summary>
        /// 부재중 Notification 수신시 호출되는 이벤트
        /// </summary>
        private static void NotifyMissedCall(object sender, MissedCallEventArgs e)
        {
            // Updates or opens the missed-call popup when AlertMissCall is on, then counts the
            // call in every case.
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<MissedCallEventArgs>(NotifyMissedCall), sender, e);
                return;
            }

            if (SystemLoader.Environment.Phone.AlertMissCall == true)
            {
                bool isActive = false;
                // A new popup is built, placed and wired only when none is active; otherwise the
                // open one is reused and only its text changes.
                if (ClientUtils.CheckIsActiveForm(frmMissedCall) == false)
                {
                    frmMissedCall = new frmNotifyMissedCall();

                    // 폼 컨트롤의 위치 조정
                    SetNotifyWindow(frmMissedCall);

                    #region My Event Attach - Popup 부재중 전화 화면(ClickConfirm)
                    // Popup 부재중 전화 화면(Confirm)
                    frmMissedCall.ConfirmClicked += (object sender2, EventArgs e2) =>
                    {
                        // 미확인 메신저 화면 띄우기
                        CallUnifiedBox("NotifyActionHandler.NotifyMissedCall", "missedCall");

                        // The handler reads the static field when clicked, so it closes whatever
                        // missed-call popup is current at that moment.
                        frmMissedCall.Close();
                    };
                    #endregion
                }
                else
                {
                    isActive = true;
                }

                // With null arguments the popup shows a summary: a caption plus the current missed
                // count, read before this call's increment (e.g. it shows 2, then 3 is stored),
                // and it closes after 10 seconds.
                MissedCallEventArgs p = e;
                string groupName = string.Empty;
                string phoneNumber = string.Empty;
                string message = string.Empty;
                if (p == null)
                {
                    groupName = GetStr("Sid.Frm_Noti_MissCall_Cap");
                    message = string.Format(GetStr("Sid.Frm_Noti_MissCall_Msg"), DataManager.CountInfoManager.GetCount("missedCall"));

                    // 창이 표시되면 10초 후에 창 닫기
                    frmMissedCall.UseCloseTimer = true;
                    frmMissedCall.CloseTime = 10;
                }
                else
                {
                    string convertPhoneNumber = CoreUtils.ConvertPhoneNumber(p.SenderTel);
                    string receiverName = p.SenderName;
                    // With no sender id the number and the unknown text are shown; with one, the
                    // group goes in brackets and the number in parentheses, as for caller ID.
                    if (string.IsNullOrEmpty(p.SenderId) == true)
                    {
                        //그룹명 없음
                        phoneNumber = convertPhoneNumber;
                        message = GetStr("Sid.Frm_Noti_MissCall_Unknown");
                    }
                    else
                    {
                        groupName = (string.IsNullOrEmpty(p.SenderGroup) == true) ? "" : "[" + p.SenderGroup + "]";
                        phoneNumber = (string.IsNullOrEmpty(p.SenderGroup) == true) ? convertPhoneNumber : "(" + convertPhoneNumber + ")";
                        message = string.Format("{0}{1}", receiverName, GetStr("Sid.Frm_Noti_MissCall_Known"));
                    }

                    // 시간을 선택했을 경우...
                    if (SystemLoader.Environment.Phone.AlertMissCallAction != AlertCloseAction.Confirm)
                    {
                        // Each timed setting maps to its seconds, and any unlisted value falls
                        // back to 10. With Confirm the timer is left as the form already has it,
                        // which on a reused popup is the earlier setting.
                        int mTime = 0;
                        switch (SystemLoader.Environment.Phone.AlertMissCallAction)
                        {
                            case AlertCloseAction.Sec_15: mTime = 15; break;
                            case AlertCloseAction.Sec_30: mTime = 30; break;
                            case AlertCloseAction.Sec_45: mTime = 45; break;
                            case AlertCloseAction.Sec_60: mTime = 60; break;
                            default: mTime = 10; break;
                        }
                        // 창이 표시되면 설정된 시간 후에 창 닫기
                        frmMissedCall.UseCloseTimer = true;
                        frmMissedCall.CloseTime = mTime;
                    }
                }
                frmMissedCall.GroupName = groupName;
                frmMissedCall.PhoneNumber = phoneNumber;
                frmMissedCall.Message = message;
                // A reused popup is already visible, so only a new one is shown.
                if (isActive == false)
                {
                    frmMissedCall.Show();                    
                }
            }

            // 부재중 전화 수량 카운트
            int missedCallCount = DataManager.CountInfoManager.GetCount("missedCall");
            // Stores the count plus one, e.g. 5 becomes 6, whether or not a popup was shown.
            DataManager.CountInfoManager.AddCount("missedCall", missedCallCount += 1);
        }
        #endregion NotifyMissedCall - 부재중 Notification 수신시 호출

        #region NotifyVoiceRecording - 음성파일전송(녹취) Notification 수신시 호출
        /// <summary>
        /// 음성파일전송(녹취) Notification 수신시 호출되는 이벤트
        /// </summary>
        private static void NotifyVoiceRecording(object sender, VoiceRecordingEventArgs e)
        {
            // BeginInvoke lets the raising thread continue without waiting. Recording popups have
            // no setting check and always close after 10 seconds.
            if (control.InvokeRequired)
            {
                control.BeginInvoke(new EventHandler<VoiceRecordingEventArgs>(NotifyVoiceRecording), sender, e);
                return;
            }

            frmNotifyVoiceRec frm = new frmNotifyVoiceRec();

            SetNotifyWindow(frm);
            frm.SetMessage(e);
            frm.CloseTime = 10;
            frm.UseCloseTimer = true;
            frm.Show();
        }
        #endregion NotifyVoiceRecording - 음성파일전송(녹취) Notification 수신시 호출

        #region NotifyUnifiedAlarm - UnifiedAlarm
        /// <summary>
        /// 통합알림 Notification 수신시 호출되는 이벤트
        /// </summary>
        private static void NotifyUnifiedAlarm(object sender, UnifiedAlarmEventArgs e)
        {
            // The setting is checked before the thread switch, so a disabled alarm never reaches
            // the UI thread.
            if (SystemLoader.Environment.Notify.AlertUnifiedAlram == false)
            {
                return;
            }

            if (control.InvokeRequired)
            {
                control.BeginInvoke(new EventHandler<UnifiedAlarmEventArgs>(NotifyUnifiedAlarm), sender, e);
                return;
            }

            frmNotifyUnifiedAlarm frm = new frmNotifyUnifiedAlarm();

            SetNotifyWindow(frm);
            frm.SetMessage(e);

            // Confirm turns the timer off and each timed value sets its seconds; any other value
            // leaves the form's own timer settings.
            switch (SystemLoader.Environment.Notify.AlertUnifiedAlramAction)
            {
                case AlertCloseAction.Confirm:
                    frm.UseCloseTimer = false;
                    break;
                case AlertCloseAction.Sec_15:
                    frm.UseCloseTimer = true;
                    frm.CloseTime = 15;
                    break;
                case AlertCloseAction.Sec_30:
                    frm.UseCloseTimer = true;
                    frm.CloseTime = 30;
                    break;
                case AlertCloseAction.Sec_45:
                    frm.UseCloseTimer = true;
                    frm.CloseTime = 45;
                    break;
                case AlertCloseAction.Sec_60:
                    frm.UseCloseTimer = true;
                    frm.CloseTime = 60;
                    break;
            }

            frm.Show();
        }
        #endregion NotifyUnifiedAlarm - UnifiedAlarm

        #region FileService
        /// <summary>
        /// 원격지에서 업로드된 파일의 Notification 수신시 호출되는 이벤트
        /// </summary>
        private static void FileDownloadCompleted(object sender, FileEventArgs e)
        {
            // Shows a popup for a finished download only when it carries a DownloadFileInfo meant
            // for messages, then tracks it in downForms.
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<FileEventArgs>(FileDownloadCompleted), sender, e);
                return;
            }

            DownloadFileInfo fileInfo = e.Tag as DownloadFileInfo;
            if (fileInfo == null)
            {
                LogUtil.DLog.WARN(string.Format("{0} DownloadFileInfo is NULL", "NotifyActionHandler.FileDownloadCompleted"));
                return;
            }

            // Downloads for any other destination get no popup.
            if (fileInfo.DestType != FileDestType.Message)
            {
                return;
            }

            frmNotifyDownload frm = new frmNotifyDownload();
            // SetNotifyWindow overwrites this name with "NotifyForm {id}", so that name is the key
            // in downForms.
            frm.Name = DownloadFormsId;
            SetNotifyWindow(frm);
            frm.Message = fileInfo.LocalSavedName;
            // Folder and file are joined with a backslash, e.g. LocalPath "C:\Down" and "a.txt"
            // give "C:\Down\a.txt".
            frm.DownFileFullName = string.Format("{0}\\{1}", fileInfo.LocalPath, fileInfo.LocalSavedName);
            // The form removes its own entry when closed, so the dictionary holds only open
            // download popups.
            frm.FormClosed += (object sender2, FormClosedEventArgs e2) =>
            {
                if (downForms.ContainsKey(frm.Name) == true)
                {
                    downForms.Remove(frm.Name);
                }
            };
            frm.Show();
            // Popup ids are unique, so the key added here does not clash with an open entry.
            downForms.Add(frm.Name, frm);
        }
        #endregion FileService

        #region SetNotifyWindow
        /// <summary>
        /// Must be called before Show, because it sets the start location and the close tracking.
        /// For example, with open ids [4,5,6] the new id 7 gets index 3, the fourth slot; after 5
        /// closes, 6 drops to index 1, so the slots have no gaps.
        /// </summary>
        internal static void SetNotifyWindow(SkinNotifyForm form)
        {
            int newId = GetNotifyFormNewId();
            int newIndex = 0;

            form.NotifyId = newId;
            NotifyFormIdList.Add(newId);
            newIndex = NotifyFormIdList.IndexOf(newId);

            Point p = SkinNotifyForm.GetWindowLocation(newIndex, form.Width, form.Height);
            form.DestLocation = p;

            // The form starts one form height above its destination, e.g. a height of 120 and
            // destination Y 800 give a start Y of 680.
            form.Location = new Point(p.X, p.Y - form.Height);
            form.Name = String.Format("NotifyForm {0}", newId);
            //폼이 종료 되었을 때의 이벤트 핸더를 등록한다.
            form.FormClosed += new FormClosedEventHandler(NotifyFormClosed);

            //위치 변경 이벤트 핸들러 등록
            NotifyFormChanged += form.ResetLocation;

            // Each call adds one ResetLocation subscription and one list entry, and
            // NotifyFormClosed removes both.
            notifyForms.Add(form);
        }

        /// <summary>
        /// Removes a closed popup from the id list and from notifyForms, then tells the remaining
        /// popups to move.
        /// </summary>
        private static void NotifyFormClosed(object sender, FormClosedEventArgs e)
        {
            // Senders that are not SkinNotifyForm are ignored.
            SkinNotifyForm dest = sender as SkinNotifyForm;
            if (dest == null)
            {
                return;
            }

            // Detaches itself so the same form cannot be removed twice, and the closed form from
            // the place reset, which would hold it for good.
            dest.FormClosed -= new FormClosedEventHandler(NotifyFormClosed);
            NotifyFormChanged -= dest.ResetLocation;

            //폼의 id를 제거하고
            NotifyFormIdList.Remove(dest.NotifyId);
            // Removal by id shifts later popups one slot down, e.g. [4,5,6] minus 5 becomes [4,6].
            notifyForms.Remove(dest);

            //폼의 위치를 변경한다.
            if (NotifyFormChanged != null)
            {
                // Skipped when no popup is left to move.
                NotifyFormChanged(null, EventArgs.Empty);
            }
        }
        #endregion SetNotifyWindow

        #region MyRegion
        /// <summary>
        /// This handler has no target forms to set.
        /// </summary>
        protected override void InternalSetForm(object[] dests) { return; }

        /// <summary>
        /// Only "notify_chat" is handled here; any other action passes through unhandled.
        /// </summary>
        protected override void InternalProc(object sender, ActionEventArgs e)
        {
            switch (e.Action)
            {
                case "notify_chat":
                    NotifyChatting(sender, e);
                    break;
            }
        }
        #endregion

    }
}
