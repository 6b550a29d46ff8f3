/*
 * A Windows Forms control that lists SMS history of one message type, sent texts unless a subclass
 * overrides PageMessageType, and shows the selected text with its attachments in a detail pane
 * below the list. A search from the search bar copies its dates, type and text into fields, clears
 * the list and calls RequestMessageList, which asks SystemLoader.CafeCommand.GetMessageList for
 * the next batch starting at the current row count. The callback moves to the UI thread, skips
 * message ids already listed and appends the rest. Scrolling to the end, or showing a page with
 * fewer rows than fit, asks for more, and NotifyMessage pushes new texts to the top. Selecting one
 * row stores it in msgData and fills the detail pane from a pool of five attachment rows built
 * once in the constructor. Printing, saving, downloading and attachment layout all read msgData,
 * so they depend on a row having been chosen first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core;
using Dorverix.Net.Json;
using Dorverix.CafeMessenger.Handler;
using FileInfo = Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Data.Info;


namespace Dorverix.CafeMessenger.UnifiedBox
{
    /// <summary>
    /// Only PageMessageType differs by page. Every column label, search choice, delete request and
    /// notification filter in this class branches on it.
    /// </summary>
    public class SendIPTSMSHistoryBoxControl : UnifiedBoxControlBase
    {
        // 인쇄 클래스 
        private PrintHandler print;
        /// <summary>
        /// The message last selected or double-clicked. It stays null until then, and the print
        /// name, the downloads and the attachment layout all read it.
        /// </summary>
        private MessageListData msgData;

        // 서치바 관련
        private DateTime searchStartDate;
        private DateTime searchEndDate;
        /// <summary>
        /// A null or whitespace value means RequestMessageList sends no text filter at all.
        /// </summary>
        private string searchText { get; set; }
        /// <summary>
        /// The row count also serves as the paging offset for the next list request.
        /// </summary>
        public int CurrentCount { get { return lstView.Items.Count; } }
        /// <summary>
        /// The number of rows the list view reports as fitting on screen. SelectedUnifiedBoxPage
        /// compares the row count with it.
        /// </summary>
        public int ShownCount { get { return lstView.ShownCount; } }
        public UnifiedBoxSearchType SelectedSearchType { get; private set; }
        /// <summary>
        /// This is the inverse of Panel2Collapsed, so setting false hides the detail half of the
        /// split container.
        /// </summary>
        private bool IsDetailMessageView
        {
            get { return !splitContainer1.Panel2Collapsed; }
            set { splitContainer1.Panel2Collapsed = !value; }
        }

        #region 상세보기 - 첨부파일 컨트롤 동적 생성          
        /// <summary>
        /// A fixed pool of attachment rows, one per slot up to fileDownCount. They are built once
        /// by ShowFileListData and refilled by SetFileLists. After that, both save buttons of row i
        /// carry message file i in their Tag.
        /// </summary>
        private Panel[] arrPnl_FileListBack;
        private Label[] arrLbl_FileIcon;
        private Button[] arrBtn_FileName;
        private Button[] arrBtn_FileSave;
        private Button[] arrBtn_FileSaveAs;

        /// <summary>
        /// Set once in SetFileListData. Size is a struct, so sizeBack keeps the panel width taken
        /// at that moment even when pnl_fileBack is later resized.
        /// </summary>
        private Size sizeBack;
        private Size sizeIcon;
        private Size sizeName;
        private Size sizeSave;
        private Size sizeSaveAs;

        /// <summary>
        /// Each row is laid out left to right. The icon sits at (0, 2), the name at (16, 0), save
        /// at (141, 0) and the small save-as button at (179, 4), as SetFileListData derives them.
        /// </summary>
        private Point pointIcon;
        private Point pointName;
        private Point pointSave;
        private Point pointSaveAs;

        /// <summary>
        /// Written by AddedFileSaveAs from the dialog result and read by AddedFileSave only when
        /// the clicked button is named "saveas".
        /// </summary>
        private string saveAsLocalPath;
        private string saveAsLocalName;
        #endregion

        //상세보기 선택 index
        private int lstIndex = -1;

        //첨부파일 연결 리스트 갯수
        private int fileDownCount = 5;

        /// <summary>
        /// The texts this page lists, deletes and is told of: the sent ones here; the received
        /// page (RecvIPTSMSHistoryBoxControl) takes the received ones.
        /// </summary>
        protected virtual MessageType PageMessageType
        {
            get { return MessageType.Send; }
        }

        /// <summary>
        /// This is read from SystemLoader on each access rather than kept in a field.
        /// </summary>
        private static ITransmitManager FileManager
        {
            get { return SystemLoader.FileManager; }
        }

        /// <summary>
        /// The order matters here. InitializeComponent must create the controls before anything
        /// touches them, and SetFileListData must run before ShowFileListData, because it allocates
        /// the arrays and sizes that the latter fills.
        /// </summary>
        public SendIPTSMSHistoryBoxControl()
        {
            InitializeComponent();
            SuspendLayout();

            // The base constructor runs this, so a subclass override of PageMessageType is already
            // called here, before the subclass constructor body runs. The override must not rely
            // on subclass fields.
            var comboItems = new List<ComboBoxValue<UnifiedBoxSearchType>>();
            comboItems.Add(new ComboBoxValue<UnifiedBoxSearchType>("수신자", UnifiedBoxSearchType.ReceverName));
            comboItems.Add(new ComboBoxValue<UnifiedBoxSearchType>("내용", UnifiedBoxSearchType.Content));
            // The received page lists each text under its sender, and is searched by the sender.
            if (PageMessageType == MessageType.Reseve)
                comboItems[0] = new ComboBoxValue<UnifiedBoxSearchType>("발신자", UnifiedBoxSearchType.SenderName);
            // The calendars and sub search dropdown are added to this control rather than inside
            // the bar, then brought to the front. This lets them draw over the split container
            // when they open.
            searchBar = new UnifiedBoxSearchBar(comboItems);
            searchBar.Dock = DockStyle.Top;
            searchBar.Location = new System.Drawing.Point(0, 29);
            this.searchBar.Name = "unifiedBoxSearchBar1";
            this.searchBar.Margin = new Padding(0);
            // The bar takes the size of its main strip, not of the dropdown parts added separately
            // below.
            this.searchBar.Size = searchBar.MainSearchBar.Size;
            this.searchBar.TabIndex = 9;

            this.Controls.Add(searchBar);
            this.Controls.Add(searchBar.MonthCalendarSDate);
            this.Controls.Add(searchBar.MonthCalendarEDate);
            this.Controls.Add(searchBar.SubSearchTypes);
            searchBar.MonthCalendarSDate.BringToFront();
            searchBar.MonthCalendarEDate.BringToFront();
            searchBar.SubSearchTypes.BringToFront();

            searchBar.SearchRequest += SearchBar_SearchRequest;
            searchBar.DeleteRequest += SearchBar_DeleteRequest;

            // These starting values let the first RequestMessageList, triggered from
            // SelectedUnifiedBoxPage before any search, use the bar's default range.
            searchStartDate = searchBar.SearchStartDate;
            searchEndDate = searchBar.SearchEndDate;

            // With owner drawing on, DrawItem and DrawColumnHeader fall back to default painting.
            // Only sub items in a column named ISREAD are painted by hand.
            lstView.OwnerDraw = true;
            lstView.SelectedIndexChanged += List_SelectedIndexChanged;
            // A double click opens the first selected message through MessengerActionHandler.
            lstView.DoubleClick += ShowRecvMessage;
            // Reaching the end of the vertical scroll loads the next batch, so the list grows on
            // demand.
            lstView.ScrollChanged += ListScrollChanged;
            lstView.DrawItem += LstView_DrawItem;
            lstView.DrawSubItem += List_DrawSubItem;
            lstView.DrawColumnHeader += List_DrawColumnHeader;

            IsDetailMessageView = false;
            // With the designer height of 429 and the default splitter width of 4, this gives (429
            // + 4) * 7 / 10 = 303 in integer math. That places the splitter at about seven tenths
            // of the height.
            splitContainer1.SplitterDistance = (splitContainer1.Height + splitContainer1.SplitterWidth) * 7 / 10;

            SetPrint();
            SetDetailViewTop();                                 // 상세보기 전달,전달대기함 관련
            SetFileDownloadArea();                              // 상세보기 첨부파일 관련
            this.VisibleChanged += SMSHistoryBoxControl_VisibleChanged;

            #region 첨부파일 컨트롤 동적 생성
            // This allocates the arrays and sizes first, so that ShowFileListData can fill them.
            SetFileListData();
            ShowFileListData();
            // Any resize of the file area re-runs the row layout and scrollbar check for the
            // current message.
            pnl_fileBack.SizeChanged += new EventHandler(pnl_fileBack_SizeChanged);
            vscrBar_ScrollBar.Scroll += new ScrollEventHandler(vcrBar_ScrollBar_Scroll);
            #endregion

            #region 공통 파일영역
            // 첨부파일 패널 숨기기,보이기
            btn_addedFile_1.Click += DesideAddedFileListView_1;
            // Both the label button and the count button toggle the file list body.
            btn_addedFileCount_1.Click += DesideAddedFileListView_1;
            #endregion

            ResumeLayout();

            // New texts pushed from CafeCommand go to CafeCommand_AlertMessage, which keeps only
            // those of this page's type.
            if(SystemLoader.CafeCommand != null) {
                SystemLoader.CafeCommand.NotifyMessage += CafeCommand_AlertMessage;
            }
        }

        /// <summary>
        /// This builds three columns in display order 0 to 2, matching the three strings
        /// ConvertListViewItem puts in each row: display name, title and formatted date.
        /// </summary>
        internal override void InitializeColumnHeader()
        {
            lstView.Columns.Clear();
            int displayIndex = 0;
            var sender_Header = new ColumnHeader();
            sender_Header.Name = "senderName";
            sender_Header.Text = Localizer.GetString("Sid.Frm_Txt_Sender");
            sender_Header.Width = 200;
            sender_Header.TextAlign = HorizontalAlignment.Center;
            sender_Header.DisplayIndex = displayIndex++;
            lstView.Columns.Add(sender_Header);
      
            var body_Header = new ColumnHeader();
            body_Header.Name = "contents";
            body_Header.Text = Localizer.GetString("Sid.Frm_Txt_Contents");
            body_Header.Width = 200;
            body_Header.TextAlign = HorizontalAlignment.Left;
            body_Header.DisplayIndex = displayIndex++;
            lstView.Columns.Add(body_Header);

            var time_Header = new ColumnHeader();
            time_Header.Name = "date";
            time_Header.Text = Localizer.GetString("Sid.Frm_Txt_RecvTime");
            time_Header.TextAlign = HorizontalAlignment.Right;
            time_Header.Width = 180;
            time_Header.DisplayIndex = displayIndex++;
            lstView.Columns.Add(time_Header);
            // The sent page lists each text under its receivers, at its sending time.
            if (PageMessageType == MessageType.Send)
            {
                sender_Header.Text = Localizer.GetString("Sid.Frm_Txt_Receiver");
                time_Header.Text = Localizer.GetString("Sid.Frm_Txt_SendTime");
            }
        }

        /// <summary>
        /// Dates are compared as yyyyMMdd integers, so only the calendar day counts. A start one
        /// day after the end is rejected, while the same day with a later start time passes.
        /// </summary>
        private void SearchBar_SearchRequest(object sender, EventArgs e)
        {
            this.searchStartDate = searchBar.SearchStartDate;
            this.searchEndDate = searchBar.SearchEndDate;
            SelectedSearchType = searchBar.SearchType;
            searchText = searchBar.SearchText;

            if(Convert.ToInt32(searchStartDate.ToString("yyyyMMdd")) > Convert.ToInt32(searchEndDate.ToString("yyyyMMdd"))) {
                MessageBox.Show("조회기간을 잘못 선택하였습니다. ");
                return;
            }

            // Clearing first drops CurrentCount to 0, so the request that follows starts from the
            // first result.
            lstView.Items.Clear();

            IsDetailMessageView = false;
            this.RequestMessageList();
        }

        /// <summary>
        /// The clicked ImageTextButton's Tag holds the DeleteType. Values other than All and Part
        /// do nothing beyond hiding the detail pane.
        /// </summary>
        private void SearchBar_DeleteRequest(object sender, EventArgs e)
        {
            IsDetailMessageView = false;

            DeleteType deleteType = (DeleteType)((ImageTextButton)sender).Tag;
            if(deleteType == DeleteType.All) {
                DeleteAllMessage();
            }
            else if(deleteType == DeleteType.Part) {
                DeleteSelectedMessage();
            }
        }

        /// <summary>
        /// No ids are passed. The request covers the page's type within the date range that
        /// MessageDeleteRequest reads from the bar.
        /// </summary>
        private void DeleteAllMessage()
        {
            if(MessageBox.Show("받은 메시지 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                this.MessageDeleteRequest(MessageClass.SMS, PageMessageType, DeleteType.All, "");
            }
        }

        /// <summary>
        /// Selected rows' message ids are joined with commas, so ids 11, 12 and 13 become
        /// "11,12,13". A row whose Tag is not MessageListData is logged and skipped.
        /// </summary>
        private void DeleteSelectedMessage()
        {
            int selectedCount = lstView.SelectedItems.Count;
            if(selectedCount == 0) {
                MessageBox.Show("삭제할 항목이 없습니다.");
                return;
            }


            if(MessageBox.Show("선택하신 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                string delMessageIDList = "";

                for(int i = 0; i < selectedCount; ++i) {
                    var selectedItem = lstView.SelectedItems[i];
                    var messageListData = selectedItem.Tag as MessageListData;
                    if(messageListData == null) {
                        LogUtil.DLog.ERROR("[SMSHistoryBoxControl.barItem_SelectDel_ItemClick] 받은 메시지 선택 삭제시 일치하는 ListViewItem 없음");
                        continue;
                    }

                    if(i == selectedCount - 1) {     //마지막 인덱스
                        delMessageIDList += messageListData.messageId;
                    }
                    else {
                        delMessageIDList += messageListData.messageId + ",";
                    }

                }

                this.MessageDeleteRequest(MessageClass.SMS, PageMessageType, DeleteType.Part, delMessageIDList);
            }
        }

        /// <summary>
        /// The dates are re-read from the bar here rather than taken from the last search. The
        /// completion goes to MessageDeleteCompleted.
        /// </summary>
        private void MessageDeleteRequest(MessageClass _msgClass, MessageType _msgType, DeleteType _delType, string _msgID)
        {
            this.searchStartDate = searchBar.SearchStartDate;
            this.searchEndDate = searchBar.SearchEndDate;
            SystemLoader.CafeCommand.DeleteMessage(this, MessageDeleteCompleted, _msgClass, _msgType, _delType, this.searchStartDate, this.searchEndDate, _msgID);
        }

        // 완료
        private void MessageDeleteCompleted(MessageDeleteEventArgs e)
        {
            // The completion may arrive off the UI thread, so list edits are posted with
            // BeginInvoke. All clears every row. Otherwise, each id returned in e.Items has its
            // matching row removed.
            if(e.DeleteType == DeleteType.All) {
                lstView.BeginInvoke(new Action(() => {
                    lstView.Items.Clear();
                }));
            }
            else {
                lstView.BeginInvoke(new Action(() => {
                    foreach(var msgID in e.Items) {
                        var item = lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => ((MessageListData)i.Tag).messageId == msgID);
                        lstView.Items.Remove(item);
                    }
                }));
            }

            MessageBox.Show("메시지 삭제가 완료 되었습니다.");
            OnListCountChanged();
        }


        #region 삭제 관련
        /// <summary>
        /// With no focus or no selection, only lstIndex is reset. With several rows selected, the
        /// detail pane is hidden and lstIndex is kept. With one row, it becomes msgData, is marked
        /// read on the server if its isRead is 0, and is shown.
        /// </summary>
        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(lstView.FocusedItem == null || lstView.SelectedItems.Count == 0) {
                lstIndex = -1;
                return;
            }
            if(lstView.FocusedItem.Index == -1) {
                IsDetailMessageView = false;
                lstIndex = -1;
                return;
            }
            if(lstView.SelectedItems.Count > 1) {
                IsDetailMessageView = false;
                return;
            }

            lstIndex = lstView.FocusedItem.Index;
            var item = lstView.Items[lstIndex];
            msgData = item.Tag as MessageListData;

            if(msgData.isRead == 0) {
                MessageListData readData = msgData;
                // readData is captured so the callback updates this message even if msgData
                // changes with a later selection.
                SystemLoader.CafeCommand.SetReadMesage(this, msgData.messageId, args => SetMessageReadCompleted(args, item, readData));
            }

            ShowDetailMessage(msgData);
        }

        /// <summary>
        /// The row is repainted white on the UI thread, and isRead is set to 1 so that selecting
        /// the row again sends no second read request.
        /// </summary>
        private void SetMessageReadCompleted(MessageEventArgs e, ListViewItem readItem, MessageListData readData)
        {
            lock(lstView) {
                lstView.BeginInvoke(new Action(() => {
                    readItem.BackColor = Color.White;
                }));
                readData.isRead = 1;
            }
        }
        #endregion

        /// <summary>
        /// When the control is shown again, the last single selection is restored and focused, so
        /// the list keeps its place across page switches.
        /// </summary>
        private void SMSHistoryBoxControl_VisibleChanged(object sender, EventArgs e)
        {
            if(Visible && lstIndex > -1) {
                lstView.Items[lstIndex].Selected = true;
                lstView.Focus();
            }
        }


        /// <summary>
        /// The text comes from the msgData field, which the caller sets just before. Attachments
        /// fill the count label, for example "(3) " for three files, and the row pool. With none,
        /// the attachment panel is hidden.
        /// </summary>
        private void ShowDetailMessage(MessageListData _msgData)
        {
            txt_Message.Text = msgData.title.ToString();
            print.SetRichText(txt_Message);

            if(_msgData.files == null || _msgData.files.Count == 0) {             // 첨부파일이 없으면 리턴
                pnl_addedFile_1.Visible = false;
            }
            else {
                btn_addedFileCount_1.Text = string.Format("({0}) ", _msgData.files.Count);       // 첨부파일 갯수
                SetFileLists();     // 첨부파일 리스트 설정
                pnl_addedFile_1.Visible = true;
            }


            if(!IsDetailMessageView) IsDetailMessageView = true;
        }

        /// <summary>
        /// This acts on the first selected row only, and passes a fixed source string with the
        /// message id to the handler.
        /// </summary>
        private void ShowRecvMessage(object sender, EventArgs e)
        {
            var item = lstView.SelectedItems[0];
            msgData = item.Tag as MessageListData;
            MessengerActionHandler.CallShowReceiveMessage("Dorverix.CafeMessenger.UnifiedBox.SMSHistoryBoxControl.lstView_DoubleClick", msgData.messageId);
        }

        #region 기본 상세보기 컨트롤 셋팅
        /// <summary>
        /// Buttons take the current silver mode, and clicks go to the print and save handlers
        /// below.
        /// </summary>
        private void SetDetailViewTop()
        {
            btn_Print.IsSilverMode = UIUtils.IsSilverMode;
            btn_Print.Click += InternalDocumentPrint;

            btn_Save.IsSilverMode = UIUtils.IsSilverMode;
            btn_Save.Click += InternalDocumentSave;
        }

        private void SetPrint()
        {
            // A single PrintHandler tied to this control serves both print and save. Each
            // ShowDetailMessage hands it the message text box.
            print = new PrintHandler(this);
        }
        #endregion

        /// <summary>
        /// The message is passed to the handler with "frmUnifiedBox" as the source name.
        /// OnReplySendMessage does the same for replies.
        /// </summary>
        private void OnForwardMessage(MessageInfoBase info)
        {
            MessengerActionHandler.CallMessageForward("frmUnifiedBox", info);
        }

        /// <summary>
        /// This gives the Korean label for the type used as the document name prefix. Types outside
        /// the three cases give an empty string.
        /// </summary>
        private string GetMessageType(MessageType _type)
        {
            string msgType = "";
            switch(_type) {
                case MessageType.Reseve:
                    msgType = "받은 쪽지";
                    break;
                case MessageType.Send:
                    msgType = "보낸 쪽지";
                    break;
                case MessageType.All:
                    msgType = "전체 쪽지";
                    break;
                default:
                    break;
            }
            return msgType;
        }

        #region 인쇄, 저장
        /// <summary>
        /// The success box shows once PrintDirect returns. Any exception from it or from naming is
        /// reported as a cancelled print.
        /// </summary>
        private void InternalDocumentPrint(object sender, EventArgs e)
        {
            try {
                if(MessageBox.Show("쪽지 내용을 프린트 하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    print.DocumentName = SetDocumentName();
                    print.PrintDirect(this, EventArgs.Empty);
                    MessageBox.Show("프린트가 완료되었습니다.");
                }
            }
            catch(Exception) {
                MessageBox.Show("프린트가 취소되었습니다.");
            }
        }

        /// <summary>
        /// Like printing, but it writes RTF through SaveRTF. Any exception shows a save failure
        /// message.
        /// </summary>
        private void InternalDocumentSave(object sender, EventArgs e)
        {
            try {
                if(MessageBox.Show("쪽지 내용을 저장 하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    print.DocumentName = SetDocumentName();
                    print.SaveRTF(this, EventArgs.Empty);
                }
            }
            catch(Exception) {
                MessageBox.Show("쪽지 저장이 실패하였습니다.");
            }
        }
        #endregion

        private void OnReplySendMessage(MessageInfoBase info)
        {
            MessengerActionHandler.CallMessageReply("frmUnifiedBox", info);
        }

        /// <summary>
        /// The name is built as type label, display name and raw date joined by underscores. It
        /// reads msgData, so it needs a message to have been selected.
        /// </summary>
        private string SetDocumentName()
        {
            string fileName = "";
            fileName = string.Format("{0}_{1}_{2}", GetMessageType(msgData.messageType), msgData.displayName, msgData.date);
            return fileName;
        }

        #region 상세 보기 첨부 파일 다운 영역 처리
        // 파일 다운로드 영역 컨트롤 설정
        private void SetFileDownloadArea()
        {
            // The icon label sits on the download button with its own handler. Clicking the button
            // downloads to the default path, while clicking the icon first asks for a folder.
            btn_allDownload_1.Click += AllFileDownload;
            lbl_allDownloadIcon_1.Click += AddedAllFileSave;
        }

        /// <summary>
        /// One download entry is built per attachment, taken in list order from the save button
        /// Tags that SetFileLists assigned. All are sent in one DownloadFromMessage call under the
        /// message id.
        /// </summary>
        private void AllFileDownload(object sender, EventArgs e)
        {
            FileDestInfo destInfo = new FileDestInfo(FileDestType.Message);
            destInfo.MessageID = msgData.messageId;
            DownloadFileInfo[] downInfo = new DownloadFileInfo[msgData.files.Count];

            for(int i = 0; i < downInfo.Length; i++) {
                var msgFile = arrBtn_FileSave[i].Tag as MessageFile;
                downInfo[i] = SetMessageFile(msgFile);
            }

            FileManager.DownloadFromMessage(destInfo, downInfo);
        }

        //파일 다운로드 정보 구조체에 담는 메소드
        private DownloadFileInfo SetMessageFile(MessageFile _fileData)
        {
            // Defaults are the environment's download path, the attachment's display name, no
            // overwrite and Index 0. Save-as and folder saves replace the path, name or overwrite
            // afterwards.
            return new DownloadFileInfo(FileDestType.Message) {
                Length = _fileData.size,
                ExpectedLength = _fileData.size,
                FileName = _fileData.name,
                LocalFileName = CoreUtils.GetAttachFileName(_fileData.name),
                LocalPath = SystemLoader.Environment.Basic.DownPath,
                IsOverWrite = false,
                TransType = FileTransType.Download,
                Index = 0
            };
        }

        private void DesideAddedFileListView(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Display names are joined with ", ", so files a and b give "a, b". A null or empty list
        /// gives an empty string.
        /// </summary>
        private string GetAddedFileName(List<MessageFile> _files)
        {
            string strFile = "";
            if(_files == null || _files.Count == 0) return strFile;

            for(int m = 0; m < _files.Count; m++) {
                strFile += CoreUtils.GetAttachFileName(_files[m].name);
                if(m < _files.Count - 1) strFile += ", ";
            }

            return strFile;
        }
        #endregion

        #region 첨부파일 컨트롤 동적 생성
        // sizeBack 다시 계산해서 파일리스트 사이즈 재설정
        void pnl_fileBack_SizeChanged(object sender, EventArgs e)
        {
            // The handler only forwards, so the layout logic has a single place for both resize
            // and attachment refresh.
            FileBackgroundSizeChnage();
        }

        // sizeBack 다시 계산해서 파일리스트 사이즈 재설정
        private void FileBackgroundSizeChnage()
        {
            // Rows are restacked from the top every 20 pixels. If they fit, they keep full width
            // and the scrollbar is hidden. Otherwise each row narrows by the scrollbar width and
            // the scrollbar appears. With no message or no file list, nothing changes.
            if(msgData == null || msgData.files == null) return;
            int sizeBackTotal = 0;
            for(int i = 0; i < msgData.files.Count; i++) {
                sizeBackTotal += arrPnl_FileListBack[i].Height;
                arrPnl_FileListBack[i].Location = new Point(0, i * arrPnl_FileListBack[i].Height);
            }

            // The test is strict, so rows that exactly fill the panel still take the scrolling
            // branch.
            if(pnl_fileBack.Height > sizeBackTotal) {
                for(int i = 0; i < msgData.files.Count; i++) {
                    arrPnl_FileListBack[i].Size = sizeBack;
                    arrBtn_FileName[i].Size = sizeName;
                    arrBtn_FileSave[i].Location = pointSave;
                    arrBtn_FileSaveAs[i].Location = pointSaveAs;
                }
                vscrBar_ScrollBar.Value = 0;
                vscrBar_ScrollBar.Visible = false;
                return;
            }
            else {
                for(int i = 0; i < msgData.files.Count; i++) {
                    arrPnl_FileListBack[i].Size = new Size(sizeBack.Width - vscrBar_ScrollBar.Width, sizeBack.Height);
                    arrBtn_FileName[i].Size = new Size(sizeName.Width - vscrBar_ScrollBar.Width, sizeName.Height);
                    arrBtn_FileSave[i].Location = new Point(pointSave.X - vscrBar_ScrollBar.Width, pointSave.Y);
                    arrBtn_FileSaveAs[i].Location = new Point(pointSaveAs.X - vscrBar_ScrollBar.Width, pointSaveAs.Y);
                }
                // The value is reset only when the bar first appears, so a resize does not lose
                // the current scroll position.
                if(!vscrBar_ScrollBar.Visible) {
                    vscrBar_ScrollBar.Value = 0;
                    vscrBar_ScrollBar.Visible = true;
                }
            }

            // With a 70 pixel panel and five 20 pixel rows, the overflow is 30, and 30 / 20 + 1
            // sets Maximum to 2.
            int rstHeight = sizeBackTotal - pnl_fileBack.Height;
            int scrMaxVal = rstHeight / arrPnl_FileListBack[0].Height + 1;
            vscrBar_ScrollBar.Maximum = scrMaxVal;
        }

        // 스크롤 했을 때 실행 메소드
        private void vcrBar_ScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // The layout uses e.OldValue. At Maximum, rows are bottom-aligned: in a 70 pixel panel
            // with five files, row 4 sits at 50 and row 0 at -30. Otherwise row i sits at 20 * i -
            // OldValue * 20, so OldValue 1 lifts row 0 to -20.
            if(e.OldValue == vscrBar_ScrollBar.Maximum) {
                for(int i = msgData.files.Count - 1; i >= 0; i--) {
                    arrPnl_FileListBack[i].Location = new Point(0, pnl_fileBack.Height - (sizeBack.Height * (msgData.files.Count - i)));
                }
                return;
            }

            for(int i = 0; i < msgData.files.Count; i++) {
                arrPnl_FileListBack[i].Location = new Point(0, (sizeBack.Height * i) - (e.OldValue * arrPnl_FileListBack[i].Height));
            }
        }

        private void DesideAddedFileListView_1(object sender, EventArgs e)
        {
            // This shows or hides the attachment list body while keeping its header.
            pnl_addedFileMiddle_1.Visible = !pnl_addedFileMiddle_1.Visible;
        }

        // 첨부 파일 리스트 사이즈 설정
        private void SetFileListData()
        {
            // Arrays are sized by fileDownCount, and all row geometry is derived from the fixed
            // sizes below.
            this.arrPnl_FileListBack = new Panel[fileDownCount];
            this.arrLbl_FileIcon = new Label[fileDownCount];
            this.arrBtn_FileName = new Button[fileDownCount];
            this.arrBtn_FileSave = new Button[fileDownCount];
            this.arrBtn_FileSaveAs = new Button[fileDownCount];

            this.sizeBack = new Size(pnl_fileBack.Width, 20);
            this.sizeIcon = new Size(16, 16);
            this.sizeName = new Size(125, 20);
            this.sizeSave = new Size(38, 20);
            this.sizeSaveAs = new Size(11, 11);

            // The icon is centred vertically: (20 - 16) / 2 = 2. The save-as button gets (20 - 11)
            // / 2 = 4 the same way.
            this.pointIcon = new Point(0, (sizeBack.Height - sizeIcon.Height) / 2);
            this.pointName = new Point(pointIcon.X + sizeIcon.Width, 0);
            this.pointSave = new Point(pointName.X + sizeName.Width, 0);
            this.pointSaveAs = new Point(pointSave.X + sizeSave.Width, (sizeBack.Height - sizeSaveAs.Height) / 2);

            this.saveAsLocalPath = "";
            this.saveAsLocalName = "";
        }

        // 첨부파일 리스트 보여주는 메소드
        private void ShowFileListData(bool _chk = true)
        {
            // Every slot gets a hidden 20 pixel row, stacked by index and added to pnl_fileBack.
            // Each holds an icon, a name button, a save button and a save-as button.
            for(int i = 0; i < arrPnl_FileListBack.Length; i++) {
                arrPnl_FileListBack[i] = new Panel();
                arrPnl_FileListBack[i].Size = sizeBack;
                arrPnl_FileListBack[i].Location = new Point(0, i * arrPnl_FileListBack[i].Height);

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
                arrBtn_FileName[i].Font = new Font("굴림", 9f);

                arrBtn_FileSave[i] = new Button();
                arrBtn_FileSave[i].Text = "저장";
                // The names "save" and "saveas" tell AddedFileSave which kind of button was
                // clicked, since both share the same file Tag.
                arrBtn_FileSave[i].Name = "save";
                arrBtn_FileSave[i].TextAlign = ContentAlignment.MiddleCenter;
                arrBtn_FileSave[i].Size = sizeSave;
                arrBtn_FileSave[i].Location = pointSave;
                arrBtn_FileSave[i].FlatAppearance.BorderSize = 0;
                arrBtn_FileSave[i].FlatStyle = FlatStyle.Flat;
                arrBtn_FileSave[i].Font = new Font("굴림", 9f);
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
                // Rows stay hidden until SetFileLists assigns them a file.
                arrPnl_FileListBack[i].Visible = false;

                pnl_fileBack.Controls.Add(arrPnl_FileListBack[i]);
            }
        }

        // 상세보기 첨부파일 리스트 설정
        private void SetFileLists()
        {

            // Every row goes back to its unscrolled position. Rows below the file count are shown
            // with name and Tag, and the rest are hidden. Then the scroll layout is recomputed.
            for(int i = 0; i < arrPnl_FileListBack.Length; i++) {
                arrPnl_FileListBack[i].Location = new Point(0, i * arrPnl_FileListBack[i].Height);
                if(i < msgData.files.Count) {
                    arrPnl_FileListBack[i].Visible = true;
                    arrBtn_FileName[i].Text = CoreUtils.GetAttachFileName(msgData.files[i].name);
                    arrBtn_FileSave[i].Tag = msgData.files[i];
                    arrBtn_FileSaveAs[i].Tag = msgData.files[i];
                }
                else {
                    arrPnl_FileListBack[i].Visible = false;
                }
            }

            FileBackgroundSizeChnage();
        }

        // 첨부파일 다른이름으로 저장
        private void AddedFileSaveAs(object sender, EventArgs e)
        {
            // The chosen path is split at its last backslash, so D:\out\a.txt gives folder D:\out
            // and name a.txt. The same button, named "saveas", is then passed on so AddedFileSave
            // uses those values.
            string savePath = "";
            string fileName = ((sender as Button).Tag as MessageFile).name;
            fileName = CoreUtils.GetAttachFileName(fileName);

            SaveFileDialog sfd = new SaveFileDialog();

            sfd.InitialDirectory = @"C:\";
            sfd.Title = "다른 이름으로 저장";
            sfd.DefaultExt = "jpg";
            sfd.Filter = "JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif|모든 파일 |*.*";
            sfd.FilterIndex = 0;
            sfd.FileName = fileName;
            sfd.RestoreDirectory = true;

            if(sfd.ShowDialog() == DialogResult.OK) {
                savePath = sfd.FileName;
                saveAsLocalPath = savePath.Substring(0, (savePath.LastIndexOf(@"\")));
                saveAsLocalName = savePath.Substring(saveAsLocalPath.Length + 1, (savePath.Length - saveAsLocalPath.Length - 1));
                AddedFileSave(sender);
            }
        }

        // 첨부파일 전체 다른이름으로 저장
        private void AddedAllFileSave(object sender, EventArgs e)
        {
            // The chosen folder replaces the download path of every attachment. Names stay the
            // defaults, and overwrite stays off.
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if(fbd.ShowDialog() == DialogResult.OK) {
                FileDestInfo destInfo = new FileDestInfo(FileDestType.Message);
                destInfo.MessageID = msgData.messageId;
                DownloadFileInfo[] downInfo = new DownloadFileInfo[msgData.files.Count];

                for(int i = 0; i < downInfo.Length; i++) {
                    var msgFile = arrBtn_FileSave[i].Tag as MessageFile;
                    downInfo[i] = SetMessageFile(msgFile);
                    downInfo[i].LocalPath = fbd.SelectedPath;
                }

                FileManager.DownloadFromMessage(destInfo, downInfo);
            }
        }

        /// <summary>
        /// This adapts the click signature to the single-argument overload below.
        /// </summary>
        private void AddedFileSave(object sender, EventArgs e)
        {
            AddedFileSave(sender);
        }
        // 첨부파일 저장
        private void AddedFileSave(object sender)
        {
            // One file is downloaded under the current message id. For the "saveas" button,
            // compared case-insensitively through ToUpper, the dialog's folder and name are used
            // with overwrite on. Otherwise the default path is used with overwrite off.
            FileDestInfo destInfo = new FileDestInfo(FileDestType.Message);
            destInfo.MessageID = msgData.messageId;

            var msgFile = (sender as Button).Tag as MessageFile;
            DownloadFileInfo[] downInfo = new DownloadFileInfo[1];
            downInfo[0] = SetMessageFile(msgFile);

            if((sender as Button).Name.ToUpper() == "SAVEAS") {
                downInfo[0].LocalPath = saveAsLocalPath;
                downInfo[0].LocalFileName = saveAsLocalName;
                downInfo[0].IsOverWrite = true;
            }

            FileManager.DownloadFromMessage(destInfo, downInfo);
        }
        #endregion

        /// <summary>
        /// More rows are loaded only when fewer are listed than fit in the view, as on the first
        /// showing with zero rows.
        /// </summary>
        internal override void SelectedUnifiedBoxPage(UnifiedBoxPages selectedPage)
        {
            if(lstView.Items.Count < lstView.ShownCount) {
                RequestMessageList();
            }
        }

        /// <summary>
        /// A notification without data is ignored.
        /// </summary>
        internal void CafeCommand_AlertMessage(object sender, NotifyMesageEventArgs e)
        {
            if(e.Data != null) {
                // Only texts of this page's type are added to its list.
                if(e.Data.messageType == PageMessageType) {
                    InsertToFirstMessageData(e.Data);
                }
            }
        }

        /// <summary>
        /// msgData here is the parameter, which hides the selected-message field. The work runs on
        /// the UI thread, and a message whose id is already listed is not added twice.
        /// </summary>
        private void InsertToFirstMessageData(MessageListData msgData)
        {
            lock(lstView) {
                lstView.BeginInvoke(new Action(() => {
                    // The cast relies on every row carrying a MessageListData Tag, which each row
                    // this control adds is given.
                    var existedItem = lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => ((MessageListData)i.Tag).messageId == msgData.messageId);
                    if(existedItem == null) {
                        var item = ConvertListViewItem(msgData);
                        item.Tag = msgData;
                        lstView.Items.Insert(0, item);
                        OnListCountChanged();
                    }
                }));
            }
        }


        /// <summary>
        /// The list itself paints the headers.
        /// </summary>
        private void List_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// The list paints full rows by default, with custom painting limited to sub items.
        /// </summary>
        private void LstView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// This applies only to a column named ISREAD, in any case, with non-blank text, which is
        /// parsed as an index 0 to 2 into three heart images. A 100 pixel column with a 16 pixel
        /// image starts at Bounds.X + 42. The senderName, contents and date columns take the
        /// default path.
        /// </summary>
        private void List_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if(string.Compare(e.Header.Name.ToUpper(), "ISREAD") == 0 && e.SubItem.Text.Trim().ToString().Length >= 1) {
                int state = Convert.ToInt32(e.SubItem.Text);
                Image[] imgArr = new Image[] { 
                    ResManager.GetShapeImage("heart_3"),
                    ResManager.GetShapeImage("heart_1"),    //Unchecked
                    ResManager.GetShapeImage("heart_2")		//Checked
                };

                int startX = e.Header.Width <= imgArr[state].Width ? e.Bounds.X : e.Bounds.X + (e.Header.Width - imgArr[state].Width) / 2;
                Rectangle rectDest = new Rectangle(startX, e.Bounds.Y, imgArr[state].Width, imgArr[state].Height);
                e.Graphics.DrawImageUnscaledAndClipped(imgArr[state], rectDest);
            }
            else {
                e.DrawDefault = true;
            }
        }

        /// <summary>
        /// This asks for the window CurrentCount to CurrentCount + 5, so with ten rows it sends 10
        /// and 15. A blank search text sends search type NONE and an empty string.
        /// </summary>
        private void RequestMessageList()
        {
            bool isSearch = true;

            if(searchText == null || searchText.Trim() == "")
                isSearch = false;


            SystemLoader.CafeCommand.GetMessageList(this, GetMessageListCallback
                , MessageClass.SMS, PageMessageType, ReadMode.All
                , searchStartDate, searchEndDate, CurrentCount, CurrentCount + 5
                , isSearch ? UnifiedBoxUtils.getSearchType(SelectedSearchType) : MessageSearchType.NONE, isSearch ? searchText : "");
        }

        /// <summary>
        /// The try covers only posting the work. The update itself runs later on the UI thread. Ids
        /// already in the list are gathered into a dictionary so duplicates from the server are
        /// skipped.
        /// </summary>
        private void GetMessageListCallback(GetMessageListCompletedEventArgs e)
        {
            try {
                lstView.BeginInvoke(new Action(() => {
                    var dic = new Dictionary<long, MessageListData>();

                    foreach(ListViewItem item in lstView.Items) {
                        var msgData = item.Tag as MessageListData;
                        if(msgData != null) {
                            dic.Add(msgData.messageId, msgData);
                        }
                    }

                    ListViewItem add_item = null;
                    foreach(var msgData in e.MessageDataList) {
                        if(dic.ContainsKey(msgData.messageId) == false) {
                            add_item = ConvertListViewItem(msgData);
                            if(add_item != null) {
                                add_item.Tag = msgData;
                                lstView.Items.Add(add_item);
                            }
                        }
                    }

                    OnListCountChanged();
                }));
            }
            catch(Exception ex) {
                LogUtil.DLog.ERROR("[SMSHistoryBoxControl.GetMessageListCallback] Message List Add Fail!! Success:{0} MessageType:{1} MessageClass:{2} Ex:{3}", e.Success, e.MessageType, e.MessageClass, ex);
            }
        }

        /// <summary>
        /// Three strings fill the sender or receiver, contents and time columns, with the date
        /// formatted in Korean style as year-month-day and 24-hour time. Image index 0 is used.
        /// </summary>
        private ListViewItem ConvertListViewItem(MessageListData msg)
        {
            return new ListViewItem(
                new string[] {
                    msg.displayName,
                    msg.title,
                    CoreUtils.GetDateTime(msg.date, CoreUtils.Locale.KO, CoreUtils.TimeView.YYYY_MM_DD_DIV_HH24MM)
                }, 0);
        }


        #region 목록 갯수 증강 처리
        /// <summary>
        /// This re-runs itself synchronously on the UI thread when called from another thread. Both
        /// delete buttons are enabled only while the list has at least one row.
        /// </summary>
        private void OnListCountChanged()
        {
            if(this.InvokeRequired) {
                this.Invoke(new MethodInvoker(OnListCountChanged));
                return;
            }

            searchBar.BtnSelDel.Enabled = searchBar.BtnAllDel.Enabled = lstView.Items.Count > 0;
        }

        /// <summary>
        /// Horizontal scrolls are ignored. A vertical scroll of type Last, reaching the bottom,
        /// requests the next batch.
        /// </summary>
        private void ListScrollChanged(object sender, ScrollEventArgs e)
        {
            if(e.ScrollOrientation != ScrollOrientation.VerticalScroll) return;
            LogUtil.DLog.DEBUG("[SendMessageBoxControl.ListSctollChanged] -- Type:{0} NewVal {1} : OldVal {2}  MinVal: {3}, MaxVal: {4}, ViewCount:{5}, {6}"
                , e.Type, e.NewValue, e.OldValue, lstView.VScrollMin, lstView.VScrollMax, lstView.ShownCount, lstView.VScrollMax - lstView.ShownCount);

            if(e.Type == ScrollEventType.Last) {    // Bottom 오류 
                this.RequestMessageList();
            }
        }
        #endregion

        #region List Columm 정렬 및 색 처리
        /// <summary>
        /// From None or Ascending, the sort switches to descending on the clicked column. From
        /// Descending, it switches back to ascending.
        /// </summary>
        private void List_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if(this.lstView.Sorting == SortOrder.Ascending || this.lstView.Sorting == System.Windows.Forms.SortOrder.None) {
                // Sort the selected column in desc order.
                lstView.ListViewItemSorter = new UnifiedBoxListviewItemComparer(e.Column, "desc");
                lstView.Sorting = System.Windows.Forms.SortOrder.Descending;
                lstView.Columns[e.Column].Text = lstView.Columns[e.Column].Text ?? "";
            }
            else {
                // Sort the selected column in asc order .
                lstView.ListViewItemSorter = new UnifiedBoxListviewItemComparer(e.Column, "asc");
                lstView.Sorting = System.Windows.Forms.SortOrder.Ascending;
                lstView.Columns[e.Column].Text = lstView.Columns[e.Column].Text ?? "";
            }
            lstView.Sort();
        }
        #endregion

        #region Parant Events
        /// <summary>
        /// A zero size is skipped, since a bitmap needs positive dimensions. The pattern is placed
        /// 100 pixels in from the bottom-right corner, so a 639 by 220 list with a 100 by 50
        /// pattern draws it at (439, 70).
        /// </summary>
        private void LstView_SizeChanged(object sender, EventArgs e)
        {
            if(lstView.Width == 0 || lstView.Height == 0)
                return;

            Image bgPattern = Localizer.Active.GetImage("bg_message");

            Bitmap bmp = new Bitmap(lstView.Width, lstView.Height);
            using(Graphics g = Graphics.FromImage(bmp)) {
                SolidBrush brush = new SolidBrush(Color.White);
                g.FillRectangle(brush, 0, 0, lstView.Width, lstView.Height);
                g.DrawImage(bgPattern, lstView.Width - bgPattern.Width - 100, lstView.Height - bgPattern.Height - 100);
            }
            lstView.BackgroundImage = bmp;
        }
		#endregion

		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on explicit disposal and when it exists.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// The list fills the top half of the split container. The bottom half holds a toolbar with
        /// print and save, the message text and a 195 pixel attachment panel docked right.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendIPTSMSHistoryBoxControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lstView = new Dorverix.CafeMessenger.Controls.ScrollListView();
            this.pnl_MiddleControl = new System.Windows.Forms.Panel();
            this.pnl_addedFile_1 = new System.Windows.Forms.Panel();
            this.pnl_addedFileMiddle_1 = new System.Windows.Forms.Panel();
            this.pnl_fileBack = new System.Windows.Forms.Panel();
            this.vscrBar_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.btn_allDownload_1 = new Dorverix.CafeMessenger.Controls.ImageButton();
            this.lbl_allDownloadIcon_1 = new System.Windows.Forms.Label();
            this.pnl_addFileTop_1 = new System.Windows.Forms.Panel();
            this.btn_addedFileCount_1 = new Dorverix.CafeMessenger.Controls.ImageButton();
            this.btn_addedFile_1 = new Dorverix.CafeMessenger.Controls.ImageButton();
            this.txt_Message = new Dorverix.Windows.Forms.EmoticonRichTextBox();
            this.pnl_TopControl = new System.Windows.Forms.Panel();
            this.btn_Save = new Dorverix.CafeMessenger.ImageTextButton();
            this.btn_Print = new Dorverix.CafeMessenger.ImageTextButton();
            this.pnl_detailSplitter = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnl_MiddleControl.SuspendLayout();
            this.pnl_addedFile_1.SuspendLayout();
            this.pnl_addedFileMiddle_1.SuspendLayout();
            this.pnl_fileBack.SuspendLayout();
            this.btn_allDownload_1.SuspendLayout();
            this.pnl_addFileTop_1.SuspendLayout();
            this.pnl_TopControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lstView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pnl_MiddleControl);
            this.splitContainer1.Panel2.Controls.Add(this.pnl_TopControl);
            this.splitContainer1.Size = new System.Drawing.Size(639, 429);
            this.splitContainer1.SplitterDistance = 220;
            this.splitContainer1.TabIndex = 5;
            // 
            // lstView
            // 
            this.lstView.BackColor = System.Drawing.Color.White;
            this.lstView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstView.FullRowSelect = true;
            this.lstView.GridLines = true;
            this.lstView.GridLinesColor = System.Drawing.Color.Empty;
            this.lstView.ItemHeight = 24;
            this.lstView.Location = new System.Drawing.Point(0, 0);
            this.lstView.Name = "lstView";
            this.lstView.OwnerDraw = true;
            this.lstView.OwnerGridLineColor = false;
            this.lstView.Size = new System.Drawing.Size(639, 220);
            this.lstView.TabIndex = 4;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = System.Windows.Forms.View.Details;
            // 
            // pnl_MiddleControl
            // 
            this.pnl_MiddleControl.BackColor = System.Drawing.Color.White;
            this.pnl_MiddleControl.Controls.Add(this.pnl_addedFile_1);
            this.pnl_MiddleControl.Controls.Add(this.txt_Message);
            this.pnl_MiddleControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_MiddleControl.Location = new System.Drawing.Point(0, 34);
            this.pnl_MiddleControl.Name = "pnl_MiddleControl";
            this.pnl_MiddleControl.Size = new System.Drawing.Size(639, 171);
            this.pnl_MiddleControl.TabIndex = 4;
            // 
            // pnl_addedFile_1
            // 
            this.pnl_addedFile_1.BackColor = System.Drawing.Color.White;
            this.pnl_addedFile_1.Controls.Add(this.pnl_addedFileMiddle_1);
            this.pnl_addedFile_1.Controls.Add(this.pnl_addFileTop_1);
            this.pnl_addedFile_1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnl_addedFile_1.Location = new System.Drawing.Point(444, 0);
            this.pnl_addedFile_1.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_addedFile_1.Name = "pnl_addedFile_1";
            this.pnl_addedFile_1.Size = new System.Drawing.Size(195, 171);
            this.pnl_addedFile_1.TabIndex = 3;
            // 
            // pnl_addedFileMiddle_1
            // 
            this.pnl_addedFileMiddle_1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_addedFileMiddle_1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_addedFileMiddle_1.Controls.Add(this.pnl_fileBack);
            this.pnl_addedFileMiddle_1.Controls.Add(this.btn_allDownload_1);
            this.pnl_addedFileMiddle_1.Location = new System.Drawing.Point(0, 25);
            this.pnl_addedFileMiddle_1.Name = "pnl_addedFileMiddle_1";
            this.pnl_addedFileMiddle_1.Size = new System.Drawing.Size(195, 146);
            this.pnl_addedFileMiddle_1.TabIndex = 9;
            // 
            // pnl_fileBack
            // 
            this.pnl_fileBack.Controls.Add(this.vscrBar_ScrollBar);
            this.pnl_fileBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_fileBack.Location = new System.Drawing.Point(0, 0);
            this.pnl_fileBack.Name = "pnl_fileBack";
            this.pnl_fileBack.Size = new System.Drawing.Size(193, 116);
            this.pnl_fileBack.TabIndex = 11;
            // 
            // vscrBar_ScrollBar
            // 
            this.vscrBar_ScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.vscrBar_ScrollBar.LargeChange = 1;
            this.vscrBar_ScrollBar.Location = new System.Drawing.Point(175, 0);
            this.vscrBar_ScrollBar.Name = "vscrBar_ScrollBar";
            this.vscrBar_ScrollBar.Size = new System.Drawing.Size(18, 116);
            this.vscrBar_ScrollBar.TabIndex = 0;
            // 
            // btn_allDownload_1
            // 
            this.btn_allDownload_1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(159)))), ((int)(((byte)(230)))));
            this.btn_allDownload_1.CancelUncheck = false;
            this.btn_allDownload_1.Checked = false;
            this.btn_allDownload_1.CheckedBackColor = System.Drawing.Color.Empty;
            this.btn_allDownload_1.Controls.Add(this.lbl_allDownloadIcon_1);
            this.btn_allDownload_1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_allDownload_1.FaceDivideCount = 1;
            this.btn_allDownload_1.FaceImage = null;
            this.btn_allDownload_1.FaceImageOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.btn_allDownload_1.ForeColor = System.Drawing.Color.White;
            this.btn_allDownload_1.IsCheckAble = false;
            this.btn_allDownload_1.Location = new System.Drawing.Point(0, 116);
            this.btn_allDownload_1.Margin = new System.Windows.Forms.Padding(0);
            this.btn_allDownload_1.Name = "btn_allDownload_1";
            this.btn_allDownload_1.NewImageVisible = false;
            this.btn_allDownload_1.Size = new System.Drawing.Size(193, 28);
            this.btn_allDownload_1.TabIndex = 12;
            this.btn_allDownload_1.Text = "전체 받기";
            this.btn_allDownload_1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_allDownload_1.TooltipHoldingTime = 2000;
            this.btn_allDownload_1.TooltipText = null;
            // 
            // lbl_allDownloadIcon_1
            // 
            this.lbl_allDownloadIcon_1.BackColor = System.Drawing.Color.Transparent;
            this.lbl_allDownloadIcon_1.Image = global::Dorverix.CafeMessenger.Properties.Resources.ctrl_unibox_down;
            this.lbl_allDownloadIcon_1.Location = new System.Drawing.Point(120, 5);
            this.lbl_allDownloadIcon_1.Name = "lbl_allDownloadIcon_1";
            this.lbl_allDownloadIcon_1.Size = new System.Drawing.Size(17, 17);
            this.lbl_allDownloadIcon_1.TabIndex = 8;
            // 
            // pnl_addFileTop_1
            // 
            this.pnl_addFileTop_1.BackColor = System.Drawing.Color.White;
            this.pnl_addFileTop_1.Controls.Add(this.btn_addedFileCount_1);
            this.pnl_addFileTop_1.Controls.Add(this.btn_addedFile_1);
            this.pnl_addFileTop_1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_addFileTop_1.Location = new System.Drawing.Point(0, 0);
            this.pnl_addFileTop_1.Name = "pnl_addFileTop_1";
            this.pnl_addFileTop_1.Size = new System.Drawing.Size(195, 25);
            this.pnl_addFileTop_1.TabIndex = 8;
            // 
            // btn_addedFileCount_1
            // 
            this.btn_addedFileCount_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_addedFileCount_1.BackColor = System.Drawing.Color.White;
            this.btn_addedFileCount_1.CancelUncheck = false;
            this.btn_addedFileCount_1.Checked = false;
            this.btn_addedFileCount_1.CheckedBackColor = System.Drawing.Color.Empty;
            this.btn_addedFileCount_1.FaceDivideCount = 1;
            this.btn_addedFileCount_1.FaceImage = null;
            this.btn_addedFileCount_1.FaceImageOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.btn_addedFileCount_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(188)))), ((int)(((byte)(50)))));
            this.btn_addedFileCount_1.Image = ((System.Drawing.Image)(resources.GetObject("btn_addedFileCount_1.Image")));
            this.btn_addedFileCount_1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_addedFileCount_1.IsCheckAble = false;
            this.btn_addedFileCount_1.Location = new System.Drawing.Point(145, 1);
            this.btn_addedFileCount_1.Name = "btn_addedFileCount_1";
            this.btn_addedFileCount_1.NewImageVisible = false;
            this.btn_addedFileCount_1.Size = new System.Drawing.Size(40, 21);
            this.btn_addedFileCount_1.TabIndex = 9;
            this.btn_addedFileCount_1.Text = "(5)";
            this.btn_addedFileCount_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_addedFileCount_1.TooltipHoldingTime = 2000;
            this.btn_addedFileCount_1.TooltipText = null;
            // 
            // btn_addedFile_1
            // 
            this.btn_addedFile_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_addedFile_1.BackColor = System.Drawing.Color.White;
            this.btn_addedFile_1.CancelUncheck = false;
            this.btn_addedFile_1.Checked = false;
            this.btn_addedFile_1.CheckedBackColor = System.Drawing.Color.Empty;
            this.btn_addedFile_1.FaceDivideCount = 1;
            this.btn_addedFile_1.FaceImage = null;
            this.btn_addedFile_1.FaceImageOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.btn_addedFile_1.Image = ((System.Drawing.Image)(resources.GetObject("btn_addedFile_1.Image")));
            this.btn_addedFile_1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_addedFile_1.IsCheckAble = false;
            this.btn_addedFile_1.Location = new System.Drawing.Point(72, 1);
            this.btn_addedFile_1.Name = "btn_addedFile_1";
            this.btn_addedFile_1.NewImageVisible = false;
            this.btn_addedFile_1.Size = new System.Drawing.Size(73, 21);
            this.btn_addedFile_1.TabIndex = 8;
            this.btn_addedFile_1.Text = "첨부파일";
            this.btn_addedFile_1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_addedFile_1.TooltipHoldingTime = 2000;
            this.btn_addedFile_1.TooltipText = null;
            // 
            // txt_Message
            // 
            this.txt_Message.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Message.AutoSize = true;
            this.txt_Message.BackColor = System.Drawing.Color.White;
            this.txt_Message.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_Message.Location = new System.Drawing.Point(10, 9);
            this.txt_Message.Margin = new System.Windows.Forms.Padding(10);
            this.txt_Message.Name = "txt_Message";
            this.txt_Message.ReadOnly = true;
            this.txt_Message.Size = new System.Drawing.Size(425, 152);
            this.txt_Message.TabIndex = 2;
            this.txt_Message.Text = "  txt_Message";
            // 
            // pnl_TopControl
            // 
            this.pnl_TopControl.BackColor = System.Drawing.Color.White;
            this.pnl_TopControl.Controls.Add(this.btn_Save);
            this.pnl_TopControl.Controls.Add(this.btn_Print);
            this.pnl_TopControl.Controls.Add(this.pnl_detailSplitter);
            this.pnl_TopControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_TopControl.Location = new System.Drawing.Point(0, 0);
            this.pnl_TopControl.Name = "pnl_TopControl";
            this.pnl_TopControl.Size = new System.Drawing.Size(639, 34);
            this.pnl_TopControl.TabIndex = 3;
            // 
            // btn_Save
            // 
            this.btn_Save.AutoSize = true;
            this.btn_Save.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_Save.DefaultImage")));
            this.btn_Save.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_Save.FlatAppearance.BorderSize = 0;
            this.btn_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Save.Image = ((System.Drawing.Image)(resources.GetObject("btn_Save.Image")));
            this.btn_Save.IsSilverMode = false;
            this.btn_Save.Location = new System.Drawing.Point(55, 0);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_Save.SilverImage")));
            this.btn_Save.Size = new System.Drawing.Size(55, 33);
            this.btn_Save.TabIndex = 19;
            this.btn_Save.Text = "저장";
            this.btn_Save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Save.UseVisualStyleBackColor = true;
            // 
            // btn_Print
            // 
            this.btn_Print.AutoSize = true;
            this.btn_Print.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_Print.DefaultImage")));
            this.btn_Print.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_Print.FlatAppearance.BorderSize = 0;
            this.btn_Print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Print.Image = ((System.Drawing.Image)(resources.GetObject("btn_Print.Image")));
            this.btn_Print.IsSilverMode = false;
            this.btn_Print.Location = new System.Drawing.Point(0, 0);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_Print.SilverImage")));
            this.btn_Print.Size = new System.Drawing.Size(55, 33);
            this.btn_Print.TabIndex = 18;
            this.btn_Print.Text = "인쇄";
            this.btn_Print.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Print.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Print.UseVisualStyleBackColor = true;
            // 
            // pnl_detailSplitter
            // 
            this.pnl_detailSplitter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.pnl_detailSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_detailSplitter.Location = new System.Drawing.Point(0, 33);
            this.pnl_detailSplitter.Name = "pnl_detailSplitter";
            this.pnl_detailSplitter.Size = new System.Drawing.Size(639, 1);
            this.pnl_detailSplitter.TabIndex = 20;
            // 
            // SendIPTSMSHistoryBoxControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            this.Name = "SendIPTSMSHistoryBoxControl";
            this.Size = new System.Drawing.Size(639, 429);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pnl_MiddleControl.ResumeLayout(false);
            this.pnl_MiddleControl.PerformLayout();
            this.pnl_addedFile_1.ResumeLayout(false);
            this.pnl_addedFileMiddle_1.ResumeLayout(false);
            this.pnl_fileBack.ResumeLayout(false);
            this.btn_allDownload_1.ResumeLayout(false);
            this.pnl_addFileTop_1.ResumeLayout(false);
            this.pnl_TopControl.ResumeLayout(false);
            this.pnl_TopControl.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// This stays null unless the designer adds components, which is why Dispose checks it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// ScrollListView supplies ShownCount, ScrollChanged and the VScrollMin and VScrollMax
        /// values this control uses for paging.
        /// </summary>
        private Dorverix.CafeMessenger.Controls.ScrollListView lstView;
        private Dorverix.Windows.Forms.EmoticonRichTextBox txt_Message;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnl_MiddleControl;
        private System.Windows.Forms.Panel pnl_TopControl;
        private System.Windows.Forms.Panel pnl_addedFile_1;
        private System.Windows.Forms.Panel pnl_addFileTop_1;
        private Dorverix.CafeMessenger.Controls.ImageButton btn_addedFileCount_1;
        private Dorverix.CafeMessenger.Controls.ImageButton btn_addedFile_1;
        private System.Windows.Forms.Panel pnl_addedFileMiddle_1;
        private System.Windows.Forms.Panel pnl_fileBack;
        private System.Windows.Forms.VScrollBar vscrBar_ScrollBar;
        private Dorverix.CafeMessenger.Controls.ImageButton btn_allDownload_1;
        private System.Windows.Forms.Label lbl_allDownloadIcon_1;
        private ImageTextButton btn_Save;
        private ImageTextButton btn_Print;
        private System.Windows.Forms.Panel pnl_detailSplitter;
    }
}
