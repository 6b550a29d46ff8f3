namespace Dorverix.CafeMessenger.SettingForm.Environment
{
	partial class EnvMyInfoPage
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
			this.picture = new System.Windows.Forms.PictureBox();
			this.btnPicture = new System.Windows.Forms.Button();
			this.lblName = new System.Windows.Forms.Label();
			this.lblNameValue = new System.Windows.Forms.Label();
			this.lblDept = new System.Windows.Forms.Label();
			this.lblDeptValue = new System.Windows.Forms.Label();
			this.lblPosition = new System.Windows.Forms.Label();
			this.lblPositionValue = new System.Windows.Forms.Label();
			this.lblTel = new System.Windows.Forms.Label();
			this.lblTelValue = new System.Windows.Forms.Label();
			this.lblMobile = new System.Windows.Forms.Label();
			this.lblMobileValue = new System.Windows.Forms.Label();
			this.lblEmail = new System.Windows.Forms.Label();
			this.lblEmailValue = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
			this.SuspendLayout();
			// 
			// lbl_Caption
			// 
			this.lbl_Caption.Location = new System.Drawing.Point(6, 3);
			this.lbl_Caption.Name = "lbl_Caption";
			this.lbl_Caption.Size = new System.Drawing.Size(441, 30);
			this.lbl_Caption.TabIndex = 0;
			this.lbl_Caption.Text = "내 정보";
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
			// picture
			// 
			this.picture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picture.Location = new System.Drawing.Point(12, 46);
			this.picture.Name = "picture";
			this.picture.Size = new System.Drawing.Size(100, 120);
			this.picture.TabIndex = 20;
			this.picture.TabStop = false;
			// 
			// btnPicture
			// 
			this.btnPicture.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPicture.Location = new System.Drawing.Point(12, 172);
			this.btnPicture.Name = "btnPicture";
			this.btnPicture.Size = new System.Drawing.Size(100, 25);
			this.btnPicture.TabIndex = 21;
			this.btnPicture.Text = "사진 바꾸기";
			this.btnPicture.UseVisualStyleBackColor = true;
			// 
			// lblName
			// 
			this.lblName.AutoEllipsis = true;
			this.lblName.Location = new System.Drawing.Point(130, 46);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(76, 20);
			this.lblName.TabIndex = 2;
			this.lblName.Text = "이름";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblNameValue
			// 
			this.lblNameValue.AutoEllipsis = true;
			this.lblNameValue.Location = new System.Drawing.Point(210, 46);
			this.lblNameValue.Name = "lblNameValue";
			this.lblNameValue.Size = new System.Drawing.Size(236, 20);
			this.lblNameValue.TabIndex = 3;
			this.lblNameValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDept
			// 
			this.lblDept.AutoEllipsis = true;
			this.lblDept.Location = new System.Drawing.Point(130, 70);
			this.lblDept.Name = "lblDept";
			this.lblDept.Size = new System.Drawing.Size(76, 20);
			this.lblDept.TabIndex = 4;
			this.lblDept.Text = "부서";
			this.lblDept.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDeptValue
			// 
			this.lblDeptValue.AutoEllipsis = true;
			this.lblDeptValue.Location = new System.Drawing.Point(210, 70);
			this.lblDeptValue.Name = "lblDeptValue";
			this.lblDeptValue.Size = new System.Drawing.Size(236, 20);
			this.lblDeptValue.TabIndex = 5;
			this.lblDeptValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPosition
			// 
			this.lblPosition.AutoEllipsis = true;
			this.lblPosition.Location = new System.Drawing.Point(130, 94);
			this.lblPosition.Name = "lblPosition";
			this.lblPosition.Size = new System.Drawing.Size(76, 20);
			this.lblPosition.TabIndex = 6;
			this.lblPosition.Text = "직위";
			this.lblPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPositionValue
			// 
			this.lblPositionValue.AutoEllipsis = true;
			this.lblPositionValue.Location = new System.Drawing.Point(210, 94);
			this.lblPositionValue.Name = "lblPositionValue";
			this.lblPositionValue.Size = new System.Drawing.Size(236, 20);
			this.lblPositionValue.TabIndex = 7;
			this.lblPositionValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTel
			// 
			this.lblTel.AutoEllipsis = true;
			this.lblTel.Location = new System.Drawing.Point(130, 118);
			this.lblTel.Name = "lblTel";
			this.lblTel.Size = new System.Drawing.Size(76, 20);
			this.lblTel.TabIndex = 8;
			this.lblTel.Text = "전화";
			this.lblTel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTelValue
			// 
			this.lblTelValue.AutoEllipsis = true;
			this.lblTelValue.Location = new System.Drawing.Point(210, 118);
			this.lblTelValue.Name = "lblTelValue";
			this.lblTelValue.Size = new System.Drawing.Size(236, 20);
			this.lblTelValue.TabIndex = 9;
			this.lblTelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMobile
			// 
			this.lblMobile.AutoEllipsis = true;
			this.lblMobile.Location = new System.Drawing.Point(130, 142);
			this.lblMobile.Name = "lblMobile";
			this.lblMobile.Size = new System.Drawing.Size(76, 20);
			this.lblMobile.TabIndex = 10;
			this.lblMobile.Text = "휴대폰";
			this.lblMobile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMobileValue
			// 
			this.lblMobileValue.AutoEllipsis = true;
			this.lblMobileValue.Location = new System.Drawing.Point(210, 142);
			this.lblMobileValue.Name = "lblMobileValue";
			this.lblMobileValue.Size = new System.Drawing.Size(236, 20);
			this.lblMobileValue.TabIndex = 11;
			this.lblMobileValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblEmail
			// 
			this.lblEmail.AutoEllipsis = true;
			this.lblEmail.Location = new System.Drawing.Point(130, 166);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(76, 20);
			this.lblEmail.TabIndex = 12;
			this.lblEmail.Text = "이메일";
			this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblEmailValue
			// 
			this.lblEmailValue.AutoEllipsis = true;
			this.lblEmailValue.Location = new System.Drawing.Point(210, 166);
			this.lblEmailValue.Name = "lblEmailValue";
			this.lblEmailValue.Size = new System.Drawing.Size(236, 20);
			this.lblEmailValue.TabIndex = 13;
			this.lblEmailValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EnvMyInfoPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.lbl_Caption);
			this.Controls.Add(this.pnl_CaptionLine);
			this.Controls.Add(this.picture);
			this.Controls.Add(this.btnPicture);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblNameValue);
			this.Controls.Add(this.lblDept);
			this.Controls.Add(this.lblDeptValue);
			this.Controls.Add(this.lblPosition);
			this.Controls.Add(this.lblPositionValue);
			this.Controls.Add(this.lblTel);
			this.Controls.Add(this.lblTelValue);
			this.Controls.Add(this.lblMobile);
			this.Controls.Add(this.lblMobileValue);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.lblEmailValue);
			this.Name = "EnvMyInfoPage";
			this.Size = new System.Drawing.Size(456, 221);
			((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label lbl_Caption;
		private System.Windows.Forms.Panel pnl_CaptionLine;
		private System.Windows.Forms.PictureBox picture;
		private System.Windows.Forms.Button btnPicture;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblNameValue;
		private System.Windows.Forms.Label lblDept;
		private System.Windows.Forms.Label lblDeptValue;
		private System.Windows.Forms.Label lblPosition;
		private System.Windows.Forms.Label lblPositionValue;
		private System.Windows.Forms.Label lblTel;
		private System.Windows.Forms.Label lblTelValue;
		private System.Windows.Forms.Label lblMobile;
		private System.Windows.Forms.Label lblMobileValue;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.Label lblEmailValue;
	}
}
