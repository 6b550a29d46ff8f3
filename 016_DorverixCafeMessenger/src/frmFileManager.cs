/*
 * Tracks file uploads and downloads by their unique id in one dictionary and asks the shared file
 * command to request each transfer. When a request completes, the handler receives one server
 * entry per file, registers a network client under that id, wraps it in a new FileCommand and
 * connects; once connected, it starts the upload or download for the tracked entry. The completion
 * and failure handlers remove the entry, detach their event handlers, dispose the per-file client
 * and, on success, re-raise the result to subscribers. Initialize must run before any request, or
 * the request responses are not handled here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Dorverix.CafeMessenger.Net;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.Properties;

using Gallatia.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    internal partial class frmFileManager : UxForm, ITransmitManager
    {
        /// <summary>
        /// Raised from OnFileUploadCompleted on the UI thread; when the file was still tracked, the
        /// event args' Tag carries its tracked upload object.
        /// </summary>
        public event EventHandler<FileEventArgs> FileUploadCompleted;
        public event EventHandler<FileEventArgs> FileDownloadCompleted;

        public event EventHandler FileTransmitCompleted;
        /// <summary>
        /// Raised from OnTransmitFailure with the failing transfer object as sender, before its
        /// client is disposed and its entry removed.
        /// </summary>
        public event EventHandler TransmitFailure;

        /// <summary>
        /// Both properties read SystemLoader on every access, so this form shares the
        /// application-wide network manager and file command rather than owning them.
        /// </summary>
        public NetworkManager NetworkManager { get { return SystemLoader.NetworkManager; } }

        public FileCommand FileManagerCommand { get { return SystemLoader.FileManagerCommand; } }

        /// <summary>
        /// Maps a file's UniqueId to its upload or download object while it is in flight. The same
        /// id, converted to a string, is the key of its file network client, so the server entry's
        /// UniqueID must match the file's UniqueId for the connect handler to find it.
        /// </summary>
        private Dictionary<long, FileTransmitBase> _transmitFileDic = new Dictionary<long, FileTransmitBase>();

        private SmartColumnHeader colUser;
        private SmartColumnHeader colFileName;
        private SmartColumnHeader colFileSize;
        private SmartColumnHeader colStatus;
        private SmartColumnHeader colSpeed;
        private SmartColumnHeader colProgress;

        /// <summary>
        /// The designer code does not create the component container, so it is made here when it is
        /// null; this gives Dispose a container to release.
        /// </summary>
        public frmFileManager()
        {
            InitializeComponent();
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }

            InitListColumnHeader();
        }

        private void InitListColumnHeader()
        {
            lstFile.SuspendLayout();

            lstFile.ResumeLayout();
        }

        /// <summary>
        /// Call once before any transfer request; each call adds the handlers again, so a second
        /// call would make every response open its clients twice.
        /// </summary>
        internal void Initialize()
        {
            FileManagerCommand.UploadRequestCompleted += UploadRequestCompleted;
            FileManagerCommand.DownloadRequestCompleted += DownloadRequestCompleted;
        }

        /// <summary>
        /// A file whose id is already tracked is logged and ignored, and its callback is not
        /// called. Otherwise the entry is added before the request is sent, so the connect handler
        /// can find it once the response arrives.
        /// </summary>
        public void UploadFromChat(UploadFileInfo fileInfo, Action<FileResponseEventArgs> callback)
        {
            lock (_transmitFileDic)
            {
                if (_transmitFileDic.ContainsKey(fileInfo.UniqueId))
                {
                    LogUtil.DLog.WARN("[frmFileManager.UploadFromChat] File Is Already Transmitting : {0} / {1}", fileInfo.UniqueId, fileInfo.FileName);
                    return;
                }
                
                _transmitFileDic.Add(fileInfo.UniqueId, fileInfo);
                FileManagerCommand.UploadRequest(this, fileInfo, callback);
            }
        }

        public void DownloadFromChat(DownloadFileInfo dnFile, Action<FileResponseEventArgs> callback)
        {
            lock (_transmitFileDic)
            {
                if (_transmitFileDic.ContainsKey(dnFile.UniqueId))
                {
                    LogUtil.DLog.WARN("[frmFileManager.DownloadFromChat] File Is Already Transmitting : {0} / {1}", dnFile.UniqueId, dnFile.FileName);
                    return;
                }

                _transmitFileDic.Add(dnFile.UniqueId, dnFile);
                FileManagerCommand.DownloadRequest(this, dnFile, callback);
            }
        }

        /// <summary>
        /// Ids that are already tracked are logged and not added again. The whole array is still
        /// passed to the request, and the request is sent only if the array has at least one
        /// element.
        /// </summary>
        public void UploadFromMessage(FileDestInfo destInfo, UploadFileInfo[] fileInfos)
        {
            lock (_transmitFileDic)
            {
                // 리스트에 쌓아 놓는다. 
                foreach (UploadFileInfo fi in fileInfos)
                {
                    if (_transmitFileDic.ContainsKey(fi.UniqueId))
                    {
                        LogUtil.DLog.WARN("[frmFileManager.UploadFromMessage] File Is Already Transmitting : {0} / {1}", fi.UniqueId, fi.FileName);
                        continue;
                    }

                    _transmitFileDic.Add(fi.UniqueId, fi);
                }
            }

            if (null != fileInfos && fileInfos.Length > 0)
            {
                FileManagerCommand.UploadRequest(this, destInfo, fileInfos);
            }
        }

        public void DownloadFromMessage(FileDestInfo destInfo, DownloadFileInfo[] fileInfos)
        {
            lock (_transmitFileDic)
            {
                // 리스트에 쌓아 놓는다. 
                foreach (DownloadFileInfo fi in fileInfos)
                {
                    if (_transmitFileDic.ContainsKey(fi.UniqueId))
                    {
                        LogUtil.DLog.WARN("[frmFileManager.DownloadFromMessage] File Is Already Transmitting : {0} / {1}", fi.UniqueId, fi.FileName);
                        continue;
                    }

                    _transmitFileDic.Add(fi.UniqueId, fi);
                }
            }

            if (null != fileInfos && fileInfos.Length > 0)
                FileManagerCommand.DownloadRequest(this, destInfo, fileInfos);
        }

        /// <summary>
        /// Wraps the single file in a one-element array to use the destination-based request, after
        /// the same duplicate check as the chat path.
        /// </summary>
        public void UploadPicture(FileDestInfo destInfo, UploadFileInfo fileInfo)
        {
            lock (_transmitFileDic)
            {
                if (_transmitFileDic.ContainsKey(fileInfo.UniqueId))
                {
                    LogUtil.DLog.WARN("[frmFileManager.UploadPicture] File Is Already Transmitting : {0} / {1}", fileInfo.UniqueId, fileInfo.FileName);
                    return;
                }

                _transmitFileDic.Add(fileInfo.UniqueId, fileInfo);
                FileManagerCommand.UploadRequest(this, destInfo, new UploadFileInfo[] { fileInfo });
            }
        }

        public void DownloadPicture(FileDestInfo destInfo, DownloadFileInfo fileInfo)
        {
            lock (_transmitFileDic)
            {
                if (_transmitFileDic.ContainsKey(fileInfo.UniqueId))
                {
                    LogUtil.DLog.WARN("[frmFileManager.DownloadPicture] File Is Already Transmitting : {0} / {1}", fileInfo.UniqueId, fileInfo.FileName);
                    return;
                }

                _transmitFileDic.Add(fileInfo.UniqueId, fileInfo);
                FileManagerCommand.DownloadRequest(this, destInfo, new DownloadFileInfo[] { fileInfo });
            }
        }

        /// <summary>
        /// Handles one server entry per file. For example, a response listing ids 7 and 9 registers
        /// clients "7" and "9", each with its own FileCommand, and connects both. The Connected
        /// handler is attached only when AddFileClient reports a new client, but ConnectAsync is
        /// called for every entry either way.
        /// </summary>
        private void UploadRequestCompleted(object sender, FileResponseEventArgs e)
        {
            string debugDesc = "frmFileManager.UploadRequestCompleted";

            // 파일 서버에 파일 전송을 요청한다.
            foreach (FileServerInfo svrInfo in e.Files)
            {
                string clientKey = svrInfo.UniqueID.ToString();

                bool isAdded = true;
                isAdded = NetworkManager.AddFileClient(clientKey, svrInfo, SystemLoader.SiteInfo.Server.UseFileSSL);

                NetworkClient nc = NetworkManager.GetClient(NetServerType.File, clientKey) as NetworkClient;

                // A separate command per file lets each transfer's completion and failure handlers
                // be detached on their own without affecting the others.
                FileCommand command = new FileCommand { Name = "File " + clientKey };
                command.SetClient(nc);

                command.UploadCompleted += OnFileUploadCompleted;
                command.UploadFailure += UploadFailure;
                
                // AddFileClient 로 추가된 NetworkClient 에 File command 를 client 에 setting 하는 과정에 문제 점 보완
                if (isAdded)
                {
                    // This handler captures nc, svrInfo and command from this loop pass, so each
                    // client starts only its own file. If the entry was removed before the
                    // connection came up, it logs and does nothing.
                    nc.Connected += (snd, ev) =>
                    {
                        if (nc.IsConnected)
                        {
                            NetworkClient client = snd as NetworkClient;
                            if (client == null)
                            {
                                LogUtil.DLog.ERROR("{0} Upload NetworkClient is null", debugDesc);
                                return;
                            }

                            if (!_transmitFileDic.ContainsKey(svrInfo.UniqueID))
                            {
                                LogUtil.DLog.ERROR("{0} FileInfo Empty - DownLoadFile Unique Id: {1}", debugDesc, svrInfo.UniqueID);
                                return;
                            }

                            // 파일 서버에 Connect 된 경우
                            UploadFileInfo fi = (UploadFileInfo)_transmitFileDic[svrInfo.UniqueID];
                            // The transmit events are attached before Upload starts, so a failure
                            // raised during the transfer reaches OnTransmitFailure.
                            fi.TransmitCompleted += OnTransmitCompleted;
                            fi.TransmitFailure += OnTransmitFailure;

                            command.Upload(this, fi);
                            LogUtil.DLog.DEBUG("[frmFileManager.UploadRequestCompleted] FileServer Connected. FileUpload Start: ServerInfo: {2}  TrnasInfo:{0} {1} ", fi.UniqueId, fi.FullName, svrInfo.UniqueID);
                        }
                        else
                        {
                            LogUtil.DLog.DEBUG("frmFileManager File Server Not Connected ++ Upload");
                        }
                    };
                }

                nc.ConnectAsync(); 
            }
        }

        /// <summary>
        /// Command events can arrive off the UI thread, so the handler re-enters itself through
        /// Invoke. Any exception thrown by Invoke is logged and not rethrown.
        /// </summary>
        private void OnFileUploadCompleted(object sender, FileEventArgs e)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new EventHandler<FileEventArgs>(this.OnFileUploadCompleted), new object[] { sender, e });
                }
                catch (Exception ee)
                {
                    LogUtil.DLog.DEBUG("frmFileManager.OnFileUploadCompleted {0}", ee);
                }
            }
            else
            {
                // The client is looked up before the entry is removed and is disposed only after
                // the result has been passed on.
                NetworkClient ncltem = NetworkManager.GetClient(NetServerType.File, e.UniqueID.ToString()) as NetworkClient;

                // The tracked entry is finished, attached as Tag and removed only when
                // FileUploadCompleted has a subscriber. Without a subscriber, the entry stays in
                // the dictionary.
                if (null != FileUploadCompleted)
                {
                    if (_transmitFileDic.ContainsKey(e.UniqueID))
                    {
                        FileTransmitBase ftFile = _transmitFileDic[e.UniqueID];
                        ftFile.PerformOnTransmitCompleted(e.Success, e.ManagedFileName);

                        e.Tag = ftFile;

                        _transmitFileDic.Remove(e.UniqueID);
                    }
                    FileUploadCompleted.Invoke(sender, e);
                }

                // Detaches from the per-file command so that it no longer reaches this form.
                FileCommand m = sender as FileCommand;
                if (null != m)
                {
                    m.UploadCompleted -= OnFileUploadCompleted;
                    m.UploadFailure -= UploadFailure;
                }

                if (null != ncltem)
                {
                    try
                    {
                        ncltem.Dispose();
                    }
                    catch (Exception ex)
                    {
                        LogUtil.DLog.ERROR(string.Format("{0} FileClient.Dispose Exception: {1}", "frmFileManager.OnFileUploadCompleted", ex));
                    }
                }
            }
        }

        /// <summary>
        /// Drops the tracked entry, detaches from the command and disposes the file client. It
        /// raises none of this form's events.
        /// </summary>
        private void UploadFailure(object sender, FileEventArgs e)
        {
            LogUtil.DLog.WARN(string.Format("[frmFileManager.UploadFailure] ResponseCode:{0}  Err:{1} ", e.ResponseCode, e.ErrorMessage));

            lock (_transmitFileDic)
            {
                if (_transmitFileDic.ContainsKey(e.UniqueID))
                {
                    _transmitFileDic.Remove(e.UniqueID);
                }
            }

            FileCommand m = sender as FileCommand;
            if (null != m)
            {
                m.UploadCompleted -= OnFileUploadCompleted;
                m.UploadFailure -= UploadFailure;
            }

            NetworkClient nc = NetworkManager.GetClient(NetServerType.File, e.UniqueID.ToString()) as NetworkClient;
            if (null != nc)
            {
                try
                {
                    nc.Dispose();
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR(string.Format("{0} FileClient.Dispose Exception: {1}", "frmFileManager.UploadFailure", ex));
                }
            }
        }

        /// <summary>
        /// Follows the same steps as UploadRequestCompleted, but attaches the download handlers and
        /// also passes the new client to CommandLogUtil6.NetworkClientEventHandlerAdd before
        /// connecting.
        /// </summary>
        private void DownloadRequestCompleted(object sender, FileResponseEventArgs e)
        {
            string debugDesc = "frmFileManager.DownloadRequestCompleted";

            // 파일 서버에 파일 전송을 요청한다.
            foreach (FileServerInfo svrInfo in e.Files)
            {
                string clientKey = svrInfo.UniqueID.ToString();

                bool isAdded = true;
                isAdded = NetworkManager.AddFileClient(clientKey, svrInfo, SystemLoader.SiteInfo.Server.UseFileSSL);

                NetworkClient nc = NetworkManager.GetClient(NetServerType.File, clientKey) as NetworkClient;

                FileCommand command = new FileCommand { Name = "File " + clientKey };
                command.SetClient(nc);

                CommandLogUtil6.NetworkClientEventHandlerAdd(nc);

                command.DownloadCompleted += OnDownloadCompleted;
                command.DownloadFailure += DownloadFailure;

                // AddFileClient 로 추가된 NetworkClient 에 File command 를 client 에 setting 하는 과정에 문제 점 보완
                if (isAdded)
                {
                    nc.Connected += (snd, ev) =>
                    {
                        if (nc.IsConnected)
                        {
                            NetworkClient client = snd as NetworkClient;
                            if (client == null)
                            {
                                LogUtil.DLog.ERROR("[{0}] Download NetworkClient is null", debugDesc);
                                return;
                            }

                            if (!_transmitFileDic.ContainsKey(svrInfo.UniqueID))
                            {
                                LogUtil.DLog.ERROR("[{0}] FileInfo Empty - DownLoadFileInfo Unique Id: {1}", debugDesc, svrInfo.UniqueID);
                                return;
                            }

                            // 파일 서버에 Connect 된 경우
                            DownloadFileInfo fi = (DownloadFileInfo)_transmitFileDic[svrInfo.UniqueID];
                            // Attached before Download starts, so failures during the transfer
                            // reach OnTransmitFailure.
                            fi.TransmitCompleted += OnTransmitCompleted;
                            fi.TransmitFailure += OnTransmitFailure;

                            command.Download(this, fi);
                            LogUtil.DEBUG("[frmFileManager.DownloadRequestCompleted] File Server Connected For Download ++++++: {0}", fi.UniqueId);
                        }
                        else
                        {
                            LogUtil.WARN("[frmFileManager.DownloadRequestCompleted] File Server Not Connected ++ Download");
                        }
                    };
                }
                
                nc.ConnectAsync();
            }
        }

        private void OnTransmitCompleted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Subscribers see the failure first; the file client keyed by the transfer's UniqueId is
        /// then disposed and the tracking entry removed.
        /// </summary>
        private void OnTransmitFailure(object sender, Dorverix.CafeMessenger.Core.ErrorEventArgs e)
        {
            if (null != TransmitFailure)
            {
                TransmitFailure.Invoke(sender, e);
            }

            FileTransmitBase ffailTransfer = sender as FileTransmitBase;

            if (null != NetworkManager)
            {
                NetworkClient nc = NetworkManager.GetClient(NetServerType.File, ffailTransfer.UniqueId.ToString()) as NetworkClient;
                if (null != nc)
                {
                    nc.Dispose();
                }
            }
            else
            {
                LogUtil.DLog.WARN("frmFileManager.OnTransmitFailure NetworkManager is NULL");
            }

            if (null != ffailTransfer)
            {
                lock (_transmitFileDic)
                {
                    if (_transmitFileDic.ContainsKey(ffailTransfer.UniqueId))
                    {
                        _transmitFileDic.Remove(ffailTransfer.UniqueId);
                    }
                }
            }
        }

        /// <summary>
        /// The entry is finished with the download's own LocalSavedName, whereas the upload path
        /// passes the command's ManagedFileName. FileDownloadCompleted is raised whether or not the
        /// id was still tracked.
        /// </summary>
        private void OnDownloadCompleted(object sender, FileEventArgs e)
        {
            NetworkClient nc = NetworkManager.GetClient(NetServerType.File, e.UniqueID.ToString()) as NetworkClient;

            lock (_transmitFileDic)
            {
                if (_transmitFileDic.ContainsKey(e.UniqueID))
                {
                    DownloadFileInfo dfi = (DownloadFileInfo)_transmitFileDic[e.UniqueID];
                    dfi.PerformOnTransmitCompleted(e.Success, dfi.LocalSavedName);

                    e.Tag = dfi;

                    _transmitFileDic.Remove(e.UniqueID);
                }
            }

            if (null != FileDownloadCompleted)
                FileDownloadCompleted.Invoke(sender, e);

            // NetworkClient 처리 요청
            if (null != nc)
            {
                try
                {
                    nc.Dispose();
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR(string.Format("{0} NetworkClient.Dispose Exception: {1}", "frmFileManager.OnDownloadCompleted", ex));
                }
            }

            // Detaching comes last, after subscribers have been notified and the client disposed.
            RemoveDownloadEvent(sender);
        }

        /// <summary>
        /// Removes the tracked entry and detaches from the command; it raises no event of its own.
        /// </summary>
        private void DownloadFailure(object sender, FileEventArgs e)
        {
            lock (_transmitFileDic)
            {
                if (_transmitFileDic.ContainsKey(e.UniqueID))
                {
                    _transmitFileDic.Remove(e.UniqueID);
                }
            }

            RemoveDownloadEvent(sender);
        }

        /// <summary>
        /// Handles senders of either command type. Removing a handler that was never attached to a
        /// C# event has no effect, so calling this for either sender type is harmless.
        /// </summary>
        private void RemoveDownloadEvent(object sender)
        {
            FileCommand m = sender as FileCommand;
            if (null != m)
            {
                m.DownloadCompleted -= OnDownloadCompleted;
                m.DownloadFailure -= DownloadFailure;
            }
                
            ChatFileCommand c = sender as ChatFileCommand;
            if (null != c)
            {
                c.DownloadCompleted -= OnDownloadCompleted;
                c.DownloadFailure -= DownloadFailure;
            }
        }
        
        private void NotificationCompleted(object sender, FileEventArgs e)
        {
        }

        /// <summary>
        /// Forgets every tracked transfer at once, without disposing any clients. Later connect
        /// handlers then log and return, and completion handlers skip PerformOnTransmitCompleted.
        /// </summary>
        public void ManagedFileClear()
        {
            _transmitFileDic.Clear();
        }

        #region UI Event

        /// <summary>
        /// Only a close whose reason equals UserClosing is cancelled. UserClosing is 3, so for
        /// example ApplicationExitCall, 6, gives 6 &amp; 3 = 2 and the close proceeds. A plain
        /// CancelEventArgs is not cancelled either.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            FormClosingEventArgs formCloseArg = e as FormClosingEventArgs;
            if (null != formCloseArg && (formCloseArg.CloseReason & CloseReason.UserClosing) == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Releases the component container that the constructor guarantees to exist, then lets the
        /// base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
