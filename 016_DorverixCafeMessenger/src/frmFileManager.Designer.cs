namespace Dorverix.CafeMessenger
{
    internal partial class frmFileManager
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.lstFile = new Gallatia.Windows.Forms.SmartListBox();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.skinPanel1 = new Dorverix.Windows.Forms.SkinPanel();
            this.progress = new Gallatia.Windows.Forms.SmartProgressBar();
            this.lblRemainTime = new System.Windows.Forms.Label();
            this.lblRemainTimeTtl = new System.Windows.Forms.Label();
            this.lblSpeed = new System.Windows.Forms.Label();
            this.lblSpeedTtl = new System.Windows.Forms.Label();
            this.lblElapsedTime = new System.Windows.Forms.Label();
            this.lblElapsedTimeTtl = new System.Windows.Forms.Label();
            this.lblProgressTtl = new System.Windows.Forms.Label();
            this.lblPercent = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblFileTtl = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblUserTtl = new System.Windows.Forms.Label();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnAllCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.mnuMain.SuspendLayout();
            this.skinPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstFile
            // 
            this.lstFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstFile.BackColor = System.Drawing.Color.White;
            this.lstFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstFile.ColumnEndColor = System.Drawing.Color.FromArgb(125, 165, 224);
            this.lstFile.ColumnStartColor = System.Drawing.Color.FromArgb(203, 225, 252);
            this.lstFile.ColumnWidth = 60;
            this.lstFile.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lstFile.ForeColor = System.Drawing.Color.Black;
            this.lstFile.GridLinesColor = System.Drawing.Color.FromArgb(203, 225, 252);
            this.lstFile.ItemHeight = 21;
            this.lstFile.ItemPadding = new System.Windows.Forms.Padding(0);
            this.lstFile.Location = new System.Drawing.Point(10, 190);
            this.lstFile.Name = "lstFile";
            this.lstFile.Size = new System.Drawing.Size(480, 160);
            this.lstFile.TabIndex = 0;
            this.lstFile.Text = "전송 파일";
            this.lstFile.ViewMode = Gallatia.Windows.Forms.ViewMode.Details;
            // 
            // mnuMain
            // 
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.mnuMain.Location = new System.Drawing.Point(2, 28);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Size = new System.Drawing.Size(496, 24);
            this.mnuMain.TabIndex = 2;
            this.mnuMain.Text = "메인 메뉴";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.toolStripMenuItem1.Size = new System.Drawing.Size(53, 20);
            this.toolStripMenuItem1.Text = "파일(&F)";
            // 
            // skinPanel1
            // 
            this.skinPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skinPanel1.Border = new Dorverix.Windows.Forms.Skin.SkinBorder(new Dorverix.Windows.Forms.Skin.BorderLine("#FFB4B4B4", "#FFF4F7FC", 0));
            this.skinPanel1.Controls.Add(this.progress);
            this.skinPanel1.Controls.Add(this.lblRemainTime);
            this.skinPanel1.Controls.Add(this.lblRemainTimeTtl);
            this.skinPanel1.Controls.Add(this.lblSpeed);
            this.skinPanel1.Controls.Add(this.lblSpeedTtl);
            this.skinPanel1.Controls.Add(this.lblElapsedTime);
            this.skinPanel1.Controls.Add(this.lblElapsedTimeTtl);
            this.skinPanel1.Controls.Add(this.lblProgressTtl);
            this.skinPanel1.Controls.Add(this.lblPercent);
            this.skinPanel1.Controls.Add(this.lblProgress);
            this.skinPanel1.Controls.Add(this.lblFileName);
            this.skinPanel1.Controls.Add(this.lblFileTtl);
            this.skinPanel1.Controls.Add(this.lblUser);
            this.skinPanel1.Controls.Add(this.lblUserTtl);
            this.skinPanel1.Location = new System.Drawing.Point(10, 55);
            this.skinPanel1.Name = "skinPanel1";
            this.skinPanel1.Size = new System.Drawing.Size(480, 130);
            this.skinPanel1.TabIndex = 3;
            // 
            // progress
            // 
            this.progress.Location = new System.Drawing.Point(80, 67);
            this.progress.Maximum = 100;
            this.progress.Minimum = 0;
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(390, 14);
            this.progress.Value = 10;
            // 
            // lblRemainTime
            // 
            this.lblRemainTime.Location = new System.Drawing.Point(80, 105);
            this.lblRemainTime.Name = "lblRemainTime";
            this.lblRemainTime.Size = new System.Drawing.Size(130, 20);
            this.lblRemainTime.TabIndex = 0;
            this.lblRemainTime.Text = "00시간 00분 00초";
            this.lblRemainTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRemainTimeTtl
            // 
            this.lblRemainTimeTtl.Location = new System.Drawing.Point(10, 105);
            this.lblRemainTimeTtl.Name = "lblRemainTimeTtl";
            this.lblRemainTimeTtl.Size = new System.Drawing.Size(70, 20);
            this.lblRemainTimeTtl.TabIndex = 0;
            this.lblRemainTimeTtl.Text = "남은 시간:";
            this.lblRemainTimeTtl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSpeed
            // 
            this.lblSpeed.Location = new System.Drawing.Point(293, 85);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(130, 20);
            this.lblSpeed.TabIndex = 0;
            this.lblSpeed.Text = "0,000 KB/S";
            this.lblSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSpeedTtl
            // 
            this.lblSpeedTtl.Location = new System.Drawing.Point(223, 85);
            this.lblSpeedTtl.Name = "lblSpeedTtl";
            this.lblSpeedTtl.Size = new System.Drawing.Size(70, 20);
            this.lblSpeedTtl.TabIndex = 0;
            this.lblSpeedTtl.Text = "전송 속도:";
            this.lblSpeedTtl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblElapsedTime
            // 
            this.lblElapsedTime.Location = new System.Drawing.Point(80, 85);
            this.lblElapsedTime.Name = "lblElapsedTime";
            this.lblElapsedTime.Size = new System.Drawing.Size(130, 20);
            this.lblElapsedTime.TabIndex = 0;
            this.lblElapsedTime.Text = "00시간 00분 00초";
            this.lblElapsedTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblElapsedTimeTtl
            // 
            this.lblElapsedTimeTtl.Location = new System.Drawing.Point(10, 85);
            this.lblElapsedTimeTtl.Name = "lblElapsedTimeTtl";
            this.lblElapsedTimeTtl.Size = new System.Drawing.Size(70, 20);
            this.lblElapsedTimeTtl.TabIndex = 0;
            this.lblElapsedTimeTtl.Text = "경과 시간:";
            this.lblElapsedTimeTtl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProgressTtl
            // 
            this.lblProgressTtl.Location = new System.Drawing.Point(10, 45);
            this.lblProgressTtl.Name = "lblProgressTtl";
            this.lblProgressTtl.Size = new System.Drawing.Size(70, 20);
            this.lblProgressTtl.TabIndex = 0;
            this.lblProgressTtl.Text = "진행 상황:";
            this.lblProgressTtl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPercent
            // 
            this.lblPercent.Location = new System.Drawing.Point(411, 45);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(59, 20);
            this.lblPercent.TabIndex = 0;
            this.lblPercent.Text = "(000 %)";
            this.lblPercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new System.Drawing.Point(80, 45);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(200, 20);
            this.lblProgress.TabIndex = 0;
            this.lblProgress.Text = "10,000 / 1,000,000 (KB)";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFileName
            // 
            this.lblFileName.Location = new System.Drawing.Point(80, 25);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(390, 20);
            this.lblFileName.TabIndex = 0;
            this.lblFileName.Text = "Cafe Messenger 메뉴얼.docx";
            this.lblFileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFileTtl
            // 
            this.lblFileTtl.Location = new System.Drawing.Point(10, 25);
            this.lblFileTtl.Name = "lblFileTtl";
            this.lblFileTtl.Size = new System.Drawing.Size(70, 20);
            this.lblFileTtl.TabIndex = 0;
            this.lblFileTtl.Text = "파일 이름:";
            this.lblFileTtl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(80, 5);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(390, 20);
            this.lblUser.TabIndex = 0;
            this.lblUser.Text = "홍길동 과장";
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserTtl
            // 
            this.lblUserTtl.Location = new System.Drawing.Point(10, 5);
            this.lblUserTtl.Name = "lblUserTtl";
            this.lblUserTtl.Size = new System.Drawing.Size(70, 20);
            this.lblUserTtl.TabIndex = 0;
            this.lblUserTtl.Text = "사용자:";
            this.lblUserTtl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.Location = new System.Drawing.Point(10, 358);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "취소";
            // 
            // btnAllCancel
            // 
            this.btnAllCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAllCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAllCancel.Location = new System.Drawing.Point(92, 358);
            this.btnAllCancel.Name = "btnAllCancel";
            this.btnAllCancel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.btnAllCancel.Size = new System.Drawing.Size(75, 27);
            this.btnAllCancel.TabIndex = 4;
            this.btnAllCancel.Text = "전체 취소";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClose.Location = new System.Drawing.Point(415, 358);
            this.btnClose.Name = "btnClose";
            this.btnClose.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.btnClose.Size = new System.Drawing.Size(75, 27);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "닫기";
            // 
            // frmFileManager
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.ClientSize = new System.Drawing.Size(500, 420);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnAllCancel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.skinPanel1);
            this.Controls.Add(this.lstFile);
            this.Controls.Add(this.mnuMain);
            this.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.Location = new System.Drawing.Point(0, 0);
            this.MainMenuStrip = this.mnuMain;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 800);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "frmFileManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "파일 전송 관리자";
            this.Controls.SetChildIndex(this.mnuMain, 0);
            this.Controls.SetChildIndex(this.lstFile, 0);
            this.Controls.SetChildIndex(this.skinPanel1, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnAllCancel, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.skinPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Gallatia.Windows.Forms.SmartListBox lstFile;
        private System.Windows.Forms.MenuStrip mnuMain;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private Dorverix.Windows.Forms.SkinPanel skinPanel1;
        private Gallatia.Windows.Forms.SmartProgressBar progress;
        private System.Windows.Forms.Label lblRemainTimeTtl;
        private System.Windows.Forms.Label lblElapsedTimeTtl;
        private System.Windows.Forms.Label lblProgressTtl;
        private System.Windows.Forms.Label lblFileTtl;
        private System.Windows.Forms.Label lblUserTtl;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblRemainTime;
        private System.Windows.Forms.Label lblSpeed;
        private System.Windows.Forms.Label lblSpeedTtl;
        private System.Windows.Forms.Label lblElapsedTime;
        private System.Windows.Forms.Label lblPercent;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnAllCancel;
        private DevExpress.XtraEditors.SimpleButton btnClose;
    }
}
