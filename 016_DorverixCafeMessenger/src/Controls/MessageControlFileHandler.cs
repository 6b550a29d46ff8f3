/*
 * Manages a message's attachments and keeps two stores in step: a FileTable, shown in the list box
 * through a DataView, and a dictionary of per-file transmit entries keyed by path plus name. Files
 * enter through the open dialog, drag and drop, the SecuFileManager callback, or a bulk load of
 * TinyFileInfo entries. Each entry passes the count, size and duplicate checks, except in the bulk
 * load, which has none of these. Uploading hands the new attachments to the shared file manager
 * and counts its completion events until every file has finished, then raises FileUploadCompleted.
 * In read mode, save actions build DownloadFileInfo entries for the file manager, and progress
 * from either direction is written back into the table rows. Every change of file count resizes
 * the split panel, recomputes TotalLength and raises FileCountChanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Gallatia.Windows.Forms;
using DevExpress.XtraEditors;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Data.FileInfo;
using static Dorverix.CafeMessenger.LogUtil;
using Dorverix.CafeMessenger.Security;

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// 메시지 첨부 파일 처리 컨트롤 도우미
    /// </summary>
    internal class MessageControlFileHandler
    {
        #region Structures

        /// <summary>
        /// 업로드 정보 저장을 위한 기본 구조
        /// </summary>
        private struct UploadFileStorage
        {
            #region Properties

            /// <summary>
            /// 요청 파일의 개수
            /// </summary>
            public int RequestCount
            {
                // Derived from the Files array instead of stored, so it always matches the last
                // array assigned by RequestFileUpload.
                get 
                {
                    // Before any upload request Files is null, so the count reads 0 and the
                    // default struct reports AllCompleted as true (0 == 0).
                    if (Files == null) return 0;

                    return Files.Length;
                }
            }
            /// <summary>
            /// 메시지 ID
            /// </summary>
            public long MessageId;
            /// <summary>
            /// 전송이 완료된 파일의 개수
            /// </summary>
            public int CompleteCount;
            /// <summary>
            /// 파일 정보들
            /// </summary>
            public UploadFileInfo[] Files;

            /// <summary>
            /// 현재 업로드 파일 중 현재 업로드 중인 정보들이 있는지 확인
            /// </summary>
            public bool AllCompleted
            {
                get 
                {
                    // Completion is a plain count comparison: with 3 files requested, the third
                    // matching completion event raises CompleteCount to 3 and this turns true.
                    return RequestCount == CompleteCount;
                }
            }

            #endregion
        }

        /// <summary>
        /// File 중에서도 Status 정보가 필요한 정보에 대한 처리
        /// </summary>
        private class AttachFileInfo : UploadFileInfo
        {
            /// <summary>
            /// Joins the server-side file name and the numeric value of FileType with a pipe,
            /// giving strings of the form "name|type" for the DB insert.
            /// </summary>
            private const string TRANSE_FORMAT = "{0}|{1}";

            /// <summary>
            /// AttachFile이 출처로 둔 Row 값
            /// </summary>
            public DataRow Row { get; private set; }
            /// <summary>
            /// 파일의 유형
            /// </summary>
            public MessageFileType FileType { get; private set; }
            /// <summary>
            /// 파일의 Full 경로
            /// </summary>
            public string FileFullName
            {
                get
                {
                    // LocalPath and ViewFileName are joined exactly as stored, with no separator
                    // inserted. This string is the key under which the entry sits in _fileDic.
                    return LocalPath + ViewFileName;
                }
            }
            /// <summary>
            /// 파일이 서버로 전송됐을 때 매겨지는 고유 ID
            /// </summary>
            public long UniqueId
            {
                get
                {
                    // The value lives in the row's "uniqueId" column, not in a field, so the cast
                    // needs the cell to hold a long.
                    return (long)Row["uniqueId"];
                }
                set
                {
                    // Writing goes straight into the bound row, so the file list's data source
                    // sees the ID once the file manager has assigned it.
                    Row["uniqueId"] = value;
                }
            }
            /// <summary>
            /// 파일 View용 이름
            /// </summary>
            public string ViewFileName { get; private set; }

            /// <summary>
            /// 첨부파일의 정보를 갖는 객체
            /// </summary>
            /// <param name="fileType">첨부파일의 유형</param>
            /// <param name="row">참조된 Row 정보</param>
            public AttachFileInfo(MessageFileType fileType, DataRow row)
                : this(fileType, row, (string)row["name"])
            {
            }

            /// <summary>
            /// 첨부파일의 정보를 갖는 객체
            /// </summary>
            /// <param name="fileType">첨부파일의 유형</param>
            /// <param name="row">참조된 Row 정보</param>
            /// <param name="uniqueFileName">서버로 전송할 때 사용되는 UniqueFileName</param>
            public AttachFileInfo(MessageFileType fileType, DataRow row, string uniqueFileName)
                : base(FileDestType.Message)
            {
                // Every property below is read from the row's columns, so a null row is rejected
                // before any of them is touched.
                if (row == null) throw new ArgumentNullException("AttachFile Row was null.");

                Row = row;
                FileType = fileType;
                // Length, LocalPath and ViewFileName are copied once from the len, path and name
                // columns; later edits to those cells are not reflected here.
                Length = (long)row["len"];
                LocalPath = (string)row["path"];
                // FileName is the name used toward the server and can differ from ViewFileName.
                // Bulk-loaded forwarded files pass the original item name here while the row holds
                // a converted display name.
                FileName = uniqueFileName;
                ViewFileName = (string)row["name"];
            }

            /// <summary>
            /// 참조된 Row 의 Data 중에서 FileFullName 을 구함
            /// </summary>
            /// <param name="row">참조 행의 정보</param>
            /// <returns></returns>
            public static string GetFileFullName(DataRow row)
            {
                // Builds the same path-plus-name string as FileFullName, but straight from a row.
                // This lets FileDelete find the dictionary key for a selected row without holding
                // the AttachFileInfo.
                return string.Format("{0}{1}", (string)row["path"], (string)row["name"]);
            }

            /// <summary>
            /// 파일전송 속도와 진행률을 참조된 Row 에 기록
            /// </summary>
            /// <param name="speed">파일전송 속도</param>
            /// <param name="progressInfo">파일전송 진행률</param>
            public void SetProgress(long speed, ProgressInfo progressInfo)
            {
                // BeginEdit and EndEdit bracket both writes, so the row's change is committed once
                // for speed and progress together. The speed is narrowed from long to int before
                // it is stored.
                Row.BeginEdit();
                Row["speed"] = (int)speed;
                Row["progress"] = progressInfo;
                Row.EndEdit();
            }

            #region Methods

            /// <summary>
            /// DB Insert 에 사용되는 파일의 정보
            /// </summary>
            /// <returns></returns>
            public string TransString()
            {
                // For a FileType whose byte value is 1 and a FileName of "a.txt", the result is
                // "a.txt|1". GetFileNameList collects these strings by reflection.
                return string.Format(TRANSE_FORMAT, FileName, (byte)FileType);
            }

            #endregion
        }

        /// <summary>
        /// 다운로드 파일 정보 저장을 위한 기본 구조
        /// </summary>
        private struct DownloadFileStorage
        {
            /// <summary>
            /// Holds only the entries from the most recent FileSave or FileSaveAll; each call
            /// replaces the array.
            /// </summary>
            public DownloadFileInfo[] Files;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// 파일의 개수가 변경되었음을 알리는 이벤트
        /// </summary>
        public event EventHandler FileCountChanged;
        /// <summary>
        /// 파일 Upload 가 모두 완료되었음을 알리는 이벤트
        /// </summary>
        public event EventHandler FileUploadCompleted;
        /// <summary>
        /// 파일을 첨부할 때 실행되는 확인 작업
        /// </summary>
        public event EventHandler<ActionEventArgs> PreFileAddCheck;

        #endregion

        #region Member variables

        // Variable to message managing

        /// <summary>
        /// 컨트롤의 주인
        /// </summary>
        private MessageControl _owner;

        // Variables to attached files managing

        /// <summary>
        /// 첨부파일의 정보를 담고 있는 DataTable
        /// </summary>
        private FileTable _dtFile;
        /// <summary>
        /// 첨부파일의 정보를 담고 있는 DataTable의 DataView
        /// </summary>
        private DataView _dvFile;
        /// <summary>
        /// 파일명을 키로 하고 정보를 검색할 수 있도록 저장한 Dictionary
        /// </summary>
        private Dictionary<string, FileTransmitBase> _fileDic;
        /// <summary>
        /// 첨부파일의 개수
        /// </summary>
        private int _fileCount;
        /// <summary>
        /// 업로드 요청 파일정보
        /// </summary>
        private UploadFileStorage _upload;
        /// <summary>
        /// 다운로드 요청 파일정보
        /// </summary>
        private DownloadFileStorage _download;

        // attached files controls

        /// <summary>
        /// 첨부 파일의 목록을 제공하는 컨트롤
        /// </summary>
        private SmartListBox _lst;
        /// <summary>
        /// 첨부 파일목록 표출을 위한 컨트롤의 Container
        /// </summary>
        private DevExpress.XtraEditors.SplitContainerControl _split;
        /// <summary>
        /// 첨부 파일과 연관된 Control
        /// </summary>
        private MessageInputControl _input;
        
        #endregion

        #region Properties

        /// <summary>
        /// 첨부파일 최대 개수
        /// </summary>
        private static int FileMaxCount
        {
            // Read from SystemLoader on every access. In the add paths a value of 0 turns the
            // count limit off.
            get { return SystemLoader.MessageMaxCount; }
        }
        /// <summary>
        /// 첨부파일 최대 크기 (개당)
        /// </summary>
        private static long FileMaxSize
        {
            // Per-file limit in bytes. No value turns this check off, unlike the count limit.
            get { return SystemLoader.MessageMaxSize; }
        }
        /// <summary>
        /// 첨부파일 매니저
        /// </summary>
        private static ITransmitManager FileManager
        {
            // The shared transmit manager; upload and download requests and the upload-completion
            // event all go through it.
            get { return SystemLoader.FileManager; }
        }
        /// <summary>
        /// 다운로드 파일을 받을 기본 경로
        /// </summary>
        private static string DownPath
        {
            // Default download folder. It may be a UNC network path, which the save methods handle
            // separately.
            get { return SystemLoader.Environment.Basic.DownPath; }
        }
        /// <summary>
        /// 첨부파일 삭제 가능 여부
        /// </summary>
        private bool FileDeleteEnabled
        {
            get 
            {
                // This and the other menu-state properties read false and ignore writes when
                // AddControls found no input control.
                if (_input == null) return false;

                return _input.FileDeleteEnabled; 
            }
            set 
            {
                if (_input == null) return;

                _input.FileDeleteEnabled = value; 
            }
        }
        /// <summary>
        /// 첨부파일 저장 가능 여부 (파일 속성)
        /// </summary>
        private bool FileSaveEnabled
        {
            get 
            {
                if (_input == null) return false;

                return _input.FileSaveEnabled; 
            }
            set 
            {
                if (_input == null) return;
                _input.FileSaveEnabled = value; 
            }
        }
        /// <summary>
        /// 첨부파일 저장 가능 여부 (폴더 지정)
        /// </summary>
        private bool FileSaveAsEnabled
        {
            get 
            {
                if (_input == null) return false;

                return _input.FileSaveAsEnabled; 
            }
            set 
            {
                if (_input == null) return;

                _input.FileSaveAsEnabled = value;
            }
        }
        /// <summary>
        /// 전체 첨부파일 저장 가능 여부 (폴더 지정)
        /// </summary>
        private bool FileSaveAllEnabled
        {
            get
            {
                if (_input == null) return false;

                return _input.FileSaveAllEnabled;
            }
            set
            {
                if (_input == null) return;

                _input.FileSaveAllEnabled = value;
            }
        }
        /// <summary>
        /// 전체 첨부파일 저장 가능 여부 (내부 저장소 경로로 저장)
        /// </summary>
        private bool FileLocSaveAllEnabled
        {
            get
            {
                if (_input == null) return false;

                return _input.FileLocSaveAllEnabled;
            }
            set
            {
                if (_input == null) return;

                _input.FileLocSaveAllEnabled = value;
            }
        }
        /// <summary>
        /// 첨부 파일의 개수
        /// </summary>
        public int FileCount
        {
            get
            {
                return _fileCount;
            }
            set
            {
                // The layout refresh and FileCountChanged fire only on a real change of value.
                // Setting the same count again does nothing, which is why ResetControlLayout calls
                // OnFileCountChanged directly.
                if (_fileCount != value)
                {
                    _fileCount = value;
                    OnFileCountChanged();
                }
            }
        }
        /// <summary>
        /// 읽기 모드 여부
        /// </summary>
        public bool IsReadMode
        {
            get
            {
                // Read mode flips the handler's behaviour: adding, deleting and drag-drop are
                // blocked, while double-click download and the save buttons become active.
                return _owner.IsReadMode;
            }
        }
        /// <summary>
        /// 첨부 파일의 총 사이즈
        /// </summary>
        public long TotalLength { get; private set; }
        /// <summary>
        /// 첨부파일 리스트 사용 여부
        /// </summary>
        public bool FileListEnabled
        {
            get
            {
                // Uses _lst without a null check, so it needs the list box to have been found by
                // AddControls.
                return _lst.Enabled;
            }
            set
            {
                _lst.Enabled = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// 첨부파일 컨트롤 도우미 생성
        /// </summary>
        /// <param name="owner">메세지 컨트롤</param>
        /// <param name="dests">추가할 컨트롤 목록</param>
        public MessageControlFileHandler(MessageControl owner, Object[] dests)
        {
            // AddControls must run before the list box is configured, because it is what fills
            // _lst, _split and _input from the owner's control array.
            _owner = owner;
            AddControls(dests);
            _dtFile = new FileTable();
            // The view wraps the table and is the list's data source, so rows added to or removed
            // from _dtFile show up in the list without further calls.
            _dvFile = new DataView(_dtFile);

            // The list box is wired only when one named "lstFile" was supplied.
            if (_lst != null)
            {
                _lst.AllowDrop = true;
                _lst.BorderStyle = BorderStyle.None;
                // Both display and value come from the table's "name" column, the file name
                // without its folder.
                _lst.DisplayMember = "name";
                _lst.ValueMember = "name";
                _lst.DataSource = _dvFile;
                _lst.DoubleClick += FileListBox_DoubleClick;
                _lst.KeyDown += FileListBox_KeyDown;
                _lst.SelectedIndexChanged += FileListBox_SelectedIndexChanged;
            }

            // Keyed by the same path-plus-name string as AttachFileInfo.FileFullName. Every add,
            // delete and clear updates this dictionary and the table together.
            _fileDic = new Dictionary<string, FileTransmitBase>();

            // The drop is handled on the owner control, so files dropped anywhere on the message
            // control are attached, not only on the list.
            _owner.DragDrop += DragDrop;
            _owner.Disposed += Disposed;

            // A static event keeps this handler reachable until Disposed removes the subscription.
            UIUtils.SizeModeChanged += SizeModeChanged;

            // Applies the current font size and item height and sizes the splitter for an empty
            // list. This dereferences _lst and _split, so both must have been found.
            ResetControlLayout();
        }

        #endregion

        #region Control Event handlers

        private void Disposed(object sender, EventArgs e)
        {
            // Unsubscribes from the static event before the table is released, so a later
            // size-mode change does not reach a handler whose data is gone.
            UIUtils.SizeModeChanged -= SizeModeChanged;

            if (_fileDic != null)
            {
                // Nulling the dictionary makes late upload or download progress callbacks return
                // early instead of looking up entries.
                _fileDic.Clear();
                _fileDic = null;
            }

            if (_dtFile != null)
            {
                // The table is emptied and disposed before the view that wraps it.
                _dtFile.Clear();
                _dtFile.Dispose();
                _dtFile = null;
            }

            if (_dvFile != null)
            {
                _dvFile.Dispose();
                _dvFile = null;
            }
        }
        /// <summary>
        /// 드래그앤드롭했을 때 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DragDrop(object sender, DragEventArgs e)
        {
            //읽기 모드에서는 동작하지 않는다.
            if (IsReadMode) return;

            // Only the file-drop format is accepted; other dragged data such as text is ignored.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                //첨부 기능이 없을 경우 드랍 파일 첨부 가능 안 함.
                if (!MyInfo.Instance.Auth.MessageFileTrnas) return;
                // The dropped paths go through the public FileAdd, so they are routed to
                // SecuFileManager first whenever that system is in use.
                FileAdd((string[])e.Data.GetData("FileDrop"));
            }
        }
        #endregion

        #region Common utils

        /// <summary>
        /// Resolves a localisation key to display text for captions and messages.
        /// </summary>
        private static string GetStr(string name)
        {
            return Localizer.GetString(name);
        }
        #endregion

        #region Control functions

        /// <summary>
        /// 주어진 컨트롤을 계산
        /// </summary>
        /// <param name="dests">컨트롤 목록</param>
        internal void AddControls(object[] dests)
        {
            // With no array the control fields stay null, and the code that dereferences _lst or
            // _split without a check will fail.
            if (dests == null) return;

            Type type;
            PropertyInfo pInfo;
            string name;

            foreach (Object ctrl in dests)
            {
                // Controls are matched by their Name property through reflection, so any object
                // with a Name property can be passed. Objects without that property are skipped.
                type = ctrl.GetType();
                pInfo = type.GetProperty("Name");
                if (pInfo == null) continue;

                name = (string)pInfo.GetValue(ctrl, null);

                // Only these three exact names are recognised. If the object is not of the
                // expected type, the "as" cast stores null, and a later object with the same name
                // overwrites an earlier one.
                switch (name)
                {
                    case "lstFile":
                        _lst = ctrl as SmartListBox;
                        break;
                    case "split2":
                        _split = ctrl as SplitContainerControl;
                        break;
                    case "msgInputControl":
                        _input = ctrl as MessageInputControl;
                        break;
                }
            }
        }
        #endregion

        #region File dialog

        /// <summary>
        /// 불러오기 위한 다이얼로그 표시
        /// </summary>
        private void ShowOpenFileDialog()
        {
            // The dialog's title combines the owner's parent caption with a localised "attach
            // file" label. Multiselect lets several files be added in one step.
            OpenFileDialog dlg = CoreUtils.CreateOpenFileDialog();

            dlg.Title = string.Format("{0} {1}", _owner.ParentCaption, GetStr("Sid.Frm_Txt_Attatch_File"));
            dlg.Multiselect = true;

            DialogResult result = dlg.ShowDialog(_owner.FindForm());
            if (result == DialogResult.OK)
            {
                // All chosen paths go through the same checks and secure-file routing as dropped
                // files.
                FileAdd(dlg.FileNames);
            }
        }
        #endregion

        #region File Upload Functions

        /// <summary>
        /// 첨부 파일의 경로를 반환한다.
        /// </summary>
        /// <returns>첨부 파일의 경로</returns>
        public string[] GetFileNameList()
        {
            // With no attachments this returns null, while GetFileSimpleNameList returns an empty
            // array.
            if (FileCount == 0) return null;

            List<string> list = new List<string>();
            Dictionary<string, FileTransmitBase>.ValueCollection values = _fileDic.Values;

            foreach (FileTransmitBase info in values)
            {
                // TransString is looked up on each entry's runtime type. Entries whose type lacks
                // that method are skipped with a warning, so the result can be shorter than
                // FileCount.
                MethodInfo method = info.GetType().GetMethod("TransString");
                if (method == null)
                {
                    DLog.WARN(string.Format("{0} Method not Found", "MessageControlFileHandler.GetFileNameList"));
                    continue;
                }

                // Each string has the form "uniqueName|type"; the order follows the dictionary's
                // enumeration.
                list.Add((string)method.Invoke(info, null));
            }

            return list.ToArray();
        }
        /// <summary>
        /// 첨부 파일의 간단 명칭 (경로를 제외한 이름만 있는) 목록 정보를 얻음
        /// </summary>
        /// <returns></returns>
        public string[] GetFileSimpleNameList()
        {
            // Returns an empty array rather than null when nothing is attached.
            if (FileCount == 0) return new string[0];

            List<string> list = new List<string>();
            Dictionary<string, FileTransmitBase>.ValueCollection values = _fileDic.Values;

            foreach (FileTransmitBase info in values)
            {
                // FileName is the server-side name. For forwarded files this is the original item
                // name, not the converted name shown in the list.
                list.Add(info.FileName);
            }

            return list.ToArray();
        }
        /// <summary>
        /// 파일의 업로드가 필요한 파일이 있는지 확인
        /// </summary>
        /// <returns>업로드할 파일이 존재하는지 여부</returns>
        public bool GetHasUploadFile()
        {
            // Returns true at the first entry of type NewAttach. It returns false for an empty set
            // and for a set holding only forwarded files, which need no upload.
            Dictionary<string, FileTransmitBase>.ValueCollection values = _fileDic.Values;

            foreach (FileTransmitBase item in values)
            {
                // FileType is read by reflection; entries without that property are logged and do
                // not count as uploads.
                PropertyInfo pInfo = item.GetType().GetProperty("FileType");
                if (pInfo == null)
                {
                    DLog.WARN(string.Format("{0} FileType Property not Found", "MessageControlFileHandler.GetHasUploadFile"));
                    continue;
                }

                MessageFileType fType = (MessageFileType)pInfo.GetValue(item, null);
                if (fType == MessageFileType.NewAttach) return true;
            }

            return false;
        }
        /// <summary>
        /// 메시지로 보낼 전송파일의 정보를 얻기
        /// </summary>
        /// <returns></returns>
        private UploadFileInfo[] GetUploadFileInfo()
        {
            // Builds the upload list from the dictionary. Only entries of type NewAttach are
            // included, since forwarded attachments are already stored on the server.
            List<UploadFileInfo> list = new List<UploadFileInfo>();
            Dictionary<string, FileTransmitBase>.ValueCollection values = _fileDic.Values;

            // The loop variable is typed as AttachFileInfo, so each dictionary value is cast to
            // that type as it is enumerated.
            foreach (AttachFileInfo afInfo in values)
            {
                if (afInfo == null)
                {
                    DLog.WARN(string.Format("{0} AttachFileInfo is NULL", "MessageControlFileHandler.GetUploadFileInfo"));
                    continue;
                }

                if (afInfo.FileType == MessageFileType.NewAttach)
                {
                    // info refers to the same object that sits in the dictionary. The settings and
                    // the progress subscription therefore apply to the stored entry itself.
                    UploadFileInfo info = afInfo;
                    // Requests the whole file as a byte transfer from offset 0, with the expected
                    // length equal to the file length taken from the row.
                    info.TransType = FileTransType.Byte;
                    info.Index = 0;
                    info.ExpectedLength = afInfo.Length;
                    // The progress subscription is removed again for each file in
                    // OnFileUploadCompleted once its completion event matches.
                    info.Progressed += UploadTransmitProgressed;

                    list.Add(info);
                }
            }

            return list.ToArray();
        }
        #endregion

        #region Uploading

        /// <summary>
        /// 파일 업로드를 시작되었음을 서버에 요청
        /// </summary>
        /// <param name="msgId">메시지 식별자</param>
        public void RequestFileUpload(long msgId)
        {
            FileDestInfo info = new FileDestInfo(FileDestType.Message);
            info.MessageID = msgId;

            // The storage is reset before subscribing, so the completion count starts from zero
            // for this message.
            _upload.MessageId = msgId;
            _upload.Files = GetUploadFileInfo();
            _upload.CompleteCount = 0;

            DLog.INFO(string.Format("[{0}] Upload File Count: {1}", "MessageControlFileHandler.RequestFileUpload", _upload.RequestCount));

            // The completion handler is attached before the upload starts and detached once all
            // requested files report completion.
            FileManager.FileUploadCompleted += OnFileUploadCompleted;
            FileManager.UploadFromMessage(info, _upload.Files);

            // After UploadFromMessage returns, each file's UniqueId is copied into its row.
            // Completion events are matched against the IDs held in _upload.Files.
            foreach (UploadFileInfo item in _upload.Files)
            {
                // For entries added from local files, FileName equals the row name and LocalPath
                // is the row path, so this rebuilds the dictionary key.
                string fileFullname = item.LocalPath + item.FileName;
                AttachFileInfo afInfo = (AttachFileInfo)_fileDic[fileFullname];
                afInfo.UniqueId = item.UniqueId;
            }
        }
        /// <summary>
        /// 파일 전송량에 대한 처리
        /// </summary>
        /// <param name="sender">메신저</param>
        /// <param name="e">전송 정보</param>
        private void UploadTransmitProgressed(object sender, ProgressInfoEventArgs e)
        {
            // The sender is the transmit entry whose progress changed; any other sender is
            // ignored.
            UploadFileInfo fInfo = sender as UploadFileInfo;
            if (fInfo == null) return;
            // After Disposed has run, the dictionary is null and late progress reports are
            // dropped.
            if (_fileDic == null) return;

            string fileFullname = fInfo.LocalPath + fInfo.FileName;
            AttachFileInfo afInfo = _fileDic[fileFullname] as AttachFileInfo;

            // The same lock object is taken by the add paths while inserting rows, so the progress
            // write and a row insert do not overlap.
            lock (_dtFile)
            {
                afInfo.SetProgress(e.Progress.Speed, e.Progress);
            }

            DLog.DEBUG("[MessageControlFileHandler.UploadTransmitProgressed] Name: {0} - {1}%", afInfo.FileName, e.Progress.Percent);
        }

        /// <summary>
        /// 서버에 파일 업로드가 완료된 시점
        /// </summary>
        /// <param name="sender">파일 매니저</param>
        /// <param name="e">새로누이트 파일 정보</param>
        private void OnFileUploadCompleted(object sender, FileEventArgs e)
        {
            // Ignores completion events that arrive before any request, or for a request that had
            // no new files.
            if (_upload.Files == null || _upload.RequestCount == 0) return;
            
            DLog.DEBUG("[MessageControlFileHandler.OnFileUploadCompleted] File Upload Completed {0}, {1}   RequestCount:{2} CompletedCount:{3} ", e.UniqueID, e.ManagedFileName, _upload.RequestCount, _upload.CompleteCount);

            // The count update is guarded by a lock on this handler.
            lock (this)
            {
                foreach (UploadFileInfo item in _upload.Files)
                {
                    // Files are matched by the server-assigned UniqueId. Each matching item raises
                    // CompleteCount by one and loses its progress handler.
                    if (item.UniqueId == e.UniqueID)
                    {
                        item.Progressed -= UploadTransmitProgressed;
                        _upload.CompleteCount++;
                        DLog.DEBUG("[MessageControlFileHandler.OnFileUploadCompleted] File Upload Completed. Remove Event. / Name: {0}", item.FileName);
                    }
                }
            }

            // Once the counts are equal, the handler detaches from the shared manager and raises
            // FileUploadCompleted exactly at that point. With 2 files requested, this happens on
            // the second matching event.
            if (_upload.AllCompleted)
            {
                DLog.INFO("[MessageControlFileHandler.OnFileUploadCompleted] File Upload All Completed. UniqueId:{0} RequestCount:{1} CompletedCount:{2} ", e.UniqueID, _upload.RequestCount, _upload.CompleteCount);
                FileManager.FileUploadCompleted -= OnFileUploadCompleted;

                if (FileUploadCompleted != null)
                    FileUploadCompleted(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Download

        /// <summary>
        /// 파일을 더블 클릭할 때 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileListBox_DoubleClick(object sender, EventArgs e)
        {
            //읽기 모드가 아니면 해당되지 않는다.
            if (!IsReadMode) return;

            //선택된 파일이 없을 경우
            if (_lst.SelectedIndex == -1) return;
            // Both a selected index and a bound row are required, since the download uses the
            // row's name and length columns.
            if (_lst.SelectedDataRow == null) return;

            DataRow row = _lst.SelectedDataRow;

            // Double-click does not use FileSave. It opens a separate progress window, modeless
            // via Show, which is given the message ID, the file name, the default download folder
            // and the length.
            frmFileDownloadProgress prg = new frmFileDownloadProgress();
            prg.StartPosition = FormStartPosition.CenterScreen;
            prg.SetData(_owner.MessageId, (string)row["name"], DownPath, (long)row["len"]);
            prg.Show();
        }

        /// <summary>
        /// 파일을 저장
        /// </summary>
        /// <param name="option">추가 기능 사용 설정</param>
        private void FileSave(bool option)
        {
            // Saving acts only on the selected row; with nothing selected it returns before any
            // dialog is shown.
            if (_lst.SelectedIndex == -1) return;
            if (_lst.SelectedDataRow == null) return;

            DataRow row = _lst.SelectedDataRow;
            FileDestInfo destInfo = new FileDestInfo(FileDestType.Message) { MessageID = _owner.MessageId };
            // A fresh single-entry array replaces any earlier download set.
            _download.Files = new DownloadFileInfo[1];

            DownloadFileInfo file;
            string path = DownPath;
            // The suggested local name is derived from the row's name by
            // CoreUtils.GetAttachFileName.
            string localFileName = CoreUtils.GetAttachFileName((string)row["name"]);
            // option true is the save-as path: the user always picks the target folder and file
            // name.
            if (option)
            {
                DirectoryInfo dInfo = new DirectoryInfo(CoreUtils.ConvertFolderPath(path));
                // A root that starts with two backslashes is a UNC network share. In that case the
                // dialog starts on the desktop instead of the share.
                bool remote = dInfo.Root.FullName.StartsWith("\\\\");

                if (remote)
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                // The dialog returns the full chosen file path, or null on cancel. The directory
                // and name are split out of it below.
                path = ClientUtils.ShowDownloadFolderSelect(_owner.FindForm(), path, localFileName);
                //메지시 창을 띄우고 사용자가 취소를 한 경우이다. 파일명까지 출력된 길이를 사용해야 하므로 일찍 체크
                if (path == null) return;

                FileInfo finfo = new FileInfo(path);
                path = finfo.DirectoryName;
                localFileName = finfo.Name;
            }
            else
            {
                DirectoryInfo dInfo = new DirectoryInfo(CoreUtils.ConvertFolderPath(path));
                bool remote = dInfo.Root.FullName.StartsWith("\\\\");

                // Without option the default folder is used silently, unless it is unavailable.
                // For a network path that means the folder itself does not exist.
                if (remote)
                {
                    if (!dInfo.Exists)
                    {
                        string caption = GetStr("Sid.Frm_DnPrg_FileDown");
                        string buff = string.Format("{0}: {1}\r\n{2}"
                                                         , GetStr("Sid.Frm_DnPrg_NetPath")
                                                         , path
                                                         , GetStr("Sid.Frm_DnPrg_PathNotFound"));

                        DialogResult dr = XtraMessageBox.Show(buff,
                                                                caption,
                                                                MessageBoxButtons.OKCancel,
                                                                MessageBoxIcon.Information);

                        //다른 저장 경로를 선택한 경우
                        if (dr == DialogResult.OK)
                        {
                            // On OK the user picks another target starting from the desktop; on
                            // Cancel the save is abandoned.
                            path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                            path = ClientUtils.ShowDownloadFolderSelect(_owner.FindForm(), path, localFileName);
                            //메지시 창을 띄우고 사용자가 취소를 한 경우이다. 파일명까지 출력된 길이를 사용해야 하므로 일찍 체크
                            if (path == null) return;

                            FileInfo finfo = new FileInfo(path);
                            path = finfo.DirectoryName;
                            localFileName = finfo.Name;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                else
                {
                    // For a local path only the drive's readiness is checked, such as a removable
                    // drive with no media, not whether the folder exists.
                    DriveInfo drvInfo = new DriveInfo(dInfo.Root.Name);
                    if (!drvInfo.IsReady)
                    {
                        string caption = GetStr("Sid.Frm_DnPrg_FileDown");
                        string buff = string.Format("{0}: {1}\r\n{2}"
                                                         , GetStr("Sid.Frm_DnPrg_Path")
                                                         , path
                                                         , GetStr("Sid.Frm_DnPrg_PathNotFound"));

                        DialogResult dr = XtraMessageBox.Show(buff,
                                                                caption,
                                                                MessageBoxButtons.OKCancel,
                                                                MessageBoxIcon.Information);

                        //다른 저장 경로를 선택한 경우
                        if (dr == DialogResult.OK)
                        {
                            // Here the picker starts at the original default path, not the
                            // desktop.
                            path = ClientUtils.ShowDownloadFolderSelect(_owner.FindForm(), path, localFileName);
                            //메지시 창을 띄우고 사용자가 취소를 한 경우이다. 파일명까지 출력된 길이를 사용해야 하므로 일찍 체크
                            if (path == null) return;

                            FileInfo finfo = new FileInfo(path);
                            path = finfo.DirectoryName;
                            localFileName = finfo.Name;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }

            // A single-file save always fills slot 0 of the one-element array.
            int n = 0;
            _download.Files[n] = new DownloadFileInfo(FileDestType.Message);
            file = _download.Files[n];
            file.FileName = (string)row["name"];
            file.LocalFileName = localFileName;
            file.LocalPath = path;
            file.TransType = FileTransType.Byte;
            file.Length = (long)row["len"];
            file.Index = 0;
            file.ExpectedLength = (long)row["len"];
            // Overwrite is allowed only for save-as, where the user chose the exact target name;
            // the default save passes false.
            file.IsOverWrite = option;
            file.Progressed += DownloadTransmitProgressed;

            // After the request, the server-assigned IDs are copied back into the rows. Read-mode
            // rows are loaded with an empty path, so their dictionary key is just the row name,
            // which equals item.FileName.
            FileManager.DownloadFromMessage(destInfo, _download.Files);
            foreach (DownloadFileInfo item in _download.Files)
            {
                string name = item.FileName;
                AttachFileInfo afInfo = (AttachFileInfo)_fileDic[name];
                afInfo.UniqueId = item.UniqueId;
            }
        }
        /// <summary>
        /// 파일을 전체 저장
        /// </summary>
        /// <param name="option">추가 기능 사용 설정</param>
        private void FileSaveAll(bool option)
        {
            FileDestInfo destInfo = new FileDestInfo(FileDestType.Message);
            destInfo.MessageID = _owner.MessageId;
            // The array is sized from FileCount and filled from the view below. This relies on the
            // unfiltered view holding exactly the table's rows.
            _download.Files = new DownloadFileInfo[FileCount];

            DownloadFileInfo file;
            string path = DownPath;

            // option true always asks for a folder; the returned path is used directly as the
            // target directory.
            if (option)
            {
                DirectoryInfo dInfo = new DirectoryInfo(CoreUtils.ConvertFolderPath(path));
                bool remote = dInfo.Root.FullName.StartsWith("\\\\");

                if (remote)
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                // This picker overload takes no file name, since every attachment keeps its own
                // derived name.
                path = ClientUtils.ShowDownloadFolderSelect(_owner.FindForm(), path);
                //메지시 창을 띄우고 사용자가 취소를 한 경우이다. 파일명까지 출력된 길이를 사용해야 하므로 일찍 체크
                if (path == null) return;
               
            }
            else
            {
                DirectoryInfo dInfo = new DirectoryInfo(CoreUtils.ConvertFolderPath(path));
                bool remote = dInfo.Root.FullName.StartsWith("\\\\");

                if (remote)
                {
                    if (!dInfo.Exists)
                    {
                        string caption = GetStr("Sid.Frm_DnPrg_FileDown");
                        string buff = string.Format("{0}: {1}\r\n{2}"
                                                         , GetStr("Sid.Frm_DnPrg_NetPath")
                                                         , path
                                                         , GetStr("Sid.Frm_DnPrg_PathNotFound"));

                        DialogResult dr = XtraMessageBox.Show(buff,
                                                                caption,
                                                                MessageBoxButtons.OKCancel,
                                                                MessageBoxIcon.Information);

                        //다른 저장 경로를 선택한 경우
                        if (dr == DialogResult.OK)
                        {
                            path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                            path = ClientUtils.ShowDownloadFolderSelect(_owner.FindForm(), path);
                            //메지시 창을 띄우고 사용자가 취소를 한 경우이다. 파일명까지 출력된 길이를 사용해야 하므로 일찍 체크
                            if (path == null) return;

                            FileInfo finfo = new FileInfo(path);
                            path = finfo.DirectoryName;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                else
                {
                    DriveInfo drvInfo = new DriveInfo(dInfo.Root.Name);
                    if (!drvInfo.IsReady)
                    {
                        string caption = GetStr("Sid.Frm_DnPrg_FileDown");
                        string buff = string.Format("{0}: {1}\r\n{2}"
                                                         , GetStr("Sid.Frm_DnPrg_Path")
                                                         , path
                                                         , GetStr("Sid.Frm_DnPrg_PathNotFound"));

                        DialogResult dr = XtraMessageBox.Show(buff,
                                                                caption,
                                                                MessageBoxButtons.OKCancel,
                                                                MessageBoxIcon.Information);

                        //다른 저장 경로를 선택한 경우
                        if (dr == DialogResult.OK)
                        {
                            path = ClientUtils.ShowDownloadFolderSelect(_owner.FindForm(), path);
                            //메지시 창을 띄우고 사용자가 취소를 한 경우이다. 파일명까지 출력된 길이를 사용해야 하므로 일찍 체크
                            if (path == null) return;

                            FileInfo finfo = new FileInfo(path);
                            path = finfo.DirectoryName;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }

            int n = 0;
            // One entry per row in view order; n advances so that each row fills the next array
            // slot.
            foreach (DataRowView item in _dvFile)
            {
                DataRow row = item.Row;

                _download.Files[n] = new DownloadFileInfo(FileDestType.Message);
                file = _download.Files[n];
                file.FileName = (string)row["name"];
                // Each local name is derived from the row's name, the same way FileSave derives
                // it.
                file.LocalFileName = CoreUtils.GetAttachFileName(file.FileName);
                file.LocalPath = path;
                file.TransType = FileTransType.Byte;
                file.Length = (long)row["len"];
                file.Index = 0;
                file.ExpectedLength = (long)row["len"];
                file.Progressed += DownloadTransmitProgressed;

                n++;
            }

            // The whole set is requested in one call. The IDs are then written back to each row
            // through the name-keyed dictionary entries.
            FileManager.DownloadFromMessage(destInfo, _download.Files);
            foreach (DownloadFileInfo item in _download.Files)
            {
                string name = item.FileName;
                AttachFileInfo afInfo = (AttachFileInfo)_fileDic[name];
                afInfo.UniqueId = item.UniqueId;
            }
        }

        /// <summary>
        /// 파일 전송량에 대한 처리
        /// </summary>
        /// <param name="sender">전송파일</param>
        /// <param name="e">전송 정보</param>
        private void DownloadTransmitProgressed(object sender, ProgressInfoEventArgs e)
        {
            // Downloads look entries up by FileName alone, matching the empty-path keys given to
            // read-mode rows.
            DownloadFileInfo fInfo = sender as DownloadFileInfo;
            if (fInfo == null) return;
            if (_fileDic == null) return;

            string name = fInfo.FileName;
            AttachFileInfo afInfo = _fileDic[name] as AttachFileInfo;

            // Takes the same table lock as the upload progress handler and the add paths.
            lock (_dtFile)
            {
                afInfo.SetProgress(e.Progress.Speed, e.Progress);
            }

            DLog.INFO(string.Format("[{0}] Name: {1} - {2}%", "MessageControlFileHandler.DownloadTransmitProgressed", afInfo.FileName, e.Progress.Percent));
        }
        #endregion

        #region File Add / Delete

        /// <summary>
        /// 첨부할 파일을 추가
        /// </summary>
        /// <param name="fileNames">추가할 파일들의 이름</param>
        public void FileAdd(string[] fileNames)
        {
            // The single-argument form always allows routing through the secure-file system.
            FileAdd(fileNames, true);
        }
        public void FileAdd(string[] fileNames, bool SecuFileSystem)
        {
            // When both the argument and the global setting allow it, the paths go to
            // SecuFileManager and this method returns at once. SecuFileCompleted later applies the
            // same checks to the files it accepted.
            if (SecuFileSystem && SecuFileManager.UseSecuFileSystem)
            {
                SecuFileManager.Request(_owner, fileNames, SecuFileCompleted);
                return;
            }
            FileInfo fInfo;
            // The limits are read once, so a whole batch is checked against the same values.
            int MAX_COUNT = FileMaxCount;
            long MAX_SIZE = FileMaxSize;
            bool isOverCount = false;
            bool isOverSize = false;
            string format;

            foreach (string fileName in fileNames)
            {
                // Paths that are not existing files are skipped without a message; File.Exists is
                // also false for directories.
                if (File.Exists(fileName) == false)
                    continue;

                fInfo = new FileInfo(fileName);

                //첨부 파일 개수 체크
                if (MAX_COUNT != 0 && FileCount >= MAX_COUNT)
                {
                    isOverCount = true;
                    break;
                }

                // 파일 최대 크기 체크
                if (fInfo.Length > MAX_SIZE)
                {
                    isOverSize = true;
                    continue;
                }

                // The duplicate check compares the file's full path with the dictionary keys, and
                // it shows one message per duplicate found.
                if (_fileDic.ContainsKey(fInfo.FullName))
                {
                    string caption = _owner.ParentCaption ?? string.Empty;
                    string msg = string.Format("{0}\r\n{1}"
                                                    , GetStr("Sid.Frm_WMsg_Warn_AlreadyAttach")
                                                    , fInfo.Name);

                    DevExpress.XtraEditors.XtraMessageBox.Show(_owner.FindForm(),
                                                        msg,
                                                        caption,
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Information);
                }
                else
                {
                    FileAdd(fInfo);
                }
            }

            //첨부 파일이 너무 많음
            if (isOverCount)
            {
                string caption = string.Format("{0} - {1}", _owner.ParentCaption ?? string.Empty, GetStr("Sid.Frm_WMsg_Cap_FileCountOver"));
                format = string.Format(GetStr("Sid.Frm_WMsg_Fmt_FileCountOver"), MAX_COUNT);

                DevExpress.XtraEditors.XtraMessageBox.Show(_owner.FindForm(),
                                                           format,
                                                           caption,
                                                           MessageBoxButtons.OK,
                                                           MessageBoxIcon.Information);
                return;
            }

            //첨부 파일의 용량이 너무 큼
            if (isOverSize)
            {
                string caption = string.Format("{0} - {1}", _owner.ParentCaption ?? string.Empty, GetStr("Sid.Frm_WMsg_Cap_FileSizeOver"));
                format = string.Format(GetStr("Sid.Frm_WMsg_Fmt_FileSizeOver"), CoreUtils.ConvertFileLength(MAX_SIZE));

                DevExpress.XtraEditors.XtraMessageBox.Show(_owner.FindForm(),
                                                           format,
                                                           caption,
                                                           MessageBoxButtons.OK,
                                                           MessageBoxIcon.Information);
                return;
            }
        }

        /// <summary>
        /// <see cref="FileInfo"/>을 이용한 파일의 추가
        /// </summary>
        /// <param name="fInfo">파일의 정보</param>
        private void FileAdd(FileInfo fInfo)
        {
            DataRow row = null;

            // AcceptChanges marks the new row as unchanged right after the insert, under the same
            // lock the progress handlers use.
            lock (_dtFile)
            {
                // The row stores the folder from DirectoryName and the bare name separately;
                // FileFullName and GetFileFullName rebuild the key from them.
                row = _dtFile.AddForMessage(fInfo.Name, fInfo.DirectoryName, fInfo.Extension, fInfo.Length, FileStatus.NewAttachmentCheckAll);
                _dtFile.AcceptChanges();
            }

            // A null row leaves the dictionary and FileCount untouched, so table and dictionary
            // stay in step.
            if (row == null)
            {
                DLog.WARN(string.Format("[MessageControlFileHandler.FileAdd(FileInfo)] FileDataRow is NULL / FileName: {0}", fInfo.FullName));
                return;
            }

            AttachFileInfo afInfo = new AttachFileInfo(MessageFileType.NewAttach, row);
            // Dictionary.Add throws if the key already exists.
            _fileDic.Add(afInfo.FileFullName, afInfo);
            // Taking the count from the table row total triggers the relayout through the
            // FileCount setter whenever the total changes.
            FileCount = _dtFile.Rows.Count;
            DLog.INFO("[MessageControlFileHandler.FileAdd(FileInfo)] Attatch File Add : {0}", fInfo.Name);
        }

        /// <summary>
        /// Runs when SecuFileManager finishes. It applies the same existence, count, size and
        /// duplicate checks to the files it reports as successful, then adds them without routing
        /// them through the secure system again.
        /// </summary>
        private void SecuFileCompleted(object sender, SecuFileEventArgs e)
        {
            FileInfo fInfo;
            int MAX_COUNT = FileMaxCount;
            long MAX_SIZE = FileMaxSize;
            bool isOverCount = false;
            bool isOverSize = false;
            string format;

            // Only e.SuccessFile is attached; the files in e.FailedFile are reported together at
            // the end.
            foreach (string fileName in e.SuccessFile)
            {
                if (File.Exists(fileName) == false)
                    continue;

                fInfo = new FileInfo(fileName);

                //첨부 파일 개수 체크
                if (MAX_COUNT != 0 && FileCount >= MAX_COUNT)
                {
                    isOverCount = true;
                    break;
                }

                // 파일 최대 크기 체크
                if (fInfo.Length > MAX_SIZE)
                {
                    isOverSize = true;
                    continue;
                }

                if (_fileDic.ContainsKey(fInfo.FullName))
                {
                    string caption = _owner.ParentCaption ?? string.Empty;
                    string msg = string.Format("{0}\r\n{1}"
                                                    , GetStr("Sid.Frm_WMsg_Warn_AlreadyAttach")
                                                    , fInfo.Name);

                    DevExpress.XtraEditors.XtraMessageBox.Show(_owner.FindForm(),
                                                        msg,
                                                        caption,
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Information);
                }
                else
                {
                    FileAdd(fInfo);
                }
            }

            //첨부 파일이 너무 많음
            if (isOverCount)
            {
                string caption = string.Format("{0} - {1}", _owner.ParentCaption ?? string.Empty, GetStr("Sid.Frm_WMsg_Cap_FileCountOver"));
                format = string.Format(GetStr("Sid.Frm_WMsg_Fmt_FileCountOver"), MAX_COUNT);

                DevExpress.XtraEditors.XtraMessageBox.Show(_owner.FindForm(),
                                                           format,
                                                           caption,
                                                           MessageBoxButtons.OK,
                                                           MessageBoxIcon.Information);
                // Hitting the count limit returns here, so neither the size message nor the
                // failure message below is shown in that case.
                return;
            }

            //첨부 파일의 용량이 너무 큼
            if (isOverSize)
            {
                string caption = string.Format("{0} - {1}", _owner.ParentCaption ?? string.Empty, GetStr("Sid.Frm_WMsg_Cap_FileSizeOver"));
                format = string.Format(GetStr("Sid.Frm_WMsg_Fmt_FileSizeOver"), CoreUtils.ConvertFileLength(MAX_SIZE));

                DevExpress.XtraEditors.XtraMessageBox.Show(_owner.FindForm(),
                                                           format,
                                                           caption,
                                                           MessageBoxButtons.OK,
                                                           MessageBoxIcon.Information);
            }

            // Any failed files lead to a single box showing the manager's message text, not one
            // box per file.
            if (e.FailedFile.Length > 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// 첨부할 파일을 추가
        /// </summary>
        /// <param name="files">방대한 툴에대해서 TinyFileInfo로 변환</param>
        /// <param name="forward">전달하기에 의해서 참조만하는지 진짜파일인지 구분</param>
        public void FileAdd(TinyFileInfoCollection files, bool forward)
        {
            // A null collection leaves the current attachments as they are.
            if (files == null) return;

            // Loading replaces everything: the table and the dictionary are both cleared.
            // BeginLoadData suspends notifications, index maintenance and constraints until
            // EndLoadData.
            _dtFile.BeginLoadData();
            _dtFile.Clear();
            _fileDic.Clear();

            string fileName;
            DataRow row;
            AttachFileInfo afInfo;

            foreach (TinyFileInfo item in files)
            {
                // Entries with an empty name are skipped and produce no row.
                if (string.IsNullOrEmpty(item.Name) == false)
                {
                    fileName = item.Name;

                    if (forward)
                    {
                        // For forwarded files, the name shown and stored in the row is the
                        // converted name. The original item name is kept as the server-side
                        // FileName below.
                        fileName = CoreUtils.GetAttachFileName(fileName);
                    }

                    row = null;

                    lock (_dtFile)
                    {
                        // Loaded rows carry an empty path, so their key is just the row name. The
                        // stored status comes from the item instead of the fixed status that local
                        // adds use.
                        row = _dtFile.AddForMessage(fileName, string.Empty, item.Extension, item.Length, item.Status);
                        _dtFile.AcceptChanges();
                    }

                    if (row == null)
                    {
                        DLog.WARN(string.Format("{0} FileDataRow is NULL / FileName: {1}", "MessageControlFileHandler.FileAdd(Collection)", item.Name));
                        continue;
                    }

                    // No size, count or duplicate checks run here; a repeated key makes
                    // Dictionary.Add throw.
                    afInfo = new AttachFileInfo((forward) ? MessageFileType.ForwardAttach : MessageFileType.NewAttach
                                           , row
                                           , item.Name);
                    _fileDic.Add(afInfo.FileFullName, afInfo);
                }
            }

            _dtFile.EndLoadData();

            // Set once after the batch, so the relayout and the count event fire at most once per
            // load.
            FileCount = _dtFile.Rows.Count;
        }

        /// <summary>
        /// 첨부된 파일을 삭제
        /// </summary>
        private void FileDelete()
        {
            //읽기모드에서는 건너 뛴다.
            if (IsReadMode) return;
            // Delete works on the selected row and needs the list box to be present.
            if (_lst == null) return;
            if (_lst.SelectedDataRow == null) return;

            // The key is rebuilt from the row's path and name, the same way
            // AttachFileInfo.FileFullName builds it.
            string fullPath = AttachFileInfo.GetFileFullName(_lst.SelectedDataRow);

            // The dictionary entry is removed before the row, because the key is read from the
            // row. Removing a key that is not present is a no-op.
            _fileDic.Remove(fullPath);
            _dtFile.Rows.Remove(_lst.SelectedDataRow);

            FileCount = _dtFile.Rows.Count;
        }

        /// <summary>
        /// 첨부된 파일 모두를 삭제
        /// </summary>
        private void FileDeleteAll()
        {
            _fileDic.Clear();
            _dtFile.Rows.Clear();

            // Setting 0 hides the file list through OnFileCountChanged.
            FileCount = 0;
        }
        #endregion

        #region Events

        /// <summary>
        /// 선택된 파일이 바꼈을 때 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete is enabled whenever an item is selected. The two save options are updated
            // only in read mode and keep their last state otherwise.
            FileDeleteEnabled = (_lst.SelectedIndex == -1) ? false : true;

            if (IsReadMode)
            {
                FileSaveEnabled = (_lst.SelectedIndex == -1) ? false : true;
                FileSaveAsEnabled = (_lst.SelectedIndex == -1) ? false : true;
            }
        }

        /// <summary>
        /// 첨부 파일 리스트에서 발생하는 키에 대한 반응
        /// </summary>
        /// <param name="sender">컨트롤</param>
        /// <param name="e">Key에 대한 정보</param>
        private void FileListBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Keyboard shortcuts act only while composing; read mode ignores them.
            if (!IsReadMode)
            {
                // Ctrl+A is turned into a synthetic "attach_add" action and routed through
                // ActionProc, which opens the file dialog.
                if (e.Control && (e.KeyCode == Keys.A))
                {
                    UxBarItem customItem = new UxBarItem("control", "attach_add", "attach_add");
                    ActionEventArgs e1 = new ActionEventArgs(_owner, _lst, customItem, null);

                    ActionProc(this, e1);
                }
                else if (!e.Control && e.KeyCode == Keys.Delete)
                {
                    // Delete removes the selected file; Ctrl+Delete removes every attachment.
                    FileDelete();
                }
                else if (e.Control && e.KeyCode == Keys.Delete)
                {
                    FileDeleteAll();
                }
            }
        }

        /// <summary>
        /// 첨부파일의 개수가 변경될 때 사이즈 조절
        /// </summary>
        private void OnFileCountChanged()
        {
            // The file list area is hidden when there are no files.
            _owner.VisibleFileList = !(FileCount == 0);

            // The height grows with the file count up to the owner's visible maximum. With
            // ItemHeight 20, 7 files and a maximum of 5, this gives min(140, 100) = 100, so the
            // splitter sits at 103.
            int itemHeight = Math.Min((_lst.ItemHeight * FileCount), (_lst.ItemHeight * _owner.MaxViewFileCount));

            _split.SplitterPosition = itemHeight + 3;

            Dictionary<string, FileTransmitBase>.ValueCollection values = _fileDic.Values;
            // TotalLength is summed from the dictionary entries, not the table rows, and is
            // rebuilt from zero on every change.
            TotalLength = 0;
            foreach (FileTransmitBase item in values)
            {
                TotalLength += item.Length;
            }

            // Listeners are notified after the layout and the total length have been updated.
            if (FileCountChanged != null)
                FileCountChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Actions

        /// <summary>
        /// 발생한 컨트롤의 동작을 처리한다.
        /// </summary>
        /// <param name="sender">보낸 사람</param>
        /// <param name="e">동작 정보</param>
        public void ActionProc(object sender, ActionEventArgs e)
        {
            // Unknown action names are ignored. "file_delete" leaves Handled unchanged, while the
            // other actions set it.
            switch (e.Action)
            {
                case "attach_add":
                case "file_add":
                    ShowOpenFileDialog();
                    e.Handled = true;
                    break;
                case "file_delete":
                    FileDelete();
                    break;
                // These save paths do not check read mode here. They rely on the save buttons,
                // which are enabled only in read mode by the selection handler.
                case "file_save":
                    FileSave(false);
                    e.Handled = true;
                    break;
                case "file_save_as":
                    FileSave(true);
                    e.Handled = true;
                    break;
                // "file_save_all" uses the default folder with its availability checks;
                // "file_loc_save_all" always asks for a folder.
                case "file_save_all":
                    FileSaveAll(false);
                    e.Handled = true;
                    break;
                case "file_loc_save_all":
                    FileSaveAll(true);
                    e.Handled = true;
                    break;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// 컨트롤 레이아웃 재설정
        /// </summary>
        private void ResetControlLayout()
        {
            // Rebuilds the list font from the current UI size, in pixel units, keeping the
            // existing family and style, and applies the matching item height.
            float fontSize = UIUtils.GetFontSize();
            System.Drawing.Font fnt = _lst.Font;

            _lst.SuspendLayout();
            _lst.Font = new System.Drawing.Font(fnt.Name, fontSize, fnt.Style, System.Drawing.GraphicsUnit.Pixel);
            _lst.ItemHeight = UIUtils.GetListItemHeight();
            _lst.ResetPainter();
            _lst.ResumeLayout();

            // Called directly because the file count has not changed, while the new item height
            // still changes the splitter position.
            OnFileCountChanged();
        }

        /// <summary>
        /// 화면 모드 변경
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SizeModeChanged(object sender, EventArgs e)
        {
            // Fired by the static UIUtils event whenever the screen size mode changes, until
            // Disposed unsubscribes.
            ResetControlLayout();
        }
        #endregion
    }
}
