namespace Dorverix.CafeMessenger.SettingForm.Environment
{
	partial class EnvChatPage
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
			this.lblChatSave = new System.Windows.Forms.Label();
			this.rdoSave = new System.Windows.Forms.RadioButton();
			this.rdoConfirm = new System.Windows.Forms.RadioButton();
			this.rdoNone = new System.Windows.Forms.RadioButton();
			this.chkChatTopMost = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// lbl_Caption
			// 
			this.lbl_Caption.Location = new System.Drawing.Point(6, 3);
			this.lbl_Caption.Name = "lbl_Caption";
			this.lbl_Caption.Size = new System.Drawing.Size(441, 30);
			this.lbl_Caption.TabIndex = 0;
			this.lbl_Caption.Text = "대화 설정";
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
			// lblChatSave
			// 
			this.lblChatSave.Location = new System.Drawing.Point(9, 46);
			this.lblChatSave.Name = "lblChatSave";
			this.lblChatSave.Size = new System.Drawing.Size(400, 18);
			this.lblChatSave.TabIndex = 2;
			this.lblChatSave.Text = "대화방을 나갈 때 대화 내용을";
			// 
			// rdoSave
			// 
			this.rdoSave.AutoSize = true;
			this.rdoSave.Location = new System.Drawing.Point(20, 68);
			this.rdoSave.Name = "rdoSave";
			this.rdoSave.TabIndex = 3;
			this.rdoSave.Text = "항상 저장";
			this.rdoSave.UseVisualStyleBackColor = true;
			// 
			// rdoConfirm
			// 
			this.rdoConfirm.AutoSize = true;
			this.rdoConfirm.Location = new System.Drawing.Point(140, 68);
			this.rdoConfirm.Name = "rdoConfirm";
			this.rdoConfirm.TabIndex = 4;
			this.rdoConfirm.Text = "저장할지 묻기";
			this.rdoConfirm.UseVisualStyleBackColor = true;
			// 
			// rdoNone
			// 
			this.rdoNone.AutoSize = true;
			this.rdoNone.Location = new System.Drawing.Point(270, 68);
			this.rdoNone.Name = "rdoNone";
			this.rdoNone.TabIndex = 5;
			this.rdoNone.Text = "저장 안 함";
			this.rdoNone.UseVisualStyleBackColor = true;
			// 
			// chkChatTopMost
			// 
			this.chkChatTopMost.AutoSize = true;
			this.chkChatTopMost.Location = new System.Drawing.Point(9, 100);
			this.chkChatTopMost.Name = "chkChatTopMost";
			this.chkChatTopMost.TabIndex = 6;
			this.chkChatTopMost.Text = "대화창을 항상 위에 표시";
			this.chkChatTopMost.UseVisualStyleBackColor = true;
			// 
			// EnvChatPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.lbl_Caption);
			this.Controls.Add(this.pnl_CaptionLine);
			this.Controls.Add(this.lblChatSave);
			this.Controls.Add(this.rdoSave);
			this.Controls.Add(this.rdoConfirm);
			this.Controls.Add(this.rdoNone);
			this.Controls.Add(this.chkChatTopMost);
			this.Name = "EnvChatPage";
			this.Size = new System.Drawing.Size(456, 134);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lbl_Caption;
		private System.Windows.Forms.Panel pnl_CaptionLine;
		private System.Windows.Forms.Label lblChatSave;
		private System.Windows.Forms.RadioButton rdoSave;
		private System.Windows.Forms.RadioButton rdoConfirm;
		private System.Windows.Forms.RadioButton rdoNone;
		private System.Windows.Forms.CheckBox chkChatTopMost;
	}
}
