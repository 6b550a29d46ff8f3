/*
 * Shows a call history list for one call type and handles searching, paging, deleting, marking
 * calls as read and updating memos. A search bar supplies the date range, search type and text.
 * Searching, choosing a page and scrolling to the end all call RequestCallHistoryList. Its server
 * callbacks switch to the list's UI thread and add only rows whose callSeq is not already listed,
 * either appended at the end or inserted at the top. Each row's Tag holds its CallData, which the
 * delete, read and memo handlers use to find rows; unread rows are tinted and counted in
 * unReadCount until a single-row or mark-all read request completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.JsonSerializableData;
using System.Collections.Concurrent;

namespace Dorverix.CafeMessenger.UnifiedBox
{
    public class CallMissedHistoryBoxControl : UnifiedBoxControlBase
    {
        #region Events
        public event EventHandler CallDeleteRequested;
        public event EventHandler<MouseEventArgs> ListViewDoubleClick;
        #endregion

        #region Properties
        /// <summary>
        /// Counts every row now held by the list. ListScrollChanged uses this as the server offset
        /// for the next page.
        /// </summary>
        public int CurrentCount
        {
            get
            {
                return lstView.Items.Count;
            }
        }

        /// <summary>
        /// Reports the list's ShownCount. RequestCallHistoryList asks for this many rows plus 5 per
        /// page.
        /// </summary>
        public int ShownCount
        {
            get
            {
                return lstView.ShownCount;
            }
        }

        public SearchRange SelectedPeriod { get; private set; }
        public UnifiedBoxSearchType SelectedSearchType { get; private set; }
        /// <summary>
        /// Changing the type drops the rows of the old type, updates the delete buttons and
        /// rebuilds the columns. Setting the current value again does nothing, so the rows already
        /// listed are kept.
        /// </summary>
        public CallType CallHistoryType
        {
            get
            {
                return _callHistotyType;
            }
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
        /// Holds the text from the last accepted search. RequestCallHistoryList filters by it only
        /// when it is not blank.
        /// </summary>
        string searchText { get; set; }

        #endregion

        #region Private Fields
        /// <summary>
        /// Starts as Missed, so choosing the missed-call page first leaves the list and columns
        /// untouched by the setter.
        /// </summary>
        CallType _callHistotyType = CallType.Missed;

        /// <summary>
        /// These hold the range of the last accepted search, not what the bar shows now. Both the
        /// list requests and the delete requests send this range.
        /// </summary>
        DateTime searchStartDate;
        DateTime searchEndDate;

        /// <summary>
        /// Holds the index of the last row handled by LstView_SelectedIndexChanged. -1 means no row
        /// is held, so the next selection is always handled.
        /// </summary>
        int lstIndex = -1;
        /// <summary>
        /// Shared by SelectedDelete and LstView_SelectedIndexChanged, and each of them overwrites
        /// it.
        /// </summary>
        CallData callData;
        /// <summary>
        /// Holds one entry for each single-row read request still in flight, in the order sent.
        /// SetCallCheckCompleted removes one entry for each single-row reply.
        /// </summary>
        ConcurrentQueue<CallData> pendingReadCalls = new ConcurrentQueue<CallData>();

        System.ComponentModel.IContainer components = null;
        ScrollListView lstView;
        #endregion

        /// <summary>
        /// Goes up for each unread row added and down for each single-row read reply. A mark-all
        /// reply sets it to 0, and UnSelectUnifiedBoxPage sends a mark-all request only while it is
        /// above 0.
        /// </summary>
        private int unReadCount = 0;
        private Color unReadColor = Color.FromArgb(102, 183, 239);

        public CallMissedHistoryBoxControl()
        {
            // Must run first, because it creates lstView, which the rest of the constructor wires
            // up.
            InitializeComponent();
            SuspendLayout();

            // Each entry pairs a display label with the UnifiedBoxSearchType that
            // SearchBar_SearchRequest reads back from the bar.
            List<ComboBoxValue<UnifiedBoxSearchType>> searchType = new List<ComboBoxValue<UnifiedBoxSearchType>>();
            searchType.Add(new ComboBoxValue<UnifiedBoxSearchType>("발신자", UnifiedBoxSearchType.SenderName));
            searchType.Add(new ComboBoxValue<UnifiedBoxSearchType>("메모", UnifiedBoxSearchType.Memo));
            searchType.Add(new ComboBoxValue<UnifiedBoxSearchType>("전화번호", UnifiedBoxSearchType.PhoneNumber));

            searchBar = new UnifiedBoxSearchBar(searchType);
            searchBar.Dock = DockStyle.Top;
            searchBar.Location = new System.Drawing.Point(0, 29);
            searchBar.Name = "unifiedBoxSearchBar1";
            searchBar.Margin = new Padding(0);
            searchBar.Size = searchBar.MainSearchBar.Size;
            searchBar.TabIndex = 9;

            // The two calendars and the sub-type list are added to this control, not to the bar.
            // Bringing them to the front lets them draw over the list.
            this.Controls.Add(searchBar);
            this.Controls.Add(searchBar.MonthCalendarSDate);
            this.Controls.Add(searchBar.MonthCalendarEDate);
            this.Controls.Add(searchBar.SubSearchTypes);

            searchBar.MonthCalendarSDate.BringToFront();
            searchBar.MonthCalendarEDate.BringToFront();
            searchBar.SubSearchTypes.BringToFront();
            searchBar.SearchRequest += new EventHandler(SearchBar_SearchRequest);
            searchBar.DeleteRequest += new EventHandler(SearchBar_DeleteRequest);

            // Copying the bar's starting range here means a delete made before any search still
            // has a range to send.
            searchStartDate = searchBar.SearchStartDate;
            searchEndDate = searchBar.SearchEndDate;

            //list view setting
            lstView.OwnerDraw = true;
            lstView.ScrollChanged += new ScrollEventHandler(ListScrollChanged);
            lstView.DrawItem += new DrawListViewItemEventHandler(List_DrawItem);
            lstView.DrawSubItem += new DrawListViewSubItemEventHandler(List_DrawSubItem);
            lstView.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(List_DrawColumnHeader);
            lstView.SelectedIndexChanged += new EventHandler(LstView_SelectedIndexChanged);
            lstView.MouseDoubleClick += new MouseEventHandler(ListView_MouseDoubleClick);

            ResumeLayout();
        }

        /// <summary>
        /// The bar's values are copied into this control first, then checked. A rejected range
        /// therefore still replaces the stored range, type and text.
        /// </summary>
        void SearchBar_SearchRequest(object sender, EventArgs e)
        {
            searchStartDate = searchBar.SearchStartDate;
            searchEndDate = searchBar.SearchEndDate;
            SelectedSearchType = searchBar.SearchType;
            searchText = searchBar.SearchText;

            // Compares the days as yyyyMMdd numbers, so the time of day is ignored. A start of
            // 18:00 and an end of 09:00 on the same day give equal numbers and pass, while a start
            // on a later day gives the larger number and is rejected.
            if (Convert.ToInt32(searchStartDate.ToString("yyyyMMdd")) > Convert.ToInt32(searchEndDate.ToString("yyyyMMdd")))
            {
                MessageBox.Show("조회기간을 잘못 선택하였습니다. ");
                return;
            }

            // Clears the list before the request. The append callback skips rows already listed,
            // so without this the old rows would stay in the new result.
            lstView.Items.Clear();
            RequestCallHistoryList();
        }

        /// <summary>
        /// The button that raised the event carries a DeleteType in its Tag. All and Select each
        /// pick a path, and any other value does nothing.
        /// </summary>
        void SearchBar_DeleteRequest(object sender, EventArgs e)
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

        void AllDelete()
        {
            if (MessageBox.Show("통화 이력을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                CallDeleteRequest(CallHistoryType, DeleteType.All, "");
            }
        }

        /// <summary>
        /// Joins the callSeq of each selected row with commas. Three selected rows with callSeq 11,
        /// 12 and 13 give "11,12,13". A row whose Tag is not CallData is logged and left out.
        /// </summary>
        void SelectedDelete()
        {
            int count = lstView.SelectedItems.Count;

            if (count == 0)
            {
                MessageBox.Show("삭제할 항목이 없습니다.");
                return;
            }

            if (MessageBox.Show("선택하신 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string callSeq = "";

                for (int i = 0; i < count; i++)
                {
                    ListViewItem item = lstView.SelectedItems[i];

                    callData = item.Tag as CallData;

                    if (callData == null)
                    {
                        LogUtil.DLog.ERROR("[RecvMessageBoxControl.SelectedDelete] 받은 메시지 선택 삭제시 일치하는 ListViewItem 없음");
                        continue;
                    }

                    // Only the last row is written without a trailing comma.
                    if (i == count - 1)
                    {
                        callSeq += callData.callSeq;
                    }
                    else
                    {
                        callSeq += callData.callSeq + ",";
                    }
                }

                CallDeleteRequest(CallHistoryType, DeleteType.Select, callSeq);
            }
        }

        /// <summary>
        /// The delete range is the searched dates, the ones the list shows.
        /// </summary>
        void CallDeleteRequest(CallType _callType, DeleteType _delType, string _callSeq)
        {
            // Sends the range of the last search, which is the range the rows on screen came from.
            DateTime beforeDate = searchStartDate;
            DateTime nowDate = searchEndDate;

            // The reply goes to the one-argument overload below. That overload updates the list
            // and then raises CallDeleteRequested.
            SystemLoader.CafeCommand.DeleteCall(this, new Action<CallDeleteEventArgs>(CallDeleteRequest), _callType, _delType, beforeDate, nowDate, _callSeq);
        }

        void CallDeleteRequest(CallDeleteEventArgs e)
        {
            CallDeleteCompleted(e);

            if (CallDeleteRequested != null)
            {
                // The CallDeleteEventArgs is passed as the sender, so subscribers must read the
                // reply from that argument.
                CallDeleteRequested(e, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Public, so a reply can also be applied from outside this control. Row changes are posted
        /// to the list's UI thread with BeginInvoke, and the delete buttons are then updated
        /// through OnListCountChanged.
        /// </summary>
        public void CallDeleteCompleted(CallDeleteEventArgs e)
        {
            if (e.DeleteType == DeleteType.All)
            {
                this.lstView.BeginInvoke(new Action(
                    () =>
                    {
                        this.lstView.Items.Clear();
                    }
                ));

                // After a delete-all, the "missedCall" count in CountInfoManager is set to 0.
                Manager.DataManager.CountInfoManager.AddCount("missedCall", 0);
            }
            else
            {
                this.lstView.BeginInvoke(new Action(
                    () =>
                    {
                        foreach (string callSeq in e.Items)
                        {
                            // Each id in e.Items arrives as a string and is parsed to long to
                            // match CallData.callSeq. If no row has that id, Remove gets null.
                            ListViewItem item = lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => { return ((CallData)i.Tag).callSeq == Convert.ToInt64(callSeq); });
                            lstView.Items.Remove(item);
                        }
                    }
                ));
            }

            OnListCountChanged();
        }

        /// <summary>
        /// curCount is the row offset to start from. isItemTopAdd picks the callback that inserts
        /// rows at the top instead of appending them. With ShownCount 15, a call asks for 20 rows
        /// starting at curCount.
        /// </summary>
        void RequestCallHistoryList(int curCount = 0, bool isItemTopAdd = false)
        {
            bool isSearch = true;

            // A null or blank search text sends MessageSearchType.NONE and an empty string, so the
            // request filters by date range only.
            if (searchText == null || searchText.ToString().Trim() == "")
            {
                isSearch = false;
            }

            Action<CallListEventArgs> callback = new Action<CallListEventArgs>(GetCallListCompletedCallback);
            if (isItemTopAdd)
                callback = new Action<CallListEventArgs>(GetCallListTopAddCallback);

            //전화이력 서버 통신
            SystemLoader.CafeCommand.GetCallList(this, callback,
                                                                            CallHistoryType,
                                                                            ReadMode.All,
                                                                            searchStartDate,
                                                                            searchEndDate,
                                                                            curCount,
                                                                            ShownCount + 5,
                                                                            isSearch ? UnifiedBoxUtils.getSearchType(SelectedSearchType) : MessageSearchType.NONE,
                                                                            isSearch ? searchText : "");
        }

        /// <summary>
        /// Runs on the list's UI thread by way of BeginInvoke. It first collects the callSeq of
        /// every listed row, so a page that overlaps rows already shown adds only the new ones.
        /// </summary>
        void GetCallListCompletedCallback(CallListEventArgs e)
        {
            try {
                this.lstView.BeginInvoke(new Action(
                    () =>
                    {
                        Dictionary<long, CallData> oldResults = new Dictionary<long, CallData>();
                        foreach (ListViewItem item in lstView.Items)
                        {
                            var callData = item.Tag as CallData;

                            if (callData != null)
                            {
                                oldResults.Add(callData.callSeq, callData);
                            }
                        }

                        ListViewItem result = null;
                        foreach (CallData call in e.CallList)
                        {
                            if (!oldResults.ContainsKey(call.callSeq))
                            {
                                result = ConvertListViewItem(call);
                                if (result != null)
                                {
                                    result.Tag = call;

                                    // isRead 0 means unread. Such a row gets the unread color and
                                    // adds one to unReadCount, which UnSelectUnifiedBoxPage checks
                                    // later.
                                    if (call.isRead == 0)
                                    {
                                        result.BackColor = unReadColor;
                                        this.unReadCount += 1;
                                        LogUtil.DLog.INFO(string.Format("[CallMissedHistoryBoxControl.GetCallListCompletedCallback] unReadCount ++,  UnReadCount : {0}", unReadCount));
                                    }

                                    lstView.Items.Add(result);
                                }
                            }
                        }

                        OnListCountChanged();
                    }
                ));
            } catch (Exception ex) {
                LogUtil.ERROR("[CallMissedHistoryBoxControl.GetCallListCompeltedCallback] Ex:{0}", ex);
            }
        }

        /// <summary>
        /// Works like GetCallListCompletedCallback, except that new rows are inserted at index 0.
        /// </summary>
        void GetCallListTopAddCallback(CallListEventArgs e)
        {
            try
            {
                this.lstView.BeginInvoke(new Action(
                    () =>
                    {
                        Dictionary<long, CallData> oldResults = new Dictionary<long, CallData>();
                        foreach (ListViewItem item in lstView.Items)
                        {
                            var callData = item.Tag as CallData;

                            if (callData != null)
                            {
                                oldResults.Add(callData.callSeq, callData);
                            }
                        }

                        ListViewItem result = null;
                        // Walks the reply backwards so that the rows keep the server's order at
                        // the top. For a reply of A, B, C, the inserts are C, then B, then A, so
                        // the list begins A, B, C.
                        for (int i = e.CallList.Count - 1; i >= 0; i--)
                        {
                            CallData call = e.CallList[i];

                            if (!oldResults.ContainsKey(call.callSeq))
                            {
                                result = ConvertListViewItem(call);
                                if (result != null)
                                {
                                    result.Tag = call;

                                    if (call.isRead == 0)
                                    {
                                        result.BackColor = unReadColor;
                                        this.unReadCount += 1;
                                        LogUtil.DLog.INFO(string.Format("[CallMissedHistoryBoxControl.GetCallListTopAddCallback] unReadCount ++,  UnReadCount : {0}", unReadCount));
                                    }

                                    this.lstView.Items.Insert(0, result);
                                }
                            }
                        }

                        OnListCountChanged();
                    }
                ));
            }
            catch (Exception ex)
            {
                LogUtil.ERROR("[CallMissedHistoryBoxControl.GetCallListTopAddCallback] Ex:{0}", ex);
            }
        }
        
        /// <summary>
        /// The six texts follow the column order built by InitializeColumnHeader: sender, number,
        /// pickup user with position, pickup number, date and memo. Image index 0 is set for every
        /// row.
        /// </summary>
        ListViewItem ConvertListViewItem(CallData call)
        {
            return new System.Windows.Forms.ListViewItem(new string[]
            {
                call.userName,
                call.phoneNumber,
                string.Format("{0} {1}",call.pickupUserName,call.pickupUserPosition),
                call.pickupPhoneNumber,
                CoreUtils.GetDateTime(call.date, CoreUtils.Locale.KOREA, CoreUtils.TimeView.YYYYMMDDHHMM),
                call.memo
            }, 0);
        }

        /// <summary>
        /// A first click, or a click after ascending order, sorts that column descending; a click
        /// after descending order sorts it ascending. Each click creates a new comparer for the
        /// clicked column.
        /// </summary>
        void List_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (lstView.Sorting == SortOrder.Ascending || lstView.Sorting == SortOrder.None)
            {
                lstView.ListViewItemSorter = new UnifiedBoxListviewItemComparer(e.Column, "desc");
                lstView.Sorting = SortOrder.Descending;
                lstView.Columns[e.Column].Text = lstView.Columns[e.Column].Text ?? "";
            }
            else
            {
                lstView.ListViewItemSorter = new UnifiedBoxListviewItemComparer(e.Column, "asc");
                lstView.Sorting = SortOrder.Ascending;
                lstView.Columns[e.Column].Text = lstView.Columns[e.Column].Text ?? "";
            }

            lstView.Sort();
        }

        /// <summary>
        /// Deselecting, or a second event for the row already held in lstIndex, resets lstIndex and
        /// returns. Otherwise the focused row is remembered and the first selected row is checked
        /// for unread state.
        /// </summary>
        void LstView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(lstView.FocusedItem == null ||
               lstView.SelectedItems.Count == 0 ||
               lstView.FocusedItem.Index == -1 ||
               lstView.FocusedItem.Index == lstIndex)
            {
                lstIndex = -1;
                return;
            }

            lstIndex = lstView.FocusedItem.Index;

            ListViewItem item = lstView.SelectedItems[0];

            callData = item.Tag as CallData;

            if (callData.isRead == 0) // 미확인
            {
                // The call is queued before the request is sent, so SetCallCheckCompleted can find
                // it when the reply arrives.
                pendingReadCalls.Enqueue(callData);
                SystemLoader.CafeCommand.SetReadMissedCall(this, SetCallCheckCompleted, 0, callData.callSeq);
            }
        }

        /// <summary>
        /// In the single-row case the row whose CallData was queued when the request was sent is
        /// taken as the row that was marked.
        /// </summary>
        void SetCallCheckCompleted(CallEventArgs e)
        {
            // Once the control is disposed, the reply is dropped before the BeginInvoke call on
            // the list.
            if (this.IsDisposed) { return; }

            lock(lstView)
            {
                this.lstView.BeginInvoke(new Action(
                () =>
                {
                    // IsAll marks every listed row as read and resets the counter. A single reply
                    // takes the oldest queued call and clears that row's tint, found by reference
                    // to its CallData. If the queue is empty, nothing happens.
                    if (e.IsAll)
                    {
                        foreach (ListViewItem item in lstView.Items)
                        {
                            ((CallData)item.Tag).isRead = 1;
                            item.BackColor = Color.White;
                        }

                        this.unReadCount = 0;
                        LogUtil.DLog.INFO(string.Format("[CallMissedHistoryBoxControl.SetCallCheckCompleted] all Read,  SetUnreadCount = 0"));
                    }
                    else
                    {
                        CallData marked;
                        if (!pendingReadCalls.TryDequeue(out marked)) { return; }
                        ListViewItem row = lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => ReferenceEquals(i.Tag, marked));
                        if (row != null) { row.BackColor = Color.White; }
                        marked.isRead = 1;

                        this.unReadCount -= 1;
                        LogUtil.DLog.INFO(string.Format("[CallMissedHistoryBoxControl.SetCallCheckCompleted] one Read,  SetUnreadCount = 0"));
                    }
                }
                ));
            }
        }

        void ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ListViewDoubleClick != null)
            {
                ListViewDoubleClick(sender, e);
            }
        }

        /// <summary>
        /// Finds rows by callSeq and writes the new memo both to the memo column, looked up by its
        /// name "memo", and to the row's CallData.
        /// </summary>
        public void CallMemoModifyCompleted(CallMemoModifyEventArgs e)
        {
            try
            {
                this.lstView.BeginInvoke(new Action(
                () =>
                {
                    CallData call;
                    foreach (ListViewItem item in this.lstView.Items)
                    {
                        call = item.Tag as CallData;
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
                LogUtil.DLog.DEBUG("[CallMissedHistoryBoxControl.CallMemoModifyCompleted] -- {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Clears and rebuilds the six columns with display indexes 0 to 5. The order must match
        /// the array in ConvertListViewItem, and the "memo" name must match the lookup in
        /// CallMemoModifyCompleted.
        /// </summary>
        internal override void InitializeColumnHeader()
        {
            lstView.Columns.Clear();

            //columnHeader
            int displayIndex = 0;

            ColumnHeader columnHeader = new ColumnHeader();
            columnHeader.Name = "targetName";
            columnHeader.Text = "발신자";
            columnHeader.Width = 200;
            columnHeader.TextAlign = HorizontalAlignment.Left;
            columnHeader.DisplayIndex = displayIndex++;

            lstView.Columns.Add(columnHeader);

            columnHeader = new ColumnHeader();
            columnHeader.Name = "targetTel";
            columnHeader.Text = "전화번호";
            columnHeader.Width = 100;
            columnHeader.TextAlign = HorizontalAlignment.Center;
            columnHeader.DisplayIndex = displayIndex++;

            lstView.Columns.Add(columnHeader);

            columnHeader = new ColumnHeader();
            columnHeader.Name = "pickupName";
            columnHeader.Text = "당겨받은사람";
            columnHeader.Width = 100;
            columnHeader.TextAlign = HorizontalAlignment.Center;
            columnHeader.DisplayIndex = displayIndex++;

            lstView.Columns.Add(columnHeader);

            columnHeader = new ColumnHeader();
            columnHeader.Name = "pickupTel";
            columnHeader.Text = "당겨받은번호";
            columnHeader.Width = 100;
            columnHeader.TextAlign = HorizontalAlignment.Center;
            columnHeader.DisplayIndex = displayIndex++;

            lstView.Columns.Add(columnHeader);

            columnHeader = new ColumnHeader();
            columnHeader.Name = "date";
            columnHeader.Text = "날짜";
            columnHeader.Width = 180;
            columnHeader.TextAlign = HorizontalAlignment.Right;
            columnHeader.DisplayIndex = displayIndex++;

            lstView.Columns.Add(columnHeader);

            columnHeader = new ColumnHeader();
            columnHeader.Name = "memo";
            columnHeader.Text = "메모";
            columnHeader.Width = 100;
            columnHeader.TextAlign = HorizontalAlignment.Left;
            columnHeader.DisplayIndex = displayIndex++;

            lstView.Columns.Add(columnHeader);
        }

        /// <summary>
        /// Maps the page to a call type, with AllCall and any unknown page going to All. It then
        /// asks for the first page and inserts new rows at the top. If the type did not change, the
        /// rows already listed stay and only new callSeq values are added.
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

        /// <summary>
        /// Sends a mark-all read request (flag 1, callSeq 0) when leaving the page, but only while
        /// unread rows are counted. The reply comes back to SetCallCheckCompleted with IsAll.
        /// </summary>
        internal override void UnSelectUnifiedBoxPage()
        {
            LogUtil.DLog.INFO(string.Format("[CallMissedHistoryBoxControl.UnSelectUnifiedBoxPage] UnReadCount : {0}", unReadCount));

            if (this.unReadCount > 0)
            {
                SystemLoader.CafeCommand.SetReadMissedCall(this, SetCallCheckCompleted, 1, 0);
            }
        }

        /// <summary>
        /// Only a vertical scroll to the end (ScrollEventType.Last) loads more rows. The next page
        /// starts at the current row count and is appended by the default callback.
        /// </summary>
        void ListScrollChanged(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation != System.Windows.Forms.ScrollOrientation.VerticalScroll)
                return;

            LogUtil.DLog.DEBUG("[CallHistoryBox.ListSctollChanged] -- Type:{0} NewVal {1} : OldVal {2}  MinVal: {3}, MaxVal: {4}, ViewCount:{5}, {6}",
                                                                            e.Type, e.NewValue, e.OldValue,
                                                                            lstView.VScrollMin, lstView.VScrollMax, lstView.ShownCount, lstView.VScrollMax - lstView.ShownCount);

            if (e.Type == ScrollEventType.Last)
            {
                RequestCallHistoryList(CurrentCount);
            }
        }

        /// <summary>
        /// Can be called from the server callbacks, so it re-runs itself on the UI thread with
        /// Invoke. Both delete buttons are enabled only while the list has at least one row.
        /// </summary>
        void OnListCountChanged()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(OnListCountChanged));
            }
            else
            {
                searchBar.BtnSelDel.Enabled = searchBar.BtnAllDel.Enabled = lstView.Items.Count > 0;
            }
        }

        /// <summary>
        /// The list is set to OwnerDraw, but these three handlers hand headers, rows and sub-items
        /// back to default drawing. The row BackColor set for unread calls therefore still shows.
        /// </summary>
        void List_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }


        void List_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        void List_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Returns early when either side is 0, because a Bitmap cannot be created with a zero
        /// size. Otherwise it builds a white bitmap the size of the list, with the "bg_call" image
        /// drawn 100 pixels in from the bottom-right corner.
        /// </summary>
        void LstView_SizeChanged(object sender, EventArgs e)
        {
            if (lstView.Width == 0 || lstView.Height == 0)
            {
                return;
            }

            Image image = Localizer.Active.GetImage("bg_call");

            Bitmap bitmap = new Bitmap(lstView.Width, lstView.Height);

            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
                graphics.FillRectangle(solidBrush, 0, 0, lstView.Width, lstView.Height);

                graphics.DrawImage(image, lstView.Width - image.Width - 100, lstView.Height - image.Height - 100);
            }

            lstView.BackgroundImage = bitmap;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lstView = new ScrollListView();
            this.SuspendLayout();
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
            this.lstView.Size = new System.Drawing.Size(639, 429);
            this.lstView.TabIndex = 5;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = System.Windows.Forms.View.Details;
            // 
            // CallMissedHistoryBoxControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lstView);
            this.DoubleBuffered = true;
            this.Name = "CallMissedHistoryBoxControl";
            this.Size = new System.Drawing.Size(639, 429);
            this.ResumeLayout(false);
        }
    }
}
