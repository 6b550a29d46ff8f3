namespace Dorverix.CafeMessenger.SettingForm.Environment
{
    partial class EnvNotifyPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.chkAlertChat = new System.Windows.Forms.CheckBox();
            this.cboAlertChat = new System.Windows.Forms.ComboBox();
            this.cboAlertMessage = new System.Windows.Forms.ComboBox();
            this.chkAlertMessage = new System.Windows.Forms.CheckBox();
            this.cboAlertUniAlram = new System.Windows.Forms.ComboBox();
            this.chkAlertUniAlram = new System.Windows.Forms.CheckBox();
            this.chkAlertSms = new System.Windows.Forms.CheckBox();
            this.chkAlertSound = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lbl_Caption = new System.Windows.Forms.Label();
            this.pnl_CaptionLine = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkAlertChat
            // 
            this.chkAlertChat.AutoSize = true;
            this.chkAlertChat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkAlertChat.Location = new System.Drawing.Point(0, 0);
            this.chkAlertChat.Name = "chkAlertChat";
            this.chkAlertChat.Size = new System.Drawing.Size(238, 16);
            this.chkAlertChat.TabIndex = 7;
            this.chkAlertChat.Text = "대화 요청시 알려주기";
            this.chkAlertChat.UseVisualStyleBackColor = true;
            // 
            // cboAlertChat
            // 
            this.cboAlertChat.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cboAlertChat.Dock = System.Windows.Forms.DockStyle.Right;
            this.cboAlertChat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAlertChat.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cboAlertChat.FormattingEnabled = true;
            this.cboAlertChat.Location = new System.Drawing.Point(238, 0);
            this.cboAlertChat.Name = "cboAlertChat";
            this.cboAlertChat.Size = new System.Drawing.Size(200, 20);
            this.cboAlertChat.TabIndex = 10;
            // 
            // cboAlertMessage
            // 
            this.cboAlertMessage.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cboAlertMessage.Dock = System.Windows.Forms.DockStyle.Right;
            this.cboAlertMessage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAlertMessage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cboAlertMessage.FormattingEnabled = true;
            this.cboAlertMessage.Location = new System.Drawing.Point(238, 0);
            this.cboAlertMessage.Name = "cboAlertMessage";
            this.cboAlertMessage.Size = new System.Drawing.Size(200, 20);
            this.cboAlertMessage.TabIndex = 12;
            // 
            // chkAlertMessage
            // 
            this.chkAlertMessage.AutoSize = true;
            this.chkAlertMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkAlertMessage.Location = new System.Drawing.Point(0, 0);
            this.chkAlertMessage.Name = "chkAlertMessage";
            this.chkAlertMessage.Size = new System.Drawing.Size(438, 16);
            this.chkAlertMessage.TabIndex = 11;
            this.chkAlertMessage.Text = "새 쪽지 수신시";
            this.chkAlertMessage.UseVisualStyleBackColor = true;
            // 
            // cboAlertUniAlram
            // 
            this.cboAlertUniAlram.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cboAlertUniAlram.Dock = System.Windows.Forms.DockStyle.Right;
            this.cboAlertUniAlram.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAlertUniAlram.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cboAlertUniAlram.FormattingEnabled = true;
            this.cboAlertUniAlram.Location = new System.Drawing.Point(238, 0);
            this.cboAlertUniAlram.Name = "cboAlertUniAlram";
            this.cboAlertUniAlram.Size = new System.Drawing.Size(200, 20);
            this.cboAlertUniAlram.TabIndex = 16;
            this.cboAlertUniAlram.Visible = false;
            // 
            // chkAlertUniAlram
            // 
            this.chkAlertUniAlram.AutoSize = true;
            this.chkAlertUniAlram.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkAlertUniAlram.Location = new System.Drawing.Point(0, 0);
            this.chkAlertUniAlram.Name = "chkAlertUniAlram";
            this.chkAlertUniAlram.Size = new System.Drawing.Size(238, 16);
            this.chkAlertUniAlram.TabIndex = 17;
            this.chkAlertUniAlram.Text = "통합알림 닫기 설정";
            this.chkAlertUniAlram.UseVisualStyleBackColor = true;
            this.chkAlertUniAlram.Visible = false;
            // 
            // chkAlertSms
            // 
            this.chkAlertSms.Location = new System.Drawing.Point(6, 109);
            this.chkAlertSms.Name = "chkAlertSms";
            this.chkAlertSms.Size = new System.Drawing.Size(438, 16);
            this.chkAlertSms.TabIndex = 19;
            this.chkAlertSms.Text = "새 문자 수신시 알려주기";
            this.chkAlertSms.UseVisualStyleBackColor = true;
            this.chkAlertSms.Visible = false;
            // 
            // chkAlertSound
            // 
            this.chkAlertSound.AutoSize = true;
            this.chkAlertSound.Location = new System.Drawing.Point(6, 131);
            this.chkAlertSound.Name = "chkAlertSound";
            this.chkAlertSound.Size = new System.Drawing.Size(120, 16);
            this.chkAlertSound.TabIndex = 20;
            this.chkAlertSound.Text = "알림 시 소리 사용";
            this.chkAlertSound.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.lbl_Caption);
            this.flowLayoutPanel1.Controls.Add(this.pnl_CaptionLine);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panel3);
            this.flowLayoutPanel1.Controls.Add(this.chkAlertSms);
            this.flowLayoutPanel1.Controls.Add(this.chkAlertSound);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(450, 225);
            this.flowLayoutPanel1.TabIndex = 24;
            // 
            // lbl_Caption
            // 
            this.lbl_Caption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Caption.Location = new System.Drawing.Point(6, 3);
            this.lbl_Caption.Name = "lbl_Caption";
            this.lbl_Caption.Size = new System.Drawing.Size(438, 30);
            this.lbl_Caption.TabIndex = 36;
            this.lbl_Caption.Text = "알림 설정";
            this.lbl_Caption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnl_CaptionLine
            // 
            this.pnl_CaptionLine.BackColor = System.Drawing.Color.LightGray;
            this.pnl_CaptionLine.Location = new System.Drawing.Point(6, 36);
            this.pnl_CaptionLine.Name = "pnl_CaptionLine";
            this.pnl_CaptionLine.Size = new System.Drawing.Size(438, 1);
            this.pnl_CaptionLine.TabIndex = 37;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.chkAlertChat);
            this.panel1.Controls.Add(this.cboAlertChat);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(6, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(438, 16);
            this.panel1.TabIndex = 25;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.cboAlertMessage);
            this.panel2.Controls.Add(this.chkAlertMessage);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(6, 65);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(438, 16);
            this.panel2.TabIndex = 25;
            // 
            // panel3
            // 
            this.panel3.AutoSize = true;
            this.panel3.Controls.Add(this.chkAlertUniAlram);
            this.panel3.Controls.Add(this.cboAlertUniAlram);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(6, 87);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(438, 16);
            this.panel3.TabIndex = 26;
            this.panel3.Visible = false;
            // 
            // EnvNotifyPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "EnvNotifyPage";
            this.Size = new System.Drawing.Size(450, 225);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkAlertChat;
        private System.Windows.Forms.ComboBox cboAlertChat;
        private System.Windows.Forms.ComboBox cboAlertMessage;
        private System.Windows.Forms.CheckBox chkAlertMessage;
        private System.Windows.Forms.ComboBox cboAlertUniAlram;
        private System.Windows.Forms.CheckBox chkAlertUniAlram;
        private System.Windows.Forms.CheckBox chkAlertSms;
        private System.Windows.Forms.CheckBox chkAlertSound;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lbl_Caption;
        private System.Windows.Forms.Panel pnl_CaptionLine;
    }
}
