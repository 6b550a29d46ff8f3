using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Controls;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 첨부 파일 내려받기 확인 창. 파일 이름, 크기, 저장 폴더를 보여 주고 [열기](받은 뒤 실행),
    /// [저장], [폴더 변경], [취소]를 고르게 한다. 열기와 저장은 DialogResult.OK로 끝나며, 열기이면
    /// IsRunMode가 true이다. 폴더 변경은 FilePath와 FileName을 바꾼다.
    /// </summary>
    internal class frmFileDownloadConfirm : UxForm
    {
        private IContainer components = null;
        private Label lblInfo;
        private Label lblNameCaption;
        private Label lblName;
        private Label lblSizeCaption;
        private Label lblSize;
        private Label lblPathCaption;
        private Label lblPath;
        private Panel pnlBottom;
        private EdgeButton btnOpen;
        private EdgeButton btnSave;
        private EdgeButton btnChangePath;
        private EdgeButton btnCancel;

        public frmFileDownloadConfirm()
        {
            InitializeComponent();
            SuspendLayout();

            this.Icon = ResManager.GetIcon("file_down");
            this.Text = Localizer.GetString("Sid.Frm_DnPrg_FileDown");
            this.btnSave.Text = Localizer.GetString(StringID.Frm_Button_Save);
            this.btnCancel.Text = Localizer.GetString(StringID.Frm_Button_Cancel);

            this.btnOpen.Click += this.OpenClick;
            this.btnSave.Click += this.SaveClick;
            this.btnChangePath.Click += this.ChangePathClick;

            ResumeLayout(false);
        }

        /// <summary>
        /// 저장할 파일 이름
        /// </summary>
        public string FileName
        {
            get { return this.lblName.Text; }
            set { this.lblName.Text = value; }
        }

        /// <summary>
        /// 저장할 폴더
        /// </summary>
        public string FilePath
        {
            get { return this.lblPath.Text; }
            set { this.lblPath.Text = value; }
        }

        /// <summary>
        /// 보여 줄 파일 크기 (예: "1.5 KB")
        /// </summary>
        public string FileSize
        {
            get { return this.lblSize.Text; }
            set { this.lblSize.Text = value; }
        }

        /// <summary>
        /// 내려받은 뒤 파일을 바로 연다.
        /// </summary>
        public bool IsRunMode { get; private set; }

        private void OpenClick(object sender, EventArgs e)
        {
            this.IsRunMode = true;
            this.DialogResult = DialogResult.OK;
        }

        private void SaveClick(object sender, EventArgs e)
        {
            this.IsRunMode = false;
            this.DialogResult = DialogResult.OK;
        }

        private void ChangePathClick(object sender, EventArgs e)
        {
            // The picker returns the full file path chosen, or null when cancelled.
            string path = ClientUtils.ShowDownloadFolderSelect(this, this.FilePath, this.FileName);
            if (path == null)
                return;

            FileInfo fi = new FileInfo(path);
            this.FilePath = fi.DirectoryName;
            this.FileName = fi.Name;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.lblNameCaption = new Label();
            this.lblName = new Label();
            this.lblSizeCaption = new Label();
            this.lblSize = new Label();
            this.lblPathCaption = new Label();
            this.lblPath = new Label();
            this.pnlBottom = new Panel();
            this.btnOpen = new EdgeButton();
            this.btnSave = new EdgeButton();
            this.btnChangePath = new EdgeButton();
            this.btnCancel = new EdgeButton();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new Point(12, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(376, 18);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "파일을 여시겠습니까, 저장하시겠습니까?";
            // 
            // lblNameCaption
            // 
            this.lblNameCaption.Location = new Point(12, 40);
            this.lblNameCaption.Name = "lblNameCaption";
            this.lblNameCaption.Size = new Size(70, 18);
            this.lblNameCaption.TabIndex = 1;
            this.lblNameCaption.Text = "이름:";
            // 
            // lblName
            // 
            this.lblName.AutoEllipsis = true;
            this.lblName.Font = new Font(this.Font, FontStyle.Bold);
            this.lblName.Location = new Point(84, 40);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(304, 18);
            this.lblName.TabIndex = 2;
            // 
            // lblSizeCaption
            // 
            this.lblSizeCaption.Location = new Point(12, 62);
            this.lblSizeCaption.Name = "lblSizeCaption";
            this.lblSizeCaption.Size = new Size(70, 18);
            this.lblSizeCaption.TabIndex = 3;
            this.lblSizeCaption.Text = "크기:";
            // 
            // lblSize
            // 
            this.lblSize.Location = new Point(84, 62);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new Size(304, 18);
            this.lblSize.TabIndex = 4;
            // 
            // lblPathCaption
            // 
            this.lblPathCaption.Location = new Point(12, 84);
            this.lblPathCaption.Name = "lblPathCaption";
            this.lblPathCaption.Size = new Size(70, 18);
            this.lblPathCaption.TabIndex = 5;
            this.lblPathCaption.Text = "저장 위치:";
            // 
            // lblPath
            // 
            this.lblPath.AutoEllipsis = true;
            this.lblPath.Location = new Point(84, 84);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new Size(304, 18);
            this.lblPath.TabIndex = 6;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnOpen);
            this.pnlBottom.Controls.Add(this.btnSave);
            this.pnlBottom.Controls.Add(this.btnChangePath);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(400, 44);
            this.pnlBottom.TabIndex = 7;
            // 
            // btnOpen
            // 
            this.btnOpen.BackColor = Color.White;
            this.btnOpen.FlatStyle = FlatStyle.Flat;
            this.btnOpen.Location = new Point(20, 8);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new Size(84, 28);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "열기";
            this.btnOpen.UseVisualStyleBackColor = false;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = Color.White;
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.Location = new Point(110, 8);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(84, 28);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "저장";
            this.btnSave.UseVisualStyleBackColor = false;
            // 
            // btnChangePath
            // 
            this.btnChangePath.BackColor = Color.White;
            this.btnChangePath.FlatStyle = FlatStyle.Flat;
            this.btnChangePath.Location = new Point(200, 8);
            this.btnChangePath.Name = "btnChangePath";
            this.btnChangePath.Size = new Size(84, 28);
            this.btnChangePath.TabIndex = 2;
            this.btnChangePath.Text = "위치 변경";
            this.btnChangePath.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.White;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new Point(290, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(84, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // frmFileDownloadConfirm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(400, 158);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblNameCaption);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblSizeCaption);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.lblPathCaption);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFileDownloadConfirm";
            this.ShowInTaskbar = false;
            this.Text = "frmFileDownloadConfirm";
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
