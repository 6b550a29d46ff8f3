/*
 * Dialog that collects a room title and an optional password, checks them when OK is pressed, then
 * makes sure the shared manager NetworkClient is connected with its sender and receiver running,
 * and closes. The password check box controls the two password boxes: toggling it clears both and
 * enables or disables them together. The client does not belong to the form; it is fetched from
 * SystemLoader.CafeCommand each time it is used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Core.Net;

namespace Dorverix.CafeMessenger
{
    internal class frmCreateMtRoom : DevExpress.XtraEditors.XtraForm
    {

        /// <summary>
        /// Read again on every access; the explicit cast throws InvalidCastException if
        /// CommandClient holds some other type.
        /// </summary>
        private static NetworkClient ManagerClient
        {
            get
            {
                return (NetworkClient)SystemLoader.CafeCommand.CommandClient;
            }
        }

        public frmCreateMtRoom(CafeCommand command)
        {
            InitializeComponent();

            // Clearing both boxes on every toggle means that, with the box unchecked, both are
            // empty and the match test below passes.
            this.chkIsPW.CheckStateChanged += (sender , e) => {
                this.txtPwd.Text = String.Empty;
                this.txtConfirmPwd.Text = string.Empty;
                this.txtPwd.Enabled = chkIsPW.Checked;
                this.txtConfirmPwd.Enabled = chkIsPW.Checked;
            };

            this.btnOk.Click += (sender, e) => {

                if (txtRname.Text == string.Empty)
                {
                    MessageBox.Show("제목을 입력해야 합니다");
                    return;
                }

                // A password is required only while the check box is set, and then both boxes must
                // be filled.
                if ( (chkIsPW.Checked  && txtPwd.Text == string.Empty) || (chkIsPW.Checked && txtConfirmPwd.Text == string.Empty) )
                {
                    MessageBox.Show("비밀번호를 모두 입력해야 합니다");
                    return;
                }

                // This test runs even without a password; in that case both boxes are empty, so
                // they are equal and it passes.
                if (! txtPwd.Text.Equals(txtConfirmPwd.Text) )
                {
                    MessageBox.Show("두개의 비밀번호가 일치하지 않습니다");
                    return;
                }

                var managerClient = ManagerClient;

                // Connect is tried once, and IsConnected is checked again below instead of
                // assuming the attempt worked.
                if (!managerClient.IsConnected)
                {
                    managerClient.Connect();
                }

                if (managerClient.IsConnected)
                {
                    LogUtil.DLog.INFO("[{0}] ChatManager Connected To {1} ", new object[] { "frmCreateMtRoom.frmCreateMtRoom", managerClient.Address });
                    managerClient.StartSender();
                    managerClient.StartReceiver();

                    // The SSL sender thread starts in addition to the plain sender, and only when
                    // UseSsl is set.
                    if (managerClient.UseSsl)
                    {
                        managerClient.StartSslSenderThread();
                    }
                }
                else
                {
                    // A failed connection is only logged; the form still closes below.
                    LogUtil.DLog.WARN(string.Format("[{0}] 채팅 관리 서버에 연결할 수 없습니다.", "frmCreateMtRoom.frmCreateMtRoom"));
                }

                this.Close();
            };
            
            // The form's CancelButton, so pressing Esc also ends here.
            this.btnCancel.Click        += (sender, e) => { this.DialogResult = DialogResult.Cancel; };
            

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
        private Label label1;
        private TextBox txtRname;
        private TextBox txtConfirmPwd;
        private Label label2;
        private CheckBox chkIsPW;
        private Label label3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both password boxes start disabled to match the unchecked check box, and btnOk is the
        /// AcceptButton, so Enter runs the same checks.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtPwd = new TextBox();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.lblInfo = new Label();
            this.lblPwd = new Label();
            this.lblTopBorder = new Label();
            this.label1 = new Label();
            this.txtRname = new TextBox();
            this.txtConfirmPwd = new TextBox();
            this.label2 = new Label();
            this.chkIsPW = new CheckBox();
            this.label3 = new Label();
            this.SuspendLayout();
            // 
            // txtPwd
            // 
            this.txtPwd.Enabled = false;
            this.txtPwd.Location = new Point(94, 108);
            this.txtPwd.MaxLength = 30;
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new Size(214, 22);
            this.txtPwd.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(233, 162);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(141, 162);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = Color.White;
            this.lblInfo.Dock = DockStyle.Top;
            this.lblInfo.Location = new Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new Padding(5, 10, 5, 0);
            this.lblInfo.Size = new Size(322, 30);
            this.lblInfo.TabIndex = 3;
            this.lblInfo.Text = "입장하기 위해서는 방의 비밀번호 확인이 필요합니다.";
            // 
            // lblPwd
            // 
            this.lblPwd.AutoSize = true;
            this.lblPwd.Location = new Point(6, 111);
            this.lblPwd.Name = "lblPwd";
            this.lblPwd.Size = new Size(59, 14);
            this.lblPwd.TabIndex = 4;
            this.lblPwd.Text = "비밀번호:";
            // 
            // lblTopBorder
            // 
            this.lblTopBorder.BackColor = SystemColors.ControlDark;
            this.lblTopBorder.Dock = DockStyle.Top;
            this.lblTopBorder.Location = new Point(0, 30);
            this.lblTopBorder.Name = "lblTopBorder";
            this.lblTopBorder.Size = new Size(322, 1);
            this.lblTopBorder.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 44);
            this.label1.Name = "label1";
            this.label1.Size = new Size(39, 14);
            this.label1.TabIndex = 6;
            this.label1.Text = "제 목:";
            // 
            // txtRname
            // 
            this.txtRname.Location = new Point(94, 41);
            this.txtRname.MaxLength = 30;
            this.txtRname.Name = "txtRname";
            this.txtRname.Size = new Size(214, 22);
            this.txtRname.TabIndex = 0;
            // 
            // txtConfirmPwd
            // 
            this.txtConfirmPwd.Enabled = false;
            this.txtConfirmPwd.Location = new Point(94, 134);
            this.txtConfirmPwd.MaxLength = 30;
            this.txtConfirmPwd.Name = "txtConfirmPwd";
            this.txtConfirmPwd.PasswordChar = '*';
            this.txtConfirmPwd.Size = new Size(214, 22);
            this.txtConfirmPwd.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 137);
            this.label2.Name = "label2";
            this.label2.Size = new Size(87, 14);
            this.label2.TabIndex = 9;
            this.label2.Text = "비밀번호 확인:";
            // 
            // chkIsPW
            // 
            this.chkIsPW.AutoSize = true;
            this.chkIsPW.Location = new Point(94, 86);
            this.chkIsPW.Name = "chkIsPW";
            this.chkIsPW.Size = new Size(15, 14);
            this.chkIsPW.TabIndex = 2;
            this.chkIsPW.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 87);
            this.label3.Name = "label3";
            this.label3.Size = new Size(75, 14);
            this.label3.TabIndex = 11;
            this.label3.Text = "비밀방 여부:";
            // 
            // frmCreateMtRoom
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(322, 195);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chkIsPW);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtConfirmPwd);
            this.Controls.Add(this.txtRname);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblTopBorder);
            this.Controls.Add(this.lblPwd);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtPwd);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateMtRoom";
            this.Text = "비밀번호 확인";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
