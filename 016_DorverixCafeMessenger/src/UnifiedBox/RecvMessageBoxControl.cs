/*
 * Shows the received-message list of a unified box, with a detail pane for the selected message.
 * Pages of messages are requested from CafeCommand.GetMessageList when the page is shown or the
 * list is scrolled to its end, and new received-message notifications are inserted at the top.
 * Each result is merged into the list on the UI thread by messageId. Selecting one item marks it
 * read, fetches its detail once and caches it in the row's data, then ShowDetailMessage fills the
 * receivers, the body and a fixed pool of file rows whose Save buttons carry their MessageFile in
 * Tag for downloads. The msgData field holds the current selection and is shared by the detail,
 * download, reply, forward, print and save handlers.
 */
namespace Dorverix.CafeMessenger.UnifiedBox
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Dorverix.CafeMessenger;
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
    using static Dorverix.CafeMessenger.Manager.DataManager;
    using Dorverix.Windows.Forms;

    /// <summary>
    /// Received-message page of the unified box. It builds its search bar and file rows in code
    /// after the designer layout, and talks to the server only through SystemLoader.CafeCommand and
    /// SystemLoader.FileManager.
    /// </summary>
    public class RecvMessageBoxControl : UnifiedBoxControlBase
    {
        /// <summary>
        /// Parallel arrays describing one file row: index i in each array belongs to the same row.
        /// All five are sized by fileDownCount in SetFileListData and filled in ShowFileListData.
        /// </summary>
        private Panel[] arrPnl_FileListBack;
        private Label[] arrLbl_FileIcon;
        private Button[] arrBtn_FileName;
        private Button[] arrBtn_FileSave;
        private Button[] arrBtn_FileSaveAs;
        private IContainer components;
        private MessageReceivers messageReceivers;
        private EmoticonRichTextBox txt_Message;
        private PrintHandler print;
        /// <summary>
        /// Message currently shown or acted on. It is set by List_SelectedIndexChanged and
        /// ShowRecvMessage, and read by the detail, download, reply, forward and document handlers,
        /// so those handlers expect a prior selection.
        /// </summary>
        private MessageListData msgData;
        /// <summary>
        /// Date range of the current query. It is taken from the search bar at construction and on
        /// each valid search, and is also sent with delete requests.
        /// </summary>
        private DateTime searchStartDate;
        private DateTime searchEndDate;
        /// <summary>
        /// Row geometry computed once in SetFileListData; see the worked numbers there.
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
        /// Target folder and file name chosen in the Save As dialog. AddedFileSaveAs sets both just
        /// before AddedFileSave reads them for a button named "saveas".
        /// </summary>
        private string saveAsLocalPath;
        private string saveAsLocalName;
        private SplitContainer splitContainer1;
        private Panel pnl_TopControl;
        private Panel pnl_detailSplitter;
        private Panel pnl_addedFile_1;
        private Panel pnl_addFileTop_1;
        private Panel pnl_addedFileMiddle_1;
        private Panel pnl_fileBack;
        private ImageTextButton btn_Forward;
        private ImageTextButton btn_AllReply;
        private ImageTextButton btn_Reply;
        private ImageTextButton btn_Save;
        private ImageTextButton btn_Print;
        private ImageTextButton btn_addedFile_1;
        private ImageTextButton btn_addedFileCount_1;
        private Panel panel1;
        private SplitContainer splitContainer2;
        private Panel panel2;
        private ImageTextButton btn_allDownload_1;
        private ImageTextButton btn_changeFolder;
        private Panel panel3;
        /// <summary>
        /// Index of the single selected row, or -1 when nothing or an invalid item is focused;
        /// VisibleChanged uses it to reselect the row.
        /// </summary>
        private int lstIndex = -1;
        /// <summary>
        /// Background for unread rows; SetMessageReadCompleted turns the row white once the server
        /// confirms the read.
        /// </summary>
        private Color unReadColor = Color.FromArgb(0x66, 0xb7, 0xef);
        private ScrollListView lstView;
        /// <summary>
        /// Number of file rows prebuilt and reused for every message shown.
        /// </summary>
        private int fileDownCount = 10;

        public RecvMessageBoxControl()
        {
            // InitializeComponent must run first because every later step uses controls it
            // creates, such as lstView and splitContainer1.
            this.InitializeComponent();
            this.SuspendLayout();
            // Search field choices: sender name and content.
            List<ComboBoxValue<UnifiedBoxSearchType>> v = new List<ComboBoxValue<UnifiedBoxSearchType>>();
            v.Add(new ComboBoxValue<UnifiedBoxSearchType>("발신자", UnifiedBoxSearchType.SenderName));
            v.Add(new ComboBoxValue<UnifiedBoxSearchType>("내용", UnifiedBoxSearchType.Content));
            this.searchBar = new UnifiedBoxSearchBar(v);
            this.searchBar.Dock = DockStyle.Top;
            this.searchBar.Location = new Point(0, 0x1d);
            this.searchBar.Name = "unifiedBoxSearchBar1";
            this.searchBar.Margin = new Padding(0);
            this.searchBar.Size = this.searchBar.MainSearchBar.Size;
            this.searchBar.TabIndex = 9;
            base.Controls.Add(this.searchBar);
            // The popup calendars and sub-type list are added as direct children of this control
            // and brought to front, so they draw above the list and detail pane instead of inside
            // the search bar's bounds.
            base.Controls.Add(this.searchBar.MonthCalendarSDate);
            base.Controls.Add(this.searchBar.MonthCalendarEDate);
            base.Controls.Add(this.searchBar.SubSearchTypes);
            this.searchBar.MonthCalendarSDate.BringToFront();
            this.searchBar.MonthCalendarEDate.BringToFront();
            this.searchBar.SubSearchTypes.BringToFront();
            this.searchBar.SearchRequest += new EventHandler(this.SearchBar_SearchRequest);
            this.searchBar.DeleteRequest += new EventHandler(this.SearchBar_DeleteRequest);
            // The first list request uses the search bar's default range, so these must be copied
            // before any page is requested.
            this.searchStartDate = this.searchBar.SearchStartDate;
            this.searchEndDate = this.searchBar.SearchEndDate;
            // Owner drawing is switched on, but the item and header handlers simply fall back to
            // default drawing.
            this.lstView.OwnerDraw = true;
            this.lstView.SelectedIndexChanged += new EventHandler(this.List_SelectedIndexChanged);
            this.lstView.DoubleClick += new EventHandler(this.ShowRecvMessage);
            this.lstView.ScrollChanged += new ScrollEventHandler(this.ListScrollChanged);
            this.lstView.DrawItem += new DrawListViewItemEventHandler(this.LstView_DrawItem);
            this.lstView.DrawSubItem += new DrawListViewSubItemEventHandler(this.List_DrawSubItem);
            this.lstView.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(this.List_DrawColumnHeader);
            // The detail pane stays collapsed until a single message is selected.
            this.IsDetailMessageView = false;
            // Puts the splitter at 70% of the total height. For example, with the designer height
            // of 433 and the default 4 pixel splitter, (433 + 4) * 7 / 10 = 305 in integer
            // arithmetic.
            this.splitContainer1.SplitterDistance = ((this.splitContainer1.Height + this.splitContainer1.SplitterWidth) * 7) / 10;
            this.SetPrint();
            this.SetDetailViewTop();
            this.SetFileDownloadArea();
            this.VisibleChanged += new EventHandler(this.RecvMessageBoxControl_VisibleChanged);
            // SetFileListData allocates the row arrays and sizes that ShowFileListData fills, so
            // this order is required.
            this.SetFileListData();
            this.ShowFileListData(true);
            this.btn_addedFile_1.Click += new EventHandler(this.DesideAddedFileListView_1);
            this.btn_addedFileCount_1.Click += new EventHandler(this.DesideAddedFileListView_1);
            this.txt_Message.GetEmoticonInfo += new EventHandler<EmoticonEventArgs>(this.txt_Message_GetEmoticonInfo);
            this.ResumeLayout();
            // Live insertion of new messages is only wired when the command object already exists
            // at construction; otherwise the list changes only through explicit requests.
            if (SystemLoader.CafeCommand != null)
            {
                SystemLoader.CafeCommand.NotifyMessage += new EventHandler<NotifyMesageEventArgs>(this.CafeCommand_AlertMessage);
            }
        }

        /// <summary>
        /// Number of rows already loaded. RequestMessageList uses it as the offset of the next
        /// page.
        /// </summary>
        public int CurrentCount
        {
            get
            {
                return this.lstView.Items.Count;
            }
        }

        /// <summary>
        /// Number of rows the list view reports as visible. It is used for the page size and for
        /// deciding whether a page switch should load more rows.
        /// </summary>
        public int ShownCount
        {
            get
            {
                return this.lstView.ShownCount;
            }
        }

        /// <summary>
        /// True when the lower detail panel of splitContainer1 is expanded; setting it collapses or
        /// expands that panel.
        /// </summary>
        private bool IsDetailMessageView
        {
            get
            {
                return !this.splitContainer1.Panel2Collapsed;
            }
            set
            {
                this.splitContainer1.Panel2Collapsed = !value;
            }
        }

        /// <summary>
        /// Besides the base skin color, paints the two download buttons, whose designer color is
        /// the system control color.
        /// </summary>
        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                this.btn_allDownload_1.BackColor = value;
                this.btn_changeFolder.BackColor = value;
            }
        }

        private static ITransmitManager FileManager
        {
            get
            {
                return SystemLoader.FileManager;
            }
        }

        /// <summary>
        /// The range is compared as yyyyMMdd integers, so only calendar days count and a start
        /// later in the same day as the end is still accepted. A valid search empties the list
        /// first, so the request starts again at offset 0 because CurrentCount is then 0.
        /// </summary>
        private void SearchBar_SearchRequest(object sender, EventArgs e)
        {
            this.searchStartDate = this.searchBar.SearchStartDate;
            this.searchEndDate = this.searchBar.SearchEndDate;
            if (Convert.ToInt32(this.searchStartDate.ToString("yyyyMMdd")) > Convert.ToInt32(this.searchEndDate.ToString("yyyyMMdd")))
            {
                MessageBox.Show("조회기간을 잘못 선택하였습니다. ");
            }
            else
            {
                this.lstView.Items.Clear();
                this.IsDetailMessageView = false;
                this.RequestMessageList();
            }
        }

        /// <summary>
        /// The sender's Tag must hold a DeleteType. Values other than all and specific do nothing
        /// beyond collapsing the detail pane.
        /// </summary>
        private void SearchBar_DeleteRequest(object sender, EventArgs e)
        {
            this.IsDetailMessageView = false;
            if ((DeleteType) ((ImageTextButton) sender).Tag == DeleteType.all)
            {
                this.DeleteAllMessage();
            }
            else if ((DeleteType) ((ImageTextButton) sender).Tag == DeleteType.specific)
            {
                this.DeleteSelectedMessage();
            }
        }

        /// <summary>
        /// Sends the current search range along with the class, type and id string; the result
        /// comes back through MessageDeleteCompleted.
        /// </summary>
        private void MessageDeleteRequest(MessageClass _msgClass, MessageType _msgType, DeleteType _delType, string _msgID)
        {
            SystemLoader.CafeCommand.DeleteMessage(this, new Action<MessageDeleteEventArgs>(this.MessageDeleteCompleted), _msgClass, _msgType, _delType, this.searchStartDate, this.searchEndDate, _msgID);
        }

        /// <summary>
        /// The list change is queued to lstView's thread with BeginInvoke. The confirmation box and
        /// the delete-button update then run from the calling thread.
        /// </summary>
        private void MessageDeleteCompleted(MessageDeleteEventArgs e)
        {
            if (e.DeleteType == DeleteType.all)
            {
                this.lstView.BeginInvoke(new Action(() => this.lstView.Items.Clear()));
                // Deleting everything also resets the "missedMessage" counter to 0.
                CountInfoManager.AddCount("missedMessage", 0);
            }
            else
            {
                this.lstView.BeginInvoke(new Action(() =>
                {
                    foreach (long msgID in e.Items)
                    {
                        // Rows are matched by messageId from the returned item ids, not by their
                        // current position.
                        ListViewItem item = this.lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => ((MessageListData) i.Tag).messageId == msgID);
                        this.lstView.Items.Remove(item);
                    }
                }));
            }
            MessageBox.Show("메시지 삭제가 완료 되었습니다.");
            this.OnListCountChanged();
        }

        /// <summary>
        /// Handles four cases: nothing focused or selected clears lstIndex; an invalid focused
        /// index also collapses the detail pane; several selected rows only collapse the pane; a
        /// single row is loaded into the pane.
        /// </summary>
        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.lstView.FocusedItem == null) || (this.lstView.SelectedItems.Count == 0))
            {
                this.lstIndex = -1;
            }
            else if (this.lstView.FocusedItem.Index == -1)
            {
                this.IsDetailMessageView = false;
                this.lstIndex = -1;
            }
            else if (this.lstView.SelectedItems.Count > 1)
            {
                this.IsDetailMessageView = false;
            }
            else
            {
                this.lstIndex = this.lstView.FocusedItem.Index;
                ListViewItem item = this.lstView.Items[this.lstIndex];
                this.msgData = item.Tag as MessageListData;
                // Captures the row data in a local, so the read callback updates this row even if
                // the selection has moved on before it returns.
                if (this.msgData.isRead == 0)
                {
                    MessageListData readData = this.msgData;
                    SystemLoader.CafeCommand.SetReadMesage(this, readData.messageId, new Action<MessageEventArgs>(args => this.SetMessageReadCompleted(args, readData)));
                }
                // Detail is fetched at most once per row; afterwards the cached Info is shown
                // directly.
                if (this.msgData.Info == null)
                {
                    SystemLoader.CafeCommand.GetDetailMessage(this, this.msgData.messageId, true, new Action<GetDetailMessageEventArgs>(this.GetDetailMessageCompleted));
                }
                else
                {
                    this.ShowDetailMessage(this.msgData);
                }
            }
        }

        /// <summary>
        /// A reply is applied only if its MessageID still matches the current selection. A late
        /// reply for a row the user already left is dropped, and its Info is not cached.
        /// </summary>
        private void GetDetailMessageCompleted(GetDetailMessageEventArgs e)
        {
            this.lstView.BeginInvoke(new Action(() =>
            {
                lock (this.lstView)
                {
                    if (this.msgData.messageId == e.Info.MessageID)
                    {
                        this.msgData.Info = e.Info;
                        this.ShowDetailMessage(this.msgData);
                    }
                }
            }));
        }

        /// <summary>
        /// Runs as the SetReadMesage callback. The row color change is queued to the UI thread,
        /// while isRead is set to 1 right away in the callback, so reselecting the row does not
        /// send another read request.
        /// </summary>
        private void SetMessageReadCompleted(MessageEventArgs e, MessageListData readData)
        {
            lock (this.lstView)
            {
                this.lstView.BeginInvoke(new Action(() =>
                {
                    // Looks the row up by reference to the same data object, so a row removed in
                    // the meantime is simply skipped.
                    ListViewItem item = this.lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Tag == readData);
                    if (item != null)
                    {
                        item.BackColor = Color.White;
                    }
                }));
                readData.isRead = 1;
            }
        }

        /// <summary>
        /// Fills the detail pane in order: receivers, HTML body, print source text, then the file
        /// panel, and finally expands the pane if it was collapsed.
        /// </summary>
        private void ShowDetailMessage(MessageListData _msgData)
        {
            this.messageReceivers.ShowReceivers(_msgData);
            this.txt_Message.Clear();
            this.txt_Message.ReadHTML(this.msgData.Info.Message);
            this.print.SetRichText(this.txt_Message);
            if ((_msgData.files == null) || (_msgData.files.Count == 0))
            {
                this.pnl_addedFile_1.Visible = false;
            }
            else
            {
                // Shows the attachment count, for example "(3) " for three files, next to the
                // attachment button.
                this.btn_addedFileCount_1.Text = string.Format("({0}) ", _msgData.files.Count);
                this.SetFileLists();
                this.pnl_addedFile_1.Visible = true;
                // When the message's files have expired, the file rows stay visible but their
                // container is disabled, so their buttons cannot be clicked.
                this.pnl_addedFileMiddle_1.Enabled = _msgData.isFileExpired == 0;
            }
            if (!this.IsDetailMessageView)
            {
                this.IsDetailMessageView = true;
            }
        }

        /// <summary>
        /// Applies the current silver mode to the five toolbar buttons and wires their click
        /// handlers.
        /// </summary>
        private void SetDetailViewTop()
        {
            this.btn_Print.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_Print.Click += new EventHandler(this.InternalDocumentPrint);
            this.btn_Save.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_Save.Click += new EventHandler(this.InternalDocumentSave);
            this.btn_Reply.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_Reply.Click += new EventHandler(this.OnReplyMessage);
            this.btn_AllReply.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_AllReply.Click += new EventHandler(this.OnAllReplyMessage);
            this.btn_Forward.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_Forward.Click += new EventHandler(this.OnForwardMessage);
        }

        private void SetPrint()
        {
            this.print = new PrintHandler(this);
        }

        /// <summary>
        /// Hands the message detail to the shared forward action, with "frmUnifiedBox" as the
        /// caller name.
        /// </summary>
        private void OnForwardMessage(MessageInfoBase info)
        {
            MessengerActionHandler.CallMessageForward("frmUnifiedBox", info);
        }

        /// <summary>
        /// Label for a message type used in document names; any value other than the three listed
        /// gives an empty string.
        /// </summary>
        private string GetMessageType(MessageType _type)
        {
            string typeName = "";
            switch (_type)
            {
                case MessageType.recieve:
                    typeName = "받은 쪽지";
                    break;
                case MessageType.send:
                    typeName = "보낸 쪽지";
                    break;
                case MessageType.all:
                    typeName = "전체 쪽지";
                    break;
            }
            return typeName;
        }

        private void OnReplySendMessage(MessageInfoBase info)
        {
            MessengerActionHandler.CallMessageReply("frmUnifiedBox", info);
        }

        /// <summary>
        /// Builds the document name as type label, display name and date joined by underscores, all
        /// taken from the current msgData.
        /// </summary>
        private string SetDocumentName()
        {
            string documentName = "";
            documentName = string.Format("{0}_{1}_{2}", this.GetMessageType(this.msgData.messageType), this.msgData.displayName, this.msgData.date);
            return documentName;
        }

        private void SetFileDownloadArea()
        {
            this.btn_allDownload_1.Click += new EventHandler(this.AllFileDownload);
            this.btn_changeFolder.Click += new EventHandler(this.btn_changeFolder_Click);
        }

        private void AllFileDownload(object sender, EventArgs e)
        {
            this.FileDownload(null);
        }

        /// <summary>
        /// A null or empty downPath falls back to the configured default download folder inside
        /// SetMessageFile. The file list comes from the Tags of the first files.Count Save buttons,
        /// so SetFileLists must already have run for the current msgData.
        /// </summary>
        private void FileDownload(string downPath = null)
        {
            FileDestInfo destination = new FileDestInfo(FileDestType.MessageFile);
            destination.MessageID = this.msgData.messageId;
            DownloadFileInfo[] fileInfo = new DownloadFileInfo[this.msgData.files.Count];
            for (int i = 0; i < fileInfo.Length; i++)
            {
                MessageFile file = this.arrBtn_FileSave[i].Tag as MessageFile;
                fileInfo[i] = this.SetMessageFile(file, downPath);
            }
            FileManager.DownloadFromMessage(destination, fileInfo);
        }

        /// <summary>
        /// Builds a download entry for one attachment. Length and ExpectedLength are both the file
        /// size, the local name is derived from the attachment name, overwrite is off and Index
        /// starts at 0.
        /// </summary>
        private DownloadFileInfo SetMessageFile(MessageFile _fileData, string downPath = null)
        {
            return new DownloadFileInfo(FileDestType.MessageFile) {
                Length = _fileData.size,
                ExpectedLength = _fileData.size,
                FileName = _fileData.name,
                LocalFileName = CoreUtils.GetAttachFileName(_fileData.name),
                LocalPath = string.IsNullOrEmpty(downPath) ? SystemLoader.Environment.Basic.DownPath : downPath,
                IsOverWrite = false,
                TransType = FileTransType.Download,
                Index = 0L
            };
        }

        /// <summary>
        /// Row geometry, traced with these numbers: back height 20; icon at y = (20 - 16) / 2 = 2;
        /// name at x = 0 + 16 = 16; Save at x = 16 + 125 = 141; Save As at x = 141 + 38 = 179 and y
        /// = (20 - 11) / 2 = 4.
        /// </summary>
        private void SetFileListData()
        {
            this.arrPnl_FileListBack = new Panel[this.fileDownCount];
            this.arrLbl_FileIcon = new Label[this.fileDownCount];
            this.arrBtn_FileName = new Button[this.fileDownCount];
            this.arrBtn_FileSave = new Button[this.fileDownCount];
            this.arrBtn_FileSaveAs = new Button[this.fileDownCount];
            this.sizeBack = new Size(this.pnl_fileBack.Width, 20);
            this.sizeIcon = new Size(16, 16);
            this.sizeName = new Size(125, 20);
            this.sizeSave = new Size(38, 20);
            this.sizeSaveAs = new Size(11, 11);
            this.pointIcon = new Point(0, (this.sizeBack.Height - this.sizeIcon.Height) / 2);
            this.pointName = new Point(this.pointIcon.X + this.sizeIcon.Width, 0);
            this.pointSave = new Point(this.pointName.X + this.sizeName.Width, 0);
            this.pointSaveAs = new Point(this.pointSave.X + this.sizeSave.Width, (this.sizeBack.Height - this.sizeSaveAs.Height) / 2);
            this.saveAsLocalPath = "";
            this.saveAsLocalName = "";
        }

        /// <summary>
        /// Builds every row once, hidden, stacked 20 pixels apart, so row 3 sits at y = 60. The
        /// Fill name button is added before the docked icon and buttons, so WinForms lays out the
        /// others first and the name button takes the remaining width.
        /// </summary>
        private void ShowFileListData(bool _chk = true)
        {
            for (int i = 0; i < this.arrPnl_FileListBack.Length; i++)
            {
                this.arrPnl_FileListBack[i] = new Panel();
                this.arrPnl_FileListBack[i].Size = this.sizeBack;
                this.arrPnl_FileListBack[i].Location = new Point(0, i * this.arrPnl_FileListBack[i].Height);
                this.arrLbl_FileIcon[i] = new Label();
                this.arrLbl_FileIcon[i].Image = Localizer.Active.GetImage("ctrl_unibox_file");
                this.arrLbl_FileIcon[i].ImageAlign = ContentAlignment.MiddleCenter;
                this.arrLbl_FileIcon[i].Size = this.sizeIcon;
                this.arrLbl_FileIcon[i].Dock = DockStyle.Left;
                this.arrBtn_FileName[i] = new Button();
                this.arrBtn_FileName[i].TextAlign = ContentAlignment.MiddleLeft;
                this.arrBtn_FileName[i].FlatAppearance.BorderSize = 0;
                this.arrBtn_FileName[i].FlatStyle = FlatStyle.Flat;
                this.arrBtn_FileName[i].Font = new Font("굴림", 9f);
                this.arrBtn_FileName[i].Dock = DockStyle.Fill;
                this.arrBtn_FileSave[i] = new Button();
                this.arrBtn_FileSave[i].Text = "저장";
                this.arrBtn_FileSave[i].Name = "save";
                this.arrBtn_FileSave[i].TextAlign = ContentAlignment.MiddleCenter;
                this.arrBtn_FileSave[i].Size = this.sizeSave;
                this.arrBtn_FileSave[i].FlatAppearance.BorderSize = 0;
                this.arrBtn_FileSave[i].FlatStyle = FlatStyle.Flat;
                this.arrBtn_FileSave[i].Font = new Font("굴림", 9f);
                this.arrBtn_FileSave[i].Dock = DockStyle.Right;
                this.arrBtn_FileSave[i].Click += new EventHandler(this.AddedFileSave);
                this.arrBtn_FileSaveAs[i] = new Button();
                this.arrBtn_FileSaveAs[i].Name = "saveas";
                this.arrBtn_FileSaveAs[i].Image = Localizer.Active.GetImage("ctrl_unibox_down");
                this.arrBtn_FileSaveAs[i].ImageAlign = ContentAlignment.MiddleCenter;
                this.arrBtn_FileSaveAs[i].Size = this.sizeSaveAs;
                this.arrBtn_FileSaveAs[i].FlatAppearance.BorderSize = 0;
                this.arrBtn_FileSaveAs[i].FlatStyle = FlatStyle.Flat;
                this.arrBtn_FileSaveAs[i].Dock = DockStyle.Right;
                this.arrBtn_FileSaveAs[i].Click += new EventHandler(this.AddedFileSaveAs);
                this.arrPnl_FileListBack[i].Controls.Add(this.arrBtn_FileName[i]);
                this.arrPnl_FileListBack[i].Controls.Add(this.arrLbl_FileIcon[i]);
                this.arrPnl_FileListBack[i].Controls.Add(this.arrBtn_FileSave[i]);
                this.arrPnl_FileListBack[i].Controls.Add(this.arrBtn_FileSaveAs[i]);
                this.arrPnl_FileListBack[i].Visible = false;
                this.pnl_fileBack.Controls.Add(this.arrPnl_FileListBack[i]);
            }
        }

        /// <summary>
        /// Shows one row per attachment and tags both of its buttons with that MessageFile; the
        /// remaining rows are hidden. Hidden rows keep the Tag from an earlier message.
        /// </summary>
        private void SetFileLists()
        {
            for (int i = 0; i < this.arrPnl_FileListBack.Length; i++)
            {
                this.arrPnl_FileListBack[i].Location = new Point(0, i * this.arrPnl_FileListBack[i].Height);
                if (i < this.msgData.files.Count)
                {
                    this.arrPnl_FileListBack[i].Visible = true;
                    this.arrBtn_FileName[i].Text = CoreUtils.GetAttachFileName(this.msgData.files[i].name);
                    this.arrBtn_FileSave[i].Tag = this.msgData.files[i];
                    this.arrBtn_FileSaveAs[i].Tag = this.msgData.files[i];
                }
                else
                {
                    this.arrPnl_FileListBack[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Downloads every attachment into a folder picked in a dialog, replacing the default
        /// LocalPath of each entry. Nothing is sent if the dialog is cancelled.
        /// </summary>
        private void AddedAllFileSave(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                FileDestInfo destination = new FileDestInfo(FileDestType.MessageFile);
                destination.MessageID = this.msgData.messageId;
                DownloadFileInfo[] fileInfo = new DownloadFileInfo[this.msgData.files.Count];
                for (int i = 0; i < fileInfo.Length; i++)
                {
                    MessageFile file = this.arrBtn_FileSave[i].Tag as MessageFile;
                    fileInfo[i] = this.SetMessageFile(file, null);
                    fileInfo[i].LocalPath = dialog.SelectedPath;
                }
                FileManager.DownloadFromMessage(destination, fileInfo);
            }
        }

        /// <summary>
        /// Click entry for a row's Save button; the actual work is in the one-argument overload.
        /// </summary>
        private void AddedFileSave(object sender, EventArgs e)
        {
            this.AddedFileSave(sender);
        }

        /// <summary>
        /// Downloads the single file tagged on the button. A button whose Name is "saveas" in any
        /// letter case uses the path and name from the Save As dialog and turns overwrite on.
        /// </summary>
        private void AddedFileSave(object sender)
        {
            FileDestInfo destination = new FileDestInfo(FileDestType.MessageFile);
            destination.MessageID = this.msgData.messageId;
            MessageFile tag = ((Button) sender).Tag as MessageFile;
            DownloadFileInfo[] fileInfo = new DownloadFileInfo[1];
            fileInfo[0] = this.SetMessageFile(tag, null);
            if (((Button) sender).Name.ToUpper() == "SAVEAS")
            {
                fileInfo[0].LocalPath = this.saveAsLocalPath;
                fileInfo[0].LocalFileName = this.saveAsLocalName;
                fileInfo[0].IsOverWrite = true;
            }
            FileManager.DownloadFromMessage(destination, fileInfo);
        }

        /// <summary>
        /// Asks for a target file, splits it at the last backslash and downloads through the shared
        /// save path. For example, "C:\Down\a.txt" gives the path "C:\Down" (index 7) and the name
        /// "a.txt" (length 13 - 7 - 1 = 5). A cancelled dialog downloads nothing.
        /// </summary>
        private void AddedFileSaveAs(object sender, EventArgs e)
        {
            string fileLocalName = "";
            string strFile = (((Button) sender).Tag as MessageFile).name;
            strFile = CoreUtils.GetAttachFileName(strFile);
            SaveFileDialog dialog = new SaveFileDialog {
                InitialDirectory = @"C:\",
                Title = "다른 이름으로 저장",
                Filter = "모든 파일 |*.*",
                FilterIndex = 0,
                FileName = strFile,
                RestoreDirectory = true
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                fileLocalName = dialog.FileName;
                this.saveAsLocalPath = fileLocalName.Substring(0, fileLocalName.LastIndexOf(@"\"));
                this.saveAsLocalName = fileLocalName.Substring(this.saveAsLocalPath.Length + 1, (fileLocalName.Length - this.saveAsLocalPath.Length) - 1);
                this.AddedFileSave(sender);
            }
        }

        /// <summary>
        /// Both attachment header buttons toggle the file list area.
        /// </summary>
        private void DesideAddedFileListView_1(object sender, EventArgs e)
        {
            this.panel1.Visible = !this.panel1.Visible;
        }

        /// <summary>
        /// Loads a page only while fewer rows are loaded than the list can show, so switching back
        /// to an already filled page sends no request.
        /// </summary>
        internal override void SelectedUnifiedBoxPage(UnifiedBoxPages selectedPage)
        {
            if (this.lstView.Items.Count < this.lstView.ShownCount)
            {
                this.RequestMessageList();
            }
        }

        /// <summary>
        /// Only notifications carrying received-type message data are added; all others are
        /// ignored.
        /// </summary>
        internal void CafeCommand_AlertMessage(object sender, NotifyMesageEventArgs e)
        {
            if ((e.Data != null) && (e.Data.messageType == MessageType.recieve))
            {
                this.InsertToFirstMessageData(e.Data);
            }
        }

        /// <summary>
        /// Queues the insert on the UI thread. A message already in the list, matched by messageId,
        /// is not added again. New rows go to the top with the unread color, whatever their isRead
        /// value.
        /// </summary>
        private void InsertToFirstMessageData(MessageListData msgData)
        {
            lock (this.lstView)
            {
                this.lstView.BeginInvoke(new Action(() =>
                {
                    ListViewItem existing = this.lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => ((MessageListData) i.Tag).messageId == msgData.messageId);
                    if (existing == null)
                    {
                        ListViewItem item = this.ConvertListViewItem(msgData);
                        item.Tag = msgData;
                        this.lstView.Items.Insert(0, item);
                        item.BackColor = this.unReadColor;
                        this.OnListCountChanged();
                    }
                }));
            }
        }

        /// <summary>
        /// Requests the next page of received messages starting at CurrentCount, with a page size
        /// of ShownCount + 5. For example, 20 loaded and 15 visible asks for 20 rows from offset
        /// 20. An empty search text sends search type NONE and an empty string.
        /// </summary>
        private void RequestMessageList()
        {
            bool isSearch = true;
            if (string.IsNullOrEmpty(this.SearchText))
            {
                isSearch = false;
            }
            SystemLoader.CafeCommand.GetMessageList(this, new Action<GetMessageListCompletedEventArgs>(this.GetMessageListCallback), MessageClass.normal, MessageType.recieve, ReadMode.all, this.searchStartDate, this.searchEndDate, this.CurrentCount, this.ShownCount + 5, isSearch ? UnifiedBoxUtils.getSearchType(this.SelectedSearchType) : MessageSearchType.NONE, isSearch ? this.SearchText : "");
        }

        /// <summary>
        /// Queues the merge on the UI thread. Ids already present are collected into a dictionary,
        /// and only messages with unseen ids are appended, with unread ones colored. The delete
        /// buttons are refreshed afterwards.
        /// </summary>
        private void GetMessageListCallback(GetMessageListCompletedEventArgs e)
        {
            try
            {
                this.lstView.BeginInvoke(new Action(() =>
                {
                    Dictionary<long, MessageListData> existing = new Dictionary<long, MessageListData>();
                    foreach (ListViewItem listItem in this.lstView.Items)
                    {
                        MessageListData data = listItem.Tag as MessageListData;
                        if (data != null)
                        {
                            existing.Add(data.messageId, data);
                        }
                    }
                    ListViewItem item = null;
                    foreach (MessageListData message in e.MessageDataList)
                    {
                        if (!existing.ContainsKey(message.messageId))
                        {
                            item = this.ConvertListViewItem(message);
                            if (item != null)
                            {
                                item.Tag = message;
                                if (message.isRead == 0)
                                {
                                    item.BackColor = this.unReadColor;
                                }
                                this.lstView.Items.Add(item);
                            }
                        }
                    }
                    this.OnListCountChanged();
                }));
            }
            catch (Exception ex)
            {
                LogUtil.DLog.ERROR("[RecvMessageBoxControl.GetMessageListCallback] Message List Add Fail!! Success:{0} MessageType:{1} MessageClass:{2} Ex:{3}", new object[] { e.Success, e.MessageType, e.MessageClass, ex });
            }
        }

        /// <summary>
        /// Subitem order must match the columns from InitializeColumnHeader: sender, title,
        /// attachment names and the receive time formatted as a Korean date-time. All rows use
        /// image index 0.
        /// </summary>
        private ListViewItem ConvertListViewItem(MessageListData msg)
        {
            return new ListViewItem(new string[] { msg.displayName, msg.title, this.GetAddedFileName(msg.files), CoreUtils.GetDateTime(msg.date, CoreUtils.Locale.Korean, CoreUtils.TimeView.DateTime) }, 0);
        }

        /// <summary>
        /// Invoke is synchronous, so the caller waits for the UI thread. The select-delete and
        /// delete-all buttons are enabled only while the list has rows.
        /// </summary>
        private void OnListCountChanged()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.OnListCountChanged));
            }
            else
            {
                this.searchBar.BtnSelDel.Enabled = this.searchBar.BtnAllDel.Enabled = this.lstView.Items.Count > 0;
            }
        }

        /// <summary>
        /// Releases designer components, then lets the base class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Starts the folder dialog at the configured download folder, or at the desktop when that
        /// folder's root is a UNC share starting with two backslashes. An empty result counts as
        /// cancel and downloads nothing.
        /// </summary>
        private void btn_changeFolder_Click(object sender, EventArgs e)
        {
            string defaultFolderPath = SystemLoader.Environment.Basic.DownPath;
            DirectoryInfo info = new DirectoryInfo(CoreUtils.ConvertFolderPath(defaultFolderPath));
            if (info.Root.FullName.StartsWith(@"\\"))
            {
                defaultFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            }
            defaultFolderPath = ClientUtils.ShowDownloadFolderSelect(this, defaultFolderPath);
            if (!string.IsNullOrEmpty(defaultFolderPath))
            {
                this.FileDownload(defaultFolderPath);
            }
        }

        /// <summary>
        /// After a yes, deletes all received messages in the current range; the id string is left
        /// empty for this mode.
        /// </summary>
        private void DeleteAllMessage()
        {
            if (MessageBox.Show("받은 메시지 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.MessageDeleteRequest(MessageClass.normal, MessageType.recieve, DeleteType.all, "");
            }
        }

        /// <summary>
        /// Joins the selected rows' ids with commas, for example 11, 12 and 13 become "11,12,13". A
        /// row whose Tag is not MessageListData is logged and left out. No selection shows a notice
        /// instead of a request.
        /// </summary>
        private void DeleteSelectedMessage()
        {
            int selCount = this.lstView.SelectedItems.Count;
            if (selCount == 0)
            {
                MessageBox.Show("삭제할 항목이 없습니다.");
            }
            else if (MessageBox.Show("선택하신 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string ids = "";
                for (int i = 0; i < selCount; i++)
                {
                    ListViewItem item = this.lstView.SelectedItems[i];
                    if (!(item.Tag is MessageListData tag))
                    {
                        LogUtil.DLog.ERROR("[RecvMessageBoxControl.barItem_SelectDel_ItemClick] 받은 메시지 선택 삭제시 일치하는 ListViewItem 없음");
                    }
                    else if (i == (selCount - 1))
                    {
                        ids = ids + tag.messageId.ToString();
                    }
                    else
                    {
                        ids = ids + tag.messageId.ToString() + ",";
                    }
                }
                this.MessageDeleteRequest(MessageClass.normal, MessageType.recieve, DeleteType.specific, ids);
            }
        }

        /// <summary>
        /// Joins the attachment names with ", ", for example "a.txt, b.png"; null or an empty list
        /// gives an empty string.
        /// </summary>
        private string GetAddedFileName(List<MessageFile> _files)
        {
            string _fileName = "";
            if ((_files != null) && (_files.Count != 0))
            {
                for (int i = 0; i < _files.Count; i++)
                {
                    _fileName = _fileName + CoreUtils.GetAttachFileName(_files[i].name);
                    if (i < (_files.Count - 1))
                    {
                        _fileName = _fileName + ", ";
                    }
                }
            }
            return _fileName;
        }

        /// <summary>
        /// Designer layout. A horizontal split puts the list above and a detail area below. The
        /// lower panel is fixed in size with a 170 pixel minimum, and holds the toolbar at the top,
        /// the attachment panel docked right, and a receivers-and-body split filling the rest.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(RecvMessageBoxControl));
            this.splitContainer1 = new SplitContainer();
            this.lstView = new ScrollListView();
            this.splitContainer2 = new SplitContainer();
            this.messageReceivers = new MessageReceivers();
            this.txt_Message = new EmoticonRichTextBox();
            this.pnl_addedFile_1 = new Panel();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.btn_changeFolder = new ImageTextButton();
            this.btn_allDownload_1 = new ImageTextButton();
            this.pnl_addedFileMiddle_1 = new Panel();
            this.pnl_fileBack = new Panel();
            this.pnl_addFileTop_1 = new Panel();
            this.btn_addedFile_1 = new ImageTextButton();
            this.btn_addedFileCount_1 = new ImageTextButton();
            this.pnl_TopControl = new Panel();
            this.btn_Reply = new ImageTextButton();
            this.btn_AllReply = new ImageTextButton();
            this.btn_Forward = new ImageTextButton();
            this.btn_Save = new ImageTextButton();
            this.btn_Print = new ImageTextButton();
            this.pnl_detailSplitter = new Panel();
            ((ISupportInitialize) this.splitContainer1).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize) this.splitContainer2).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.pnl_addedFile_1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnl_addedFileMiddle_1.SuspendLayout();
            this.pnl_addFileTop_1.SuspendLayout();
            this.pnl_TopControl.SuspendLayout();
            base.SuspendLayout();
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.lstView);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.pnl_addedFile_1);
            this.splitContainer1.Panel2.Controls.Add(this.pnl_TopControl);
            this.splitContainer1.Panel2MinSize = 170;
            this.splitContainer1.Size = new Size(0x27f, 0x1b1);
            this.splitContainer1.SplitterDistance = 220;
            this.splitContainer1.TabIndex = 5;
            this.lstView.BackColor = Color.White;
            this.lstView.BorderStyle = BorderStyle.None;
            this.lstView.Dock = DockStyle.Fill;
            this.lstView.FullRowSelect = true;
            this.lstView.GridLines = true;
            this.lstView.GridLinesColor = Color.Empty;
            this.lstView.ItemHeight = 0x18;
            this.lstView.Location = new Point(0, 0);
            this.lstView.Name = "lstView";
            this.lstView.OwnerGridLineColor = false;
            this.lstView.Size = new Size(0x27f, 220);
            this.lstView.TabIndex = 5;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = View.Details;
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Location = new Point(0, 0x22);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.messageReceivers);
            this.splitContainer2.Panel2.Controls.Add(this.txt_Message);
            this.splitContainer2.Size = new Size(0x17b, 0xab);
            this.splitContainer2.SplitterDistance = 90;
            this.splitContainer2.TabIndex = 5;
            this.messageReceivers.Dock = DockStyle.Fill;
            this.messageReceivers.Location = new Point(0, 0);
            this.messageReceivers.Name = "messageReceivers";
            this.messageReceivers.Size = new Size(90, 0xab);
            this.messageReceivers.TabIndex = 4;
            this.txt_Message.AutoSize = true;
            this.txt_Message.BackColor = Color.White;
            this.txt_Message.BorderStyle = BorderStyle.None;
            this.txt_Message.Dock = DockStyle.Fill;
            this.txt_Message.Location = new Point(0, 0);
            this.txt_Message.Margin = new Padding(0);
            this.txt_Message.Name = "txt_Message";
            this.txt_Message.ReadOnly = true;
            this.txt_Message.Size = new Size(0x11d, 0xab);
            this.txt_Message.TabIndex = 2;
            this.txt_Message.Text = "";
            this.pnl_addedFile_1.BackColor = Color.White;
            this.pnl_addedFile_1.Controls.Add(this.panel1);
            this.pnl_addedFile_1.Controls.Add(this.pnl_addFileTop_1);
            this.pnl_addedFile_1.Dock = DockStyle.Right;
            this.pnl_addedFile_1.Location = new Point(0x17b, 0x22);
            this.pnl_addedFile_1.Margin = new Padding(0);
            this.pnl_addedFile_1.Name = "pnl_addedFile_1";
            this.pnl_addedFile_1.Size = new Size(260, 0xab);
            this.pnl_addedFile_1.TabIndex = 3;
            this.panel1.BackColor = Color.LightGray;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.pnl_addedFileMiddle_1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0x19);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(1);
            this.panel1.Size = new Size(260, 0x92);
            this.panel1.TabIndex = 3;
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.btn_changeFolder);
            this.panel2.Controls.Add(this.btn_allDownload_1);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(1, 0x7a);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x102, 0x17);
            this.panel2.TabIndex = 0x12;
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(110, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(2, 0x17);
            this.panel3.TabIndex = 0x14;
            this.btn_changeFolder.AutoSize = true;
            this.btn_changeFolder.BackColor = SystemColors.Control;
            this.btn_changeFolder.DefaultImage = (Image) manager.GetObject("btn_changeFolder.DefaultImage");
            this.btn_changeFolder.Dock = DockStyle.Right;
            this.btn_changeFolder.FlatAppearance.BorderSize = 0;
            this.btn_changeFolder.FlatStyle = FlatStyle.Flat;
            this.btn_changeFolder.ForeColor = Color.White;
            this.btn_changeFolder.Image = (Image) manager.GetObject("btn_changeFolder.Image");
            this.btn_changeFolder.IsSilverMode = false;
            this.btn_changeFolder.Location = new Point(0x70, 0);
            this.btn_changeFolder.Name = "btn_changeFolder";
            this.btn_changeFolder.SilverImage = null;
            this.btn_changeFolder.Size = new Size(0x92, 0x17);
            this.btn_changeFolder.TabIndex = 0x13;
            this.btn_changeFolder.Text = "다른 위치에 저장";
            this.btn_changeFolder.TextAlign = ContentAlignment.MiddleRight;
            this.btn_changeFolder.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_changeFolder.ToolTipText = "";
            this.btn_changeFolder.UseVisualStyleBackColor = false;
            this.btn_allDownload_1.AutoSize = true;
            this.btn_allDownload_1.BackColor = SystemColors.Control;
            this.btn_allDownload_1.DefaultImage = (Image) manager.GetObject("btn_allDownload_1.DefaultImage");
            this.btn_allDownload_1.Dock = DockStyle.Left;
            this.btn_allDownload_1.FlatAppearance.BorderSize = 0;
            this.btn_allDownload_1.FlatStyle = FlatStyle.Flat;
            this.btn_allDownload_1.ForeColor = Color.White;
            this.btn_allDownload_1.Image = (Image) manager.GetObject("btn_allDownload_1.Image");
            this.btn_allDownload_1.IsSilverMode = false;
            this.btn_allDownload_1.Location = new Point(0, 0);
            this.btn_allDownload_1.Name = "btn_allDownload_1";
            this.btn_allDownload_1.SilverImage = null;
            this.btn_allDownload_1.Size = new Size(110, 0x17);
            this.btn_allDownload_1.TabIndex = 0x12;
            this.btn_allDownload_1.Text = " 전체 저장";
            this.btn_allDownload_1.TextAlign = ContentAlignment.MiddleRight;
            this.btn_allDownload_1.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_allDownload_1.ToolTipText = "";
            this.btn_allDownload_1.UseVisualStyleBackColor = false;
            this.pnl_addedFileMiddle_1.Controls.Add(this.pnl_fileBack);
            this.pnl_addedFileMiddle_1.Dock = DockStyle.Fill;
            this.pnl_addedFileMiddle_1.Location = new Point(1, 1);
            this.pnl_addedFileMiddle_1.Name = "pnl_addedFileMiddle_1";
            this.pnl_addedFileMiddle_1.Size = new Size(0x102, 144);
            this.pnl_addedFileMiddle_1.TabIndex = 9;
            this.pnl_fileBack.AutoScroll = true;
            this.pnl_fileBack.BackColor = Color.White;
            this.pnl_fileBack.Dock = DockStyle.Fill;
            this.pnl_fileBack.Location = new Point(0, 0);
            this.pnl_fileBack.Name = "pnl_fileBack";
            this.pnl_fileBack.Size = new Size(0x102, 144);
            this.pnl_fileBack.TabIndex = 11;
            this.pnl_addFileTop_1.BackColor = Color.White;
            this.pnl_addFileTop_1.Controls.Add(this.btn_addedFile_1);
            this.pnl_addFileTop_1.Controls.Add(this.btn_addedFileCount_1);
            this.pnl_addFileTop_1.Dock = DockStyle.Top;
            this.pnl_addFileTop_1.Location = new Point(0, 0);
            this.pnl_addFileTop_1.Name = "pnl_addFileTop_1";
            this.pnl_addFileTop_1.Size = new Size(260, 0x19);
            this.pnl_addFileTop_1.TabIndex = 8;
            this.btn_addedFile_1.AutoSize = true;
            this.btn_addedFile_1.BackColor = Color.Transparent;
            this.btn_addedFile_1.DefaultImage = (Image) manager.GetObject("btn_addedFile_1.DefaultImage");
            this.btn_addedFile_1.Dock = DockStyle.Right;
            this.btn_addedFile_1.FlatAppearance.BorderSize = 0;
            this.btn_addedFile_1.FlatStyle = FlatStyle.Flat;
            this.btn_addedFile_1.ForeColor = Color.Black;
            this.btn_addedFile_1.Image = (Image) manager.GetObject("btn_addedFile_1.Image");
            this.btn_addedFile_1.IsSilverMode = false;
            this.btn_addedFile_1.Location = new Point(130, 0);
            this.btn_addedFile_1.Name = "btn_addedFile_1";
            this.btn_addedFile_1.SilverImage = null;
            this.btn_addedFile_1.Size = new Size(0x53, 0x19);
            this.btn_addedFile_1.TabIndex = 20;
            this.btn_addedFile_1.Text = "첨부 파일";
            this.btn_addedFile_1.TextAlign = ContentAlignment.MiddleRight;
            this.btn_addedFile_1.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_addedFile_1.ToolTipText = "";
            this.btn_addedFile_1.UseVisualStyleBackColor = false;
            this.btn_addedFileCount_1.AutoSize = true;
            this.btn_addedFileCount_1.BackColor = Color.Transparent;
            this.btn_addedFileCount_1.DefaultImage = (Image) manager.GetObject("btn_addedFileCount_1.DefaultImage");
            this.btn_addedFileCount_1.Dock = DockStyle.Right;
            this.btn_addedFileCount_1.FlatAppearance.BorderSize = 0;
            this.btn_addedFileCount_1.FlatStyle = FlatStyle.Flat;
            this.btn_addedFileCount_1.ForeColor = Color.FromArgb(0x42, 0xbc, 50);
            this.btn_addedFileCount_1.Image = (Image) manager.GetObject("btn_addedFileCount_1.Image");
            this.btn_addedFileCount_1.IsSilverMode = false;
            this.btn_addedFileCount_1.Location = new Point(0xd5, 0);
            this.btn_addedFileCount_1.Name = "btn_addedFileCount_1";
            this.btn_addedFileCount_1.SilverImage = null;
            this.btn_addedFileCount_1.Size = new Size(0x2f, 0x19);
            this.btn_addedFileCount_1.TabIndex = 0x13;
            this.btn_addedFileCount_1.Text = "(5)";
            this.btn_addedFileCount_1.TextAlign = ContentAlignment.MiddleRight;
            this.btn_addedFileCount_1.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.btn_addedFileCount_1.ToolTipText = "";
            this.btn_addedFileCount_1.UseVisualStyleBackColor = false;
            this.pnl_TopControl.BackColor = Color.White;
            this.pnl_TopControl.Controls.Add(this.btn_Reply);
            this.pnl_TopControl.Controls.Add(this.btn_AllReply);
            this.pnl_TopControl.Controls.Add(this.btn_Forward);
            this.pnl_TopControl.Controls.Add(this.btn_Save);
            this.pnl_TopControl.Controls.Add(this.btn_Print);
            this.pnl_TopControl.Controls.Add(this.pnl_detailSplitter);
            this.pnl_TopControl.Dock = DockStyle.Top;
            this.pnl_TopControl.Location = new Point(0, 0);
            this.pnl_TopControl.Name = "pnl_TopControl";
            this.pnl_TopControl.Size = new Size(0x27f, 0x22);
            this.pnl_TopControl.TabIndex = 3;
            this.btn_Reply.AutoSize = true;
            this.btn_Reply.DefaultImage = (Image) manager.GetObject("btn_Reply.DefaultImage");
            this.btn_Reply.Dock = DockStyle.Right;
            this.btn_Reply.FlatAppearance.BorderSize = 0;
            this.btn_Reply.FlatStyle = FlatStyle.Flat;
            this.btn_Reply.Image = (Image) manager.GetObject("btn_Reply.Image");
            this.btn_Reply.IsSilverMode = false;
            this.btn_Reply.Location = new Point(450, 0);
            this.btn_Reply.Name = "btn_Reply";
            this.btn_Reply.SilverImage = (Image) manager.GetObject("btn_Reply.SilverImage");
            this.btn_Reply.Size = new Size(0x37, 0x21);
            this.btn_Reply.TabIndex = 8;
            this.btn_Reply.Text = "답장";
            this.btn_Reply.TextAlign = ContentAlignment.MiddleRight;
            this.btn_Reply.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_Reply.ToolTipText = "";
            this.btn_Reply.UseVisualStyleBackColor = true;
            this.btn_AllReply.AutoSize = true;
            this.btn_AllReply.DefaultImage = (Image) manager.GetObject("btn_AllReply.DefaultImage");
            this.btn_AllReply.Dock = DockStyle.Right;
            this.btn_AllReply.FlatAppearance.BorderSize = 0;
            this.btn_AllReply.FlatStyle = FlatStyle.Flat;
            this.btn_AllReply.Image = (Image) manager.GetObject("btn_AllReply.Image");
            this.btn_AllReply.IsSilverMode = false;
            this.btn_AllReply.Location = new Point(0x1f9, 0);
            this.btn_AllReply.Name = "btn_AllReply";
            this.btn_AllReply.SilverImage = (Image) manager.GetObject("btn_AllReply.SilverImage");
            this.btn_AllReply.Size = new Size(0x4f, 0x21);
            this.btn_AllReply.TabIndex = 9;
            this.btn_AllReply.Text = "전체답장";
            this.btn_AllReply.TextAlign = ContentAlignment.MiddleRight;
            this.btn_AllReply.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_AllReply.ToolTipText = "";
            this.btn_AllReply.UseVisualStyleBackColor = true;
            this.btn_Forward.AutoSize = true;
            this.btn_Forward.DefaultImage = (Image) manager.GetObject("btn_Forward.DefaultImage");
            this.btn_Forward.Dock = DockStyle.Right;
            this.btn_Forward.FlatAppearance.BorderSize = 0;
            this.btn_Forward.FlatStyle = FlatStyle.Flat;
            this.btn_Forward.Image = (Image) manager.GetObject("btn_Forward.Image");
            this.btn_Forward.IsSilverMode = false;
            this.btn_Forward.Location = new Point(0x248, 0);
            this.btn_Forward.Name = "btn_Forward";
            this.btn_Forward.SilverImage = (Image) manager.GetObject("btn_Forward.SilverImage");
            this.btn_Forward.Size = new Size(0x37, 0x21);
            this.btn_Forward.TabIndex = 10;
            this.btn_Forward.Text = "전달";
            this.btn_Forward.TextAlign = ContentAlignment.MiddleRight;
            this.btn_Forward.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_Forward.ToolTipText = "";
            this.btn_Forward.UseVisualStyleBackColor = true;
            this.btn_Save.AutoSize = true;
            this.btn_Save.DefaultImage = (Image) manager.GetObject("btn_Save.DefaultImage");
            this.btn_Save.Dock = DockStyle.Left;
            this.btn_Save.FlatAppearance.BorderSize = 0;
            this.btn_Save.FlatStyle = FlatStyle.Flat;
            this.btn_Save.Image = (Image) manager.GetObject("btn_Save.Image");
            this.btn_Save.IsSilverMode = false;
            this.btn_Save.Location = new Point(0x37, 0);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.SilverImage = (Image) manager.GetObject("btn_Save.SilverImage");
            this.btn_Save.Size = new Size(0x37, 0x21);
            this.btn_Save.TabIndex = 7;
            this.btn_Save.Text = "저장";
            this.btn_Save.TextAlign = ContentAlignment.MiddleRight;
            this.btn_Save.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_Save.ToolTipText = "";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Print.AutoSize = true;
            this.btn_Print.DefaultImage = (Image) manager.GetObject("btn_Print.DefaultImage");
            this.btn_Print.Dock = DockStyle.Left;
            this.btn_Print.FlatAppearance.BorderSize = 0;
            this.btn_Print.FlatStyle = FlatStyle.Flat;
            this.btn_Print.Image = (Image) manager.GetObject("btn_Print.Image");
            this.btn_Print.IsSilverMode = false;
            this.btn_Print.Location = new Point(0, 0);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.SilverImage = (Image) manager.GetObject("btn_Print.SilverImage");
            this.btn_Print.Size = new Size(0x37, 0x21);
            this.btn_Print.TabIndex = 6;
            this.btn_Print.Text = "인쇄";
            this.btn_Print.TextAlign = ContentAlignment.MiddleRight;
            this.btn_Print.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_Print.ToolTipText = "";
            this.btn_Print.UseVisualStyleBackColor = true;
            this.pnl_detailSplitter.BackColor = Color.FromArgb(0xd8, 0xd8, 0xd8);
            this.pnl_detailSplitter.Dock = DockStyle.Bottom;
            this.pnl_detailSplitter.Location = new Point(0, 0x21);
            this.pnl_detailSplitter.Name = "pnl_detailSplitter";
            this.pnl_detailSplitter.Size = new Size(0x27f, 1);
            this.pnl_detailSplitter.TabIndex = 5;
            base.AutoScaleMode = AutoScaleMode.None;
            base.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            base.Name = "RecvMessageBoxControl";
            base.Size = new Size(0x27f, 0x1b1);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize) this.splitContainer1).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((ISupportInitialize) this.splitContainer2).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnl_addedFile_1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnl_addedFileMiddle_1.ResumeLayout(false);
            this.pnl_addFileTop_1.ResumeLayout(false);
            this.pnl_addFileTop_1.PerformLayout();
            this.pnl_TopControl.ResumeLayout(false);
            this.pnl_TopControl.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Rebuilds the four list columns with localized titles. Their order must match the subitem
        /// order in ConvertListViewItem.
        /// </summary>
        internal override void InitializeColumnHeader()
        {
            this.lstView.Columns.Clear();
            int columnIndex = 0;
            ColumnHeader header = new ColumnHeader {
                Name = "senderName",
                Text = Localizer.GetString("Sid.Frm_Txt_Sender"),
                Width = 200,
                TextAlign = HorizontalAlignment.Center,
                DisplayIndex = columnIndex++
            };
            this.lstView.Columns.Add(header);
            header = new ColumnHeader {
                Name = "contents",
                Text = Localizer.GetString("Sid.Frm_Txt_Contents"),
                Width = 200,
                TextAlign = HorizontalAlignment.Left,
                DisplayIndex = columnIndex++
            };
            this.lstView.Columns.Add(header);
            header = new ColumnHeader {
                Name = "attFiles",
                Text = Localizer.GetString("Sid.Frm_Txt_Attatch_File"),
                Width = 100,
                TextAlign = HorizontalAlignment.Left,
                DisplayIndex = columnIndex++
            };
            this.lstView.Columns.Add(header);
            header = new ColumnHeader {
                Name = "date",
                Text = Localizer.GetString("Sid.Frm_Txt_RecvTime"),
                TextAlign = HorizontalAlignment.Right,
                Width = 180,
                DisplayIndex = columnIndex++
            };
            this.lstView.Columns.Add(header);
        }

        /// <summary>
        /// After a yes, names the document from the current message and prints it directly. Any
        /// exception is reported to the user as a cancelled print.
        /// </summary>
        private void InternalDocumentPrint(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("쪽지 내용을 프린트 하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.print.DocumentName = this.SetDocumentName();
                    this.print.PrintDirect(this, EventArgs.Empty);
                    MessageBox.Show("프린트가 완료되었습니다.");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("프린트가 취소되었습니다.");
            }
        }

        /// <summary>
        /// After a yes, names the document and saves the body as RTF through PrintHandler; any
        /// exception shows a failure message.
        /// </summary>
        private void InternalDocumentSave(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("쪽지 내용을 저장 하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.print.DocumentName = this.SetDocumentName();
                    this.print.SaveRTF(this, EventArgs.Empty);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("쪽지 저장이 실패하였습니다.");
            }
        }

        /// <summary>
        /// Toggles the sort on the clicked column: the first click, or a click after an ascending
        /// sort, sorts descending, and the next click sorts ascending. Sort applies the new
        /// comparer right away.
        /// </summary>
        private void List_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if ((this.lstView.Sorting == SortOrder.Ascending) || (this.lstView.Sorting == SortOrder.None))
            {
                this.lstView.ListViewItemSorter = new UnifiedBoxListviewItemComparer(e.Column, "desc");
                this.lstView.Sorting = SortOrder.Descending;
                this.lstView.Columns[e.Column].Text = this.lstView.Columns[e.Column].Text ?? "";
            }
            else
            {
                this.lstView.ListViewItemSorter = new UnifiedBoxListviewItemComparer(e.Column, "asc");
                this.lstView.Sorting = SortOrder.Ascending;
                this.lstView.Columns[e.Column].Text = this.lstView.Columns[e.Column].Text ?? "";
            }
            this.lstView.Sort();
        }

        /// <summary>
        /// Headers use standard drawing.
        /// </summary>
        private void List_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// A column named ISREAD in any letter case with non-blank text is drawn as one of three
        /// heart images picked by the number in the text (0 to 2). The image is centered when the
        /// column is wider than it: a 60 pixel column and a 16 pixel image gives an offset of 22.
        /// Every other cell uses default drawing.
        /// </summary>
        private void List_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if ((string.Compare(e.Header.Name.ToUpper(), "ISREAD") == 0) && (e.SubItem.Text.Trim().ToString().Length >= 1))
            {
                int idx = Convert.ToInt32(e.SubItem.Text);
                Image img = new Image[] { ResManager.GetShapeImage("heart_3"), ResManager.GetShapeImage("heart_1"), ResManager.GetShapeImage("heart_2") }[idx];
                Rectangle destRect = new Rectangle((e.Header.Width <= img.Width) ? e.Bounds.X : (e.Bounds.X + ((e.Header.Width - img.Width) / 2)), e.Bounds.Y, img.Width, img.Height);
                e.Graphics.DrawImageUnscaledAndClipped(img, destRect);
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        /// <summary>
        /// Only a vertical scroll event of type Last, meaning the thumb reached the end, loads the
        /// next page; other scrolls are only logged.
        /// </summary>
        private void ListScrollChanged(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                LogUtil.DLog.DEBUG("[SendMessageBoxControl.ListSctollChanged] -- Type:{0} NewVal {1} : OldVal {2}  MinVal: {3}, MaxVal: {4}, ViewCount:{5}, {6}", new object[] { e.Type, e.NewValue, e.OldValue, this.lstView.VScrollMin, this.lstView.VScrollMax, this.lstView.ShownCount, this.lstView.VScrollMax - this.lstView.ShownCount });
                if (e.Type == ScrollEventType.Last)
                {
                    this.RequestMessageList();
                }
            }
        }

        /// <summary>
        /// Rows use standard drawing; unread highlighting comes from each item's BackColor.
        /// </summary>
        private void LstView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Builds a white background bitmap the size of the list, with the background image placed
        /// 100 pixels in from the bottom-right corner. A 600x400 list and a 200x100 image give
        /// (300, 200). A zero width or height is skipped.
        /// </summary>
        private void LstView_SizeChanged(object sender, EventArgs e)
        {
            if ((this.lstView.Width != 0) && (this.lstView.Height != 0))
            {
                Image bgImage = Localizer.Active.GetImage("bg_message");
                Bitmap newImg = new Bitmap(this.lstView.Width, this.lstView.Height);
                using (Graphics g = Graphics.FromImage(newImg))
                {
                    SolidBrush brush = new SolidBrush(Color.White);
                    g.FillRectangle(brush, 0, 0, this.lstView.Width, this.lstView.Height);
                    g.DrawImage(bgImage, (this.lstView.Width - bgImage.Width) - 100, (this.lstView.Height - bgImage.Height) - 100);
                }
                this.lstView.BackgroundImage = newImg;
            }
        }

        /// <summary>
        /// Flags the cached detail for reply-to-all and passes it on. This needs msgData.Info,
        /// which exists only after the detail has been loaded.
        /// </summary>
        private void OnAllReplyMessage(object sender, EventArgs e)
        {
            this.msgData.Info.ReplyAll = true;
            this.msgData.Info.Tag = "replay";
            this.OnReplySendMessage(this.msgData.Info);
        }

        private void OnForwardMessage(object sender, EventArgs e)
        {
            this.OnForwardMessage(this.msgData.Info);
        }

        /// <summary>
        /// Clears the reply-all flag that OnAllReplyMessage may have left on the same cached Info,
        /// then passes it on as a plain reply.
        /// </summary>
        private void OnReplyMessage(object sender, EventArgs e)
        {
            this.msgData.Info.ReplyAll = false;
            this.msgData.Info.Tag = "replay";
            this.OnReplySendMessage(this.msgData.Info);
        }

        /// <summary>
        /// When the control becomes visible again, reselects and focuses the last single selection
        /// so the list shows where the user left off.
        /// </summary>
        private void RecvMessageBoxControl_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible && (this.lstIndex > -1))
            {
                this.lstView.Items[this.lstIndex].Selected = true;
                this.lstView.Focus();
            }
        }

        /// <summary>
        /// A double click opens the first selected message through the shared show-message action,
        /// identified by messageId, and also makes it the current msgData.
        /// </summary>
        private void ShowRecvMessage(object sender, EventArgs e)
        {
            this.msgData = this.lstView.SelectedItems[0].Tag as MessageListData;
            MessengerActionHandler.CallShowReceiveMessage("Dorverix.CafeMessenger.UnifiedBox.RecvMessageBoxControl.lstView_DoubleClick", this.msgData.messageId);
        }

        /// <summary>
        /// Looks up the emoticon by name when the event carries one, otherwise by its id.
        /// </summary>
        private void txt_Message_GetEmoticonInfo(object sender, EmoticonEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Name))
            {
                EmoticonUtil.FromName(sender, e);
            }
            else
            {
                EmoticonUtil.FromId(sender, e);
            }
        }
    }
}
