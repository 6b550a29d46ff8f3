using System;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.Manager;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 사용자 팝업창입니다.
    /// The hover card of a user in the organisation tree: photo, name and position, company and
    /// department, presence, phone numbers, e-mail and personal notice. It shows without taking
    /// the focus and is reused for the next user.
    /// </summary>
    internal class frmUserPopup : UxForm, ISupportPicture
    {
        private const int PhotoWidth = 60;
        private const int PhotoHeight = 72;

        private string _userId;

        private System.ComponentModel.IContainer components = null;
        private Panel pnlBack;
        private PictureBox picPhoto;
        private Label lblName;
        private Label lblDept;
        private Label lblStatus;
        private Label lblTel;
        private Label lblMobile;
        private Label lblEmail;
        private Label lblNoti;

        public frmUserPopup()
        {
            InitializeComponent();
        }

        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                pnlBack.BackColor = value;
            }
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Fills the card with this user; the photo follows when the picture manager has it.
        /// </summary>
        public void SetUserInfo(UserInfo info)
        {
            if (info == null)
                return;

            _userId = info.OriginUserId;

            lblName.Text = string.IsNullOrEmpty(info.Position) ? info.Name : string.Format("{0} {1}", info.Name, info.Position);
            lblDept.Text = string.IsNullOrEmpty(info.CompanyName) ? info.Department : string.Format("{0} / {1}", info.CompanyName, info.Department);

            StatusType status = DataManager.HasStatusInfo(_userId) ? DataManager.GetStatusValue(_userId).Status : info.Status;
            lblStatus.Text = ClientUtils.GetStatusInfo(status).Text;

            lblTel.Text = FormatItem(GetStr("Sid.Frm_Txt_FullTel"), info.Telephone1);
            lblMobile.Text = FormatItem(GetStr("Sid.Frm_Txt_Mobile"), info.MobileNo);
            lblEmail.Text = info.Email1;
            lblNoti.Text = info.Noti;

            SetPhoto(PictureManager.PhotoNonePath);
            PictureManager.RequestPicture(this, _userId, info.PictureInfo);
        }

        private static string FormatItem(string caption, string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : string.Format("{0} : {1}", caption, value);
        }

        /// <summary>
        /// The picture manager's answer; a late answer for an earlier user is dropped.
        /// </summary>
        public void SetPicture(string userId, string filePath)
        {
            if (IsDisposed)
                return;

            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, string>(SetPicture), userId, filePath);
                return;
            }

            if (!string.Equals(userId, _userId, StringComparison.OrdinalIgnoreCase))
                return;

            SetPhoto(filePath);
        }

        private void SetPhoto(string filePath)
        {
            Bitmap source;
            Image old = picPhoto.Image;
            picPhoto.Image = ImagePaint.GetDorverixPicture(filePath, PhotoWidth, PhotoHeight, Color.White, false, out source);
            if (source != null)
                source.Dispose();
            if (old != null)
                old.Dispose();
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
            this.pnlBack = new System.Windows.Forms.Panel();
            this.picPhoto = new System.Windows.Forms.PictureBox();
            this.lblName = new System.Windows.Forms.Label();
            this.lblDept = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblTel = new System.Windows.Forms.Label();
            this.lblMobile = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblNoti = new System.Windows.Forms.Label();
            this.pnlBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBack
            // 
            this.pnlBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(183)))), ((int)(((byte)(239)))));
            this.pnlBack.Controls.Add(this.picPhoto);
            this.pnlBack.Controls.Add(this.lblName);
            this.pnlBack.Controls.Add(this.lblDept);
            this.pnlBack.Controls.Add(this.lblStatus);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new System.Drawing.Size(260, 84);
            this.pnlBack.TabIndex = 0;
            // 
            // picPhoto
            // 
            this.picPhoto.BackColor = System.Drawing.Color.White;
            this.picPhoto.Location = new System.Drawing.Point(6, 6);
            this.picPhoto.Name = "picPhoto";
            this.picPhoto.Size = new System.Drawing.Size(60, 72);
            this.picPhoto.TabIndex = 0;
            this.picPhoto.TabStop = false;
            // 
            // lblName
            // 
            this.lblName.AutoEllipsis = true;
            this.lblName.Font = new System.Drawing.Font("맑은 고딕", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.lblName.ForeColor = System.Drawing.Color.White;
            this.lblName.Location = new System.Drawing.Point(74, 8);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(180, 22);
            this.lblName.TabIndex = 1;
            // 
            // lblDept
            // 
            this.lblDept.AutoEllipsis = true;
            this.lblDept.ForeColor = System.Drawing.Color.White;
            this.lblDept.Location = new System.Drawing.Point(74, 32);
            this.lblDept.Name = "lblDept";
            this.lblDept.Size = new System.Drawing.Size(180, 20);
            this.lblDept.TabIndex = 2;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.ForeColor = System.Drawing.Color.White;
            this.lblStatus.Location = new System.Drawing.Point(74, 54);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(180, 20);
            this.lblStatus.TabIndex = 3;
            // 
            // lblTel
            // 
            this.lblTel.AutoEllipsis = true;
            this.lblTel.Location = new System.Drawing.Point(8, 90);
            this.lblTel.Name = "lblTel";
            this.lblTel.Size = new System.Drawing.Size(244, 18);
            this.lblTel.TabIndex = 4;
            // 
            // lblMobile
            // 
            this.lblMobile.AutoEllipsis = true;
            this.lblMobile.Location = new System.Drawing.Point(8, 110);
            this.lblMobile.Name = "lblMobile";
            this.lblMobile.Size = new System.Drawing.Size(244, 18);
            this.lblMobile.TabIndex = 5;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoEllipsis = true;
            this.lblEmail.Location = new System.Drawing.Point(8, 130);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(244, 18);
            this.lblEmail.TabIndex = 6;
            // 
            // lblNoti
            // 
            this.lblNoti.AutoEllipsis = true;
            this.lblNoti.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lblNoti.Location = new System.Drawing.Point(8, 150);
            this.lblNoti.Name = "lblNoti";
            this.lblNoti.Size = new System.Drawing.Size(244, 36);
            this.lblNoti.TabIndex = 7;
            // 
            // frmUserPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(260, 192);
            this.Controls.Add(this.lblNoti);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblMobile);
            this.Controls.Add(this.lblTel);
            this.Controls.Add(this.pnlBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUserPopup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.pnlBack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
