namespace Dorverix.CafeMessenger {
	internal partial class frmUserDetailInfoDragAble {
		private System.ComponentModel.IContainer components;

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUserDetailInfoDragAble));
			this.cmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsMnuPhoneCall = new System.Windows.Forms.ToolStripMenuItem();
			this.pnlInfo = new System.Windows.Forms.Panel();
			this.pnlInfoContent = new System.Windows.Forms.Panel();
			this.pnlIcon = new System.Windows.Forms.Panel();
			this.pnlInfoName = new System.Windows.Forms.Panel();
			this.grpNoti = new DevExpress.XtraEditors.GroupControl();
			this.txtNoti = new Dorverix.Windows.Forms.EmoticonRichTextBox();
			this.grpMemo = new DevExpress.XtraEditors.GroupControl();
			this.btnSave = new DevExpress.XtraEditors.SimpleButton();
			this.btnClear = new DevExpress.XtraEditors.SimpleButton();
			this.txtMemo = new System.Windows.Forms.TextBox();
			this.lblTopLine = new System.Windows.Forms.Label();
			this.lblInfo = new System.Windows.Forms.Label();
			this.btnZoomIn = new DevExpress.XtraEditors.SimpleButton();
			this.picture = new System.Windows.Forms.PictureBox();
			this.cmenu.SuspendLayout();
			this.pnlInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpNoti)).BeginInit();
			this.grpNoti.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpMemo)).BeginInit();
			this.grpMemo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
			this.SuspendLayout();
			// 
			// cmenu
			// 
			this.cmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsMnuPhoneCall});
			this.cmenu.Name = "cmenu";
			this.cmenu.Size = new System.Drawing.Size(127, 26);
			// 
			// tsMnuPhoneCall
			// 
			this.tsMnuPhoneCall.Name = "tsMnuPhoneCall";
			this.tsMnuPhoneCall.Size = new System.Drawing.Size(126, 22);
			this.tsMnuPhoneCall.Text = "전화 걸기";
			// 
			// pnlInfo
			// 
			this.pnlInfo.Controls.Add(this.pnlInfoContent);
			this.pnlInfo.Controls.Add(this.pnlIcon);
			this.pnlInfo.Controls.Add(this.pnlInfoName);
			this.pnlInfo.Location = new System.Drawing.Point(118, 35);
			this.pnlInfo.Name = "pnlInfo";
			this.pnlInfo.Size = new System.Drawing.Size(264, 149);
			this.pnlInfo.TabIndex = 13;
			// 
			// pnlInfoContent
			// 
			this.pnlInfoContent.BackColor = System.Drawing.Color.White;
			this.pnlInfoContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlInfoContent.Location = new System.Drawing.Point(49, 0);
			this.pnlInfoContent.Name = "pnlInfoContent";
			this.pnlInfoContent.Size = new System.Drawing.Size(197, 149);
			this.pnlInfoContent.TabIndex = 15;
			// 
			// pnlIcon
			// 
			this.pnlIcon.BackColor = System.Drawing.Color.White;
			this.pnlIcon.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlIcon.Location = new System.Drawing.Point(246, 0);
			this.pnlIcon.Margin = new System.Windows.Forms.Padding(0);
			this.pnlIcon.Name = "pnlIcon";
			this.pnlIcon.Size = new System.Drawing.Size(18, 149);
			this.pnlIcon.TabIndex = 0;
			// 
			// pnlInfoName
			// 
			this.pnlInfoName.BackColor = System.Drawing.Color.White;
			this.pnlInfoName.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlInfoName.Location = new System.Drawing.Point(0, 0);
			this.pnlInfoName.Name = "pnlInfoName";
			this.pnlInfoName.Size = new System.Drawing.Size(49, 149);
			this.pnlInfoName.TabIndex = 14;
			// 
			// grpNoti
			// 
			this.grpNoti.Controls.Add(this.txtNoti);
			this.grpNoti.Location = new System.Drawing.Point(12, 266);
			this.grpNoti.Name = "grpNoti";
			this.grpNoti.Size = new System.Drawing.Size(370, 70);
			this.grpNoti.TabIndex = 12;
			this.grpNoti.Text = "개인공지";
			// 
			// txtNoti
			// 
			this.txtNoti.BackColor = System.Drawing.Color.White;
			this.txtNoti.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtNoti.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtNoti.Location = new System.Drawing.Point(2, 22);
			this.txtNoti.Name = "txtNoti";
			this.txtNoti.ReadOnly = true;
			this.txtNoti.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.txtNoti.Size = new System.Drawing.Size(366, 46);
			this.txtNoti.TabIndex = 7;
			this.txtNoti.Text = "";
			// 
			// grpMemo
			// 
			this.grpMemo.Controls.Add(this.btnSave);
			this.grpMemo.Controls.Add(this.btnClear);
			this.grpMemo.Controls.Add(this.txtMemo);
			this.grpMemo.Location = new System.Drawing.Point(12, 190);
			this.grpMemo.Name = "grpMemo";
			this.grpMemo.Size = new System.Drawing.Size(370, 70);
			this.grpMemo.TabIndex = 9;
			this.grpMemo.Text = "Memo";
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Appearance.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSave.Appearance.Options.UseFont = true;
			this.btnSave.Location = new System.Drawing.Point(260, 3);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(50, 17);
			this.btnSave.TabIndex = 4;
			this.btnSave.TabStop = false;
			this.btnSave.Text = "save";
			// 
			// btnClear
			// 
			this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClear.Appearance.Font = new System.Drawing.Font("맑은 고딕", 9F);
			this.btnClear.Appearance.Options.UseFont = true;
			this.btnClear.Location = new System.Drawing.Point(315, 3);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(50, 17);
			this.btnClear.TabIndex = 4;
			this.btnClear.TabStop = false;
			this.btnClear.Text = "delete";
			// 
			// txtMemo
			// 
			this.txtMemo.BackColor = System.Drawing.Color.White;
			this.txtMemo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMemo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtMemo.Location = new System.Drawing.Point(2, 22);
			this.txtMemo.MaxLength = 200;
			this.txtMemo.Multiline = true;
			this.txtMemo.Name = "txtMemo";
			this.txtMemo.Size = new System.Drawing.Size(366, 46);
			this.txtMemo.TabIndex = 5;
			// 
			// lblTopLine
			// 
			this.lblTopLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
			this.lblTopLine.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblTopLine.Location = new System.Drawing.Point(0, 23);
			this.lblTopLine.Name = "lblTopLine";
			this.lblTopLine.Size = new System.Drawing.Size(394, 1);
			this.lblTopLine.TabIndex = 8;
			// 
			// lblInfo
			// 
			this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(183)))), ((int)(((byte)(239)))));
			this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblInfo.ForeColor = System.Drawing.Color.White;
			this.lblInfo.Location = new System.Drawing.Point(0, 0);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.lblInfo.Size = new System.Drawing.Size(394, 23);
			this.lblInfo.TabIndex = 7;
			this.lblInfo.Text = "개인정보를 확인할 수 있습니다.";
			this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.Location = new System.Drawing.Point(15, 160);
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.Size = new System.Drawing.Size(100, 24);
			this.btnZoomIn.TabIndex = 2;
			this.btnZoomIn.Text = "크게 보기";
			this.btnZoomIn.Click += new System.EventHandler(this.ShowZoomInImage);
			// 
			// picture
			// 
			this.picture.Location = new System.Drawing.Point(15, 35);
			this.picture.Name = "picture";
			this.picture.Size = new System.Drawing.Size(100, 120);
			this.picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picture.TabIndex = 1;
			this.picture.TabStop = false;
			// 
			// frmUserDetailInfoDragAble
			// 
			this.Appearance.Options.UseFont = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(394, 345);
			this.Controls.Add(this.pnlInfo);
			this.Controls.Add(this.grpNoti);
			this.Controls.Add(this.grpMemo);
			this.Controls.Add(this.lblTopLine);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.btnZoomIn);
			this.Controls.Add(this.picture);
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(410, 410);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(380, 320);
			this.Name = "frmUserDetailInfoDragAble";
			this.Text = "사용자 정보";
			this.cmenu.ResumeLayout(false);
			this.pnlInfo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpNoti)).EndInit();
			this.grpNoti.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpMemo)).EndInit();
			this.grpMemo.ResumeLayout(false);
			this.grpMemo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.PictureBox picture;
		private DevExpress.XtraEditors.SimpleButton btnZoomIn;
		private DevExpress.XtraEditors.SimpleButton btnSave;
		private DevExpress.XtraEditors.SimpleButton btnClear;
		private System.Windows.Forms.TextBox txtMemo;
		private System.Windows.Forms.ContextMenuStrip cmenu;
		private System.Windows.Forms.ToolStripMenuItem tsMnuPhoneCall;
		private System.Windows.Forms.Label lblTopLine;
		private System.Windows.Forms.Label lblInfo;
		private DevExpress.XtraEditors.GroupControl grpMemo;
		private DevExpress.XtraEditors.GroupControl grpNoti;
		private Dorverix.Windows.Forms.EmoticonRichTextBox txtNoti;
		private System.Windows.Forms.Panel pnlInfo;
		private System.Windows.Forms.Panel pnlInfoContent;
		private System.Windows.Forms.Panel pnlInfoName;
		private System.Windows.Forms.Panel pnlIcon;
	}
}
