/*
 * Shows a call history page: a search bar with date range, search type and delete buttons above a
 * list of calls. A search copies the bar's criteria into fields, clears the list and asks
 * `SystemLoader.CafeCommand.GetCallList` for a page. The server callbacks marshal onto the UI
 * thread with `BeginInvoke`, then append or insert rows, skipping any `callSeq` already shown.
 * Scrolling to the end asks for the next page, using the current row count as the offset. Delete
 * requests reuse the stored search dates and the current `CallHistoryType`, and the results remove
 * rows and raise `CallDeleteRequested`. Selecting a page sets the call type, which clears the rows
 * and rebuilds the columns when the type changes.
 */
using DevExpress.XtraBars;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Commands.Events;
using System.Diagnostics.Contracts;
using Dorverix.CafeMessenger.Core;

namespace Dorverix.CafeMessenger.UnifiedBox
{

    /// <summary>
    /// 통합상자 내의 통화내역 페이지
    /// 조회 및 삭제 기능
    /// </summary>
    public class CallRecvHistoryBoxControl : UnifiedBoxControlBase
    {
        #region Event handler
        /// <summary>
        /// Raised after a delete result has been applied to the list; the sender argument is the
        /// `CallDeleteEventArgs` itself and the event args are empty.
        /// </summary>
        public event EventHandler CallDeleteRequested;
        /// <summary>
        /// Relays double-clicks on the list to outside listeners, with the list as sender and the
        /// original mouse args.
        /// </summary>
        public event EventHandler<MouseEventArgs> ListViewDoubleClick;
        #endregion

        #region Property
        /// <summary>
        /// `CurrentCount` is the number of loaded rows and is the offset for the next page.
        /// `ShownCount` comes from the list and sizes each page request.
        /// </summary>
        public int CurrentCount { get { return lstView.Items.Count; } }
        public int ShownCount { get { return lstView.ShownCount; } }
        public SearchRange SelectedPeriod { get; private set; }
        public UnifiedBoxSearchType SelectedSearchType { get; private set; }

        /// <summary>
        /// Starts as `InBound`. The setter only acts when the value actually changes.
        /// </summary>
        private Dorverix.CafeMessenger.Data.CallType _callHistotyType = CallType.InBound;
        public Dorverix.CafeMessenger.Data.CallType CallHistoryType
        {
            get
            {
                return _callHistotyType;
            }
            // On a real change, the old rows are dropped, the delete buttons are updated through
            // `OnListCountChanged`, and the columns are rebuilt. Setting the same value leaves the
            // current rows in place.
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
        #endregion

        #region 검색 조건
        /// <summary>
        /// Search criteria are copied from the search bar in the constructor and on each search
        /// request, not read live. Later page and delete requests therefore use the last submitted
        /// values, even if the bar has been edited since.
        /// </summary>
        private DateTime searchStartDate;
        private DateTime searchEndDate;
        private string searchText { get; set; }
        #endregion

        private System.ComponentModel.IContainer components;
        private ScrollListView lstView;

        /// <summary>
        /// Builds the list through `InitializeComponent`, then adds the search bar, its popups and
        /// the list handlers inside one suspended layout pass.
        /// </summary>
        public CallRecvHistoryBoxControl()
        {
            InitializeComponent();

            this.SuspendLayout();
            // The search bar's sub search types offer sender name, memo and phone number, each
            // shown with its Korean label.
            List<ComboBoxValue<UnifiedBoxSearchType>> subSearchTypes = new List<ComboBoxValue<UnifiedBoxSearchType>>();
            subSearchTypes.Add(new ComboBoxValue<UnifiedBoxSearchType>("발신자", UnifiedBoxSearchType.SenderName));
            subSearchTypes.Add(new ComboBoxValue<UnifiedBoxSearchType>("메모", UnifiedBoxSearchType.Memo));
            subSearchTypes.Add(new ComboBoxValue<UnifiedBoxSearchType>("전화번호", UnifiedBoxSearchType.PhoneNumber));

            searchBar = new UnifiedBoxSearchBar(subSearchTypes);
            searchBar.Dock = DockStyle.Top;
            searchBar.Location = new Point(0, 29);
            searchBar.Name = "unifiedBoxSearchBar1";
            searchBar.Margin = new Padding(0);
            searchBar.Size = searchBar.MainSearchBar.Size;
            searchBar.TabIndex = 9;

            // The two calendars and the sub-type dropdown are added straight to this control and
            // brought to the front, so they sit above the list in z-order.
            this.Controls.Add(searchBar);
            this.Controls.Add(searchBar.MonthCalendarSDate);
            this.Controls.Add(searchBar.MonthCalendarEDate);
            this.Controls.Add(searchBar.SubSearchTypes);
            searchBar.MonthCalendarSDate.BringToFront();
            searchBar.MonthCalendarEDate.BringToFront();
            searchBar.SubSearchTypes.BringToFront();
            searchBar.SearchRequest += SearchBar_SearchRequest;
            searchBar.DeleteRequest += SearchBar_DeleteRequest;

            //초기 조회기간
            searchStartDate = searchBar.SearchStartDate;
            searchEndDate = searchBar.SearchEndDate;

            //List 속성 설정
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

            this.ResumeLayout();
        }

        /// <summary>
        /// Dates are compared as `yyyyMMdd` integers, so only the calendar day counts. A start one
        /// day after the end is rejected with a message. The same day with a later start time
        /// passes.
        /// </summary>
        private void SearchBar_SearchRequest(object sender, EventArgs e)
        {
            searchStartDate = searchBar.SearchStartDate;
            searchEndDate = searchBar.SearchEndDate;
            SelectedSearchType = searchBar.SearchType;
            searchText = searchBar.SearchText;

            if (Convert.ToInt32(searchStartDate.ToString("yyyyMMdd")) > Convert.ToInt32(searchEndDate.ToString("yyyyMMdd")))
            {
                MessageBox.Show("조회기간을 잘못 선택하였습니다. ");
                return;
            }
            else
            {
                //리스트 전체 삭제
                lstView.Items.Clear();

                //통화내역 리스트 조회 요청
                RequestCallHistoryList();
            }
        }

        /// <summary>
        /// The sender must be an `ImageTextButton` whose `Tag` holds a `DeleteType`. `ALL` and
        /// `PART` are handled and any other value does nothing.
        /// </summary>
        private void SearchBar_DeleteRequest(object sender, EventArgs e)
        {

            if ((DeleteType)((ImageTextButton)sender).Tag == DeleteType.ALL)
            {
                AllDelete();
            }
            else if ((DeleteType)((ImageTextButton)sender).Tag == DeleteType.PART)
            {
                SelectedDelete();
            }
        }
        /// <summary>
        /// Asks for confirmation, then requests deletion of all calls of the current type within
        /// the searched dates, passing an empty sequence string.
        /// </summary>
        private void AllDelete()
        {
            if (MessageBox.Show("통화 이력을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                CallDeleteRequest(CallHistoryType, DeleteType.ALL, "");
            }
        }
        /// <summary>
        /// Returns with a message when nothing is selected. Otherwise, after confirmation, the
        /// selected rows' `callSeq` values are joined with commas; selected seqs 12, 15 and 20 give
        /// "12,15,20". Rows whose `Tag` is not `CallData` are logged and left out.
        /// </summary>
        private void SelectedDelete()
        {
            int infoCnt = lstView.SelectedItems.Count;

            if (infoCnt == 0)
            {
                MessageBox.Show("삭제할 항목이 없습니다.");
                return;
            }

            if (MessageBox.Show("선택하신 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string delSeqs = "";
                for (int j = 0; j < infoCnt; j++)
                {
                    ListViewItem selectedItem = lstView.SelectedItems[j];
                    CallData selectedInfo = selectedItem.Tag as CallData;

                    if (selectedInfo == null)
                    {
                        LogUtil.DLog.ERROR("[RecvMessageBoxControl.SelectedDelete] 받은 메시지 선택 삭제시 일치하는 ListViewItem 없음");
                        continue;
                    }
                    if (j == infoCnt - 1)
                    {
                        delSeqs += selectedInfo.callSeq;
                    }
                    else
                    {
                        delSeqs += selectedInfo.callSeq + ",";
                    }
                }

                CallDeleteRequest(CallHistoryType, DeleteType.PART, delSeqs);
            }
        }

        #region 서버요청

        #region 삭제 요청
        /// <summary>
        /// The method group passed as callback resolves to the one-argument overload below, so the
        /// server response goes through it.
        /// </summary>
        private void CallDeleteRequest(CallType _callType, DeleteType _delType, string _callSeq)
        {
            // The delete window is the searched dates, the ones the list shows.
            DateTime sDate = searchStartDate;
            DateTime eDate = searchEndDate;

            SystemLoader.CafeCommand.DeleteCall(this, CallDeleteRequest, _callType, _delType, sDate, eDate, _callSeq);

        }

        /// <summary>
        /// The list is updated before outside listeners hear of the delete.
        /// </summary>
        private void CallDeleteRequest(CallDeleteEventArgs e)
        {
            CallDeleteCompleted(e);
            if (CallDeleteRequested != null)
                CallDeleteRequested(e, EventArgs.Empty);
        }

        /// <summary>
        /// Public, so a delete result from elsewhere can also be applied here. `ALL` clears every
        /// row. Otherwise each string in `e.Items` is parsed to a long and the row with that
        /// `callSeq` is removed. The row changes are queued to the UI thread.
        /// </summary>
        public void CallDeleteCompleted(CallDeleteEventArgs e)
        {
            if (e.DeleteType == DeleteType.ALL)
                BeginInvoke(new Action(() =>
                {
                    lstView.Items.Clear();

                }));
            else
                BeginInvoke(new Action(() =>
                {
                    foreach (string callSeq in e.Items)
                    {
                        // Casts every row's `Tag` to `CallData` to find the first match by
                        // sequence number.
                        var selectedItem = lstView.Items.Cast<ListViewItem>().FirstOrDefault(i => ((CallData)i.Tag).callSeq == Convert.ToInt64(callSeq));
                        lstView.Items.Remove(selectedItem);
                    }
                }));

            OnListCountChanged();
        }
        #endregion

        /// <summary>
        /// Asks for `ShownCount + 5` rows starting at `curCount`; with 20 visible rows, 25 are
        /// requested. The sub search type and text are sent only when the search text is non-blank;
        /// otherwise the server gets `MessageSearchType.NONE` and an empty string. `isItemTopAdd`
        /// picks the callback that inserts rows at the top instead of appending.
        /// </summary>
        private void RequestCallHistoryList(int curCount = 0, bool isItemTopAdd = false)
        {
            bool delivDate = true;
            if (searchText == null || searchText.ToString().Trim() == "")
                delivDate = false;

            Action<CallListEventArgs> callback = GetCallListCompletedCallback;
            if (isItemTopAdd) callback = GetCallListTopAddCallback;

            SystemLoader.CafeCommand.GetCallList(this, callback, CallHistoryType, ReadMode.NEWEST, searchStartDate, searchEndDate, curCount, ShownCount + 5, delivDate ? UnifiedBoxUtils.getSearchType(SelectedSearchType) : MessageSearchType.NONE, delivDate ? searchText : "");
        }


        /// <summary>
        /// On the UI thread, collects the `callSeq` of every loaded row. Then each returned call
        /// not yet shown is appended in response order. Overlapping pages therefore never show the
        /// same call twice.
        /// </summary>
        private void GetCallListCompletedCallback(CallListEventArgs e)
        {
            try
            {
                BeginInvoke(new Action(() =>
                {
                    Dictionary<long, CallData> dicCallList = new Dictionary<long, CallData>();
                    CallData callData;
                    foreach (ListViewItem lvi in lstView.Items)
                    {
                        callData = lvi.Tag as CallData;
                        if (callData != null)
                        {
                            dicCallList.Add(callData.callSeq, callData);
                        }
                    }

                    ListViewItem item = null;
                    foreach (CallData call in e.CallList)
                    {
                        if (!dicCallList.ContainsKey(call.callSeq))
                        {
                            item = ConvertListViewItem(call);
                            if (item != null)
                            {
                                item.Tag = call;
                                lstView.Items.Add(item);
                            }
                        }
                    }

                    OnListCountChanged();
                }));
            }
            catch (Exception ex)
            {
                LogUtil.ERROR("[CallRecvHistoryBoxControl.GetCallListCompletedCallback] Ex:{0}", ex);
            }
        }

        /// <summary>
        /// Walks the response from last to first and inserts each new call at index 0. For a
        /// response [A, B, C], C goes in first, then B, then A, leaving A, B, C above the existing
        /// rows in response order. Calls already listed are skipped.
        /// </summary>
        private void GetCallListTopAddCallback(CallListEventArgs e)
        {
            try
            {
                BeginInvoke(new Action(() =>
                {
                    Dictionary<long, CallData> dicCallList = new Dictionary<long, CallData>();
                    CallData callData;
                    foreach (ListViewItem lvi in lstView.Items)
                    {
                        callData = lvi.Tag as CallData;
                        if (callData != null)
                        {
                            dicCallList.Add(callData.callSeq, callData);
                        }
                    }

                    ListViewItem item = null;

                    for (int i = e.CallList.Count - 1; i >= 0; i--)
                    {
                        var call = e.CallList[i];

                        if (!dicCallList.ContainsKey(call.callSeq))
                        {
                            item = ConvertListViewItem(call);
                            if (item != null)
                            {
                                item.Tag = call;
                                lstView.Items.Insert(0, item);
                            }
                        }
                    }

                    OnListCountChanged();
                }));
            }
            catch (Exception ex)
            {
                LogUtil.ERROR("[CallRecvHistoryBoxControl.GetCallListTopAddCallback] Ex:{0}", ex);
            }
        }

        /// <summary>
        /// Sub-item order must match the columns built in `InitializeColumnHeader`: name, phone
        /// number, date formatted with seconds in Korean locale, duration, memo. Image index 0 is
        /// used for every row.
        /// </summary>
        private ListViewItem ConvertListViewItem(CallData call)
        {
            return new ListViewItem(new string[] {	call.userName, 
                                                    call.phoneNumber, 
                                                    CoreUtils.GetDateTime(call.date, CoreUtils.Locale.KOREA, CoreUtils.TimeView.SECOND),
                                                    call.duration,
                                                    call.memo
                                                 }, 0);
        }
        #endregion

        /// <summary>
        /// Each click toggles the sort. From `None` or `Ascending` it goes to descending, otherwise
        /// to ascending, using `UnifiedBoxListviewItemComparer` on the clicked column. The header
        /// text assignment leaves non-null text unchanged.
        /// </summary>
        private void List_ColumnClick(object sender, ColumnClickEventArgs e)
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
        /// Forwards the list's double-click only when someone is subscribed.
        /// </summary>
        private void ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ListViewDoubleClick != null)
                ListViewDoubleClick(sender, e);
        }

        #region 메모 수정
        /// <summary>
        /// Finds the memo cell through the column named "memo" from `InitializeColumnHeader`, so
        /// renaming that column breaks this lookup. Every row whose `callSeq` equals `e.CallSeq`
        /// gets its cell text and its `CallData.memo` updated.
        /// </summary>
        public void CallMemoModifyCompleted(CallMemoModifyEventArgs e)
        {
            try
            {
                BeginInvoke(new Action(() =>
                    {
                        CallData call;
                        foreach (ListViewItem rowitem in lstView.Items)
                        {
                            call = rowitem.Tag as CallData;
                            if (e.CallSeq == call.callSeq)
                            {
                                rowitem.SubItems[lstView.Columns["memo"].Index].Text = e.Memo;
                                call.memo = e.Memo;
                                rowitem.Tag = call;
                            }
                        }

                    }));
            }
            catch (Exception ex)
            {
                LogUtil.DLog.DEBUG("[CallRecvHistoryBoxControl.CallMemoModifyCompleted] -- {0}", ex.ToString());
            }
        }
        #endregion

        #region 메내용 선택 삭제(삭제 요청)
        /// <summary>
        /// Same steps as `SelectedDelete`, with the signature of a DevExpress bar item click
        /// handler.
        /// </summary>
        private void CallHistorySelectDel(object sender, ItemClickEventArgs e)
        {
            int infoCnt = lstView.SelectedItems.Count;

            if (infoCnt == 0)
            {
                MessageBox.Show("삭제할 항목이 없습니다.");
                return;
            }

            if (MessageBox.Show("선택하신 항목을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string delSeqs = "";
                for (int j = 0; j < infoCnt; j++)
                {
                    ListViewItem selectedItem = lstView.SelectedItems[j];
                    CallData selectedInfo = selectedItem.Tag as CallData;

                    if (selectedInfo == null)
                    {
                        LogUtil.DLog.ERROR("[RecvMessageBoxControl.barItem_SelectDel_ItemClick] 받은 메시지 선택 삭제시 일치하는 ListViewItem 없음");
                        continue;
                    }
                    if (j == infoCnt - 1)
                    {
                        delSeqs += selectedInfo.callSeq;
                    }
                    else
                    {
                        delSeqs += selectedInfo.callSeq + ",";
                    }
                }

                CallDeleteRequest(CallHistoryType, DeleteType.PART, delSeqs);
            }
        }

        /// <summary>
        /// Same steps as `AllDelete`, with the signature of a bar item click handler.
        /// </summary>
        private void CallHistoryAllDel(object sender, ItemClickEventArgs e)
        {
            if (MessageBox.Show("통화 이력을 삭제하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                CallDeleteRequest(CallHistoryType, DeleteType.ALL, "");
            }
        }

        #endregion

        #region 초기화 
        /// <summary>
        /// Removes all columns, then adds five in a fixed order, with display indexes 0 to 4 taken
        /// from `dispIdx`. The column names are used for lookups elsewhere in this control.
        /// </summary>
        internal override void InitializeColumnHeader()
        {
            lstView.Columns.Clear();
            int dispIdx = 0;
            ColumnHeader colHeader;
            colHeader = new ColumnHeader();
            colHeader.Name = "targetName";
            colHeader.Text = "발신자";
            colHeader.Width = 200;
            colHeader.TextAlign = HorizontalAlignment.Left;
            colHeader.DisplayIndex = dispIdx++;
            lstView.Columns.Add(colHeader);

            colHeader = new ColumnHeader();
            colHeader.Name = "targetTel";
            colHeader.Text = "전화번호";
            colHeader.Width = 100;
            colHeader.TextAlign = HorizontalAlignment.Center;
            colHeader.DisplayIndex = dispIdx++;
            lstView.Columns.Add(colHeader);

            colHeader = new ColumnHeader();
            colHeader.Name = "date";
            colHeader.Text = "날짜";
            colHeader.Width = 180;
            colHeader.TextAlign = HorizontalAlignment.Right;
            colHeader.DisplayIndex = dispIdx++;
            lstView.Columns.Add(colHeader);

            colHeader = new ColumnHeader();
            colHeader.Name = "duration";
            colHeader.Text = "통화시간";
            colHeader.Width = 80;
            colHeader.TextAlign = HorizontalAlignment.Right;
            colHeader.DisplayIndex = dispIdx++;
            lstView.Columns.Add(colHeader);

            colHeader = new ColumnHeader();
            colHeader.Name = "memo";
            colHeader.Text = "메모";
            colHeader.Width = 100;
            colHeader.TextAlign = HorizontalAlignment.Left;
            colHeader.DisplayIndex = dispIdx++;
            lstView.Columns.Add(colHeader);
        }
        #endregion

        #region 컨트롤이 보여짐에 따라 각 서브페이지 설정
        /// <summary>
        /// Maps the selected page to a call type; any page not listed falls back to `All`. It then
        /// requests from offset 0 with the top-insert callback. If the type did not change, the old
        /// rows stay and only newer, unseen calls are added above them.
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
        #endregion

        #region ListScrollChanged (스크롤 이벤트)
        /// <summary>
        /// Only vertical scrolling matters. Reaching the end (`ScrollEventType.Last`) requests the
        /// next page at offset `CurrentCount` with the append callback.
        /// </summary>
        private void ListScrollChanged(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation != ScrollOrientation.VerticalScroll)
                return;

            LogUtil.DLog.DEBUG("[CallHistoryBox.ListSctollChanged] -- Type:{0} NewVal {1} : OldVal {2}  MinVal: {3}, MaxVal: {4}, ViewCount:{5}, {6}",
                e.Type,
                e.NewValue,
                e.OldValue,
                lstView.VScrollMin,
                lstView.VScrollMax,
                lstView.ShownCount,
                lstView.VScrollMax - lstView.ShownCount);

            if (e.Type == ScrollEventType.Last)
            {
                RequestCallHistoryList(this.CurrentCount);
            }
        }
        #endregion

        #region OnListCountChanged
        /// <summary>
        /// Re-enters itself on the UI thread with a blocking `Invoke` when called from another
        /// thread. Both delete buttons are enabled only while the list has at least one row.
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

        #region Draw
        /// <summary>
        /// All three draw handlers defer to the default list rendering.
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
        #endregion

        /// <summary>
        /// Returns early for a zero width or height, since a zero-sized `Bitmap` cannot be created.
        /// Otherwise it paints a white bitmap the size of the list and draws the "bg_call" image
        /// with its bottom-right corner 100 pixels in from the list's corner. For a 639x429 list
        /// and a 200x100 image, the image lands at (339, 229).
        /// </summary>
        private void LstView_SizeChanged(object sender, EventArgs e)
        {
            if (lstView.Width == 0 || lstView.Height == 0)
                return;

            Image image = Localizer.Active.GetImage("bg_call");

            System.Drawing.Bitmap bmpSource = new System.Drawing.Bitmap(lstView.Width, lstView.Height);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmpSource))
            {
                System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Color.White);
                g.FillRectangle(brush, 0, 0, lstView.Width, lstView.Height);
                g.DrawImage(image, lstView.Width - (image.Width) - 100, lstView.Height - (image.Height) - 100);
            }

            lstView.BackgroundImage = bmpSource;
        }

        /// <summary>
        /// Disposes the designer component container, if any, before the base control cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the list docked to fill the control. The constructor then adds the search bar
        /// docked at the top over this layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstView = new Dorverix.CafeMessenger.Controls.ScrollListView();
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
            this.lstView.OwnerGridLineColor = false;
            this.lstView.Size = new System.Drawing.Size(639, 429);
            this.lstView.TabIndex = 4;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = System.Windows.Forms.View.Details;
            // 
            // CallRecvHistoryBoxControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lstView);
            this.DoubleBuffered = true;
            this.Name = "CallRecvHistoryBoxControl";
            this.Size = new System.Drawing.Size(639, 429);
            this.ResumeLayout(false);
        }
    }
}
