namespace Dorverix.CafeMessenger
{
    partial class frmSoundBroadcasting
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        private void InitializeComponent()
        {
            this.lstUser = new Dorverix.CafeMessenger.Controls.UserListBox();
            this.pnlList = new System.Windows.Forms.Panel();
            this.lblCount = new System.Windows.Forms.Label();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.grpInfo = new DevExpress.XtraEditors.GroupControl();
            this.lblInfo = new DevExpress.XtraEditors.LabelControl();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.btnStart = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.pnlList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpInfo)).BeginInit();
            this.grpInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstUser
            // 
            this.lstUser.BackColor = System.Drawing.Color.White;
            this.lstUser.ColumnEndColor = System.Drawing.Color.FromArgb(125, 165, 224);
            this.lstUser.ColumnStartColor = System.Drawing.Color.FromArgb(203, 225, 252);
            this.lstUser.ColumnWidth = 60;
            this.lstUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstUser.FullRowSelect = true;
            this.lstUser.GridLinesColor = System.Drawing.Color.FromArgb(203, 225, 252);
            this.lstUser.ItemHeight = 45;
            this.lstUser.ItemPadding = new System.Windows.Forms.Padding(0);
            this.lstUser.Location = new System.Drawing.Point(0, 25);
            this.lstUser.MultiSelect = true;
            this.lstUser.Name = "lstUser";
            this.lstUser.Size = new System.Drawing.Size(200, 197);
            this.lstUser.TabIndex = 0;
            this.lstUser.ViewStatusImage = true;
            this.lstUser.ViewType = Dorverix.CafeMessenger.Controls.UserListViewMode.DetailList;
            // 
            // pnlList
            // 
            this.pnlList.Controls.Add(this.lblCount);
            this.pnlList.Controls.Add(this.lstUser);
            this.pnlList.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlList.Location = new System.Drawing.Point(6, 0);
            this.pnlList.Name = "pnlList";
            this.pnlList.Padding = new System.Windows.Forms.Padding(0, 25, 0, 0);
            this.pnlList.Size = new System.Drawing.Size(200, 222);
            this.pnlList.TabIndex = 1;
            // 
            // lblCount
            // 
            this.lblCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCount.Location = new System.Drawing.Point(0, 0);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(200, 25);
            this.lblCount.TabIndex = 1;
            this.lblCount.Text = "선택 인원: 0 명";
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnSearch.Location = new System.Drawing.Point(6, 228);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(118, 32);
            this.btnSearch.TabIndex = 10;
            this.btnSearch.Text = "대상자 검색";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 14);
            this.label1.TabIndex = 11;
            this.label1.Text = "메모:";
            // 
            // grpInfo
            // 
            this.grpInfo.Controls.Add(this.lblInfo);
            this.grpInfo.Controls.Add(this.txtMemo);
            this.grpInfo.Controls.Add(this.label1);
            this.grpInfo.Location = new System.Drawing.Point(215, 3);
            this.grpInfo.Name = "grpInfo";
            this.grpInfo.Size = new System.Drawing.Size(190, 219);
            this.grpInfo.TabIndex = 12;
            this.grpInfo.Text = "방송 정보";
            // 
            // lblInfo
            // 
            this.lblInfo.AllowHtmlString = true;
            this.lblInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblInfo.Location = new System.Drawing.Point(8, 127);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(177, 60);
            this.lblInfo.TabIndex = 13;
            this.lblInfo.Text = "방송 대상자들을 먼저 선택하시고 아래 '방송하기' 버튼을 먼저 클릭하신 후에 수화기를 들어주세요!";
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new System.Drawing.Point(8, 47);
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMemo.Size = new System.Drawing.Size(177, 64);
            this.txtMemo.TabIndex = 12;
            // 
            // btnStart
            // 
            this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStart.Enabled = false;
            this.btnStart.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnStart.Location = new System.Drawing.Point(215, 228);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(101, 32);
            this.btnStart.TabIndex = 13;
            this.btnStart.Text = "방송하기";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnClose.Location = new System.Drawing.Point(322, 228);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(83, 32);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "닫기";
            // 
            // frmSoundBroadcasting
            // 
            this.AllowDrop = true;
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(414, 267);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.grpInfo);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.pnlList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSoundBroadcasting";
            this.Padding = new System.Windows.Forms.Padding(6, 0, 6, 45);
            this.Text = "음성동보 방송하기";
            this.pnlList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpInfo)).EndInit();
            this.grpInfo.ResumeLayout(false);
            this.grpInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Dorverix.CafeMessenger.Controls.UserListBox lstUser;
        private System.Windows.Forms.Panel pnlList;
        private System.Windows.Forms.Label lblCount;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.GroupControl grpInfo;
        private DevExpress.XtraEditors.SimpleButton btnStart;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private System.Windows.Forms.TextBox txtMemo;
        private DevExpress.XtraEditors.LabelControl lblInfo;
    }
}
