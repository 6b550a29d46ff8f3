using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// 로그인 컨트롤입니다.
    /// The login screen of the main window and, while the messenger is locked, its lock screen.
    /// Logging in connects the messenger client (retrying as the site settings say, moving to the
    /// standby servers) and sends the login of the id and password; the reply reaches DataManager,
    /// which shows the main panel on success. Unlocking checks the password of the login.
    /// </summary>
    internal class LoginControl : UserControl
    {
        private LoginStatus _status = LoginStatus.None;
        private LoginType _loginType = LoginType.Default;
        private int _retryCount;
        private bool _isLock;
        private bool _isCommandHooked;
        private string _findPasswordUrl;
        private string _realId = string.Empty;
        private string _maskedId;
        private readonly System.Windows.Forms.Timer _retryTimer = new System.Windows.Forms.Timer();
        private readonly Control _uiThread = new Control();

        /// <summary>
        /// 잠금 해제에 성공하면 발생합니다.
        /// </summary>
        public event EventHandler UnlockSuccessed;

        public LoginControl()
        {
            InitializeComponent();

            // The replies come on the network threads; they are handed to this control's thread
            // through a window made on it, also before the login window is first shown (automatic
            // login starts at once). A WindowsFormsSynchronizationContext would do it on .NET, but
            // under Mono every one of them posts to the thread that made the first.
            _uiThread.CreateControl();

            if (DesignMode)
                return;

            lblId.Text = Localizer.GetString(StringID.Frm_LoginCtl_ID);
            lblPwd.Text = Localizer.GetString(StringID.Frm_LoginCtl_Pwd);
            btnLogin.Text = Localizer.GetString(StringID.Frm_LoginCtl_Login);
            btnCancel.Text = Localizer.GetString(StringID.Frm_LoginCtl_Cancel);
            chkAutoLogin.Text = Localizer.GetString(StringID.Frm_LoginCtl_AutoLogin);
            chkSaveId.Text = Localizer.GetString(StringID.Frm_LoginCtl_SaveId);
            lnkFindPwd.Text = Localizer.GetString(StringID.Frm_LoginCtl_FindPwd);
            lblInquire.Text = Localizer.GetString(StringID.Frm_LoginCtl_Inquire);
            picLogo.Image = SystemLoader.LoginLogo;

            if (SystemLoader.SiteInfo != null && SystemLoader.SiteInfo.Basic.Login.ViewType == LoginIdViewType.AllPassword)
                txtId.UseSystemPasswordChar = true;

            btnLogin.Click += (sender, e) => LoginButtonClick();
            btnCancel.Click += (sender, e) => CancelLogin();
            txtId.KeyDown += InputKeyDown;
            txtPwd.KeyDown += InputKeyDown;
            chkAutoLogin.CheckedChanged += (sender, e) => { if (chkAutoLogin.Checked) chkSaveId.Checked = true; };
            chkSaveId.CheckedChanged += (sender, e) => { if (!chkSaveId.Checked) chkAutoLogin.Checked = false; };
            lnkFindPwd.LinkClicked += FindPasswordClicked;

            _retryTimer.Tick += RetryTimerTick;
            SystemLoader.LoadCompleted += SystemLoadCompleted;
        }

        #region Properties
        /// <summary>
        /// 비밀번호 찾기 페이지 주소입니다. The link shows only when one is set.
        /// </summary>
        [DefaultValue(null)]
        public string FindPasswordUrl
        {
            get { return _findPasswordUrl; }
            set
            {
                _findPasswordUrl = value;
                lnkFindPwd.Visible = !string.IsNullOrEmpty(value);
            }
        }

        public bool IsAutoLogin
        {
            get { return chkAutoLogin.Checked; }
            set { chkAutoLogin.Checked = value; }
        }

        public bool IsSavedId
        {
            get { return chkSaveId.Checked; }
            set { chkSaveId.Checked = value; }
        }

        /// <summary>
        /// The id typed or set. With the site's half view type a set id shows its back half as
        /// stars until it is typed over.
        /// </summary>
        public string LoginId
        {
            get
            {
                if (_maskedId != null && string.Equals(txtId.Text, _maskedId))
                    return _realId;
                return txtId.Text;
            }
            set
            {
                _realId = value ?? string.Empty;
                _maskedId = null;
                if (_realId.Length > 1 && SystemLoader.SiteInfo != null
                    && SystemLoader.SiteInfo.Basic.Login.ViewType == LoginIdViewType.HalfPassword)
                {
                    int half = _realId.Length / 2;
                    _maskedId = _realId.Substring(0, _realId.Length - half) + new string('*', half);
                }
                txtId.Text = _maskedId ?? _realId;
            }
        }

        public string Password
        {
            get { return txtPwd.Text; }
            set { txtPwd.Text = value ?? string.Empty; }
        }

        private static ICommandClient CommandClient
        {
            get { return SystemLoader.CafeCommand == null ? null : SystemLoader.CafeCommand.CommandClient; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Logs in with an id and password given from outside (run options, SSO).
        /// </summary>
        public void ExtrenalLoginRequest(string id, string pwd, LoginType type)
        {
            LoginId = id;
            Password = pwd;
            _loginType = type;
            InternalLoginRequest(LoginStatus.AutoLogin);
        }

        /// <summary>
        /// Logs in with the saved account, when both its id and password are there.
        /// </summary>
        public void InternalAutoLoginRequest()
        {
            LoginId = SystemLoader.Account.LoginId;
            Password = SystemLoader.Account.Password;
            _loginType = LoginType.Default;
            if (string.IsNullOrEmpty(LoginId) || string.IsNullOrEmpty(Password))
                return;

            InternalLoginRequest(LoginStatus.AutoLogin);
        }

        /// <summary>
        /// Sends the logout; its reply (or the disconnect) brings the login screen back.
        /// </summary>
        public void InternalLogout(object sender, EventArgs e)
        {
            _retryTimer.Stop();
            _status = LoginStatus.Logout;

            ICommandClient client = CommandClient;
            if (client != null && client.IsConnected)
                SystemLoader.CafeCommand.Logout(this);

            if (!IsAutoLogin)
                Password = string.Empty;
            SetInputEnabled(true, string.Empty);
        }

        /// <summary>
        /// Shows the lock screen (the login id fixed, the password asked for) or the login screen.
        /// </summary>
        public void SetLockMessenger(bool isLock)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(SetLockMessenger), isLock);
                return;
            }

            _isLock = isLock;
            Password = string.Empty;
            txtId.ReadOnly = isLock;
            chkAutoLogin.Visible = !isLock;
            chkSaveId.Visible = !isLock;
            if (isLock)
            {
                txtId.Text = MyInfo.Instance.LoginId;
                lblStatus.Text = Localizer.GetString("Sid.Frm_LoginCtl_MsgLock");
                txtPwd.Select();
            }
            else
            {
                LoginId = MyInfo.Instance.LoginId;
                lblStatus.Text = string.Empty;
            }
            SetInputEnabled(true, lblStatus.Text);
        }
        #endregion

        #region Login
        private void SystemLoadCompleted(object sender, EventArgs e)
        {
            if (!_isCommandHooked)
            {
                _isCommandHooked = true;
                SystemLoader.CafeCommand.LoginSuccess += CafeCommand_LoginSuccess;
                SystemLoader.CafeCommand.LoginInvalid += CafeCommand_LoginInvalid;
                SystemLoader.CafeCommand.LoginDuplicate += CafeCommand_LoginDuplicate;
                CommandClient.Connected += CommandClient_Connected;
                CommandClient.ConnectFailure += CommandClient_ConnectFailure;
                CommandClient.Disconnected += CommandClient_Disconnected;
            }

            IsSavedId = SystemLoader.Environment.Basic.SavedId;
            IsAutoLogin = SystemLoader.Environment.Basic.AutoLogin;
            if (IsSavedId)
                LoginId = SystemLoader.Account.LoginId;
        }

        private void LoginButtonClick()
        {
            if (_isLock)
            {
                Unlock();
                return;
            }

            _loginType = LoginType.Default;
            InternalLoginRequest(LoginStatus.ManualLogin);
        }

        private void InputKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
                return;

            e.Handled = true;
            e.SuppressKeyPress = true;
            if (sender == txtId && !_isLock && txtPwd.TextLength == 0)
                txtPwd.Select();
            else if (btnLogin.Enabled)
                LoginButtonClick();
        }

        /// <summary>
        /// An empty id or password is asked for again. Otherwise the client connects (when it is
        /// not connected yet) and the login is sent once it is.
        /// </summary>
        private void InternalLoginRequest(LoginStatus kind)
        {
            if (string.IsNullOrEmpty(LoginId.Trim()))
            {
                SetInputEnabled(true, Localizer.GetString("Sid.Frm_LoginCtl_MsgEmptyId"));
                txtId.Select();
                return;
            }
            if (string.IsNullOrEmpty(Password))
            {
                SetInputEnabled(true, Localizer.GetString("Sid.Frm_LoginCtl_MsgEmptyPwd"));
                txtPwd.Select();
                return;
            }

            ICommandClient client = CommandClient;
            if (client == null)
                return;

            LogUtil.DLog.INFO("[LoginControl.InternalLoginRequest] {0} Id: {1}", kind, LoginId);
            _retryCount = 0;
            SetInputEnabled(false, Localizer.GetString(StringID.Frm_LoginCtl_MsgTryLogin));

            if (client.IsConnected)
            {
                SendLogin();
                return;
            }

            _status = LoginStatus.Connecting;
            SystemLoader.SiteInfo.Server.InitSubServer();
            StartConnect(client);
        }

        private static void StartConnect(ICommandClient client)
        {
            // Connecting blocks until the server answers or the attempt fails, so it runs off the
            // window's thread; Connected or ConnectFailure tell the result.
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    client.Start();
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR("[LoginControl.StartConnect] {0}", ex);
                }
            });
        }

        private void SendLogin()
        {
            _status = LoginStatus.LoginRequest;
            string id = LoginId.Trim();
            MyInfo.Instance.LoginId = id;
            MyInfo.Instance.LoginPassword = Password;
            SystemLoader.CafeCommand.Login(this, id, Password, SystemLoader.Version.ToString(), _loginType);
        }

        private void CommandClient_Connected(object sender, EventArgs e)
        {
            RunOnUi(() =>
            {
                if (_status == LoginStatus.Connecting || _status == LoginStatus.LoginRetry)
                    SendLogin();
            });
        }

        /// <summary>
        /// A failed connect is tried again after the site's interval, on the next standby server
        /// when there is one, up to the site's count.
        /// </summary>
        private void CommandClient_ConnectFailure(object sender, Dorverix.CafeMessenger.Core.ErrorEventArgs e)
        {
            RunOnUi(() =>
            {
                if (_status != LoginStatus.Connecting && _status != LoginStatus.LoginRetry)
                    return;

                var retry = SystemLoader.SiteInfo.Core.ConnRetry;
                if (_retryCount >= retry.RetryMaxCnt)
                {
                    _status = LoginStatus.ConnctFailure;
                    SetInputEnabled(true, Localizer.GetString("Sid.Frm_LoginCtl_MsgConnFail"));
                    return;
                }

                _retryCount++;
                _status = LoginStatus.LoginRetry;
                if (!SystemLoader.SiteInfo.Server.SetNextSubServer())
                    SystemLoader.SiteInfo.Server.InitSubServer();

                lblStatus.Text = string.Format(Localizer.GetString(StringID.Frm_LoginCtl_FmtRetry), retry.RetryInterval);
                _retryTimer.Interval = Math.Max(retry.RetryInterval, 1) * 1000;
                _retryTimer.Start();
            });
        }

        private void RetryTimerTick(object sender, EventArgs e)
        {
            _retryTimer.Stop();
            if (_status != LoginStatus.LoginRetry)
                return;

            lblStatus.Text = Localizer.GetString(StringID.Frm_LoginCtl_MsgTryLogin);
            StartConnect(CommandClient);
        }

        private void CommandClient_Disconnected(object sender, EventArgs e)
        {
            RunOnUi(() =>
            {
                if (_status == LoginStatus.LoginRequest)
                {
                    _status = LoginStatus.Disconnect;
                    SetInputEnabled(true, Localizer.GetString("Sid.Frm_LoginCtl_MsgConnFail"));
                }
            });
        }

        private void CancelLogin()
        {
            _retryTimer.Stop();
            _status = LoginStatus.None;
            SetInputEnabled(true, string.Empty);
        }

        /// <summary>
        /// The id, and the password for automatic login, are kept for the next start.
        /// </summary>
        private void CafeCommand_LoginSuccess(object sender, LoginEventArgs e)
        {
            RunOnUi(() =>
            {
                _status = LoginStatus.LoginSuccess;
                SystemLoader.Environment.Basic.SavedId = IsSavedId;
                SystemLoader.Environment.Basic.AutoLogin = IsAutoLogin;
                SystemLoader.Account.Write(IsSavedId ? LoginId.Trim() : string.Empty, IsAutoLogin ? Password : string.Empty);
                SetInputEnabled(true, string.Empty);
            });
        }

        private void CafeCommand_LoginInvalid(object sender, CommandEventArgs e)
        {
            LoginFailed(LoginStatus.LoginFailure, e.ErrorMessage);
        }

        private void CafeCommand_LoginDuplicate(object sender, LoginEventArgs e)
        {
            LoginFailed(LoginStatus.LoginDuplicate, Localizer.GetString(StringID.Frm_LoginCtl_MsgDuplicate));
        }

        private void LoginFailed(LoginStatus status, string message)
        {
            RunOnUi(() =>
            {
                _status = status;
                Password = string.Empty;
                SetInputEnabled(true, message);
                if (!string.IsNullOrEmpty(message))
                    XtraMessageBox.Show(FindForm(), message, Localizer.GetString(StringID.Frm_LoginInfo_Caption), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPwd.Select();
            });
        }
        #endregion

        #region Lock
        private void Unlock()
        {
            if (string.Equals(Password, MyInfo.Instance.LoginPassword))
            {
                if (UnlockSuccessed != null)
                    UnlockSuccessed(this, EventArgs.Empty);
                return;
            }

            Password = string.Empty;
            lblStatus.Text = Localizer.GetString("Sid.Frm_LoginCtl_MsgUnlockFail");
            txtPwd.Select();
        }
        #endregion

        private void RunOnUi(Action action)
        {
            _uiThread.BeginInvoke(new MethodInvoker(() =>
            {
                if (!IsDisposed)
                    action();
            }));
        }

        private void SetInputEnabled(bool enabled, string message)
        {
            txtId.Enabled = enabled;
            txtPwd.Enabled = enabled;
            chkAutoLogin.Enabled = enabled;
            chkSaveId.Enabled = enabled;
            btnLogin.Visible = enabled;
            btnCancel.Visible = !enabled;
            lblStatus.Text = message;
        }

        private void FindPasswordClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(FindPasswordUrl);
            }
            catch (Exception ex)
            {
                LogUtil.DLog.WARN("[LoginControl.FindPasswordClicked] {0}", ex);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && !DesignMode)
            {
                if (txtId.TextLength == 0)
                    txtId.Select();
                else
                    txtPwd.Select();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The fields stay in the middle of the window whatever its size.
            pnlCenter.Location = new Point(Math.Max((Width - pnlCenter.Width) / 2, 0), Math.Max((Height - pnlCenter.Height) / 2, 0));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SystemLoader.LoadCompleted -= SystemLoadCompleted;
                if (_isCommandHooked && SystemLoader.CafeCommand != null)
                {
                    SystemLoader.CafeCommand.LoginSuccess -= CafeCommand_LoginSuccess;
                    SystemLoader.CafeCommand.LoginInvalid -= CafeCommand_LoginInvalid;
                    SystemLoader.CafeCommand.LoginDuplicate -= CafeCommand_LoginDuplicate;
                    if (CommandClient != null)
                    {
                        CommandClient.Connected -= CommandClient_Connected;
                        CommandClient.ConnectFailure -= CommandClient_ConnectFailure;
                        CommandClient.Disconnected -= CommandClient_Disconnected;
                    }
                }
                _retryTimer.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private IContainer components = null;
        private Panel pnlCenter;
        private PictureBox picLogo;
        private Label lblId;
        private TextBox txtId;
        private Label lblPwd;
        private TextBox txtPwd;
        private CheckBox chkAutoLogin;
        private CheckBox chkSaveId;
        private Button btnLogin;
        private Button btnCancel;
        private Label lblStatus;
        private LinkLabel lnkFindPwd;
        private Label lblInquire;

        private void InitializeComponent()
        {
            this.pnlCenter = new System.Windows.Forms.Panel();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.lblId = new System.Windows.Forms.Label();
            this.txtId = new System.Windows.Forms.TextBox();
            this.lblPwd = new System.Windows.Forms.Label();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.chkAutoLogin = new System.Windows.Forms.CheckBox();
            this.chkSaveId = new System.Windows.Forms.CheckBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lnkFindPwd = new System.Windows.Forms.LinkLabel();
            this.lblInquire = new System.Windows.Forms.Label();
            this.pnlCenter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlCenter
            // 
            this.pnlCenter.Controls.Add(this.picLogo);
            this.pnlCenter.Controls.Add(this.lblId);
            this.pnlCenter.Controls.Add(this.txtId);
            this.pnlCenter.Controls.Add(this.lblPwd);
            this.pnlCenter.Controls.Add(this.txtPwd);
            this.pnlCenter.Controls.Add(this.chkAutoLogin);
            this.pnlCenter.Controls.Add(this.chkSaveId);
            this.pnlCenter.Controls.Add(this.btnLogin);
            this.pnlCenter.Controls.Add(this.btnCancel);
            this.pnlCenter.Controls.Add(this.lblStatus);
            this.pnlCenter.Controls.Add(this.lnkFindPwd);
            this.pnlCenter.Controls.Add(this.lblInquire);
            this.pnlCenter.Location = new System.Drawing.Point(0, 0);
            this.pnlCenter.Name = "pnlCenter";
            this.pnlCenter.Size = new System.Drawing.Size(270, 400);
            this.pnlCenter.TabIndex = 0;
            // 
            // picLogo
            // 
            this.picLogo.Location = new System.Drawing.Point(15, 20);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(240, 110);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picLogo.TabIndex = 0;
            this.picLogo.TabStop = false;
            // 
            // lblId
            // 
            this.lblId.Location = new System.Drawing.Point(25, 145);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(220, 18);
            this.lblId.TabIndex = 1;
            this.lblId.Text = "아이디";
            // 
            // txtId
            // 
            this.txtId.Location = new System.Drawing.Point(25, 165);
            this.txtId.Name = "txtId";
            this.txtId.Size = new System.Drawing.Size(220, 22);
            this.txtId.TabIndex = 2;
            // 
            // lblPwd
            // 
            this.lblPwd.Location = new System.Drawing.Point(25, 195);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new System.Drawing.Size(220, 18);
            this.lblPwd.TabIndex = 3;
            this.lblPwd.Text = "비밀번호";
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(25, 215);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new System.Drawing.Size(220, 22);
            this.txtPwd.TabIndex = 4;
            this.txtPwd.UseSystemPasswordChar = true;
            // 
            // chkAutoLogin
            // 
            this.chkAutoLogin.Location = new System.Drawing.Point(25, 245);
            this.chkAutoLogin.Name = "chkAutoLogin";
            this.chkAutoLogin.Size = new System.Drawing.Size(110, 20);
            this.chkAutoLogin.TabIndex = 5;
            this.chkAutoLogin.Text = "자동 로그인";
            // 
            // chkSaveId
            // 
            this.chkSaveId.Location = new System.Drawing.Point(140, 245);
            this.chkSaveId.Name = "chkSaveId";
            this.chkSaveId.Size = new System.Drawing.Size(105, 20);
            this.chkSaveId.TabIndex = 6;
            this.chkSaveId.Text = "아이디 저장";
            // 
            // btnLogin
            // 
            this.btnLogin.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogin.Location = new System.Drawing.Point(25, 275);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(220, 30);
            this.btnLogin.TabIndex = 7;
            this.btnLogin.Text = "로그인";
            // 
            // btnCancel
            // 
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(25, 275);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(220, 30);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "취소";
            this.btnCancel.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.lblStatus.Location = new System.Drawing.Point(15, 310);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(240, 40);
            this.lblStatus.TabIndex = 9;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lnkFindPwd
            // 
            this.lnkFindPwd.Location = new System.Drawing.Point(15, 352);
            this.lnkFindPwd.Name = "lnkFindPwd";
            this.lnkFindPwd.Size = new System.Drawing.Size(240, 18);
            this.lnkFindPwd.TabIndex = 10;
            this.lnkFindPwd.TabStop = true;
            this.lnkFindPwd.Text = "비밀번호 찾기";
            this.lnkFindPwd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lnkFindPwd.Visible = false;
            // 
            // lblInquire
            // 
            this.lblInquire.ForeColor = System.Drawing.Color.Gray;
            this.lblInquire.Location = new System.Drawing.Point(15, 372);
            this.lblInquire.Name = "lblInquire";
            this.lblInquire.Size = new System.Drawing.Size(240, 18);
            this.lblInquire.TabIndex = 11;
            this.lblInquire.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LoginControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlCenter);
            this.Name = "LoginControl";
            this.Size = new System.Drawing.Size(270, 400);
            this.pnlCenter.ResumeLayout(false);
            this.pnlCenter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
