namespace Dorverix.CafeMessenger.SettingForm.Environment
{
	partial class EnvMainMenuControl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnvMainMenuControl));
			this.pnl_mainMenuBack = new System.Windows.Forms.Panel();
			this.imgBtn_myInfo = new ImageTextButton();
			this.imgBtn_phone = new ImageTextButton();
			this.imgBtn_chat = new ImageTextButton();
			this.imgBtn_alarm = new ImageTextButton();
			this.imgBtn_default = new ImageTextButton();
			this.pnl_mainMenuBack.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_mainMenuBack
			// 
			this.pnl_mainMenuBack.BackColor = System.Drawing.Color.FromArgb(58, 62, 75);
			this.pnl_mainMenuBack.Controls.Add(this.imgBtn_myInfo);
			this.pnl_mainMenuBack.Controls.Add(this.imgBtn_phone);
			this.pnl_mainMenuBack.Controls.Add(this.imgBtn_chat);
			this.pnl_mainMenuBack.Controls.Add(this.imgBtn_alarm);
			this.pnl_mainMenuBack.Controls.Add(this.imgBtn_default);
			this.pnl_mainMenuBack.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_mainMenuBack.Location = new System.Drawing.Point(0, 0);
			this.pnl_mainMenuBack.Name = "pnl_mainMenuBack";
			this.pnl_mainMenuBack.Size = new System.Drawing.Size(135, 300);
			this.pnl_mainMenuBack.TabIndex = 0;
			// 
			// imgBtn_myInfo
			// 
			this.imgBtn_myInfo.AutoSize = true;
			this.imgBtn_myInfo.DefaultImage = ((System.Drawing.Image)(resources.GetObject("imgBtn_myInfo.DefaultImage")));
			this.imgBtn_myInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.imgBtn_myInfo.FlatAppearance.BorderSize = 0;
			this.imgBtn_myInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.imgBtn_myInfo.ForeColor = System.Drawing.Color.FromArgb(138, 145, 155);
			this.imgBtn_myInfo.Image = ((System.Drawing.Image)(resources.GetObject("imgBtn_myInfo.Image")));
			this.imgBtn_myInfo.IsSilverMode = false;
			this.imgBtn_myInfo.Location = new System.Drawing.Point(0, 220);
			this.imgBtn_myInfo.Name = "imgBtn_myInfo";
			this.imgBtn_myInfo.SilverImage = null;
			this.imgBtn_myInfo.Size = new System.Drawing.Size(135, 55);
			this.imgBtn_myInfo.TabIndex = 8;
			this.imgBtn_myInfo.Text = "  내정보설정";
			this.imgBtn_myInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.imgBtn_myInfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.imgBtn_myInfo.UseVisualStyleBackColor = true;
			// 
			// imgBtn_phone
			// 
			this.imgBtn_phone.AutoSize = true;
			this.imgBtn_phone.DefaultImage = ((System.Drawing.Image)(resources.GetObject("imgBtn_phone.DefaultImage")));
			this.imgBtn_phone.Dock = System.Windows.Forms.DockStyle.Top;
			this.imgBtn_phone.FlatAppearance.BorderSize = 0;
			this.imgBtn_phone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.imgBtn_phone.ForeColor = System.Drawing.Color.FromArgb(138, 145, 155);
			this.imgBtn_phone.Image = ((System.Drawing.Image)(resources.GetObject("imgBtn_phone.Image")));
			this.imgBtn_phone.IsSilverMode = false;
			this.imgBtn_phone.Location = new System.Drawing.Point(0, 165);
			this.imgBtn_phone.Name = "imgBtn_phone";
			this.imgBtn_phone.SilverImage = null;
			this.imgBtn_phone.Size = new System.Drawing.Size(135, 55);
			this.imgBtn_phone.TabIndex = 9;
			this.imgBtn_phone.Text = "  전화 설정";
			this.imgBtn_phone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.imgBtn_phone.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.imgBtn_phone.UseVisualStyleBackColor = true;
			// 
			// imgBtn_chat
			// 
			this.imgBtn_chat.AutoSize = true;
			this.imgBtn_chat.DefaultImage = ((System.Drawing.Image)(resources.GetObject("imgBtn_chat.DefaultImage")));
			this.imgBtn_chat.Dock = System.Windows.Forms.DockStyle.Top;
			this.imgBtn_chat.FlatAppearance.BorderSize = 0;
			this.imgBtn_chat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.imgBtn_chat.ForeColor = System.Drawing.Color.FromArgb(138, 145, 155);
			this.imgBtn_chat.Image = ((System.Drawing.Image)(resources.GetObject("imgBtn_chat.Image")));
			this.imgBtn_chat.IsSilverMode = false;
			this.imgBtn_chat.Location = new System.Drawing.Point(0, 110);
			this.imgBtn_chat.Name = "imgBtn_chat";
			this.imgBtn_chat.SilverImage = null;
			this.imgBtn_chat.Size = new System.Drawing.Size(135, 55);
			this.imgBtn_chat.TabIndex = 7;
			this.imgBtn_chat.Text = "  대화 설정";
			this.imgBtn_chat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.imgBtn_chat.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.imgBtn_chat.UseVisualStyleBackColor = true;
			// 
			// imgBtn_alarm
			// 
			this.imgBtn_alarm.AutoSize = true;
			this.imgBtn_alarm.DefaultImage = ((System.Drawing.Image)(resources.GetObject("imgBtn_alarm.DefaultImage")));
			this.imgBtn_alarm.Dock = System.Windows.Forms.DockStyle.Top;
			this.imgBtn_alarm.FlatAppearance.BorderSize = 0;
			this.imgBtn_alarm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.imgBtn_alarm.ForeColor = System.Drawing.Color.FromArgb(138, 145, 155);
			this.imgBtn_alarm.Image = ((System.Drawing.Image)(resources.GetObject("imgBtn_alarm.Image")));
			this.imgBtn_alarm.IsSilverMode = false;
			this.imgBtn_alarm.Location = new System.Drawing.Point(0, 55);
			this.imgBtn_alarm.Name = "imgBtn_alarm";
			this.imgBtn_alarm.SilverImage = null;
			this.imgBtn_alarm.Size = new System.Drawing.Size(135, 55);
			this.imgBtn_alarm.TabIndex = 6;
			this.imgBtn_alarm.Text = "  알림 설정";
			this.imgBtn_alarm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.imgBtn_alarm.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.imgBtn_alarm.UseVisualStyleBackColor = true;
			// 
			// imgBtn_default
			// 
			this.imgBtn_default.AutoSize = true;
			this.imgBtn_default.DefaultImage = ((System.Drawing.Image)(resources.GetObject("imgBtn_default.DefaultImage")));
			this.imgBtn_default.Dock = System.Windows.Forms.DockStyle.Top;
			this.imgBtn_default.FlatAppearance.BorderSize = 0;
			this.imgBtn_default.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.imgBtn_default.ForeColor = System.Drawing.Color.FromArgb(138, 145, 155);
			this.imgBtn_default.Image = ((System.Drawing.Image)(resources.GetObject("imgBtn_default.Image")));
			this.imgBtn_default.IsSilverMode = false;
			this.imgBtn_default.Location = new System.Drawing.Point(0, 0);
			this.imgBtn_default.Name = "imgBtn_default";
			this.imgBtn_default.SilverImage = null;
			this.imgBtn_default.Size = new System.Drawing.Size(135, 55);
			this.imgBtn_default.TabIndex = 5;
			this.imgBtn_default.Text = "  기본 설정";
			this.imgBtn_default.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.imgBtn_default.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.imgBtn_default.UseVisualStyleBackColor = true;
			// 
			// EnvMainMenuControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(58, 62, 75);
			this.Controls.Add(this.pnl_mainMenuBack);
			this.Name = "EnvMainMenuControl";
			this.Size = new System.Drawing.Size(135, 300);
			this.pnl_mainMenuBack.ResumeLayout(false);
			this.pnl_mainMenuBack.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel pnl_mainMenuBack;
		private ImageTextButton imgBtn_default;
		private ImageTextButton imgBtn_chat;
		private ImageTextButton imgBtn_alarm;
		private ImageTextButton imgBtn_myInfo;
		private ImageTextButton imgBtn_phone;
	}
}
