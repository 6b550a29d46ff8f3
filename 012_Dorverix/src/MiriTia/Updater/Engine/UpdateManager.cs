/*
 * Runs an update pipeline for an installed application. It downloads a version-named archive,
 * optionally verifies its checksum, extracts it to a temp folder, zips a backup of the application
 * folder, stops executables running from that folder, copies the extracted files over it, then
 * removes the temp folders and opens a readme. Each step runs as a thread-pool work item, sets
 * Status when it starts and when it finishes, and calls InternalGoNextProcess, whose NextProcess
 * switch maps the finished status to the next step. In manual mode, or when Status reaches
 * PauseStatus, the chain halts until the caller calls GoNextProcess. Failures go through
 * OnUpdateException, which sets a flag that makes later NextProcess and UpdateStart calls report
 * an error instead of moving on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Permissions;
using System.Xml.XPath;
using System.Xml.Schema;
using Dorverix.MiriTia.Updater.FileChecksum;
using Dorverix.MiriTia.Updater.Properties;

using ZipUtil = Dorverix.MiriTia.ZipUtil;

namespace Dorverix.MiriTia.Updater.Engine
{
    /// <summary>
    /// 업데이트를 관리하는 업데이트 관리자
    /// </summary>
    internal partial class UpdateManager
    {
        #region {CONSTANTS}
        /// <summary>
        /// 1000 * 3 * 60 = 180000 ms, three minutes. ProcessKill waits this long for each killed
        /// process to exit before giving up on it.
        /// </summary>
        private const int WaitingTime = 1000 * 3 * 60;
        private const int RetryMaxCount = 5;
        #endregion


        #region {VARIABLES}
        /// <summary>
        /// Number of download attempts allowed in one run. A checksum mismatch loops back to the
        /// download step, so this bounds that loop: attempts 1 to 5 proceed and the 6th reports an
        /// error.
        /// </summary>
        private readonly int MaxReDownloadCnt = 5;
        /// <summary>
        /// Full path of the downloaded archive, DownloadTempDirectory + "\" + the version-based
        /// file name. It is set only by a constructor that gets past its checks; otherwise it stays
        /// empty.
        /// </summary>
        private readonly string _updFileLocalName = String.Empty;
        
        /// <summary>
        /// Version and application path taken from the constructor arguments. The application path
        /// decides the patch target folder and the backup source folder.
        /// </summary>
        private readonly string _updVersion = String.Empty;
        private readonly string _updApplication = String.Empty;

        /// <summary>
        /// Counts download attempts in the current run. StartUpdateProc resets it and
        /// DownloadUpdateFile increments it before each try.
        /// </summary>
        private int _redownloadCnt = 0;

        /// <summary>
        /// Sticky failure flag, set by OnUpdateException. While it is true, UpdateStart and
        /// NextProcess report Exception_CanNotStart instead of running a step.
        /// </summary>
        private bool _updateFail = false;
        /// <summary>
        /// 업데이트 진행 상태 구분 상수
        /// </summary>
        private UpdateStatus _updStatus = UpdateStatus.Update;
        /// <summary>
        /// 압축 프로그램(ICSharpZipLib)
        /// </summary>
        ZipUtil.Zip.FastZip _zipCompresser;
        /// <summary>
        /// 업데이트 패치 경로
        /// </summary>
        private string _patchedPath = String.Empty;
        /// <summary>
        /// 업데이트 실행파일 경로
        /// </summary>
        private string _updateAppPath = String.Empty;
        /// <summary>
        /// Archive source, either an http(s) address or a local file path turned into a Uri. It
        /// stays null when the constructor exits early or when GetUpdateFileDownloadUri fails.
        /// </summary>
        private readonly System.Uri _updFileDownloadUri = null;

        /// <summary>
        /// 오토 업데이트 여부
        /// </summary>
        private bool _isAutoUpdate = false;
        /// <summary>
        /// 솔루션 전체 업데이트 시 performConfiguration에 의하여 솔루션 업데트이 요구되는 상태인지
        /// </summary>
        private bool _requireUpdAppUpdate = false;
        /// <summary>
        /// 실행 시 발생한 오류
        /// </summary>
        private Exception _innerException;
        /// <summary>
        /// 업데이트 완료 후 확인해야하는 리드미 파일명
        /// </summary>
        private string _readMeFileName = String.Empty;
        /// <summary>
        /// 일시정지 된 상태 (정지 될 상태)
        /// </summary>
        private UpdateStatus _pauseStatus;

        /// <summary>
        /// True while the chain is halted at PauseStatus. InternalGoNextProcess checks it to stop
        /// automatic progress, and GoNextProcess checks it to allow a manual resume while in auto
        /// mode.
        /// </summary>
        private bool _IsPause = false;

        /// <summary>
        /// Null when the obsolete constructor is used. In that case the start banner is not logged
        /// and the checksum step passes without verifying.
        /// </summary>
        private UpdateInfo _updateInfo;
        #endregion

        #region {EVENTS}

        #region {ChangeStatus}
        /// <summary>
        /// 업데이트 상태가 변경될 때 발생하는 이벤트
        /// </summary>
        public event EventHandler<ChangeStatusEvArgs> ChangeStatus;
        /// <summary>
        /// 업데이트 상태 변경 이벤트를 실행하는 메서드
        /// </summary>
        private void OnChangeStatus()
        {
            // The whole status value, class and detail bits together, is compared with
            // PauseStatus. Reaching it raises a pause. The first status change after a pause
            // raises a resume, which happens when a resumed step sets its Begin status.
            if(_pauseStatus == _updStatus)
            {
                OnUpdatePause(true);
            }
            else if(_IsPause)
            {
                OnUpdatePause(false);
            }

            // ChangeStatus is raised after the pause event, on whatever thread set the status.
            // That is usually a thread-pool or download callback thread, so UI subscribers must
            // marshal to their own thread.
            if (ChangeStatus != null)
                ChangeStatus(this, new ChangeStatusEvArgs(_updStatus));
        }
        #endregion

        #region {OnProgress}
	
        /// <summary>
        /// 진행도 변경 시 발생하는 이벤트
        /// </summary>
        public event EventHandler<UpdateProgressEvArgs> UpdateProgress;
        /// <summary>
        /// 진행도 변경 시 이벤트를 발생시키는 메서드
        /// </summary>
        /// <param name="targetName">처리되는 항목의 명칭</param>
        /// <param name="curValue">진행도 현재 값</param>
        /// <param name="maxValue">진행도 최대 값</param>
        private void OnUpdateProgress(string targetName, long curValue, long maxValue)
        {
            // The arguments carry the current status so a listener can tell which stage the
            // numbers belong to: bytes for a download, zip counts for extract and backup, file
            // sizes or 0 to 100 during patching.
            if (UpdateProgress != null)
            {
                UpdateProgressEvArgs progress = new UpdateProgressEvArgs(_updStatus);
                progress.SetProgressValue(targetName, curValue, maxValue);
                UpdateProgress(this, progress);
            }
        }

        #endregion

        #region {UpdateException}

        /// <summary>
        /// 업데이트 중 예외 발생 시 발생하는 이벤트
        /// </summary>
        public event EventHandler<UpdateExceptionEvArgs> UpdateException;
        /// <summary>
        /// 예외 발생 시 이벤트를 발생시킨다.
        /// </summary>
        /// <param name="message">예외설명</param>
        /// <param name="ex">예외</param>
        private void OnUpdateException(string message, Exception ex)
        {
            // Every failure path in the class ends here. The flag is set before listeners are
            // notified, so a handler that restarts the update will still be refused.
            LogWriter.Err("UpdateManager.OnUpdateException Exception :{0} {1}", message, ex);
            _updateFail = true;
            if (UpdateException != null)
            {
                UpdateException(this, new UpdateExceptionEvArgs(message, ex));
            }
            else
            {
                // With no subscriber, the exception is kept so that UpdateStart can pass it on
                // later. Constructor failures always land here, because no handler can be attached
                // before the constructor returns.
                _innerException = ex;
            }
        }
        #endregion

        #region {UpdatePause}
        public event EventHandler<UpdatePauseEvArgs> UpdatePause;

        /// <summary>
        /// Records the pause state before raising the event, so handlers that read it get the new
        /// value.
        /// </summary>
        private void OnUpdatePause(bool isPause)
        {
            _IsPause = isPause;
            if (UpdatePause != null)
            {
                UpdatePause(this, new UpdatePauseEvArgs(Status, _IsPause));
            }
        }

        #endregion

        #endregion

        #region {PROPERTIES}
	
        /// <summary>
        /// Every assignment raises ChangeStatus and runs the pause check in OnChangeStatus, even
        /// when the value does not change. Step methods rely on this to report each transition.
        /// </summary>
        internal UpdateStatus Status
        {
            get { return _updStatus; }
            private set
            {
                _updStatus = value;
                OnChangeStatus();
            }
        }
        /// <summary>
        /// 업데이트 진행 순서를 의미
        /// </summary>
        internal UpdateStatus DetailStatus
        {
            // Keeps only the low byte of the status, which is the stage detail such as Begin,
            // Progressing or Complete, and discards the step class held in the high byte.
            get { return (UpdateStatus)Enum.Parse(typeof(UpdateStatus), ((int)_updStatus & 0x00FF).ToString()); }
            private set
            {
                // Combines the high byte of the current status with the low byte of the new value.
                // For example, a current value of 0x0201 set to detail 0x0002 becomes 0x0202, so
                // only the detail changes and the step class is kept.
                UpdateStatus statusClass = (UpdateStatus)((int)_updStatus & 0xFF00);
                UpdateStatus statusDetail = (UpdateStatus)((int)value & 0x00FF);

                _updStatus = (UpdateStatus)Enum.Parse(typeof(UpdateStatus), (statusClass | statusDetail).ToString()); ;

                OnChangeStatus();

            }
        }
        /// <summary>
        /// 일시정지 된 상태(정지 될 상태)
        /// </summary>
        public UpdateStatus PauseStatus
        {
            get { return _pauseStatus; }
            set { _pauseStatus = value; }
        }
        /// <summary>
        /// 업데이트가 적용된 폴더
        /// </summary>
        public string PatchedPath
        {
            get { return _patchedPath; }
        }
        /// <summary>
        /// 업데이트 완료 후 실행해야 할 Readme 파일 명
        /// </summary>
        public string ReadMeFileName
        {
            get { return _readMeFileName; }
            set { _readMeFileName = value; }
        }
        /// <summary>
        /// 업데이트 프로그램 업데이트 실행 여부
        /// </summary>
        public bool RequireUpdAppUpdate
        {
            get { return _requireUpdAppUpdate; }
            set { _requireUpdAppUpdate = value; }
        }
        /// <summary>
        /// 업데이트 프로그램 업데이트를 필요로 하는 경우, 업데이트 프로그램 실행 경로 반환
        /// </summary>
        public string UpdateAppPath
        {
            get
            {
                // Returns a path only after patching flagged that the running executable's own
                // file was replaced. Otherwise it returns an empty string, so callers can test for
                // "" instead of null.
                if (_requireUpdAppUpdate && _updateAppPath != null && _updateAppPath.Length > 0)
                    return _updateAppPath;
                else
                    return "";
            }
        }
        #endregion

        #region {CONSTRUCT & DESTRUCT}
        /// <summary>
        /// Performs the same checks and setup as the UpdateInfo constructor but takes loose
        /// arguments. Without an UpdateInfo no checksum is available, so the verify step always
        /// passes.
        /// </summary>
        [Obsolete("업데이트 정보을 정보클래스를 통하여 받는다.")]
        public UpdateManager(string updServer, string updVersion, string updApplication, bool auto)
        {
            // A failed check returns at once and leaves the readonly fields empty and the zip
            // helper null. The failure flag then makes UpdateStart refuse to run.
            if (IsStringEmpty(updVersion))
            {
                OnUpdateException(Properties.Resources.Exception_unknownVersion, new Exception(Properties.Resources.Exception_unknownVersion));
                return;
            }

            if (updApplication == null || !File.Exists(updApplication))
            {
                OnUpdateException(GetMessage(Properties.Resources.Exception_FileNotFound, updApplication), new FileNotFoundException(GetMessage(Properties.Resources.Exception_FileNotFound, updApplication), updApplication != null ? updApplication : ""));
                return;
            }

            this._updVersion = updVersion;
            this._updApplication = updApplication;
            this._isAutoUpdate = auto;


            // The archive name comes from the version alone. The same name is used on the server
            // side and in the local temp folder.
            string downloadFileName = UpdateConstants.GetUpdCompFileName(updVersion);
            this._updFileDownloadUri = GetUpdateFileDownloadUri(updServer + "/" + downloadFileName);
            this._updFileLocalName = UpdateConstants.DownloadTempDirectory + @"\" + downloadFileName;

            // The zip helper is shared by extraction and backup, and both report progress through
            // ZipCompresser_Progress.
            ZipUtil.Zip.FastZipEvents zipEvents = new ZipUtil.Zip.FastZipEvents();
            zipEvents.Progress = new ZipUtil.Core.ProgressHandler(this.ZipCompresser_Progress);
            _zipCompresser = new ZipUtil.Zip.FastZip(zipEvents);
        }

        public UpdateManager(UpdateInfo updInfo)
        {
            _updateInfo = updInfo;
            // Reported through OnUpdateException, so the failure surfaces later when UpdateStart
            // is called.
            if (_updateInfo == null)
            {
                string strErrMsg = GetMessage("Update Info Empty");
                OnUpdateException(strErrMsg, new Exception(Environment.StackTrace));
                return;
            }
            
            if (IsStringEmpty(_updateInfo.UpdVersion))
            {
                OnUpdateException(Properties.Resources.Exception_unknownVersion, new Exception(Properties.Resources.Exception_unknownVersion));
                return;
            }

            // The application file must exist, because its folder becomes the patch target and the
            // backup source, and its version names the backup archive.
            if (_updateInfo.UpdateApplication == null || !File.Exists(_updateInfo.UpdateApplication))
            {
                OnUpdateException(GetMessage(Properties.Resources.Exception_FileNotFound, _updateInfo.UpdateApplication), new FileNotFoundException(GetMessage(Properties.Resources.Exception_FileNotFound, _updateInfo.UpdateApplication), _updateInfo.UpdateApplication != null ? _updateInfo.UpdateApplication : ""));
                return;
            }

            this._updVersion = _updateInfo.UpdVersion;
            this._updApplication = _updateInfo.UpdateApplication;
            this._isAutoUpdate = _updateInfo.IsAutoUpdate;


            // The address is server URL + "/" + archive name. If building the Uri fails,
            // GetUpdateFileDownloadUri has already flagged the failure, while the local name is
            // still set.
            string downloadFileName = UpdateConstants.GetUpdCompFileName(_updateInfo.UpdVersion);
            this._updFileDownloadUri = GetUpdateFileDownloadUri(_updateInfo.ServerUrl + "/" + downloadFileName);
            this._updFileLocalName = UpdateConstants.DownloadTempDirectory + @"\" + downloadFileName;

            ZipUtil.Zip.FastZipEvents zipEvents = new ZipUtil.Zip.FastZipEvents();
            zipEvents.Progress = new ZipUtil.Core.ProgressHandler(this.ZipCompresser_Progress);
            _zipCompresser = new ZipUtil.Zip.FastZip(zipEvents);
        }
        #endregion
        #region {METHODS}
        /// <summary>
        /// Turns a full archive address into a Uri. Addresses starting with "http" are used as they
        /// are. Anything else is treated as a local file, which must already exist. Any failure is
        /// reported and null is returned.
        /// </summary>
        private Uri GetUpdateFileDownloadUri(string strUpdServer)
        {
            Uri downloadUrl = null;
            try
            {
                if (strUpdServer.StartsWith("http"))
                {
                    String downloadFileName = UpdateConstants.GetUpdCompFileName(_updVersion);
                    downloadUrl = new Uri(strUpdServer);
                }
                else
                {
                    // A missing local archive is thrown inside the try block, so it goes through
                    // the same catch and is reported with the Exception_UnknownServer message.
                    if (!File.Exists(strUpdServer))
                    {
                        throw new FileNotFoundException(GetMessage(Properties.Resources.Exception_FileNotFound, strUpdServer), strUpdServer);
                    }

                    GetServerPath(strUpdServer);
                    downloadUrl = new Uri(strUpdServer);
                }
                return downloadUrl;
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. The caller receives null and the failure flag,
                // which stops the pipeline at UpdateStart.
                string strErrMsg = GetMessage(Properties.Resources.Exception_UnknownServer, strUpdServer);
                OnUpdateException(strErrMsg, ex);
            }
            return downloadUrl;
        }

        /// <summary>
        /// Treats null and "" alike. Whitespace-only text counts as non-empty.
        /// </summary>
        private bool IsStringEmpty(string str)
        {
            if (str != null && str.Length > 0)
                return false;
            else
                return true;
        }
        // int형식으로 format되는 자리가 있어서 별도의 포맷처리메서드를 둔다.
        // 예에 The process cannot access the file {0}.  같이 형식 스트링에 리소스값을 넣어야 할 경우 사용
        private string GetMessage(string strFormat, params object[] msgArgs)
        {
            // If formatting throws, for example when the format needs more arguments than were
            // given, the result is an empty string instead of an exception. With no placeholders,
            // the format text comes back unchanged.
            string strFormatReturn = string.Empty;
            try
            {
                strFormatReturn = string.Format(strFormat, msgArgs);
            }
            catch
            {
            }
            return strFormatReturn;
        }
        #region {UPDATE}
        /// <summary>
        /// Entry point for a run. Constructor failures are reported here through
        /// Exception_CanNotStart together with the stored inner exception.
        /// </summary>
        public void UpdateStart()
        {
            if (_updateFail)
            {
                OnUpdateException(Properties.Resources.Exception_CanNotStart, _innerException);
                return;
            }

            StartUpdateProc();
        }

        private void StartUpdateProc()
        {
            // Setting this status is what makes NextProcess choose the download step. Checksum
            // mismatches also return the chain to this status.
            Status = UpdateStatus.Update | UpdateStatus.Process_Begin;

            if (_updateInfo != null)
            {
                string strLogMessage = Environment.NewLine + @"=====================================================================================================" + Environment.NewLine +
                    @"=======================================    Update Start !!    =======================================" + Environment.NewLine +
                    @"== Version: {0} " + Environment.NewLine +
                    @"== Upd App: {1} " + Environment.NewLine +
                    @"=====================================================================================================";
                LogWriter.Info(string.Format(strLogMessage, _updateInfo.UpdVersion, _updateInfo.UpdateApplication));
            }

            _redownloadCnt = 0; // 재시작시 재다운로드 카운트 초기화
            
            // In manual mode this returns without doing anything. The caller must then call
            // GoNextProcess to start the download.
            InternalGoNextProcess();
        }

        /// <summary>
        /// Does not cancel a running step. It sets the failure flag, so the chain stops at the next
        /// NextProcess call, which then reports again.
        /// </summary>
        public void UpdateStop()
        {
            OnUpdateException(Properties.Resources.Exception_UserStop, new Exception(Properties.Resources.Exception_UserStop));
        }

        /// <summary>
        /// Lets the caller drive one step, or resume after a pause. It is ignored while an
        /// automatic chain is running unpaused. Passing true switches to automatic mode, so later
        /// steps continue on their own.
        /// </summary>
        public void GoNextProcess(bool autoProc)
        {
            if (_isAutoUpdate && !_IsPause)
            {
                return;
            }

            _isAutoUpdate = autoProc;
            NextProcess();
        }

        //직접 업데이트 실행 처리 가능하도록 별도 처리로 분리
        private void InternalGoNextProcess()
        {
            // Called at the end of each step. It continues only in automatic mode when not paused,
            // which is how PauseStatus and manual mode hold the pipeline.
            if (!_isAutoUpdate || _IsPause)
            {
                return;
            }

            NextProcess();
        }
        private void NextProcess()
        {
            // Stops the chain once any earlier step has failed. This includes per-file patch
            // errors, which do not abort the patch loop themselves.
            if (_updateFail)
            {
                OnUpdateException(Properties.Resources.Exception_CanNotStart, _innerException);
                return;
            }
            // Dispatches on the whole status. Only Begin of the overall update and the Complete of
            // each step map to work. Progressing or Begin states of inner steps fall to default
            // and do nothing.
            switch (Status)
            {
                case UpdateStatus.Update | UpdateStatus.Process_Begin:
                    LogWriter.Info("-- DownloadUpdateFile Start!");
                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(DownloadUpdateFile));
                    break;
                // Each case queues exactly one step on the thread pool. That step sets its own
                // Begin status on its worker thread, so this method returns at once.
                case UpdateStatus.FileDownload | UpdateStatus.Process_Complete:
                    LogWriter.Info("-- UpdateFileChecksumVerify Start!");
                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateFileChecksumVerify));
                    break;
                case UpdateStatus.FileChecksumVerify | UpdateStatus.Process_Complete:
                    LogWriter.Info("-- ExtractUpdateCompFile Start!");
                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(ExtractUpdateCompFile));
                    break;
                case UpdateStatus.ZipExtract | UpdateStatus.Process_Complete:
                    LogWriter.Info("-- BackupCurrentAppFiles Start!");
                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(BackupCurrentAppFiles));
                    break;
                case UpdateStatus.Backup | UpdateStatus.Process_Complete:
                    LogWriter.Info("-- PatchUpdateFiles Start!");
                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(PatchUpdateFiles));
                    break;
                case UpdateStatus.FilePatch | UpdateStatus.Process_Complete:
                    LogWriter.Info("-- UpdateProcessComplete Start!");
                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateProcessComplete));
                    break;
                // End of the chain. Nothing is queued, so further GoNextProcess calls only log
                // again.
                case UpdateStatus.Update | UpdateStatus.Process_Complete:
                    LogWriter.Info("-- CompleteUpdate!");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens the readme from the folder that was patched. It is skipped when no name is set or
        /// the file is missing, and launch failures are ignored so they cannot fail a finished
        /// update.
        /// </summary>
        private void ShowReadMeFile()
        {
            if (!IsStringEmpty(_readMeFileName) && File.Exists(_patchedPath + @"\" + _readMeFileName))
            {
                try
                {
                    Process.Start("notepad", _patchedPath + @"\" + _readMeFileName);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Temp folders are removed before the final status is set. Listeners that see Update plus
        /// Process_Complete therefore find the cleanup already done, and the readme has already
        /// been launched.
        /// </summary>
        private void UpdateProcessComplete(object target)
        {
			RemoveTempDirectory();
			ShowReadMeFile();

			Status = UpdateStatus.Update | UpdateStatus.Process_Complete;
			InternalGoNextProcess();
        }

        /// <summary>
        /// Starts the download without waiting for it. The chain continues from
        /// web_DownloadFileCompleted, not from this method.
        /// </summary>
        private void DownloadUpdateFile(object target)
        {
            Status = UpdateStatus.FileDownload | UpdateStatus.Process_Begin;

            // Counted before the attempt. With the limit of 5, the sixth call in one run reports
            // failure instead of downloading.
            _redownloadCnt++;
            if (_redownloadCnt > MaxReDownloadCnt)
            {
                string strErrMsg = GetMessage("UpdateManager.DownloadUpdateFile; UpdateFile Download Fail! retry count:{0} [{1}]", _redownloadCnt, _updFileDownloadUri.AbsolutePath);
                OnUpdateException(strErrMsg, new Exception(strErrMsg));
                return;
            }
            {
                // A new WebClient is created for each attempt. Because it is started from a
                // thread-pool thread, its progress and completion handlers also run on pool
                // threads.
                WebClient web = new WebClient();
                web.DownloadProgressChanged += new DownloadProgressChangedEventHandler(web_DownloadProgressChanged);
                web.DownloadFileCompleted += new AsyncCompletedEventHandler(web_DownloadFileCompleted);

                try
                {
                    if (!Directory.Exists(UpdateConstants.DownloadTempDirectory))
                    {
                        Directory.CreateDirectory(UpdateConstants.DownloadTempDirectory);
                    }
                    // Any earlier archive is deleted first, so a failed or cancelled attempt
                    // cannot leave a partial file that a later step would read.
                    if (File.Exists(_updFileLocalName))
                    {
                        File.Delete(_updFileLocalName);
                    }

                    LogWriter.Info("UpdateManager.DownloadUpdateFile TryCnt:{2} url: {0} localDn: {1}",_updFileDownloadUri, _updFileLocalName, _redownloadCnt);

                    // Only errors thrown while starting go to the catch below. Transfer errors
                    // arrive in web_DownloadFileCompleted through e.Error.
                    web.DownloadFileAsync(_updFileDownloadUri, _updFileLocalName);
                }
                 
                catch (Exception ex)
                {
                    string strErrMsg = GetMessage(Properties.Resources.Exception_FileDownloadKnownErr, _updFileDownloadUri.AbsolutePath);
                    OnUpdateException(strErrMsg, ex);
                }
            }
        }

        /// <summary>
        /// The download counts as good only when it was neither cancelled nor failed. Otherwise the
        /// step fails without another attempt, because retries happen only through checksum
        /// mismatches.
        /// </summary>
        private  void web_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Error == null)
            {
                LogWriter.Info("UpdateManager.web_DownloadFileCompleted");
                Status = UpdateStatus.FileDownload | UpdateStatus.Process_Complete;
                InternalGoNextProcess();
            }
            else
            {
                OnUpdateException(GetMessage(Properties.Resources.FileUpdate_FileDownloadcancelled, _updFileLocalName), e.Error);
            }
        }
        private void web_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
			// Progress and completion reach the thread pool as separate work items, so a late
			// progress event must not turn a completed download back into a progressing one.
			if (DetailStatus == UpdateStatus.Process_Begin)
			{
				DetailStatus = UpdateStatus.Process_Progressing;
			}
            
            OnUpdateProgress(_updFileLocalName, e.BytesReceived, e.TotalBytesToReceive);
        }

        /// <summary>
        /// Compares a checksum of the downloaded archive with the expected code from UpdateInfo,
        /// using an exact, case-sensitive string comparison.
        /// </summary>
        private void UpdateFileChecksumVerify(object target)
        {
            // With no expected code, verification is skipped and the step counts as passed.
            if (_updateInfo == null || String.IsNullOrEmpty(_updateInfo.UpdateChecksumCode))
            {
                Status = UpdateStatus.FileChecksumVerify | UpdateStatus.Process_Complete;
            }
            else
            {
                FileChecksumGenerator checksumGenerator = new FileChecksumGenerator();
                string strChecksumCode = checksumGenerator.GenerateChecksumString(_updFileLocalName);
                if(string.Equals(strChecksumCode, _updateInfo.UpdateChecksumCode))
                {
                    LogWriter.Info("UpdateManager.UpdateFileChecksumVerify.  Download file Checksums Verify OK! Go Next Proc {0}", _updFileLocalName);
                    Status = UpdateStatus.FileChecksumVerify | UpdateStatus.Process_Complete;
                }
                else
                {
                    LogWriter.Warn("UpdateManager.UpdateFileChecksumVerify.  Download file Checksums Verify Fail! Retry Download Cnt-{0} [{1}]", _redownloadCnt + 1, _updFileLocalName);
                    // Going back to the overall Begin status makes NextProcess queue the download
                    // again. The attempt counter is not reset, so repeated mismatches end at
                    // MaxReDownloadCnt.
                    Status = UpdateStatus.Update | UpdateStatus.Process_Begin;
                }
            }
            InternalGoNextProcess();
        }

        /// <summary>
        /// Extracts the verified archive into the shared extract temp folder. PatchUpdateFiles
        /// later copies from that folder.
        /// </summary>
        private void ExtractUpdateCompFile(object target)
        {
            Status = UpdateStatus.ZipExtract | UpdateStatus.Process_Begin;

            try
            {
                if (!File.Exists(_updFileLocalName))
                {
                    throw new FileNotFoundException(String.Format(Properties.Resources.Exception_FileNotFound, _updFileLocalName), _updFileLocalName);
                }

                // The empty file filter string is passed as the filter argument of ExtractZip. The
                // helper's progress events switch the detail to Progressing.
                _zipCompresser.ExtractZip(_updFileLocalName, UpdateConstants.ExtractTempDirectory, "");
                Status = UpdateStatus.ZipExtract | UpdateStatus.Process_Complete;
                InternalGoNextProcess();
            }
            catch (Exception ex)
            {
                OnUpdateException(String.Format(Properties.Resources.FileUpdate_ZipExtractFail, _updFileLocalName), ex);
            }
        }

        /// <summary>
        /// Zips the whole application folder into a backup subfolder before any file is
        /// overwritten, so a failed backup stops the chain before the patch step.
        /// </summary>
        private void BackupCurrentAppFiles(object target)
        {
            Status = UpdateStatus.Backup | UpdateStatus.Process_Begin;

            try
            {
                string executableVersion = "0.0.0.0";
                FileInfo updApplicationFi = new FileInfo(_updApplication);
                DirectoryInfo updApplicationDi = updApplicationFi.Directory;
                DirectoryInfo backupDirectory = new DirectoryInfo(updApplicationDi.FullName + @"\" + Properties.Resources.BackupDirectoryName);

                // The installed application's ProductVersion names the backup archive. Backups of
                // different installed versions therefore get different names.
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(_updApplication);
                executableVersion = info.ProductVersion;

                string backupFileName = UpdateConstants.GetBakupCompFileName(executableVersion);

                if (!backupDirectory.Exists)
                {
                    backupDirectory.Create();
                }

                // The backup folder itself, both temp folders, Log and Pictures are given to the
                // scanner as directory filters before the recursive CreateZip.
                ZipUtil.Core.FileSystemScanner scanDir = new ZipUtil.Core.FileSystemScanner();
                scanDir.AddDirectoryFilter(Properties.Resources.BackupDirectoryName);
                scanDir.AddDirectoryFilter(Properties.Resources.DownloadTemporaryDirectoryName);
                scanDir.AddDirectoryFilter(Properties.Resources.ExtractTemporaryDirectoryName);

                scanDir.AddDirectoryFilter("Log");
                scanDir.AddDirectoryFilter("Pictures"); //계속 로컬의 사진을 읽어 들어서 압축시에 문제 발생함.

                _zipCompresser.CreateZip(backupDirectory.FullName + @"\" + backupFileName, updApplicationDi.FullName, true, scanDir);
                Status = UpdateStatus.Backup | UpdateStatus.Process_Complete;
                InternalGoNextProcess();
            }
            catch (Exception ex)
            {
                OnUpdateException(Properties.Resources.FileUpdate_BackupFail, ex);
            }
        }

        /// <summary>
        /// Shared by extraction and backup. The check raises ChangeStatus only on the first
        /// progress event of a step, instead of on every file.
        /// </summary>
        private void ZipCompresser_Progress(object sender, ZipUtil.Core.ProgressEventArgs e)
        {
			if (DetailStatus != UpdateStatus.Process_Progressing)
			{
				DetailStatus = UpdateStatus.Process_Progressing;
			}

			OnUpdateProgress(e.Name, e.Processed, e.Target);
        }

        /// <summary>
        /// Stops executables running from the application folder, then copies the extracted files
        /// over that folder. Copy errors are reported per file, and the step still sets its
        /// Complete status afterwards.
        /// </summary>
        private void PatchUpdateFiles(object target)
        {
            LogWriter.Info("UpdateManager.PatchUpdateFiles");

            Status = UpdateStatus.FilePatch | UpdateStatus.Process_Begin;

            // The parent of the startup folder is used only in the error message when the
            // application file is missing.
            DirectoryInfo srcDirInfo = new DirectoryInfo(Application.StartupPath).Parent;

            if (_updApplication != null && File.Exists(_updApplication))
            {
                FileInfo updAppficleInfo = new FileInfo(_updApplication);
                DirectoryInfo targetDi = updAppficleInfo.Directory;

                KillExeProcInDirectory(updAppficleInfo.Directory);
                string[] exeProcName = GetExcutableProcessNames(updAppficleInfo.Directory);
                bool procKillRet = false;
                bool procKillCheck = false;
                int KillRetryCnt = 1;
                // For each executable name there are up to 5 rounds, each followed by a 3-second
                // sleep when processes with that name are still running.
                foreach (string procName in exeProcName)
                {
                    procKillRet = false;
                    KillRetryCnt = 5;
                    while (KillRetryCnt > 0)
                    {
                        // ProcessKill returns true with hasProc false when none are running, which
                        // ends the loop. True with hasProc true means at least one exited, so the
                        // list is checked again. False with hasProc true means no kill succeeded.
                        if (ProcessKill(procName, out procKillCheck))
                        {
                            if (procKillCheck)
                            {
                                Process[] exeProc = Process.GetProcessesByName(procName);
                                if (exeProc != null && exeProc.Length > 0)
                                {
                                    System.Threading.Thread.Sleep(3000);
                                    KillRetryCnt--;
                                    continue;
                                }
                            }
                            procKillRet = true;
                            break;
                        }
                        else
                        {
                            if (!procKillCheck)
                            {
                                break;
                            }
                            KillRetryCnt--;
                            LogWriter.Warn("UpdateManager.PatchUpdateFiles  ProcessKill Fail... Process Name : {0}  RetryCount {1}", procName, KillRetryCnt);
                            System.Threading.Thread.Sleep(3000);
                        }
                    }
                    // A process that survives all rounds is only logged. Patching goes on, and any
                    // locked file then fails at copy time.
                    if (procKillCheck && !procKillRet)
                    {
                        LogWriter.Warn("UpdateManager.PatchUpdateFiles  ProcessKill Fail... Process Name : {0} Next ProcCheck", procName);
                    }
                }
                // _patchedPath must be set before patching, because PatchFilesInDirectory sends
                // the updater's own executable to this folder.
                srcDirInfo = targetDi;
                _patchedPath = srcDirInfo.FullName;
                PatchFilesInDirectory(UpdateConstants.ExtractTempDirectory, targetDi.FullName);
                
                // Set even when some files failed. NextProcess then sees the failure flag and
                // stops before the completion step runs.
                Status = UpdateStatus.FilePatch | UpdateStatus.Process_Complete;
                InternalGoNextProcess();
            }
            else
            {
                    // The missing application path is logged first and then reported, which sets
                    // the failure flag.
                    LogWriter.Err("UpdateManager.PatchUpdateFiles {0}", 
                        string.Format(Properties.Resources.FileUpdate_PatchFail, "patchDirectory not found!!")
                        , new DriveNotFoundException(string.Format(Properties.Resources.FileUpdate_DirectoryNotFound, srcDirInfo.FullName))
                        );

                OnUpdateException(string.Format(Properties.Resources.FileUpdate_PatchFail, "patchDirectory not found!!"), new DriveNotFoundException(string.Format(Properties.Resources.FileUpdate_DirectoryNotFound, srcDirInfo.FullName)));
            }
        }

        /// <summary>
        /// Tries to end every process named after a .exe in the folder, except the running
        /// executable. Returns false when any name stays alive after 5 rounds or when anything
        /// throws, and the patch loops use that as their cue to retry a copy.
        /// </summary>
        private bool KillExeProcInDirectory(DirectoryInfo dirInfo)
        {
            bool allow = true;
            try
            {
                string[] exeProcName = GetExcutableProcessNames(dirInfo);
                bool procKillRet = false;
                bool procKillCheck = false;
                int KillRetryCnt = 1;
                foreach(string procName in exeProcName)
                {
                    LogWriter.Warn("UpdateManager.KillExeProcInDirectory TryKill : {0}", procName);
                    procKillRet = false;
                    KillRetryCnt = 5;
                    while (KillRetryCnt > 0)
                    {
                        if (ProcessKill(procName, out procKillCheck))
                        {
                            if (procKillCheck)
                            {
                                Process[] exeProc = Process.GetProcessesByName(procName);
                                if(exeProc != null && exeProc.Length > 0)
                                {
                                    System.Threading.Thread.Sleep(3000);
                                    KillRetryCnt--;
                                    continue;
                                }
                            }
                            procKillRet = true;
                            break;
                        }
                        else
                        {
                            if(!procKillCheck)
                            {
                                break;
                            }
                            KillRetryCnt--;
                            LogWriter.Warn("UpdateManager.KillExeProcInDirectory  ProcessKill Fail... Process Name : {0}  RetryCount {1}", procName, KillRetryCnt);
                            System.Threading.Thread.Sleep(3000);
                        }
                    }
                    if (procKillCheck && !procKillRet)
                    {
                        allow = false;
                        LogWriter.Warn("UpdateManager.KillExeProcInDirectory  ProcessKill Fail... Process Name : {0} Next ProcCheck", procName);
                    }
                }
            }
            catch (Exception ex)
            {
                allow = false;
                LogWriter.Warn("UpdateManager.KillExeProcInDirectory Exception : {0} Next ProcCheck", ex);
            }
            return allow;
        }

        /// <summary>
        /// Kills processes by name, without extension. hasProc reports whether any were found. If
        /// none were found the result is true, since there is nothing left to end.
        /// </summary>
        private bool ProcessKill(string procName, out bool hasProc)
        {
            Process[] procs = Process.GetProcessesByName(procName);
            if (procs.Length > 0)
            {
                hasProc = true;
            }
            else
            {
                hasProc = false;
                return true;
            }

            bool exit = false;
            foreach(Process proc in procs)
            {
                try
                {
                    LogWriter.Info("UpdateManager.ProcessKill kill try: {0}", proc.ProcessName);
                    
                    proc.Kill();
                    // Waits up to WaitingTime for the process to exit. On the first process that
                    // exits, the loop breaks, and any others with the same name are left for the
                    // caller's next round.
                    if (proc.WaitForExit(WaitingTime))
                    {
                        exit = true;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Err("UpdateManager.ProcessKill Exception : {0}", ex);
                }
            }
            // False means either every Kill threw or none of the processes exited within the wait.
            return exit;
        }

        [Obsolete("Info 사용를 자제함")]
        private void PatchFilesInDirectory(DirectoryInfo sourceDi, DirectoryInfo targetDi)
        {
            DetailStatus = UpdateStatus.Process_Progressing;

            if (sourceDi == null || !sourceDi.Exists)
            {
                string strErrMsg = string.Format(Properties.Resources.FileUpdate_DirectoryNotFound, sourceDi == null ? "source Directory null" : sourceDi.FullName);
                OnUpdateException(strErrMsg, new DirectoryNotFoundException(strErrMsg));
                return;
            }

            if (targetDi == null || !targetDi.Exists)
            {
                string strErrMsg = string.Format(Properties.Resources.FileUpdate_DirectoryNotFound, targetDi == null ? "source Directory null" : targetDi.FullName);
                OnUpdateException(strErrMsg, new DirectoryNotFoundException(strErrMsg));
                return;
            }

            FileIOPermission perm = new FileIOPermission(FileIOPermissionAccess.AllAccess, sourceDi.FullName);
            perm.AddPathList(FileIOPermissionAccess.AllAccess, targetDi.FullName);
            
            FileInfo targetFile, appfi;
            string srcFileName;

            foreach (FileInfo fi in sourceDi.GetFiles())
            {
                try
                {
                    targetFile = new FileInfo(targetDi.FullName + @"\" + fi.Name);

                    OnUpdateProgress(targetFile.FullName, 0, fi.Length);

                    //forced process경로 파일이면...
                    appfi = new FileInfo(Application.ExecutablePath);
                    if (fi.Name == appfi.Name)
                    {
                        targetFile = new FileInfo(_patchedPath + @"\" + fi.Name);
                        _requireUpdAppUpdate = true;
                        _updateAppPath = targetFile.FullName;
                    }

                    srcFileName = targetFile.FullName;

                    if (targetFile.Exists)
                    {
                        try
                        {
                            targetFile.Attributes = FileAttributes.Normal;
                            targetFile.Refresh();
                            targetFile.Delete();
                        }
                        catch(Exception ex)
                        {
                            LogWriter.Err("UpdateManager.PatchFilesInDirectory Old File Del Fail!! Exception: {0}", ex);
                            // 예외를 발생시키지 않도록함. FileCopy에서 덮어 씌움으로써 처리되어야 한다.
                        }
                        finally
                        {
                            targetFile = null;
                        }
                    }
                    fi.Attributes = FileAttributes.Normal;
                    fi.CopyTo(srcFileName, true);
                    
                    OnUpdateProgress(srcFileName, fi.Length, fi.Length);
                }
                catch (IOException)
                {
                    if (!KillExeProcInDirectory(targetDi))
                    {
                        LogWriter.Warn("UpdateManager.PatchUpdateFiles  ProcessKill Fail... ");
                        OnUpdateException(String.Format(Properties.Resources.FileUpdate_PatchFail, fi.FullName), new Exception(String.Format("Can not kill Process")));
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Err("UpdateManager.PatchFilesInDirectory {0}\r\nException : {1}", string.Format(Properties.Resources.FileUpdate_PatchFail, fi.FullName), ex);
                    OnUpdateException(String.Format(Properties.Resources.FileUpdate_PatchFail, fi.FullName), ex);
                }
            }

            DirectoryInfo subTargetDi;
            foreach (DirectoryInfo di in sourceDi.GetDirectories())
            {
                subTargetDi = new DirectoryInfo(targetDi.FullName + @"\" + di.Name);
                if (!subTargetDi.Exists)
                {
                    subTargetDi.Create();
                }
                subTargetDi.Refresh();

                PatchFilesInDirectory(di, subTargetDi);
            }
        }

        /// <summary>
        /// Recursively copies every file from srcDir into destDir, creating subfolders as needed.
        /// Each file failure is reported and the loop moves on. Both folders must exist, or the
        /// failure is reported and nothing is copied.
        /// </summary>
        private void PatchFilesInDirectory(string srcDir, string destDir)
        {
            DetailStatus = UpdateStatus.Process_Progressing;

            if (string.IsNullOrEmpty(srcDir) || !Directory.Exists(srcDir))
            {
                string strErrMsg = string.Format(Properties.Resources.FileUpdate_DirectoryNotFound, srcDir);
                OnUpdateException(strErrMsg, new DirectoryNotFoundException(strErrMsg));
                return;
            }

            if (string.IsNullOrEmpty(destDir) || !Directory.Exists(destDir))
            {
                string strErrMsg = string.Format(Properties.Resources.FileUpdate_DirectoryNotFound, destDir);
                OnUpdateException(strErrMsg, new DirectoryNotFoundException(strErrMsg));
                return;
            }

            FileIOPermission perm = new FileIOPermission(FileIOPermissionAccess.AllAccess, srcDir);
            perm.AddPathList(FileIOPermissionAccess.AllAccess, destDir);

            string fileName;
            string srcFileName;
            
            FileInfo appfi;

            // Only the file name is kept from each full source path, so the target path mirrors
            // the source structure one level at a time.
            foreach (string fileName1 in Directory.GetFiles(srcDir))
            {
                fileName = Path.GetFileName(fileName1);

                    srcFileName = destDir + @"\" + fileName;

                    // Start and end of each file are reported as 0 and 100 of 100, so listeners
                    // see file-by-file progress rather than byte counts.
                    OnUpdateProgress(srcFileName, 0, 100);/* value isn't important */

                    //forced process경로 파일이면...
                    appfi = new FileInfo(Application.ExecutablePath);
                    // A file named like the running executable goes to the top patched folder,
                    // even when it is found in a subfolder. The update app path is recorded so the
                    // caller can finish the self-update through UpdateAppPath.
                    if (fileName == appfi.Name)
                    {
                        srcFileName = _patchedPath + @"\" + fileName;
                        _requireUpdAppUpdate = true;
                        _updateAppPath = srcFileName;
                        LogWriter.Info("Self Update Required {0}", fileName);
                    }
                    
                    // Attributes on an existing target are reset so that a read-only or hidden
                    // file does not block the overwrite. Failure is only logged, and the copy
                    // below still decides.
                    if (File.Exists(srcFileName))
                    {
                        try
                        {
                            File.SetAttributes(srcFileName, FileAttributes.Normal);
                            LogWriter.Info("Destination File Already Exist. Attribute Setting Complete: [{0}]", srcFileName);
                        }
                        catch (Exception ex)
                        {
                            LogWriter.Err("UpdateManager.PatchFilesInDirectory Destination File Attribute Setting Fail : {0}\r\n Exception: {1}", srcFileName, ex);
                        }
                    }

                    try
                    {
                        // The source attributes are reset too, so the copied file does not bring a
                        // read-only flag into the application folder.
                        File.SetAttributes(fileName1, FileAttributes.Normal);
                        File.Copy(fileName1, srcFileName, true);
                        LogWriter.Info("FileCopy Success [{0}] To [{1}]", fileName1, srcFileName);

                        OnUpdateProgress(srcFileName, 100, 100);
                    }
                    catch (IOException ioexc)
                    {
                        // An IOException here is taken as a possible lock by a running program, so
                        // the executables in destDir are stopped and the copy is tried once more.
                        LogWriter.Err("UpdateManager.PatchFilesInDirectory {0}\r\nException : {1}", string.Format(Properties.Resources.FileUpdate_PatchFail, fileName1), ioexc);

                        // A second failure is reported for that file only. Remaining files and
                        // subfolders are still processed.
                        if (KillExeProcInDirectory(new DirectoryInfo(destDir)))
                        {
                            try
                            {
                                File.SetAttributes(fileName1, FileAttributes.Normal);
                                File.Copy(fileName1, srcFileName, true);
                                LogWriter.Info("FileCopy Success [{0}] To [{1}]", fileName1, srcFileName);

                                OnUpdateProgress(srcFileName, 100, 100);
                            }
                            catch (Exception ex)
                            {
                                LogWriter.Err("UpdateManager.PatchFilesInDirectory FileCopy Fail {0}\r\nException : {1}", string.Format(Properties.Resources.FileUpdate_PatchFail, fileName1), ex);
                                OnUpdateException(String.Format(Properties.Resources.FileUpdate_PatchFail, fileName1), ex);
                            }
                        }
                        else
                        {
                            // When processes could not be stopped, the error names the destination
                            // folder rather than the file.
                            LogWriter.Warn("UpdateManager.PatchUpdateFiles  ProcessKill Fail... ");
                            OnUpdateException(String.Format(Properties.Resources.FileUpdate_PatchFail, destDir), new Exception(String.Format("Can not kill Process")));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Other errors, such as access denied, get no retry and are reported
                        // directly.
                        LogWriter.Err("UpdateManager.PatchFilesInDirectory {0}\r\nException : {1}", string.Format(Properties.Resources.FileUpdate_PatchFail, fileName1), ex);
                        OnUpdateException(String.Format(Properties.Resources.FileUpdate_PatchFail, fileName1), ex);
                    }
            }

            string subTargetDi;
            string subSrcDir;
            // Subfolders are processed after the files. Missing targets are created first, so the
            // recursive call passes its destination check.
            foreach (string folder in Directory.GetDirectories(srcDir))
            {
                subSrcDir = Path.GetFileName(folder);
                subTargetDi = destDir + @"\" + subSrcDir;
                if (!Directory.Exists(subTargetDi))
                {
                    Directory.CreateDirectory(subTargetDi);
                    LogWriter.Info("UpdateManager.PatchFilesInDirectory UpdateDirectory Created: {0}", subTargetDi);
                    
                }

                LogWriter.Info("UpdateManager.PatchFilesInDirectory SubDirectory PatchStart: {0}", subTargetDi);
                PatchFilesInDirectory(folder, subTargetDi);
            }
        }

        /// <summary>
        /// 디렉토리 내 실행 가능한 파일(.exe)들의 실행 파일 명을 반환
        /// </summary>
        /// <param name="targetDi">실행 가능한 파일 명을 검색할 디렉토리</param>
        /// <returns>디렉터리 내의 실행 가능한 파일의 이름</returns>
        private string[] GetExcutableProcessNames(DirectoryInfo targetDi)
        {
            //실행 파일 종류
            List<string> exeTypes = new List<string>(){".exe"};
            //실행 파일 명
            List<string> procNames = new List<string>();
            // Text after the last backslash of the executable path, such as Updater.exe for
            // ...\Updater.exe. It is compared case-insensitively so the running program is never
            // listed.
            string thisExeProc = Application.ExecutablePath.Substring(Application.ExecutablePath.LastIndexOf(@"\") + 1);
            
            // Only the top level of the folder is scanned, so executables in subfolders are not
            // stopped.
            foreach (FileInfo fi in targetDi.GetFiles())
            {
                // 실행시킨 프로그램도 포함 되었을경우 예외
                if (fi.Name.ToLower() == thisExeProc.ToLower())
                    continue;
                // 확장자가 실행파일 종류와 검색된 확장자가 같다면
                if (exeTypes.Contains(fi.Extension))
                {
                    // Removing the extension gives the name that Process.GetProcessesByName
                    // expects, for example Viewer.exe gives Viewer. The extension test is
                    // case-sensitive, so only the lowercase ".exe" is matched.
                    string procName = fi.Name.Replace(fi.Extension, "");
                    procNames.Add(procName);
                }
            }
            // An empty array means there is nothing to stop, and the kill loops then do nothing.
            return procNames.ToArray();
        }

        /// <summary>
        /// 업데이트 관련 임시 폴더 삭제
        /// </summary>
        private void RemoveTempDirectory()
        {
            //when update is finished, remove downloaded file and extracted file.
            removeDirectoryIncoudeSubFiles(new DirectoryInfo(UpdateConstants.ExtractTempDirectory));
            // Removes the extract folder, then the download folder. Each removal is best effort,
            // so leftovers are logged and never fail the update.
            removeDirectoryIncoudeSubFiles(new DirectoryInfo(UpdateConstants.DownloadTempDirectory));
        }

        /// <summary>
        /// 하위 폴더 및 하위 폴더에 속한 모든 파일 강제 삭제, 예외: 공유 임시폴더는 해제 불가(사용중으로 오류 남)
        /// </summary>
        /// <param name="di"></param>
        private void removeDirectoryIncoudeSubFiles(DirectoryInfo di)
        {
            // A missing or null folder is not an error, so cleanup can run when a step never
            // created it.
            if (di == null || !di.Exists)
                return;

            // Files are deleted one by one and failures only logged, so one locked file does not
            // stop the rest from being removed.
            foreach (FileInfo file in di.GetFiles())
            {
                try
                {
                    file.Delete();
                }
                catch (Exception ex)
                {
                    LogWriter.Err("UpdateManager.removeDirectoryIncoudeSubFiles File Delete Fail: {0}", ex);
                }
            }

            // Subfolders are emptied and removed depth-first, because Delete without recursion
            // requires an empty folder.
            foreach (DirectoryInfo subDi in di.GetDirectories())
            {
                removeDirectoryIncoudeSubFiles(subDi);
            }

            // Fails and is logged when anything inside could not be deleted. The folder then stays
            // in place, and the update still completes.
            try
            {
                di.Delete();
                LogWriter.Info("Directory Remove With Files: [{0}]", di.FullName);
            }
            catch (Exception ex)
            {
                LogWriter.Err("UpdateManager.removeDirectoryIncoudeSubFiles Directory Delete Fail: {0}", ex);
            }
        }
        #endregion
        #endregion

    }
}
