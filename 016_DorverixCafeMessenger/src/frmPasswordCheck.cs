/*
 * Asks for a room password and passes it, together with the room seq, to command.PasswordCheck,
 * then closes. Clicking OK and pressing Return in the box follow the same path. The form itself
 * never judges the password.
 */
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands;

namespace Dorverix.CafeMessenger
{
    internal class frmPasswordCheck : DevExpress.XtraEditors.XtraForm
    {
        public frmPasswordCheck(CafeCommand command, string seq)
        {
            InitializeComponent();
            
            // PasswordCheck is called before Close, so the form is still open during the call;
            // this path leaves DialogResult unset.
            this.btnOk.Click            += (sender, e) => { command.PasswordCheck(this, seq, txtPwd.Text); this.Close(); };
            // Only the cancel path sets DialogResult explicitly.
            this.btnCancel.Click        += (sender, e) => { this.DialogResult = DialogResult.Cancel; this.Close(); };
            // Any key other than Return is left to the text box.
            this.txtPwd.KeyDown         += (sender, e) => { if (e.KeyCode == Keys.Return) { command.PasswordCheck(this, seq, txtPwd.Text); this.Close(); } };

            this.StartPosition = FormStartPosition.CenterParent;
            this.btnOk.Text = Localizer.GetString("Sid.Frm_Button_Ok");
            this.btnCancel.Text = Localizer.GetString("Sid.Frm_Button_Cancel");
        }

        private System.ComponentModel.IContainer components = null;
        private TextBox txtPwd;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private Label lblInfo;
        private Label lblPwd;
        private Label lblTopBorder;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPasswordCheck));
            this.txtPwd = new TextBox();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.lblInfo = new Label();
            this.lblPwd = new Label();
            this.lblTopBorder = new Label();
            this.SuspendLayout();
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new Point(75, 45);
            this.txtPwd.MaxLength = 30;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new Size(184, 21);
            this.txtPwd.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(184, 82);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(75, 82);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = Color.White;
            this.lblInfo.Dock = DockStyle.Top;
            this.lblInfo.Location = new Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new Padding(5, 10, 5, 0);
            this.lblInfo.Size = new Size(271, 30);
            this.lblInfo.TabIndex = 3;
            this.lblInfo.Text = "입장하기 위해서는 방의 비밀번호 확인이 필요합니다.";
            // 
            // lblPwd
            // 
            this.lblPwd.AutoSize = true;
            this.lblPwd.Location = new Point(12, 48);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new Size(57, 12);
            this.lblPwd.TabIndex = 4;
            this.lblPwd.Text = "비밀번호:";
            // 
            // lblTopBorder
            // 
            this.lblTopBorder.BackColor = SystemColors.ControlDark;
            this.lblTopBorder.Dock = DockStyle.Top;
            this.lblTopBorder.Location = new Point(0, 30);
            this.lblTopBorder.Name = "lblTopBorder";
            this.lblTopBorder.Size = new Size(271, 1);
            this.lblTopBorder.TabIndex = 5;
            // 
            // frmPasswordCheck
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(271, 123);
            this.Controls.Add(this.lblTopBorder);
            this.Controls.Add(this.lblPwd);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtPwd);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPasswordCheck";
            this.Text = "비밀번호 확인";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
