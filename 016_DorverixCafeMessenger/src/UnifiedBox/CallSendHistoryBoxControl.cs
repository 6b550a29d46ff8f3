/*
 * A WinForms control that lists call-history records of one call type (outbound, inbound, missed
 * or all) under a search bar. SelectedUnifiedBoxPage sets the call type, which clears the rows and
 * rebuilds the columns when the type changes, and then asks SystemLoader.CafeCommand for rows.
 * Results come back through callbacks that use BeginInvoke to reach the list's thread, and those
 * callbacks skip any callSeq already shown. Scrolling to the end asks for the next page, starting
 * at the current row count. The search bar's search and delete buttons filter the list and ask for
 * deletes over the searched dates, and OnListCountChanged enables the delete buttons only while
 * rows exist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger.UnifiedBox
{
    public class CallSendHistoryBoxControl : UnifiedBoxControlBase
    {
        /// <summary>
        /// Copied from the search bar on every search, but it only takes effect when searchText is
        /// not blank.
        /// </summary>
        private UnifiedBoxSearchType selectedSearchType;
        private SearchRange selectedperiod;
        /// <summary>
        /// Starts as OutBound. If the first page chosen is SendCall, the setter sees no change, so
        /// its clear-and-rebuild step does not run for that first switch.
        /// </summary>
        private CallType _callHistotyType = CallType.OutBound;

        private IContainer components;
        private ScrollListView lstView;

        public event EventHandler CallDeleteRequested;

        public event EventHandler<MouseEventArgs> ListViewDoubleClick;

        /// <summary>
        /// Number of rows loaded so far. The scroll handler uses it as the offset for the next
        /// page.
        /// </summary>
        public int CurrentCount
        {
            get
            {
                return lstView.Items.Count;
            }
        }

        /// <summary>Rows asked for per page: the visible rows and five more.</summary>
        private int UpdateItemCount { get { return ShownCount + 5; } }

        /// <summary>
        /// Number of rows the list can show at its current height, as reported by ScrollListView.
        /// </summary>
        public int ShownCount
        {
            get
            {
                return lstView.ShownCount;
            }
        }


        /// <summary>
        /// Null until the first search. A null or whitespace-only value means the request carries
        /// no text filter.
        /// </summary>
        private string searchText
        {
            get;
            set;
        }

        /// <summary>
        /// Taken from the search bar in the constructor and on each search. These two dates bound
        /// both the list query and the delete request, so the rows shown and the rows deleted cover
        /// the same range.
        /// </summary>
        private DateTime searchStartDate;
        private DateTime searchEndDate;

        public SearchRange SelectedPeriod
        {
            get { return selectedperiod; }
            private set { selectedperiod = value; }
        }

        public UnifiedBoxSearchType SelectedSearchType
        {
            get { return selectedSearchType; }
            private set { selectedSearchType = value; }
        }

        /// <summary>
        /// The setter acts only when the type actually changes. It then drops every row of the old
        /// type, updates the delete buttons and rebuilds the columns before any new request is
        /// made.
        /// </summary>
        public CallType CallHistoryType
        {
            get { return _callHistotyType; }
            private set
            {
                if (_callHistotyType != value)
                {
                    _callHistotyType = value;
                    lstView.Items.Clear();
                    OnListCountChanged();
                    InitializeColumnHeader();
                }
            }
        }

        /// <summary>
        /// Creates and sets up the list, then builds a search bar with three search types. The
        /// bar's two calendars and its sub-type list are added to this control and brought to the
        /// front, so they draw above the docked list.
        /// </summary>
        public CallSendHistoryBoxControl()
        {
            InitializeComponent();
            this.SuspendLayout();
            lstView.OwnerDraw = true;
            lstView.View = View.Details;
            lstView.Visible = true;
            lstView.MultiSelect = true;
            lstView.FullRowSelect = true;
            lstView.BackColor = Color.White;
            lstView.ScrollChanged += ListScrollChanged;
            lstView.DrawItem += List_DrawItem;
            lstView.DrawSubItem += List_DrawSubItem;
            lstView.DrawColumnHeader += List_DrawColumnHeader;
            lstView.MouseDoubleClick += ListView_MouseDoubleClick;
          
            var searchTypes = new List<ComboBoxValue<UnifiedBoxSearchType>>();
            searchTypes.Add(new ComboBoxValue<UnifiedBoxSearchType>("수신자", UnifiedBoxSearchType.ReceverName));
            searchTypes.Add(new ComboBoxValue<UnifiedBoxSearchType>("메모", UnifiedBoxSearchType.Memo));
            searchTypes.Add(new ComboBoxValue<UnifiedBoxSearchType>("전화번호", UnifiedBoxSearchType.PhoneNumber));
            searchBar = new UnifiedBoxSearchBar(searchTypes);
            searchBar.Dock = DockStyle.Top;
            searchBar.Location = new Point(0, 29);
            searchBar.Name = "unifiedBoxSearchBar1";
            searchBar.Margin = new Padding(0);
            searchBar.Size = searchBar.MainSearchBar.Size;
            searchBar.TabIndex = 9;
            this.Controls.Add(searchBar);
            this.Controls.Add(searchBar.MonthCalendarSDate);
            this.Controls.Add(searchBar.MonthCalendarEDate);
            this.Controls.Add(searchBar.SubSearchTypes);
            searchBar.MonthCalendarSDate.BringToFront();
            searchBar.MonthCalendarEDate.BringToFront();
            searchBar.SubSearchTypes.BringToFront();
            searchBar.SearchRequest += SearchBar_SearchRequest;
            searchBar.DeleteRequest += SearchBar_DeleteRequest;
            // Seeds the date range from the bar's defaults, so a page request made before any
            // search still has valid dates.
            searchStartDate = searchBar.SearchStartDate;
            searchEndDate = searchBar.SearchEndDate;
           
            this.ResumeLayout();
        }


        /// <summary>
        /// Snapshots every search setting from the bar, then checks the range. Dates are compared
        /// as yyyyMMdd integers, so the time of day is ignored: a start later in the day than the
        /// end on the same date still passes.
        /// </summary>
        private void SearchBar_SearchRequest(object sender, EventArgs e)
        {
            searchStartDate  = searchBar.SearchStartDate;
            searchEndDate = searchBar.SearchEndDate;
            SelectedSearchType = searchBar.SearchType;
            searchText = searchBar.SearchText;

            if (Convert.ToInt32(searchStartDate.ToString("yyyyMMdd")) > Convert.ToInt32(searchEndDate.ToString("yyyyMMdd")))
            {
                MessageBox.Show("조회기간을 잘못 선택하였습니다. ");
                return;
            }
            // The list is cleared first, so the append callback starts from an empty list at
            // offset 0.
            lstView.Items.Clear();
            RequestCallHistoryList(0);
        }

     

        /// <summary>
        /// The sender is the button that was clicked, and its Tag holds a DeleteType. Any Tag other
        /// than All or Select does nothing.
        /// </summary>
        private void SearchBar_DeleteRequest(object sender, EventArgs e)
        {
            if ((DeleteType)((ImageTextButton)sender).Tag == DeleteType.All)
            {
                AllDelete();
            }
            else if ((DeleteType)((ImageTextButton)sender).Tag == DeleteType.Select)
            {
                SelectedDelete();
            }
        }
        /// <summary>
        /// After the user confirms, sends an All delete for the current call type with an empty
        /// sequence string. The server gets the searched date range.
        /// </summary>
        private void AllDelete()
        {
            if (MessageBox.Show("통화 이력을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                CallDeleteRequest(CallHistoryType, DeleteType.All, "");
            }
        }

        /// <summary>
        /// Shows a message and stops if nothing is selected. Otherwise it joins the selected rows'
        /// callSeq values with commas after confirmation: rows with sequences 11, 12 and 15 give
        /// "11,12,15". The comma is left off by position, so the last selected row adds none.
        /// </summary>
        private void SelectedDelete()
        {
            var selcCount = lstView.SelectedItems.Count;
            if (selcCount == 0)
            {
                MessageBox.Show("삭제할 항목이 없습니다.");
                return;
            }
            if (MessageBox.Show("선택하신 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                var delItemSeqs = "";
                for (int i = 0; i < selcCount; i++)
                {
                    var item = lstView.SelectedItems[i];
                    var callData = item.Tag as CallData;
                    if (callData == null)
                    {
                        LogUtil.DLog.ERROR("[RecvMessageBoxControl.SelectedDelete] 받은 메시지 선택 삭제시 일치하는 ListViewItem 없음");
                        continue;
                    }
                    if (i == selcCount - 1)
                    {
                        delItemSeqs += callData.callSeq;
                    }
                    else
                    {
                        delItemSeqs += callData.callSeq + ",";
                    }
                }
                CallDeleteRequest(CallHistoryType, DeleteType.Select, delItemSeqs);
            }
        }

        /// <summary>
        /// Passes the request to CafeCommand.DeleteCall, with the CallDeleteEventArgs overload
        /// below as the completion callback.
        /// </summary>
        private void CallDeleteRequest(CallType _callType, DeleteType _delType, string _callSeq)
        {
            // The delete range is the searched dates, the ones the list shows.
            var startDate = searchStartDate;
            var endDate = searchEndDate;
            SystemLoader.CafeCommand.DeleteCall(this, CallDeleteRequest, _callType, _delType, startDate, endDate, _callSeq);
        }

        /// <summary>
        /// Updates the list first, then raises CallDeleteRequested with the delete event args
        /// passed as the sender.
        /// </summary>
        private void CallDeleteRequest(CallDeleteEventArgs e)
        {
            CallDeleteCompleted(e);
            if (CallDeleteRequested != null)
                CallDeleteRequested(e, EventArgs.Empty);
        }

        /// <summary>
        /// An All delete clears every row. Otherwise each entry in e.Items is parsed as a long and
        /// matched against the callSeq in each row's Tag, and the matching row is removed. The list
        /// changes are queued onto its thread with BeginInvoke.
        /// </summary>
        public void CallDeleteCompleted(CallDeleteEventArgs e)
        {
            if (e.DeleteType == DeleteType.All)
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
                    foreach (var callSeq in e.Items)
                    {
                        var item = lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => ((CallData)i.Tag).callSeq == Convert.ToInt64(callSeq));
                        lstView.Items.Remove(item);
                    }
                }));
            }
            OnListCountChanged();
        }
   
        /// <summary>
        /// A text filter is sent only when searchText has non-blank content. isItemTopAdd selects
        /// the callback that inserts at the top instead of appending. Each request asks for
        /// UpdateItemCount rows starting at curCount: with 20 visible rows it asks for 25.
        /// </summary>
        private void RequestCallHistoryList(int curCount = 0, bool isItemTopAdd = false)
        {
            bool isSearch = true;
            if (searchText == null || searchText.ToString().Trim() == "")
                isSearch = false;
            var callback = new Action<CallListEventArgs>(GetCallListCompletedCallback);
            if (isItemTopAdd)
                callback = new Action<CallListEventArgs>(GetCallListTopAddCallback);
            SystemLoader.CafeCommand.GetCallList(this, callback, CallHistoryType, ReadMode.None, searchStartDate, searchEndDate, curCount, UpdateItemCount, isSearch ? UnifiedBoxUtils.getSearchType(SelectedSearchType) : MessageSearchType.NONE, isSearch ? searchText : "");

        }

        /// <summary>
        /// Builds a lookup of the callSeq values already shown, then appends only unseen calls in
        /// the order the server sent them. A repeated or overlapping page therefore adds no
        /// duplicate rows.
        /// </summary>
        private void GetCallListCompletedCallback(CallListEventArgs e)
        {
            try
            {
                lstView.BeginInvoke(new Action(() =>
                {
                    Dictionary<long, CallData> targetItemSeqs = new Dictionary<long, CallData>();
                    foreach (ListViewItem item in lstView.Items)
                    {
                        var call = item.Tag as CallData;
                        if (call != null)
                        {
                            targetItemSeqs.Add(call.callSeq, call);
                        }
                    }

                    ListViewItem cListViewItem = null;
                    foreach (var call in e.CallList)
                    {
                        if (!targetItemSeqs.ContainsKey(call.callSeq))
                        {
                            cListViewItem = ConvertListViewItem(call);
                            if (cListViewItem != null)
                            {
                                cListViewItem.Tag = call;
                                lstView.Items.Add(cListViewItem);
                            }
                        }
                    }

                    OnListCountChanged();
                }));
            }
            catch (Exception ex)
            {
                LogUtil.ERROR("[CallSendHistoryBoxControl.GetCallListCompletedCallback] Ex:{0}", ex);
            }
        }
        /// <summary>
        /// 콤비네이션 5 서버에서 item이 0개로 들어오더라도 최대갯수를 이전과 동일하게 리턴한다. 
        /// 그래서 0번째에 item 더할 경우. invoke를 실행하고 이미 값이 있으면 실행을 안하게 하여 무한루프 방지해야됨
        /// </summary>
        /// <param name="e"></param>
        private void GetCallListTopAddCallback(CallListEventArgs e)
        {
            // Uses the same callSeq lookup as the append callback, but inserts new rows at the
            // top.
            try
            {
                lstView.BeginInvoke(new Action(() =>
                {
                    Dictionary<long, CallData> targetItemSeqs = new Dictionary<long, CallData>();
                    foreach (ListViewItem item in lstView.Items)
                    {
                        var call = item.Tag as CallData;
                        if (call != null)
                        {
                            targetItemSeqs.Add(call.callSeq, call);
                        }
                    }

                    ListViewItem cListViewItem = null;

                    // Walks the results from last to first and inserts each at index 0, which
                    // keeps the server's order. For results A, B, C it inserts C, then B, then A,
                    // leaving A, B, C above the existing rows.
                    for (int i = e.CallList.Count - 1; i >= 0; i-- )
                    {
                        var call = e.CallList[i];
                        if (!targetItemSeqs.ContainsKey(call.callSeq))
                        {
                            cListViewItem = ConvertListViewItem(call);
                            if (cListViewItem != null)
                            {
                                cListViewItem.Tag = call;
                                lstView.Items.Insert(0, cListViewItem);
                            }
                        }
                    }

                    OnListCountChanged();
                }));
            }
            catch (Exception ex)
            {
                LogUtil.ERROR("[CallSendHistoryBoxControl.GetCallListTopAddCallback] Ex:{0}", ex);
            }
        }



        /// <summary>
        /// The five strings must follow the column order set in InitializeColumnHeader: name,
        /// phone, date, duration, memo. Memo is the fifth column, which CallMemoModifyCompleted
        /// finds by the column name "memo". The 0 is the row's image index.
        /// </summary>
        private ListViewItem ConvertListViewItem(CallData call)
        {
            return new ListViewItem(new String[]
            {
               call.userName,
               call.phoneNumber,
               CoreUtils.GetDateTime(call.date, CoreUtils.Locale.KR, CoreUtils.TimeView.Simple7),
               call.duration,
               call.memo
            }, 0);
        }

        /// <summary>
        /// Toggles the sort direction and sorts by the clicked column. When the list is unsorted,
        /// the first click sorts descending.
        /// </summary>
        private void List_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (lstView.Sorting == SortOrder.Ascending || lstView.Sorting == SortOrder.None)
            {
                lstView.ListViewItemSorter = new UnifiedBoxListviewItemComparer(e.Column, "desc");
                lstView.Sorting = SortOrder.Descending;
                lstView.Columns[e.Column].Text = lstView.Columns[e.Column].Text;
            }
            else
            {
                lstView.ListViewItemSorter = new UnifiedBoxListviewItemComparer(e.Column, "asc");
                lstView.Sorting = SortOrder.Ascending;
                lstView.Columns[e.Column].Text = lstView.Columns[e.Column].Text;
            }
            lstView.Sort();
        }

        /// <summary>
        /// Passes the double-click on to subscribers with the original sender and mouse args.
        /// </summary>
        private void ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ListViewDoubleClick != null)
                ListViewDoubleClick(sender, e);
        }

        /// <summary>
        /// Finds each row whose CallData has the edited callSeq and updates both the memo cell and
        /// the CallData in its Tag, so later reads of the Tag see the new memo.
        /// </summary>
        public void CallMemoModifyCompleted(CallMemoModifyEventArgs e)
        {
            try
            {
                lstView.BeginInvoke(new Action(() =>
                {
                    foreach (ListViewItem item in lstView.Items)
                    {
                        CallData call = item.Tag as CallData;
                        if (e.CallSeq == call.callSeq)
                        {
                            item.SubItems[lstView.Columns["memo"].Index].Text = e.Memo;
                            call.memo = e.Memo;
                            item.Tag = call;
                        }
                    }

                }));
            }
            catch (Exception ex)
            {
                LogUtil.DLog.DEBUG("[CallSendHistoryBoxControl.CallMemoModifyCompleted] -- {0}", ex.ToString());
            }
        }

      
        /// <summary>
        /// Builds five columns in a fixed order. Their names (targetName, targetTel, date,
        /// duration, memo) are the keys used to look columns up. The widths add to
        /// 200+100+180+80+100 = 660 pixels, wider than the control's initial 639.
        /// </summary>
        internal override void InitializeColumnHeader()
        {
            lstView.Columns.Clear();
            int displayIndex = 0;
            ColumnHeader header = new ColumnHeader();
            header.Name = "targetName";
            header.Text = "수신자";
            header.Width = 200;
            header.TextAlign = HorizontalAlignment.Left;
            header.DisplayIndex = displayIndex++;
            lstView.Columns.Add(header);

            header = new ColumnHeader();
            header.Name = "targetTel";
            header.Text = "전화번호";
            header.Width = 100;
            header.TextAlign = HorizontalAlignment.Center;
            header.DisplayIndex = displayIndex++;
            lstView.Columns.Add(header);

            header = new ColumnHeader();
            header.Name = "date";
            header.Text = "날짜";
            header.Width = 180;
            header.TextAlign = HorizontalAlignment.Right;
            header.DisplayIndex = displayIndex++;
            lstView.Columns.Add(header);

            header = new ColumnHeader();
            header.Name = "duration";
            header.Text = "통화시간";
            header.Width = 80;
            header.TextAlign = HorizontalAlignment.Right;
            header.DisplayIndex = displayIndex++;
            lstView.Columns.Add(header);

            header = new ColumnHeader();
            header.Name = "memo";
            header.Text = "메모";
            header.Width = 100;
            header.TextAlign = HorizontalAlignment.Left;
            header.DisplayIndex = displayIndex++;
            lstView.Columns.Add(header);
        }
        /// <summary>
        /// Maps the page to a call type; an unknown page falls back to All. It then asks for rows
        /// from offset 0 through the top-insert callback. When the type has not changed, the
        /// existing rows stay and only unseen calls are added above them.
        /// </summary>
        internal override void SelectedUnifiedBoxPage(UnifiedBoxPages selectedPage)
        {
            switch (selectedPage)
            {
                case UnifiedBoxPages.MissedCall:
                   CallHistoryType = CallType.Missed;
                    break;
                case UnifiedBoxPages.RecvCall:
                   CallHistoryType = CallType.InBound;
                    break;
                case UnifiedBoxPages.SendCall:
                   CallHistoryType = CallType.OutBound;
                    break;
                case UnifiedBoxPages.AllCall:
                default:
                   CallHistoryType = CallType.All;
                    break;
            }
            RequestCallHistoryList(0, true);
        }


        #region list method
        /// <summary>
        /// Ignores horizontal scrolling. A Last scroll event means the user reached the bottom, so
        /// the next page is requested from the current count: with 25 rows loaded, the offset is
        /// 25.
        /// </summary>
        private void ListScrollChanged(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                return;

            LogUtil.DLog.DEBUG("[CallHistoryBox.ListSctollChanged] -- Type:{0} NewVal {1} : OldVal {2}  MinVal: {3}, MaxVal: {4}, ViewCount:{5}, {6}",
                                e.Type, e.NewValue, e.OldValue, lstView.VScrollMin, lstView.VScrollMax, lstView.ShownCount, lstView.VScrollMax - lstView.ShownCount);

          
            if (e.Type == ScrollEventType.Last)
            {
                RequestCallHistoryList(CurrentCount);
            }
        }


        /// <summary>
        /// Runs itself again on the UI thread through a blocking Invoke when called from another
        /// thread. Both delete buttons are enabled exactly when the list has at least one row.
        /// </summary>
        private void OnListCountChanged()
        {
            if (this.InvokeRequired)
            {
                Invoke(new MethodInvoker(OnListCountChanged));
                return;
            }
            searchBar.BtnSelDel.Enabled = searchBar.BtnAllDel.Enabled = lstView.Items.Count > 0;
        }

        #endregion
        #region ListOwnerDrawing Method
        /// <summary>
        /// OwnerDraw is on, but this handler and the two below ask the system to draw the headers,
        /// items and subitems in the default way.
        /// </summary>
        private void List_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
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
        /// Returns at once for zero width or height, since a Bitmap cannot have a zero dimension.
        /// Otherwise it fills a list-sized white bitmap and draws the "bg_call" image 100 pixels in
        /// from the right and bottom edges.
        /// </summary>
        private void LstView_SizeChanged(object sender, EventArgs e)
        {
            if (lstView.Width == 0 || lstView.Height == 0)
                return;

            Image backgroundImage = Localizer.Active.GetImage("bg_call");

            Bitmap bg = new Bitmap(lstView.Width, lstView.Height);
            using (Graphics g = Graphics.FromImage(bg))
            {
                var sBrush = new SolidBrush(Color.White);
                g.FillRectangle(sBrush, 0, 0, lstView.Width, lstView.Height);
                g.DrawImage(backgroundImage, lstView.Width - backgroundImage.Width - 100, lstView.Height - backgroundImage.Height - 100);
            }
            lstView.BackgroundImage = bg;
        }

        #endregion

        /// <summary>
        /// Disposes the components container when disposing, then lets the base class release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the list and docks it to fill the control, with 24-pixel rows and grid lines.
        /// The constructor runs after this method and sets some of the same list properties again.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstView = new ScrollListView();
            this.SuspendLayout();
            // 
            // lstView
            // 
            this.lstView.BackColor = Color.White;
            this.lstView.BorderStyle = BorderStyle.None;
            this.lstView.Dock = DockStyle.Fill;
            this.lstView.FullRowSelect = true;
            this.lstView.GridLines = true;
            this.lstView.GridLinesColor = Color.Empty;
            this.lstView.ItemHeight = 24;
            this.lstView.Location = new Point(0, 0);
            this.lstView.Name = "lstView";
            this.lstView.OwnerGridLineColor = false;
            this.lstView.Size = new Size(639, 429);
            this.lstView.TabIndex = 4;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = View.Details;
            // 
            // CallSendHistoryBoxControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.lstView);
            this.DoubleBuffered = true;
            this.Name = "CallSendHistoryBoxControl";
            this.Size = new Size(639, 429);
            this.ResumeLayout(false);
        }
    }
}
