/*
 * Lists received messages in an owner-drawn ListView and shows the selected one in a collapsible
 * detail pane with its text and up to five attachment rows. The constructor builds the search bar,
 * wires the list and file-row events, and creates the attachment rows once. Loading goes from a
 * search or a page request through RequestMessageList to CafeCommand.GetMessageList;
 * GetMessageListCallback then adds, on the UI thread, only messages whose messageId is not already
 * listed. Selecting a single row sets the shared msgData field, which the print name, the
 * attachment rows, the download handlers and the scroll handler all read. Message notifications
 * insert new rows at the top.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Handler;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Windows.Forms;

#endregion

namespace Dorverix.CafeMessenger.UnifiedBox
{
    /// <summary>
    /// 통합메일 - 받은쪽지
    /// </summary>
    public partial class RecvSMSHistoryBoxControl : UnifiedBoxControlBase
    {
        #region Fields

        /// <summary>
        /// Created once by SetPrint during construction. ShowDetailMessage hands it the message
        /// text box on every selection, and the print and save buttons set its DocumentName just
        /// before they use it.
        /// </summary>
        private PrintHandler print;
        /// <summary>
        /// The message shown in the detail pane, set by a single selection or a double-click. It
        /// stays null until then, so the paths that read it assume a row has been selected first.
        /// </summary>
        private MessageListData msgData;
        /// <summary>
        /// The date range sent with list and delete requests. It is copied from the search bar at
        /// construction, on each search, and again before each delete.
        /// </summary>
        private DateTime searchStartDate;
        private DateTime searchEndDate;
        /// <summary>
        /// When this is null or empty, RequestMessageList sends MessageSearchType.NONE and an empty
        /// string instead of the selected type and text.
        /// </summary>
        private string searchText { get; set; }


        /// <summary>
        /// Parallel arrays of length fileDownCount. Index i in every array belongs to the same
        /// attachment row. They are allocated by SetFileListData and filled by ShowFileListData,
        /// then reused for every message.
        /// </summary>
        private Panel[] arrPnl_FileListBack;
        private Label[] arrLbl_FileIcon;
        private Button[] arrBtn_FileName;
        private Button[] arrBtn_FileSave;
        private Button[] arrBtn_FileSaveAs;
        /// <summary>
        /// Layout template for one attachment row, computed in SetFileListData.
        /// FileBackgroundSizeChnage restores these values, or shrinks them by the scroll bar width
        /// when the rows overflow.
        /// </summary>
        private Size sizeBack;
        private Size sizeIcon;
        private Size sizeName;
        private Size sizeSave;
        private Size sizeSaveAs;
        private Point pointIcon;
        private Point pointName;
        private Point pointSave;
        private Point pointSaveAs;
        /// <summary>
        /// Filled from the Save As dialog in AddedFileSaveAs and read by AddedFileSave only for the
        /// button named "saveas". Both stay empty until a Save As dialog is confirmed.
        /// </summary>
        private string saveAsLocalPath;
        private string saveAsLocalName;

        #endregion

        #region Properties

        /// <summary>
        /// Every attachment download in this control goes through DownloadFromMessage on this
        /// shared manager.
        /// </summary>
        private static ITransmitManager FileManager => SystemLoader.FileManager;

        /// <summary>
        /// Passed as the starting position of each list request, so paging continues after every
        /// row already loaded, including rows added by notifications.
        /// </summary>
        public int CurrentCount
        {
            get { return lstView.Items.Count; }
        }

        /// <summary>
        /// RequestMessageList asks for five more than this. For example, with 30 rows loaded and 10
        /// visible, the request passes 30 and 15.
        /// </summary>
        public int ShownCount
        {
            get { return lstView.ShownCount; }
        }

        /// <summary>
        /// Captured on each search. It is converted with UnifiedBoxUtils.getSearchType only when
        /// the search text is non-empty.
        /// </summary>
        public UnifiedBoxSearchType SelectedSearchType { get; private set; }

        /// <summary>
        /// Maps to the collapsed state of the split container's lower panel. Setting false hides
        /// the detail pane and gives the list the full height.
        /// </summary>
        private bool IsDetailMessageView
        {
            get { return !splitContainer1.Panel2Collapsed; }
            set
            {
                splitContainer1.Panel2Collapsed = !value;
            }
        }

        /// <summary>
        /// Index of the row last shown in detail, or -1 when there is none. VisibleChanged
        /// reselects this row when the control is shown again.
        /// </summary>
        private int lstIndex = -1;

        /// <summary>
        /// Number of pooled attachment rows. A message with more files shows only its first five,
        /// although the download-all paths cover every file.
        /// </summary>
        private int fileDownCount = 5;

        #endregion

        #region 생성자

        /// <summary>
        /// InitializeComponent must run first because every later step uses the designer controls.
        /// The attachment arrays are also built before the size and scroll handlers are attached,
        /// since those handlers index into them.
        /// </summary>
        public RecvSMSHistoryBoxControl()
        {
            InitializeComponent();
            this.SuspendLayout();
            // The search bar offers two choices, sender name and content, each paired with its
            // UnifiedBoxSearchType.
            var arr = new List<ComboBoxValue<UnifiedBoxSearchType>>();
            arr.Add(new ComboBoxValue<UnifiedBoxSearchType>("발신자",
                UnifiedBoxSearchType.SenderName));
            arr.Add(new ComboBoxValue<UnifiedBoxSearchType>("내용",
                UnifiedBoxSearchType.Content));
            searchBar = new UnifiedBoxSearchBar(arr)
            {
                Dock = DockStyle.Top,
                Location = new System.Drawing.Point(0, 29),
                Name = "unifiedBoxSearchBar1",
                Margin = new Padding(0),
                TabIndex = 9
            };
            // Sized from its inner MainSearchBar so the top-docked bar takes exactly that height.
            this.searchBar.Size = this.searchBar.MainSearchBar.Size;
            this.Controls.Add(this.searchBar);
            // The calendars and the sub-type list are added to this control itself, not to the
            // bar. BringToFront then places them above the split container in z-order.
            this.Controls.Add(this.searchBar.MonthCalendarSDate);
            this.Controls.Add(this.searchBar.MonthCalendarEDate);
            this.Controls.Add(this.searchBar.SubSearchTypes);
            this.searchBar.MonthCalendarSDate.BringToFront();
            this.searchBar.MonthCalendarEDate.BringToFront();
            this.searchBar.SubSearchTypes.BringToFront();

            this.searchBar.SearchRequest += SearchBar_SearchRequest;
            this.searchBar.DeleteRequest += SearchBar_DeleteRequest;

            // Seeds the range with the bar's defaults so that a list request made before any
            // search still has dates.
            searchStartDate = searchBar.SearchStartDate;
            searchEndDate = searchBar.SearchEndDate;

            // OwnerDraw must be true for the three Draw handlers below to be raised.
            this.lstView.OwnerDraw = true;
            this.lstView.SelectedIndexChanged += List_SelectedIndexChanged;
            this.lstView.DoubleClick += ShowRecvMessage;
            this.lstView.ScrollChanged += ListScrollChanged;

            this.lstView.DrawItem += LstView_DrawItem;
            this.lstView.DrawSubItem += List_DrawSubItem;
            this.lstView.DrawColumnHeader += List_DrawColumnHeader;

            // The detail pane starts collapsed and opens on the first single selection.
            IsDetailMessageView = false;

            // Puts the splitter at 70% of the combined height. With the designer height of 429 and
            // the default splitter width of 4, this gives 433 × 7 / 10 = 303.
            splitContainer1.SplitterDistance = (splitContainer1.Height + splitContainer1.SplitterWidth) * 7 / 10;
            // Must run before any selection, because ShowDetailMessage calls print.SetRichText.
            SetPrint();
            SetDetailViewTop();
            SetFileDownloadArea();

            this.VisibleChanged += SMSHistoryBoxControl_VisibleChanged;

            // SetFileListData allocates the arrays and sizes that ShowFileListData fills, so the
            // two must run in this order.
            SetFileListData();
            ShowFileListData();

            this.pnl_fileBack.SizeChanged += pnl_fileBack_SizeChanged;
            this.vscrBar_ScrollBar.Scroll += vcrBar_ScrollBar_Scroll;

            // The label button and the count button both toggle the same attachment list.
            this.btn_addedFile_1.Click += DesideAddedFileListView_1;
            this.btn_addedFileCount_1.Click += DesideAddedFileListView_1;
            this.ResumeLayout();

            // Notifications are subscribed only if CafeCommand exists when the control is
            // constructed.
            if (SystemLoader.CafeCommand != null)
            {
                SystemLoader.CafeCommand.NotifyMessage += CafeCommand_AlertMessage;
            }
        }

        #region DataGridView

        /// <summary>
        /// Builds three columns with DisplayIndex 0, 1 and 2. Their order must match the string
        /// array in ConvertListViewItem: sender, title, formatted date.
        /// </summary>
        internal override void InitializeColumnHeader()
        {
            this.lstView.Columns.Clear();
            int displayIndex = 0;

            ColumnHeader columnHeader = new ColumnHeader { Name = "senderName", Text = Localizer.GetString("Sid.Frm_Txt_Sender"), Width = 200, TextAlign = HorizontalAlignment.Center, DisplayIndex = displayIndex++ };
            this.lstView.Columns.Add(columnHeader);
            columnHeader = new ColumnHeader { Name = "contents", Text = Localizer.GetString("Sid.Frm_Txt_Contents"), Width = 200, TextAlign = HorizontalAlignment.Left, DisplayIndex = displayIndex++ };
            this.lstView.Columns.Add(columnHeader);
            columnHeader = new ColumnHeader { Name = "date", Text = Localizer.GetString("Sid.Frm_Txt_RecvTime"), TextAlign = HorizontalAlignment.Right, Width = 180, DisplayIndex = displayIndex++ };
            this.lstView.Columns.Add(columnHeader);
        }


        #region SearchBar Event

        /// <summary>
        /// The date check compares the two dates as eight-digit day numbers, so the time of day is
        /// ignored and a same-day range always passes. An invalid range shows a message and leaves
        /// the current list untouched.
        /// </summary>
        private void SearchBar_SearchRequest(object sender, EventArgs e)
        {
            this.searchStartDate = searchBar.SearchStartDate;
            this.searchEndDate = searchBar.SearchEndDate;

            this.SelectedSearchType = searchBar.SearchType;
            this.searchText = searchBar.SearchText;

            // 날짜 비교
            int dtStart = Convert.ToInt32(searchStartDate.ToString("yyyyMMdd"));
            int dtEnd = Convert.ToInt32(searchEndDate.ToString("yyyyMMdd"));

            if (dtStart > dtEnd)
            {
                MessageBox.Show(@"조회기간을 잘못 선택하였습니다. ");
                return;
            }
            // Clearing first makes CurrentCount 0, so the request starts from the first row, and
            // the callback's duplicate check starts from an empty list.
            lstView.Items.Clear();
            IsDetailMessageView = false;
            RequestMessageList();
        }

        /// <summary>
        /// The sender must be an ImageTextButton whose Tag is a DeleteType; other Tag values only
        /// hide the detail pane. The pane is hidden before the confirmation, so it closes even if
        /// the user declines.
        /// </summary>
        private void SearchBar_DeleteRequest(object sender, EventArgs e)
        {
            IsDetailMessageView = false;
            if ((DeleteType) ((ImageTextButton) sender).Tag == DeleteType.AllDelete)
            {
                DeleteAllMessage();
            }
            else if ((DeleteType) ((ImageTextButton) sender).Tag == DeleteType.BySelected)
            {
                DeleteSelectedMessage();
            }
        }

        /// <summary>
        /// Sends an empty id list; MessageDeleteRequest adds the scope and the bar's current date
        /// range.
        /// </summary>
        private void DeleteAllMessage()
        {
            if (MessageBox.Show(@"받은 메시지 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                MessageDeleteRequest(MessageClass.UNIFIED, MessageType.RECV, DeleteType.AllDelete, "");
            }
        }

        /// <summary>
        /// Builds a comma-separated id list, adding the separator after every index except the
        /// last. For example, selected ids 11, 12 and 13 become "11,12,13". Rows without a
        /// MessageListData tag are logged and skipped.
        /// </summary>
        private void DeleteSelectedMessage()
        {
            int selCnt = lstView.SelectedItems.Count;
            if (selCnt == 0)
            {
                MessageBox.Show(@"삭제할 항목이 없습니다.");
                return;
            }
            if (MessageBox.Show(@"선택하신 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string selList = "";
                for (int i = 0; i < selCnt; i++)
                {
                    ListViewItem lstItem = lstView.SelectedItems[i];
                    var item = lstItem.Tag as MessageListData;
                    if (item == null)
                    {
                        LogUtil.DLog.ERROR("[SMSHistoryBoxControl.barItem_SelectDel_ItemClick] 받은 메시지 선택 삭제시 일치하는 ListViewItem 없음");
                        continue;
                    }
                    if (i == selCnt - 1)
                    {
                        selList += item.messageId;
                    }
                    else
                    {
                        selList = selList + item.messageId + ",";
                    }
                }
                MessageDeleteRequest(MessageClass.UNIFIED, MessageType.RECV, DeleteType.BySelected, selList);
            }
        }


        /// <summary>
        /// Rereads the dates from the search bar. A delete therefore uses the dates currently shown
        /// there, even if no search has run since they were changed.
        /// </summary>
        private void MessageDeleteRequest(MessageClass _msgClass, MessageType _msgType, DeleteType _delType,
            string _msgID)
        {
            this.searchStartDate = searchBar.SearchStartDate;
            this.searchEndDate = searchBar.SearchEndDate;

            SystemLoader.CafeCommand.DeleteMessage(this, MessageDeleteCompleted, _msgClass, _msgType,
                _delType, searchStartDate, searchEndDate, _msgID);
        }


        /// <summary>
        /// Changes to the list are queued to the UI thread with BeginInvoke. For a selective
        /// delete, each returned id is matched to a row through its Tag's messageId and removed.
        /// The message box and OnListCountChanged run here directly, and OnListCountChanged
        /// marshals itself to the UI thread.
        /// </summary>
        void MessageDeleteCompleted(MessageDeleteEventArgs e)
        {
            if (e.DeleteType == DeleteType.AllDelete)
            {
                lstView.BeginInvoke(new Action(() =>
                {
                    lstView.Items.Clear();
                }));
            }
            else
            {
                lstView.BeginInvoke(new Action(() =>
                {
                    foreach (long msgID in e.Items)
                    {
                        ListViewItem item =
                            lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => ((MessageListData)i.Tag).messageId == msgID);
                        lstView.Items.Remove(item);
                    }
                }));
            }

            MessageBox.Show(@"메시지 삭제가 완료 되었습니다.");
            OnListCountChanged();
        }

        #endregion

        /// <summary>
        /// Three cases. With no focused or selected row, the index is cleared and the pane left as
        /// is. With several rows selected, the pane is hidden but the last index is kept. With
        /// exactly one row, it becomes msgData, is marked read if needed, and is shown in detail.
        /// </summary>
        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (lstView.FocusedItem == null || lstView.SelectedItems.Count == 0)
            {
                lstIndex = -1;
                return;
            }

            if (lstView.FocusedItem.Index == -1)
            {
                IsDetailMessageView = false;
                lstIndex = -1;
                return;
            }

            if (lstView.SelectedItems.Count > 1)
            {
                IsDetailMessageView = false;
                return;
            }

            lstIndex = lstView.FocusedItem.Index;
            ListViewItem item = lstView.Items[lstIndex];
            msgData = item.Tag as MessageListData;

            // 읽지 않은 메시지에 한해서는 읽음여부 처리
            if (msgData.isRead == 0)
            {
                // The message is captured in a local so the callback updates the row and data that
                // were selected when the request went out, even if msgData changes before it
                // completes.
                MessageListData readData = msgData;
                SystemLoader.CafeCommand.SetReadMesage(this, msgData.messageId, args => SetMessageReadCompleted(args, item, readData));
            }

            ShowDetailMessage(msgData);
        }

        /// <summary>
        /// Runs when the read request completes. Setting isRead to 1 means later selections of the
        /// same row skip the read request.
        /// </summary>
        private void SetMessageReadCompleted(MessageEventArgs e, ListViewItem readItem, MessageListData readData)
        {
            lock (lstView)
            {
                // The row colour change is queued to the UI thread and applies to the row that was
                // read.
                lstView.BeginInvoke(new Action(() =>
                {
                    // 읽은 글은 배경색 표시 해제
                    readItem.BackColor = Color.White;
                }));
                readData.isRead = 1;
            }
        }

        /// <summary>
        /// Restores the earlier selection when the control is shown again. Setting Selected raises
        /// SelectedIndexChanged, which reopens the detail pane for that row.
        /// </summary>
        void SMSHistoryBoxControl_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible && lstIndex > -1)
            {
                this.lstView.Items[lstIndex].Selected = true;
                this.lstView.Focus();
            }
        }

        /// <summary>
        /// 쪽지목록 상세보기.
        /// </summary>
        private void ShowDetailMessage(MessageListData _msgData)
        {
            // The text comes from the msgData field, not the parameter; every caller passes
            // msgData, so the two are the same. SetRichText follows so that print and save use the
            // new content.
            this.txt_Message.Text = msgData.title;
            print.SetRichText(txt_Message);


            // With no files, the attachment panel is hidden. Otherwise, for 3 files the count
            // reads "(3) ", rows 0 to 2 are filled and shown, and rows 3 and 4 are hidden.
            if (_msgData.files == null || _msgData.files.Count == 0)
            {
                pnl_addedFile_1.Visible = false;
            }
            else
            {
                btn_addedFileCount_1.Text = string.Format("({0}) ", _msgData.files.Count);
                SetFileLists();

                pnl_addedFile_1.Visible = true;
            }



            if (!IsDetailMessageView)
            {
                IsDetailMessageView = true;
            }
        }

        /// <summary>
        /// 보기창에서 쪽지 읽기
        /// </summary>
        private void ShowRecvMessage(object sender, EventArgs e)
        {
            // Opens the message in a separate view by its messageId. It reads SelectedItems[0], so
            // at least one row must be selected when the double-click fires.
            ListViewItem lstItem = lstView.SelectedItems[0];
            msgData = lstItem.Tag as MessageListData;

            MessengerActionHandler.CallShowReceiveMessage("Dorverix.CafeMessenger.UnifiedBox.SMSHistoryBoxControl.lstView_DoubleClick", msgData.messageId);
        }

        /// <summary>
        /// Each call adds another Click handler, so this must run only once, as the constructor
        /// does.
        /// </summary>
        private void SetDetailViewTop()
        {
            this.btn_Print.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_Print.Click += InternalDocumentPrint;

            this.btn_Save.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_Save.Click += InternalDocumentSave;
        }

        private void SetPrint()
        {
            print = new PrintHandler(this);
        }

        /// <summary>
        /// Maps the three message types to a label; any other value yields an empty string.
        /// </summary>
        private string GetMessageType(MessageType _type)
        {
            string type = "";
            switch (_type)
            {
                case MessageType.RECV:
                    type = "받은 쪽지"; break;
                case MessageType.SEND:
                    type = "보낸 쪽지"; break;
                case MessageType.ALL:
                    type = "전체 쪽지"; break;
            }
            return type;
        }

        /// <summary>
        /// The document name is set from msgData before printing. Any exception thrown by the
        /// confirmation or the print call is caught and reported as a cancelled print.
        /// </summary>
        private void InternalDocumentPrint(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("쪽지 내용을 프린트 하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    print.DocumentName = this.SetDocumentName();
                    print.PrintDirect(this, EventArgs.Empty);

                    MessageBox.Show("프린트가 완료되었습니다.");
                }
            }
            catch (Exception)
            {
                //2015-01-06 일괄메시지 - 취소 누를시 강제종료 막기위해 예외추가 
                MessageBox.Show("프린트가 취소되었습니다.");
            }
        }

        /// <summary>
        /// Same flow as printing, but writes the content through SaveRTF. Any exception is reported
        /// as a failed save.
        /// </summary>
        private void InternalDocumentSave(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("쪽지 내용을 저장 하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    print.DocumentName = this.SetDocumentName();
                    print.SaveRTF(this, EventArgs.Empty);
                }
            }
            catch (Exception)
            {
                //2015-01-06 일괄메시지 - 취소 누를시 강제종료 막기위해 예외추가 
                MessageBox.Show("쪽지 저장이 실패하였습니다.");
            }

        }

        /// <summary>
        /// 선택된 쪽지 row에 대한 답장 처리
        /// </summary>
        private void OnReplySendMessage(MessageInfoBase info)
        {
            MessengerActionHandler.CallMessageReply("frmUnifiedBox", info);
        }

        /// <summary>
        /// Produces "type_sender_date": the type label from GetMessageType, then
        /// msgData.displayName, then msgData.date as it is stored.
        /// </summary>
        private string SetDocumentName()
        {
            string docName = "";
            // 쪽지 종류, 보낸사람, 보낸시간
            docName = string.Format("{0}_{1}_{2}", GetMessageType(msgData.messageType), msgData.displayName,
                msgData.date);
            return docName;
        }

        #region Save File
        /// <summary>
        /// The button downloads all files to the default download folder. The icon label inside it
        /// asks for a folder first.
        /// </summary>
        private void SetFileDownloadArea()
        {
            this.btn_allDownload_1.Click += AllFileDownload;
            this.lbl_allDownloadIcon_1.Click += AddedAllFileSave;
        }

        /// <summary>
        /// Builds one DownloadFileInfo per attachment with the defaults from SetMessageFile: the
        /// configured download path and no overwrite. It then sends them in a single
        /// DownloadFromMessage call for the selected messageId, covering files beyond the five
        /// visible rows too.
        /// </summary>
        private void AllFileDownload(object sender, EventArgs e)
        {
            var file = new FileDestInfo(FileDestType.MESSAGE);
            file.MessageID = this.msgData.messageId;

            // Files are read from msgData.files in order.
            DownloadFileInfo[] arrfile =
                arrfile = new DownloadFileInfo[msgData.files.Count];

            for (int i = 0; i < arrfile.Length; i++)
            {
                var messageFile = msgData.files[i];
                arrfile[i] = this.SetMessageFile(messageFile);

                arrfile[i] = this.SetMessageFile(messageFile);
            }

            FileManager.DownloadFromMessage(file, arrfile);
        }

        /// <summary>
        /// Fills both Length and ExpectedLength from the file size and derives the local name with
        /// GetAttachFileName. Callers that save elsewhere override LocalPath, LocalFileName or
        /// IsOverWrite afterwards.
        /// </summary>
        private DownloadFileInfo SetMessageFile(MessageFile _fileData)
        {
            var fileInfo = new DownloadFileInfo(FileDestType.MESSAGE)
            {
                Length = _fileData.size,
                ExpectedLength = _fileData.size,
                FileName = _fileData.name,
                LocalFileName = CoreUtils.GetAttachFileName(_fileData.name),
                LocalPath = SystemLoader.Environment.Basic.DownPath,
                IsOverWrite = false,
                TransType = FileTransType.NORMAL,
                Index = 0L
            };

            return fileInfo;
        }

        private void DesideAddedFileListView(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 첨부파일목록 TextLine에 Set할 파일명
        /// </summary>
        /// <param name="_files"></param>
        /// <returns></returns>
        private string GetAddedFileName(List<MessageFile> _files)
        {
            // Joins the local names with ", " between them, so files a and b give "a, b". A null
            // or empty list gives an empty string.
            string addedFileName = "";
            if (_files == null || _files.Count == 0)
            {
                return addedFileName;
            }

            for (int i = 0; i < _files.Count; i++)
            {
                addedFileName += CoreUtils.GetAttachFileName(_files[i].name);
                if (i < _files.Count - 1)
                    addedFileName += ", ";
            }

            return addedFileName;
        }
        #endregion

        #region AddedFilesForm

        #region SetData
        /// <summary>
        /// Computes one row's layout. The icon sits at x 0, y (20 − 16) / 2 = 2; the name at x 16;
        /// the save button at 16 + 125 = 141; and the save-as button at 141 + 38 = 179, y (20 − 11)
        /// / 2 = 4. The row width is taken from pnl_fileBack at this moment.
        /// </summary>
        private void SetFileListData()
        {
            arrPnl_FileListBack = new Panel[fileDownCount];
            arrLbl_FileIcon = new Label[fileDownCount];
            arrBtn_FileName = new Button[fileDownCount];
            arrBtn_FileSave = new Button[fileDownCount];
            arrBtn_FileSaveAs = new Button[fileDownCount];
            sizeBack = new Size(pnl_fileBack.Width, 20);
            sizeIcon = new Size(16, 16);
            sizeName = new Size(125, 20);
            sizeSave = new Size(38, 20);
            sizeSaveAs = new Size(11, 11);
            pointIcon = new Point(0, (sizeBack.Height - sizeIcon.Height) / 2);
            pointName = new Point(pointIcon.X + sizeIcon.Width, 0);
            pointSave = new Point(pointName.X + sizeName.Width, 0);
            pointSaveAs = new Point(pointSave.X + sizeSave.Width, (sizeBack.Height - sizeSaveAs.Height) / 2);
            saveAsLocalPath = "";
            saveAsLocalName = "";
        }

        /// <summary>
        /// Creates every row once, stacked at i × 20 (0, 20, 40, 60, 80) and hidden. The save
        /// buttons are named "save" and the save-as buttons "saveas"; AddedFileSave tells them
        /// apart by this Name.
        /// </summary>
        private void ShowFileListData(bool _chk = true)
        {
            for (int i = 0; i < arrPnl_FileListBack.Length; i++)
            {
                arrPnl_FileListBack[i] = new Panel();
                arrPnl_FileListBack[i].Size = sizeBack;
                arrPnl_FileListBack[i].Location = new Point(0, i * (arrPnl_FileListBack[i].Height));
                arrLbl_FileIcon[i] = new Label();
                arrLbl_FileIcon[i].Image = Localizer.Active.GetImage("ctrl_unibox_file");
                arrLbl_FileIcon[i].ImageAlign = ContentAlignment.MiddleCenter;
                arrLbl_FileIcon[i].Size = sizeIcon;
                arrLbl_FileIcon[i].Location = pointIcon;
                arrBtn_FileName[i] = new Button();
                arrBtn_FileName[i].TextAlign = ContentAlignment.MiddleLeft;
                arrBtn_FileName[i].Size = sizeName;
                arrBtn_FileName[i].Location = pointName;
                arrBtn_FileName[i].FlatAppearance.BorderSize = 0;
                arrBtn_FileName[i].FlatStyle = FlatStyle.Flat;
                arrBtn_FileName[i].Font = new Font("굴림", 9);
                arrBtn_FileSave[i] = new Button();
                arrBtn_FileSave[i].Text = "저장";
                arrBtn_FileSave[i].Name = "save";
                arrBtn_FileSave[i].TextAlign = ContentAlignment.MiddleCenter;
                arrBtn_FileSave[i].Size = sizeSave;
                arrBtn_FileSave[i].Location = pointSave;
                arrBtn_FileSave[i].FlatAppearance.BorderSize = 0;
                arrBtn_FileSave[i].FlatStyle = FlatStyle.Flat;
                arrBtn_FileSave[i].Font = new Font("굴림", 9);
                arrBtn_FileSave[i].Click += AddedFileSave;
                arrBtn_FileSaveAs[i] = new Button();
                arrBtn_FileSaveAs[i].Name = "saveas";
                arrBtn_FileSaveAs[i].Image = Localizer.Active.GetImage("ctrl_unibox_down");
                arrBtn_FileSaveAs[i].ImageAlign = ContentAlignment.MiddleCenter;
                arrBtn_FileSaveAs[i].Size = sizeSaveAs;
                arrBtn_FileSaveAs[i].Location = pointSaveAs;
                arrBtn_FileSaveAs[i].FlatAppearance.BorderSize = 0;
                arrBtn_FileSaveAs[i].FlatStyle = FlatStyle.Flat;
                arrBtn_FileSaveAs[i].Click += AddedFileSaveAs;
                arrPnl_FileListBack[i].Controls.Add(arrLbl_FileIcon[i]);
                arrPnl_FileListBack[i].Controls.Add(arrBtn_FileName[i]);
                arrPnl_FileListBack[i].Controls.Add(arrBtn_FileSave[i]);
                arrPnl_FileListBack[i].Controls.Add(arrBtn_FileSaveAs[i]);
                arrPnl_FileListBack[i].Visible = false;
                pnl_fileBack.Controls.Add(arrPnl_FileListBack[i]);
            }
        }

        /// <summary>
        /// Resets every row to its unscrolled position and shows the first min(file count, 5) rows
        /// for msgData. Each MessageFile is stored in the Tag of both buttons, which is where the
        /// save handlers read it. The scroll layout is then recomputed.
        /// </summary>
        private void SetFileLists()
        {
            for (int i = 0; i < arrPnl_FileListBack.Length; i++)
            {
                arrPnl_FileListBack[i].Location = new Point(0, i * (arrPnl_FileListBack[i].Height));
                if (i < msgData.files.Count)
                {
                    arrPnl_FileListBack[i].Visible = true;
                    arrBtn_FileName[i].Text = CoreUtils.GetAttachFileName(msgData.files[i].name);
                    arrBtn_FileSave[i].Tag = msgData.files[i];
                    arrBtn_FileSaveAs[i].Tag = msgData.files[i];
                }
                else
                {
                    arrPnl_FileListBack[i].Visible = false;
                }
            }
            FileBackgroundSizeChnage();
        }
        #endregion

        #region File Event
        /// <summary>
        /// The dialog is prefilled with the attachment's local name. On OK the chosen path is split
        /// at its last backslash; for example, C:\docs\a.txt gives the folder C:\docs and the name
        /// a.txt. AddedFileSave is then called with the same sender, whose Name "saveas" makes it
        /// use these values. Cancelling does nothing.
        /// </summary>
        private void AddedFileSaveAs(object sender, EventArgs e)
        {
            string savedPath = "";

            string fileName = ((sender as Button).Tag as MessageFile).name;
            fileName = CoreUtils.GetAttachFileName(fileName);

            SaveFileDialog fileSaveDialog = new SaveFileDialog();
            fileSaveDialog.InitialDirectory = "C:\\";
            fileSaveDialog.Title = "다른 이름으로 저장";
            fileSaveDialog.DefaultExt = "jpg";
            fileSaveDialog.Filter = "JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif|모든 파일 |*.*";
            fileSaveDialog.FilterIndex = 0;
            fileSaveDialog.FileName = fileName;
            fileSaveDialog.RestoreDirectory = true;
            if (fileSaveDialog.ShowDialog() == DialogResult.OK)
            {
                savedPath = fileSaveDialog.FileName;
                saveAsLocalPath = savedPath.Substring(0, savedPath.LastIndexOf("\\"));
                saveAsLocalName = savedPath.Substring(saveAsLocalPath.Length + 1, savedPath.Length - saveAsLocalPath.Length - 1);

                this.AddedFileSave(sender, e);
            }
        }

        /// <summary>
        /// Works like AllFileDownload, except every file's LocalPath is replaced by the chosen
        /// folder. Cancelling the folder dialog sends nothing.
        /// </summary>
        private void AddedAllFileSave(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                var file = new FileDestInfo(FileDestType.MESSAGE);
                file.MessageID = this.msgData.messageId;

                DownloadFileInfo[] arrfile =
                    arrfile = new DownloadFileInfo[msgData.files.Count];

                for (int i = 0; i < arrfile.Length; i++)
                {
                    var messageFile = msgData.files[i];
                    arrfile[i] = this.SetMessageFile(messageFile);
                    arrfile[i].LocalPath = folderDlg.SelectedPath;
                }

                FileManager.DownloadFromMessage(file, arrfile);
            }
        }

        private void AddedFileSave(object sender, EventArgs e)
        {
            AddedFileSave(sender);
        }

        /// <summary>
        /// Downloads one attachment taken from the button's Tag. Name is compared in upper case, so
        /// only the "saveas" button uses the dialog's folder and name with overwrite on; the "save"
        /// button keeps the defaults from SetMessageFile.
        /// </summary>
        private void AddedFileSave(object sender)
        {
            var file = new FileDestInfo(FileDestType.MESSAGE);
            file.MessageID = this.msgData.messageId;

            var messageFile = ((Button)sender).Tag as MessageFile;

            DownloadFileInfo[] arrfile =
                arrfile = new DownloadFileInfo[1];

            arrfile[0] = this.SetMessageFile(messageFile);
            if (((Button)sender).Name.ToUpper() == "SAVEAS")
            {
                arrfile[0].LocalPath = saveAsLocalPath;
                arrfile[0].LocalFileName = saveAsLocalName;
                arrfile[0].IsOverWrite = true;
            }

            FileManager.DownloadFromMessage(file, arrfile);
        }
        #endregion
        #region Size Event
        /// <summary>
        /// Any resize of the file area, including a splitter move, reruns the row and scroll bar
        /// layout.
        /// </summary>
        private void pnl_fileBack_SizeChanged(object sender, EventArgs e)
        {
            FileBackgroundSizeChnage();
        }

        /// <summary>
        /// 컨트롤 사이즈별 파일이름 버튼 사이즈 처리
        /// </summary>
        private void FileBackgroundSizeChnage()
        {
            // Restacks the visible rows and totals their height. If the panel is taller than the
            // rows, they get full width and the scroll bar is hidden and reset. Otherwise the rows
            // narrow by the scroll bar width, and Maximum becomes the overflow in rows plus one.
            // For example, 5 rows (100 px) in a 60 px panel overflow by 40, giving 40 / 20 + 1 =
            // 3. It returns early when no message or file list is set.
            int totalHight = 0;
            if (msgData == null || msgData.files == null)
                return;
            int rowCount = Math.Min(msgData.files.Count, arrPnl_FileListBack.Length);

            for (int i = 0; i < rowCount; i++)
            {
                totalHight += arrPnl_FileListBack[i].Height;
                arrPnl_FileListBack[i].Location = new Point(0, i * (arrPnl_FileListBack[i].Height));
            }

            if (pnl_fileBack.Height > totalHight)
            {
                for (int i = 0; i < rowCount; i++)
                {
                    arrPnl_FileListBack[i].Size = sizeBack;
                    arrBtn_FileName[i].Size = sizeName;
                    arrBtn_FileSave[i].Location = pointSave;
                    arrBtn_FileSaveAs[i].Location = pointSaveAs;
                }
                vscrBar_ScrollBar.Value = 0;
                vscrBar_ScrollBar.Visible = false;
            }
            else
            {
                for (int i = 0; i < rowCount; i++)
                {
                    arrPnl_FileListBack[i].Size = new Size(sizeBack.Width - vscrBar_ScrollBar.Width, sizeBack.Height);
                    arrBtn_FileName[i].Size = new Size(sizeName.Width - vscrBar_ScrollBar.Width, sizeName.Height);
                    arrBtn_FileSave[i].Location = new Point(pointSave.X - vscrBar_ScrollBar.Width, pointSave.Y);
                    arrBtn_FileSaveAs[i].Location = new Point(pointSaveAs.X - vscrBar_ScrollBar.Width, pointSaveAs.Y);
                }
                // The value is reset only when the bar is about to appear, so a relayout while it
                // is already visible keeps the current position.
                if (!vscrBar_ScrollBar.Visible)
                {
                    vscrBar_ScrollBar.Value = 0;
                    vscrBar_ScrollBar.Visible = true;
                }
                int totalScroll = totalHight - pnl_fileBack.Height;
                int scrollCnt = totalScroll / arrPnl_FileListBack[0].Height + 1;
                vscrBar_ScrollBar.Maximum = scrollCnt;
            }

        }

        //스크롤바 Scroll 변경 이벤트
        private void vcrBar_ScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Positions the rows from e.OldValue. At Maximum the rows are bottom-aligned: with a
            // 60 px panel and 5 rows, row 4 sits at 40 and row 0 at −40. Otherwise each row moves
            // up by OldValue rows; OldValue 2 puts row 0 at −40 and row 2 at 0.
            int rowCount = Math.Min(msgData.files.Count, arrPnl_FileListBack.Length);
            if (e.OldValue == vscrBar_ScrollBar.Maximum)
            {
                for (int i = rowCount - 1; i >= 0; i--)
                {
                    arrPnl_FileListBack[i].Location = new Point(0, pnl_fileBack.Height - (sizeBack.Height * (rowCount - i)));
                }
            }
            else
            {
                for (int i = 0; i < rowCount; i++)
                {
                    arrPnl_FileListBack[i].Location = new Point(0, sizeBack.Height * i - (e.OldValue * arrPnl_FileListBack[i].Height));
                }
            }
        }
        #endregion

        /// <summary>
        /// Shows or hides the body of the attachment panel; the header with the two buttons stays
        /// visible.
        /// </summary>
        private void DesideAddedFileListView_1(object sender, EventArgs e)
        {
            this.pnl_addedFileMiddle_1.Visible = !this.pnl_addedFileMiddle_1.Visible;
        }




        #region IUnifiedBoxPage Implementations
        /// <summary>
        /// When the page is selected and fewer rows are loaded than fit on screen (for example, an
        /// empty list), the next page is requested.
        /// </summary>
        internal override void SelectedUnifiedBoxPage(UnifiedBoxPages selectedPage)
        {
            if (lstView.Items.Count < lstView.ShownCount)
            {
                RequestMessageList();
            }
        }
        #endregion
        #endregion

        #endregion

        #endregion

        #region 내부용

        #region 내부 알림 메시지 이벤트 핸들
        /// <summary>
        /// Only notifications carrying data of type RECV are added; all others are ignored.
        /// </summary>
        internal void CafeCommand_AlertMessage(object sender, NotifyMesageEventArgs e)
        {
            if (e.Data != null && e.Data.messageType == MessageType.RECV)
            {
                InsertToFirstMessageData(e.Data);
            }
        }

        /// <summary>
        /// The parameter here shadows the msgData field, so the selected message is not touched.
        /// The lock only covers queuing; the duplicate check and the insert run later on the UI
        /// thread. A message already listed is not inserted again.
        /// </summary>
        private void InsertToFirstMessageData(MessageListData msgData)
        {
            lock (lstView)
            {
                lstView.BeginInvoke(new Action(() =>
                {
                    // 같은 메시지가 이미 목록에 있는지 확인
                    var item = lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => ((MessageListData)i.Tag).messageId == msgData.messageId);
                    if (item == null)
                    {
                        // 새로운 받은 쪽지함 아이템 추가
                        ListViewItem newitem = ConvertListViewItem(msgData);
                        newitem.Tag = msgData;
                        this.lstView.Items.Insert(0, newitem);
                        OnListCountChanged();
                    }
                }));
            }
        }
        #endregion

        #region Event Implements

        #region Drawing method

        /// <summary>
        /// Headers and whole items use default drawing; only sub-items may be custom drawn.
        /// </summary>
        private void List_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void LstView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Custom drawing applies only to a column named ISREAD (case-insensitive) with non-blank
        /// text. That text is parsed as an index into the three images and centred horizontally:
        /// for a 100 px column and a 16 px image the offset is 42. The columns built in
        /// InitializeColumnHeader have other names, so their sub-items take the default branch.
        /// </summary>
        private void List_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // '읽지않음'이면 하트 표시
            if ((String.Compare(e.Header.Name.ToUpper(), "ISREAD") == 0) && e.SubItem.Text.Trim().ToString().Length >= 1)
            {
                int idx = Convert.ToInt32(e.SubItem.Text);
                var images = new Image[]
                {
                    ResManager.GetShapeImage("heart_3"),
                    ResManager.GetShapeImage("heart_1"),
                    ResManager.GetShapeImage("heart_2")
                };
                var image = images[idx];

                int point;
                if (e.Header.Width > image.Width)
                    point = e.Bounds.X + (e.Header.Width - image.Width) / 2;
                else
                    point = e.Bounds.X;

                Rectangle rect = new Rectangle(point, e.Bounds.Y, image.Width, image.Height);
                e.Graphics.DrawImageUnscaledAndClipped(image, rect);
            }
            else
            {
                e.DrawDefault = true;
            }
        }
        #endregion

        #region Private method

        /// <summary>
        /// Requests received unified messages of every read state within the date range, starting
        /// at CurrentCount and asking for ShownCount + 5 rows. Search type and text are sent only
        /// when the text is non-empty.
        /// </summary>
        void RequestMessageList()
        {
            bool isSearch = !string.IsNullOrEmpty(this.searchText);
            SystemLoader.CafeCommand.GetMessageList(this, new Action<GetMessageListCompletedEventArgs>(this.GetMessageListCallback), MessageClass.UNIFIED, MessageType.RECV, ReadMode.All, this.searchStartDate, this.searchEndDate, this.CurrentCount, this.ShownCount + 5, isSearch ? UnifiedBoxUtils.getSearchType(this.SelectedSearchType) : MessageSearchType.NONE, isSearch ? this.searchText : "");
        }

        /// <summary>
        /// The try covers only queuing the work. The code inside the lambda runs later on the UI
        /// thread, outside this catch.
        /// </summary>
        private void GetMessageListCallback(GetMessageListCompletedEventArgs e)
        {
            try
            {
                lstView.BeginInvoke(new Action(() =>
                {

                    // Dictionary.Add would throw on a repeated messageId. The list holds each id
                    // once because both insertion paths check before adding.
                    Dictionary<long, MessageListData> currList = new Dictionary<long, MessageListData>();
                    foreach (ListViewItem item in lstView.Items)
                    {
                        MessageListData mm = item.Tag as MessageListData;
                        if (mm != null)
                            currList.Add(mm.messageId, mm);
                    }

                    ListViewItem newitem = null;
                    // New messages are appended in the order the server returned them; ids already
                    // listed are skipped, so repeating a request over the same range adds nothing.
                    foreach (var item in e.MessageDataList)
                    {
                        if (!currList.ContainsKey(item.messageId))
                        {
                            newitem = ConvertListViewItem(item);
                            if (newitem != null)
                            {
                                newitem.Tag = item;
                                this.lstView.Items.Add(newitem);
                            }
                        }
                    }
                    OnListCountChanged();
                }));
            }
            catch (Exception exp)
            {
                LogUtil.DLog.ERROR("[SMSHistoryBoxControl.GetMessageListCallback] Message List Add Fail!! Success:{0} MessageType:{1} MessageClass:{2} Ex:{3}",
                    e.Success, e.MessageType, e.MessageClass, exp);
            }
        }

        private ListViewItem ConvertListViewItem(MessageListData msg)
        {
            // The three cells follow the column order. The date is formatted with the KO locale to
            // hour, minute and second, and image index 0 is used.
            return new ListViewItem(new string[] { msg.displayName, msg.title, CoreUtils.GetDateTime(msg.date, CoreUtils.Locale.KO, CoreUtils.TimeView.HourMinSecond) }, 0);
        }

        /// <summary>
        /// Calls itself again through Invoke when off the UI thread. Both delete buttons are
        /// enabled only while the list has at least one row.
        /// </summary>
        private void OnListCountChanged()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(OnListCountChanged));
                return;
            }

            this.searchBar.BtnSelDel.Enabled = this.searchBar.BtnAllDel.Enabled = lstView.Items.Count > 0;
        }

        /// <summary>
        /// Only vertical scrolling matters. A scroll that reaches the end (ScrollEventType.Last)
        /// requests the next page.
        /// </summary>
        private void ListScrollChanged(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation != ScrollOrientation.VerticalScroll)
                return;

            LogUtil.DLog.DEBUG("[SendMessageBoxControl.ListSctollChanged] -- Type:{0} NewVal {1} : OldVal {2}  MinVal: {3}, MaxVal: {4}, ViewCount:{5}, {6}",
                e.Type, e.NewValue, e.OldValue, lstView.VScrollMin, lstView.VScrollMax, lstView.ShownCount, lstView.VScrollMax - lstView.ShownCount);
            if (e.Type == ScrollEventType.Last)
            {
                RequestMessageList();
            }
        }

        /// <summary>
        /// Column Click시 Sort 처리
        /// </summary>
        private void List_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Sorting None or Ascending switches to a descending comparer for the clicked column;
            // Descending switches back to ascending. Sort then reorders the rows with that
            // comparer.
            if (this.lstView.Sorting == SortOrder.Ascending || this.lstView.Sorting == SortOrder.None)
            {
                this.lstView.ListViewItemSorter = new UnifiedBoxListviewItemComparer(e.Column, "desc");
                this.lstView.Sorting = SortOrder.Descending;
                this.lstView.Columns[e.Column].Text = this.lstView.Columns[e.Column].Text;
            }
            else
            {
                this.lstView.ListViewItemSorter = new UnifiedBoxListviewItemComparer(e.Column, "asc");
                this.lstView.Sorting = SortOrder.Ascending;
                this.lstView.Columns[e.Column].Text = this.lstView.Columns[e.Column].Text;
            }
            this.lstView.Sort();
        }
        #endregion

        #endregion

        #endregion

        /// <summary>
        /// A zero width or height returns early, since the bitmap needs positive sizes. Otherwise
        /// it fills a list-sized bitmap with white and draws the background image 100 px in from
        /// the bottom-right corner, at (width − image width − 100, height − image height − 100).
        /// </summary>
        private void LstView_SizeChanged(object sender, EventArgs e)
        {
            if (lstView.Width == 0 || lstView.Height == 0)
                return;

            Image img = Localizer.Active.GetImage("bg_message");
            Bitmap background = new Bitmap(lstView.Width, lstView.Height);
            using (Graphics graphics = Graphics.FromImage(background))
            {
                SolidBrush a = new SolidBrush(Color.White);
                graphics.FillRectangle(a, 0, 0, lstView.Width, lstView.Height);
                graphics.DrawImage(img, lstView.Width - img.Width - 100, lstView.Height - img.Height - 100);
            }
            this.lstView.BackgroundImage = background;
        }
    }
}
