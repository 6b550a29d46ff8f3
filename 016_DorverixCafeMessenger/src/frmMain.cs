/*
 * The main messenger window switches between a login view and a main panel as DataManager reports
 * login, logout, update and additional-position events, and it keeps a tray icon with a popup
 * menu. The constructor sets up emoticon and display settings and wires the hidden inner menu and
 * the tray. Initialize then subscribes to SystemLoader and DataManager events and starts the
 * shared system loader. When loading completes, SystemLoadCompleted applies site settings and
 * RunOptionProc starts any startup login. Program.IS_LOCK and Program.IS_EXIT are shared flags:
 * locking hides the main panel behind the login control, and closing only hides the window until
 * IS_EXIT is set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core;

namespace Dorverix.CafeMessenger
{
    using Data;
    using Data.Info;
    using Handler;
    using Manager;
    using JsonSerializableData;
    using Core.Net;
    using Windows.Forms;
    using Dorverix.CafeMessenger.Controls;

    using Dorverix.CafeMessenger.AdditionalPosition;

    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.LookAndFeel;
    using System.Security.Authentication;
    using Newtonsoft.Json;
    
    internal class frmMain : UxForm
    {
        #region Fields
        /// <summary>
        /// Key under which WindowPosManager restores this window's position in SystemLoadCompleted
        /// and saves it in OnFormClosing.
        /// </summary>
        private const string FormNickName = "main";
        /// <summary>
        /// Startup option passed to the constructor and read once by RunOptionProc after the system
        /// has loaded. When it is null, RunOptionProc returns before any login, including the saved
        /// auto-login setting.
        /// </summary>
        private RunOptionBase _runOption;

        #endregion

        private IContainer components;
        private LoginControl loginCtrl;
        private Panel pnlMain;
        private MyInfoControl myInfoCtrl;
        private MainControl mainCtrl;
        private BarManager barManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private MenuStrip menuInner;
        private ToolStripMenuItem mnuSettings;
        private ToolStripMenuItem mnuSiteInfo;
        private ToolStripMenuItem mnuViewLog;
        private ToolStripMenuItem mnuViewDLog;
        private NotifyIcon notify;
        private PopupMenu popupNotify;

        #region Constructors

        /// <summary>
        /// Emoticon paths and the user display type are set before the controls are built. The run
        /// option is stored before Initialize because Initialize starts the loader whose completion
        /// reads it.
        /// </summary>
        public frmMain(RunOptionBase runOptin)
        {            
            if (!DesignMode)
            {
                StickyForm.RegisterExternalReferenceForm(this);

                EmoticonRichTextBox.UseTinyTag = false;
                // Gives RootPath, then the localized emoticon folder, then a trailing backslash.
                EmoticonUtil.FullPath = string.Format("{0}\\{1}\\", CoreUtils.RootPath, Localizer.GetString(StringID.Path_Emoticon));
                EmoticonUtil.TabFileName = Localizer.GetString(StringID.Fname_EmoticonTab);
                EmoticonUtil.Load(Localizer.GetString(StringID.Fname_Emoticon));
                ClientUtils.UserDisplayType = Localizer.GetString(StringID.DefaultViewType);
            }

            InitializeComponent();
            SuspendLayout();

            loginCtrl.Dock   = DockStyle.Fill;
            pnlMain.Dock     = DockStyle.Fill;

            // The bar manager has to be initialized before CreatePopupMenu adds items to
            // popupNotify through it.
            barManager.ForceInitialize();

            #region DEVEXPRESS
            mnuSiteInfo.Click += InnerMenu_Click;
            mnuViewLog.Click += InnerMenu_Click;
            mnuViewDLog.Click += InnerMenu_Click;

            // Builds the tray popup from the "Sid.Mnu_Notify" menu definition, and every item
            // raises BarItemClick.
            BaseMenuUtils.CreatePopupMenu(barManager, popupNotify.ItemLinks, "Sid.Mnu_Notify", BarItemClick);
            #endregion

            // The loader and the tray each get their own clone of the form icon.
            SystemLoader.MainIcon = (Icon)Icon.Clone();
            notify.Icon = (Icon)Icon.Clone();
            // Click is routed to the show handler, which ignores non-left buttons, so a right
            // click only opens the popup through MouseClick.
            notify.Click += NotifyIcon_DoubleClick;
            notify.MouseClick += NotifyIcon_MouseClick;

            myInfoCtrl.NotifyIconBind(notify);
            // The header is 100 pixels tall in silver mode and 85 otherwise.
            myInfoCtrl.Height = UIUtils.IsSilverMode ? 100 : 85;

            // Both status events refresh the tray popup's power items. InternalDispose removes
            // these handlers so the singleton stops calling into a disposed form.
            MyInfo.Instance.StatusChanged += MyInfoStatusChanged;
            MyInfo.Instance.PhoneStatusChanged += MyInfoStatusChanged;
            PowerHandler.PowerCheck(popupNotify.ItemLinks, false);

            
            ResumeLayout();

            // Must be assigned before Initialize, because the load-completed path reads it in
            // RunOptionProc.
            _runOption = runOptin;
            Initialize();
            notify.Visible = true;

            ClientUtils.MemCollect();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Reads Program._sysLoader on every access, so it works only while the shared loader is
        /// set.
        /// </summary>
        internal Dorverix.CafeMessenger.Core.Net.NetworkClient CafeClient => Program._sysLoader.CafeClient;

        /// <summary>
        /// Forwards the skin color to the header control so it matches the form.
        /// </summary>
        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                myInfoCtrl.SkinColor = value;
            }
        }

        /// <summary>
        /// Forwards the highlight color to the header control as well.
        /// </summary>
        public override Color HighlightColor
        {
            set
            {
                base.HighlightColor = value;
                myInfoCtrl.HighlightColor = value;
            }
        }
        #endregion

        #region Overriden Methods
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            
            // BeginInvoke defers the preload until the message loop runs again, so the window is
            // painted before the capture form is created and closed.
            BeginInvoke(new MethodInvoker(()=> {
                var ims = new frmImageCaptureEditAble(this);                                       // 이미지캡쳐 폼 dll 로드시간 단축시키기 위해 미리 로드 시킴
                ims.Close();
                ims = null;
            }));
        }

        protected override void WndProc(ref Message m)
        {
            // A chat shortcut started while the messenger runs (ChatShortcutHandler.SendRequest)
            // names its user in the request file that the message's wParam numbers.
            if (m.Msg == 1125)
            {
                // The id comes from the request file. An empty result means no request was found,
                // and no chat is opened.
                string userId = ChatShortcutHandler.GetChatUserId((uint)m.WParam.ToInt64());
                if (!string.IsNullOrEmpty(userId))
                    ChattingActionHandler.CallCreateChat(this, new string[] { userId });
            }
            // The base handler is called after the custom case too, so the message still gets
            // default processing.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Called from Dispose. The shared loader is disposed and set to null, so a repeated call
        /// skips it. The tray icon is hidden before disposal so it leaves the notification area.
        /// </summary>
        private void InternalDispose()
        {
            MyInfo.Instance.StatusChanged -= MyInfoStatusChanged;
            MyInfo.Instance.PhoneStatusChanged -= MyInfoStatusChanged;

            if (Program._sysLoader != null)
            {
                Program._sysLoader.Dispose();
                Program._sysLoader = null;
            }

            if (notify != null)
            {
                notify.Visible = false;
                notify.Dispose();
                notify = null;
            }

            AlarmMonitor.Dispose();
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Runs once the system loader finishes. It applies the window position, a minimum size
        /// (373x491 in silver mode, 315x426 otherwise), the site caption for the title and tray,
        /// and the themes, then opens the command log. RunOptionProc comes last, so any startup
        /// login runs only after ActionManager knows the form.
        /// </summary>
        private void SystemLoadCompleted(object sender, EventArgs e)
        {
            WindowPosManager.SetWindow(this, FormNickName);
            MinimumSize = UIUtils.IsSilverMode ? new Size(373, 491) : new Size(315, 426);
            Text = SystemLoader.SiteInfo.Program.Caption;
            notify.Text = Text;
            SkinUtil.MainThemeVer5 = SystemLoader.Environment.Etc.MainThemeVer5;
            SkinUtil.ColorThemeVer5 = SystemLoader.Environment.Etc.ColorThemeVer5;

            CommandLogUtil6.LogConsoleInit();
            CommandLogUtil6.NetworkClientEventHandlerAdd(CafeClient);
            CommandLogUtil6.Show();

            // Registers the form and the login control with ActionManager before any login is
            // requested.
            ActionManager.SetForm(this, new object[] { loginCtrl });
            Dorverix.Windows.Forms.ControlPaint.GetEmoticonInfo += ClientUtils.GetEmoticonInfoFromName;
            RunOptionProc();
        }

        private void UnlockSuccessed(object sender, EventArgs e)
        {
            LockMessenger(false);
        }

        private void DataManager_UpdateRequire(object sender, UpdateEventArgs e)
        {
            // The event may arrive off the UI thread. The handler re-posts itself asynchronously
            // because it shows message boxes and starts processes.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<UpdateEventArgs>(DataManager_UpdateRequire), sender, e);
                return;
            }

            // Without a launcher, UpdateProc starts the updater and then exits. With a launcher,
            // the launcher is started with "MESSENGER_UPDATE", and this branch does not itself
            // close the messenger.
            if (!Program.HAS_LAUNCHER)
            {
                XtraMessageBox.Show(UserLookAndFeel.Default, "업데이트를 위해 메신저를 재시작 합니다.\r\n", "업데이트 안내", MessageBoxButtons.OK);
                UpdateProc(e.UpdateVersionInfo);
                return;
            }

            const string launcherName = "CafeMessenger.Launcher.exe";
            try
            {
                XtraMessageBox.Show(UserLookAndFeel.Default, "업데이트를 위해 메신저를 재시작 합니다.\r\n", "업데이트 안내", MessageBoxButtons.OK);
                // The launcher path is RootPath followed by CafeMessenger.Launcher.exe. If it
                // fails to start, the failure is only logged.
                Process.Start(string.Format("{0}\\{1}", CoreUtils.RootPath, launcherName), "MESSENGER_UPDATE");
                LogUtil.DLog.INFO("[frmMain.UpdateRequire] Update Require!!  Start Luncher! : {0}", launcherName);
            }
            catch (Exception ex)
            {
                LogUtil.DLog.ERROR("[frmMain.UpdateRequire] Luncher Start Fail!!! LuncherName:{0} \r\n Ex: {1}", launcherName, ex);
            }
        }

        private void DataManager_AdditionalLogin(object sender, EventArgs e)
        {
            // Invoke blocks the raising thread until the modal dialog below closes.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => DataManager_AdditionalLogin(sender, e)));
                return;
            }

            // The sender must be a PositionDataRapper, and the cast throws for any other sender.
            frmAdditionalPosition frm = new frmAdditionalPosition((PositionDataRapper)sender);
            frm.AdditionalPositionLoginRequest += frmAdditionalPosition_AdditionalPositionLoginRequest;
            frm.AdditionalPositionLoginCancel += frmAdditionalPosition_AdditionalPositionLoginCancel;
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.TopLevel = true;
            frm.TopMost = true;
            frm.ShowDialog(this);
        }

        private void frmAdditionalPosition_AdditionalPositionLoginRequest(object sender, EventArgs e)
        {
            // With no command client, the request is dropped.
            if (SystemLoader.CafeCommand.CommandClient == null)
                return;

            // A connected client sends the chosen position, taken from sender.ToString().
            // Otherwise the client is only started, and no position is sent on this call.
            if (SystemLoader.CafeCommand.CommandClient.IsConnected)
            {
                string position = sender.ToString();
                SystemLoader.CafeCommand.AdditionalPossitionLogin(this, position);
                return;
            }
            SystemLoader.CafeCommand.CommandClient.Start();
        }

        private void frmAdditionalPosition_AdditionalPositionLoginCancel(object sender, EventArgs e)
        {
            // Cancelling the position dialog logs the user out again.
            loginCtrl.InternalLogout(this, EventArgs.Empty);
        }

        /// <summary>
        /// Visibility and locking marshal themselves to the UI thread. If Program.IS_LOCK is
        /// already set, the messenger is locked again right after login.
        /// </summary>
        private void DataManager_LoginSuccess(object sender, LoginEventArgs e)
        {
            SetMainControlVisible(true);
            CoreUtils.SetMyDocumentPath(Application.ProductName);

            if (Program.IS_LOCK)
                LockMessenger(true);

            ClientUtils.MemCollect();
            MessengerActionHandler.CallSendUserPCInfo(this);
        }

        private void DataManager_Logout(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(DataManager_Logout), sender, e);
                return;
            }

            // Only the login control's lock display is cleared here, and Program.IS_LOCK itself is
            // left as it is.
            if (Program.IS_LOCK)
                loginCtrl.SetLockMessenger(false);

            SetMainControlVisible(false);

            if (SystemLoader.FileManager != null)
                SystemLoader.FileManager.ManagedFileClear();

            // Reserved calls are saved before their schedule check is stopped.
            SystemLoader.CallReserveScheduler.SaveCallReserve();
            SystemLoader.CallReserveScheduler.ScheduleCheckStop();

            // Floating windows stay open: the disconnect that follows saves their places and closes them.
            ArrayList forms = new ArrayList(Application.OpenForms);
            // Iterates over a copy, because closing a form removes it from Application.OpenForms
            // during the loop.
            foreach (Form form in forms)
            {
                if (form != this && !(form is frmFloating))
                    form.Close();
            }
            ClientUtils.MemCollect();
        }

        private void MyInfoStatusChanged(object sender, EventArgs e)
        {
            PowerHandler.PowerCheck(popupNotify.ItemLinks, false);
        }

        /// <summary>
        /// Wired to Click. For mouse events, any button other than left returns. Other event types
        /// fall through and raise the "control/notify_icon/show" action.
        /// </summary>
        private void NotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            MouseEventArgs mouseEvt = e as MouseEventArgs;
            if (mouseEvt != null && mouseEvt.Button != MouseButtons.Left)
                return;

            var temp = new UxBarItem("control", "notify_icon", "show");
            var act = new ActionEventArgs(this, notify, temp, null);
            ActionManager.ActionProc(this, act);
        }

        private void NotifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // The right button opens the popup at the current cursor position.
            if (e.Button == MouseButtons.Right)
                popupNotify.ShowPopup(Control.MousePosition);
        }

        private void BarItemClick(object sender, ItemClickEventArgs e)
        {
            // Items whose tag is not a UxBarItem are ignored, and so are items with an empty
            // Action.
            UxBarItem uxItem = e.Item.Tag as UxBarItem;
            if (uxItem == null)
            {
                StatusInfo statusInfo = e.Item.Tag as StatusInfo;
                return;
            }
            if (string.IsNullOrEmpty(uxItem.Action)) return;
            ActionEventArgs arg = new ActionEventArgs(this, e.Item, uxItem, null);
            ActionManager.ActionProc(sender, arg);
        }

        /// <summary>
        /// Reads Tag through reflection, so any sender with a Tag property works. A non-string tag
        /// makes the cast throw, and unknown tags do nothing. The tags come from the hidden menu
        /// items and their shortcuts: site_config (Ctrl+F5), view_log (Ctrl+Alt+Shift+N) and
        /// view_Dlog (Ctrl+Shift+D).
        /// </summary>
        private void InnerMenu_Click(object sender, EventArgs e)
        {
            Type senderType = sender.GetType();
            PropertyInfo pinfo = senderType.GetProperty("Tag");
            if (pinfo == null)
                return;
            string tag = (string)pinfo.GetValue(sender, null);
            switch (tag)
            {
                case "site_config":
                    using (Tools.frmSiteSetting frm = new Dorverix.CafeMessenger.Tools.frmSiteSetting())
                        frm.ShowDialog();
                    break;
                case "view_log":
                    CommandLogUtil6.Show();
                    break;
                case "view_Dlog":
                    new Dorverix.CafeMessenger.Tools.frmDLogViewer().Show();
                    break;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Handlers are attached before the loader starts, so its completion and DataManager events
        /// reach this form. PrintCheck runs right after the start.
        /// </summary>
        private void Initialize()
        {
            SystemLoader.LoadCompleted += SystemLoadCompleted;
            DataManager.LoginSuccess += DataManager_LoginSuccess;
            DataManager.Logouted += DataManager_Logout;
            DataManager.UpdateRequire += DataManager_UpdateRequire;
            DataManager.AdditionalLogin += DataManager_AdditionalLogin;
            loginCtrl.UnlockSuccessed += UnlockSuccessed;
            UIUtils.TopMostChanged += (sender, e) => TopMost = UIUtils.TopMost;

            Program._sysLoader.Start();
            PrintCheck();
        }

        /// <summary>
        /// Marshals to the UI thread. Locking minimizes chat and message-writing windows, closes
        /// every other open form except this one, and shows the login control in lock mode.
        /// Unlocking only switches the two views back.
        /// </summary>
        internal void LockMessenger(bool isLock)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(LockMessenger), isLock);
                return;
            }

            LogUtil.DLog.INFO("[frmMain.LockMessenger]  LockMessenger!! : " + isLock);
            Program.IS_LOCK = isLock;

            if (isLock)
            {
                ArrayList forms = new ArrayList(Application.OpenForms);
                foreach (Form form in forms)
                {
                    if (form == this)
                        continue;

                    if (form is frmChatting)
                        form.WindowState = FormWindowState.Minimized;
                    else if (form is frmWriteMessage)
                        form.WindowState = FormWindowState.Minimized;
                    else
                        form.Close();
                }
            }

            loginCtrl.SetLockMessenger(isLock);
            pnlMain.Visible = !isLock;
            loginCtrl.Visible = isLock;
        }

        private void UpdateProc(UpdateData updData)
        {
            // Both calls are posted in order, so the updater is started on the UI thread before
            // the exit step runs. The exit step still runs when UpdateProcAsync shows an error and
            // returns early.
            BeginInvoke(new Action<UpdateData>(UpdateProcAsync), updData);
            BeginInvoke(new Action<UpdateData>(UpdateProcExit), updData);
        }

        private void UpdateProcExit(UpdateData updData)
        {
            // Blocks the UI thread for one second, then hides the window and raises the
            // "control/exit/exit" action.
            Thread.Sleep(1000);
            Hide();

            var exitItem = new UxBarItem("control", "exit", "exit");
            var act = new ActionEventArgs(this, notify, exitItem, null);
            ActionManager.ActionProc(this, act);
        }

        /// <summary>
        /// Posted through BeginInvoke, so it runs on the UI thread. A missing updater or missing
        /// update data shows an error box and starts nothing. Exceptions are logged.
        /// </summary>
        private void UpdateProcAsync(UpdateData updData)
        {
            try
            {
                // Built with the system's separator: the updater finds its libraries beside the path it is started by.
                string updaterPath = Path.Combine(CoreUtils.RootPath, "AutoUpdate", "CafeUpdater.exe");
                FileInfo updater = new FileInfo(updaterPath);
                if (!updater.Exists)
                {
                    XtraMessageBox.Show(UserLookAndFeel.Default, "자동 업데이트 프로그램의 실행 파일을 찾을 수 없습니다.\r\n" + updaterPath, "자동 업데이트 오류");
                    return;
                }

                if (updData == null)
                {
                    XtraMessageBox.Show(UserLookAndFeel.Default, "업데이트 정보를 알수 없습니다.\r\n", "자동 업데이트 오류");
                    return;
                }

                // Produces pipe-separated key>value fields, for example
                // "Svr>url|Ver>2.1|chk>sum|exe>path". The login part is then appended after
                // another pipe as comma-joined pairs: "upd>t=sso,i=id,p=...,m=originalPwd".
                string args = string.Format("Svr>{0}|Ver>{1}|chk>{2}|exe>{3}", updData.updateUrl, updData.version, updData.checkSum, Application.ExecutablePath);
                string[] loginArgs = new string[]
                {
                    "upd>t=sso",
                    "i=" + loginCtrl.LoginId,
                    "p=" + loginCtrl.Password,
                    "m=originalPwd"
                };
                args = args + "|" + string.Join(",", loginArgs);
                Process.Start(updaterPath, args);
            }
            catch (Exception ex)
            {
                LogUtil.DLog.ERROR(string.Format("{0} Exception: {1}", "frmMain.UpdateProcAsync", ex));
            }
        }

        /// <summary>
        /// First swaps in a newer updater found in the startup folder: after a 500 ms wait, it
        /// deletes AutoUpdate\CafeUpdater.exe and moves the new file into its place. If the old
        /// file is missing, setting its attributes throws, the error is logged and the move is
        /// skipped. Then the .dnTemp folder is deleted, and finally the run option decides how to
        /// log in.
        /// </summary>
        private void RunOptionProc()
        {
            string newUpdaterPath = Application.StartupPath + "\\CafeUpdater.exe";
            if (File.Exists(newUpdaterPath))
            {
                try
                {
                    string updaterPath = Application.StartupPath + "\\AutoUpdate\\CafeUpdater.exe";
                    FileInfo newUpdater = new FileInfo(newUpdaterPath);
                    FileInfo oldUpdater = new FileInfo(updaterPath);
                    Thread.Sleep(500);
                    oldUpdater.Attributes = FileAttributes.Normal;
                    oldUpdater.Delete();
                    newUpdater.Attributes = FileAttributes.Normal;
                    newUpdater.MoveTo(updaterPath);
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR("{0} CafeUpdater Move Failed {1}", "frmMain.RunOptionProc", ex);
                }
            }

            string tempPath = Application.StartupPath + "\\AutoUpdate\\.dnTemp";
            if (Directory.Exists(tempPath))
            {
                try
                {
                    DirectoryInfo tempDir = new DirectoryInfo(tempPath);
                    tempDir.Attributes = FileAttributes.Normal;
                    tempDir.Delete(true);
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR("[{0}] Update Temp Directory Delete Failed {1}", "frmMain.RunOptionProc", ex);
                }
            }

            if (_runOption == null)
                return;

            // The three auto-login run types are cast to AutoLoginOption and log in with its id,
            // password and type. None falls back to the saved auto-login setting, and any other
            // type does nothing.
            switch (_runOption.RunType)
            {
                case RunOptionType.AutoLogin:
                case RunOptionType.DORRODOR_AutoSSO:
                case RunOptionType.FastLogin:
                    AutoLoginOption loginOption = (AutoLoginOption)_runOption;
                    LogUtil.DLog.INFO(string.Format("[{0}] loginInfo : userID", "frmMain.RunOptionProc", loginOption.Id));
                    loginCtrl.ExtrenalLoginRequest(loginOption.Id, loginOption.Password, loginOption.Type);
                    break;
                case RunOptionType.None:
                    if (SystemLoader.Environment.Basic.AutoLogin)
                        loginCtrl.InternalAutoLoginRequest();
                    break;
            }
        }

        /// <summary>
        /// A background thread creates and disposes a PrintHandler and clears HasPrintError when
        /// that succeeds. A one-shot 5-second UI timer then sets HasPrintError if
        /// PrintHandler.IsFirstRun is still false.
        /// </summary>
        private void PrintCheck()
        {
            LogUtil.DLog.DEBUG("##### Print Check Begin");
            Thread printThread = new Thread(() =>
            {
                try
                {
                    PrintHandler handler = new PrintHandler(this);
                    handler.Dispose();
                    LogUtil.DLog.DEBUG("[frmMain.PrintCheck] Print Check OK!");
                    PrintHandler.HasPrintError = false;
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.WARN("[frmMain.PrintCheck] Print Check Exception: {0}", ex);
                }
            });
            printThread.Start();

            System.Windows.Forms.Timer printTimer = new System.Windows.Forms.Timer();
            printTimer.Interval = 5000;
            printTimer.Tick += (sender, e) =>
            {
                printTimer.Stop();
                if (!PrintHandler.IsFirstRun)
                {
                    PrintHandler.HasPrintError = true;
                    LogUtil.DLog.ERROR("[frmMain.Initialize] Print Check Failure!");
                }
            };
            printTimer.Start();
        }

        /// <summary>
        /// Keeps the two views opposite: exactly one of the main panel and the login control is
        /// visible.
        /// </summary>
        private void SetMainControlVisible(bool visible)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(SetMainControlVisible), visible);
                return;
            }

            pnlMain.Visible = visible;
            loginCtrl.Visible = !visible;
        }

        

        /// <summary>
        /// The six compared settings are copied into the environment only when at least one of them
        /// differs. The Ver5 themes are copied along with them but not compared. Write and the
        /// reserved-call save happen on every call.
        /// </summary>
        private void beforeClosing()
        {
            if (SystemLoader.Environment.Etc.UserDisplayType != ClientUtils.UserDisplayType ||
                SystemLoader.Environment.Etc.CustomViewItem != ClientUtils.CustomViewItem ||
                SystemLoader.Environment.Etc.ColorTheme     != SkinUtil.ColorTheme ||
                SystemLoader.Environment.Etc.MainTheme      != SkinUtil.MainTheme ||
                SystemLoader.Environment.Basic.AutoLogin    != loginCtrl.IsAutoLogin ||
                SystemLoader.Environment.Basic.SavedId      != loginCtrl.IsSavedId)
            {
                SystemLoader.Environment.Etc.UserDisplayType = ClientUtils.UserDisplayType;
                SystemLoader.Environment.Etc.CustomViewItem = ClientUtils.CustomViewItem;
                SystemLoader.Environment.Etc.ColorTheme = SkinUtil.ColorTheme;
                SystemLoader.Environment.Etc.MainTheme = SkinUtil.MainTheme;
                SystemLoader.Environment.Etc.ColorThemeVer5 = SkinUtil.ColorThemeVer5;
                SystemLoader.Environment.Etc.MainThemeVer5 = SkinUtil.MainThemeVer5;
                SystemLoader.Environment.Basic.AutoLogin = loginCtrl.IsAutoLogin;
                SystemLoader.Environment.Basic.SavedId = loginCtrl.IsSavedId;
            }
            SystemLoader.Environment.Write();
            SystemLoader.CallReserveScheduler.SaveCallReserve();
        }

        #region Event
        /// <summary>
        /// Settings are saved on every close attempt, even when the window only hides. If the main
        /// panel is hidden (logged out or locked), the close becomes a real exit. Otherwise a user
        /// close is cancelled and the window hides to the tray, while other close reasons go ahead.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            beforeClosing();
            if (!e.Cancel)
                Dorverix.CafeMessenger.Manager.WindowPosManager.SaveWindow(this, FormNickName);

            if (!pnlMain.Visible)
                Program.IS_EXIT = true;

            if (!Program.IS_EXIT && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            // On a real exit, the tray icon is hidden first and then the whole application is
            // ended.
            if (Program.IS_EXIT)
            {
                notify.Visible = false;
                Application.Exit();
            }
        }
        #endregion
        #endregion

        #region Designer Stuff

        /// <summary>
        /// Clean up any Resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs for both disposing and finalizer calls, before the designer components are
            // released.
            InternalDispose();
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.loginCtrl = new Dorverix.CafeMessenger.Controls.LoginControl();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.mainCtrl = new Dorverix.CafeMessenger.Controls.MainControl();
            this.myInfoCtrl = new Dorverix.CafeMessenger.Controls.MyInfoControl();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.menuInner = new System.Windows.Forms.MenuStrip();
            this.mnuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSiteInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewLog = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewDLog = new System.Windows.Forms.ToolStripMenuItem();
            this.notify = new System.Windows.Forms.NotifyIcon(this.components);
            this.popupNotify = new DevExpress.XtraBars.PopupMenu(this.components);
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.menuInner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupNotify)).BeginInit();
            this.SuspendLayout();
            // 
            // loginCtrl
            // 
            this.loginCtrl.FindPasswordUrl = null;
            this.loginCtrl.IsAutoLogin = false;
            this.loginCtrl.IsSavedId = true;
            this.loginCtrl.Location = new System.Drawing.Point(-1, 0);
            this.loginCtrl.LoginId = "";
            this.loginCtrl.MinimumSize = new System.Drawing.Size(270, 400);
            this.loginCtrl.Name = "loginCtrl";
            this.loginCtrl.Password = "";
            this.loginCtrl.Size = new System.Drawing.Size(270, 400);
            this.loginCtrl.TabIndex = 0;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.mainCtrl);
            this.pnlMain.Controls.Add(this.myInfoCtrl);
            this.pnlMain.Location = new System.Drawing.Point(270, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(288, 400);
            this.pnlMain.TabIndex = 1;
            this.pnlMain.Visible = false;
            // 
            // mainCtrl
            // 
            this.mainCtrl.BackColor = System.Drawing.Color.White;
            this.mainCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainCtrl.Location = new System.Drawing.Point(0, 79);
            this.mainCtrl.Name = "mainCtrl";
            this.mainCtrl.Size = new System.Drawing.Size(288, 321);
            this.mainCtrl.TabIndex = 1;
            this.mainCtrl.TabMenuAlignment = System.Windows.Forms.TabAlignment.Top;
            // 
            // myInfoCtrl
            // 
            this.myInfoCtrl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(183)))), ((int)(((byte)(239)))));
            this.myInfoCtrl.Dock = System.Windows.Forms.DockStyle.Top;
            this.myInfoCtrl.Font = this.Font;
            this.myInfoCtrl.ForeColor = System.Drawing.Color.White;
            this.myInfoCtrl.Location = new System.Drawing.Point(0, 0);
            this.myInfoCtrl.Margin = new System.Windows.Forms.Padding(0);
            this.myInfoCtrl.MinimumSize = new System.Drawing.Size(200, 0);
            this.myInfoCtrl.Name = "myInfoCtrl";
            this.myInfoCtrl.Size = new System.Drawing.Size(288, 79);
            this.myInfoCtrl.TabIndex = 0;
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(284, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 400);
            this.barDockControlBottom.Size = new System.Drawing.Size(284, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 400);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(284, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 400);
            // 
            // menuInner
            // 
            this.menuInner.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSettings});
            this.menuInner.Location = new System.Drawing.Point(0, 0);
            this.menuInner.Name = "menuInner";
            this.menuInner.Size = new System.Drawing.Size(552, 24);
            this.menuInner.TabIndex = 6;
            this.menuInner.Text = "내부 처리용 메뉴";
            this.menuInner.Visible = false;
            // 
            // mnuSettings
            // 
            this.mnuSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSiteInfo,
            this.mnuViewLog,
            this.mnuViewDLog});
            this.mnuSettings.Name = "mnuSettings";
            this.mnuSettings.Size = new System.Drawing.Size(43, 20);
            this.mnuSettings.Text = "설정";
            // 
            // mnuSiteInfo
            // 
            this.mnuSiteInfo.Name = "mnuSiteInfo";
            this.mnuSiteInfo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
            this.mnuSiteInfo.Size = new System.Drawing.Size(240, 22);
            this.mnuSiteInfo.Tag = "site_config";
            this.mnuSiteInfo.Text = "Site Info";
            // 
            // mnuViewLog
            // 
            this.mnuViewLog.Name = "mnuViewLog";
            this.mnuViewLog.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.N)));
            this.mnuViewLog.Size = new System.Drawing.Size(240, 22);
            this.mnuViewLog.Tag = "view_log";
            this.mnuViewLog.Text = "View Log";
            // 
            // mnuViewDLog
            // 
            this.mnuViewDLog.Name = "mnuViewDLog";
            this.mnuViewDLog.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.D)));
            this.mnuViewDLog.Size = new System.Drawing.Size(240, 22);
            this.mnuViewDLog.Tag = "view_Dlog";
            this.mnuViewDLog.Text = "View Debug Log";
            // 
            // notify
            // 
            this.notify.Text = "Cafe Messenger";
            this.notify.Visible = true;
            // 
            // popupNotify
            // 
            this.popupNotify.Manager = this.barManager;
            this.popupNotify.Name = "popupNotify";
            // 
            // frmMain
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(284, 400);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.loginCtrl);
            this.Controls.Add(this.menuInner);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuInner;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "메신저";
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.menuInner.ResumeLayout(false);
            this.menuInner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupNotify)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
