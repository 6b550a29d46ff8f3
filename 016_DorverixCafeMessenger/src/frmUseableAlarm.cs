using System;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 사용 가능 알림창입니다.
    /// Tells that a watched user can chat again ("chatting") or that the user is off the
    /// phone ("phone"), with the user's photo, and offers to start a chat or to call the user.
    /// It opens in the bottom right corner of the messenger's screen.
    /// </summary>
    internal class frmUseableAlarm : UxForm, ISupportPicture
    {
        private readonly UserInfo _user;
        private readonly string _alarmType;

        private System.ComponentModel.IContainer components = null;
        private Panel pnlBody;
        private ImageControl imgControl;
        private Label lblInfo;
        private Label lblBottomLine;
        private Panel pnlBottom;
        private EdgeButton btnAction;
        private EdgeButton btnClose;

        public frmUseableAlarm(UserInfo user, string alarmType)
        {
            InitializeComponent();
            this.SuspendLayout();

            _user = user;
            _alarmType = alarmType;

            string name = string.Format("{0} {1}", user.Name, user.Position).Trim();
            bool isPhone = string.Equals(alarmType, "phone");
            this.Icon = SystemLoader.MainIcon;
            this.Text = Localizer.GetString("Sid.Frm_UseAlarm_Cap");
            this.lblInfo.Text = string.Format(Localizer.GetString(isPhone ? "Sid.Frm_UseAlarm_Phone" : "Sid.Frm_UseAlarm_Chatting"), name);
            this.btnAction.Text = Localizer.GetString(isPhone ? "Sid.Frm_Txt_FullTel" : "Sid.Frm_Chat_Cap");
            this.btnAction.Visible = !isPhone || !string.IsNullOrEmpty(user.Telephone1);
            this.btnClose.Text = Localizer.GetString("Sid.Frm_Button_Close");
            this.pnlBottom.Height = UIUtils.GetBottomPanelHeight();

            this.btnAction.Click += ActionClick;
            this.btnClose.Click += (sender, e) => Close();

            this.ResumeLayout();
        }

        /// <summary>
        /// 화면 오른쪽 아래, on the screen of the owner (the main window).
        /// </summary>
        public static Point GetStartLocation(Control owner, Form frm)
        {
            Rectangle area = owner != null ? Screen.GetWorkingArea(owner) : Screen.PrimaryScreen.WorkingArea;
            return new Point(area.Right - frm.Width, area.Bottom - frm.Height);
        }

        private void ActionClick(object sender, EventArgs e)
        {
            if (string.Equals(_alarmType, "phone"))
                PhoneActionHandler.CallPhoneCall(this, "frmUseableAlarm", _user.Telephone1);
            else
                ChattingActionHandler.CallCreateChat(this, new string[] { _user.OriginUserId });

            Close();
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();
            PictureManager.RequestPicture(this, _user.OriginUserId, _user.PictureInfo);
        }

        public void SetPicture(string userId, string filePath)
        {
            if (IsDisposed)
                return;

            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, string>(SetPicture), userId, filePath);
                return;
            }

            Bitmap source;
            Bitmap picture = ImagePaint.GetDorverixPicture(filePath, 100, 120, Color.White, false, out source);
            if (picture != null)
                imgControl.Image = picture;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.pnlBody = new System.Windows.Forms.Panel();
            this.imgControl = new Dorverix.Windows.Forms.ImageControl();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblBottomLine = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnAction = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.btnClose = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.pnlBody.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBody
            // 
            this.pnlBody.BackColor = System.Drawing.Color.White;
            this.pnlBody.Controls.Add(this.lblBottomLine);
            this.pnlBody.Controls.Add(this.imgControl);
            this.pnlBody.Controls.Add(this.lblInfo);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBody.Location = new System.Drawing.Point(0, 0);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(340, 141);
            this.pnlBody.TabIndex = 0;
            // 
            // imgControl
            // 
            this.imgControl.Location = new System.Drawing.Point(10, 10);
            this.imgControl.Name = "imgControl";
            this.imgControl.Size = new System.Drawing.Size(100, 120);
            this.imgControl.TabIndex = 0;
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(122, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(210, 115);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBottomLine
            // 
            this.lblBottomLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.lblBottomLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblBottomLine.Location = new System.Drawing.Point(0, 140);
            this.lblBottomLine.Name = "lblBottomLine";
            this.lblBottomLine.Size = new System.Drawing.Size(340, 1);
            this.lblBottomLine.TabIndex = 2;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnAction);
            this.pnlBottom.Controls.Add(this.btnClose);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 146);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new System.Windows.Forms.Padding(5);
            this.pnlBottom.Size = new System.Drawing.Size(340, 35);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnAction
            // 
            this.btnAction.BackColor = System.Drawing.Color.White;
            this.btnAction.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnAction.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnAction.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAction.Location = new System.Drawing.Point(175, 5);
            this.btnAction.Name = "btnAction";
            this.btnAction.Size = new System.Drawing.Size(80, 25);
            this.btnAction.TabIndex = 0;
            this.btnAction.UseVisualStyleBackColor = false;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(255, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 25);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "닫기";
            this.btnClose.UseVisualStyleBackColor = false;
            // 
            // frmUseableAlarm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(340, 181);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlBody);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUseableAlarm";
            this.ShowInTaskbar = false;
            this.pnlBody.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
