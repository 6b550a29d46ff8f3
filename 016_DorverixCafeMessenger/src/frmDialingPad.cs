using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 다이얼 패드. 번호를 누르거나 입력해 [전화 걸기]를 누르면 "phone_call" 동작을, [끊기]는 "hangup",
    /// [호전환]은 "call_transfer_phone" 동작을 ItemClick으로 내보낸다. PhoneActionHandler가 ItemClick을
    /// ActionManager에 이어 두므로 전화는 다른 전화 걸기와 같은 CafeCommand 경로로 나간다.
    /// [항상 위] 선택은 환경 설정(DialingFormAlwaysTop)에 남는다.
    /// </summary>
    internal class frmDialingPad : UxForm
    {
        /// <summary>
        /// 다이얼 패드의 단추가 동작을 요청할 때 발생한다. 모든 다이얼 패드가 함께 쓴다.
        /// </summary>
        internal static event EventHandler<ActionEventArgs> ItemClick;

        private const string DialKeys = "123456789*0#";

        private IContainer components = null;
        private Panel pnlTop;
        private TextBox txtNumber;
        private EdgeButton btnBack;
        private TableLayoutPanel tblKeys;
        private Panel pnlBottom;
        private Button btnCall;
        private Button btnHangUp;
        private EdgeButton btnTransfer;
        private CheckBox chkTopMost;

        private StickyForm _sticky;

        public frmDialingPad()
        {
            InitializeComponent();
            SuspendLayout();

            this.Icon = ResManager.GetIcon("dialing");
            this.Text = Localizer.GetString("Sid.Frm_Dialing_Cap");

            this.chkTopMost.Checked = SystemLoader.Environment.Etc.DialingFormAlwaysTop;
            this.TopMost = this.chkTopMost.Checked;
            this.chkTopMost.CheckedChanged += this.TopMostCheckedChanged;

            this.btnCall.Click += (sender, e) => this.Dial();
            this.btnHangUp.Click += (sender, e) => this.OnItemClick("hangup", null);
            this.btnTransfer.Click += this.TransferClick;
            this.btnBack.Click += (sender, e) => this.RemoveLastKey();
            this.txtNumber.KeyPress += this.NumberKeyPress;
            this.txtNumber.TextChanged += this.NumberChanged;

            ResumeLayout(false);
        }

        /// <summary>
        /// 입력된 번호 (앞뒤 공백 제외)
        /// </summary>
        public string Number
        {
            get { return this.txtNumber.Text.Trim(); }
            set { this.txtNumber.Text = value ?? string.Empty; }
        }

        private void OnItemClick(string action, object tag)
        {
            if (ItemClick != null)
            {
                var item = new UxBarItem("control", this.Name, action);
                ItemClick(this, new ActionEventArgs(this, this, item, tag));
            }
        }

        private void Dial()
        {
            if (this.Number.Length == 0)
                return;

            this.OnItemClick("phone_call", this.Number);
        }

        private void TransferClick(object sender, EventArgs e)
        {
            if (this.Number.Length == 0)
                return;

            this.OnItemClick("call_transfer_phone", this.Number);
        }

        private void KeyClick(object sender, EventArgs e)
        {
            this.AppendKey(((Button)sender).Text[0]);
        }

        private void AppendKey(char key)
        {
            this.txtNumber.AppendText(key.ToString());
            this.txtNumber.Focus();
            this.txtNumber.SelectionStart = this.txtNumber.TextLength;
        }

        private void RemoveLastKey()
        {
            if (this.txtNumber.TextLength > 0)
                this.txtNumber.Text = this.txtNumber.Text.Substring(0, this.txtNumber.TextLength - 1);

            this.txtNumber.Focus();
            this.txtNumber.SelectionStart = this.txtNumber.TextLength;
        }

        /// <summary>
        /// Only dial keys, the dash and control keys (backspace, paste) reach the box; Enter dials.
        /// </summary>
        private void NumberKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true;
                this.Dial();
                return;
            }

            if (!char.IsControl(e.KeyChar) && DialKeys.IndexOf(e.KeyChar) < 0 && e.KeyChar != '-')
                e.Handled = true;
        }

        private void NumberChanged(object sender, EventArgs e)
        {
            this.btnCall.Enabled = this.Number.Length > 0;
            // Transfer is offered only to users allowed to transfer calls.
            this.btnTransfer.Enabled = this.Number.Length > 0 && MyInfo.Instance.Auth.CallTransfer;
        }

        private void TopMostCheckedChanged(object sender, EventArgs e)
        {
            this.TopMost = this.chkTopMost.Checked;
            SystemLoader.Environment.Etc.DialingFormAlwaysTop = this.chkTopMost.Checked;
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();
            // Handed the form itself, so it is created once the window handle exists.
            this._sticky = new StickyForm(this);
        }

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
            this.pnlTop = new Panel();
            this.txtNumber = new TextBox();
            this.btnBack = new EdgeButton();
            this.tblKeys = new TableLayoutPanel();
            this.pnlBottom = new Panel();
            this.btnCall = new Button();
            this.btnHangUp = new Button();
            this.btnTransfer = new EdgeButton();
            this.chkTopMost = new CheckBox();
            this.pnlTop.SuspendLayout();
            this.tblKeys.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.txtNumber);
            this.pnlTop.Controls.Add(this.btnBack);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new Padding(8, 8, 8, 4);
            this.pnlTop.Size = new Size(222, 44);
            this.pnlTop.TabIndex = 0;
            // 
            // txtNumber
            // 
            this.txtNumber.Dock = DockStyle.Fill;
            this.txtNumber.Font = new Font("맑은 고딕", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.txtNumber.ImeMode = ImeMode.Disable;
            this.txtNumber.MaxLength = 30;
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.TabIndex = 0;
            // 
            // btnBack
            // 
            this.btnBack.BackColor = Color.White;
            this.btnBack.Dock = DockStyle.Right;
            this.btnBack.FlatStyle = FlatStyle.Flat;
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(36, 32);
            this.btnBack.TabIndex = 1;
            this.btnBack.TabStop = false;
            this.btnBack.Text = "←";
            this.btnBack.UseVisualStyleBackColor = false;
            // 
            // tblKeys
            // 
            this.tblKeys.ColumnCount = 3;
            this.tblKeys.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33F));
            this.tblKeys.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33F));
            this.tblKeys.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.34F));
            this.tblKeys.Dock = DockStyle.Fill;
            this.tblKeys.Name = "tblKeys";
            this.tblKeys.Padding = new Padding(6, 0, 6, 0);
            this.tblKeys.RowCount = 4;
            for (int i = 0; i < 4; i++)
            {
                this.tblKeys.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            }
            for (int i = 0; i < DialKeys.Length; i++)
            {
                // One button per dial key, laid out 1-2-3 / 4-5-6 / 7-8-9 / *-0-#.
                EdgeButton key = new EdgeButton();
                key.BackColor = Color.White;
                key.Dock = DockStyle.Fill;
                key.FlatStyle = FlatStyle.Flat;
                key.Font = new Font("맑은 고딕", 16F, FontStyle.Bold, GraphicsUnit.Pixel);
                key.Name = "btnKey" + i;
                key.TabStop = false;
                key.Text = DialKeys[i].ToString();
                key.UseVisualStyleBackColor = false;
                key.Click += this.KeyClick;
                this.tblKeys.Controls.Add(key, i % 3, i / 3);
            }
            this.tblKeys.Size = new Size(222, 200);
            this.tblKeys.TabIndex = 1;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnCall);
            this.pnlBottom.Controls.Add(this.btnHangUp);
            this.pnlBottom.Controls.Add(this.btnTransfer);
            this.pnlBottom.Controls.Add(this.chkTopMost);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(222, 74);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnCall
            // 
            this.btnCall.BackColor = Color.FromArgb(94, 185, 144);
            this.btnCall.Enabled = false;
            this.btnCall.FlatStyle = FlatStyle.Flat;
            this.btnCall.ForeColor = Color.White;
            this.btnCall.Location = new Point(8, 6);
            this.btnCall.Name = "btnCall";
            this.btnCall.Size = new Size(66, 32);
            this.btnCall.TabIndex = 0;
            this.btnCall.Text = "걸기";
            this.btnCall.UseVisualStyleBackColor = false;
            // 
            // btnHangUp
            // 
            this.btnHangUp.BackColor = Color.FromArgb(216, 84, 84);
            this.btnHangUp.FlatStyle = FlatStyle.Flat;
            this.btnHangUp.ForeColor = Color.White;
            this.btnHangUp.Location = new Point(78, 6);
            this.btnHangUp.Name = "btnHangUp";
            this.btnHangUp.Size = new Size(66, 32);
            this.btnHangUp.TabIndex = 1;
            this.btnHangUp.Text = "끊기";
            this.btnHangUp.UseVisualStyleBackColor = false;
            // 
            // btnTransfer
            // 
            this.btnTransfer.BackColor = Color.White;
            this.btnTransfer.Enabled = false;
            this.btnTransfer.FlatStyle = FlatStyle.Flat;
            this.btnTransfer.Location = new Point(148, 6);
            this.btnTransfer.Name = "btnTransfer";
            this.btnTransfer.Size = new Size(66, 32);
            this.btnTransfer.TabIndex = 2;
            this.btnTransfer.Text = "호전환";
            this.btnTransfer.UseVisualStyleBackColor = false;
            // 
            // chkTopMost
            // 
            this.chkTopMost.AutoSize = true;
            this.chkTopMost.Location = new Point(10, 46);
            this.chkTopMost.Name = "chkTopMost";
            this.chkTopMost.TabIndex = 3;
            this.chkTopMost.TabStop = false;
            this.chkTopMost.Text = "항상 위";
            this.chkTopMost.UseVisualStyleBackColor = true;
            // 
            // frmDialingPad
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(222, 318);
            this.Controls.Add(this.tblKeys);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmDialingPad";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "frmDialingPad";
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.tblKeys.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
