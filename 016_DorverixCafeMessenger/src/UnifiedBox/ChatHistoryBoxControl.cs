/*
 * Shows past chat rooms as a paged list and, when exactly one row is selected, loads that room's
 * messages into the hosted WPF chat view below it. The search bar's text and date range feed
 * RequestChatRoomHistoryList, and its callback appends only rows not yet listed. Reaching the end
 * of the list, or opening the page with too few rows, asks for the next page at the current row
 * count. Selecting a row stores its room in roomInfo and in the detail view's Tag, and loading
 * starts from the room's last message sequence. Scrolling up in the detail view pages older
 * messages from _firstChatMsgSequence. Results that arrive in callbacks are posted to the list's
 * or the WPF view's thread before any control is changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Commands.Events.Chat;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Chat;
using Dorverix.CafeMessenger.Handler;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.WpfControls.ChatControls;
using ListViewItem = System.Windows.Forms.ListViewItem;
using Dorverix.CafeMessenger.WpfControls.ChatControls.Model;
using Dorverix.CafeMessenger.WpfControls.Data;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data.FileInfo;

namespace Dorverix.CafeMessenger.UnifiedBox
{
    public partial class ChatHistoryBoxControl : UnifiedBoxControlBase
    {
        /// <summary>
        /// Created once by SetPrint in the constructor. InternalDocumentPrint and
        /// InternalDocumentSave set its DocumentName before each print or RTF save.
        /// </summary>
        private PrintHandler print;

        /// <summary>
        /// History room of the single selected row, set in ChatListSelectedIndexChanged.
        /// SetDocumentName reads its name, chatter count and creation date from it. It keeps its
        /// last value when the selection is cleared.
        /// </summary>
        HistoryChatRoomInfo roomInfo;

        // 상세 리스트 단위(Request) 에 대한 첫 번째 대화에 대한 Index
        private long _firstChatMsgSequence = 0;

        //SearhRange
        private DateTime searchStartDate;
        /// <summary>
        /// Date range sent with every history list request. The constructor sets the defaults, and
        /// each search replaces them with the search bar's dates.
        /// </summary>
        private DateTime searchEndDate;

        /// <summary>
        /// True while the lower split panel is shown; that panel holds the detail chat view and its
        /// print/save bar. The value is the inverse of Panel2Collapsed.
        /// </summary>
        private bool isDetailChatView
        {
            get
            {
                return !splitContainer1.Panel2Collapsed;
            }
            set
            {
                // 상세 대화내역 숨김/보기
                splitContainer1.Panel2Collapsed = !value;
            }
        }

        /// <summary>
        /// Number of history rows loaded so far. RequestChatRoomHistoryList sends it as the offset
        /// of the next page.
        /// </summary>
        public int CurrentCount
        {
            get
            {
                return this.lstView.Items.Count;
            }
        }

        /// <summary>
        /// Taken from ScrollListView.ShownCount. It sets the page size of list and detail requests
        /// and decides whether SelectedUnifiedBoxPage must load more rows.
        /// </summary>
        public int ShownCount
        {
            get
            {
                return lstView.ShownCount;
            }
        }

        public SearchRange SelectedPeriod { get; private set; }

        public ChatHistoryBoxControl()
        {
            InitializeComponent();

            // Layout stays suspended while the search bar and its pop-up controls are added and
            // the splitter is sized, and resumes at the end of the constructor.
            this.SuspendLayout();

            //init searchbar
            var subList = new List<ComboBoxValue<UnifiedBoxSearchType>>();
            // Each entry pairs the label shown in the sub search type list with the
            // UnifiedBoxSearchType that RequestChatRoomHistoryList maps to a MessageSearchType.
            subList.Add(new ComboBoxValue<UnifiedBoxSearchType>("대화상대", UnifiedBoxSearchType.SenderName));
            subList.Add(new ComboBoxValue<UnifiedBoxSearchType>("대화방 이름", UnifiedBoxSearchType.ChatTitle));

            // The search bar is built in code, not in the designer, so its dock, position, size
            // and tab order are set by hand below.
            searchBar = new UnifiedBoxSearchBar(subList);

            searchBar.Dock = DockStyle.Top;
            searchBar.Location = new System.Drawing.Point(0, 29);
            searchBar.Name = "unifiedBoxSearchBar1";
            searchBar.Margin = new Padding(0);
            searchBar.Size = searchBar.MainSearchBar.Size;
            searchBar.TabIndex = 9;

            this.Controls.Add(searchBar);
            // Both calendars and the sub search type list are added to this control rather than to
            // the search bar. They are then brought to the front so they sit above the split
            // container in z-order.
            this.Controls.Add(searchBar.MonthCalendarSDate);
            this.Controls.Add(searchBar.MonthCalendarEDate);
            this.Controls.Add(searchBar.SubSearchTypes);

            searchBar.MonthCalendarSDate.BringToFront();
            searchBar.MonthCalendarEDate.BringToFront();
            searchBar.SubSearchTypes.BringToFront();

            // SearchRequest replaces the list with results for the bar's query. DeleteRequest
            // hides the detail view, then deletes the selected rooms or all rooms depending on the
            // sender's Tag.
            this.searchBar.SearchRequest += new EventHandler(SearchBar_SearchRequest);
            this.searchBar.DeleteRequest += new EventHandler(SearchBar_DeleteRequest);

            // The range ends now and starts searchBar.AddMonth months from now, so requests made
            // before any search still carry a range.
            searchStartDate = DateTime.Now.AddMonths(searchBar.AddMonth);
            searchEndDate = DateTime.Now;

            // splitBar 20% 조정
            isDetailChatView = false;
            // The list panel gets seven tenths of the height plus the splitter width. With the
            // designer height of 429 and the default splitter width of 4, this is (433*7)/10 = 303
            // by integer division, which matches the designer value.
            splitContainer1.SplitterDistance = (((splitContainer1.Height + splitContainer1.SplitterWidth) * 7) / 10);

            // DetailView Top Area 이벤트 바인드
            SetPrint();
            // The print and save buttons are wired here but start hidden.
            SetDetailViewTop();

            //상세 대화내용뷰 이벤트 핸들러 바인드
            chatDetailView.ToUpScrolled += DetailView_ToUpScrolled;
            // File clicks in the detail view pass the clicked message's ChatModel as sender. Save
            // downloads the file to disk; open runs the saved copy or opens its folder.
            chatDetailView.FileOpenClicked += chatDetailView_FileOpenClicked;
            chatDetailView.FileSaveClicked += chatDetailView_FileSaveClicked;


            // init ListView
            lstView.OwnerDraw = true;
            lstView.View = System.Windows.Forms.View.Details;
            lstView.Visible = true;
            lstView.MultiSelect = true;
            lstView.FullRowSelect = true;
            lstView.BackColor = System.Drawing.Color.White;
            lstView.Dock = DockStyle.Fill;
            // ScrollChanged drives paging: a Last scroll event loads the next page of rooms.
            lstView.ScrollChanged += new ScrollEventHandler(ChatRoomListScrollChanged);

            // init Event Handler
            lstView.DrawItem += new DrawListViewItemEventHandler(List_DrawItem);
            // OwnerDraw is on, but each of these draw handlers sets DrawDefault, so items,
            // subitems and headers keep standard painting.
            lstView.DrawSubItem += new DrawListViewSubItemEventHandler(List_DrawSubItem);
            lstView.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(List_DrawColumnHeader);
            // Each selection change shows or hides the detail view. Only a single-row selection
            // loads messages.
            lstView.SelectedIndexChanged += new EventHandler(ChatListSelectedIndexChanged);

            this.ResumeLayout();
        }
        
        /// <summary>
        /// Rebuilds both columns from scratch. Their order must match the string array built for
        /// each row in ChatRoomHistoryLIstCallback: room name first, creation date second.
        /// </summary>
        internal override void InitializeColumnHeader()
        {
            this.lstView.Columns.Clear();
            int displayIndex = 0;

            // 대화방 이름
            System.Windows.Forms.ColumnHeader column = new ColumnHeader();
            column.Name = "chatRoomName";
            column.Text = "대화방 이름";
            column.Width = 200;
            column.TextAlign = HorizontalAlignment.Center;
            column.DisplayIndex = displayIndex++;
            this.lstView.Columns.Add(column);

            // 생성일
            column = new System.Windows.Forms.ColumnHeader();
            column.Name = "createdDate";
            column.Text = "생성일";
            column.Width = 180;
            column.TextAlign = HorizontalAlignment.Right;
            column.DisplayIndex = displayIndex++;
            this.lstView.Columns.Add(column);
        }

        void chatDetailView_FileSaveClicked(object sender, FileSaveEventArgs ev)
        {
            // Any sender that is not a ChatModel ends the handler without a download.
            ChatModel chatModel = sender as ChatModel;
            if ( chatModel == null)
            {
                return;
            }

            // 인자에서 넘어온 파일 정보.
            ChatFileData chatFile = ((ChatData)chatModel.ChatData).chatContent as ChatFileData;

            // Normal mode saves into the configured download folder under the file's own name.
            // SaveAs replaces both with the path the user picks.
            string savePath = SystemLoader.Environment.Basic.DownPath;
            string fileName = chatFile.fileName;

            switch (ev.SaveMode)
            {
                case FileSaveEventArgs.FileSaveMode.SaveAs:
                    // 경로/이름 변경
                    string newCompletePathFile = ClientUtils.ShowDownloadFolderSelect(this.FindForm(), savePath, fileName);
                    // A null path means the folder dialog was cancelled, so nothing is downloaded
                    // and FileSaveSuccess is left unset.
                    if (newCompletePathFile == null)        // 취소
                    {
                        return;
                    }

                    // The chosen full path is split into its directory and file name, which become
                    // LocalPath and LocalFileName below.
                    System.IO.FileInfo newPathFile = new System.IO.FileInfo(newCompletePathFile);
                    savePath = newPathFile.DirectoryName;
                    fileName = newPathFile.Name;
                    break;
                case FileSaveEventArgs.FileSaveMode.Normal:
                    break;
            }

            // 다운로드!
            DownloadFileInfo dnFile = new DownloadFileInfo(FileDestType.FromChat);
            // Length comes from the chat file record and ExpectedLength from the model. The remote
            // file is addressed by uniqueFileName, while LocalFileName is the name written to
            // disk.
            dnFile.FileID = chatFile.fileId;
            dnFile.Length = chatFile.fileSize;
            dnFile.ExpectedLength = chatModel.FileSize;

            dnFile.FileName = chatFile.uniqueFileName;
            dnFile.LocalFileName = fileName;
            dnFile.LocalPath = savePath;
            dnFile.TransType = FileTransType.Binary;    // 무조건 바이너리
            dnFile.Index = 0;
            dnFile.IsOverWrite = true;                  // 무조건 덮어쓰기 임.
            // Each progress report updates the model through the WPF view's Dispatcher, so the
            // change runs on the view's thread.
            dnFile.Progressed += (snd, progEv) =>
            {
                chatDetailView.Dispatcher.BeginInvoke(new Action(
                    () => {
                        chatModel.UpdateFileTransmittedValue(progEv.Progress.TransmitLength);
                    }));
            };

            // On completion, the saved full path and final local name are written back into both
            // the chat file data and the model. The updated ChatData then goes to
            // CallChatDataUpdate, so a later open can find the file through fileFullName.
            dnFile.TransmitCompleted += (snd, transEv) =>
            {
                LogUtil.DLog.INFO("[ChattingControl.FileSave.TransmitCompleted] FileName:{0}", dnFile.LocalSavedName);

                chatFile.fileFullName = dnFile.FullName;
                chatFile.fileName = chatModel.FileName = dnFile.LocalFileName;

                ChattingActionHandler.CallChatDataUpdate((ChatData)chatModel.ChatData);
            };

            // The completion callback reacts only to failure, marking the model's download as
            // failed.
            SystemLoader.FileManager.DownloadFromChat(
                                dnFile,
                                (fEv) =>
                                {
                                    if (!fEv.Success)
                                    {
                                        chatModel.FileDownloadFail();
                                    }
                                }
            );

            // Set as soon as the download is handed to the file manager, so it signals a started
            // download, not a finished one.
            ev.FileSaveSuccess = true;
        }

        /// <summary>
        /// Opens a file an earlier save wrote to disk, using the fileFullName recorded by that
        /// save's TransmitCompleted handler.
        /// </summary>
        void chatDetailView_FileOpenClicked(object sender, FileOpenEventArgs ev)
        {
            ChatModel chatModel = sender as ChatModel;
            ChatFileData chatFile = ((ChatData)chatModel.ChatData).chatContent as ChatFileData;

            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(chatFile.fileFullName);
                // A missing file is turned into an exception so the catch below shows one message,
                // logs the path and reports FileOpenSuccess as false.
                if (fi.Exists == false)
                {
                    throw new System.IO.FileNotFoundException(" File Not Found!! : " + chatFile.fileFullName);
                }

                // Run opens the file itself and Folder opens its directory. Any other mode does
                // nothing but is still reported as success.
                switch (ev.OpenMode)
                {
                    case FileOpenEventArgs.FileOpenMode.Run:
                        CommonActionHandler.CallRunProcess(this, fi.FullName);
                        break;
                    case FileOpenEventArgs.FileOpenMode.Folder:
                        CommonActionHandler.CallOpenFolder(this, fi.DirectoryName);
                        break;
                    default:
                        break;
                }
                ev.FileOpenSuccess = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("다운로드 파일을 찾을 수 없습니다.\r\n다시 다운로드해 주세요.");
                ev.FileOpenSuccess = false;
                LogUtil.DLog.ERROR("[ChattingControl.chatMsgContainer.FolderOpenClicked] File Info Error! OpenMode:{0}  File:{1}  Ex:{2}", ev.OpenMode, chatFile.fileFullName, ex);
            }
        }

        private void InternalWpfMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Point p = this.PointToClient(MousePosition);

            this.OnMouseUp(new MouseEventArgs(MouseButtons.Left, e.ClickCount, p.X, p.Y, 0));
        }

        private void InternalWpfMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Point p = this.PointToClient(MousePosition);

            this.OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, p.X, p.Y, 0));
        }

        private void InternalWpfMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Point p = this.PointToClient(MousePosition);

            this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, e.ClickCount, p.X, p.Y, 0));
        }

        private void InternalMouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        private void InternalMouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }

        private void InternalMouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }

        private void InternalMouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        private void SetPrint()
        {
            this.print = new PrintHandler(this);
        }

        private void SetDetailViewTop()
        {
            // Both buttons take the current silver mode look and stay hidden. Their click handlers
            // ask for confirmation before printing or saving.
            btn_Print.IsSilverMode = UIUtils.IsSilverMode;
            btn_Print.Click += InternalDocumentPrint;
            btn_Print.Visible = false;

            btn_Save.IsSilverMode = UIUtils.IsSilverMode;
            btn_Save.Click += InternalDocumentSave;
            btn_Save.Visible = false;
        }

        /// <summary>
        /// 상세 대화내역 보기 Scroll
        /// </summary>
        private void DetailView_ToUpScrolled(object sender, EventArgs e)
        {
            // The room is read from the detail view's Tag, not from the roomInfo field; with no
            // room shown, the anchor is reset and nothing is requested. Otherwise older messages
            // are requested in Desc order from _firstChatMsgSequence, the lowest sequence received
            // so far, with the detail view's ShownCount as page size. ChatDetailViewHandler then
            // lowers the anchor again.
            HistoryChatRoomInfo roomInfo = this.chatDetailView.Tag as HistoryChatRoomInfo;
            if (roomInfo == null)
            {
                this._firstChatMsgSequence = 0;
                return;
            }

            // 필요한 데이터 가져오기.
            ChattingActionHandler.CallChatList(
                this,
                ChatDetailViewHandler,
                roomInfo.RoomId,
                roomInfo.HistoryId,
                this._firstChatMsgSequence,
                this.chatDetailView.ShownCount,
                ChatListDirection.Desc
            );
        }

        private void InternalDocumentPrint(object sender, EventArgs e)
        {
            try
            {
                // Only a Yes answer prints. Any exception from naming or printing is shown to the
                // user as a cancelled print and is not rethrown.
                if (MessageBox.Show("대화내용을 프린트 하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    print.DocumentName = SetDocumentName();
                    print.PrintDirect(this, EventArgs.Empty);
                    MessageBox.Show("프린트가 완료되었습니다.");
                }

            }
            catch (Exception)
            {
                MessageBox.Show("프린트가 취소되었습니다.");
            }
        }


        private void InternalDocumentSave(object sender, EventArgs e)
        {
            try
            {
                // Saving writes RTF through the same PrintHandler and the same document name as
                // printing. Any exception shows a failure message.
                if (MessageBox.Show("대화내용을 저장 하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    print.DocumentName = SetDocumentName();
                    print.SaveRTF(this, EventArgs.Empty);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("쪽지 저장이 실패하였습니다.");
            }
        }

        /// <summary>
        /// 대화 이력보내기시 이름 변경
        /// [대화방이름]_인원수_생성일시
        /// </summary>
        /// <returns></returns>
        private string SetDocumentName()
        {
            // Builds "{RoomName}_{ChatterCount}_{CreateDate}" from roomInfo. For example, a room
            // named Study with 3 chatters gives "Study_3_" followed by its creation date text. It
            // depends on a selection having set roomInfo.
            string Name = "";
            Name = string.Format("{0}_{1}_{2}", this.roomInfo.RoomName, this.roomInfo.ChatterCount, this.roomInfo.CreateDate);
            return Name;
        }

        private void SearchBar_SearchRequest(object sender, EventArgs e)
        {
            // Taking the dates and clearing the list makes CurrentCount zero, so the new request
            // starts at offset 0 and the list holds only this search's results.
            searchStartDate = this.searchBar.SearchStartDate;
            searchEndDate = this.searchBar.SearchEndDate;

            this.lstView.Items.Clear();
            RequestChatRoomHistoryList();

        }

        private void RequestChatRoomHistoryList()
        {
            bool Result = true;

            // With no search text, the request goes out with search type NONE and an empty string.
            // The date range is sent either way.
            if (String.IsNullOrEmpty(this.SearchText))
            {
                Result = false;
            }
            // 서버송신
            unchecked
            {
                // Asks from the offset of the rows already listed for one screenful plus 5 rows.
                // Rows already in the list are skipped in ChatRoomHistoryLIstCallback.
                ChattingActionHandler.CallChatRoomHistoryList(this, this.ChatRoomHistoryLIstCallback,
                                                                this.CurrentCount,
                                                                this.ShownCount + 5,
                                                                ChatHistoryTypes.Unknown,
                                                                ChatHistorySortOrder.Newest,
                                                                this.searchStartDate, this.searchEndDate,
                                                                Result ? UnifiedBoxUtils.getSearchType(this.SelectedSearchType) : MessageSearchType.NONE,
                                                                Result ? this.SearchText : ""

                    );
            }
        }

        private void SearchBar_DeleteRequest(object sender, EventArgs e)
        {
            // 상세 대화내역 숨김
            isDetailChatView = false;

            // The sender's Tag picks the mode. Any other DeleteType only hides the detail view.
            if ((DeleteType)((ImageTextButton)sender).Tag == DeleteType.SelectedAll)
            {
                AllDelete();
            }
            else if ((DeleteType)((ImageTextButton)sender).Tag == DeleteType.Selected)
            {
                SelectedDelete();
            }
        }

        private void AllDelete()
        {
            if (MessageBox.Show("대화내역 전체 항목을 삭제하시겠습니까?", "",
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Delete-all sends an empty room id list. ChatRoomDeleteCallback answers an empty
                // returned list by clearing every row.
                List<String> roomIdLists = new List<string>();
                ChatRoomDeleteRequest(roomIdLists);
            }
        }

        private void SelectedDelete()
        {
            // Only rows whose Tag is a HistoryChatRoomInfo add an id. Ids are room ids alone,
            // without the history id.
            int cnt = lstView.SelectedItems.Count;
            if (cnt == 0)
            {
                MessageBox.Show("삭제할 항목이 없습니다.");
                return;
            }
            if (MessageBox.Show("선택하신 항목을 삭제하시겠습니까?", "",
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                List<String> roomIdLists = new List<string>();
                for (int i = 0; i < cnt; i++)
                {
                    Dorverix.CafeMessenger.Data.Chat.HistoryChatRoomInfo info = lstView.SelectedItems[i].Tag as Dorverix.CafeMessenger.Data.Chat.HistoryChatRoomInfo;
                    if (info != null)
                    {
                        roomIdLists.Add(info.RoomId);
                    }
                }
                ChatRoomDeleteRequest(roomIdLists);
            }
        }

        private void ChatRoomDeleteRequest(List<String> _roomIDs)
        {
           
            ChattingActionHandler.CallChatRoomHistoryDelete(this, this.ChatRoomDeleteCallback, _roomIDs);
        }

        /// <summary>
        /// Runs when a delete request completes. Row removal is posted to the list's thread, and
        /// the confirmation box and button update follow right after posting.
        /// </summary>
        private void ChatRoomDeleteCallback(List<String> roomIdLists)
        {
            if (roomIdLists.Count > 0)
            {
                this.lstView.BeginInvoke(new MethodInvoker(delegate
                {
                    foreach (String roomID in roomIdLists)
                    {
                        // For each returned id, only the first row with that RoomId is removed, so
                        // one row goes per id.
                        var roomItem = lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => (i.Tag as Data.Chat.HistoryChatRoomInfo).RoomId == roomID);
                        this.lstView.Items.Remove(roomItem);
                    }
                }));
            }
            else
            {
                this.lstView.BeginInvoke(new MethodInvoker(delegate
                {
                    this.lstView.Items.Clear();
                }));
            }
            MessageBox.Show("대화 이력 삭제가 완료 되었습니다.");
            ChatRoomListCountChanged();
        }

        /// <summary>
        /// 모두 체크 완료
        /// </summary>
        private void ChatRoomListCountChanged()
        {
            // May be reached from callbacks off the UI thread, so it re-enters itself through
            // Invoke before touching the buttons.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(ChatRoomListCountChanged));
                return;
            }

            // Both delete buttons are enabled only while the list has at least one row.
            searchBar.BtnSelDel.Enabled = searchBar.BtnAllDel.Enabled = lstView.Items.Count > 0;
        }

        internal override void SelectedUnifiedBoxPage(UnifiedBoxPages selectedPage)
        {
            this.lstView.Focus();
            // Requests rows only when fewer are loaded than the list shows. For example, a first
            // visit with 0 rows triggers a load, while an already filled list is left as is.
            if (this.lstView.Items.Count < this.lstView.ShownCount)
            {
                this.RequestChatRoomHistoryList();
            }
        }

        /// <summary>
        /// chatroomlist List Update
        /// </summary>
        /// <param name="e"></param>
        private void ChatRoomHistoryLIstCallback(ChatRoomHistoryListEventArgs e)
        {
            try
            {
                // The incoming page is merged on the list's thread. A failure while posting is
                // logged with the response's ResultCode.
                this.lstView.BeginInvoke(new Action(() => { 
                    // Keys are RoomId followed directly by HistoryId, so one room can appear once
                    // per history entry. Rows already listed are skipped, so a page that overlaps
                    // loaded rows adds only new ones.
                    Dictionary<string, HistoryChatRoomInfo> aCollection = new Dictionary<string,HistoryChatRoomInfo>();

                    foreach (ListViewItem info in this.lstView.Items)
                    {
                        HistoryChatRoomInfo aEvent = info.Tag as HistoryChatRoomInfo;
                        if (aEvent != null)
                        {
                            aCollection.Add(string.Format("{0}{1}", aEvent.RoomId, aEvent.HistoryId), aEvent);
                        }
                    }            

                    ListViewItem item_ = null;
                    foreach (HistoryChatRoomInfo li in e.HistoryRoomList)
                    {
                        // 중복 체크
                        if (!aCollection.ContainsKey(string.Format("{0}{1}", li.RoomId, li.HistoryId)))
                        {
                            // Subitems follow the InitializeColumnHeader column order. The Tag
                            // keeps the HistoryChatRoomInfo used by selection, deletion and this
                            // duplicate check.
                            item_ = new ListViewItem(new string[] {
                    li.RoomName,
                    li.CreateDate
                }, 0)
                            {
                                Tag = li
                            };
                            this.lstView.Items.Add(item_);
                        }
                    }

                    this.ChatRoomListCountChanged();
                 }));
            }
            catch (Exception ex)
            {
                LogUtil.DLog.ERROR("[ChatHistoryBoxControl.ChatRoomHistorylistCallback] Chat Item Add Fail!! ResCode:{0} Ex:{1}", e.ResultCode, ex);
            }
        }

        private void ChatListSelectedIndexChanged(Object sender, EventArgs e)
        {
            // Reset on every selection change so a previous room's value never feeds a scroll-up
            // request.
            _firstChatMsgSequence = 0;

            // 아이디 단위로만 상세 내역이 보임.
            if (this.lstView.SelectedItems.Count == 1)
            {
                // Exactly one selected row shows the detail view; no rows or several rows hide and
                // clear it.
                this.isDetailChatView = true;

                this.chatDetailView.Clear();
                // The Tag copied here is what DetailView_ToUpScrolled and ChatDetailViewHandler
                // read later, so it is set before any message request.
                this.chatDetailView.Tag = this.lstView.SelectedItems[0].Tag;

                roomInfo = this.lstView.SelectedItems[0].Tag as HistoryChatRoomInfo;

                if (roomInfo != null)
                {
                    // Paging starts at the room's last message sequence and asks backwards (Desc)
                    // for as many messages as the list shows.
                    _firstChatMsgSequence = roomInfo.LastChatSequence;

                    // 필요한데이터 가져오기
                    ChattingActionHandler.CallChatList(
                        this,
                        ChatDetailViewHandler,
                        roomInfo.RoomId,
                        roomInfo.HistoryId,
                        this._firstChatMsgSequence,
                        this.lstView.ShownCount,
                        ChatListDirection.Desc
                    );
                }
            }
            else
            {
                this.isDetailChatView = false;

                this.chatDetailView.Tag = null;
                this.chatDetailView.Clear();
            }
        }


        /// <summary>
        /// Runs when a page of messages arrives. Each ChatData is converted to a ChatModel and
        /// added on the WPF view's thread.
        /// </summary>
        private void ChatDetailViewHandler(ChatListEventArgs e)
        {
            // WPF ListBox.Add
            this.chatDetailView.Dispatcher.BeginInvoke(new MethodInvoker(() =>
            {
                foreach (ChatData data in e.ChatList)
                {
                    ChatModel chatModel = ChatConverter.ChatDataToChatModel(data, true);
                    
                    // Messages at or below the anchor move it down and are added with true; newer
                    // ones are added with false. For example, with the anchor at 120 and messages
                    // 120 down to 101 arriving, the anchor ends at 101, and the next scroll-up
                    // asks from 101.
                    if (data.chatSequence <= _firstChatMsgSequence)
                    {
                        _firstChatMsgSequence = data.chatSequence;
                        chatDetailView.AddChatModel(true, chatModel);
                    }
                    else
                    {
                        chatDetailView.AddChatModel(false, chatModel);
                    }


                    HistoryChatRoomInfo historyRoomInfo = this.chatDetailView.Tag as HistoryChatRoomInfo;
                                        
                    // Scrolls to the end when the added message is the room's last one, whose
                    // sequence the first request started from.
                    if ( historyRoomInfo != null && historyRoomInfo.LastChatSequence == chatModel.Sequence)
                    {
                        chatDetailView.ScrollToEnd();
                    }
                }
            }));
        }

        private void List_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // Column headers, subitems and items all fall back to default painting.
            e.DrawDefault = true;
        }

        private void List_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void List_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// ListView Scroll 하단에 닿을 시 해당 호출.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChatRoomListScrollChanged(object sender, ScrollEventArgs e)
        {
            // Only vertical scrolling matters; horizontal scroll events are ignored.
            if (e.ScrollOrientation != ScrollOrientation.VerticalScroll)
            {
                return;
            }

            LogUtil.DLog.DEBUG("[ChatHistoryBoxControl.ChatRoomListScrollChanged] -- Type:{0} NewVal {1} : OldVal {2}  MinVal: {3}, MaxVal: {4}, ViewCount:{5}, {6}", e.Type, e.NewValue, e.OldValue, lstView.VScrollMin, lstView.VScrollMax, lstView.ShownCount, lstView.VScrollMax - lstView.ShownCount);

            switch (e.Type)
            {
                case ScrollEventType.EndScroll:
                    break;
                case ScrollEventType.First:
                    break;
                case ScrollEventType.LargeDecrement:
                    break;
                case ScrollEventType.LargeIncrement:
                    break;
                case ScrollEventType.Last:
                    // Reaching the last scroll position loads the next page at offset
                    // CurrentCount. Every other scroll type is ignored.
                    RequestChatRoomHistoryList();
                    break;
                case ScrollEventType.SmallDecrement:
                    break;
                case ScrollEventType.SmallIncrement:
                    break;
                case ScrollEventType.ThumbPosition:
                    break;
                case ScrollEventType.ThumbTrack:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 따로 지워야하나 이후 배경 Image가 나왔을 때, 추후 Multi Control 지원할 때, 바뀔 예정이라 우선 보류 조치 함.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LstView_SizeChanged(object sender, EventArgs e)
        {
            //  lstview에 listview의 배경사이즈만큼 이미지 그림
            if (lstView.Width == 0 || lstView.Height == 0)
                return;

            Image resImage = Localizer.Active.GetImage("bg_chat");

            Bitmap resultImage = new Bitmap(lstView.Width, lstView.Height);

            using (Graphics graphics = Graphics.FromImage(resultImage))
            {
                SolidBrush backBrash = new SolidBrush(Color.White);

                graphics.FillRectangle(backBrash, 0, 0, lstView.Width, lstView.Height);

                graphics.DrawImage(resImage, lstView.Width - resImage.Width - 100, lstView.Height - resImage.Height - 100);
            }

            lstView.BackgroundImage = resultImage;
        }
    }
}
