/*
 * Handles the messenger's main-window actions. InternalProc receives an ActionEventArgs whose
 * Action string selects a private handler, and that handler opens a dialog or window, sends a
 * request through Command, or opens a browser link. The static Call* helpers build a UxBarItem
 * holding an action name and route it back through ActionManager.ActionProc, so other code reaches
 * these handlers by action name. Initialize subscribes to server completion events, and several
 * handlers pair an outgoing request with its completion through shared state: lstUserReq for user
 * details, messageDetailReq for message details and _myChatExportFullName for exports. Forms
 * registered with AddManagedForm are tracked in ActiveWindowList and closed on disconnect.
 * Floating user windows are kept in frmFloatingList, their positions are saved to XML on
 * disconnect or exit, and they are reloaded after login.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Handler;
using Dorverix.CafeMessenger.Manager.ExternalLink;
using Dorverix.CafeMessenger.UnifiedBox;
using Dorverix.Windows;
using Dorverix.Windows.Forms;
using TreeNode = Dorverix.Windows.Forms.TreeNode;

namespace Dorverix.CafeMessenger.Manager
{
    /// <summary>
    /// Most handlers are static and share the static forms and lists below. messageDetailReq and
    /// _myChatExportFullName belong to the instance and are only used by the instance methods.
    /// </summary>
    class MessengerActionHandler : BaseActionHandler
    {
        /// <summary>
        /// Message ids whose detail ShowReceiveMessage requested and that have not been answered
        /// yet. GetDetailMessageCompleted only opens a window for ids found here, and both sides
        /// lock the list.
        /// </summary>
        List<long> messageDetailReq = new List<long>();
        /// <summary>
        /// Saved id, type, location and size of floating windows, read from and written to XML
        /// under CoreUtils.SettingPath. FloatingFormListClear sets it to null after writing and
        /// LoadFloatingData creates it again, so it is null between a disconnect or exit and the
        /// next login.
        /// </summary>
        private static FloatingInfoCollection floatingList = new FloatingInfoCollection();
        /// <summary>
        /// Floating forms currently open. FloatingUserChanged adds each new one, its close button
        /// removes it, and FloatingFormListClear saves and closes them all.
        /// </summary>
        private static List<Form> frmFloatingList = new List<Form>();

        /// <summary>
        /// Set by InternalSetForm from the object whose Name is "loginCtrl"; Logout does nothing
        /// while it is null.
        /// </summary>
        private static LoginControl loginCtrl;

        /// <summary>
        /// Single name card window, reset to null when it is disposed or when the user declines to
        /// send another card.
        /// </summary>
        private static frmNameCard _nameCard;
        /// <summary>
        /// Single unified box window, reused by ShowUnifiedBox while ClientUtils.CheckIsActiveForm
        /// reports it active.
        /// </summary>
        private static frmUnifiedBox _unifiedBox;
        /// <summary>
        /// Single settings window, reused the same way by ShowConfig.
        /// </summary>
        private static frmEnvironment _environment;
        /// <summary>
        /// File path chosen in MyChatExport and used by MyChatExportDataBuild when the export data
        /// arrives. It is not cleared after writing, so a later completion writes to the same path
        /// without asking.
        /// </summary>
        private string _myChatExportFullName = string.Empty;
        /// <summary>
        /// Single theme window, reused by ShowSetMyTheme.
        /// </summary>
        private static frmSetMyTheme _myTheme;

        /// <summary>
        /// Keys of outstanding user detail requests from ShowUserInfo, built by
        /// GetUserRequestKeyString and locked on both the request and the completion side. A
        /// repeated request adds a second identical key, and each completion removes only one.
        /// </summary>
        private static List<string> lstUserReq = new List<string>();

        /// <summary>
        /// Each call adds another subscription to every event below and nothing unsubscribes, so
        /// each handler runs once per event only if this runs once.
        /// </summary>
        public override void Initialize()
        {
            DataManager.FloatingUserChanged += new EventHandler<FloatingEventArgs>(FloatingUserChanged);
            DataManager.Logouted += new EventHandler(DataManager_Logouted);

            // SendNameCardCompleted receives every short-message service result and picks out the
            // ones sent by the name card itself.
            Command.SendMessageServiceCompleted += new EventHandler<MessageServiceEventArgs>(SendNameCardCompleted);

            Command.CommandClient.Disconnected += new EventHandler(CommandClient_Disconnected);

            Command.ApiRequestMessage += new EventHandler<Commands.Events.CommandEventArgs>(ApiRequestMessage);

            Command.GetUserDetailInfoCompleted += new EventHandler<UserInfoEventArgs>(GetUserDetailInfoCompleted);

            // MyChatExportDataBuild writes the file that MyChatExport asked for, and
            // UploadMyChatDataCompleted reloads the list after MyChatImport.
            Command.GetMyChatExportDataCompleted += new EventHandler<CommandEventArgs>(MyChatExportDataBuild);
            Command.UploadMyChatDataCompleted += new EventHandler<CommandEventArgs>(UploadMyChatDataCompleted);

            // Group changes of every action type arrive here, but GroupAddCompleted only reacts to
            // a failed Add.
            Command.GroupInfoChanged += new EventHandler<GroupEventArgs>(GroupAddCompleted);

            Command.VoiceRecordingActionCompleted += new EventHandler<CommandEventArgs>(VoiceRecordingActionCompleted);
            //alert message detail completed
            Command.GetDetailMessageCompleted += new EventHandler<GetDetailMessageEventArgs>(GetDetailMessageCompleted);
            //message read completed
            Command.SetReadMessageCompleted += new EventHandler<MessageEventArgs>(SetReadMessageCompleted);
            //call read completed
            Command.SetReadMissedCallCompleted += new EventHandler<CallEventArgs>(SetReadMissedCallCompleted);
        }

        /// <summary>
        /// The force-close flag is set before marshalling, so it takes effect at once on the
        /// calling thread. The rest runs on the UI thread because it closes forms.
        /// </summary>
        void CommandClient_Disconnected(object sender, EventArgs e)
        {
            ActionManager.IsForceCloseMdoe = true;

            if (control.InvokeRequired)
            {
                try
                {
                    // Invoke blocks until the UI thread has run this handler again. If that fails
                    // the error is logged and the forms are left open.
                    control.Invoke(new EventHandler(CommandClient_Disconnected), sender, e);
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR("[MessengerActionHandler.CommandClient_Disconnected] " + ex.ToString());
                }
                return;
            }
            //frmWriteMessage에서 CursorManager.ResetCursor()를 호출하면서 종료 할 수 있기 때문에 미리 Floating폼들을 닫아줌.
            if (floatingList != null)
                floatingList.Clear();

            // Saves each floating window's position to XML, closes it, then nulls floatingList.
            FloatingFormListClear();

            // Closes the single-instance windows; _nameCard also clears its own field through its
            // Disposed handler.
            if (null != _nameCard)
                _nameCard.Close();
            if (null != _unifiedBox)
                _unifiedBox.Close();
            if (null != _environment)
                _environment.Close();
            if ((ActiveWindowList != null) && (ActiveWindowList.Count > 0))
            {
                // Closing a managed form fires FormClosed, which removes it from ActiveWindowList,
                // so the loop walks a copy to keep the list from changing during enumeration.
                Form[] frms = ActiveWindowList.ToArray();
                foreach (Form frm in frms)
                {
                    frm.Close();
                }

            }
        }

        /// <summary>
        /// Only a failed Add is reported; successes and other actions pass silently.
        /// </summary>
        void GroupAddCompleted(object sender, GroupEventArgs e)
        {
            if (!e.Success && (e.ActionType == ActionType.Add))	//그룹 추가 실패 처리
            {
                string error_msg = GetStr("Sid.Frm_GrpAdd_NotAllowErr");	//ID에 해당 하는 권한이 없습니다.
                string error_cap = string.Format("{0} {1}", GetStr("Sid.Frm_GrpEditNew_Cap"), GetStr("Sid.Frm_Txt_Failure"));	//그룹 추가 실패

                // The default text is the permission error. Result code "e1" switches it to the
                // duplicate-name message, and any other code keeps the default.
                switch (e.ResultCode)
                {
                    case "e1":
                        error_msg = GetStr("Sid.Frm_GrpAdd_SameNameErr");	//해당 그룹이 이미 존재 합니다.
                        break;
                }

                // BeginInvoke queues the message box on the UI thread and returns at once, so this
                // event handler is not held up by the modal box.
                control.BeginInvoke(new MethodInvoker(() =>
                {
                    XtraMessageBox.Show(control, error_msg, error_cap, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }));
            }
        }

        /// <summary>
        /// Routes through ActionManager with action "sendUserPCInfo", which InternalProc sends to
        /// SendUserPCInfo. owner travels as e.Owner and is handed to Command.SetUserPCInfo.
        /// </summary>
        internal static void CallSendUserPCInfo(object owner)
        {
           
            ActionEventArgs e = new ActionEventArgs(control, owner, "sendUserPCInfo", null);
            ActionManager.ActionProc(control, e);
            

        }

        /// <summary>
        /// 메시지 화면을 Call 한다
        /// </summary>
        /// <param name="source"></param>
        /// <param name="info"></param>
        public static void CallShowReceiveMessage(string source, object info)
        {
            // The third UxBarItem argument is the action name, here "show_recv_msg", which
            // InternalProc matches. info may be a message id (long) or a MessageInfoBase, the two
            // cases ShowReceiveMessage accepts.
            UxBarItem item = new UxBarItem("control", source, "show_recv_msg");
            ActionEventArgs calle = new ActionEventArgs(control, null, item, info);
            ActionManager.ActionProc(control, calle);
        }

        /// <summary>
        /// 메시지 화면을 Call 한다
        /// </summary>
        /// <param name="source"></param>
        /// <param name="info"></param>
        public static void CallMessageForward(string source, MessageInfoBase info)
        {
            // Action "msg_forward" makes ShowWriteMessage open the message with msgReply false.
            UxBarItem item = new UxBarItem("control", source, "msg_forward");
            ActionEventArgs calle = new ActionEventArgs(control, null, item, info);
            ActionManager.ActionProc(control, calle);
        }

        /// <summary>
        /// 메시지 화면을 Call 한다
        /// </summary>
        /// <param name="source"></param>
        /// <param name="info"></param>
        public static void CallMessageReply(string source, MessageInfoBase info)
        {
            // Action "msg_reply" sets msgReply true; for a ReceiveMessageInfo, its ReplyAll flag
            // then decides whether everyone is answered.
            UxBarItem item = new UxBarItem("control", source, "msg_reply");
            ActionEventArgs calle = new ActionEventArgs(control, null, item, info);
            ActionManager.ActionProc(control, calle);
        }

        /// <summary>
        /// 메시지 화면을 Call 한다
        /// </summary>
        /// <param name="source"></param>
        /// <param name="info"></param>
        [Obsolete("CallMessageReply를 사용하기 바람 MessageInfoBase.ReplyAll=true로 설정해서 사용하면 됨")]
        public static void CallMessageReplyAll(string source, MessageInfoBase info)
        {
            UxBarItem item = new UxBarItem("control", source, "msg_reply_all");
            ActionEventArgs calle = new ActionEventArgs(control, null, item, info);
            ActionManager.ActionProc(control, calle);
        }

        /// <summary>
        /// 메시지 화면을 표시하고 매개변수로 전달된 받는 사람에 추가를 한다.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="infos"></param>
        public static void CallWriteMessage(string source, UserInfo[] infos)
        {
            // All three overloads share action "write_message". ShowWriteMessage chooses how to
            // add recipients from the runtime type name of the tag, here UserInfo[].
            UxBarItem item = new UxBarItem("control", source, "write_message");
            ActionEventArgs calle = new ActionEventArgs(control, null, item, infos);
            ActionManager.ActionProc(control, calle);
        }

          /// <summary>
        /// 메시지 화면을 표시하고 매개변수로 전달된 받는 사람에 추가를 한다.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="infos"></param>
        public static void CallWriteMessage(string source, object tag)
        {
            // ApiRequestMessage calls this with an object[] tag, which ShowWriteMessage reads as
            // recipients, text and message class.
            UxBarItem item = new UxBarItem("control", source, "write_message");
            ActionEventArgs calle = new ActionEventArgs(control, null, item, tag);
            ActionManager.ActionProc(control, calle);
        }

        /// <summary>
        /// 메시지 화면을 표시하고 매개변수로 전달된 받는 사람에 추가를 한다.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="infos"></param>
        public static void CallWriteMessage(string source, string[] infos)
        {
            // A string[] tag reaches frmWriteMessage.UserAdd(string[]) unchanged.
            UxBarItem item = new UxBarItem("control", source, "write_message");
            ActionEventArgs calle = new ActionEventArgs(control, null, item, infos);
            ActionManager.ActionProc(control, calle);
        }

        /// <summary>
        /// 공지 화면을 표시하고 매개변수로 전달된 받는 사람에 추가를 한다.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="infos"></param>
        public static void CallWriteNotice(string source, object tag)
        {
            // Action "write_notice" runs ShowWriteNotice, which accepts UserInfo[], TreeNode[] or
            // GroupInfo[] tags and opens an empty notice for anything else.
            UxBarItem item = new UxBarItem("control", source, "write_notice");
            ActionEventArgs calle = new ActionEventArgs(control, null, item, tag);
            ActionManager.ActionProc(control, calle);
        }

        /// <summary>
        /// Floating 화면을 Call 한다
        /// </summary>
        /// <param name="source"></param>
        /// <param name="info"></param>
        public static void CallFloating(string source, UserInfo info)
        {
            // ShowFloating accepts a single UserInfo or a UserInfo[] as the tag.
            UxBarItem item = new UxBarItem("control", source, "floating");
            ActionEventArgs calle = new ActionEventArgs(control, null, item, info);
            ActionManager.ActionProc(control, calle);
        }

        /// <summary>
        /// 사용자 상세정보 화면을 Call 한다
        /// </summary>
        /// <param name="source"></param>
        /// <param name="info"></param>
        public static void CallShowUserInfo(string userId, UserType userType)
        {
            // Builds a stub that carries only id and type. HasOnlyUserId makes ShowUserInfo look
            // the user up locally first and request details from the server on a miss.
            UserInfo item = new UserInfo() { ID = userId, UserType = userType, HasOnlyUserId = true };
            CallShowUserInfo(item);
        }

        /// <summary>
        /// 사용자 상세정보 화면을 Call 한다
        /// </summary>
        /// <param name="source"></param>
        /// <param name="info"></param>
        public static void CallShowUserInfo(UserInfo user)
        {
            // Uses item type "button" instead of "control", with action "user_info".
            UxBarItem item = new UxBarItem("button", "user_info", "user_info");
            ActionEventArgs calle = new ActionEventArgs(control, null, item, user);
            ActionManager.ActionProc(control, calle);
        }

        /// <summary>
        /// 개별 설정 화면을 Call 한다
        /// </summary>
        public static void CallShowPersonalNotification(Form ownerForm)
        {
            // ownerForm travels as the tag and becomes the owner of the modal dialog in
            // ShowPersonalNoti; a null owner shows the dialog without one.
            UxBarItem item = new UxBarItem("control", "", "set_psn_noti");
            ActionEventArgs calle = new ActionEventArgs(control, "PersonalNotiControl", item, ownerForm);
            ActionManager.ActionProc(control, calle);
        }

        /// <summary>
        /// Clears the force-close flag left by a disconnect, logout or exit, then queues
        /// LoadFloatingData on the UI thread so saved floating windows are requested once this
        /// method has returned.
        /// </summary>
        public override void LoginSuccess()
        {
            ActionManager.IsForceCloseMdoe = false;
            ClientUtils.LoadCurrentTreeStyle();
            control.BeginInvoke(new MethodInvoker(LoadFloatingData));
        }


        /// <summary>
        /// Registers a form in ActiveWindowList and removes it again when it closes, so a
        /// disconnect can close every window still open. Callers that attach their own removal as
        /// well only remove an entry that is already gone, and List.Remove ignores that.
        /// </summary>
        internal static void AddManagedForm(Form frm)
        {
            ActiveWindowList.Add(frm);
            frm.FormClosed += (snd, ev) =>
            {
                RemoveManagedForm(frm);
            };
        }

        private static void RemoveManagedForm(Form frm)
        {
            ActiveWindowList.Remove(frm);
        }

        /// <summary>
        /// 상태 SubItem 의 Link 항목을 Popup 시 상태를 Checked 하도록 하는 Event Handler
        /// </summary>
        /// <param name="sender">ItemLink를 Owner로 가지고 있는 BarSubItem의</param>
        /// <param name="e"></param>
        internal static void Status_Popup(object sender, EventArgs e)
        {
            // Marks the link whose StatusInfo code equals the current status as pressed and
            // releases the others. Links whose tag is not a StatusInfo are left as they are.
            BarSubItem subItem = sender as BarSubItem;
            if (subItem == null)
                return;

            // The foreach casts each link to BarButtonItemLink, so every link in the submenu must
            // be of that type.
            foreach (BarButtonItemLink link in subItem.ItemLinks)
            {
                StatusInfo info = link.Item.Tag as StatusInfo;
                if (info == null)
                    continue;

                link.Item.Down = (info.Code == MyInfo.Instance.Status);
            }
        }

        /// <summary>
        /// 상태 SubItem 의 Link 항목을 Popup 시 상태를 Checked 하도록 하는 Event Handler
        /// </summary>
        /// <param name="sender">ItemLink를 Owner로 가지고 있는 BarSubItem의</param>
        /// <param name="e"></param>
        internal static void Status_BeforePopup(object sender, CancelEventArgs e)
        {
            // Reflection lets any popup owner with an ItemLinks property use this handler, not
            // only a BarSubItem. Owners without that property, or with a null collection, are
            // ignored.
            Type sndType = sender.GetType();
            System.Reflection.PropertyInfo pInfo = sndType.GetProperty("ItemLinks");
            if (pInfo == null)
                return;

            // The property value must be a BarItemLinkCollection or this cast throws.
            BarItemLinkCollection itemLinks = (BarItemLinkCollection)pInfo.GetValue(sender, null);
            if (itemLinks == null)
                return;
            foreach (BarButtonItemLink link in itemLinks)
            {
                StatusInfo info = link.Item.Tag as StatusInfo;
                if (info == null)
                    continue;

                link.Item.Down = (info.Code == MyInfo.Instance.Status);
            }
        }

        /// <summary>
        /// 상태 변경을 요청한다.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        internal static void StatusSelected(object sender, ItemClickEventArgs e)
        {
            // Items without a StatusInfo tag are ignored; the request is sent with the main
            // control as sender.
            StatusInfo status = e.Item.Tag as StatusInfo;
            if (status == null) return;
            InternalSetMyStatus(control, status.Code);
        }

        internal static void InternalSetMyStatus(object sender, StatusType status)
        {
            // No request is sent while Command is null.
            if (Command != null)
            {
                Command.SetMyStatus(sender, status);
            }
        }

        /// <summary>
        /// MessageAPI에서 메시지 전송을 요청 했을때 처리 함.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApiRequestMessage(object sender, Commands.Events.CommandEventArgs e)
        {
            // Marshals to the UI thread with Invoke, so the caller waits until the writer window
            // is set up.
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<Commands.Events.CommandEventArgs>(ApiRequestMessage), sender, e);
                return;
            }

            if (null == e.Tag)
            {
                LogUtil.DLog.WARN("{0} Param is NULL", "MessengerActionHandler.ApiRequestMessage");
                return;
            }

            // Simple type names are compared, so only an object[] tag passes. It goes on as the
            // tag of a "write_message" action and lands in the object[] branch of
            // ShowWriteMessage.
            if (string.Compare(e.Tag.GetType().Name, typeof(object[]).Name) != 0)
            {
                LogUtil.DLog.WARN("{0} Param is Not Supported Type, Type: {1}", "MessengerActionHandler.ApiRequestMessage", e.Tag.GetType().Name);
                return;
            }
            CallWriteMessage("ApiRequestMessage", e.Tag);
        }

        /// <summary>
        /// Opens the personal contact dialog and, on OK, sends Command.UserAdd with the entered
        /// user as a Personal contact. The tag decides the mode: a string[] of {parent id, group
        /// id} opens an empty dialog under that id, a UserInfo opens it prefilled in Insert mode,
        /// and anything else only logs. e.Handled is set in every case, including cancel.
        /// </summary>
        private static void ShowUserAdd(object sender, ActionEventArgs e)
        {
            string logDoc = "MessengerActionHadler.ShowUserAdd";
            DialogResult result = DialogResult.Abort;
            UserInfo newUser = null;

            // et상 주소록 Import 기능 추가 처리
            string comVal = string.Empty;
            int groupID = 0;

            if (e.Tag != null && string.Compare(e.Tag.GetType().Name, typeof(string[]).Name) == 0)
            {
                string[] param = e.Tag as string[];
                // With any length other than 2, comVal stays empty and groupID stays 0. For {"C1",
                // "12"} the dialog gets "C1" and the new user goes into group 12; a non-numeric
                // second entry leaves groupID at 0 because TryParse writes 0 on failure.
                if (param.Length == 2)
                {
                    comVal = param[0];
                    int.TryParse(param[1], out groupID);
                }

                frmPersonalEditDialogBox frmUserAdd = new frmPersonalEditDialogBox(comVal/*상위 com id 입력*/, SystemLoader.SiteInfo.Basic.Etc.UsePictureMaxBase);
                result = frmUserAdd.ShowDialog();

                if (result == DialogResult.OK)
                {
                    // The dialog's data is wrapped in a new UserInfo, and the group id from the
                    // tag is set on it afterwards.
                    newUser = new UserInfo(frmUserAdd.GetUserInfo());
                    newUser.GroupId = groupID;
                }
            }
            else if (e.Tag != null && e.Tag.GetType() == typeof(UserInfo))
            {	//자동 등록인 로긴시 등록.
                // Only an object whose runtime type is exactly UserInfo reaches here; a subclass
                // falls to the else branch.
                UserInfo user2 = (UserInfo)e.Tag;
                frmPersonalEditDialogBox frmUserAdd = new frmPersonalEditDialogBox(EditMode.Insert, user2, SystemLoader.SiteInfo.Basic.Etc.UsePictureMaxBase);
                result = frmUserAdd.ShowDialog();
                if (result == DialogResult.OK)
                {
                    newUser = new UserInfo(frmUserAdd.GetUserInfo());
                    newUser.GroupId = user2.GroupId;
                }
            }
            else
            {
                newUser = null;
                LogUtil.DLog.WARN("{0} Personal User Info Empty!", logDoc);
            }

            if (newUser != null)
            {
                // The user type is forced to Personal whichever branch produced the user.
                newUser.UserType = UserType.Personal;
                Command.UserAdd(control, newUser);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Requires a UserInfo[] of exactly one user. Otherwise it logs and returns without setting
        /// e.Handled.
        /// </summary>
        private static void ShowUserModify(object sender, ActionEventArgs e)
        {
            UserInfo user = null;
            if (e.Tag != null && string.Compare(e.Tag.GetType().Name, typeof(UserInfo[]).Name) == 0)
            {
                UserInfo[] users = e.Tag as UserInfo[];
                if (users != null && users.Length == 1)
                    user = users[0];
            }

            if (user == null)
            {
                LogUtil.DLog.WARN("{0} UserInfo is null", "MessengerActionHandler.ShowUserModify");
                return;
            }

            frmPersonalEditDialogBox frmUserModify = new frmPersonalEditDialogBox(user, SystemLoader.SiteInfo.Basic.Etc.UsePictureMaxBase);
            DialogResult result = frmUserModify.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The dialog returns new data, so the original ID and GroupId are copied back to
                // identify the record being changed.
                UserInfo modifyUser = new UserInfo(frmUserModify.GetUserInfo());
                modifyUser.ID = user.ID;
                modifyUser.GroupId = user.GroupId;
                Command.UserModify(control, modifyUser);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Expects a string[] of {comma-separated ids, display name}. For {"a,,b,", "Team"} the ids
        /// become ["a", "b"] because empty entries are dropped.
        /// </summary>
        private static void ShowUserDelete(object sender, ActionEventArgs e)
        {
            string[] users = null;
            string name = string.Empty;

            if (e.Tag != null && string.Compare(e.Tag.GetType().Name, typeof(string[]).Name) == 0)
            {
                string[] userInfo = e.Tag as string[];
                if (userInfo.Length == 2)
                {
                    users = userInfo[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    name = userInfo[1];
                }
            }

            // Button2 is the default button, so pressing Enter cancels the delete.
            DialogResult result = XtraMessageBox.Show(control,
                string.Format(GetStr("Sid.Frm_Contact_UserDelete_Confirm"), name),
                GetStr("Sid.Frm_Contact_UserDelete"),
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);

            if (DialogResult.OK == result)
            {
                Command.UserDelete(control, users);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Opens either the invite search window or the invite window, modelessly, and registers it
        /// with ActiveWindowList.
        /// </summary>
        private static void ShowUserJoin(object sender, ActionEventArgs e)
        {
            // Set on the static before either window is built, so both see the same root value.
            frmUserJoin.GroupRootValue = SystemLoader.HasMyChatGroup ? 3 : 2;
            
            // The search window opens for no tag, an empty UserInfo[], or any GroupInfo[] or
            // System.Windows.Forms.TreeNode[] tag. This test names the WinForms TreeNode, not the
            // aliased TreeNode used elsewhere in this file.
            if (e.Tag == null || (
                (string.Compare(e.Tag.GetType().Name, typeof(UserInfo[]).Name) == 0 && (e.Tag as UserInfo[]).Length == 0) ||
                (string.Compare(e.Tag.GetType().Name, typeof(GroupInfo[]).Name) == 0) || (string.Compare(e.Tag.GetType().Name, typeof(System.Windows.Forms.TreeNode[]).Name) == 0)))
            {
                frmUserJoinSearch frmSearch = new frmUserJoinSearch();
                frmSearch.StartPosition = FormStartPosition.CenterScreen;
                frmSearch.FormClosing += (snd, ev) =>
                {
                    RemoveManagedForm(frmSearch);
                };
                frmSearch.Show(control);
                e.Handled = true;
                AddManagedForm(frmSearch);
                return;
            }

            // Any other tag opens the invite form. Only a non-empty UserInfo[] prefills its users;
            // other types open it empty.
            frmUserJoin frm = new frmUserJoin(Data.UserJoinType.UserJoin, GroupType.Personal);	//조직도일때 Type이 다르기에 이쪽은 GroupType.Personal 단일 처리로 수정.
            if (e.Tag != null)
            {
                if (string.Compare(e.Tag.GetType().Name, typeof(UserInfo[]).Name) == 0)
                {
                    frm.UserAdd(new UserInfoEventArgs((UserInfo[])e.Tag, null));
                }
            }
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.FormClosing += (snd, ev) =>
            {
                RemoveManagedForm(frm);
            };
            frm.Show(control);
            e.Handled = true;
            AddManagedForm(frm);
        }

        /// <summary>
        /// Sends one GroupJoin request for a GroupInfo[] tag. A null tag passes the first check but
        /// returns at the null test, and other types do nothing.
        /// </summary>
        private static void ShowGroupJoin(object sender, ActionEventArgs e)
        {
            frmUserJoin.GroupRootValue = (SystemLoader.HasMyChatGroup) ? 3 : 2;        // MyChat그룹이 존재한다면 3아니면 2
            if (e.Tag == null || string.Compare(e.Tag.GetType().Name, typeof(GroupInfo[]).Name) == 0)
            {
                GroupInfo[] groups = e.Tag as GroupInfo[];
                if (groups == null) return;
                List<string> groupIds = new List<string>();
                foreach (GroupInfo group in groups)
                {
                    // Each group becomes "id|type", with the GroupType cast to byte; group 15 with
                    // a type byte of 2 gives "15|2".
                    groupIds.Add(string.Format("{0}|{1}", group.GroupId, (byte)group.GroupType));
                }
                Command.GroupJoin(sender, 3, GroupType.Personal, groupIds.ToArray());	//조직도일때 Type이 다르기에 이쪽은 GroupType.Personal 단일 처리로 수정.
            }

        }

        /// <summary>
        /// Opens the contact window in Export mode, modeless and registered with ActiveWindowList.
        /// </summary>
        private static void ShowContactExport(object sender, ActionEventArgs e)
        {
            frmExport frm = new frmExport(frmExport.PageMode.Export);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.Show();
            AddManagedForm(frm);
        }

        private static void ShowContactImport(object sender, ActionEventArgs e)
        {
            frmExport frm = new frmExport(frmExport.PageMode.Import);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.Show();
        }

        /// <summary>
        /// Shows the detail window for a UserInfo or for the first entry of a UserInfo[]. e.Handled
        /// is set first, so even an early return counts as handled.
        /// </summary>
        private static void ShowUserInfo(object sender, ActionEventArgs e)
        {
            e.Handled = true;
            if (e.Tag == null)
            {
                LogUtil.DLog.WARN("{0} UserInfo is null (EventArgs.Tag)", "MessengerActionHandler.ShowUserInfo");
                return;
            }

            UserInfo user = null;

            string typeName = e.Tag.GetType().Name;
            // Type names are compared, so only an exact UserInfo or UserInfo[] runtime type is
            // accepted.
            if (string.Compare(typeName, typeof(UserInfo[]).Name) == 0)
            {
                UserInfo[] users = e.Tag as UserInfo[];
                if (users != null && users.Length > 0)
                {
                    user = users[0];
                }
            }
            else if (string.Compare(typeName, typeof(UserInfo).Name) == 0)
            {
                UserInfo user1 = e.Tag as UserInfo;
                if (user1 != null)
                {
                    user = user1;
                }
            }

            if (user == null)
            {
                LogUtil.DLog.WARN("{0} UserInfo is null", "MessengerActionHandler.ShowUserInfo");
                return;
            }

            // A stub with only an id is first looked up in the local data. Only a miss sends a
            // server request, whose answer arrives in GetUserDetailInfoCompleted.
            if (user.HasOnlyUserId)
            {
                UserInfo userInfo = DataManager.GetUserInfo(user.ID);
                if (userInfo != null)
                {
                    ShowUserInfo(userInfo);
                    return;
                }
                // The key is added and the request sent inside the same lock, so a fast completion
                // waits for the lock and then finds the key.
                lock (lstUserReq)
                {
                    lstUserReq.Add(GetUserRequestKeyString(user));
                    Command.GetUserDetailInfo(control, user.ID, user.UserType, null);        // 사용자의 userType에 따라 요청
                }
            }
            else
            {
                ShowUserInfo(user);
            }
        }

        /// <summary>
        /// Marshals to the UI thread with Invoke so it can also be called from the server
        /// completion handler. If a detail window for the same OriginUserId is already open, that
        /// window is activated and the return leaves the lambda; otherwise a new one is bound,
        /// shown and registered.
        /// </summary>
        private static void ShowUserInfo(UserInfo info)
        {
            control.Invoke(new MethodInvoker(() =>
                {
                    foreach (Form frm in ActiveWindowList)
                    {
                        frmUserDetailInfoDragAble userDetailFrm = frm as frmUserDetailInfoDragAble;
                        if (userDetailFrm != null && userDetailFrm.OriginUserId == info.OriginUserId)
                        {
                            userDetailFrm.Activate();
                            return;
                        }
                    }
                    frmUserDetailInfoDragAble frmUserDetailInfo = null;
                    frmUserDetailInfo = new frmUserDetailInfoDragAble(info, SystemLoader.SiteInfo.Basic.Etc.UsePictureMaxBase);
                    frmUserDetailInfo.StartPosition = FormStartPosition.CenterScreen;
                    frmUserDetailInfo.StartDataBind();
                    frmUserDetailInfo.Show();
                    AddManagedForm(frmUserDetailInfo);
                }));
        }


        /// <summary>
        /// Only completions whose key ShowUserInfo recorded open a window; detail answers requested
        /// elsewhere pass through untouched.
        /// </summary>
        private void GetUserDetailInfoCompleted(object sender, UserInfoEventArgs e)
        {
            bool requested = false;
            lock (lstUserReq)
            {
                string keyString = GetUserRequestKeyString(e.Info);
                if (lstUserReq.Contains(keyString))
                {
                    lstUserReq.Remove(keyString);
                    requested = true;
                }
            }
            // The window opens after the lock is released, so the lock is not held while waiting
            // on the UI thread, which takes the same lock in ShowUserInfo.
            if (requested)
                ShowUserInfo(e.Info);
        }

        /// <summary>
        /// The key is "ID_UserType" with the enum name. Id "u7" with UserType.Personal gives
        /// "u7_Personal", so the same id under two user types is tracked as two requests.
        /// </summary>
        private static string GetUserRequestKeyString(UserInfo info)
        {	// 사용자의 userType 에 따른 처리 추가
            return string.Format("{0}_{1}", info.ID, info.UserType);
        }

        /// <summary>
        /// 별칭 수정 화면을 Call 한다
        /// </summary>
        /// <param name="e"></param>
        private static void ShowAliasEdit(ActionEventArgs e)
        {
            // Needs a UserInfo[] with exactly one user. Each rejected case logs and returns
            // without setting e.Handled.
            if (e.Tag == null)
            {
                LogUtil.DLog.WARN("{0} Param is NULL", "MessengerActionHandler.ShowAliasEdit");
                return;
            }

            if (string.Compare(e.Tag.GetType().Name, typeof(UserInfo[]).Name) != 0)
            {
                LogUtil.DLog.WARN("{0} Param is Not Supported, Type: {1}", "MessengerActionHandler.ShowAliasEdit", e.Tag.GetType().Name);
                return;
            }
            UserInfo[] users = (UserInfo[])e.Tag;

            if (users.Length != 1)
            {
                LogUtil.DLog.WARN("{0} Param is Not Enough", "MessengerActionHandler.ShowAliasEdit");
                return;
            }

            using (frmAliasEdit frmAliasEdit = new frmAliasEdit())
            {
                // Aliases are stored under the OriginUserId, and the dialog starts with the
                // current alias for it.
                string orgOriginId = users[0].OriginUserId;
                string alias = DataManager.GetAlias(orgOriginId);
                frmAliasEdit.SetAlias(string.Empty, orgOriginId, alias);

                frmAliasEdit.Text = GetStr("Sid.Frm_AliasEdit_Cap");
                frmAliasEdit.Info = GetStr("Sid.Frm_AliasEdit_Info");
                // Runs when the dialog saves. A null alias is sent as ActionType.Add; otherwise
                // the action starts as Modify.
                frmAliasEdit.AliasSaved += (aId, aAlias) =>
                    {
                        ActionType action = ActionType.Modify;
                        if (aAlias == null)
                        {
                            action = ActionType.Add;
                        }
                        else
                        {
                            if ((!string.IsNullOrEmpty(aAlias)) && string.IsNullOrEmpty(aAlias))
                            {
                                action = ActionType.Delete;
                            }
                        }
                        Command.UserAliasModify(control, aId, aAlias, action);
                    };

                // The dialog is modal, and the using block disposes it after it closes.
                frmAliasEdit.ShowDialog();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Keeps a single name card window: an active one is brought forward, and a new one is
        /// built only when the field is null.
        /// </summary>
        private static void ShowNameCard(object sender, ActionEventArgs e)
        {
            if (ClientUtils.CheckIsActiveForm(_nameCard))
            {
                _nameCard.Activate();
                return;
            }

            if (_nameCard == null)
            {
                _nameCard = new frmNameCard(MyInfo.Instance.Auth.SupportMMS, CoreUtils.RootPath, null);

                // Each completed card is sent as a short message with the card form as sender,
                // which SendNameCardCompleted uses to recognise its own results.
                _nameCard.NameCardCompleted += (sender2, e2) =>
                    {
                        Command.SendMessageService(_nameCard, e2.ToShortMessageData());
                    };

                // Clearing the field on dispose lets the next call build a fresh window.
                _nameCard.Disposed += (sender2, e2) =>
                {
                    _nameCard = null;
                };

                // Name and position joined by one space; with an empty position the name is used
                // alone, with no trailing space.
                _nameCard.FromName = MyInfo.Instance.Name + (string.IsNullOrEmpty(MyInfo.Instance.Position) ? "" : " " + MyInfo.Instance.Position);

                _nameCard.CorpName = MyInfo.Instance.CompanyName;
                _nameCard.GroupName = MyInfo.Instance.GroupName;

                _nameCard.InLineNumber = MyInfo.Instance.Telephone1WithPrefix;
                _nameCard.MobileNumber = MyInfo.Instance.MobileNo;
                _nameCard.Email = MyInfo.Instance.Email1;
                _nameCard.LogoImage = SystemLoader.MyInfoLogo;
                _nameCard.Show(control);
                AddManagedForm(_nameCard);
            }
        }

        /// <summary>
        /// Ignores service results whose sender is not exactly a frmNameCard, so other
        /// short-message sends do not trigger these prompts. On success, Yes keeps the card open
        /// for another send and No closes it; on failure the card stays open.
        /// </summary>
        private static void SendNameCardCompleted(object sender, MessageServiceEventArgs e)
        {
            if (e.SendControl == null)
                return;

            if (e.SendControl.GetType() != typeof(frmNameCard))
                return;

            if (control.InvokeRequired)
            {
                // Invoke runs this handler again on the UI thread; the type checks above have
                // already run on the calling thread.
                control.Invoke(new EventHandler<MessageServiceEventArgs>(SendNameCardCompleted), sender, e);
                return;
            }
            if (e.Success)
            {
                DialogResult result = XtraMessageBox.Show(
                    _nameCard,
                    GetStr("Sid.Frm_NCard_Success_Msg"),
                    string.Format("{0} {1}", GetStr("Sid.Frm_NCard_Cap"), GetStr("Sid.Frm_Txt_Completed")),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Information);
                if (result == DialogResult.No)
                {
                    _nameCard.Close();
                    _nameCard = null;
                }
            }
            else
            {
                XtraMessageBox.Show(
                    _nameCard,
                    GetStr("Sid.Frm_NCard_Failure_Msg"),
                    string.Format("{0} {1}", GetStr("Sid.Frm_NCard_Cap"), GetStr("Sid.Frm_Txt_Failure")),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 폴더 꾸미기 화면을 Call 한다
        /// </summary>
        /// <param name="e"></param>
        private static void ShowTreeDecoration(object sender, ActionEventArgs e)
        {
            // Marked handled before the modal dialog opens. On OK, the chosen style becomes
            // ClientUtils.TreeStyle.
            e.Handled = true;
            using (frmTreeDecoration frmDecoration = new frmTreeDecoration())
            {
                frmDecoration.StartPosition = FormStartPosition.CenterParent;

                DialogResult result = frmDecoration.ShowDialog();
                if (result == DialogResult.OK)
                {
                    ClientUtils.TreeStyle = frmDecoration.CurrentStyle;
                }
            }
        }

        #region UserProperty
        /// <summary>
        /// 개인화 통보 화면을 Call 한다
        /// </summary>
        /// <param name="e"></param>
        private void ShowPersonalNoti(ActionEventArgs e)
        {
            // Modal dialog seeded with the current user. Each save sends SetPersonalNoti with the
            // user id and setting carried by the event, and a Form tag, as passed by
            // CallShowPersonalNotification, becomes the dialog owner.
            using (frmPersonalNoti frmPNoti = new frmPersonalNoti())
            {
                frmPNoti.SetMyinfo(MyInfo.Instance);
                frmPNoti.PersonalNotiSave += (sender, ne) =>
                    {
                        Command.SetPersonalNoti(control, ne.UserId, ne.Noti);
                    };

                Form pForm = e.Tag as Form;
                if (pForm != null)
                {
                    frmPNoti.ShowDialog(pForm);

                }
                else
                {
                    frmPNoti.ShowDialog();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// 사용가능 알림 설정 화면을 Call 한다
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private static void ShowSetUseableAlarm(object sender, ActionEventArgs e)
        {
            // Uses the first user of a UserInfo[] tag. On OK, AlarmMonitor watches that user's
            // OriginUserId for chat and phone as chosen in the dialog. e.Handled is set whatever
            // the tag.
            if (e.Tag != null && string.Compare(e.Tag.GetType().Name, typeof(UserInfo[]).Name) == 0)
            {
                UserInfo[] users = (UserInfo[])e.Tag;
                if (users != null && users.Length >= 1)
                {
                    frmSetUseableAlarm frmAlarm = new frmSetUseableAlarm(users[0]);
                    frmAlarm.StartPosition = FormStartPosition.CenterParent;
                    DialogResult result = frmAlarm.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // 사용가능 알림 설정 & 알림 목록에 추가.
                        AlarmMonitor.Add(users[0].OriginUserId, frmAlarm.UseChatting, frmAlarm.UsePhone);
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// 사용가능 알림 화면을 Call 한다
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private static void ShowUseableAlarm(object sender, ActionEventArgs e)
        {
            // Marshals with Invoke because the alarm popup is created on the UI thread.
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<ActionEventArgs>(ShowUseableAlarm), sender, e);
                return;
            }

            // Expects {user id, text}, and the user must be in DataManager's local data; otherwise
            // nothing is shown and e.Handled stays false. A string[] of another length is ignored
            // without a log entry.
            if (e.Tag != null && string.Compare(e.Tag.GetType().Name, typeof(string[]).Name) == 0)
            {
                string[] data = e.Tag as string[];
                if (data != null && data.Length == 2)
                {
                    UserInfo user = DataManager.GetUserInfo(data[0]);
                    if (null != user)
                    {
                        frmUseableAlarm frmAlarm = new frmUseableAlarm(user, data[1]);
                        frmAlarm.StartPosition = FormStartPosition.Manual;
                        // Positioned manually at the location frmUseableAlarm.GetStartLocation
                        // computes from the main control; TopMost keeps the popup above other
                        // windows.
                        frmAlarm.Location = frmUseableAlarm.GetStartLocation(MessengerActionHandler.control, frmAlarm);
                        frmAlarm.TopMost = true;
                        frmAlarm.Show();
                        e.Handled = true;
                        return;
                    }
                }
            }
            else
            {
                LogUtil.DLog.WARN("{0} Param is NULL", "MessengerActionHandler.ShowUseableAlarm");
            }
        }
        #endregion

        /// <summary>
        /// Builds a message writer whose recipients or content come from the tag, chosen by its
        /// runtime type name. BeginInvoke is used, so a call from a worker thread returns before
        /// the window exists.
        /// </summary>
        private static void ShowWriteMessage(object sender, ActionEventArgs e)
        {
            if (control.InvokeRequired)
            {
                control.BeginInvoke(new EventHandler<ActionEventArgs>(ShowWriteMessage), sender, e);
                return;
            }

            LogUtil.DLog.INFO("MessengerActionHandler.ShowWriteMessage");
            // Without message permission no window opens, and e.Handled stays false.
            if (!MyInfo.Instance.Auth.Message)
            {
                LogUtil.DLog.INFO("{0} / MessageAuth false!! ", "MessengerActionHandler.ShowWriteMessage");
                return;
            }
            //메시지 작성
            frmWriteMessage frmWrite = new frmWriteMessage();
            frmWrite.MessageClass = MessageClass.Msg;

            // 쓰기창 이므로 프로그램이 자체적으로 닫지 않는다.
            frmWrite.IsUserLoading = true;
            // A null tag gives an empty type name, so no branch below matches and the writer opens
            // blank.
            string typeName = e.Tag != null ? e.Tag.GetType().Name : string.Empty;
            #region 전달된 사람
            if (e.Tag != null && string.Compare(typeName, typeof(UserInfo[]).Name) == 0)
            {
                frmWrite.UserAdd((UserInfo[])e.Tag);
            }
            else if (e.Tag != null && string.Compare(typeName, typeof(UserInfo).Name) == 0)
            {
                frmWrite.UserAdd((UserInfo)e.Tag);
            }
            else if (e.Tag != null && string.Compare(typeName, typeof(string[]).Name) == 0)
            {
                frmWrite.UserAdd((string[])e.Tag);
            }
            else
            {
                // A received or sent message opens the writer in reply or forward mode, with the
                // flags taken from the action string.
                if (e.Tag != null && (string.Compare(typeName, typeof(ReceiveMessageInfo).Name) == 0 || string.Compare(typeName, typeof(SendMessageInfo).Name) == 0))
                {
                    bool msgReply = false;
                    bool replyAll = false;
                    // Only "msg_forward" and "msg_reply" have cases; for other actions msgReply
                    // stays false.
                    switch (e.Action)
                    {
                        case "msg_forward":
                            msgReply = false;
                            break;
                        case "msg_reply":
                            msgReply = true;
                            break;
                    }
                    if (msgReply && (e.Tag is ReceiveMessageInfo))
                    {
                        // 응답시 전체응답 여부
                        replyAll = ((ReceiveMessageInfo)e.Tag).ReplyAll;
                    }

                    MessageInfoBase info = e.Tag as MessageInfoBase;
                    frmWrite.SetReplyMessage(info, msgReply, replyAll);

                }
                else if (e.Tag != null && string.Compare(typeName, typeof(object[]).Name) == 0)
                {
                    // Each element is classified by its runtime type name: a string[] gives the
                    // recipients, a string the text and a MessageClass the class. A later element
                    // of the same kind replaces an earlier one, and every element must be non-null
                    // because GetType is called on it.
                    object[] array = e.Tag as object[];
                    string[] tos = null;
                    string msg = string.Empty;
                    MessageClass messageClass = MessageClass.Msg;

                    foreach (object obj in array)
                    {
                        if (string.Compare(obj.GetType().Name, typeof(string[]).Name) == 0)
                        {
                            tos = obj as string[];
                        }
                        else if (string.Compare(obj.GetType().Name, typeof(string).Name) == 0)
                        {
                            msg = obj as string;
                        }
                        else if (string.Compare(obj.GetType().Name, typeof(MessageClass).Name) == 0)
                        {
                            messageClass = (MessageClass)obj;
                        }
                    }

                    frmWrite.UserAdd(tos);
                    frmWrite.MessageClass = messageClass;
                    // The text is replaced only when one was supplied, so an empty string keeps
                    // the writer's own content.
                    if (!string.IsNullOrEmpty(msg))
                        frmWrite.Message = msg;
                }
                else if (e.Tag != null && string.Compare(typeName, typeof(TreeNode[]).Name) == 0)
                {
                    frmWrite.UserAdd(e.Tag as TreeNode[]);
                }
                else if (e.Tag != null && string.Compare(typeName, typeof(GroupInfo[]).Name) == 0)
                {
                    frmWrite.UserAdd(e.Tag as GroupInfo[]);
                }
            }
            #endregion

            // IsUserLoading is true only while the recipients are being added.
            frmWrite.IsUserLoading = false;
            AddManagedForm(frmWrite);
            frmWrite.FormClosed += (sender2, e2) =>
            {
                RemoveManagedForm(frmWrite);
            };

            frmWrite.Show();
            // BringToFront on the native handle raises the new window over others after Show.
            ClientUtils.BringToFront(frmWrite.Handle);

            e.Handled = true;
        }

        /// <summary>
        /// Notice writer: the same steps as ShowWriteMessage, but with MessageClass.Ntc, no
        /// permission check and only three tag types. There is no marshalling, so it must be called
        /// on the UI thread; TreeNode here is the aliased type.
        /// </summary>
        private static void ShowWriteNotice(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessengerActionHandler.ShowWriteNotice");
            //메시지 작성
            frmWriteMessage frmWrite = new frmWriteMessage();
            frmWrite.MessageClass = MessageClass.Ntc;

            // 쓰기창 이므로 프로그램이 자체적으로 닫지 않는다.
            frmWrite.IsUserLoading = true;
            string typeName = e.Tag != null ? e.Tag.GetType().Name : string.Empty;
            #region 전달된 사람
            if (e.Tag != null && string.Compare(typeName, typeof(UserInfo[]).Name) == 0)
            {
                frmWrite.UserAdd((UserInfo[])e.Tag);
            }
            else if (e.Tag != null && string.Compare(typeName, typeof(TreeNode[]).Name) == 0)
            {
                frmWrite.UserAdd(e.Tag as TreeNode[]);
            }
            else if (e.Tag != null && string.Compare(typeName, typeof(GroupInfo[]).Name) == 0)
            {
                frmWrite.UserAdd(e.Tag as GroupInfo[]);
            }
            #endregion
            frmWrite.IsUserLoading = false;
            AddManagedForm(frmWrite);
            frmWrite.FormClosed += (sender2, e2) =>
            {
                RemoveManagedForm(frmWrite);
            };

            frmWrite.Show();
            e.Handled = true;
        }

        /// <summary>
        /// File-sending writer: a message writer with IsSendFileMode set, accepting the same tag
        /// types as ShowWriteNotice.
        /// </summary>
        private static void ShowWriteFile(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessengerActionHandler.ShowWriteFile");
            //메시지 작성(File 전송모드)
            frmWriteMessage frmWrite = new frmWriteMessage();
            frmWrite.MessageClass = MessageClass.Msg;
            frmWrite.IsSendFileMode = true;

            // 쓰기창 이므로 프로그램이 자체적으로 닫지 않는다.
            frmWrite.IsUserLoading = true;
            string typeName = e.Tag != null ? e.Tag.GetType().Name : string.Empty;
            #region 전달된 사람
            if (e.Tag != null && string.Compare(typeName, typeof(UserInfo[]).Name) == 0)
            {
                frmWrite.UserAdd((UserInfo[])e.Tag);
            }
            else if (e.Tag != null && string.Compare(typeName, typeof(TreeNode[]).Name) == 0)
            {
                frmWrite.UserAdd(e.Tag as TreeNode[]);
            }
            else if (e.Tag != null && string.Compare(typeName, typeof(GroupInfo[]).Name) == 0)
            {
                frmWrite.UserAdd(e.Tag as GroupInfo[]);
            }
            #endregion
            frmWrite.IsUserLoading = false;
            AddManagedForm(frmWrite);
            frmWrite.FormClosed += (sender2, e2) =>
            {
                RemoveManagedForm(frmWrite);
            };

            frmWrite.Show();
            e.Handled = true;
        }

        // 에러 메세지 전송
        /// <summary>
        /// 지정된 사용자에게 지정된 메세지를 전달한다.
        /// </summary>
        /// <param name="sender">메신저 객체 </param>
        /// <param name="e">[0]-보낼 사용자 목록, [1]-지정 메세지, [2]-참조 사용자</param>
        private static void SendErrorMessage(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessengerActionHandler.SendErrorMessage");

            if (null == e.Tag)
            {
                LogUtil.DLog.WARN("{0} Param is NULL", "MessengerActionHandler.SendErrorMessage");
                return;
            }

            if (string.Compare(e.Tag.GetType().Name, typeof(object[]).Name) != 0)
            {
                LogUtil.DLog.WARN("{0} Param is Not Supported Type, Type: {1}", "MessengerActionHandler.SendErrorMessage", e.Tag.GetType().Name);
                return;
            }
            // Exactly three elements are required. Each must be non-null because its type name is
            // read, and an element of the wrong type leaves its variable null or empty.
            object[] data = e.Tag as object[];
            if (data.Length != 3)
            {
                LogUtil.DLog.WARN("{0} Not enough Params ", "MessengerActionHandler.SendErrorMessage");
                return;
            }

            frmWriteMessage frmWrite = new frmWriteMessage();

            string[] tos = null;
            string msg = string.Empty;
            string[] cc = null;

            if (string.Compare(data[0].GetType().Name, typeof(string[]).Name) == 0)
            {
                tos = data[0] as string[];
            }
            if (string.Compare(data[1].GetType().Name, typeof(string).Name) == 0)
            {
                msg = data[1] as string;
            }
            if (string.Compare(data[2].GetType().Name, typeof(string[]).Name) == 0)
            {
                cc = data[2] as string[];
            }

            // Show followed by Hide creates the writer's window and handle without leaving it
            // visible, before StealthSendMessage sends tos, cc and msg.
            frmWrite.Show();
            frmWrite.Hide();
            frmWrite.StealthSendMessage(tos, cc, msg);

            e.Handled = true;
        }

        /// <summary>
        /// Opens the read window only for ids this instance requested, then drops the id.
        /// CallShowReceiveMessage passes a MessageInfoBase, so ShowReceiveMessage takes its display
        /// branch, which does not touch this list.
        /// </summary>
        private void GetDetailMessageCompleted(object sender, GetDetailMessageEventArgs e)
        {
            lock (messageDetailReq)
            {
                if (messageDetailReq.Contains(e.Info.MessageID))
                {
                    CallShowReceiveMessage("NotifyActionHandler.AlertMessage", e.Info);
                    messageDetailReq.Remove(e.Info.MessageID);
                }
            }
        }

        private void SetReadMessageCompleted(object sender, MessageEventArgs e)
        {
            // Decrements the missed-message counter once per read message and never goes below
            // zero: a count of 3 is written back as 2, and 0 is left alone.
            int missedMessageCount = DataManager.CountInfoManager.GetCount("missedMessage");
            if (missedMessageCount > 0)
                DataManager.CountInfoManager.AddCount("missedMessage", --missedMessageCount);
        }

        private void SetReadMissedCallCompleted(object sender, CallEventArgs e)
        {
            // Reading all missed calls writes 0. Reading one decrements the counter the same way
            // as for messages, for example 5 becomes 4.
            if (e.IsAll)
            {
                DataManager.CountInfoManager.AddCount("missedCall", 0);
            }
            else
            {
                int missedCallCount = DataManager.CountInfoManager.GetCount("missedCall");
                if (missedCallCount > 0)
                    DataManager.CountInfoManager.AddCount("missedCall", --missedCallCount);
            }
        }

        private void ShowReceiveMessage(object sender, ActionEventArgs e)
        {
            // A long tag is a message id. Its detail is requested once, a repeat request while
            // that id is still pending is only logged, and the answer arrives in
            // GetDetailMessageCompleted.
            if (e.Tag is long)
            {
                long msgId = (long)e.Tag;
                lock (messageDetailReq)
                {
                    if (!messageDetailReq.Contains(msgId))
                    {
                        messageDetailReq.Add(msgId);
                        Command.GetDetailMessage(this, msgId, true);
                    }
                    else
                    {
                        LogUtil.DLog.WARN("[NotifyActionHandler.ShowMessageForm] Already Requested MessageDetailInfo!! MsgId: " + msgId);
                    }
                }
            }
            else if (e.Tag is MessageInfoBase)
            {
                // A message object opens the read window directly.
                frmReadMessage frm = new frmReadMessage((MessageInfoBase)e.Tag);
                frm.FormClosed += (sender2, e2) =>
                {
                    RemoveManagedForm(frm);
                };
                AddManagedForm(frm);
                // Turning TopMost on and straight off again raises the window above others without
                // leaving it always on top.
                frm.TopMost = true;
                frm.TopMost = false;
                frm.Show();
                ClientUtils.BringToFront(frm.Handle);

                // The window flashes only when the source string is exactly
                // "ReceiveMessageReadCompleted".
                if (e.Source != null && string.Compare(e.Source.GetType().Name, typeof(string).Name) == 0 &&
                    string.Compare((string)e.Source, "ReceiveMessageReadCompleted") == 0)
                {
                    ClientUtils.FlashWindowEx(frm);
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Runs on the UI thread after login. It recreates floatingList if a disconnect nulled it,
        /// reads the saved entries and asks the server to add all of them in one call. The forms
        /// themselves are created in FloatingUserChanged, which takes their saved size and position
        /// from this same list.
        /// </summary>
        private static void LoadFloatingData()
        {
            if (floatingList == null)
            {
                floatingList = new FloatingInfoCollection();
            }

            // Without a settings path nothing is read, and floatingList stays empty.
            if (string.IsNullOrEmpty(CoreUtils.SettingPath))
                return;

            floatingList.Path = CoreUtils.SettingPath;
            floatingList.ReadXml();

            if (floatingList.Count == 0)
                return;

            // The FloatingInfo entries are collected into a list of TinyFloatingInfo, the element
            // type SetFloating takes.
            List<TinyFloatingInfo> newList = new List<TinyFloatingInfo>();
            foreach (FloatingInfo item in floatingList)
            {
                newList.Add(item);
            }
            Command.SetFloating(control, newList, ActionType.Add);
        }

        /// <summary>
        /// Requests floating windows for a UserInfo or UserInfo[] tag, with one SetFloating call
        /// per user. Any other tag type leaves the list empty, so nothing is sent.
        /// </summary>
        private static void ShowFloating(object sender, ActionEventArgs e)
        {
            UserTable floatingUsers = DataManager.FloatingUser;

            if (e.Tag == null)
            {
                LogUtil.DLog.WARN("{0} Tag is NULL / Source: {1}", "MessengerActionHandler.ShowFloating", e.Source);
                return;
            }

            List<UserInfo> users = new List<UserInfo>();
            if (string.Compare(e.Tag.GetType().Name, typeof(UserInfo).Name) == 0)
            {
                UserInfo info = e.Tag as UserInfo;
                users.Add(info);
            }
            else if (string.Compare(e.Tag.GetType().Name, typeof(UserInfo[]).Name) == 0)
            {
                UserInfo[] info = e.Tag as UserInfo[];
                if (info != null)
                    users.AddRange(info);
            }

            foreach (UserInfo user in users)
            {
                // The return ends the whole method at the first user already floating, so users
                // after it in the array are not requested.
                if (DataManager.UserContains(floatingUsers, user.OriginUserId, user.OriginUserType))
                    return;

                List<TinyFloatingInfo> list = new List<TinyFloatingInfo>();
                list.Add(new TinyFloatingInfo(user.OriginUserId, user.OriginUserType));
                Command.SetFloating(control, list, ActionType.Add);

            }
        }

        /// <summary>
        /// Needs exactly one user in a UserInfo[] tag. The shortcut name is the sender name passed
        /// through ClientUtils.ReplaceFileName, and the user's ID goes with it.
        /// </summary>
        private static void CreateUserShortcut(object sender, ActionEventArgs e)
        {
            UserInfo user = null;
            if (e.Tag != null && string.Compare(e.Tag.GetType().Name, typeof(UserInfo[]).Name) == 0)
            {
                UserInfo[] info = e.Tag as UserInfo[];
                if (info != null && info.Length == 1)
                {
                    user = info[0];
                }
            }
            if (user == null)
            {
                LogUtil.DLog.WARN("{0} UserInfo is null", "MessengerActionHandler.CreateUserShortcut");
                return;
            }
            string nameValue = ClientUtils.ReplaceFileName(ClientUtils.GetSenderName(user, NameViewType.None));

            // 사용자의 이름과 ID로 단축아이콘 생성
            ChatShortcutHandler.CreateUserShortcut(nameValue, user.ID);
        }

        /// <summary>
        /// Creates a floating window for each added floating user and ignores other action types.
        /// Marshals to the UI thread with Invoke.
        /// </summary>
        private static void FloatingUserChanged(object sender, FloatingEventArgs e)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler<FloatingEventArgs>(FloatingUserChanged), sender, e);
                return;
            }

            if (e.ActionType != ActionType.Add)
                return;

            foreach (var item in e.Items)
            {
                // Items whose user has no row in DataManager.FloatingUser are skipped.
                DataRow drUser = DataManager.GetUserDataRow(DataManager.FloatingUser, item.uID);
                if (drUser == null)
                    continue;

                frmFloating frm;
                frm = new frmFloating(drUser);
                

                // The close button asks the server to delete this floating entry and drops the
                // form from frmFloatingList.
                frm.CloseButtonClicked += (sender2, e2) =>
                {
                    List<TinyFloatingInfo> list = new List<TinyFloatingInfo>();
                    list.Add(new TinyFloatingInfo(frm.UserId, frm.UserType));
                    Command.SetFloating(control, list, ActionType.Delete);

                    /* 
			        * MyChat 의 경우 Floating 약속된 ID 인 'MCHT' 가 들어오기 때문에 m_FloatingList 의 Remove를 호출할 수 없으나
			        * OneToOne 의 경우 같은 Floating 폼인 경우 갱신되는 순간은 DataManager.UserChanged를 통해서만
			        * 가능하기 때문에 m_FloatingList 안의 Remove를 따로 호출할 수 없음 
			        */
                    frmFloatingList.Remove(frm);
                };

                // 기존 저장된 정보가 있다면 위치와 사이즈를 계산하여 설정하도록 한다.
                FloatingInfo info = GetFloatingInfo(item.uID, item.uTY);
                // A saved entry restores the previous location and size. Without one,
                // WindowPosManager places the form using its "floating" setting.
                if (info != null)
                {
                    frm.Location = info.Location;
                    frm.Size = info.Size;
                    frm.StartPosition = FormStartPosition.Manual;
                }
                else
                {
                    WindowPosManager.SetWindow(frm, "floating");
                }

                frm.Show();
                //frmFloatingList 에 등록한다.
                frmFloatingList.Add(frm);
            }
        }

        /// <summary>
        /// Linear search of floatingList for the first entry with the same id and user type,
        /// returning null if none matches. floatingList must not be null here; it is null after
        /// FloatingFormListClear until LoadFloatingData runs.
        /// </summary>
        private static FloatingInfo GetFloatingInfo(string userId, UserType type)
        {
            FloatingInfo result = null;

            foreach (FloatingInfo item in floatingList)
            {
                if (
                    string.Equals(item.uID, userId) &&
                    item.uTY == type)
                {
                    result = item;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Saves every open floating form's id, type and bounds into floatingList, closes the
        /// forms, writes the XML and then nulls floatingList.
        /// </summary>
        private void FloatingFormListClear()
        {
            if (frmFloatingList != null)
            {
                // The earlier entries are discarded first, so the XML afterwards holds only the
                // forms open at this moment.
                bool FloatingSave = floatingList != null ? true : false;

                if (FloatingSave)
                    floatingList.Clear();

                // The loop runs over a copy, and every entry must be a frmFloating because foreach
                // casts each one.
                Form[] frms = new Form[frmFloatingList.Count];
                frmFloatingList.CopyTo(frms);

                foreach (frmFloating frmFloating in frms)
                {
                    floatingList.Add(
                        new FloatingInfo(
                            frmFloating.UserId,
                            frmFloating.UserType,
                            frmFloating.Left,
                            frmFloating.Top,
                            frmFloating.Width,
                            frmFloating.Height));
                    frmFloating.Close();
                }
                frmFloatingList.Clear();

                if (FloatingSave)
                {
                    // Writing happens only if floatingList existed at the start, and the list is
                    // released afterwards; LoadFloatingData rebuilds it at the next login.
                    floatingList.WriteXml();
                    floatingList.Clear();
                    floatingList = null;
                }
            }
        }

        /// <summary>
        /// 단문 메시지를 작성하는 폼을 표시한다
        /// </summary>
        /// <param name="source"></param>
        /// <param name="userInfo"></param>
        private static void ShowShortMessage(object sender, ActionEventArgs e)
        {
            // Short message writer prefilled from a UserInfo[] or TreeNode[] tag; other tags open
            // it empty. BeginInvoke moves the work to the UI thread.
            if (control.InvokeRequired)
            {
                control.BeginInvoke(new EventHandler<ActionEventArgs>(ShowShortMessage), sender, e);
                return;
            }

            frmWriteShortMessage frmSms = new frmWriteShortMessage();
            string typeName = e.Tag != null ? e.Tag.GetType().Name : string.Empty;
            if (e.Tag != null && string.Compare(typeName, typeof(UserInfo[]).Name) == 0)
            {
                frmSms.UserAdd(e.Tag as UserInfo[]);
            }
            else if (e.Tag != null && string.Compare(typeName, typeof(TreeNode[]).Name) == 0)
            {
                frmSms.UserAdd(e.Tag as TreeNode[]);
            }

            frmSms.Show();
            AddManagedForm(frmSms);
        }
        
        /// <summary>
        /// 단문 메시지를 작성하는 폼을 표시한다
        /// </summary>
        /// <param name="source"></param>
        /// <param name="userInfo"></param>
        private static void ShowBroadCastMessage(object sender, ActionEventArgs e)
        {
            // Same flow as ShowShortMessage, but with frmWriteIPTMessage.
            if (control.InvokeRequired)
            {
                control.BeginInvoke(new EventHandler<ActionEventArgs>(ShowBroadCastMessage), sender, e);
                return;
            }

            frmWriteIPTMessage frmSms = new frmWriteIPTMessage();
            string typeName = e.Tag != null ? e.Tag.GetType().Name : string.Empty;
            if (e.Tag != null && string.Compare(typeName, typeof(UserInfo[]).Name) == 0)
            {
                frmSms.UserAdd(e.Tag as UserInfo[]);
            }
            else if (e.Tag != null && string.Compare(typeName, typeof(TreeNode[]).Name) == 0)
            {
                frmSms.UserAdd(e.Tag as TreeNode[]);
            }

            frmSms.Show();
            AddManagedForm(frmSms);
        }
        
        
        /// <summary>
        /// 통합메시지 페이지(페이지는 파라메터로 셋팅하며 파라메터가 없다면 기본 메시지수신함 활성화)
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private static void ShowUnifiedBox(object sender, ActionEventArgs e)
        {
            string ownerName = string.Empty;

            if (e.Owner != null)
            {
                System.Reflection.PropertyInfo prop = e.Owner.GetType().GetProperty("Name");
                if (prop != null)
                {
                    ownerName = (string)prop.GetValue(e.Owner, null);
                }
            }

            // Maps the tag string to a start page. A missing, non-string or unknown tag selects
            // RecvMessage, and "missedCall" and "missed_call" both select MissedCall. e.Handled is
            // not set.
            UnifiedBoxPages page = UnifiedBoxPages.RecvMessage;

            if (e.Tag != null && string.Compare(e.Tag.GetType().Name, typeof(string).Name) == 0)
            {
                switch ((string)e.Tag)
                {
                    case "recvMsg":
                    case "call":
                        page = UnifiedBoxPages.RecvMessage;
                        break;
                    case "sendMsg":
                        page = UnifiedBoxPages.SendMessage;
                        break;
                    case "chat":
                        page = UnifiedBoxPages.ChatHistory;
                        break;
                    case "allCall":
                        page = UnifiedBoxPages.AllCall;
                        break;
                    case "missedCall":
                    case "missed_call":
                        page = UnifiedBoxPages.MissedCall;
                        break;
                    case "recvCall":
                        page = UnifiedBoxPages.RecvCall;
                        break;
                    case "sendCall":
                        page = UnifiedBoxPages.SendCall;
                        break;
                    case "IPTRecvMessage":
                        page = UnifiedBoxPages.IPTRecvMessage;
                        break;
                    case "IPTSendMessage":
                        page = UnifiedBoxPages.IPTSendMessage;
                        break;
                    default:
                        page = UnifiedBoxPages.RecvMessage;
                        break;
                }
            }

            // This action passes no search text.
            ShowUnifiedBox(page, null);
        }

        /// <summary>
        /// 통합메시지 페이지를 보여준다
        /// </summary>
        /// <param name="page"></param>
        /// <param name="initSearchText"></param>
        private static void ShowUnifiedBox(UnifiedBoxPages page, string initSearchText)
        {
            // Creates the box when none is active. Otherwise it restores the box from minimized,
            // switches it to the requested page and search text, and focuses it.
            if (!ClientUtils.CheckIsActiveForm(_unifiedBox))
            {
                _unifiedBox = new frmUnifiedBox(page, initSearchText);
                _unifiedBox.Show();
            }
            else
            {
                if (_unifiedBox.WindowState == FormWindowState.Minimized)
                {
                    _unifiedBox.WindowState = FormWindowState.Normal;
                }
                _unifiedBox.SetInitSearchText(page, initSearchText);
                _unifiedBox.InitPage = page;
                _unifiedBox.Focus();
            }
        }

        /// <summary>
        /// 메시지수신함 이력조회
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private static void ShowUnifiedBoxMessageHistory(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowUnifiedBoxMessageHistory");
            string searchText = string.Empty;
            // Searches the received-message page for the first user's name; with no user the page
            // opens with an empty search.
            if (e.Tag != null && string.Compare(e.Tag.GetType().Name, typeof(UserInfo[]).Name) == 0)
            {
                UserInfo[] users = e.Tag as UserInfo[];

                if (users != null && users.Length > 0)
                {
                    searchText = users[0].Name;
                }

            }

            ShowUnifiedBox(UnifiedBoxPages.RecvMessage, searchText);
            e.Handled = true;
        }

        /// <summary>
        /// 대화이력조회
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private static void ShowUnifiedBoxChattingHistory(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowUnifiedBoxChattingHistory");
            string userName = string.Empty;
            if (e.Tag != null && string.Compare(e.Tag.GetType().Name, typeof(UserInfo[]).Name) == 0)
            {
                UserInfo[] users = e.Tag as UserInfo[];
                if (users != null && users.Length > 0)
                    userName = users[0].Name;
            }

            // Without a name it logs and returns unhandled; otherwise the chat history page opens
            // filtered by that name.
            if (string.IsNullOrEmpty(userName))
            {
                LogUtil.DLog.WARN("{0} UserName is NULL", "MessageActionHandler.ShowUnifiedBoxChattingHistory");
                return;
            }

            ShowUnifiedBox(UnifiedBoxPages.ChatHistory, userName);
            e.Handled = true;
        }

        /// <summary>
        /// 부재중전화
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private static void ShowUnifiedBoxMissedCall(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowUnifiedBoxMissedCall");
            // Opens the box on the missed call page with no search text.
            ShowUnifiedBox(UnifiedBoxPages.MissedCall, null);
            e.Handled = true;
        }

        /// <summary>
        /// 읽지않은 메시지
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private static void ShowUnifiedBoxMissedMessage(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowUnifiedBoxMissedMessage");
            // Unread messages are shown on the received-message page.
            ShowUnifiedBox(UnifiedBoxPages.RecvMessage, null);
            e.Handled = true;
        }

        /// <summary>
        /// 음성메시지
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private void ShowUnifiedBoxVoiceMail(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowUnifiedBoxVoiceMail");
            e.Handled = true;
        }

        /// <summary>
        /// 녹음파일
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private void ShowUnifiedBoxVoiceRecording(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowUnifiedBoxVoiceRecording");
            e.Handled = true;
        }

        /// <summary>
        /// 부재중 알림
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sender"></param>
        private static void ShowUnifiedBoxMissedNotice(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowUnifiedBoxMissedNotice");
            e.Handled = true;
        }

        private static void ShowVideoConference(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowVideoConference");
        }

        private void ShowVideoConferenceAppoint(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowVideoConferenceAppoint");
            // Fills the "rvc" link's parameter template: the channel and open-type placeholders
            // get fixed codes, :Open_emno: gets the own ID and :Attend_emno: the comma-joined
            // OriginUserIds. With own ID "u1" and users "u2" and "u3",
            // "own=:Open_emno:&att=:Attend_emno:" becomes "own=u1&att=u2,u3". A tag other than
            // UserInfo[] leaves the attendee list empty.
            List<string> rvcIds = new List<string>();
            if (e.Tag != null && string.Compare(e.Tag.GetType().Name, typeof(UserInfo[]).Name) == 0)
            {
                UserInfo[] users = e.Tag as UserInfo[];
                foreach (UserInfo user in users)
                {
                    rvcIds.Add(user.OriginUserId);
                }
            }

            LinkInfo linkInfo = DataManager.ExtnalLinkMgr["rvc"]; //화상회의 예약
            // Without a configured "rvc" link it logs and returns unhandled.
            if (linkInfo == null)
            {
                LogUtil.DLog.WARN("{0} LinkInfo is NULL", "MessageActionHandler.ShowVideoConferenceAppoint");
                return;
            }

            string parameters = linkInfo.Parameter;
            parameters = parameters.Replace(":Chnl_type_clcd:", "CT");
            parameters = parameters.Replace(":Open_type:", "02");

            parameters = parameters.Replace(":Open_emno:", MyInfo.Instance.ID);
            parameters = parameters.Replace(":Attend_emno:", string.Join(",", rvcIds.ToArray()));

            e.Handled = true;

            // The URL and the filled parameters are posted through the "open_browser_post" web
            // action.
            CommonActionHandler.CallWebData("MessageActionHandler.ShowVideoConferenceAppoint", "open_browser_post", new string[] { linkInfo.URL, parameters });
        }

        /// <summary>
        /// Runs the double-click behaviour chosen in SystemLoader.Environment for a non-empty
        /// UserInfo[] tag, and logs and ignores other tags. Chatting opens a chat with the first
        /// user, WriteMessage opens a writer for all of them, and the two call modes dial a number
        /// of the first user. Any other setting does nothing.
        /// </summary>
        private static void DoubleClickActionProc(object sender, ActionEventArgs e)
        {
            if (e.Tag == null)
            {
                LogUtil.DLog.WARN(string.Format("[{0}] Tag is NULL", "MessengerActionHandler.DoubleClickActionProc"));
                return;
            }

            if (string.Compare(e.Tag.GetType().Name, typeof(UserInfo[]).Name) != 0)
            {
                LogUtil.DLog.WARN(string.Format("[{0}] Not Supported Param Type / Current Param Type: {1}",
                    "MessengerActionHandler.DoubleClickActionProc", e.Tag.GetType().Name));
                return;
            }

            UserInfo[] infos = e.Tag as UserInfo[];
            if (infos == null || infos.Length == 0)
            {
                LogUtil.DLog.WARN(string.Format("[{0}] Param is Null Or Empty",
                    "MessengerActionHandler.DoubleClickActionProc"));
                return;
            }

            DoubleClickAction action = SystemLoader.Environment.Basic.DoubleClickAction;
            if (action == DoubleClickAction.Chatting || action == DoubleClickAction.WriteMessage)
            {
                #region 대화, 쪽지보내기

                UserInfo user = infos[0];
                if (user == null)
                    return;

                if (action == DoubleClickAction.Chatting)
                {
                    e.Handled = true;
                    ChattingActionHandler.CallCreateChat(e.Owner, new string[] { user.OriginUserId });
                }
                else if (action == DoubleClickAction.WriteMessage)
                {
                    e.Handled = true;
                    CallWriteMessage("MessengerActionHandler.DoubleClickActionProc", infos);
                }
                #endregion
            }
            else if (action == DoubleClickAction.PhoneCall)
            {
                #region 전화걸기

                // Desk order is Telephone1, then Telephone2, then MobileNo: with Telephone1 empty
                // and Telephone2 "200", the call goes to "200". With no number there is no call
                // and e.Handled stays false.
                string phoneNumber = string.Empty;

                UserInfo user = infos[0];

                if (!string.IsNullOrEmpty(user.Telephone1))
                {
                    phoneNumber = user.Telephone1;
                }
                if (string.IsNullOrEmpty(phoneNumber) && !string.IsNullOrEmpty(user.Telephone2))
                {
                    phoneNumber = user.Telephone2;
                }
                if (string.IsNullOrEmpty(phoneNumber) && !string.IsNullOrEmpty(user.MobileNo))
                {
                    phoneNumber = user.MobileNo;
                }

                if (!string.IsNullOrEmpty(phoneNumber))
                {
                    e.Handled = true;
                    PhoneActionHandler.CallPhoneCall(sender as Control, e.Source, phoneNumber);	//전화 CALL
                }

                #endregion
            }
            else if (action == DoubleClickAction.MobileCall)
            {
                #region 휴대전화 걸기

                // Mobile order is MobileNo first, then Telephone1, then Telephone2.
                string phoneNumber = string.Empty;

                UserInfo user = infos[0];

                if (!string.IsNullOrEmpty(user.MobileNo))
                {
                    phoneNumber = user.MobileNo;
                }
                if (string.IsNullOrEmpty(phoneNumber) && !string.IsNullOrEmpty(user.Telephone1))
                {
                    phoneNumber = user.Telephone1;
                }
                if (string.IsNullOrEmpty(phoneNumber) && !string.IsNullOrEmpty(user.Telephone2))
                {
                    phoneNumber = user.Telephone2;
                }
                if (!string.IsNullOrEmpty(phoneNumber))
                {
                    e.Handled = true;
                    PhoneActionHandler.CallPhoneCall(sender as Control, e.Source, phoneNumber);	//모바일 전화 CALL
                }

                #endregion
            }
        }

        private static void ShowSearch(object sender, ActionEventArgs e)
        {
            // Opens the user search window in UserFind mode and registers it.
            frmSearch frm = new frmSearch(frmSearch.OpenType.UserFind);
            frm.FormClosed += (sender2, e2) =>
            {
                RemoveManagedForm(frm);
            };

            frm.Show();
            AddManagedForm(frm);
            e.Handled = true;
        }

        /// <summary>
        /// 외부연동(서버설정된 외부링크 CODE를 통해 링크정보를 조회하여 페이지 보여준다)
        /// </summary>
        /// <param name="e"></param>
        private static void ShowLinkSite(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowLinkSite");
            // Only reached through the "link_site" case of InternalProc, so the link looked up is
            // the one registered under "link_site". It opens through "open_browser_post_same" with
            // only the URL.
            if (!DataManager.ExtnalLinkMgr.Contains(e.Action))
            {
                LogUtil.DLog.WARN(string.Format("{0} LinkInfo is NULL! {1}", "MessageActionHandler.ShowLinkSite", e.Action));
                return;
            }
            e.Handled = true;
            CommonActionHandler.CallWebData("MessageActionHandler.ShowLinkSite", "open_browser_post_same", new string[] { DataManager.ExtnalLinkMgr[e.Action].URL });
        }

        /// <summary>
        /// 음성연동
        /// </summary>
        /// <param name="e"></param>
        private static void ShowVoiceRecLink(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowVoiceRec");
        }

        /// <summary>
        /// 음성연동의 경우 CommandClient를 통한 처리 WebService방식인 경우 해당 method필요 없음
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VoiceRecordingActionCompleted(object sender, CommandEventArgs e)
        {
            // On success the stored state flips: VoiceRecAgree becomes VoiceRecDisAgree, and any
            // other value becomes VoiceRecAgree. A failed action leaves it unchanged.
            if (e.Success)
            {
                MyInfo.Instance.VoiceRecordStatus = MyInfo.Instance.VoiceRecordStatus == VoiceRecordingAction.VoiceRecAgree ? VoiceRecordingAction.VoiceRecDisAgree : VoiceRecordingAction.VoiceRecAgree;
            }
        }

        /// <summary>
        /// 부서장 관리 URL
        /// </summary>
        /// <param name="e"></param>
        private void ShowDeptManager(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowDeptManager");
            // The site string is a format with {0} the server IP and {1} its web port. The login
            // id is sent as "userID=<id>" through a GET browser action, and e.Handled is not set.
            string requestUrl = string.Format(Localizer.Active.GetSiteString("Dept_Manager_Url"), SystemLoader.SiteInfo.Server.CafeIP, SystemLoader.SiteInfo.Server.CafeWebPort);
            string postData = string.Format("userID={0}", MyInfo.Instance.LoginId);

            CommonActionHandler.CallWebData("MessageActionHandler.ShowDeptManager", "open_browser_get", new string[] { requestUrl, postData });
        }

        /// <summary>
        /// 수신 팩스 현황 조회
        /// </summary>
        /// <param name="e"></param>
        private void ShowReceiveFax(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowReceiveFax");
            // e.Action here is always "recv_efax", the InternalProc case that calls this method,
            // so that key selects the link.
            CommonActionHandler.OpenBrowserByLinkInfo(e.Action, "get", false);
        }

        /// <summary>
        /// 팩스 전송 현황
        /// </summary>
        /// <param name="e"></param>
        private void ShowSendFax(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowSendFax");
            // e.Action here is always "send_efax", so that key selects the link.
            CommonActionHandler.OpenBrowserByLinkInfo(e.Action, "get", false);
        }

        /// <summary>
        /// 원격지원
        /// </summary>
        /// <param name="e"></param>
        private void ShowRemoteLink(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowRemoteLink");
            // e.Action here is always "remote_link", so that key selects the link.
            CommonActionHandler.OpenBrowserByLinkInfo(e.Action, "get", false);
        }

        /// <summary>
        /// 로그아웃
        /// </summary>
        /// <param name="e"></param>
        private static void Logout(object sender, ActionEventArgs e)
        {
            // Needs the login control registered through InternalSetForm; without it the action is
            // left unhandled. The force-close flag is set before logging out.
            if (loginCtrl == null)
                return;

            ActionManager.IsForceCloseMdoe = true;
            loginCtrl.InternalLogout(sender, EventArgs.Empty);
            e.Handled = true;
        }

        /// <summary>
        /// 타메신저 버전 보기
        /// </summary>
        /// <param name="e"></param>
        private static void ShowAbout(object sender, ActionEventArgs e)
        {
            e.Handled = true;
            // Modal About box, disposed when it closes.
            using (frmAbout frmAbout = new frmAbout())
            {
                frmAbout.ShowDialog();
            }
        }

        /// <summary>
        /// 온라인 도움말
        /// </summary>
        /// <param name="e"></param>
        private static void ShowOnlineHelp(object sender, ActionEventArgs e)
        {
            string logCaller = "MessengerActionHandler.ShowOnlineHelp";
            LogUtil.DLog.INFO(logCaller);
        }

        /// <summary>
        /// 사내 질문하기 => 질문등록센터
        /// </summary>
        /// <param name="e"></param>
        private static void ShowQuestion(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO("MessageActionHandler.ShowQuestion");
        }

        /// <summary>
        /// 환경설정 화면
        /// </summary>
        /// <param name="e"></param>
        private static void ShowConfig(object sender, ActionEventArgs e)
        {
            // Single settings window: a new one is made when none is active; otherwise the
            // existing one is restored if minimized and activated.
            if (!ClientUtils.CheckIsActiveForm(_environment))
            {
                _environment = new frmEnvironment();
                _environment.Show();
            }
            else
            {
                if (_environment.WindowState == FormWindowState.Minimized)
                {
                    _environment.WindowState = FormWindowState.Normal;
                }
                _environment.Activate();
            }
        }

        /// <summary>
        /// 메신저 창 Hide
        /// </summary>
        /// <param name="e"></param>
        private static void Hide(object sender, ActionEventArgs e)
        {
            // Hides the main window. When control is null nothing happens and e.Handled stays
            // false.
            if (MessengerActionHandler.control != null)
            {
                MessengerActionHandler.control.Hide();
                e.Handled = true;
            }
        }

        /// <summary>
        /// 종료
        /// </summary>
        /// <param name="e"></param>
        private static void Exit(object sender, ActionEventArgs e)
        {
            // With no command client, or a disconnected one, the main form closes right away.
            // Otherwise the messenger logs out, and DataManager_Logouted, seeing Program.IS_EXIT,
            // saves the floating windows and ends the application.
            Program.IS_EXIT = true;
            ActionManager.IsForceCloseMdoe = true;
            if (SystemLoader.CafeCommand == null || SystemLoader.CafeCommand.CommandClient == null ||
                (SystemLoader.CafeCommand.CommandClient != null && !SystemLoader.CafeCommand.CommandClient.IsConnected))
            {
                if (MessengerActionHandler.control != null)
                {
                    Form frm = MessengerActionHandler.control as Form;
                    if (frm != null)
                        frm.Close();
                }
                return;
            }

            Logout(sender, e);
            e.Handled = true;
        }

        private void DataManager_Logouted(object sender, EventArgs e)
        {
            // The flag is set on the calling thread before marshalling. A logout without IS_EXIT
            // only sets the flag.
            ActionManager.IsForceCloseMdoe = true;

            if (control.InvokeRequired)
            {
                control.Invoke(new EventHandler(DataManager_Logouted), sender, e);
                return;
            }

            if (Program.IS_EXIT && MessengerActionHandler.control != null)
            {
                // The exit doesn't wait for the disconnect, which saves the floating windows at a logout.
                FloatingFormListClear();
                // DoEvents processes pending window messages from the closed floating forms before
                // the main form closes and Application.Exit runs.
                Application.DoEvents();
                Form frm = MessengerActionHandler.control as Form;
                if (frm != null)
                    frm.Close();

                Application.Exit();
            }
        }

        private static void ShowMessenger(object sender, ActionEventArgs e)
        {
            // A hidden window is only shown and keeps its window state. A visible one is restored
            // to Normal and activated through reflection, so any control type with WindowState and
            // Activate members works.
            if (!MessengerActionHandler.control.Visible)
            {
                MessengerActionHandler.control.Show();
            }
            else
            {
                System.Reflection.PropertyInfo prop = MessengerActionHandler.control.GetType().GetProperty("WindowState");
                if (prop != null)
                {
                    prop.SetValue(MessengerActionHandler.control, FormWindowState.Normal, null);
                }
                System.Reflection.MethodInfo method = MessengerActionHandler.control.GetType().GetMethod("Activate");
                if (method != null)
                {
                    method.Invoke(MessengerActionHandler.control, null);
                }
            }
        }
        /// <summary>
        /// Replaces the personal groups selected below with the buddy list file at the uploader's
        /// default path. After a confirmation it deletes those groups, uploads the file and, on
        /// success, reloads the list.
        /// </summary>
        private void SameTimeBuddyListImport(object sender, ActionEventArgs e)
        {
            string doc = "MessengerActionHandler.SameTimeBuddyListImport";
            String cap = GetStr("Sid.Frm_BuddyUpload_Cap");
            int type = 3;
            bool uploadSuccess = false;
            GroupType grpType = GroupType.Personal;	//조직도일때 Type이 다르기에 이쪽은 GroupType.Personal 단일 처리로 수정.

            ExtBuddyListUploader uploader = new ExtBuddyListUploader();
            try
            {
                String fileName = uploader.DefaultBuddyListFullName;

                if (!File.Exists(fileName))
                {
                    XtraMessageBox.Show(GetStr("Sid.Frm_BuddyUpload_FileNotFound"), cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    LogUtil.DLog.ERROR("{0} {1}", doc, "BuddyListFile Not Found");
                    return;
                }
                // Confirm
                DialogResult result = XtraMessageBox.Show(GetStr("Sid.Frm_BuddyUpload_Confirm"), cap, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result != DialogResult.Yes)
                {
                    return;
                }
                // The filter selects groups whose pID equals type and whose gTY equals the
                // personal group type as an int, giving "pID = 3 AND gTY = n" for the enum's value
                // n. The gID column must hold int values for the cast below.
                string filter = string.Format("{0} = {1} AND {2} = {3}", "pID", type, "gTY", (int)grpType);
                DataRow[] rows = DataManager.Group.Select(filter);

                if ((rows != null) && (rows.Length > 0))
                {
                    List<int> groupIds = new List<int>();
                    foreach (DataRow row in rows)
                    {
                        groupIds.Add((int)row["gID"]);
                    }

                    // The delete request goes out before the upload starts and is not undone if
                    // the upload fails.
                    Command.GroupDelete(this, grpType, groupIds.ToArray());
                    LogUtil.DLog.INFO("{0} {1}", doc, "MyChat All Delete!");
                }

                // Both handlers are attached before UploadBuddyList so events raised during the
                // upload are seen; Finish reads the flag that Complete sets.
                uploader.BuddyListUploadComplete += (snd, ev) =>
                {
                    uploadSuccess = true;
                };

                uploader.BuddyListUploadFinish += (snd, ev) =>
                {
                    if (uploadSuccess)
                    {
                        XtraMessageBox.Show(GetStr("Sid.Frm_BuddyUpload_Complete"), cap, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // MyChat을 다시 로드 한다.
                        Command.GetUserList(control, grpType, type, false); // 등록 처리
                        LogUtil.DLog.INFO("{0} {1}", doc, "Sametime BuddyList Upload Complete, MyChat Reload");
                    }
                    else
                    {
                        XtraMessageBox.Show(GetStr("Sid.Frm_BuddyUpload_Fail"), cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        LogUtil.DLog.INFO("{0} {1}", doc, "Sametime BuddyList File Upload Fail");
                    }
                };
                uploader.UploadBuddyList(fileName, MessageClass.Message);
            }
            catch (FileNotFoundException fnfe)
            {
                // A missing file, a bad path and any other failure each get their own message; the
                // confirmation and the delete may already have happened.
                XtraMessageBox.Show(GetStr("Sid.Frm_BuddyUpload_FileNotFound"), cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LogUtil.DLog.ERROR("{0} {1} Exception: {2}", doc, "BuddyListFile Not Found", fnfe);
            }
            catch (ArgumentException ae)
            {
                XtraMessageBox.Show(GetStr("Sid.Frm_BuddyUpload_PathErr"), cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LogUtil.DLog.ERROR("{0} {1} Exception: {2}", doc, "BuddyListFile Path Error", ae);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(GetStr("Sid.Frm_BuddyUpload_Fail") + "\r\n[" + ex.Message + "]", cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LogUtil.DLog.ERROR("{0} {1} Exception: {2}", doc, "BuddyList Upload Fail", ex);
            }
            uploader = null;
        }

        /// <summary>
        /// MyChat(我的常用客戶) Export Action
        /// </summary>
        private void MyChatExport()
        {
            // The chosen path is stored and the export data is requested; the file is written
            // later, in MyChatExportDataBuild, when the data arrives. The default name is
            // "MyChat_", the own ID, "_", today's date as yyyyMMdd and ".dat".
            using (SaveFileDialog dlg = CoreUtils.CreateSaveFileDialog())
            {
                dlg.Filter = "data file|*.dat;";
                dlg.FileName = string.Format("MyChat_{0}_{1}.dat", MyInfo.Instance.ID, DateTime.Now.ToString("yyyyMMdd"));
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    _myChatExportFullName = dlg.FileName;
                    // XML 가져오기
                    Command.GetMyChatExportData(this);
                }
            }
        }

        /// <summary>
        /// <br />mychatData xml 데이타를 수신받아 실제적인 파일 쓰기 작업을 한다
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyChatExportDataBuild(object sender, CommandEventArgs e)
        {
            // Runs on the UI thread through BeginInvoke. Empty data shows a failure box and writes
            // nothing.
            if (control.InvokeRequired)
            {
                control.BeginInvoke(new EventHandler<CommandEventArgs>(MyChatExportDataBuild), sender, e);
                return;
            }

            string exportData = e.Tag as string;
            if (string.IsNullOrEmpty(exportData))
            {
                XtraMessageBox.Show(GetStr("Sid.Frm_MyChat_ExportFail"), GetStr("Sid.Frm_MyChat_ExportFailCap"), MessageBoxButtons.OK);
                return;
            }

            // Asks for a path only when none was stored; cancelling the dialog skips the write.
            if (string.IsNullOrEmpty(_myChatExportFullName))
            {
                //SaveDialog
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "data file|*.dat;";
                dlg.FileName = string.Format("MyChat_{0}_{1}.dat", MyInfo.Instance.ID, DateTime.Now.ToString("yyyyMMdd"));
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                _myChatExportFullName = dlg.FileName;
            }
            FileStream fs = null;
            try
            {
                // A missing file is created, and an existing one is opened with Truncate so that
                // no old content remains after shorter new data.
                FileInfo fileInfo = new FileInfo(_myChatExportFullName);
                if (!fileInfo.Exists)
                {
                    fs = fileInfo.Create();
                }
                else
                {
                    fs = fileInfo.Open(FileMode.Truncate, FileAccess.Write);
                }

                // Disposing the writer also closes fs; the finally block covers failures that
                // happen before the writer exists.
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    sw.Write(exportData);
                }
                XtraMessageBox.Show(GetStr("Sid.Frm_buddyExportComplete"));
            }
            catch (Exception ex)
            {
                LogUtil.DLog.ERROR("MessengerActionHandler.MyChatExportDataBuild MyChat XML Write Error {0}", ex);
                XtraMessageBox.Show(GetStr("Sid.Frm_buddyExportFail") + "\r\n" + ex.Message);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
        }


        /// <summary>
        /// MyChat(我的常用客戶) Import Action
        /// </summary>
        private void MyChatImport()
        {
            // Reads the chosen .dat file as XML, lets the user pick Add or Change mode, tags the
            // document with that mode and uploads it. The reload happens in
            // UploadMyChatDataCompleted.
            using (OpenFileDialog dlg = CoreUtils.CreateOpenFileDialog())
            {
                dlg.CheckPathExists = true;
                dlg.CheckFileExists = true;
                dlg.Multiselect = false;
                dlg.Filter = "data file|*.dat;";
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                try
                {

                    FileInfo f = new FileInfo(dlg.FileName);
                    string buffer = string.Empty;

                    using (StreamReader rdr = new StreamReader(f.OpenRead()))
                    {
                        buffer = rdr.ReadToEnd();
                    }

                    XmlDocument doc = new XmlDocument();
                    // A null XmlResolver keeps the parser from loading external resources
                    // referenced by the file.
                    doc.XmlResolver = null;
                    doc.LoadXml(buffer);

                    // ImprtTy Node Append
                    frmMyChatImport.MyChatImportMode importMode = frmMyChatImport.MyChatImportMode.Add;
                    // The mode is captured in FormClosing, before the using block disposes the
                    // dialog; cancelling returns without uploading.
                    FormClosingEventHandler importSelectClose = (snd, ev) =>
                    {
                        importMode = ((frmMyChatImport)snd).ImportMode;
                    };

                    using (frmMyChatImport frm = new frmMyChatImport())
                    {

                        frm.FormClosing += importSelectClose;
                        if (frm.ShowDialog() != DialogResult.OK) return;
                    }

                    XmlNode root = doc.DocumentElement;
                    // Appends an <imprtTy> element holding the mode name under the root, for
                    // example <imprtTy>Change</imprtTy>.
                    XmlElement element = doc.CreateElement("imprtTy");
                    element.InnerText = importMode.ToString();

                    root.AppendChild(element);

                    // 선택 옵션이 기존 사용자그룹을 삭제후 신규 추가 라면 마이챗을 모두 삭제하고 업로드 한다
                    if (importMode == frmMyChatImport.MyChatImportMode.Change)
                    {
                        // Change mode first deletes the same groups as SameTimeBuddyListImport,
                        // using the same pID and gTY filter.
                        int type = 3;
                        GroupType grpType = GroupType.Personal;	//조직도일때 Type이 다르기에 이쪽은 GroupType.Personal 단일 처리로 수정.
                        string filter = string.Format("{0} = {1} AND {2} = {3}", "pID", type, "gTY", (int)grpType);
                        DataRow[] rows = DataManager.Group.Select(filter);

                        if ((rows != null) && (rows.Length > 0))
                        {
                            List<int> grpIds = new List<int>();
                            foreach (DataRow row in rows)
                            {
                                grpIds.Add((int)row["gID"]);
                            }

                            Command.GroupDelete(this, grpType, grpIds.ToArray());
                            LogUtil.DLog.INFO("{0} {1}", doc, "MyChat All Delete!");
                        }

                        // The calling thread sleeps 200 ms between the delete request and the
                        // upload request, so the UI does not respond during that time.
                        System.Threading.Thread.Sleep(200); //잠시 대기.
                    }



                    //데이터 업로드
                    Command.UploadMyChatData(this, doc.InnerXml);

                }
                catch (Exception ex)
                {
                    // Any read, parse or upload-request error ends in one generic message.
                    LogUtil.DLog.ERROR("MessengerActionHandler.MyChatImport FileCheck Error {0}", ex);
                    XtraMessageBox.Show(GetStr("Sid.Frm_BuddyUploadErr"));
                }
            }
        }

        /// <summary>
        /// mychat 파일 업로드 처리 완료
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UploadMyChatDataCompleted(object sender, CommandEventArgs e)
        {
            // On success the personal group list is requested again with the same arguments
            // SameTimeBuddyListImport uses.
            if (e.Success)
            {
                // 등록 처리
                Command.GetUserList(control, GroupType.Personal, 3, false);
            }
        }


        private void SendUserPCInfo(object sender, ActionEventArgs e)
        {
            // e.Owner is the object that was given to CallSendUserPCInfo.
            Command.SetUserPCInfo(e.Owner);
        }

        private void LockMessenger()
        {
            Program.LockMessenger();
        }
        private static void ShowSetMyTheme()
        {
            // Single theme window: a new one is made when none is active; otherwise the existing
            // one is activated.
            if (!ClientUtils.CheckIsActiveForm(_myTheme))
            {
                _myTheme = new frmSetMyTheme();
                _myTheme.Show();
            }
            else
            {
                _myTheme.Activate();
            }
        }

        /// <summary>
        /// Scans the objects handed in for one whose Name property is "loginCtrl" and keeps it as
        /// the LoginControl. Objects without a Name property are skipped, and an object of another
        /// type stores null. Every element must be non-null, since GetType is called on it.
        /// </summary>
        protected override void InternalSetForm(object[] dests)
        {
            if (dests != null)
            {
                foreach (object item in dests)
                {
                    Type itemType = item.GetType();
                    System.Reflection.PropertyInfo pinfo = itemType.GetProperty("Name");
                    if (pinfo == null)
                        continue;

                    string propName = (string)pinfo.GetValue(item, null);
                    switch (propName)
                    {
                        case "loginCtrl":
                            loginCtrl = item as LoginControl;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on e.Action. Permission-bound actions return early, unhandled, when
        /// MyInfo.Instance.Auth lacks Message, Chat or CallOutbound, and unknown actions fall to
        /// default and are left unhandled.
        /// </summary>
        protected override void InternalProc(object sender, ActionEventArgs e)
        {
            switch (e.Action)
            {
                //단축아이콘 생성
                case "shortcut":
                    CreateUserShortcut(sender, e);
                    break;
                //Floating 화면 Show
                case "floating":
                    ShowFloating(sender, e);
                    break;
                //사용자 정보 상세 화면 Show
                case "user_info":
                    ShowUserInfo(sender, e);
                    break;
                //사용자 추가 Dialog ShowDialog
                case "user_add":
                    ShowUserAdd(sender, e);
                    break;
                //사용자 수정 Dialog ShowDialog
                case "user_modify":
                    ShowUserModify(sender, e);
                    break;
                //사용자 삭제 화면 Show
                case "user_delete":
                    ShowUserDelete(sender, e);
                    break;
                //사용자 초대 Dialog ShowDialog
                case "user_join":
                    ShowUserJoin(sender, e);
                    break;
                //주소록 내보내기 Dialog ShowDialog
                case "contact_export":
                    ShowContactExport(sender, e);
                    break;
                //주소록 가져오기 Dialog ShowDialog
                case "contact_import":
                    ShowContactImport(sender, e);
                    break;
                //쪽지 작성 화면 Show
                case "write_message":
                case "msg_forward":
                case "msg_reply":
                case "msg_reply_all":
                    // The four write actions share ShowWriteMessage, which reads the action to
                    // decide between forward and reply.
                    if (!MyInfo.Instance.Auth.Message) { return; }
                    ShowWriteMessage(sender, e);
                    break;
                //공지 작성 화면 Show
                case "write_notice":
                    ShowWriteNotice(sender, e);
                    break;
                //파일 전송 화면 Show
                case "write_file":
                    ShowWriteFile(sender, e);
                    break;
                //에러 메세지 출력       
                case "send_err_msg":
                    SendErrorMessage(sender, e);
                    break;

                //수신한 쪽지 표시
                case "show_recv_msg":
                    if (!MyInfo.Instance.Auth.Message) { return; }
                    ShowReceiveMessage(sender, e);
                    break;
                //단문메시지작성
                case "write_sms":
                    ShowShortMessage(sender, e);
                    break;
                case "write_msg_broad":
                    ShowBroadCastMessage(sender, e);
                    break;
                //대화이력조회
                case "chat_history":
                    if (!MyInfo.Instance.Auth.Chat) { return; }
                    ShowUnifiedBoxChattingHistory(sender, e);
                    break;
                //쪽지보내기(보낸 쪽지함) 이력조회
                case "message_history":
                    if (!MyInfo.Instance.Auth.Message) { return; }
                    ShowUnifiedBoxMessageHistory(sender, e);
                    break;
                //부재중전화
                case "ubox_miss_call":
                    if (!MyInfo.Instance.Auth.CallOutbound) { return; }
                    ShowUnifiedBoxMissedCall(sender, e);
                    break;
                //(읽지않은)수신 쪽지
                case "ubox_miss_msg":
                    if (!MyInfo.Instance.Auth.Message) { return; }
                    ShowUnifiedBoxMissedMessage(sender, e);
                    break;
                //(읽지않은) 공지
                case "ubox_miss_ntc":
                    ShowUnifiedBoxMissedNotice(sender, e);
                    break;
                //통합메시지함 Show
                case "unifiedbox":
                    ShowUnifiedBox(sender, e);
                    break;
                //음성메일
                case "voice_mail":
                    ShowUnifiedBoxVoiceMail(sender, e);
                    break;
                //명함
                case "namecard":
                    ShowNameCard(sender, e);
                    break;
                //트리꾸미기 Dialog ShowDialog
                case "decoration":
                    ShowTreeDecoration(sender, e);
                    break;

                //개인별 설정
                case "set_psn_noti":
                    ShowPersonalNoti(e);
                    break;

                //이름(별칭)수정
                case "alias_edit":
                    ShowAliasEdit(e);
                    break;

                //사용가능알림 설정
                case "set_alarm":
                    ShowSetUseableAlarm(sender, e);
                    break;
                //사용가능알림 모니터
                case "alarm_monitor":
                    ShowUseableAlarm(sender, e);
                    break;

                //화상회의
                case "video_conference":
                    ShowVideoConference(sender, e);
                    break;
                //화상회의예약
                case "video_conference_appoint":
                    ShowVideoConferenceAppoint(sender, e);
                    break;

                //Double Click Action
                case "double_click":
                    DoubleClickActionProc(sender, e);
                    break;
                //검색
                case "search":
                    ShowSearch(sender, e);
                    break;
                //링크사이트
                case "link_site":
                    ShowLinkSite(sender, e);
                    break;
                //녹음파일
                case "voice_rec":
                    ShowUnifiedBoxVoiceRecording(sender, e);
                    break;
                //음성녹취 연동
                case "voice_rec_lnk":
                    ShowVoiceRecLink(sender, e);
                    break;
                //로그아웃
                case "logout":
                    Logout(sender, e);
                    break;
                //환경설정
                case "config":
                    ShowConfig(sender, e);
                    break;
                //버전정보
                case "about":
                    ShowAbout(sender, e);
                    break;
                //도움말
                case "online_help":
                    ShowOnlineHelp(sender, e);
                    break;
                //메신저창 숨김
                case "hide":
                    Hide(sender, e);
                    break;
                //메신져창 보여주기
                case "show":
                    ShowMessenger(sender, e);
                    break;
                //종료
                case "exit":
                    Exit(sender, e);
                    break;
                // 대표그룹 초대
                case "group_join":
                    ShowGroupJoin(sender, e);
                    break;
                // SameTime 버디 목록을 가져온다.
                case "buddy_import":
                    SameTimeBuddyListImport(sender, e);
                    break;
                case "mychat_export":
                    MyChatExport();
                    break;
                case "mychat_import"://XML 가져오기
                    MyChatImport();
                    break;
                //부서관리
                case "dept_manager":
                    ShowDeptManager(sender, e);
                    break;
                //수신팩스현황
                case "recv_efax":
                    ShowReceiveFax(sender, e);
                    break;
                //팩스전송현황
                case "send_efax":
                    ShowSendFax(sender, e);
                    break;
                //userInfo 전송
                case "sendUserPCInfo":
                    SendUserPCInfo(sender, e);
                    break;
                //잠금
                case "lock_msn":
                    LockMessenger();
                    break;
                //원격지원
                case "remote_link":
                    ShowRemoteLink(sender, e);
                    break;
                //내테마 설정
                case "set_my_theme":
                    ShowSetMyTheme();
                    break;
                case "groupware":
                    // The "groupware" action opens the link registered under its own name.
                    CommonActionHandler.OpenBrowserByLinkInfo(e.Action, "get", false);
                    break;
                default:
                    break;
            }
        }
    }
}
