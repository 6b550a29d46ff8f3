/*
 * Shows a call-history list with a search bar above it, and lets the user page through, search and
 * delete calls through SystemLoader.CafeCommand. Searches, page changes and scrolling to the end
 * all go through RequestCallHistoryList. Its results come back in callbacks that marshal to the UI
 * thread with BeginInvoke, skip any callSeq already listed, and either append rows or insert them
 * at the top. Deletes send the selected callSeq values, or ALL, together with the current search
 * dates, then remove the matching rows. After each change to the list, OnListCountChanged enables
 * or disables the delete buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.JsonSerializableData;
using System.Drawing;
using static Dorverix.CafeMessenger.LogUtil;
using Cafe.Lib.Logger;

namespace Dorverix.CafeMessenger.UnifiedBox
{
    public partial class CallAllHistoryBoxControl : UnifiedBoxControlBase
    {
        /// <summary>
        /// Selects which calls are fetched. The default All matches the AllCall page and the
        /// default branch of SelectedUnifiedBoxPage.
        /// </summary>
        private CallType _callHistotyType = CallType.All;
        /// <summary>
        /// Both dates are overwritten from the search bar in the constructor and on each search,
        /// and are sent as the query range and the delete range.
        /// </summary>
        private DateTime searchStartDate = new DateTime();
        private DateTime searchEndDate = new DateTime();

        /// <summary>
        /// Raised after a delete result has been applied, with the CallDeleteEventArgs passed as
        /// the sender and EventArgs.Empty as the arguments.
        /// </summary>
        public event EventHandler CallDeleteRequested;
        /// <summary>
        /// Relays double-clicks on the list with the list view as the sender, so a host can act on
        /// the clicked row.
        /// </summary>
        public event EventHandler<MouseEventArgs> ListViewDoubleClick;

        /// <summary>
        /// Number of rows loaded into the list. ListScrollChanged uses it as the offset for the
        /// next page request.
        /// </summary>
        public int CurrentCount
        {
            get { return lstView.Items.Count; }
        }

        /// <summary>
        /// Rows the list can show at once. RequestCallHistoryList adds five to it to get the page
        /// size.
        /// </summary>
        public int ShownCount
        {
            get { return lstView.ShownCount; }
        }

        public SearchRange SelectedPeriod { get; private set; }
        public UnifiedBoxSearchType SelectedSearchType { get; private set; }

        public CallType CallHistoryType
        {
            get { return _callHistotyType; }
            // Changing the type discards rows of the old type, turns off the delete buttons for
            // the now empty list, and rebuilds the columns. Assigning the current value does
            // nothing, so the rows are kept.
            private set
            {
                if (_callHistotyType != value)
                {
                    _callHistotyType = value;

                    this.lstView.Items.Clear();
                    OnListCountChanged();
                    InitializeColumnHeader();
                }
            }
        }

        private string searchText
        {
            get;
            set;
        }

        private System.Windows.Forms.ImageList imgList;
        /// <summary>
        /// Builds the search bar in code after InitializeComponent. It offers three search types:
        /// name, memo and phone number.
        /// </summary>
        public CallAllHistoryBoxControl()
        {
            InitializeComponent();

            this.SuspendLayout();

            var searchTypes = new List<Data.ComboBoxValue<UnifiedBoxSearchType>>();
            searchTypes.Add(new ComboBoxValue<UnifiedBoxSearchType>("이름", UnifiedBoxSearchType.SenderName));
            searchTypes.Add(new ComboBoxValue<UnifiedBoxSearchType>("메모", UnifiedBoxSearchType.Memo));
            searchTypes.Add(new ComboBoxValue<UnifiedBoxSearchType>("전화번호", UnifiedBoxSearchType.PhoneNumber));

            this.searchBar = new UnifiedBoxSearchBar(searchTypes);
            this.searchBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchBar.Location = new System.Drawing.Point(0, 29);
            this.searchBar.Name = "unifiedBoxSearchBar1";
            this.searchBar.Margin = new System.Windows.Forms.Padding(0);
            this.searchBar.Size = searchBar.MainSearchBar.Size;
            this.searchBar.TabIndex = 9;

            this.Controls.Add(this.searchBar);

            // The two calendars and the sub search type list belong to the search bar but are
            // added to this control and brought to the front, so they are drawn above the list
            // that fills the control.
            this.Controls.Add(searchBar.MonthCalendarSDate);
            this.Controls.Add(searchBar.MonthCalendarEDate);
            this.Controls.Add(searchBar.SubSearchTypes);

            this.searchBar.MonthCalendarSDate.BringToFront();
            this.searchBar.MonthCalendarEDate.BringToFront();
            this.searchBar.SubSearchTypes.BringToFront();

            this.searchBar.SearchRequest += new EventHandler(SearchBar_SearchRequest);
            this.searchBar.DeleteRequest += new EventHandler(SearchBar_DeleteRequest);

            // Copies the bar's initial dates now, so a delete or a page request made before any
            // search still has a range.
            searchStartDate = searchBar.SearchStartDate;
            searchEndDate = searchBar.SearchEndDate;

            // With OwnerDraw on, the list draws only what the Draw handlers ask for. All three
            // handlers set DrawDefault, so the system still does the drawing.
            this.lstView.OwnerDraw = true;
            this.lstView.View = View.Details;
            this.lstView.Visible = true;
            this.lstView.MultiSelect = true;
            this.lstView.FullRowSelect = true;
            this.lstView.BackColor = System.Drawing.Color.White;
            this.lstView.Dock = DockStyle.Fill;

            // Scrolling to the end loads the next page, see ListScrollChanged.
            this.lstView.ScrollChanged += new ScrollEventHandler(ListScrollChanged);
            this.lstView.DrawItem += List_DrawItem;
            this.lstView.DrawSubItem += List_DrawSubItem;
            this.lstView.DrawColumnHeader += List_DrawColumnHeader;

            this.lstView.MouseDoubleClick += ListView_MouseDoubleClick;

            SetImageList();

            this.ResumeLayout();
        }

        /// <summary>
        /// These four handlers pass mouse events on as this control's own mouse events.
        /// </summary>
        private void InternalMouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void InternalMouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        private void InternalMouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMove(e);
        }

        private void InternalMouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        /// <summary>
        /// Reads all search inputs from the bar, checks the range, then clears the list and loads
        /// the first page. The bar's values are stored even when the range is rejected.
        /// </summary>
        private void SearchBar_SearchRequest(object sender, EventArgs e)
        {
            searchStartDate = searchBar.SearchStartDate ;
            searchEndDate = searchBar.SearchEndDate;

            SelectedSearchType = searchBar.SearchType;

            searchText = searchBar.SearchText;

            // Both dates are reduced to yyyyMMdd integers, so only the calendar day counts. A
            // start later in the day than the end on the same date gives equal numbers and passes.
            if (Convert.ToInt32(searchStartDate.ToString("yyyyMMdd")) > Convert.ToInt32(searchEndDate.ToString("yyyyMMdd")))
            {
                MessageBox.Show("조회기간을 잘못 선택하였습니다. ");
                return;
            }

            this.lstView.Items.Clear();
            RequestCallHistoryList();
        }

        /// <summary>
        /// The clicked button's Tag holds its DeleteType. Other tag values do nothing.
        /// </summary>
        private void SearchBar_DeleteRequest(object sender, EventArgs e)
        {
            if ((DeleteType)((ImageTextButton)sender).Tag == DeleteType.ALL)
            {
                AllDelete();
            }
            else if ((DeleteType)((ImageTextButton)sender).Tag == DeleteType.SELECTED)
            {
                SelectedDelete();
            }
        }

        private void AllDelete()
        {
            if (MessageBox.Show("통화 이력을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                CallDeleteRequest(CallHistoryType, DeleteType.ALL, "");
            }

        }

        /// <summary>
        /// Gathers the callSeq of each selected row into one comma-separated string, for example
        /// "11,12,13" for three rows.
        /// </summary>
        private void SelectedDelete()
        {
            var cnt = lstView.SelectedItems.Count;

            if (cnt == 0)
            {
                MessageBox.Show("삭제할 항목이 없습니다.");
                return;
            }

            if (MessageBox.Show("선택하신 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                var seq = "";
                for (int i = 0; i < cnt; i++)
                {
                    var lvi = lstView.SelectedItems[i];
                    var item = lvi.Tag as CallData;
                    // Rows without a CallData tag are logged and left out. If such a row is the
                    // last one selected, the string ends with a trailing comma.
                    if (item == null)
                    {
                        DLog.ERROR("[RecvMessageBoxControl.SelectedDelete] 받은 메시지 선택 삭제시 일치하는 ListViewItem 없음");
                        continue;
                    }
                    else if (i == cnt - 1)
                    {
                        seq += item.callSeq;
                    }
                    else
                    {
                        seq += item.callSeq + ",";
                    }
                }

                CallDeleteRequest(CallHistoryType, DeleteType.SELECTED, seq);
            }
        }

        /// <summary>
        /// Sends the delete command with the second overload as its completion callback. The
        /// command gets the same type and date range as the list on screen.
        /// </summary>
        private void CallDeleteRequest(CallType _callType, DeleteType _delType, string _callSeq)
        {
            // The delete range is the searched dates, the ones the list shows.
            var dt = searchStartDate;
            var now = searchEndDate;

            SystemLoader.CafeCommand.DeleteCall(this, CallDeleteRequest, _callType, _delType, dt, now, _callSeq);
        }

        /// <summary>
        /// Updates the list first and only then notifies subscribers of CallDeleteRequested.
        /// </summary>
        private void CallDeleteRequest(CallDeleteEventArgs e)
        {
            CallDeleteCompleted(e);
            if (CallDeleteRequested != null)
                CallDeleteRequested(e, EventArgs.Empty);
        }

        /// <summary>
        /// An ALL result clears every row. Any other result removes each row whose callSeq parses
        /// equal to an entry in e.Items. Both changes are queued on the list's UI thread.
        /// </summary>
        public void CallDeleteCompleted(CallDeleteEventArgs e)
        {
            if (e.DeleteType == DeleteType.ALL)
            {
                this.lstView.BeginInvoke(new Action(() =>
                {
                    this.lstView.Items.Clear();
                }));
            }
            else
            {
                this.lstView.BeginInvoke(new Action(() =>
                {
                    ListViewItem item = null;
                    // The callSeq values arrive as strings and are converted to long to compare
                    // with CallData.callSeq.
                    foreach (string callSeq in e.Items)
                    {
                        // 동일한 callSeq를 가진 ListViewItem 찾기
                        item = this.lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => ((CallData)i.Tag).callSeq == Convert.ToInt64(callSeq));
                        this.lstView.Items.Remove(item);
                    }
                }));
            }
            OnListCountChanged();
        }

        /// <summary>
        /// Requests one page of calls, starting curCount rows in and sized ShownCount plus five.
        /// For example, with 17 visible rows and 40 loaded, rows 40 on are asked for with a page
        /// size of 22.
        /// </summary>
        private void RequestCallHistoryList(int curCount = 0, bool isItemTopAdd = false)
        {
            bool isSearch = true;
            // A blank or whitespace-only text means no filter: the search type is sent as NONE
            // with an empty string, even if a type was picked.
            if (searchText == null || searchText.ToString().Trim() == "")
                isSearch = false;

            var callback = new Action<CallListEventArgs>(GetCallListCompletedCallback);
            // The top-add callback inserts the results above the existing rows. The default
            // callback appends them.
            if(isItemTopAdd)
                callback = new Action<CallListEventArgs>(GetCallListTopAddCallback);

            SystemLoader.CafeCommand.GetCallList(this, callback,
                                              CallHistoryType, ReadMode.ALL, searchStartDate, searchEndDate, curCount, ShownCount + 5,
                                              (isSearch) ? UnifiedBoxUtils.getSearchType(SelectedSearchType) : MessageSearchType.NONE,
                                              (isSearch) ? searchText : "");
        }

        /// <summary>
        /// Runs the merge on the list's thread. Existing rows are indexed by callSeq, so a call
        /// returned again by an overlapping page is not added twice.
        /// </summary>
        private void GetCallListCompletedCallback(CallListEventArgs e)
        {
            try
            {
                this.lstView.BeginInvoke(new Action(() =>
                    {
                        var items = new Dictionary<long, CallData>();
                        foreach (ListViewItem lvi in lstView.Items)
                        {
                            var item = lvi.Tag as CallData;

                            if (item != null)
                            {
                                items.Add(item.callSeq, item);
                            }
                        }

                        // Assigned before rows are added so their image indexes resolve against
                        // imgList.
                        lstView.SmallImageList = imgList;

                        ListViewItem lvItem = null;
                        foreach (var call in e.CallList)
                        {
                            if (!items.ContainsKey(call.callSeq))
                            {
                                lvItem = ConvertListViewItem(call); 
                                
                                if (lvItem != null)
                                {
                                    lvItem.Tag = call;
                                    lstView.Items.Add(lvItem);
                                }
                            }
                        }

                        OnListCountChanged();
                    }));
            }
            catch (Exception ex)
            {
                DLog.ERROR("[CallAllHistoryBoxControl.GetCallListCompletedCallback] Ex:{0}", ex);
            }
        }

        /// <summary>
        /// Same merge as GetCallListCompletedCallback, but each new row is inserted at index 0.
        /// Walking the results backwards keeps their order: for results A, B, C, inserting C, then
        /// B, then A leaves A, B, C at the top.
        /// </summary>
        private void GetCallListTopAddCallback(CallListEventArgs e)
        {
            try
            {
                this.lstView.BeginInvoke(new Action(() =>
                {
                    var items = new Dictionary<long, CallData>();
                    foreach (ListViewItem lvi in lstView.Items)
                    {
                        var item = lvi.Tag as CallData;

                        if (item != null)
                        {
                            items.Add(item.callSeq, item);
                        }
                    }

                    lstView.SmallImageList = imgList;

                    ListViewItem lvItem = null;
                    CallData call = null;
                    for (int i = e.CallList.Count - 1; i >= 0; i--)
                    {
                        call = e.CallList[i];
                        if (!items.ContainsKey(call.callSeq))
                        {
                            lvItem = ConvertListViewItem(call);

                            if (lvItem != null)
                            {
                                lvItem.Tag = call;
                                lstView.Items.Insert(0, lvItem);
                            }
                        }
                    }

                    OnListCountChanged();
                }));

            }
            catch (Exception ex)
            {
                DLog.ERROR("[CallAllHistoryBoxControl.GetCallListTopAddCallback] Ex:{0}", ex);
            }
        }

        /// <summary>
        /// The eight texts line up with the eight columns built by InitializeColumnHeader. The
        /// image index is the call type minus one, so a call type of 1 gets the first image added
        /// in SetImageList.
        /// </summary>
        private ListViewItem ConvertListViewItem(CallData call)
        {
            return new ListViewItem(new string[]{   UnifiedBoxUtils.getCallTypeToString(call.callType),
                                                    call.userName,
                                                    call.phoneNumber,
                                                    CoreUtils.GetDateTime(call.date),
                                                    call.duration,
                                                    call.memo,
                                                    string.Format("{0} {1}", call.pickupUserName, call.pickupUserPosition),
                                                    call.pickupPhoneNumber,
                                                },
                                    Convert.ToInt32(call.callType) - 1);
        }

        private void ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if(ListViewDoubleClick != null) ListViewDoubleClick(sender, e);
        }

        /// <summary>
        /// Applies a saved memo to each row with the same callSeq, both in the visible memo cell
        /// and in the CallData tag.
        /// </summary>
        public void CallMemoModifyCompleted(CallMemoModifyEventArgs e)
        {
            try
            {
                lstView.BeginInvoke(new Action( () => 
                {
                    foreach (ListViewItem lvi in lstView.Items)
                    {
                        var item = lvi.Tag as CallData;

                        if (e.CallSeq == item.callSeq)
                        {
                            // Looks the memo column up by its name. With the order set by
                            // InitializeColumnHeader that is index 5.
                            lvi.SubItems[this.lstView.Columns["memo"].Index].Text = e.Memo;
                            item.memo = e.Memo;
                            lvi.Tag = item;
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                DLog.DEBUG("[CallAllHistoryBoxControl.CallMemoModifyCompleted] -- {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Rebuilds all eight columns. colIdx makes the display order the same as the add order, 0
        /// through 7. The Name values are used for lookups such as "memo".
        /// </summary>
        internal override void InitializeColumnHeader()
        {
            this.lstView.Columns.Clear();

            int colIdx = 0;
            ColumnHeader col = null;

            col = new ColumnHeader();
            col.Name = "callType";
            col.Text = "통화유형";
            col.Width = 100;
            col.TextAlign = HorizontalAlignment.Center;
            col.DisplayIndex = colIdx++;
            this.lstView.Columns.Add(col);

            col = new ColumnHeader();
            col.Name = "targetName";
            col.Text = "대상자";
            col.Width = 200;
            col.TextAlign = HorizontalAlignment.Left;
            col.DisplayIndex = colIdx++;
            lstView.Columns.Add(col);

            col = new ColumnHeader();
            col.Name = "targetTel";
            col.Text = "전화번호";
            col.Width = 100;
            col.TextAlign = HorizontalAlignment.Center;
            col.DisplayIndex = colIdx++;
            lstView.Columns.Add(col);

            col = new ColumnHeader();
            col.Name = "date";
            col.Text = "날짜";
            col.Width = 180;
            col.TextAlign = HorizontalAlignment.Right;
            col.DisplayIndex = colIdx++;
            lstView.Columns.Add(col);

            col = new ColumnHeader();
            col.Name = "duration";
            col.Text = "통화시간";
            col.Width = 80;
            col.TextAlign = HorizontalAlignment.Right;
            col.DisplayIndex = colIdx++;
            lstView.Columns.Add(col);

            col = new ColumnHeader();
            col.Name = "memo";
            col.Text = "메모";
            col.Width = 100;
            col.TextAlign = HorizontalAlignment.Left;
            col.DisplayIndex = colIdx++;
            lstView.Columns.Add(col);

            col = new ColumnHeader();
            col.Name = "pickupName";
            col.Text = "당겨받은사람";
            col.Width = 100;
            col.TextAlign = HorizontalAlignment.Center;
            col.DisplayIndex = colIdx++;
            lstView.Columns.Add(col);

            col = new ColumnHeader();
            col.Name = "pickupTel";
            col.Text = "당겨받은번호";
            col.Width = 100;
            col.TextAlign = HorizontalAlignment.Center;
            col.DisplayIndex = colIdx++;
            lstView.Columns.Add(col);
        }

        /// <summary>
        /// Maps the chosen page to a call type, which clears the list when the type changes. It
        /// then loads from offset 0 with the top-add callback, so rows kept from the same type stay
        /// below any new ones and are not duplicated.
        /// </summary>
        internal override void SelectedUnifiedBoxPage(UnifiedBoxPages selectedPage)
        {
            switch(selectedPage)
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
        /// Only vertical scrolling counts. The log shows the scroll range against ShownCount.
        /// </summary>
        private void ListScrollChanged(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation != ScrollOrientation.VerticalScroll) return;

            DLog.DEBUG("[CallHistoryBox.ListSctollChanged] -- Type: {0}, NewVal: {1}, OldVal: {2},  MinVal: {3}, MaxVal: {4}, ViewCount:{5}, {6}",
                                                                    e.Type,
                                                                    e.NewValue,
                                                                    e.OldValue,
                                                                    this.lstView.VScrollMin,
                                                                    this.lstView.VScrollMax,
                                                                    this.lstView.ShownCount,
                                                                    this.lstView.VScrollMax - this.lstView.ShownCount);

            // ScrollEventType.Last means the scroll reached the end. The next page starts at the
            // number of rows already loaded.
            if (e.Type == ScrollEventType.Last)
            {
                RequestCallHistoryList(this.CurrentCount);
            }
        }

        /// <summary>
        /// Calls back onto the UI thread when needed. Both delete buttons are enabled only while
        /// the list has at least one row.
        /// </summary>
        private void OnListCountChanged()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(OnListCountChanged));
            }
            else
            {
                this.searchBar.BtnSelDel.Enabled = this.searchBar.BtnAllDel.Enabled =  (this.lstView.Items.Count > 0);
            }
        }

        /// <summary>
        /// The images are added in send, received, missed order. ConvertListViewItem picks them by
        /// the call type minus one.
        /// </summary>
        private void SetImageList()
        {
            imgList = new System.Windows.Forms.ImageList();
            imgList.Images.Add(Localizer.Active.GetImage("ctrl_unibox_send_color"));
            imgList.Images.Add(Localizer.Active.GetImage("ctrl_unibox_recv_color"));
            imgList.Images.Add(Localizer.Active.GetImage("ctrl_unibox_missed_color"));
        }


        /// <summary>
        /// The header, the rows and the cells are all drawn by the system.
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

    }
}
