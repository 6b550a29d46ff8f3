using System;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 개인 알림(대리부재) 설정창입니다.
    /// Edits my personal notice, the text the others see on my card and in their lists (away,
    /// who stands in for me...). Save raises PersonalNotiSave with my id and the text, whose
    /// handler sends it to the server; an empty text clears the notice.
    /// </summary>
    internal class frmPersonalNoti : UxForm
    {
        private const int NotiMaxLength = 200;

        private string _userId;

        /// <summary>
        /// Raised on Save with my id and the notice.
        /// </summary>
        public event EventHandler<PersonalNotiEventArgs> PersonalNotiSave;

        private System.ComponentModel.IContainer components = null;
        private Label lblInfo;
        private Label lblName;
        private TextBox txtNoti;
        private Label lblLength;
        private Panel pnlBottom;
        private Button btnOK;
        private Button btnCancel;

        public frmPersonalNoti()
        {
            InitializeComponent();

            this.Icon = ResManager.GetIcon("notice");
            this.Text = Localizer.GetString("Sid.Frm_PsnNoti_Cap");
            this.lblInfo.Text = Localizer.GetString("Sid.Frm_PsnNoti_Info");
            this.btnOK.Text = Localizer.GetString(StringID.Frm_Button_Save);
            this.btnCancel.Text = Localizer.GetString(StringID.Frm_Button_Cancel);
            this.pnlBottom.Height = UIUtils.GetBottomPanelHeight();
            this.txtNoti.MaxLength = NotiMaxLength;

            this.txtNoti.TextChanged += (sender, e) => lblLength.Text = string.Format("{0}/{1}", txtNoti.TextLength, NotiMaxLength);
            this.btnOK.Click += SaveClick;
        }

        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                lblInfo.BackColor = value;
            }
        }

        /// <summary>
        /// Shows my name and the notice I have now.
        /// </summary>
        public void SetMyinfo(MyInfo info)
        {
            _userId = info.ID;
            lblName.Text = string.IsNullOrEmpty(info.Position) ? info.Name : string.Format("{0} {1}", info.Name, info.Position);
            txtNoti.Text = info.Noti;
            txtNoti.SelectAll();
        }

        private void SaveClick(object sender, EventArgs e)
        {
            if (PersonalNotiSave != null)
                PersonalNotiSave(this, new PersonalNotiEventArgs(_userId, txtNoti.Text.Trim()));

            this.DialogResult = DialogResult.OK;
            this.Close();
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.txtNoti = new System.Windows.Forms.TextBox();
            this.lblLength = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(183)))), ((int)(((byte)(239)))));
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfo.ForeColor = System.Drawing.Color.White;
            this.lblInfo.Location = new System.Drawing.Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblInfo.Size = new System.Drawing.Size(344, 25);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "다른 사용자에게 보여질 알림을 입력하십시오.";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(8, 32);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(328, 20);
            this.lblName.TabIndex = 1;
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtNoti
            // 
            this.txtNoti.Location = new System.Drawing.Point(8, 55);
            this.txtNoti.Multiline = true;
            this.txtNoti.Name = "txtNoti";
            this.txtNoti.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNoti.Size = new System.Drawing.Size(328, 90);
            this.txtNoti.TabIndex = 0;
            // 
            // lblLength
            // 
            this.lblLength.Location = new System.Drawing.Point(236, 148);
            this.lblLength.Name = "lblLength";
            this.lblLength.Size = new System.Drawing.Size(100, 18);
            this.lblLength.TabIndex = 2;
            this.lblLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 170);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.pnlBottom.Size = new System.Drawing.Size(344, 32);
            this.pnlBottom.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(169, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 27);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "저장(&S)";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(254, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 27);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "취소(&C)";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // frmPersonalNoti
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 202);
            this.Controls.Add(this.lblLength);
            this.Controls.Add(this.txtNoti);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPersonalNoti";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "개인 알림";
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
