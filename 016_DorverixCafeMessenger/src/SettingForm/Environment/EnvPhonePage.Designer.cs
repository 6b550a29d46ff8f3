namespace Dorverix.CafeMessenger.SettingForm.Environment
{
	partial class EnvPhonePage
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
			this.chkAlertCall = new System.Windows.Forms.CheckBox();
			this.cboAlertMissCall = new System.Windows.Forms.ComboBox();
			this.chkAlertMissCall = new System.Windows.Forms.CheckBox();
			this.chkPickupConfirm = new System.Windows.Forms.CheckBox();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lbl_Caption = new System.Windows.Forms.Label();
			this.pnl_CaptionLine = new System.Windows.Forms.Panel();
			this.flowLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkAlertCall
			// 
			this.chkAlertCall.AutoSize = true;
			this.chkAlertCall.Location = new System.Drawing.Point(6, 43);
			this.chkAlertCall.Name = "chkAlertCall";
			this.chkAlertCall.Size = new System.Drawing.Size(128, 16);
			this.chkAlertCall.TabIndex = 27;
			this.chkAlertCall.Text = "전화 알림 사용하기";
			this.chkAlertCall.UseVisualStyleBackColor = true;
			// 
			// cboAlertMissCall
			// 
			this.cboAlertMissCall.BackColor = System.Drawing.Color.WhiteSmoke;
			this.cboAlertMissCall.Dock = System.Windows.Forms.DockStyle.Right;
			this.cboAlertMissCall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAlertMissCall.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cboAlertMissCall.FormattingEnabled = true;
			this.cboAlertMissCall.Location = new System.Drawing.Point(241, 0);
			this.cboAlertMissCall.Name = "cboAlertMissCall";
			this.cboAlertMissCall.Size = new System.Drawing.Size(200, 20);
			this.cboAlertMissCall.TabIndex = 26;
			// 
			// chkAlertMissCall
			// 
			this.chkAlertMissCall.AutoSize = true;
			this.chkAlertMissCall.Dock = System.Windows.Forms.DockStyle.Top;
			this.chkAlertMissCall.Location = new System.Drawing.Point(0, 0);
			this.chkAlertMissCall.Name = "chkAlertMissCall";
			this.chkAlertMissCall.Size = new System.Drawing.Size(241, 16);
			this.chkAlertMissCall.TabIndex = 25;
			this.chkAlertMissCall.Text = "부재중 전화 알림";
			this.chkAlertMissCall.UseVisualStyleBackColor = true;
			// 
			// chkPickupConfirm
			// 
			this.chkPickupConfirm.AutoSize = true;
			this.chkPickupConfirm.Location = new System.Drawing.Point(6, 65);
			this.chkPickupConfirm.Name = "chkPickupConfirm";
			this.chkPickupConfirm.Size = new System.Drawing.Size(204, 16);
			this.chkPickupConfirm.TabIndex = 28;
			this.chkPickupConfirm.Text = "당겨받기 클릭시 확인창 표시하기";
			this.chkPickupConfirm.UseVisualStyleBackColor = true;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.flowLayoutPanel1.Controls.Add(this.lbl_Caption);
			this.flowLayoutPanel1.Controls.Add(this.pnl_CaptionLine);
			this.flowLayoutPanel1.Controls.Add(this.chkAlertCall);
			this.flowLayoutPanel1.Controls.Add(this.chkPickupConfirm);
			this.flowLayoutPanel1.Controls.Add(this.panel1);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
			this.flowLayoutPanel1.Size = new System.Drawing.Size(450, 196);
			this.flowLayoutPanel1.TabIndex = 29;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.chkAlertMissCall);
			this.panel1.Controls.Add(this.cboAlertMissCall);
			this.panel1.Location = new System.Drawing.Point(6, 87);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(441, 31);
			this.panel1.TabIndex = 30;
			// 
			// lbl_Caption
			// 
			this.lbl_Caption.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_Caption.Location = new System.Drawing.Point(6, 3);
			this.lbl_Caption.Name = "lbl_Caption";
			this.lbl_Caption.Size = new System.Drawing.Size(441, 30);
			this.lbl_Caption.TabIndex = 36;
			this.lbl_Caption.Text = "전화 설정";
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
			// EnvPhonePage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.flowLayoutPanel1);
			this.Name = "EnvPhonePage";
			this.Size = new System.Drawing.Size(450, 196);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.CheckBox chkAlertCall;
		private System.Windows.Forms.ComboBox cboAlertMissCall;
		private System.Windows.Forms.CheckBox chkAlertMissCall;
		private System.Windows.Forms.CheckBox chkPickupConfirm;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lbl_Caption;
		private System.Windows.Forms.Panel pnl_CaptionLine;
	}
}
