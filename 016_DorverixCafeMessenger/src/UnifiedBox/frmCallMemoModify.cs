using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger.UnifiedBox
{
    /// <summary>
    /// 통화 이력 메모 수정 창. 통화 상대, 번호, 시각을 보여 주고 메모를 고친다. [저장]을 누르면
    /// MemoSaveClick으로 통화 ID와 새 메모를 넘기고 닫힌다. 서버로 보내는 일은 여는 쪽이 한다.
    /// </summary>
    internal class frmCallMemoModify : UxForm
    {
        private readonly CallData _callData;

        private IContainer components = null;
        private Label lblInfo;
        private Label lblCall;
        private TextBox txtMemo;
        private Label lblLength;
        private Panel pnlBottom;
        private EdgeButton btnSave;
        private EdgeButton btnCancel;

        /// <summary>
        /// 저장을 누르면 발생한다. CallId는 통화 ID, Memo는 새 메모이다.
        /// </summary>
        public event EventHandler<McidMemoEventArgs> MemoSaveClick;

        public frmCallMemoModify(CallData callData)
        {
            this._callData = callData;

            InitializeComponent();
            SuspendLayout();

            this.Icon = ResManager.GetIcon("unifiedbox");
            // The unified box finds an open editor by this caption, so it is fixed, not localized.
            this.Text = "통화 메모";
            this.btnSave.Text = Localizer.GetString(StringID.Frm_Button_Save);
            this.btnCancel.Text = Localizer.GetString(StringID.Frm_Button_Cancel);

            // For example "Hong Gil-dong 010-1234-5678  2024-05-17 14:05".
            string name = string.IsNullOrEmpty(callData.userName) ? string.Empty : callData.userName + " ";
            this.lblCall.Text = string.Format("{0}{1}  {2}", name, callData.phoneNumber,
                CoreUtils.GetDateTime(callData.date, CoreUtils.Locale.KO, CoreUtils.TimeView.YYYY_MM_DD_DIV_HH24MM));
            this.txtMemo.Text = callData.memo ?? string.Empty;
            this.ShowLength();

            this.txtMemo.TextChanged += (sender, e) => this.ShowLength();
            this.btnSave.Click += this.SaveClick;
            this.btnCancel.Click += (sender, e) => this.Close();

            ResumeLayout(false);
        }

        private void ShowLength()
        {
            this.lblLength.Text = string.Format("{0} / {1}", this.txtMemo.TextLength, this.txtMemo.MaxLength);
        }

        private void SaveClick(object sender, EventArgs e)
        {
            if (this.MemoSaveClick != null)
            {
                this.MemoSaveClick(this, new McidMemoEventArgs(this._callData.callId, this.txtMemo.Text, this._callData.phoneNumber));
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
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
            this.lblInfo = new Label();
            this.lblCall = new Label();
            this.txtMemo = new TextBox();
            this.lblLength = new Label();
            this.pnlBottom = new Panel();
            this.btnSave = new EdgeButton();
            this.btnCancel = new EdgeButton();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = Color.FromArgb(61, 161, 230);
            this.lblInfo.Dock = DockStyle.Top;
            this.lblInfo.ForeColor = Color.White;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new Padding(5, 0, 0, 0);
            this.lblInfo.Size = new Size(340, 24);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "통화 메모를 입력하세요.";
            this.lblInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblCall
            // 
            this.lblCall.AutoEllipsis = true;
            this.lblCall.Location = new Point(10, 32);
            this.lblCall.Name = "lblCall";
            this.lblCall.Size = new Size(320, 18);
            this.lblCall.TabIndex = 1;
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new Point(10, 54);
            this.txtMemo.MaxLength = 200;
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.ScrollBars = ScrollBars.Vertical;
            this.txtMemo.Size = new Size(320, 90);
            this.txtMemo.TabIndex = 2;
            // 
            // lblLength
            // 
            this.lblLength.Location = new Point(230, 146);
            this.lblLength.Name = "lblLength";
            this.lblLength.Size = new Size(100, 16);
            this.lblLength.TabIndex = 3;
            this.lblLength.TextAlign = ContentAlignment.MiddleRight;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnSave);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(340, 44);
            this.pnlBottom.TabIndex = 4;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = Color.White;
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.Location = new Point(162, 8);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(81, 28);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "저장";
            this.btnSave.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.White;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new Point(249, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(81, 28);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // frmCallMemoModify
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(340, 210);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblCall);
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.lblLength);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCallMemoModify";
            this.ShowInTaskbar = false;
            this.Text = "통화 메모";
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                this.lblInfo.BackColor = value;
            }
        }
    }
}
