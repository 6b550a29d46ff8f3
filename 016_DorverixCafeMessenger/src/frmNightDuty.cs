/*
 * Shows a dialog that switches the current user's night-duty state between NightDuty and Release
 * and sends the change through a CafeCommand. SetMessage reads MyInfo.Instance.Auth.NightDuty once
 * at construction to choose the header, the button text and whether the button is enabled.
 * Clicking the button runs SetNightDuty, which asks for confirmation, stores the target state in
 * RequestStatus, disables the form and raises SetClick. SetClick forwards the request with the
 * memo text to the command. The command's completion event comes back through NightDutyCompleted,
 * which writes the confirmed state into MyInfo and closes on success, or logs and warns on
 * failure.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using DevExpress.XtraEditors;

namespace Dorverix.CafeMessenger
{
    internal class frmNightDuty : UxForm
    {
        private IContainer components;
        private TextBox txtMemo;
        private SimpleButton btnSet;
        private LabelControl lblHeader;
        internal SimpleButton btnCancel;

        /// <summary>
        /// Private relay to the command; it has a handler only when a command was passed to the
        /// constructor.
        /// </summary>
        private event EventHandler SetClick;

        public frmNightDuty(CafeCommand command)
        {
            InitializeComponent();
            SuspendLayout();
            Icon = ResManager.GetIcon("night_duty_on");
            btnSet.Click += SetNightDuty;
            if (command != null)
            {
                // RequestStatus and txtMemo.Text are read when the event fires, not now, so the
                // request carries the values set just before in SetNightDuty.
                SetClick += (sender, e) => command.SetNightDuty(this, RequestStatus, txtMemo.Text);
                command.NightDutySetCompleted += NightDutyCompleted;
                // Unsubscribing on dispose stops the command from calling back into a disposed
                // form.
                Disposed += (sender, e) => command.NightDutySetCompleted -= NightDutyCompleted;
            }

            SetMessage();

            ResumeLayout();
        }

        internal Auth_NightDuty RequestStatus { get; private set; }

        private string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        private void SetNightDuty(object sender, EventArgs e)
        {
            string msg = string.Empty;
            // Maps the current state to its opposite: NightDuty asks to release, and Release asks
            // to set. Any other state keeps NoPermission and an empty message.
            Auth_NightDuty nextStatus = Auth_NightDuty.NoPermission;
            switch (MyInfo.Instance.Auth.NightDuty)
            {
                case Auth_NightDuty.NightDuty:
                    msg = GetStr("Sid.Frm_NightDuty_ReleaseMsg");
                    nextStatus = Auth_NightDuty.Release;
                    break;
                case Auth_NightDuty.Release:
                    msg = GetStr("Sid.Frm_NightDuty_SetMsg");
                    nextStatus = Auth_NightDuty.NightDuty;
                    break;
            }

            DialogResult dr = XtraMessageBox.Show(msg, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (dr == DialogResult.Yes)
            {
                // RequestStatus must be set before SetClick is raised because the handler reads
                // it. Disabling the form blocks a second request until NightDutyCompleted
                // re-enables it.
                RequestStatus = nextStatus;
                Enabled = false;
                if (SetClick != null) SetClick(this, EventArgs.Empty);
            }
        }

        private void NightDutyCompleted(object sender, EventArgs e)
        {

            // The completion may be raised off the UI thread, so the handler re-enters itself
            // through Invoke before touching controls.
            if (InvokeRequired)
            {
                Invoke(new EventHandler<NightDutyEventArgs>(NightDutyCompleted), sender, e);
                return;
            }

            NightDutyEventArgs args = e as NightDutyEventArgs;
            // Event data of any other type carries no result, so the form is only unlocked.
            if (args == null)
            {
                Enabled = true;
                return;
            }


            if (args.Success)
            {
                // The state reported in the result replaces the local one, and the completion text
                // is chosen from that value, not from RequestStatus.
                MyInfo.Instance.Auth.NightDuty = args.NightDutyActive;
                string msg = GetStr(MyInfo.Instance.Auth.NightDuty == Auth_NightDuty.NightDuty ? "Sid.Frm_NightDuty_SetCompMsg" : "Sid.Frm_NightDuty_ReleaseCompMsg");
                XtraMessageBox.Show(this, msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Under Mono a disabled form ignores Close.
                Enabled = true;
                Close();
            }
            else
            {
                // On failure the dialog stays open with the memo intact so the user can retry once
                // the form is re-enabled below.
                LogUtil.DLog.ERROR("{0} Error: {1}", "frmNightDuty.NightDutyCompleted", args.ErrorMessage);
                XtraMessageBox.Show(this, GetStr("Sid.Frm_NightDuty_SetErrorMsg"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            Enabled = true;
        }

        private void SetMessage()
        {
            // Starting from the current texts leaves them unchanged for any state the switch does
            // not list.
            string header = lblHeader.Text, button = btnSet.Text;
            bool enable = false;
            switch (MyInfo.Instance.Auth.NightDuty)
            {
                case Auth_NightDuty.NightDuty:
                    header = GetStr("Sid.Frm_NightDuty_ReleaseInfo");
                    button = GetStr("Sid.Frm_NightDuty_ReleaseText");
                    enable = true;
                    break;
                case Auth_NightDuty.Release:
                    header = GetStr("Sid.Frm_NightDuty_SetInfo");
                    button = GetStr("Sid.Frm_NightDuty_SetText");
                    enable = true;
                    break;
                // Without permission the designer's button text is kept, the button is disabled
                // and the memo becomes read-only.
                case Auth_NightDuty.NoPermission:
                    header = GetStr("Sid.Frm_NightDuty_NoPermission");
                    enable = false;
                    txtMemo.ReadOnly = true;
                    break;
            }

            lblHeader.Text = header;
            btnSet.Text = button;
            btnSet.Enabled = enable;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtMemo = new TextBox();
            this.btnSet = new SimpleButton();
            this.lblHeader = new LabelControl();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            // 
            // txtMemo
            // 
            this.txtMemo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMemo.BorderStyle = BorderStyle.FixedSingle;
            this.txtMemo.Location = new Point(10, 32);
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new Size(312, 138);
            this.txtMemo.TabIndex = 1;
            // 
            // btnSet
            // 
            this.btnSet.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSet.Location = new Point(112, 176);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new Size(91, 31);
            this.btnSet.TabIndex = 3;
            this.btnSet.Text = "퇴청 설정/해제";
            // 
            // lblHeader
            // 
            this.lblHeader.AllowHtmlString = true;
            this.lblHeader.Location = new Point(12, 12);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(108, 15);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "퇴청설정 메모 입력:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(231, 176);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(91, 31);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "취 소";
            // 
            // frmNightDuty
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(334, 222);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.txtMemo);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmNightDuty";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "퇴청 설정";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
