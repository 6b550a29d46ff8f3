/*
 * Shows the user's sent messages in a list and the details of the selected one, with search,
 * delete, print, save, forward and attachment downloads. The search bar, notifications, page
 * switches and scrolling to the bottom all fill the list view through requests to
 * SystemLoader.CafeCommand. Its callbacks hand their list work to the UI thread with
 * lstView.BeginInvoke. Selecting a single row makes that row's MessageListData the shared msgData.
 * ShowDetailMessage then puts the receivers, the HTML body and the attachments into the lower
 * split pane. Print, save, forward and every download read msgData, so they act on whichever
 * message was last selected. Attachments are shown in a fixed pool of row controls that is built
 * once in the constructor and refilled by SetFileLists for each message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Commands;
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
using ACore = Dorverix.CafeMessenger.Core.CoreUtils;
using FileInfo = System.IO.FileInfo;

namespace Dorverix.CafeMessenger.UnifiedBox
{
    public partial class SendMessageBoxControl : UnifiedBoxControlBase
    {
        /// <summary>
        /// Index of the last row shown alone in the detail pane, or -1 for none.
        /// SendMessageBoxControl_VisibleChanged uses it to select that row again when the control
        /// reappears.
        /// </summary>
        private int lstIndex = -1;
        /// <summary>
        /// Size of the pool of attachment rows. Every arr* array is allocated with this length, and
        /// only the first this-many attachments of a message get a visible row.
        /// </summary>
        int fileDownCount = 10;
        /// <summary>
        /// The message whose detail is showing. GetDetailMessageCompleted compares incoming replies
        /// against its messageId. The document name, forward and all download paths read it.
        /// </summary>
        private MessageListData msgData;
        /// <summary>
        /// The period sent with list and delete requests. It is copied from the search bar in the
        /// constructor, on each search and before each delete.
        /// </summary>
        private DateTime searchStartDate;
        private DateTime searchEndDate;

        #region 
        /// <summary>
        /// Parallel arrays: index i of each array holds the parts of the same attachment row (its
        /// background panel, icon, name, save button and save-as button).
        /// </summary>
        private Panel[] arrPnl_FileListBack;
        private Label[] arrLbl_FileIcon;
        private Button[] arrBtn_FileName;
        private Button[] arrBtn_FileSave;
        private Button[] arrBtn_FileSaveAs;

        /// <summary>
        /// Sizes for one attachment row, filled by SetFileListData before ShowFileListData creates
        /// the controls.
        /// </summary>
        Size sizeBack;
        Size sizeIcon;
        Size sizeName;
        Size sizeSave;
        Size sizeSaveAs;

        /// <summary>
        /// Offsets of the row parts, each placed right after the previous one. SetFileListData
        /// works out their values from the sizes above.
        /// </summary>
        Point pointIcon;
        Point pointName;
        Point pointSave;
        Point pointSaveAs;

        /// <summary>
        /// Folder and file name picked in the save-as dialog. AddedFileSave uses them instead of
        /// the configured download folder when the sender is a save-as button.
        /// </summary>
        private string saveAsLocalPath;
        private string saveAsLocalName; 
        #endregion

        /// <summary>
        /// True while the lower pane of splitContainer1 is expanded. Setting it to false collapses
        /// that pane, so the list fills the control.
        /// </summary>
        private bool IsDetailMessageView
        {
            get { return !splitContainer1.Panel2Collapsed; }
            set { splitContainer1.Panel2Collapsed = !value; }
        }

        /// <summary>
        /// Text filter for list requests. Null or whitespace makes RequestMessageList send
        /// MessageSearchType.NONE and an empty string.
        /// </summary>
        private string searchText { get; set; }

        /// <summary>
        /// Created by SetPrint in the constructor. ShowDetailMessage gives it the rich text of each
        /// message, so print and save output the message now on screen.
        /// </summary>
        private PrintHandler print;

        /// <summary>
        /// Looked up from SystemLoader on every access rather than cached in a field.
        /// </summary>
        private static ITransmitManager FileManager { get { return SystemLoader.FileManager; } }

        /// <summary>
        /// Also recolours the two download buttons, which otherwise keep the SystemColors.Control
        /// background set in the designer.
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

        #region Properties #region Search properties -------------------------------------------

        /// <summary>
        /// Number of rows already loaded. RequestMessageList sends it as the start offset of the
        /// next page.
        /// </summary>
        public int CurrentCount { get { return lstView.Items.Count; } }

        /// <summary>
        /// Number of rows the list view can show at once. It sets the page size and decides in
        /// SelectedUnifiedBoxPage whether a fetch is needed.
        /// </summary>
        public int ShownCount { get { return lstView.ShownCount; } }

        public SearchRange SelectedPeriod { get; private set; }

        public UnifiedBoxSearchType SelectedSearchType { get; private set; }

        #endregion ------------------------------------------------------------------------------

        /// <summary>
        /// Coostructor
        /// </summary>
        public SendMessageBoxControl()
        {
            // Must run first: every step below touches controls that InitializeComponent creates.
            this.InitializeComponent();
            this.SuspendLayout();

            #region UnifiedBoxSearchBar
            // Search bar choices: each entry pairs a display label with the UnifiedBoxSearchType
            // it stands for.
            var comboList = new List<ComboBoxValue<UnifiedBoxSearchType>>();
            comboList.Add(new ComboBoxValue<UnifiedBoxSearchType>("수신자", UnifiedBoxSearchType.ReceverName));
            comboList.Add(new ComboBoxValue<UnifiedBoxSearchType>("내용", UnifiedBoxSearchType.Content));

            this.searchBar = new UnifiedBoxSearchBar(comboList);
            this.searchBar.Dock = DockStyle.Top;
            this.searchBar.Location = new System.Drawing.Point(0, 29);
            this.searchBar.Name = "unifiedBoxSearchBar1";
            this.searchBar.Margin = new Padding(0);
            // Takes the height of the bar's main strip, so the docked bar does not reserve room
            // for its pop-up parts.
            this.searchBar.Size = this.searchBar.MainSearchBar.Size;
            this.searchBar.TabIndex = 9;

            // The two calendars and the search-type drop-down are added to this control itself and
            // brought to the front. Their positions are then relative to this control and they
            // draw above its other children, rather than being confined to the search bar's own
            // bounds.
            this.Controls.Add(this.searchBar);
            this.Controls.Add(this.searchBar.MonthCalendarSDate);
            this.Controls.Add(this.searchBar.MonthCalendarEDate);
            this.Controls.Add(this.searchBar.SubSearchTypes);
            this.searchBar.MonthCalendarSDate.BringToFront();
            this.searchBar.MonthCalendarEDate.BringToFront();
            this.searchBar.SubSearchTypes.BringToFront();

            this.searchBar.SearchRequest += this.SearchBar_SearchRequest;
            this.searchBar.DeleteRequest += this.SearchBar_DeleteRequest;

            // Sets the initial period from the bar's defaults. A page request that comes before
            // any search therefore still has a valid range.
            searchStartDate = searchBar.SearchStartDate;
            searchEndDate = searchBar.SearchEndDate; 
            #endregion

            #region lstview setting
            // With owner drawing on, every row is painted by the three Draw handlers wired below
            // instead of by the default renderer.
            this.lstView.OwnerDraw = true;
            this.lstView.View = View.Details;
            this.lstView.Visible = true;

            this.lstView.MultiSelect = true;
            this.lstView.FullRowSelect = true;
            this.lstView.BackColor = Color.White;
            this.lstView.Dock = DockStyle.Fill;

            // Shows the detail of a single selected row in the lower pane.
            this.lstView.SelectedIndexChanged += this.List_SelectedIndexChanged;
            // Double-clicking hands the selected message to MessengerActionHandler to be opened.
            this.lstView.DoubleClick += ShowRecvMessage;
            // Reaching the end of the vertical scroll bar loads the next page; see
            // ListScrollChanged.
            this.lstView.ScrollChanged += ListScrollChanged;
            this.lstView.DrawItem += LstView_DrawItem;
            this.lstView.DrawSubItem += this.List_DrawSubItem;
            this.lstView.DrawColumnHeader += this.List_DrawColumnHeader;
            #endregion lstview setting

            // The detail pane stays collapsed until a single row is selected.
            this.IsDetailMessageView = false;
            // Puts the splitter at 70 percent of the height plus the splitter width. For example,
            // a height of 429 and the default width of 4 give 433 * 7 / 10 = 303.
            splitContainer1.SplitterDistance = (splitContainer1.Height + splitContainer1.SplitterWidth) * 7 / 10;

			// The print handler must exist before any message is shown, because ShowDetailMessage
			// calls print.SetRichText.
			this.SetPrint();
			this.SetDetailViewTop();
            this.SetFileDownloadArea();

            this.VisibleChanged += SendMessageBoxControl_VisibleChanged;

            #region Added File list
            // SetFileListData allocates the arrays and works out the sizes that ShowFileListData
            // needs, so it must run first.
            SetFileListData();
            ShowFileListData();

            // Clicking either the caption or the count button shows or hides the attachment list.
            btn_addedFile_1.Click += DesideAddedFileListView_1;
            btn_addedFileCount_1.Click += DesideAddedFileListView_1; 
            #endregion

            // Lets the rich text box resolve emoticons embedded in message HTML.
            txt_Message.GetEmoticonInfo += txt_Message_GetEmoticonInfo;

            this.ResumeLayout();

            // Subscribes only when the command object exists. A notification about a newly sent
            // message then adds it to the top of the list.
            if (SystemLoader.CafeCommand != null)
            {
                SystemLoader.CafeCommand.NotifyMessage += CafeCommand_AlertMessage;
            }
        }

        /// <summary>
        /// Resolves an emoticon by its name when one is given, otherwise by its id.
        /// </summary>
        void txt_Message_GetEmoticonInfo(object sender, EmoticonEventArgs e)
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

        /// <summary>
        /// Reads every criterion from the bar before checking it, so the fields hold the new values
        /// even when the check fails.
        /// </summary>
        private void SearchBar_SearchRequest(object sender, EventArgs e)
        {
            this.searchStartDate = searchBar.SearchStartDate;
            this.searchEndDate = searchBar.SearchEndDate;
            this.SelectedSearchType = searchBar.SearchType;
            this.searchText = searchBar.SearchText;

            // Compares only the calendar day, formatted as a yyyyMMdd integer. Times of day are
            // ignored, so a period that starts and ends on the same day is accepted.
            if (Convert.ToInt32(searchStartDate.ToString("yyyyMMdd")) > Convert.ToInt32(searchEndDate.ToString("yyyyMMdd")))
            {
                MessageBox.Show("조회기간을 잘못 선택하였습니다. ");
                return;
            }

            // Clearing the list first makes CurrentCount zero, so the request starts again from
            // the first row of the new result.
            this.lstView.Items.Clear();
            this.IsDetailMessageView = false;
            this.RequestMessageList();
        }

        /// <summary>
        /// The clicked button's Tag holds the DeleteType. Only Send_All and Send_Selected lead to a
        /// delete; any other tag does nothing beyond hiding the detail pane.
        /// </summary>
        private void SearchBar_DeleteRequest(object sender, EventArgs e)
        {
            this.IsDetailMessageView = false;

            if ((DeleteType)((ImageTextButton)sender).Tag == DeleteType.Send_All)
            {
                this.DeleteAllMessage();
            }
            else if ((DeleteType)((ImageTextButton)sender).Tag == DeleteType.Send_Selected)
            {
                this.DeleteSelectedMessage();
            }
        }

        private void DeleteAllMessage()
        {
            // Deletes only after a Yes answer. An empty id string goes with Send_All because no
            // single ids are needed.
            if (MessageBox.Show("보낸 메시지 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.MessageDeleteRequest(MessageClass.BasicInfo, MessageType.Send, DeleteType.Send_All, "");
            }
        }

        /// <summary>
        /// Builds a comma-separated id list from the selected rows. For example, selected ids 11,
        /// 12 and 13 give "11,12,13".
        /// </summary>
        private void DeleteSelectedMessage()
        {
            var itemCount = this.lstView.SelectedItems.Count;
            // With nothing selected, the user is told and no request is sent.
            if (itemCount == 0)
            {
                MessageBox.Show("삭제할 항목이 없습니다.");
                return;
            }

            if (MessageBox.Show("선택하신 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                var msgIDs = "";
                for (int i = 0; i < itemCount; i++)
                {
                    var item = this.lstView.SelectedItems[i];

                    // Rows whose Tag is not a MessageListData are logged and skipped.
                    var itemData = item.Tag as MessageListData;
                    if (itemData == null)
                    {
                        LogUtil.DLog.ERROR("[RecvMessageBoxControl.barItem_SelectDel_ItemClick] 받은 메시지 선택 삭제시 일치하는 ListViewItem 없음");
                        continue;
                    }
                    // The comma goes after every id except the one at the last selected index.
                    if (i == itemCount - 1)
                    {
                        msgIDs += itemData.messageId;
                    }
                    else
                    {
                        msgIDs += itemData.messageId + ",";
                    }
                }

                this.MessageDeleteRequest(MessageClass.BasicInfo, MessageType.Send, DeleteType.Send_Selected, msgIDs);
            }
        }

        /// <summary>
        /// Sends the period currently shown in the search bar along with the class, type, delete
        /// type and ids. MessageDeleteCompleted receives the result.
        /// </summary>
        private void MessageDeleteRequest(MessageClass _msgClass, MessageType _msgType, DeleteType _delType, string _msgID)
        {
            this.searchStartDate = searchBar.SearchStartDate;
            this.searchEndDate = searchBar.SearchEndDate;

            SystemLoader.CafeCommand.DeleteMessage(this, MessageDeleteCompleted, _msgClass, _msgType, _delType, this.searchStartDate, this.searchEndDate, _msgID);
        }

        /// <summary>
        /// Removes the deleted rows on the UI thread. Send_All clears the list; any other type
        /// removes each row whose messageId is in e.Items. Afterwards the delete buttons are
        /// enabled or disabled again to match the row count.
        /// </summary>
        private void MessageDeleteCompleted(MessageDeleteEventArgs e)
        {
            if (e.DeleteType == DeleteType.Send_All)
                this.lstView.BeginInvoke(new Action(() => this.lstView.Items.Clear()));
            else this.lstView.BeginInvoke(new Action(() =>
            {
                foreach (long msgID in e.Items)
                {
                    // Finds a row by the messageId of its MessageListData tag, the same lookup
                    // used by InsertToFirstMessageData.
                    var item = this.lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => ((MessageListData)i.Tag).messageId == msgID);
                    this.lstView.Items.Remove(item);
                }
            }));

            MessageBox.Show("메시지 삭제가 완료 되었습니다.");

            OnListCountChanged();
        }

        /// <summary>
        /// Does nothing without a focused row and a selection. A multi-row selection collapses the
        /// detail pane. A single row becomes msgData and is shown, after a detail fetch from the
        /// server if needed.
        /// </summary>
        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstView.FocusedItem == null || lstView.SelectedItems.Count == 0)
                return;

            if (lstView.FocusedItem.Index == -1)
            {
                IsDetailMessageView = false;

                this.lstIndex = -1;
            }
            else if (lstView.SelectedItems.Count > 1)
            {
                IsDetailMessageView = false;
            }
            else
            {
                this.lstIndex = lstView.FocusedItem.Index;
                ListViewItem item = this.lstView.Items[lstIndex];
                this.msgData = item.Tag as MessageListData;

                // Messages without detailData are fetched, and GetDetailMessageCompleted shows
                // them when the reply arrives; other messages are shown at once.
                if (this.msgData.detailData == null)
                {
                    SystemLoader.CafeCommand.GetDetailMessage(this, msgData.messageId, true, GetDetailMessageCompleted);
                }
                else
                {
                    this.ShowDetailMessage(this.msgData);
                }
            }
        }

        /// <summary>
        /// The reply is applied on the UI thread, and only if its MessageID still matches msgData.
        /// A reply for a row the user has since left is dropped instead of overwriting the detail
        /// pane.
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
        /// Once the control is visible again, it selects and focuses the remembered row. The bounds
        /// check covers lists that shrank through deletes or a new search in the meantime.
        /// </summary>
        void SendMessageBoxControl_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                if (lstIndex > -1 && lstIndex < this.lstView.Items.Count)
                {
                    this.lstView.Items[lstIndex].Selected = true;
                    this.lstView.Focus();
                }
            }
        }

        /// <summary>
        /// Shows receivers, the HTML body and attachments for one message, then expands the detail
        /// pane if it is collapsed.
        /// </summary>
        private void ShowDetailMessage(MessageListData _msgData)
        {
            messageReceivers.ShowReceivers(_msgData);
            this.txt_Message.Clear();
            this.txt_Message.ReadHTML(_msgData.Info.Message);
            // Keeps the print handler pointed at the box now showing this message.
            this.print.SetRichText(this.txt_Message);

            // With no files, the attachment panel is hidden entirely.
            if (_msgData.files == null || _msgData.files.Count == 0)
            {
                this.pnl_addedFile_1.Visible = false;
            }
            else
            {
                // Shows the file count, for example "(3) " for three files, then refills the row
                // pool.
                btn_addedFileCount_1.Text = string.Format("({0}) ", _msgData.files.Count);
                this.SetFileLists();

                pnl_addedFile_1.Visible = true;
                // When isFileExpired is not 0, the rows stay listed but the panel holding them is
                // disabled.
                pnl_addedFileMiddle_1.Enabled = (_msgData.isFileExpired == 0);
            }

            if (IsDetailMessageView == false)
            {
                IsDetailMessageView = true;
            }
        }

        /// <summary>
        /// Always uses the first selected row and passes its Info to the action handler.
        /// </summary>
        private void ShowRecvMessage(object sender, EventArgs e)
        {
            ListViewItem item = this.lstView.SelectedItems[0];
            this.msgData = item.Tag as MessageListData;
            MessengerActionHandler.CallShowReceiveMessage("Dorverix.CafeMessenger.UnifiedBox.RecvMessageBoxControl.ShowRecvMessage", msgData.Info);
        }

        /// <summary>
        /// Each toolbar button follows the global silver-mode setting, then gets its click handler.
        /// </summary>
        private void SetDetailViewTop()
        {
            this.btn_Print.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_Print.Click += this.InternalDocumentPrint;

            this.btn_Save.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_Save.Click += this.InternalDocumentSave;

            this.btn_Forward.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_Forward.Click += this.OnForwardMessage;
        }

        private void SetPrint()
        {
            this.print = new PrintHandler(this);
        }

        /// <summary>
        /// Hands the given message to the forward action. The button handler overload further down
        /// passes msgData.Info.
        /// </summary>
        private void OnForwardMessage(MessageInfoBase info)
        {
            MessengerActionHandler.CallMessageForward("frmUnifiedBox", info);
        }

        /// <summary>
        /// Maps a MessageType to the label used in document names. Values other than the three
        /// listed give an empty string.
        /// </summary>
        private string getMessageType(MessageType _type)
        {
            var rtVal = "";
            switch (_type)
            {
                case MessageType.Receive:
                    rtVal = "받은 쪽지";
                    break;
                case MessageType.Send:
                    rtVal = "보낸 쪽지";
                    break;
                case MessageType.All:
                    rtVal = "전체 쪽지";
                    break;
            }
            return rtVal;
        }

        /// <summary>
        /// Prints only after a Yes answer, using a name built from msgData. Any exception from
        /// printing ends in the same cancel message.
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
        /// Saves the message as RTF after a Yes answer. Any exception shows the failure message.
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

        private void OnForwardMessage(object sender, EventArgs e)
        {
            this.OnForwardMessage(this.msgData.Info);
        }

        /// <summary>
        /// Hands the given message to the reply action.
        /// </summary>
        private void OnReplySendMessage(MessageInfoBase info)
        {
            MessengerActionHandler.CallMessageReply("frmUnifiedBox", info);
        }

        /// <summary>
        /// Joins the type label, display name and date of msgData with underscores. For example, a
        /// sent message gives the sent-type label, "_", the name, "_", then the date value.
        /// </summary>
        private string SetDocumentName()
        {
            string _docName = "";
            _docName = string.Format("{0}_{1}_{2}", this.getMessageType(this.msgData.messageType), this.msgData.displayName, this.msgData.date);
            return _docName;
        }

        /// <summary>
        /// Wires the two buttons under the attachment rows: save all into the configured folder, or
        /// save all into a folder the user picks.
        /// </summary>
        private void SetFileDownloadArea()
        {
            this.btn_allDownload_1.Click += this.AllFileDownload;
            this.btn_changeFolder.Click += this.btn_changeFolder_Click;
		}

        /// <summary>
        /// Starts the folder picker at the configured download folder. It starts at the desktop
        /// instead when that folder's root is a UNC share, one that begins with \\. A cancelled or
        /// empty choice does nothing.
        /// </summary>
        private void btn_changeFolder_Click(object sender, EventArgs e)
        {
            var downPath = SystemLoader.Environment.Basic.DownPath;
            var folder = new DirectoryInfo(CoreUtils.ConvertFolderPath(downPath));
            var isUncFolder = folder.Root.FullName.StartsWith(@"\\");
            if (isUncFolder)
            {
                downPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }

            downPath = ClientUtils.ShowDownloadFolderSelect(this, downPath);

            if (string.IsNullOrEmpty(downPath))
            {
                return;
            }

            FileDownload(downPath);
        }

        private void AllFileDownload(object sender, EventArgs e)
        {
            this.FileDownload();
        }

        /// <summary>
        /// Downloads every attachment of msgData in one call. Each file is read from the Tag that
        /// SetFileLists put on the save buttons, in the order of msgData.files. A null downPath
        /// means the configured download folder.
        /// </summary>
        private void FileDownload(string downPath = null)
        {
            var destInfo = new FileDestInfo(FileDestType.Message);
            destInfo.MessageID = msgData.messageId;

            var downInfo = new DownloadFileInfo[msgData.files.Count];
            for (var i = 0; i < downInfo.Length; i++)
            {
                var fData = this.arrBtn_FileSave[i].Tag as MessageFile;
                downInfo[i] = SetMessageFile(fData, downPath);
            }

            FileManager.DownloadFromMessage(destInfo, downInfo);
        }

        /// <summary>
        /// Builds one download entry. Length and ExpectedLength both take the file size, the local
        /// name comes from GetAttachFileName, existing files are not overwritten and Index is 0.
        /// </summary>
        private DownloadFileInfo SetMessageFile(MessageFile _fileData, string downPath = null)
        {
            return new DownloadFileInfo(FileDestType.Message)
            {
                Length = _fileData.size,
                ExpectedLength = _fileData.size,
                FileName = _fileData.name,
                LocalFileName = ACore.GetAttachFileName(_fileData.name),
                LocalPath = string.IsNullOrEmpty(downPath) ? SystemLoader.Environment.Basic.DownPath : downPath,
                IsOverWrite = false,
                TransType = FileTransType.None,
                Index = 0
            };
        }

        /// <summary>
        /// Joins the attachment display names with ", " for the list column. For example, files a
        /// and b give "a, b"; null or no files give "".
        /// </summary>
        private string GetAddedFileName(List<MessageFile> _files)
        {
            var addedFiles = "";

            if (_files == null || _files.Count == 0)
            {
                return addedFiles;
            }

            for (int i = 0; i < _files.Count; i++)
            {
                addedFiles += ACore.GetAttachFileName(_files[i].name);
                if (i < _files.Count - 1)
                {
                    addedFiles += ", ";
                }
            }
            return addedFiles;
        }

        #region Added File list

        /// <summary>
        /// Allocates the row pool and works out the row layout. Row width is taken from
        /// pnl_fileBack as it is at that moment; each row is 20 pixels high.
        /// </summary>
        private void SetFileListData()
        {
            this.arrPnl_FileListBack = new Panel[this.fileDownCount];
            this.arrLbl_FileIcon = new Label[this.fileDownCount];
            this.arrBtn_FileName = new Button[this.fileDownCount];
            this.arrBtn_FileSave = new Button[this.fileDownCount];
            this.arrBtn_FileSaveAs = new Button[this.fileDownCount];

            this.sizeBack = new Size(pnl_fileBack.Width, 20);
            this.sizeIcon = new Size(16, 16);
            this.sizeName = new Size(125, 20);
            this.sizeSave = new Size(38, 20);
            this.sizeSaveAs = new Size(11, 11);

            // Centres the icons vertically in a row. With a 20-pixel row, the icon gets Y = (20 -
            // 16) / 2 = 2 and X 0; the name starts at 16 and the save button at 16 + 125 = 141.
            // The save-as button lands at X = 141 + 38 = 179 and Y = (20 - 11) / 2 = 4.
            this.pointIcon = new Point(0, (this.sizeBack.Height - this.sizeIcon.Height) / 2);
            this.pointName = new Point(this.pointIcon.X + this.sizeIcon.Width, 0);
            this.pointSave = new Point(this.pointName.X + this.sizeName.Width, 0);
            this.pointSaveAs = new Point(this.pointSave.X + this.sizeSave.Width, (this.sizeBack.Height - this.sizeSaveAs.Height) / 2);

            this.saveAsLocalPath = "";
            this.saveAsLocalName = "";
        }

        /// <summary>
        /// Creates the controls for every row once and adds them, hidden, to pnl_fileBack. Later
        /// messages reuse them through SetFileLists instead of creating new controls.
        /// </summary>
        private void ShowFileListData(bool _chk = true)
        {
            for (var i = 0; i < this.arrPnl_FileListBack.Length; i++)
            {
                this.arrPnl_FileListBack[i] = new Panel();
                this.arrPnl_FileListBack[i].Size = this.sizeBack;
                // Rows are stacked by index, so row 3 sits at Y = 3 * 20 = 60.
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
                this.arrBtn_FileSave[i].Click += this.AddedFileSave;

                this.arrBtn_FileSaveAs[i] = new Button();
                this.arrBtn_FileSaveAs[i].Name = "saveas";
                this.arrBtn_FileSaveAs[i].Image = Localizer.Active.GetImage("ctrl_unibox_down");
                this.arrBtn_FileSaveAs[i].ImageAlign = ContentAlignment.MiddleCenter;
                this.arrBtn_FileSaveAs[i].Size = this.sizeSaveAs;
                this.arrBtn_FileSaveAs[i].FlatAppearance.BorderSize = 0;
                this.arrBtn_FileSaveAs[i].FlatStyle = FlatStyle.Flat;
                this.arrBtn_FileSaveAs[i].Dock = DockStyle.Right;
                this.arrBtn_FileSaveAs[i].Click += this.AddedFileSaveAs;

                // The icon docks left, and the save and save-as buttons dock right. The name
                // button fills whatever space remains between them.
                this.arrPnl_FileListBack[i].Controls.Add(this.arrBtn_FileName[i]);
                this.arrPnl_FileListBack[i].Controls.Add(this.arrLbl_FileIcon[i]);
                this.arrPnl_FileListBack[i].Controls.Add(this.arrBtn_FileSave[i]);
                this.arrPnl_FileListBack[i].Controls.Add(this.arrBtn_FileSaveAs[i]);

                this.arrPnl_FileListBack[i].Visible = false;
                this.pnl_fileBack.Controls.Add(this.arrPnl_FileListBack[i]);
            }
        }

        /// <summary>
        /// 파일 버튼 윈도우 창
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddedFileSaveAs(object sender, EventArgs e)
        {
            // Asks for a target file. A path such as C:\dir\a.txt is split at its last backslash
            // into saveAsLocalPath "C:\dir" and saveAsLocalName "a.txt". It then reuses
            // AddedFileSave with the same sender, whose name "saveas" makes it use those fields.
            // Cancelling the dialog does nothing.
            string sFilePath = "";
            var fileData = (sender as Button).Tag as MessageFile;
            var fileName = fileData.name;
            fileName = ACore.GetAttachFileName(fileName);                        

            var sDialog = new SaveFileDialog();
            sDialog.InitialDirectory = "C:\\";
            sDialog.Title = "다른 이름으로 저장";
            sDialog.Filter = "모든 파일 |*.*";
            sDialog.FilterIndex = 0;
            sDialog.FileName = fileName;
            sDialog.RestoreDirectory = true;

            var rslt = sDialog.ShowDialog();
            if (rslt == DialogResult.OK)
            {
                sFilePath = sDialog.FileName;
                this.saveAsLocalPath = sFilePath.Substring(0, sFilePath.LastIndexOf("\\"));
                this.saveAsLocalName = sFilePath.Substring(this.saveAsLocalPath.Length + 1, sFilePath.Length - this.saveAsLocalPath.Length - 1);
                this.AddedFileSave(sender);
            }
        }

        /// <summary>
        /// Fills the pool for msgData: rows below the file count get the file name and the
        /// MessageFile in both button Tags and are shown; the remaining rows are hidden.
        /// </summary>
        private void SetFileLists()
        {
            for (var i = 0; i < this.arrPnl_FileListBack.Length; i++)
            {
                this.arrPnl_FileListBack[i].Location = new Point(0, i * this.arrPnl_FileListBack[i].Height);

                if (i < msgData.files.Count)
                {
                    this.arrPnl_FileListBack[i].Visible = true;
                    this.arrBtn_FileName[i].Text = ACore.GetAttachFileName(msgData.files[i].name);
                    this.arrBtn_FileSave[i].Tag = msgData.files[i];
                    this.arrBtn_FileSaveAs[i].Tag = msgData.files[i];
                }
                else
                {
                    this.arrPnl_FileListBack[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Downloads all attachments of msgData into a folder picked in a folder browser,
        /// overriding the LocalPath of each entry. Cancelling does nothing.
        /// </summary>
        private void AddedAllFileSaveAs(object sender, EventArgs e)
        {
            var folderBrowser = new FolderBrowserDialog();

            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                var destInfo = new FileDestInfo(FileDestType.Message);
                destInfo.MessageID = this.msgData.messageId;

                var downInfo = new DownloadFileInfo[this.msgData.files.Count];
                for (var i = 0; i < downInfo.Length; i++)
                {
                    var fData = this.arrBtn_FileSave[i].Tag as MessageFile;
                    downInfo[i] = this.SetMessageFile(fData);
                    downInfo[i].LocalPath = folderBrowser.SelectedPath;
                }

                FileManager.DownloadFromMessage(destInfo, downInfo);
            }
        }

        private void AddedFileSave(object sender, EventArgs e)
        {
            this.AddedFileSave(sender);
        }

        /// <summary>
        /// Downloads the single file held in the sender button's Tag. A plain save goes to the
        /// configured folder without overwriting. A button named "saveas" (compared in upper case)
        /// uses the path and name from the save-as dialog, with overwrite on.
        /// </summary>
        private void AddedFileSave(object sender)
        {
            var destInfo = new FileDestInfo(FileDestType.Message);
            destInfo.MessageID = msgData.messageId;

            var fileData = (sender as Button).Tag as MessageFile;

            var downInfo = new DownloadFileInfo[1];
            downInfo[0] = SetMessageFile(fileData);

            if ((sender as Button).Name.ToUpper() == "SAVEAS")
            {
                downInfo[0].LocalPath = saveAsLocalPath;
                downInfo[0].LocalFileName = this.saveAsLocalName;
                downInfo[0].IsOverWrite = true;
            }

            FileManager.DownloadFromMessage(destInfo, downInfo);
        }

        /// <summary>
        /// Shows or hides the file rows while the caption row stays visible.
        /// </summary>
        private void DesideAddedFileListView_1(object sender, EventArgs e)
        {
            this.pnl_files.Visible = !this.pnl_files.Visible;
        }
        #endregion

        #region UnifiedBoxPageBase members #region implement
        /// <summary>
        /// Rebuilds the five columns in display order 0 to 4. The order must match the sub-item
        /// order in ConvertListViewItem. The name "isRead" is what List_DrawSubItem matches to draw
        /// read icons.
        /// </summary>
        internal override void InitializeColumnHeader()
        {
            lstView.Columns.Clear();

            var dispIndex = 0;

            ColumnHeader ch_Receiver = new ColumnHeader();
            ch_Receiver.Name = "revceiverName";
            ch_Receiver.Text = Localizer.GetString("Sid.Frm_Txt_Receiver");
            ch_Receiver.Width = 200;
            ch_Receiver.TextAlign = HorizontalAlignment.Center;
            ch_Receiver.DisplayIndex = dispIndex++;
            lstView.Columns.Add(ch_Receiver);

            ColumnHeader ch_Contents = new ColumnHeader();
            ch_Contents.Name = "contents";
            ch_Contents.Text = Localizer.GetString("Sid.Frm_Txt_Contents");
            ch_Contents.Width = 200;
            ch_Contents.TextAlign = HorizontalAlignment.Left;
            ch_Contents.DisplayIndex = dispIndex++;
            lstView.Columns.Add(ch_Contents);

            ColumnHeader ch_AttachedFiles = new ColumnHeader();
            ch_AttachedFiles.Name = "attFiles";
            ch_AttachedFiles.Text = Localizer.GetString("Sid.Frm_Txt_Attatch_File");
            ch_AttachedFiles.Width = 100;
            ch_AttachedFiles.TextAlign = HorizontalAlignment.Left;
            ch_AttachedFiles.DisplayIndex = dispIndex++;
            lstView.Columns.Add(ch_AttachedFiles);

            ColumnHeader ch_IsRead = new ColumnHeader();
            ch_IsRead.Name = "isRead";
            ch_IsRead.Text = "";
            ch_IsRead.Width = 20;
            ch_IsRead.TextAlign = HorizontalAlignment.Center;
            ch_IsRead.DisplayIndex = dispIndex++;
            lstView.Columns.Add(ch_IsRead);

            ColumnHeader ch_SendTime = new ColumnHeader();
            ch_SendTime.Name = "date";
            ch_SendTime.Text = Localizer.GetString("Sid.Frm_Txt_SendTime");
            ch_SendTime.TextAlign = HorizontalAlignment.Right;
            ch_SendTime.Width = 180;
            ch_SendTime.TextAlign = HorizontalAlignment.Right;
            ch_SendTime.DisplayIndex = dispIndex++;
            lstView.Columns.Add(ch_SendTime);
        }

        /// <summary>
        /// Fetches only when the loaded rows do not exceed one screenful. An empty list (0 rows)
        /// always fetches; a longer list is kept as it is.
        /// </summary>
        internal override void SelectedUnifiedBoxPage(UnifiedBoxPages selectedPage)
        {
            if (lstView.Items.Count <= this.lstView.ShownCount)
            {
                this.RequestMessageList();
            }
        }
        #endregion UnifiedBoxPageBase members

        #region Notify message
        /// <summary>
        /// Only non-null notifications of type Send are added to the list.
        /// </summary>
        internal void CafeCommand_AlertMessage(object sender, NotifyMesageEventArgs e)
        {
            if (e.Data != null && e.Data.messageType == MessageType.Send)
            {
                this.InsertToFirstMessageData(e.Data);
            }
        }

        /// <summary>
        /// Adds a message as the first row, unless a row with the same messageId is already listed.
        /// The check and insert run together on the UI thread; the lock only covers posting that
        /// work.
        /// </summary>
        private void InsertToFirstMessageData(MessageListData msgData)
        {
            lock (this.lstView)
            {
                this.lstView.BeginInvoke(new Action(() =>
                {
                    var itemExist = this.lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => ((MessageListData)i.Tag).messageId == msgData.messageId);
                    if (itemExist == null)
                    {
                        var listItem = ConvertListViewItem(msgData);
                        listItem.Tag = msgData;
                        this.lstView.Items.Insert(0, listItem);
                        OnListCountChanged();
                    }
                }
            ));
            }
        }
        #endregion

        /// <summary>
        /// Column headers use the default rendering.
        /// </summary>
        private void List_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Does nothing here; in Details view each cell is painted by List_DrawSubItem.
        /// </summary>
        private void LstView_DrawItem(object sender, DrawListViewItemEventArgs e)
        { }

        /// <summary>
        /// Draws an image instead of text in the isRead column when the cell is not blank. Every
        /// other cell uses the default drawing.
        /// </summary>
        private void List_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (string.Compare(e.Header.Name.ToUpper(), "ISREAD") == 0 && e.SubItem.Text.Trim().ToString().Length >= 1)
            {
                // The cell text is the isRead value written by ConvertListViewItem. It picks an
                // image by index: 0 gives heart_3, 1 gives heart_1 and 2 gives heart_2.
                var ihRead = Convert.ToInt32(e.SubItem.Text);

                Image imgRead = new Image[]
                {
                    ResManager.GetShapeImage("heart_3"),
                    ResManager.GetShapeImage("heart_1"),
                    ResManager.GetShapeImage("heart_2")                     
                }[ihRead];

                // Centres the image horizontally when the column is wider than it. For example, a
                // 20-pixel column and a 16-pixel image give left = X + 2; a narrower column starts
                // at the cell's left edge.
                var left = e.Header.Width <= imgRead.Width ? e.Bounds.X : (e.Bounds.X + (e.Header.Width - imgRead.Width) / 2);
                var rect = new Rectangle(left, e.Bounds.Y, imgRead.Width, imgRead.Height);

                e.Graphics.DrawImageUnscaledAndClipped(imgRead, rect);
            }
            else e.DrawDefault = true;
        }

        /// <summary>
        /// Requests the next page from the current row count, asking for one screenful plus 5 rows.
        /// For example, with 40 rows loaded and 15 visible, it asks for 20 rows from offset 40.
        /// </summary>
        private void RequestMessageList()
        {
            bool _IsSearch = true;

            if (searchText == null || searchText.Trim() == "")
            {
                _IsSearch = false;
            }

            SystemLoader.CafeCommand.GetMessageList(this, GetMessageListCallback, MessageClass.BasicInfo, MessageType.Send, ReadMode.Auto, this.searchStartDate, this.searchEndDate, CurrentCount, ShownCount + 5
                                                    , _IsSearch ? UnifiedBoxUtils.getSearchType(this.SelectedSearchType) : MessageSearchType.NONE
                                                    , _IsSearch ? this.searchText : "");
        }

        /// <summary>
        /// Appends rows returned by a list request on the UI thread.
        /// </summary>
        private void GetMessageListCallback(GetMessageListCompletedEventArgs e)
        {
            try
            {
                this.lstView.BeginInvoke(new Action(() =>
                {
                    // Collects the ids already listed, so rows that a notification inserted or an
                    // earlier page returned are not added twice.
                    var dic = new Dictionary<long, MessageListData>();
                    foreach (ListViewItem item in lstView.Items)
                    {
                        var itemData = item.Tag as MessageListData;
                        if (itemData != null)
                        {
                            dic.Add(itemData.messageId, itemData);
                        }
                    }

                    ListViewItem createdItem = null;
                    // Rows are appended in the order the server returns them; ConvertListViewItem
                    // results that are null are skipped.
                    foreach (MessageListData itemData in e.MessageDataList) // 서버 요청자료 표시
                    {
                        if (!dic.ContainsKey(itemData.messageId))
                        {
                            createdItem = this.ConvertListViewItem(itemData);
                            if (createdItem != null)
                            {
                                createdItem.Tag = itemData;
                                lstView.Items.Add(createdItem);
                            }
                        }
                    }
                    OnListCountChanged();
                }));
            }
            catch (Exception ex)
            {
                LogUtil.DLog.ERROR("[SendMessageBoxControl.GetMessageListCallback] List Item Add Fail! Success:{0}, MessageType:{1}. MessageClass:{2}, Ex:{3}", e.Success, e.MessageType, e.MessageClass, ex);
            }
        }

        /// <summary>
        /// Sub-item order matches the columns: receiver, title, attachment names, isRead as text
        /// (read by List_DrawSubItem) and the formatted send time. Every row uses image index 0.
        /// </summary>
        private ListViewItem ConvertListViewItem(MessageListData msg)
        {
            var item = new ListViewItem(
                new string[]
                {
                    msg.displayName,
                    msg.title,
                    this.GetAddedFileName(msg.files),
                    msg.isRead.ToString(),
                    ACore.GetDateTime(msg.date, CoreUtils.Locale.SystemKor, CoreUtils.TimeView.DATE_TIME)
                }, 0);
            return item;
        }

        /// <summary>
        /// Runs itself on the UI thread when called from another thread. Both delete buttons are
        /// enabled only while the list has at least one row.
        /// </summary>
        private void OnListCountChanged()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(OnListCountChanged));
            }
            else
            {
                searchBar.BtnSelDel.Enabled = (searchBar.BtnAllDel.Enabled = this.lstView.Items.Count > 0);
            }
        }

        /// <summary>
        /// https://msdn.microsoft.com/ko-kr/library/system.windows.forms.scrolleventarg_members.aspx
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListScrollChanged(object sender, ScrollEventArgs e)
        {
            // Only vertical scrolling matters; a horizontal scroll is ignored.
            if (e.ScrollOrientation != ScrollOrientation.VerticalScroll)
                return;

            LogUtil.DLog.DEBUG("[SendMessageBoxControl.ListSctollChanged] -- Type:{0} NewVal {1} : OldVal {2}  MinVal: {3}, MaxVal: {4}, ViewCount:{5}, {6}", e.Type, e.NewValue, e.OldValue, lstView.VScrollMin, lstView.VScrollMax, lstView.ShownCount, lstView.VScrollMax - lstView.ShownCount);

            // A scroll event of type Last, which means the thumb reached the end, loads the next
            // page.
            var isLastScroll = (e.Type == ScrollEventType.Last);
            if (isLastScroll)
            {
                RequestMessageList();   // 목록에 추가
            }
        }

        /// <summary>
        /// Sorts by the clicked column, switching direction each time. From None or Ascending it
        /// sorts descending, otherwise ascending.
        /// </summary>
        private void List_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (lstView.Sorting == SortOrder.Ascending || lstView.Sorting == SortOrder.None)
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
        /// http://stackoverflow.com/questions/3782800/listview-background-image
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LstView_SizeChanged(object sender, EventArgs e)
        {
            // A zero width or height is skipped, since a bitmap cannot be made with that size.
            if (this.lstView.Width == 0 || this.lstView.Height == 0) return;
            //Background images are stretched according to the listview's client size. 
            System.Drawing.Image image = Localizer.Active.GetImage("bg_message");
            Bitmap bitmap = new Bitmap(this.lstView.Width, this.lstView.Height);
            using (Graphics gfx = Graphics.FromImage(bitmap))
            {
                SolidBrush brush = new SolidBrush(Color.White);
                gfx.FillRectangle(brush, 0, 0, this.lstView.Width, this.lstView.Height);
                // Places the image with its bottom-right corner 100 pixels in from the list's
                // corner. For example, a 639 x 246 list and a 200 x 100 image put it at (339, 46).
                gfx.DrawImage(image, this.lstView.Width - image.Width - 100, this.lstView.Height - image.Height - 100);
            }
            this.lstView.BackgroundImage = bitmap;
        }
    }
}
