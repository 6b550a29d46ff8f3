using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.Controls
{
	partial class NameCardInputControl
	{
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblBytes;
		private System.Windows.Forms.RadioButton rdoMobile;
		private System.Windows.Forms.RadioButton rdoInLine;
		private System.Windows.Forms.Label lblMemo;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.Label lblMobile;
		private System.Windows.Forms.Label lblInLine;
		private Gallatia.Windows.Forms.SmartTextBox txtMemo;
		private Gallatia.Windows.Forms.SmartTextBox txtEmail;
		private Gallatia.Windows.Forms.SmartTextBox txtMobile;
		private Gallatia.Windows.Forms.SmartTextBox txtInLine;
		private Gallatia.Windows.Forms.SmartTextBox txtGroup;
		private System.Windows.Forms.Label lblCorpName;
		private System.Windows.Forms.Label lblCorp;
		private Gallatia.Windows.Forms.SmartTextBox txtName;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblSeperator1;

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		/// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 구성 요소 디자이너에서 생성한 코드

		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblBytes = new System.Windows.Forms.Label();
			this.rdoMobile = new System.Windows.Forms.RadioButton();
			this.rdoInLine = new System.Windows.Forms.RadioButton();
			this.lblMemo = new System.Windows.Forms.Label();
			this.lblEmail = new System.Windows.Forms.Label();
			this.lblMobile = new System.Windows.Forms.Label();
			this.lblInLine = new System.Windows.Forms.Label();
			this.txtMemo = new Gallatia.Windows.Forms.SmartTextBox();
			this.txtEmail = new Gallatia.Windows.Forms.SmartTextBox();
			this.txtMobile = new Gallatia.Windows.Forms.SmartTextBox();
			this.txtInLine = new Gallatia.Windows.Forms.SmartTextBox();
			this.txtGroup = new Gallatia.Windows.Forms.SmartTextBox();
			this.lblCorpName = new System.Windows.Forms.Label();
			this.lblCorp = new System.Windows.Forms.Label();
			this.txtName = new Gallatia.Windows.Forms.SmartTextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.lblSeperator1 = new System.Windows.Forms.Label();
			this.lblSeperator2 = new System.Windows.Forms.Label();
			this.lblSeperator3 = new System.Windows.Forms.Label();
			this.lblSeperator4 = new System.Windows.Forms.Label();
			this.lblSeperator5 = new System.Windows.Forms.Label();
			this.lblSeperator6 = new System.Windows.Forms.Label();
			this.lblSeperator7 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblBytes
			// 
			this.lblBytes.ForeColor = System.Drawing.Color.FromArgb(105, 105, 105);
			this.lblBytes.Location = new System.Drawing.Point(75, 228);
			this.lblBytes.Name = "lblBytes";
			this.lblBytes.Size = new System.Drawing.Size(130, 21);
			this.lblBytes.TabIndex = 21;
			this.lblBytes.Text = "0/80 byte";
			this.lblBytes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rdoMobile
			// 
			this.rdoMobile.AutoSize = true;
			this.rdoMobile.Checked = true;
			this.rdoMobile.Location = new System.Drawing.Point(222, 116);
			this.rdoMobile.Name = "rdoMobile";
			this.rdoMobile.Size = new System.Drawing.Size(71, 16);
			this.rdoMobile.TabIndex = 14;
			this.rdoMobile.TabStop = true;
			this.rdoMobile.Text = "발신번호";
			this.rdoMobile.UseVisualStyleBackColor = true;
			// 
			// rdoInLine
			// 
			this.rdoInLine.AutoSize = true;
			this.rdoInLine.Location = new System.Drawing.Point(222, 81);
			this.rdoInLine.Name = "rdoInLine";
			this.rdoInLine.Size = new System.Drawing.Size(71, 16);
			this.rdoInLine.TabIndex = 10;
			this.rdoInLine.Text = "발신번호";
			this.rdoInLine.UseVisualStyleBackColor = true;
			// 
			// lblMemo
			// 
			this.lblMemo.Location = new System.Drawing.Point(10, 185);
			this.lblMemo.Name = "lblMemo";
			this.lblMemo.Size = new System.Drawing.Size(60, 21);
			this.lblMemo.TabIndex = 19;
			this.lblMemo.Text = "메모";
			this.lblMemo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblEmail
			// 
			this.lblEmail.Location = new System.Drawing.Point(10, 150);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(60, 21);
			this.lblEmail.TabIndex = 16;
			this.lblEmail.Text = "전자우편";
			this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMobile
			// 
			this.lblMobile.Location = new System.Drawing.Point(10, 115);
			this.lblMobile.Name = "lblMobile";
			this.lblMobile.Size = new System.Drawing.Size(60, 21);
			this.lblMobile.TabIndex = 12;
			this.lblMobile.Text = "휴대전화";
			this.lblMobile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblInLine
			// 
			this.lblInLine.Location = new System.Drawing.Point(10, 80);
			this.lblInLine.Name = "lblInLine";
			this.lblInLine.Size = new System.Drawing.Size(60, 21);
			this.lblInLine.TabIndex = 8;
			this.lblInLine.Text = "내선번호";
			this.lblInLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtMemo
			// 
			this.txtMemo.Location = new System.Drawing.Point(75, 184);
			this.txtMemo.MaxLength = 200;
			this.txtMemo.Multiline = true;
			this.txtMemo.Name = "txtMemo";
			this.txtMemo.Size = new System.Drawing.Size(220, 42);
			this.txtMemo.TabIndex = 20;
			// 
			// txtEmail
			// 
			this.txtEmail.Location = new System.Drawing.Point(75, 149);
			this.txtEmail.MaxLength = 50;
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(220, 21);
			this.txtEmail.TabIndex = 17;
			// 
			// txtMobile
			// 
			this.txtMobile.Location = new System.Drawing.Point(75, 114);
			this.txtMobile.MaxLength = 15;
			this.txtMobile.Name = "txtMobile";
			this.txtMobile.Size = new System.Drawing.Size(130, 21);
			this.txtMobile.TabIndex = 13;
			// 
			// txtInLine
			// 
			this.txtInLine.Location = new System.Drawing.Point(75, 79);
			this.txtInLine.MaxLength = 15;
			this.txtInLine.Name = "txtInLine";
			this.txtInLine.Size = new System.Drawing.Size(130, 21);
			this.txtInLine.TabIndex = 9;
			// 
			// txtGroup
			// 
			this.txtGroup.Location = new System.Drawing.Point(180, 44);
			this.txtGroup.MaxLength = 20;
			this.txtGroup.Name = "txtGroup";
			this.txtGroup.Size = new System.Drawing.Size(115, 21);
			this.txtGroup.TabIndex = 6;
			// 
			// lblCorpName
			// 
			this.lblCorpName.Location = new System.Drawing.Point(73, 45);
			this.lblCorpName.Name = "lblCorpName";
			this.lblCorpName.Size = new System.Drawing.Size(100, 21);
			this.lblCorpName.TabIndex = 5;
			this.lblCorpName.Text = "한빛상사";
			this.lblCorpName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCorp
			// 
			this.lblCorp.Location = new System.Drawing.Point(10, 45);
			this.lblCorp.Name = "lblCorp";
			this.lblCorp.Size = new System.Drawing.Size(60, 21);
			this.lblCorp.TabIndex = 4;
			this.lblCorp.Text = "소속";
			this.lblCorp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(75, 9);
			this.txtName.MaxLength = 20;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(220, 21);
			this.txtName.TabIndex = 2;
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(10, 10);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(60, 21);
			this.lblName.TabIndex = 1;
			this.lblName.Text = "이름";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSeperator1
			// 
			this.lblSeperator1.BackColor = System.Drawing.Color.FromArgb(197, 197, 197);
			this.lblSeperator1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSeperator1.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblSeperator1.Location = new System.Drawing.Point(0, 0);
			this.lblSeperator1.Name = "lblSeperator1";
			this.lblSeperator1.Size = new System.Drawing.Size(313, 2);
			this.lblSeperator1.TabIndex = 0;
			// 
			// lblSeperator2
			// 
			this.lblSeperator2.BackColor = System.Drawing.Color.FromArgb(197, 197, 197);
			this.lblSeperator2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSeperator2.Location = new System.Drawing.Point(0, 37);
			this.lblSeperator2.Name = "lblSeperator2";
			this.lblSeperator2.Size = new System.Drawing.Size(313, 2);
			this.lblSeperator2.TabIndex = 3;
			// 
			// lblSeperator3
			// 
			this.lblSeperator3.BackColor = System.Drawing.Color.FromArgb(197, 197, 197);
			this.lblSeperator3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSeperator3.Location = new System.Drawing.Point(0, 72);
			this.lblSeperator3.Name = "lblSeperator3";
			this.lblSeperator3.Size = new System.Drawing.Size(313, 2);
			this.lblSeperator3.TabIndex = 7;
			// 
			// lblSeperator4
			// 
			this.lblSeperator4.BackColor = System.Drawing.Color.FromArgb(197, 197, 197);
			this.lblSeperator4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSeperator4.Location = new System.Drawing.Point(0, 107);
			this.lblSeperator4.Name = "lblSeperator4";
			this.lblSeperator4.Size = new System.Drawing.Size(313, 2);
			this.lblSeperator4.TabIndex = 11;
			// 
			// lblSeperator5
			// 
			this.lblSeperator5.BackColor = System.Drawing.Color.FromArgb(197, 197, 197);
			this.lblSeperator5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSeperator5.Location = new System.Drawing.Point(0, 142);
			this.lblSeperator5.Name = "lblSeperator5";
			this.lblSeperator5.Size = new System.Drawing.Size(313, 2);
			this.lblSeperator5.TabIndex = 15;
			// 
			// lblSeperator6
			// 
			this.lblSeperator6.BackColor = System.Drawing.Color.FromArgb(197, 197, 197);
			this.lblSeperator6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSeperator6.Location = new System.Drawing.Point(0, 177);
			this.lblSeperator6.Name = "lblSeperator6";
			this.lblSeperator6.Size = new System.Drawing.Size(313, 2);
			this.lblSeperator6.TabIndex = 18;
			// 
			// lblSeperator7
			// 
			this.lblSeperator7.BackColor = System.Drawing.Color.FromArgb(197, 197, 197);
			this.lblSeperator7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblSeperator7.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblSeperator7.Location = new System.Drawing.Point(0, 251);
			this.lblSeperator7.Name = "lblSeperator7";
			this.lblSeperator7.Size = new System.Drawing.Size(313, 2);
			this.lblSeperator7.TabIndex = 22;
			// 
			// NameCardInputControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.lblSeperator7);
			this.Controls.Add(this.lblSeperator6);
			this.Controls.Add(this.lblSeperator5);
			this.Controls.Add(this.lblSeperator4);
			this.Controls.Add(this.lblSeperator3);
			this.Controls.Add(this.lblSeperator2);
			this.Controls.Add(this.lblSeperator1);
			this.Controls.Add(this.lblBytes);
			this.Controls.Add(this.rdoMobile);
			this.Controls.Add(this.rdoInLine);
			this.Controls.Add(this.lblMemo);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.lblMobile);
			this.Controls.Add(this.lblInLine);
			this.Controls.Add(this.txtMemo);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.txtMobile);
			this.Controls.Add(this.txtInLine);
			this.Controls.Add(this.txtGroup);
			this.Controls.Add(this.lblCorpName);
			this.Controls.Add(this.lblCorp);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblName);
			this.Name = "NameCardInputControl";
			this.Size = new System.Drawing.Size(313, 253);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblSeperator2;
		private System.Windows.Forms.Label lblSeperator3;
		private System.Windows.Forms.Label lblSeperator4;
		private System.Windows.Forms.Label lblSeperator5;
		private System.Windows.Forms.Label lblSeperator6;
		private System.Windows.Forms.Label lblSeperator7;
	}
}
