namespace Dorverix.CafeMessenger.SettingForm.Environment
{
	partial class EnvDefaultPage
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
			this.lbl_Caption = new System.Windows.Forms.Label();
			this.pnl_CaptionLine = new System.Windows.Forms.Panel();
			this.chkAutoStart = new System.Windows.Forms.CheckBox();
			this.chkSavedId = new System.Windows.Forms.CheckBox();
			this.chkAutoLogin = new System.Windows.Forms.CheckBox();
			this.chkUseLeave = new System.Windows.Forms.CheckBox();
			this.numLeaveTime = new System.Windows.Forms.NumericUpDown();
			this.chkUseMsnLock = new System.Windows.Forms.CheckBox();
			this.numMsnLockTime = new System.Windows.Forms.NumericUpDown();
			this.lblDoubleClick = new System.Windows.Forms.Label();
			this.cboDoubleClick = new System.Windows.Forms.ComboBox();
			this.chkUserToolTip = new System.Windows.Forms.CheckBox();
			this.lblDownPath = new System.Windows.Forms.Label();
			this.txtDownPath = new System.Windows.Forms.TextBox();
			this.btnDownPath = new System.Windows.Forms.Button();
			this.lblLanguage = new System.Windows.Forms.Label();
			this.cboLanguage = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.numLeaveTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMsnLockTime)).BeginInit();
			this.SuspendLayout();
			// 
			// lbl_Caption
			// 
			this.lbl_Caption.Location = new System.Drawing.Point(6, 3);
			this.lbl_Caption.Name = "lbl_Caption";
			this.lbl_Caption.Size = new System.Drawing.Size(441, 30);
			this.lbl_Caption.TabIndex = 0;
			this.lbl_Caption.Text = "기본 설정";
			this.lbl_Caption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnl_CaptionLine
			// 
			this.pnl_CaptionLine.BackColor = System.Drawing.Color.LightGray;
			this.pnl_CaptionLine.Location = new System.Drawing.Point(6, 36);
			this.pnl_CaptionLine.Name = "pnl_CaptionLine";
			this.pnl_CaptionLine.Size = new System.Drawing.Size(438, 1);
			this.pnl_CaptionLine.TabIndex = 1;
			// 
			// chkAutoStart
			// 
			this.chkAutoStart.AutoSize = true;
			this.chkAutoStart.Location = new System.Drawing.Point(9, 46);
			this.chkAutoStart.Name = "chkAutoStart";
			this.chkAutoStart.TabIndex = 2;
			this.chkAutoStart.Text = "윈도 시작 시 자동 실행";
			this.chkAutoStart.UseVisualStyleBackColor = true;
			// 
			// chkSavedId
			// 
			this.chkSavedId.AutoSize = true;
			this.chkSavedId.Location = new System.Drawing.Point(9, 70);
			this.chkSavedId.Name = "chkSavedId";
			this.chkSavedId.TabIndex = 3;
			this.chkSavedId.Text = "아이디 저장";
			this.chkSavedId.UseVisualStyleBackColor = true;
			// 
			// chkAutoLogin
			// 
			this.chkAutoLogin.AutoSize = true;
			this.chkAutoLogin.Location = new System.Drawing.Point(200, 70);
			this.chkAutoLogin.Name = "chkAutoLogin";
			this.chkAutoLogin.TabIndex = 4;
			this.chkAutoLogin.Text = "자동 로그인";
			this.chkAutoLogin.UseVisualStyleBackColor = true;
			// 
			// chkUseLeave
			// 
			this.chkUseLeave.AutoSize = true;
			this.chkUseLeave.Location = new System.Drawing.Point(9, 98);
			this.chkUseLeave.Name = "chkUseLeave";
			this.chkUseLeave.TabIndex = 5;
			this.chkUseLeave.Text = "입력이 없으면 자리비움으로 바꾸기 (분)";
			this.chkUseLeave.UseVisualStyleBackColor = true;
			// 
			// numLeaveTime
			// 
			this.numLeaveTime.Location = new System.Drawing.Point(330, 96);
			this.numLeaveTime.Maximum = new decimal(new int[] { 240, 0, 0, 0 });
			this.numLeaveTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numLeaveTime.Name = "numLeaveTime";
			this.numLeaveTime.Size = new System.Drawing.Size(60, 21);
			this.numLeaveTime.TabIndex = 6;
			this.numLeaveTime.Value = new decimal(new int[] { 15, 0, 0, 0 });
			// 
			// chkUseMsnLock
			// 
			this.chkUseMsnLock.AutoSize = true;
			this.chkUseMsnLock.Location = new System.Drawing.Point(9, 126);
			this.chkUseMsnLock.Name = "chkUseMsnLock";
			this.chkUseMsnLock.TabIndex = 7;
			this.chkUseMsnLock.Text = "입력이 없으면 메신저 잠그기 (분)";
			this.chkUseMsnLock.UseVisualStyleBackColor = true;
			// 
			// numMsnLockTime
			// 
			this.numMsnLockTime.Location = new System.Drawing.Point(330, 124);
			this.numMsnLockTime.Maximum = new decimal(new int[] { 240, 0, 0, 0 });
			this.numMsnLockTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numMsnLockTime.Name = "numMsnLockTime";
			this.numMsnLockTime.Size = new System.Drawing.Size(60, 21);
			this.numMsnLockTime.TabIndex = 8;
			this.numMsnLockTime.Value = new decimal(new int[] { 15, 0, 0, 0 });
			// 
			// lblDoubleClick
			// 
			this.lblDoubleClick.Location = new System.Drawing.Point(9, 156);
			this.lblDoubleClick.Name = "lblDoubleClick";
			this.lblDoubleClick.Size = new System.Drawing.Size(180, 20);
			this.lblDoubleClick.TabIndex = 9;
			this.lblDoubleClick.Text = "사용자 더블클릭 시";
			this.lblDoubleClick.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboDoubleClick
			// 
			this.cboDoubleClick.BackColor = System.Drawing.Color.WhiteSmoke;
			this.cboDoubleClick.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDoubleClick.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cboDoubleClick.Location = new System.Drawing.Point(200, 156);
			this.cboDoubleClick.Name = "cboDoubleClick";
			this.cboDoubleClick.Size = new System.Drawing.Size(190, 20);
			this.cboDoubleClick.TabIndex = 10;
			// 
			// chkUserToolTip
			// 
			this.chkUserToolTip.AutoSize = true;
			this.chkUserToolTip.Location = new System.Drawing.Point(9, 186);
			this.chkUserToolTip.Name = "chkUserToolTip";
			this.chkUserToolTip.TabIndex = 11;
			this.chkUserToolTip.Text = "사용자 위에 마우스를 올리면 정보 보이기";
			this.chkUserToolTip.UseVisualStyleBackColor = true;
			// 
			// lblDownPath
			// 
			this.lblDownPath.Location = new System.Drawing.Point(9, 216);
			this.lblDownPath.Name = "lblDownPath";
			this.lblDownPath.Size = new System.Drawing.Size(180, 20);
			this.lblDownPath.TabIndex = 12;
			this.lblDownPath.Text = "받은 파일 저장 폴더";
			this.lblDownPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtDownPath
			// 
			this.txtDownPath.Location = new System.Drawing.Point(9, 238);
			this.txtDownPath.Name = "txtDownPath";
			this.txtDownPath.Size = new System.Drawing.Size(350, 21);
			this.txtDownPath.TabIndex = 13;
			// 
			// btnDownPath
			// 
			this.btnDownPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDownPath.Location = new System.Drawing.Point(364, 237);
			this.btnDownPath.Name = "btnDownPath";
			this.btnDownPath.Size = new System.Drawing.Size(80, 23);
			this.btnDownPath.TabIndex = 14;
			this.btnDownPath.Text = "찾아보기";
			this.btnDownPath.UseVisualStyleBackColor = true;
			// 
			// lblLanguage
			// 
			this.lblLanguage.Location = new System.Drawing.Point(9, 272);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(180, 20);
			this.lblLanguage.TabIndex = 15;
			this.lblLanguage.Text = "언어 (다시 시작하면 적용)";
			this.lblLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboLanguage
			// 
			this.cboLanguage.BackColor = System.Drawing.Color.WhiteSmoke;
			this.cboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLanguage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cboLanguage.Location = new System.Drawing.Point(200, 272);
			this.cboLanguage.Name = "cboLanguage";
			this.cboLanguage.Size = new System.Drawing.Size(190, 20);
			this.cboLanguage.TabIndex = 16;
			// 
			// EnvDefaultPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.lbl_Caption);
			this.Controls.Add(this.pnl_CaptionLine);
			this.Controls.Add(this.chkAutoStart);
			this.Controls.Add(this.chkSavedId);
			this.Controls.Add(this.chkAutoLogin);
			this.Controls.Add(this.chkUseLeave);
			this.Controls.Add(this.numLeaveTime);
			this.Controls.Add(this.chkUseMsnLock);
			this.Controls.Add(this.numMsnLockTime);
			this.Controls.Add(this.lblDoubleClick);
			this.Controls.Add(this.cboDoubleClick);
			this.Controls.Add(this.chkUserToolTip);
			this.Controls.Add(this.lblDownPath);
			this.Controls.Add(this.txtDownPath);
			this.Controls.Add(this.btnDownPath);
			this.Controls.Add(this.lblLanguage);
			this.Controls.Add(this.cboLanguage);
			this.Name = "EnvDefaultPage";
			this.Size = new System.Drawing.Size(456, 313);
			((System.ComponentModel.ISupportInitialize)(this.numLeaveTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMsnLockTime)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lbl_Caption;
		private System.Windows.Forms.Panel pnl_CaptionLine;
		private System.Windows.Forms.CheckBox chkAutoStart;
		private System.Windows.Forms.CheckBox chkSavedId;
		private System.Windows.Forms.CheckBox chkAutoLogin;
		private System.Windows.Forms.CheckBox chkUseLeave;
		private System.Windows.Forms.NumericUpDown numLeaveTime;
		private System.Windows.Forms.CheckBox chkUseMsnLock;
		private System.Windows.Forms.NumericUpDown numMsnLockTime;
		private System.Windows.Forms.Label lblDoubleClick;
		private System.Windows.Forms.ComboBox cboDoubleClick;
		private System.Windows.Forms.CheckBox chkUserToolTip;
		private System.Windows.Forms.Label lblDownPath;
		private System.Windows.Forms.TextBox txtDownPath;
		private System.Windows.Forms.Button btnDownPath;
		private System.Windows.Forms.Label lblLanguage;
		private System.Windows.Forms.ComboBox cboLanguage;
	}
}
