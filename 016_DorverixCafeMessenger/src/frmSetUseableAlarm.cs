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
    /// 사용 가능 알림 설정창입니다.
    /// Asks which change of a user to be told of: when the user can chat again, or when the
    /// user's phone is free. OK with at least one chosen hands the choice (UseChatting,
    /// UsePhone) to the availability monitor.
    /// </summary>
    internal class frmSetUseableAlarm : UxForm, ISupportPicture
    {
        private readonly UserInfo _user;

        private System.ComponentModel.IContainer components = null;
        private Panel pnlBody;
        private ImageControl imgControl;
        private Label lblInfo;
        private CheckBox chkChatting;
        private CheckBox chkPhone;
        private Label lblBottomLine;
        private Panel pnlBottom;
        private EdgeButton btnOK;
        private EdgeButton btnCancel;

        public frmSetUseableAlarm(UserInfo user)
        {
            InitializeComponent();
            this.SuspendLayout();

            _user = user;
            this.Icon = SystemLoader.MainIcon;
            this.Text = Localizer.GetString("Sid.Frm_SetAlarm_Cap");
            this.lblInfo.Text = string.Format(Localizer.GetString("Sid.Frm_SetAlarm_Info"), string.Format("{0} {1}", user.Name, user.Position).Trim());
            this.chkChatting.Text = Localizer.GetString("Sid.Frm_SetAlarm_Chatting");
            this.chkPhone.Text = Localizer.GetString("Sid.Frm_SetAlarm_Phone");
            this.btnOK.Text = Localizer.GetString(StringID.Frm_Button_Ok);
            this.btnCancel.Text = Localizer.GetString(StringID.Frm_Button_Cancel);
            this.pnlBottom.Height = UIUtils.GetBottomPanelHeight();

            this.chkChatting.CheckedChanged += (sender, e) => CheckChanged();
            this.chkPhone.CheckedChanged += (sender, e) => CheckChanged();
            CheckChanged();

            this.ResumeLayout();
        }

        /// <summary>
        /// 대화 가능 상태가 되면 알립니다.
        /// </summary>
        public bool UseChatting
        {
            get { return chkChatting.Checked; }
        }

        /// <summary>
        /// 전화가 끝나면 알립니다.
        /// </summary>
        public bool UsePhone
        {
            get { return chkPhone.Checked; }
        }

        private void CheckChanged()
        {
            btnOK.Enabled = chkChatting.Checked || chkPhone.Checked;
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
            this.chkChatting = new System.Windows.Forms.CheckBox();
            this.chkPhone = new System.Windows.Forms.CheckBox();
            this.lblBottomLine = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnOK = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.btnCancel = new Dorverix.CafeMessenger.Controls.EdgeButton();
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
            this.pnlBody.Controls.Add(this.chkChatting);
            this.pnlBody.Controls.Add(this.chkPhone);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBody.Location = new System.Drawing.Point(0, 0);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(380, 141);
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
            this.lblInfo.Size = new System.Drawing.Size(250, 50);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.Text = "알림을 받으시겠습니까?";
            // 
            // chkChatting
            // 
            this.chkChatting.Location = new System.Drawing.Point(122, 70);
            this.chkChatting.Name = "chkChatting";
            this.chkChatting.Size = new System.Drawing.Size(250, 22);
            this.chkChatting.TabIndex = 2;
            this.chkChatting.Text = "대화 가능 상태가 되면 알림";
            // 
            // chkPhone
            // 
            this.chkPhone.Location = new System.Drawing.Point(122, 96);
            this.chkPhone.Name = "chkPhone";
            this.chkPhone.Size = new System.Drawing.Size(250, 22);
            this.chkPhone.TabIndex = 3;
            this.chkPhone.Text = "전화 상태가 바뀌면 알림";
            // 
            // lblBottomLine
            // 
            this.lblBottomLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.lblBottomLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblBottomLine.Location = new System.Drawing.Point(0, 140);
            this.lblBottomLine.Name = "lblBottomLine";
            this.lblBottomLine.Size = new System.Drawing.Size(380, 1);
            this.lblBottomLine.TabIndex = 4;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 146);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new System.Windows.Forms.Padding(5);
            this.pnlBottom.Size = new System.Drawing.Size(380, 35);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.White;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(215, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 25);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "확인";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(295, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // frmSetUseableAlarm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(380, 181);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlBody);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetUseableAlarm";
            this.ShowInTaskbar = false;
            this.Text = "frmSetAlarm";
            this.pnlBody.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
