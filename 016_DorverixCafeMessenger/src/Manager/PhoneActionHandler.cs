/*
 * Routes phone actions from the shared action dispatcher to call commands and phone windows. It
 * also relays command completion events back to those windows on the UI thread. Initialize
 * subscribes to phone status, command completion and disconnect events. InternalProc then switches
 * on the action string to start a call, transfer or hang-up, toggle audit, or open a window. The
 * static helpers CallPhoneCall, CallPhoneCallTransfer and CallHangUp build a bar item for their
 * action and send it back through ActionManager.ActionProc, so outside callers take the same path.
 * Static fields keep one reusable instance each of the dialing, forwarding, reservation list and
 * pickup windows, plus the current call id shared by all callers.
 */
using System;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data.Info;
using DevExpress.XtraEditors;
using Dorverix.Windows;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Commands.Events;

namespace Dorverix.CafeMessenger.Manager
{
    internal class PhoneActionHandler : BaseActionHandler
    {
        /// <summary>
        /// Backing field of CallId; writing it directly skips the PastCallId update that the
        /// property setter performs.
        /// </summary>
        internal static string callId;
        /// <summary>
        /// Id of the current call. It is set from a successful PhoneCallCompleted and cleared to
        /// empty when the phone turns Idle or Other; HangUp sends this value.
        /// </summary>
        public static string CallId
        {
            get { return callId; }
            private set
            {
                // Each assignment shifts the old value into PastCallId first, so after a call ends
                // PastCallId still holds the id that was just cleared.
                PastCallId = callId;
                callId = value;
            }
        }

        public static string PastCallId { get; private set; }
        /// <summary>
        /// Has a public setter; this class only clears it, when the phone status turns Idle or
        /// Other.
        /// </summary>
        public static bool IsConferenceCall { get; set; }

        /// <summary>
        /// Single-instance phone windows. All four are closed and nulled when the command client
        /// disconnects, and most are also nulled by their own close or dispose handlers, so the
        /// next request opens a fresh window.
        /// </summary>
        private static frmDialingPad _frmDialing;
        private static frmCallForwarding _frmCallForwarding;
        private static frmCallReserveList _frmCallReserveList;
        private static frmPickupList _frmPickupList;

        /// <summary>
        /// Wires every event this handler reacts to; until it runs, command completions and dialing
        /// pad item clicks reach nothing here.
        /// </summary>
        public override void Initialize()
        {
            MyInfo.Instance.PhoneStatusChanged += new EventHandler(PhoneStatusChanged);
            Command.PhoneCallCompleted += new EventHandler<PhoneEventArgs>(PhoneCallCompleted);
            Command.HangUpCompleted += new EventHandler<PhoneEventArgs>(HangUpCompleted);

            Command.SetCallTransferCompleted += new EventHandler<PhoneEventArgs>(SetCallTransferCompleted);
            Command.GetCallForwardingInfoCompleted += new EventHandler<PhoneEventArgs>(GetCallForwardingInfoCompleted);
            Command.SetCallForwardingCompleted += new EventHandler<PhoneEventArgs>(SetCallForwardingCompleted);
            Command.ApiRequestDialing += new EventHandler<Commands.Events.CommandEventArgs>(ApiRequestDialing);
            Command.SetAuditCompleted += new EventHandler<PhoneEventArgs>(SetAuditCompleted);

            // Item clicks on the dialing pad go straight to the shared dispatcher, so pad buttons
            // run actions the same way menu items do.
            frmDialingPad.ItemClick += ActionManager.ActionProc;
            
            ((Commands.CommandBase)Command).CommandClient.Disconnected += new EventHandler(CommandClient_Disconnected);
        }

        /// <summary>
        /// Idle (the hang-up) and Other end the current call. The conference flag and CallId reset
        /// together, and the ended id moves to PastCallId.
        /// </summary>
        private void PhoneStatusChanged(object sender, EventArgs e)
        {
            if (MyInfo.Instance.PhoneStatus == PhoneStatusType.Idle
                || MyInfo.Instance.PhoneStatus == PhoneStatusType.Other)
            {
                IsConferenceCall = false;
                CallId = string.Empty;
            }
        }

        /// <summary>
        /// Closes all four phone windows when the command connection drops. It first marshals to
        /// the UI thread because the event may arrive on another thread; if the control is already
        /// disposed, the close path runs directly.
        /// </summary>
        private void CommandClient_Disconnected(object sender, EventArgs e)
        {
            if (!control.IsDisposed && control.InvokeRequired)
            {
                try
                {
                    // Re-enters this same method on the UI thread, where InvokeRequired is false
                    // and the else branch runs; an exception from Invoke is logged, not rethrown.
                    control.Invoke(new EventHandler(CommandClient_Disconnected), sender, e);
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR("[PhoneActionHandler.CommandClient_Disconnected] " + ex.ToString());
                }
            }
            else
            {
                if (_frmDialing != null)
                {
                    _frmDialing.Close();
                    _frmDialing = null;
                }

                if (_frmCallForwarding != null)
                {
                    _frmCallForwarding.Close();
                    _frmCallForwarding = null;
                }

                if (_frmCallReserveList != null)
                {
                    _frmCallReserveList.Close();
                    _frmCallReserveList = null;
                }

                if (_frmPickupList != null)
                {
                    _frmPickupList.Close();
                    _frmPickupList = null;
                }
            }
        }

        /// <summary>
        /// Starts an outgoing call by dispatching a phone_call action. The number travels in the
        /// event Tag and PhoneCall reads it back through GetValue.
        /// </summary>
        internal static void CallPhoneCall(Control owner, object source, string tel)
        {
            var barItem = new UxBarItem("control", string.Empty, "phone_call");
            var e = new ActionEventArgs(owner, source, barItem, tel);
            ActionManager.ActionProc(owner, e);
        }

        /// <summary>
        /// Passes userId as the Tag of a call_transfer_phone action, which PhoneCallTransfer
        /// handles.
        /// </summary>
        internal static void CallPhoneCallTransfer(Control owner, object source, string userId)
        {
            var barItem = new UxBarItem("control", string.Empty, "call_transfer_phone");
            var e = new ActionEventArgs(owner, source, barItem, userId);
            ActionManager.ActionProc(owner, e);
        }

        /// <summary>
        /// Dispatches a hangup action; its handler sends the stored CallId to the command channel.
        /// </summary>
        internal static void CallHangUp(Control owner, object source, string callId)
        {
            var barItem = new UxBarItem("control", string.Empty, "hangup");
            var e = new ActionEventArgs(owner, source, barItem, callId);
            ActionManager.ActionProc(owner, e);
        }

        /// <summary>
        /// Hangs up the call recorded in CallId.
        /// </summary>
        internal static void CallHangUp(Control owner, object source)
        {
            CallHangUp(owner, source, PhoneActionHandler.CallId);
        }

        /// <summary>
        /// Creates a new reservation editor on every call, with no reuse, brings its window handle
        /// to the front and returns it to the caller.
        /// </summary>
        internal static frmCallReserveAdd ShowReserveCall(object sender, CallReserveInfo reserveInfo, EditMode editMode)
        {
            frmCallReserveAdd reserveForm = new frmCallReserveAdd(reserveInfo, editMode);
            reserveForm.Show();
            ClientUtils.BringToFront(reserveForm.Handle);
            return reserveForm;
        }

        /// <summary>
        /// Reuses a live reservation list by activating it. A reference to a disposed list is
        /// dropped before a new one is created and shown.
        /// </summary>
        internal static void ShowReserveCallList()
        {
            if (_frmCallReserveList != null && !_frmCallReserveList.IsDisposed)
            {
                _frmCallReserveList.Activate();
                return;
            }
            else
            {
                if (_frmCallReserveList != null)
                {
                    _frmCallReserveList.Close();
                    _frmCallReserveList = null;
                }
            }

            _frmCallReserveList = new frmCallReserveList();
            _frmCallReserveList.Show();
            ClientUtils.BringToFront(_frmCallReserveList.Handle);
        }

        /// <summary>
        /// When random pickup is configured, asks the command channel for a random pickup and opens
        /// no window. Otherwise one pickup list is kept: it is restored if minimized, activated if
        /// already showing, or created if absent.
        /// </summary>
        private static void ShowPickupListForm(object sender, ActionEventArgs e)
        {
            if (MyInfo.Instance.Config.UseRandomPickup)
            {
                Command.CallRndPickup(null);
                return;
            }

            if (_frmPickupList != null && !_frmPickupList.IsDisposed)
            {
                // 이미 PickupList가 떠 있는경우 최소화 상태라면 Normal 상태로 변경
                if (_frmPickupList.WindowState == FormWindowState.Minimized)
                    _frmPickupList.WindowState = FormWindowState.Normal;
                // 이미 PickupList가 떠 있는 경우, Activate.
                else
                    _frmPickupList.Activate();
            }
            else
            {
                _frmPickupList = new frmPickupList();
                // Clears the static reference when the window is disposed, so the next call_pickup
                // creates a new one.
                _frmPickupList.Disposed += (object sender2, EventArgs e2) => { _frmPickupList = null; };
                _frmPickupList.Show(control);
            }

        }

        private static void ShowDialingForm(object sender, ActionEventArgs e)
        {
            // Allows at most one dialing pad; a request while one exists does nothing, not even
            // focusing it.
            if (_frmDialing != null ) return;

            _frmDialing = new frmDialingPad();
            _frmDialing.Disposed += (object sender2, EventArgs e2) => { _frmDialing = null; };
            _frmDialing.Show(control);

            // The pad is also registered with MessengerActionHandler as a managed form.
            MessengerActionHandler.AddManagedForm(_frmDialing);
        }

        /// <summary>
        /// An API dialing request carries the number in e.Tag; a Tag that is not a string is passed
        /// on as null.
        /// </summary>
        private void ApiRequestDialing(object sender, Commands.Events.CommandEventArgs e)
        {
            CallPhoneCall(control, "ApiRequestDialing", e.Tag as string);
        } 

        /// <summary>
        /// Focuses the open forwarding window, or creates one prefilled with the user's mobile
        /// number; its FormClosed handler clears the reference.
        /// </summary>
        private static void ShowCallForwardingForm(object sender, ActionEventArgs e)
        {
            if (_frmCallForwarding != null)
            {
                _frmCallForwarding.Focus();
            }
            else
            {
                _frmCallForwarding = new frmCallForwarding();
                _frmCallForwarding.FormClosed += new FormClosedEventHandler(_frmCallForwarding_FormClosed);
                _frmCallForwarding.MobileNo = MyInfo.Instance.MobileNo;
                _frmCallForwarding.Show(control);
            }
        }

        private static void _frmCallForwarding_FormClosed(object sender, FormClosedEventArgs e)
        {
            _frmCallForwarding = null;
        }

        /// <summary>
        /// Passes forwarding query results, on the UI thread, only to an open forwarding window;
        /// with none open the result is dropped.
        /// </summary>
        private static void GetCallForwardingInfoCompleted(object sender, PhoneEventArgs e)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<PhoneEventArgs>(GetCallForwardingInfoCompleted), sender, e);
            }
            else
            {
                if (_frmCallForwarding != null)
                {
                    _frmCallForwarding.GetCallForwardingInfoCompleted(e);
                }
            }
        }

        /// <summary>
        /// Same UI-thread relay, for the result of changing the forwarding setting.
        /// </summary>
        private static void SetCallForwardingCompleted(object sender, PhoneEventArgs e)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<PhoneEventArgs>(SetCallForwardingCompleted), sender, e);
            }
            else
            {
                if (_frmCallForwarding != null)
                {
                    _frmCallForwarding.SetCallForwardingCompleted(e);
                }
            }
        }

        /// <summary>
        /// Calls out only if the user has outbound permission and the action yields exactly one
        /// value. No value or several values leave the event unhandled.
        /// </summary>
        static void PhoneCall(object sender, ActionEventArgs e)
        {
			if (!MyInfo.Instance.Auth.CallOutbound)
			{
				return;
			}

            var items = GetValue(e.BarItem, e.Tag);
            if (items != null && items.Length == 1)
            {
                LogUtil.DLog.INFO(string.Format("{0} Phone : {1}", "PhoneActionHandler.PhoneCall", items[0]));

                // Counselors dial through the extension library that TeleWebClient loads. Others
                // go through the command channel, whose result returns in PhoneCallCompleted.
                if (MyInfo.Instance.IsCounselor)
                {
                    TeleWebClient.PhoneCall(items[0]);
                }
                else
                {
                    Command.PhoneCall(control, items[0]);
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores the new call id only on success; a null or failed result is logged and leaves
        /// CallId unchanged.
        /// </summary>
        private static void PhoneCallCompleted(object sender, PhoneEventArgs e)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<PhoneEventArgs>(PhoneCallCompleted), sender, e);

                return;
            }

            if (e == null)
            {
                LogUtil.DLog.WARN(
                    string.Format("{0} PhoneEventArgs is NULL"
                    , "PhoneActionHandler.PhoneCallCompleted"));

                return;
            }

            if (!e.Success)
            {
                LogUtil.DLog.WARN(
                    string.Format("{0} ErrorCode: {1} / ErrorMsg: {2}"
                    , "PhoneActionHandler.PhoneCallCompleted"
                    , e.ResultCode
                    , e.ErrorMessage));

                return;
            }

            // Assigning through the property moves the previous id into PastCallId.
            CallId = e.CallID;

            LogUtil.DLog.INFO(string.Format("{0} CallID: {1} ", "PhoneActionHandler.PhoneCallCompleted", e.CallID));
        }

        /// <summary>
        /// Both phone and mobile transfer actions arrive here and send the same command with the
        /// single value taken from the action.
        /// </summary>
        private static void PhoneCallTransfer(object sender, ActionEventArgs e)
        {
            var items = GetValue(e.BarItem, e.Tag);
            if (items != null && items.Length == 1)
            {
                LogUtil.DLog.INFO(string.Format("{0} Phone : {1}", "PhoneActionHandler.PhoneCallTransfer", items[0]));
                Command.SetCallTransfer(control, items[0]);
                e.Handled = true;
            }
        }

        private static void SetCallTransferCompleted(object sender, PhoneEventArgs e)
        {
        }

        /// <summary>
        /// Uses the stored CallId, which is empty once the phone status has turned Idle or Other.
        /// </summary>
        private static void HangUp(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO(string.Format("{0} CallId: {1}", "PhoneActionHandler.HangUp", CallId));
            Command.HangUp(control, CallId);
        }

        /// <summary>
        /// Only logs the outcome; success or failure changes no state here, since
        /// PhoneStatusChanged is what clears CallId.
        /// </summary>
        private static void HangUpCompleted(object sender, PhoneEventArgs e)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<PhoneEventArgs>(HangUpCompleted), sender, e);
                return;
            }

            if (!e.Success)
            {
                LogUtil.DLog.WARN(string.Format("{0} ErrorCode: {1} / ErrorMsg: {2}"
                                                , "PhoneActionHandler.HangUpCompleted"
                                                , e.ResultCode
                                                , e.ErrorMessage));
                return;
            }

            LogUtil.DLog.INFO(string.Format("{0} CallID: {1} / Number: {2}", "PhoneActionHandler.HangUpCompleted", e.CallID, e.Telephone));                         
        }

        /// <summary>
        /// Shows night duty as a modal dialog owned by control and disposes it as soon as it
        /// closes.
        /// </summary>
        private void ShowNightDuty(object sender, ActionEventArgs e)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<ActionEventArgs>(ShowNightDuty), sender, e);
            }
            else
            {
                var frmNightDuty = new frmNightDuty(Command);
                frmNightDuty.ShowDialog(control);
                frmNightDuty.Dispose();
                frmNightDuty = null;
            }
        }

        /// <summary>
        /// Opens a new modeless broadcast window on every request, with no reuse.
        /// </summary>
        private void ShowSoundBroadcasting(object sender, ActionEventArgs e)
        {
            var frmSndBroadcast = new frmSoundBroadcasting(Command);
            frmSndBroadcast.Show();
        }

        /// <summary>
        /// The conference call window (its nickname conf_call) for the one user chosen, by their desk phone.
        /// </summary>
        private void ShowConfCall(object sender, ActionEventArgs e)
        {
            // Any Tag other than an array of exactly one user leaves the action unhandled.
            UserInfo[] users = e.Tag as UserInfo[];
            if (users == null || users.Length != 1)
                return;

            var frmConfCall = new frmConfCallConfirm(Command);
            frmConfCall.SetUser(users[0].ID, users[0].Name, users[0].Telephone1, users[0].Department);
            frmConfCall.Show(control);
            e.Handled = true;
        }

		private void SetAudit(object sender, ActionEventArgs e)
		{
			LogUtil.DLog.INFO("PhoneActionHandler.SetAudit");

			// Traced: Block sends SetAudit(false) and Use sends SetAudit(true); any other value
			// sends nothing, but the event is still marked handled.
			switch (MyInfo.Instance.Auth.Audit)
			{
				case Auth_Audit.Block:
					Command.SetAudit(control, false);
					break;
				case Auth_Audit.Use:
					Command.SetAudit(control, true);
					break;
			}

			e.Handled = true;
		}

        private void SetAuditCompleted(object sender, PhoneEventArgs e)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<PhoneEventArgs>(SetAuditCompleted), sender, e);
                return;
            }

            if (e == null)
            {
                LogUtil.DLog.WARN(string.Format("{0} PhoneEventArgs is NULL", "PhoneActionHandler.SetAuditCompleted"));
                return;
            }

            if (!e.Success)
            {
                LogUtil.DLog.WARN(string.Format("{0} ErrorCode: {1} / ErrorMsg: {2}", "PhoneActionHandler.SetAuditCompleted", e.ResultCode, e.ErrorMessage));
                return;
            }

            // The message says the audit feature was set or released, and that it may take two to
            // five seconds to apply on the phone.
            string message = e.IsActive
                                 ? "감사 기능이 설정되었습니다.\r\n전화기에 적용되기까지 2~5초 정도 소요될 수 있습니다."
                                 : "감사 기능이 해제되었습니다.\r\n전화기에 적용되기까지 2~5초 정도 소요될 수 있습니다.";

            // Stores the state the next set_audit must send to reverse this one: active becomes
            // Block, whose request sends false, and inactive becomes Use, which sends true.
            MyInfo.Instance.Auth.Audit =  e.IsActive ? Auth_Audit.Block : Auth_Audit.Use;

            XtraMessageBox.Show(message, "감사 기능",
                      MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        protected override void InternalSetForm(object[] dests)
        {
        }

        /// <summary>
        /// Action strings not listed here are ignored and the event is left untouched.
        /// </summary>
        protected override void InternalProc(object sender, ActionEventArgs e)
        {
            switch (e.Action)
            {
                case "call_pickup":
                    ShowPickupListForm(sender, e);
                    break;
                case "call_forwarding":
                    ShowCallForwardingForm(sender, e);
                    break;
                case "call_dialing":
                    ShowDialingForm(sender, e);
                    break;
                case "call_transfer_phone":
                case "call_transfer_mobile":
                    PhoneCallTransfer(sender, e);
                    break;
                case "phone_call":
                    PhoneCall(sender, e);
                    break;
                case "hangup":
                    HangUp(sender, e);
                    break;
                case "call_reserve_list":
                    ShowReserveCallList();
                    break;
                case "night_duty":
                    ShowNightDuty(sender, e);
                    break;
                case "write_sound_broad":
                    ShowSoundBroadcasting(sender, e);
                    break;
                case "set_audit":
                    SetAudit(sender, e);
                    break;
                case "conf_call":
                    ShowConfCall(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Late-bound wrapper around an optional extension assembly in the application root. It is
        /// loaded on first use and does nothing when the file is missing.
        /// </summary>
        class TeleWebClient
        {
            const string DllName = "CafeMessenger.ExtensionDORRODOR.dll";
            static object client;
            static System.Reflection.MethodInfo miPhoneCall;

            public static bool HasLib { get; private set; }

            private static void Load()
            {
                var fullPath = string.Format("{0}//{1}"
                    , CoreUtils.RootPath
                    , DllName);

                // HasLib records whether the file was found; while it is missing, client stays
                // null, so every later PhoneCall retries Load.
                HasLib = System.IO.File.Exists(fullPath);
                if (!HasLib) return;

                // 초기화 작업
                var asm = System.Reflection.Assembly.LoadFile(fullPath);
                client = asm.CreateInstance("Dorverix.CafeMessenger.TeleWebClient");
                var t = asm.GetType("Dorverix.CafeMessenger.TeleWebClient");
                // Binds only the PhoneCall overload taking (bool, string, string); if none
                // matches, miPhoneCall stays null and calls are skipped.
                miPhoneCall = t.GetMethod("PhoneCall", new Type[] { typeof(bool) , typeof(string), typeof(string) });
            }

            static public void PhoneCall(string phoneNo)
            {
                if (client == null) Load();
                if (client != null && miPhoneCall != null)
                {
                    // pType starts as Mobile and ConvertPhoneNumber may change it through ref;
                    // only a result still equal to Mobile makes isMobile true.
                    CoreUtils.PhoneType pType = CoreUtils.PhoneType.Mobile;
                    CoreUtils.ConvertPhoneNumber(phoneNo, ref pType);
                    bool isMobile = (pType == CoreUtils.PhoneType.Mobile);

                    // Arguments follow the bound signature: mobile flag, the number as given, then
                    // the user's ID.
                    miPhoneCall.Invoke(client, new object[] { isMobile, phoneNo, MyInfo.Instance.ID });
                }
            }            
        }
    }
}
