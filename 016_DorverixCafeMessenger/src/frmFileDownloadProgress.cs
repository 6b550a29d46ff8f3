/*
 * Shows the progress of downloading one message attachment and offers to run the file or open its
 * folder when it finishes. The caller must call SetData before showing the form, because OnShown
 * reads the stored message ID, names, path and length. OnShown asks the user to confirm, checks
 * the target folder or drive, builds a DownloadFileInfo and starts the download through the shared
 * transfer manager. Progress events update the title, size, speed and bar. The manager's
 * completion event, filtered by the file's unique ID, finishes the work. Dispose removes both
 * event subscriptions.
 */
using System;
using System.Windows.Forms;
using System.IO;

using DevExpress.XtraEditors;

using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.FileInfo;

namespace Dorverix.CafeMessenger
{
    internal class frmFileDownloadProgress : UxForm
    {
        #region Private Fields

        /// <summary>파일 전송 정보</summary>
        private DownloadFileInfo _fileInfo;
        /// <summary>등록 시 메시지ID</summary>
        private long _msgId;
        /// <summary>원본 파일명</summary>
        private string _originName;
        /// <summary>파일명</summary>
        private string _fileName;
        /// <summary>저장 경로</summary>
        private string _filePath;
        /// <summary>파일 크기</summary>
        private long _fileLength;
        /// <summary>실행 여부</summary>
        private bool _isRun; //(true: 다운로드가 끝나면 실행 시킨다.)

        /// <summary>상태창 대상</summary>
        private readonly String _strCompleted;

        #endregion //Private Fields

        #region Components Deginer

        private System.ComponentModel.IContainer components = null;

        private Label lblFileName;
        private ProgressBarControl progress;
        private Label lblSizeL;
        private Label lblLocationL;
        private Label lblSpeedL;
        private CheckBox chkCompleted;
        private Label lblSize;
        private Label lblLocation;
        private Label lblSpeed;
        private SimpleButton btnRun;
        private SimpleButton btnOpenFolder;
        private SimpleButton btnClose;

        #endregion //Components Deginer

        #region Private Properties

        /// <summary>파일 전송 매니저</summary>
        private static ITransmitManager FileManager
        {
            // Read from SystemLoader on every access, so InternalDispose checks it for null before
            // unsubscribing.
            get { return SystemLoader.FileManager; }
        }

        #endregion //Private Properties

        #region Constructors

        /// <summary>
        /// Localized texts are applied after InitializeComponent and overwrite the Korean designer
        /// defaults.
        /// </summary>
        public frmFileDownloadProgress()
        {
            //디자인 초기화
            InitializeComponent();

            // Pairs with ResumeLayout at the end so all the text changes are laid out once.
            SuspendLayout();

            //컨텍스트에 따라 텍스트 적용
            Icon = ResManager.GetIcon("arrow_green_down");
            Text = Localizer.GetString("Sid.Frm_DnPrg_Caption");

            lblSizeL.Text = Localizer.GetString("Sid.Frm_DnPrg_DnSize");
            lblLocationL.Text = Localizer.GetString("Sid.Frm_DnPrg_DnPath");
            lblSpeedL.Text = Localizer.GetString("Sid.Frm_DnPrg_Speed");
            chkCompleted.Text = Localizer.GetString("Sid.Frm_DnPrg_CompClose");

            btnRun.Text = Localizer.GetString("Sid.Frm_DnPrg_Run");
            btnOpenFolder.Text = Localizer.GetString("Sid.Frm_DnPrg_Folder");
            btnClose.Text = Localizer.GetString("Sid.Frm_Button_Close");

            // Appended to the caption by SetTitle while the download is in progress; readonly, so
            // it can only be set here.
            _strCompleted = Localizer.GetString("Sid.Frm_Txt_Completed");

            //이벤트 연결
            btnRun.Click += OnRunClick;
            // Both buttons start disabled in the designer and are enabled only by
            // FileDownloadCompleted.
            btnOpenFolder.Click += OnOpenFolderClick;
            btnClose.Click += OnCloseClick;

            ResumeLayout();
        }

        #endregion //Constructors

        #region Public Methods

        /// <summary>초기 데이터 셋팅</summary>
        /// <param name="msgId">메시지 ID</param>
        /// <param name="orgName">파일 원본명</param>
        /// <param name="path">다운로드 경로</param>
        /// <param name="length">파일 크기</param>
        public void SetData(long msgId, string orgName, string path, long length)
        {
            this._msgId = msgId; //메시지ID
            this._originName = orgName; //원본파일명
            // _fileName is the display and local name derived from orgName, while _originName is
            // kept unchanged as the FileName sent to the manager.
            this._fileName = CoreUtils.GetAttachFileName(orgName); //파일명
            this._filePath = path; //저장 경로
            this._fileLength = length; //파일 크기

            lblFileName.Text = _fileName; //파일명 표시
            lblLocation.Text = _filePath; //경로 표시

            // With 0 the caption reads "0% name" followed by the completed text, and the size
            // label reads "0 / N(KB)".
            SetTitle(0); //진행율 표시
            SetTransmitLength(0); //진행 수량 표시

            // Subscribes to the shared manager, so this handler sees the completion of every
            // download the manager runs; FileDownloadCompleted ignores those that are not this
            // form's file.
            FileManager.FileDownloadCompleted += new EventHandler<FileEventArgs>(FileDownloadCompleted);
        }

        #endregion //Public Methods

        #region Override Eventhadlers

        /// <summary>표시될 때</summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            //시작 여부 묻기
            DialogResult dr;

            // The confirm dialog receives a human-readable size and may return a different path
            // and name plus the run-after-download choice.
            using (var form = new frmFileDownloadConfirm() { StartPosition = FormStartPosition.CenterScreen, FileName = _fileName, FilePath=_filePath, FileSize = CoreUtils.ConvertFileLength(_fileLength) })
            {
                dr = form.ShowDialog(this);
                if (dr == DialogResult.OK)
                {
                    _isRun = form.IsRunMode;
                    // In run mode the form closes on completion anyway, so the close-when-done
                    // checkbox is locked.
                    if (_isRun) chkCompleted.Enabled = false;

                    _filePath = form.FilePath;
                    _fileName = form.FileName;
                }
            }

            //취소하면 창을 닫는다.
            if (dr != DialogResult.OK)
            {
                // Cancelling closes the form before any download or progress subscription is made.
                Close();
                return;
            }

            #region 파일 경로가 유효한지 체크

            // The path and name are checked in locals and copied to the fields only once a usable
            // location is known.
            var path = _filePath;
            var name = _fileName;
            //경로가 유효한 경로인지 확인
            var di = new DirectoryInfo(CoreUtils.ConvertFolderPath(path));

            //네트워크 경로인 경우
            if (di.Root.FullName.StartsWith(@"\\"))
            {
                //폴더가 없으면
                if (!di.Exists)
                {
                    // For a UNC path (root starting with \\) only the folder's existence is
                    // checked.
                    var msg = string.Format("{0}: {1}\r\n{2}", Localizer.GetString("Sid.Frm_DnPrg_NetPath"), path, Localizer.GetString("Sid.Frm_DnPrg_PathNotFound"));
                    var caption = Localizer.GetString("Sid.Frm_DnPrg_FileDown");

                    dr = MessageBox.Show(msg, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                    //경로를 새로 지정해 줌
                    if (dr == DialogResult.OK)
                    {
                        // A null result means the user cancelled the folder picker. The form then
                        // stays open without starting a download; otherwise the returned full path
                        // is split into folder and file name.
                        path = ClientUtils.ShowDownloadFolderSelect(this.Owner, path, name);
                        if (path == null) return;

                        var fi = new FileInfo(path);
                        path = fi.DirectoryName;
                        name = fi.Name;

                    }
                    else
                    {
                        return; //작업 중단
                    }
                }
            }
            else
            {
                //드라이브 정보
                var diInfo = new DriveInfo(di.Root.Name);
                //상태가 유효하지 않으면
                if (!diInfo.IsReady)
                {
                    // For a local root only drive readiness is checked (for example a drive with
                    // no media); a missing folder on a ready drive is not caught here.
                    var msg = string.Format("{0}: {1}\r\n{2}", Localizer.GetString("Sid.Frm_DnPrg_Path"), path, Localizer.GetString("Sid.Frm_DnPrg_PathNotFound"));
                    var caption = Localizer.GetString("Sid.Frm_DnPrg_FileDown");

                    dr = MessageBox.Show(msg, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                    //경로를 새로 지정해 줌
                    if (dr == DialogResult.OK)
                    {
                        path = ClientUtils.ShowDownloadFolderSelect(this.Owner, path, name);
                        if (path == null) return;

                        var fi = new FileInfo(path);
                        path = fi.DirectoryName;
                        name = fi.Name;
                    }
                    else
                    {
                        return; //작업 중단
                    }
                }
            }

            // Reached only when the original location passed its check or a new one was picked; a
            // newly picked path is not checked again.
            _filePath = path;
            _fileName = name;
            lblFileName.Text = _fileName;
            lblLocation.Text = _filePath;
            #endregion //경로 체크

            //다운로드 시작

            //파일 정보
            _fileInfo = new DownloadFileInfo(FileDestType.Message)
            {
                FileName = _originName,
                LocalFileName = _fileName,
                LocalPath = _filePath,
                TransType = FileTransType.Base,
                Length = _fileLength,
                Index = 0,
                ExpectedLength = _fileLength
            };

            //진행율 표시
            _fileInfo.Progressed += new EventHandler<ProgressInfoEventArgs>(Transmit_Progressed);

            //다운로드 시도
            var dest = new FileDestInfo(FileDestType.Message) { MessageID = _msgId };
            // The message ID in dest identifies the source, and the single-element array carries
            // the file. Progressed is subscribed first so the earliest progress reports are not
            // missed.
            FileManager.DownloadFromMessage(dest, new DownloadFileInfo[] { _fileInfo });
        }

        #endregion //Override Eventhadlers

        #region Override Methods

        /// <summary>내부 자원 정리 작업</summary>
        private void InternalDispose()
        {
            // The icon came from ResManager.GetIcon in the constructor and is released here.
            if (this.Icon != null) { this.Icon.Dispose(); this.Icon = null; }

            //파일 전송 매니저 리스너 정리
            if (FileManager != null) { FileManager.FileDownloadCompleted -= new EventHandler<FileEventArgs>(FileDownloadCompleted); }
            // Removing with a new delegate works because delegates compare equal by target and
            // method.
            if (_fileInfo != null) { _fileInfo.Progressed -= new EventHandler<ProgressInfoEventArgs>(Transmit_Progressed); }
        }

        #endregion //Override Methods

        #region Private Methods

        /// <summary>다운로드 완료율 표시</summary>
        /// <param name="percent"></param>
        private void SetTitle(int percent)
        {
            //다운로드 완료
            if (percent == 100)
            {
                // At exactly 100 the caption switches to the localized completion text instead of
                // a percentage.
                Text = Localizer.GetString("Sid.Frm_DnPrg_DnComp");
            }
            else
            {
                // For example, 42 gives "42% report.pdf" followed by the completed text.
                Text = string.Format("{0}% {1} {2}", percent, _fileName, _strCompleted);
            }
        }

        /// <summary>전송 데이터 수량 표시</summary>
        /// <param name="length">전송 길이</param>
        private void SetTransmitLength(long length)
        {
            // Integer division truncates. For example, 1,500,000 bytes shows as 1,464 KB, and
            // anything under 1,024 bytes shows as 0.
            lblSize.Text = String.Format("{0:#,##0} / {1:#,##0}(KB)", length / 1024, _fileLength / 1024);
        }

        #endregion //Private Methods

        #region Eventhandlers

        /// <summary>전송 진행 사항 변경 통보 이벤트</summary>
        private void Transmit_Progressed(object sender, ProgressInfoEventArgs e)
        {
            // Progress may be reported off the UI thread. Invoke re-enters this same handler on
            // the UI thread and waits for it.
            if (this.InvokeRequired)
            {
                Invoke(new EventHandler<ProgressInfoEventArgs>(Transmit_Progressed), new object[] { sender, e });
                return;
            }

            SetTitle(e.Progress.Percent);
            SetTransmitLength(e.Progress.TransmitLength);

            // Speed is divided by 1024 with truncation, so 204800 shows "200 KB/S".
            lblSpeed.Text = String.Format("{0:#,##0} KB/S", e.Progress.Speed / 1024);

            // The bar's range is 0 to 100 from the designer, so Percent maps directly to it.
            progress.EditValue = e.Progress.Percent;
        }

        /// <summary>파일 다운로드 완료 이벤트</summary>
        private void FileDownloadCompleted(object sender, FileEventArgs e)
        {
            // The ID filter runs before Invoke, so completions of other downloads are never
            // marshalled. _fileInfo is null if the download was never started.
            if (_fileInfo == null || _fileInfo.UniqueId != e.UniqueID) return; //정보가 없거나, 대상이 아니면 실행하지 않는다.
            if (this.InvokeRequired)
            {
                Invoke(new EventHandler<FileEventArgs>(FileDownloadCompleted), new object[] { sender, e });
                return;
            }

            //이벤트 정리
            _fileInfo.Progressed -= new EventHandler<ProgressInfoEventArgs>(Transmit_Progressed);
            // Both handlers are removed so later events no longer reach this form.
            FileManager.FileDownloadCompleted -= new EventHandler<FileEventArgs>(FileDownloadCompleted);

            var cfi = e.Tag as DownloadFileInfo; //작업 파일
            // Shows the full expected size, so the label ends at the total even if the last
            // progress report was lower.
            if (cfi != null) SetTransmitLength(cfi.ExpectedLength); //수량 표시

            // Forced to 100 because the last progress event may not have reached 100.
            progress.EditValue = 100; //100%로 지정한다.
            SetTitle(100);

            //다운로드 이벤트 종료
            if (_isRun) OnRunClick(this, EventArgs.Empty);
            else
            {
                btnRun.Enabled = true;
                btnOpenFolder.Enabled = true;
            }
            
            // Closes in run mode or when the user ticked the close-when-done checkbox; otherwise
            // the form stays open with the buttons enabled.
            if (_isRun || chkCompleted.Checked) Close();
        }

        /// <summary>실행 버튼 클릭-파일을 받은 후에만 실행해야 함</summary>
        private void OnRunClick(object sender, EventArgs e)
        {
            if (_fileInfo == null) return;
            // Uses LocalSavedName, the name recorded on the file info, joined to LocalPath with a
            // backslash.
            CommonActionHandler.CallRunProcess(this, _fileInfo.LocalPath + "\\" + _fileInfo.LocalSavedName);
        }

        /// <summary>폴더 열기 버튼 클릭</summary>
        private void OnOpenFolderClick(object sender, EventArgs e)
        {
            // _filePath holds the location confirmed or chosen in OnShown.
            CommonActionHandler.CallOpenFolder(this, _filePath);
        }

        /// <summary>Close 버튼 클릭</summary>
        private void OnCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        #endregion //Eventhandlers

        #region Auto-Genarated Codes
        /// <summary> 사용 중인 모든 리소스를 정리합니다.</summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            //정리 작업
            InternalDispose();

            // InternalDispose runs before this check, so event cleanup happens whatever the
            // disposing flag is.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 이 메서드의 내용을
        /// 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFileName = new System.Windows.Forms.Label();
            this.progress = new DevExpress.XtraEditors.ProgressBarControl();
            this.lblSizeL = new System.Windows.Forms.Label();
            this.lblLocationL = new System.Windows.Forms.Label();
            this.lblSpeedL = new System.Windows.Forms.Label();
            this.chkCompleted = new System.Windows.Forms.CheckBox();
            this.lblSize = new System.Windows.Forms.Label();
            this.lblLocation = new System.Windows.Forms.Label();
            this.lblSpeed = new System.Windows.Forms.Label();
            this.btnRun = new DevExpress.XtraEditors.SimpleButton();
            this.btnOpenFolder = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(15, 25);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(61, 15);
            this.lblFileName.TabIndex = 1;
            this.lblFileName.Text = "File Name";
            // 
            // progress
            // 
            this.progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progress.Location = new System.Drawing.Point(15, 50);
            this.progress.Name = "progress";
            this.progress.Properties.Maximum = 100;
            this.progress.Properties.Minimum = 0;
            this.progress.Size = new System.Drawing.Size(374, 10);
            this.progress.EditValue = 0;
            // 
            // lblSizeL
            // 
            this.lblSizeL.AutoSize = true;
            this.lblSizeL.Location = new System.Drawing.Point(15, 70);
            this.lblSizeL.Name = "lblSizeL";
            this.lblSizeL.Size = new System.Drawing.Size(58, 15);
            this.lblSizeL.TabIndex = 3;
            this.lblSizeL.Text = "다운로드:";
            // 
            // lblLocationL
            // 
            this.lblLocationL.AutoSize = true;
            this.lblLocationL.Location = new System.Drawing.Point(15, 95);
            this.lblLocationL.Name = "lblLocationL";
            this.lblLocationL.Size = new System.Drawing.Size(86, 15);
            this.lblLocationL.TabIndex = 5;
            this.lblLocationL.Text = "다운로드 위치:";
            // 
            // lblSpeedL
            // 
            this.lblSpeedL.AutoSize = true;
            this.lblSpeedL.Location = new System.Drawing.Point(15, 120);
            this.lblSpeedL.Name = "lblSpeedL";
            this.lblSpeedL.Size = new System.Drawing.Size(62, 15);
            this.lblSpeedL.TabIndex = 7;
            this.lblSpeedL.Text = "전송 속도:";
            // 
            // chkCompleted
            // 
            this.chkCompleted.AutoSize = true;
            this.chkCompleted.Location = new System.Drawing.Point(18, 145);
            this.chkCompleted.Name = "chkCompleted";
            this.chkCompleted.Size = new System.Drawing.Size(266, 19);
            this.chkCompleted.TabIndex = 9;
            this.chkCompleted.Text = "다운로드가 완료되면 이 대화 상자를 닫음(&C)";
            this.chkCompleted.UseVisualStyleBackColor = false;
            // 
            // lblSize
            // 
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point(110, 70);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(14, 15);
            this.lblSize.TabIndex = 4;
            this.lblSize.Text = "0";
            // 
            // lblLocation
            // 
            this.lblLocation.AutoEllipsis = true;
            this.lblLocation.AutoSize = true;
            this.lblLocation.Location = new System.Drawing.Point(110, 95);
            this.lblLocation.MaximumSize = new System.Drawing.Size(285, 20);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(53, 15);
            this.lblLocation.TabIndex = 6;
            this.lblLocation.Text = "Location";
            // 
            // lblSpeed
            // 
            this.lblSpeed.AutoSize = true;
            this.lblSpeed.Location = new System.Drawing.Point(110, 120);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(14, 15);
            this.lblSpeed.TabIndex = 8;
            this.lblSpeed.Text = "0";
            // 
            // btnRun
            // 
            this.btnRun.Enabled = false;
            this.btnRun.Location = new System.Drawing.Point(104, 176);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(90, 27);
            this.btnRun.TabIndex = 11;
            this.btnRun.Text = "실행(&R)";
            // 
            // btnOpenFolder
            // 
            this.btnOpenFolder.Enabled = false;
            this.btnOpenFolder.Location = new System.Drawing.Point(200, 176);
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.Size = new System.Drawing.Size(90, 27);
            this.btnOpenFolder.TabIndex = 12;
            this.btnOpenFolder.Text = "폴더 열기(&F)";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(296, 176);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 27);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "닫기";
            // 
            // frmFileDownloadProgress
            // 
            this.Appearance.Font = new System.Drawing.Font("맑은 고딕", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(404, 222);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOpenFolder);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.lblSpeed);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.chkCompleted);
            this.Controls.Add(this.lblSizeL);
            this.Controls.Add(this.lblLocationL);
            this.Controls.Add(this.lblSpeedL);
            this.Controls.Add(this.progress);
            this.Controls.Add(this.lblFileName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmFileDownloadProgress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "파일 다운로드 상태";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion //Auto-Genarated Codes
    }
}
