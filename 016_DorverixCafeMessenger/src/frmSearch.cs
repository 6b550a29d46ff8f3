/*
 * A user search dialog: the user runs a search, picks people from the results, and then either
 * returns them to the caller or starts a chat, message or add action. UserSearch clears the result
 * table and asks the shared CafeCommand for a user list, tagging the request with this form.
 * UserListRecevied receives the reply, moves onto the UI thread if needed and merges the "User"
 * table into _dtSearchUser. Moving a user copies the row into _dtSelectUser and sets isSelected=1
 * on the result row, which the result view's filter then hides. Removing the user sets it back to
 * 0. Every add or delete in the selection table re-runs SelectUser_RowChanged to enable or disable
 * the bottom buttons. The command event is subscribed in the constructor and removed in Dispose.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Gallatia.Windows.Forms;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.Data;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// The upper list shows a DataView over the search results and the lower list shows a DataView
    /// over the selection. Rows in the two tables are matched by the uID and uTY pair, not by
    /// object identity.
    /// </summary>
    internal class frmSearch : UxForm
    {
        /// <summary>
        /// Passed to the constructor and applied through SearchOpenType, which decides which bottom
        /// buttons are visible.
        /// </summary>
        internal enum OpenType
        {
            /// <summary>
            /// 임시대화방이나 그룹대화방 사용자 초대용
            /// </summary>
            UserSelect,
            /// <summary>
            /// 기본 사용자 검색용
            /// </summary>
            UserFind,
        }

        #region Friend properties

        /// <summary>
        /// Every instance shares this command object. Its UserListRecevied event therefore also
        /// delivers replies to other forms' requests, which is why the handler checks the owner.
        /// </summary>
        private static CafeCommand Command
        {
            get { return SystemLoader.CafeCommand; }
        }

        public string SearchText
        {
            get { return searchTextBox.Text; }
            set { searchTextBox.Text = value; }
        }

        /// <summary>
        /// The early return on an unchanged value is what ends the recursion. SelectSearchTypeItem
        /// assigns SearchType again with the same value, so the second call returns at once.
        /// </summary>
        public UserSearchType SearchType
        {
            get { return _searchType; }
            set
            {
                if (_searchType == value) return;
                _searchType = value;
                SelectSearchTypeItem(_searchType);
            }
        }

        /// <summary>
        /// Builds a new array on each read, so callers may delete rows while iterating it. The
        /// array still holds the live DataRow objects of the selection table.
        /// </summary>
        public DataRow[] UserList
        {
            get
            {
                DataRow[] rows = new DataRow[_dtSelectUser.Rows.Count];
                _dtSelectUser.Rows.CopyTo(rows, 0);
                return rows;
            }
        }

        public bool VisibleOK { get; set; }

        #endregion

        #region Private fields

        /// <summary>
        /// An extra int column on the search table only. 1 means the row is already in the
        /// selection list. OnlyOnline_CheckedChanged spells this name as a literal in its filter,
        /// so a rename must change both places.
        /// </summary>
        private const string COL_IS_SELECTED = "isSelected";

        /// <summary>
        /// Holds the merged search results. Its view (_dvSearchUser) carries both the sort and the
        /// isSelected/online row filter, and lstSearch is bound to that view.
        /// </summary>
        private UserTable _dtSearchUser;
        private DataView _dvSearchUser;

        /// <summary>
        /// The selection list. UserList and the button logic read this table directly, and
        /// lstSelect displays it through _dvSelectUser.
        /// </summary>
        private UserTable _dtSelectUser;
        private DataView _dvSelectUser;

        /// <summary>
        /// The string form of each SortInfo is used as the matching DataView's Sort expression.
        /// </summary>
        private SortInfo _searchSortInfo;
        private SortInfo _selectSortInfo;
        private UserSearchType _searchType;

        private OpenType _openType = OpenType.UserFind;

        #endregion

        /// <summary>
        /// UserSelect shows only OK, for returning a selection to the caller. UserFind hides OK and
        /// shows the chat, message and add buttons instead.
        /// </summary>
        public OpenType SearchOpenType
        {
            get { return _openType; }
            set
            {
                _openType = value;

                switch (_openType)
                {
                    case OpenType.UserSelect:
                        btnUserAdd.Visible = false;
                        btnSendMsg.Visible = false;
                        btnChat.Visible = false;

                        btnOk.Visible = true;
                        break;

                    case OpenType.UserFind:
                        btnUserAdd.Visible = true;
                        btnSendMsg.Visible = true;
                        btnChat.Visible = true;

                        btnOk.Visible = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Set-only. It also repaints the top panel so it matches the skin color.
        /// </summary>
        public override System.Drawing.Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                pnlTop.BackColor = value;
            }
        }

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because SearchOpenType and all later steps touch
        /// designer controls. Both sort infos use Columns[0], the designer's name column, so both
        /// lists start sorted ascending by uNM.
        /// </summary>
        internal frmSearch(OpenType openType)
        {
            InitializeComponent();
            this.SuspendLayout();

            SearchOpenType = openType;

            lstSearch.ColumnContextMenuStrip = new ContextMenuStrip();
            lstSelect.ColumnContextMenuStrip = new ContextMenuStrip();

            // Local Value In 사용자검색 옵션
            foreach (ComboBoxValue<UserSearchType> cv in ClientUtils.UserSearchTypeList)
            {
                // Tag holds the ComboBoxValue. SelectSearchTypeItem and the ItemClicked handler
                // read the search type back from it, so every item added to this menu needs one.
                var menu = new ToolStripMenuItem();
                menu.Text = menu.Name = Localizer.GetSearchTypeText(cv.Value);
                menu.Size = new System.Drawing.Size(182, 22);
                menu.Tag = cv;

                contextMenuSearchType.Items.Add(menu);

                // Name is the initial search type. Assigning SearchType here runs
                // SelectSearchTypeItem over the items added so far, which sets the type button's
                // caption.
                if (cv.Value == UserSearchType.Name)
                {
                    menu.Checked = true;
                    this.SearchType = cv.Value;
                }
            }

            // Paired with RemoveEvent in Dispose. Without the removal, the shared command would
            // keep this form alive and keep calling into it.
            Command.UserListRecevied += UserListRecevied;

            // Local Value In
            colh_uNM.ColumnName = "uNM";
            colh_uNM.Text = GetStr("Sid.Frm_Txt_Name");

            // Both lists get the same six extra columns. ColumnName binds each header to a
            // UserTable column, and the Width values are the defaults that the phone hit test in
            // UserClickToCall adds up.
            SmartColumnHeader colh;
            colh = new SmartColumnHeader();
            colh.Name = "colh_poz";
            colh.Text = GetStr("Sid.Frm_Txt_Position");
            colh.Width = 80;
            colh.ColumnName = "poz";
            lstSearch.Columns.Add(colh);
            colh = new SmartColumnHeader();
            colh.Name = "colh_dept";
            colh.Text = GetStr("Sid.Frm_Txt_Dept");
            colh.Width = 120;
            colh.ColumnName = "dept";
            lstSearch.Columns.Add(colh);
            colh = new SmartColumnHeader();
            colh.Name = "colh_team";
            colh.Text = GetStr("Sid.Frm_Txt_TeamNm");
            colh.Width = 120;
            colh.ColumnName = "teamNM";
            lstSearch.Columns.Add(colh);
            colh = new SmartColumnHeader();
            colh.Name = "colh_tel1";
            colh.Text = GetStr("Sid.Frm_Txt_FullTel");
            colh.Width = 90;
            colh.ColumnName = "tel1";
            lstSearch.Columns.Add(colh);
            colh = new SmartColumnHeader();
            colh.Name = "colh_mob1";
            colh.Text = GetStr("Sid.Frm_Txt_Mobile");
            colh.Width = 125;
            colh.ColumnName = "mob1";
            lstSearch.Columns.Add(colh);
            colh = new SmartColumnHeader();
            colh.Name = "colh_business";
            colh.Text = GetStr("Sid.Frm_Txt_Biz");
            colh.Width = 130;
            colh.ColumnName = "biz";
            lstSearch.Columns.Add(colh);

            colh2_uNM.ColumnName = "uNM";
            colh2_uNM.Text = GetStr("Sid.Frm_Txt_Name");

            colh = new SmartColumnHeader();
            colh.Name = "colh_poz";
            colh.Text = GetStr("Sid.Frm_Txt_Position");
            colh.Width = 80;
            colh.ColumnName = "poz";
            lstSelect.Columns.Add(colh);
            colh = new SmartColumnHeader();
            colh.Name = "colh_dept";
            colh.Text = GetStr("Sid.Frm_Txt_Dept");
            colh.Width = 120;
            colh.ColumnName = "dept";
            lstSelect.Columns.Add(colh);
            colh = new SmartColumnHeader();
            colh.Name = "colh_team";
            colh.Text = GetStr("Sid.Frm_Txt_TeamNm");
            colh.Width = 120;
            colh.ColumnName = "teamNM";
            lstSelect.Columns.Add(colh);
            colh = new SmartColumnHeader();
            colh.Name = "colh_tel1";
            colh.Text = GetStr("Sid.Frm_Txt_FullTel");
            colh.Width = 90;
            colh.ColumnName = "tel1";
            lstSelect.Columns.Add(colh);
            colh = new SmartColumnHeader();
            colh.Name = "colh_mob1";
            colh.Text = GetStr("Sid.Frm_Txt_Mobile");
            colh.Width = 125;
            colh.ColumnName = "mob1";
            lstSelect.Columns.Add(colh);
            colh = new SmartColumnHeader();
            colh.Name = "colh_business";
            colh.Text = GetStr("Sid.Frm_Txt_Biz");
            colh.Width = 130;
            colh.ColumnName = "biz";
            lstSelect.Columns.Add(colh);

            _searchSortInfo = new SortInfo { SortColumHeader = lstSearch.Columns[0], SortOrder = SortOrder.Ascending };
            _selectSortInfo = new SortInfo { SortColumHeader = lstSelect.Columns[0], SortOrder = SortOrder.Ascending };

            // Search user
            _dtSearchUser = new UserTable { CaseSensitive = true };
            // DefaultValue 0 means rows merged in from a server table without this column arrive
            // unselected and stay visible under the "isSelected=0" filter.
            _dtSearchUser.Columns.Add(COL_IS_SELECTED, typeof(int)).DefaultValue = 0;
            _dvSearchUser = new DataView(_dtSearchUser) { Sort = _searchSortInfo.ToString() };

            // select user
            _dtSelectUser = new UserTable { CaseSensitive = true };
            // Both events go to the same handler, so adding a row and deleting one both
            // re-evaluate the button states.
            _dtSelectUser.RowChanged += SelectUser_RowChanged;
            _dtSelectUser.RowDeleted += SelectUser_RowChanged;
            _dvSelectUser = new DataView(_dtSelectUser) { Sort = _selectSortInfo.ToString() };

            //검색 리스트
            lstSearch.DrawMode = DrawMode.OwnerDrawFixed;
            lstSearch.DoubleClick += UserAddToSelectedList;
            lstSearch.SelectedIndexChanged += Search_SelectedIndexChanged;
            lstSearch.DisplayMember = "uNM";
            lstSearch.ValueMember = "uID";
            lstSearch.SortColumnHeader = _searchSortInfo.SortColumHeader;
            lstSearch.SortOrder = _searchSortInfo.SortOrder;
            lstSearch.DataSource = _dvSearchUser;
            lstSearch.ItemHeight = UIUtils.GetListItemHeight();

            lstSearch.ResetPainter();
            lstSearch.DataBinding();

            //선택 리스트
            lstSelect.DrawMode = DrawMode.OwnerDrawFixed;
            lstSelect.DoubleClick += UserRemoveToSelectedList;
            lstSelect.DisplayMember = "uNM";
            lstSelect.ValueMember = "uID";
            lstSelect.SortColumnHeader = _selectSortInfo.SortColumHeader;
            lstSelect.SortOrder = _selectSortInfo.SortOrder;
            lstSelect.DataSource = _dvSelectUser;
            lstSelect.ResetPainter();
            lstSelect.DataBinding();
            lstSelect.ItemHeight = UIUtils.GetListItemHeight();

            searchTextBox.Search += UserSearch;
            
            btnOk.IsSilverMode = UIUtils.IsSilverMode;
            btnOk.Click += OnDialogResult_OK;

            btnSelect.IsSilverMode = UIUtils.IsSilverMode;
            btnSelect.Click += UserAddToSelectedList;
            btnRefresh.IsSilverMode = UIUtils.IsSilverMode;
            btnRefresh.Click += SearchClearItemClick;
            btnSelectAll.IsSilverMode = UIUtils.IsSilverMode;
            btnSelectAll.Click += SelectAllClick;

            chkOnline.CheckedChanged += OnlyOnline_CheckedChanged;

            btnSearchType.IsSilverMode = UIUtils.IsSilverMode;
            // btnSearchType's Location is relative to pnlTop, which is docked at the form's client
            // origin, so converting it through the form gives the button's screen point. The menu
            // opens one pixel above the button's bottom edge.
            btnSearchType.Click += delegate
            {
                var p = this.PointToScreen(btnSearchType.Location);
                contextMenuSearchType.Show(new System.Drawing.Point(p.X, p.Y + btnSearchType.Height - 1));
            };
            contextMenuSearchType.ItemClicked +=
                delegate(object snd, ToolStripItemClickedEventArgs ev)
                {
                    SelectSearchTypeItem(((ComboBoxValue<UserSearchType>)ev.ClickedItem.Tag).Value);
                };

            pnlTop.Height = UIUtils.GetTopPanelHeight();

            pnlBottomMenu.Height = UIUtils.GetTopPanelHeight();
            pnl_searchTextBox.Padding = UIUtils.IsSilverMode
                                            ? new System.Windows.Forms.Padding(5, 5, 5, 5)
                                            : new System.Windows.Forms.Padding(5, 1, 5, 1);


            btnDel.IsSilverMode = UIUtils.IsSilverMode;
            btnDel.Click += UserRemoveToSelectedList;
            btnDelAll.IsSilverMode = UIUtils.IsSilverMode;
            btnDelAll.Click += UserRemoveAll;

            btnChat.IsSilverMode = UIUtils.IsSilverMode;
            btnChat.Click += OnChatting;
            btnSendMsg.IsSilverMode = UIUtils.IsSilverMode;
            btnSendMsg.Click += OnSendMessage;
            btnUserAdd.IsSilverMode = UIUtils.IsSilverMode;
            btnUserAdd.Click += OnUserJoin;

            // Called once by hand to install the initial "isSelected=0" filter and fill both count
            // labels before the form is shown.
            OnlyOnline_CheckedChanged(this, null);
            // Changing the width and then restoring it raises resize events, so docked children
            // lay out again after the panel heights set above.
            this.Width += 1;
            this.Width -= 1;
            SetSearchEmptyVisible(false);
            this.ResumeLayout();
        }

        /// <summary>
        /// Checks only the item whose Tag matches selectedType, copies its caption onto the type
        /// button and stores the type. An item without a ComboBoxValue Tag would make cv null here.
        /// </summary>
        private void SelectSearchTypeItem(UserSearchType selectedType)
        {
            foreach (ToolStripMenuItem item in contextMenuSearchType.Items)
            {
                var cv = item.Tag as ComboBoxValue<UserSearchType>;

                if (cv.Value == selectedType)
                {
                    this.btnSearchType.Text = cv.Caption;
                    this.SearchType = cv.Value;
                    item.Checked = true;
                }
                else
                {
                    item.Checked = false;
                }
            }
        }

        #endregion

        #region Override methods

        protected override void CreateHandle()
        {
            base.CreateHandle();
        }

        /// <summary>
        /// Enables the delete, chat, message and add buttons only when the selection view has at
        /// least one row.
        /// </summary>
        private void PowerCheck()
        {
            btnDel.Enabled = btnDelAll.Enabled = btnChat.Enabled = btnSendMsg.Enabled = btnUserAdd.Enabled = (_dvSelectUser.Count > 0);
        }

        // Load시 검색창으로 선택하기
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // A one-shot 500 ms timer that moves focus to the search box after load. timer_Tick
            // stops and disposes it on the first tick.
            Timer timerFocus = new Timer { Interval = 500 };

            timerFocus.Tick += timer_Tick;

            timerFocus.Start();
        }

        private void RemoveEvent()
        {
            Command.UserListRecevied -= UserListRecevied;
        }

        /// <summary>
        /// Stops and disposes the sending timer, so it fires at most once.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            Timer t = sender as Timer;
            if (t == null)
            {
                return;
            }

            t.Stop();
            t.Dispose();

            searchTextBox.Focus();
        }

        /// <summary>
        /// Focus goes back to the search box every time the form is activated, not only on load.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            searchTextBox.Focus();
        }

        /// <summary>
        /// 조회 결과 메시지 컨테이너 보이기/감추기
        /// </summary>
        /// <param name="visible"></param>
        private void SetSearchEmptyVisible(bool visible)
        {
            // While the "no results" panel is shown, select and select-all are disabled, because
            // there is nothing to pick.
            pnlSearchEmpty.Visible = visible;
            btnSelectAll.Enabled = !visible;
            btnSelect.Enabled = !visible;
        }

        #endregion

        #region 검색 창 로직

        /// <summary>
        /// 검색결과 초기화
        /// - 전체 파괴
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchClearItemClick(object sender, EventArgs e)
        {
            // Clears only the result table. The selection table is untouched, so chosen users stay
            // chosen across searches.
            _dtSearchUser.Rows.Clear();
            lstSearch.DataBinding();
            RefreshUserCount();
        }

        /// <summary>
        /// 검색결과 전체 선택
        /// </summary>
        /// <remarks>
        /// - 검색결과 필터에서 걸린 것은 선택 대상에서 제외합니다.
        /// </remarks>
        private void SelectAllClick(object sender, EventArgs e)
        {
            // Walks the filtered view, so results hidden by the online filter or already marked
            // isSelected=1 are never added.
            DataRow dr, tr;
            DataRow[] dra;

            foreach (DataRowView drv in _dvSearchUser)
            {
                tr = drv.Row;
                if (tr == null || !tr.DataRowIsActive()) continue;

                // When a user with the same uID and uTY is already selected, no duplicate is
                // added; the result row is only marked so the filter hides it.
                dra = _dtSelectUser.Find(tr.GetString("uID"), (UserType)tr.GetByte("uTY"));
                if (dra.Length != 0)
                {
                    tr[COL_IS_SELECTED] = 1;
                    continue;
                }

                // Copies the result row's values into a new selection row, which raises RowChanged
                // and updates the buttons, and then hides the source row.
                dr = _dtSelectUser.NewRow();
                tr.DataRowCopy(ref dr);
                _dtSelectUser.Rows.Add(dr);
                tr[COL_IS_SELECTED] = 1;
            }

            RefreshUserCount();
        }

        /// <summary>
        /// 온라인표시자만 보기 여부
        /// </summary>
        private void OnlyOnline_CheckedChanged(object sender, EventArgs e)
        {
            // The base filter hides rows already moved to the selection list. When "online only"
            // is checked, rows whose sta equals any of the three listed values are hidden as well.
            string strFilter = "isSelected=0";

            if (chkOnline.Checked)
            {
                strFilter +=
                    string.Format("AND ({0}<>{1} AND {0}<>{2}AND {0}<>{3})"
                            , "sta"
                            , 7
                            , 0
                            , 8
                            );
            }

            // Assigning RowFilter re-filters the view immediately, so the count shown next
            // reflects the visible rows only.
            _dvSearchUser.RowFilter = strFilter;
            RefreshUserCount();
        }

        /// <summary>
        /// btnSelect is enabled only while at least one result row is highlighted.
        /// </summary>
        private void Search_SelectedIndexChanged(object sender, EventArgs e)
        {
            //검색리스트에서 선택여부
            btnSelect.Enabled = lstSearch.SelectedDataRows.Count != 0;
        }

        /// <summary>
        /// 테이블의 전화번호를 클릭하면 전화를 걸어줌
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserClickToCall(object sender, EventArgs e)
        {
            // Acts only on a left click that lands in a column. The clicked row comes from
            // SelectedDataRow.
            MouseEventArgs mev = e as MouseEventArgs;

            if (mev == null || (mev != null && mev.Button != MouseButtons.Left)) return;

            int clickedColumn = lstSearch.GetColumnIndexAtPoint(mev.X);

            if (clickedColumn == -1) return;
            string wichCol = lstSearch.Columns[clickedColumn].ColumnName; // 어떤 컬럼을 클릭 했는지 알기 위한것.

            int startX, stopX, fromY, toY;
            startX = 0;
            stopX = 0;
            fromY = 2;
            toY = 18;

            // The clicked column's right edge is the sum of the widths of columns 0 through the
            // clicked one. With the default widths, a click on tel1 (index 4) gives
            // 110+80+120+120+90 = 520, so the hot zone runs from x=504 to 520.
            for (int i = 0; i <= clickedColumn; i++)
            {
                stopX += lstSearch.Columns[i].Width;
            }
            startX = stopX - 16; // 전화번호 컬럼 사이즈

            fromY += 23 + lstSearch.SelectedIndex * lstSearch.ItemHeight; // 23:헤더폭
            toY += 23 + lstSearch.SelectedIndex * lstSearch.ItemHeight;

            DataRow dr = lstSearch.SelectedDataRow;

            string called = "";

            switch (wichCol)
            {
                case "tel1":
                    if (startX <= mev.X && mev.X <= stopX) called = dr["tel1"].ToString();
                    break;

                case "mob1":
                    if (startX <= mev.X && mev.X <= stopX) called = dr["mob1"].ToString();
                    break;
            }

            // Dashes are stripped before dialing. An idle phone places the call, a ringing or
            // active phone hangs up, and any other status does nothing.
            if (called != "")
            {
                called = called.Replace("-", "");

                if (MyInfo.Instance.PhoneStatus == PhoneStatusType.Idle)
                {
                    PhoneActionHandler.CallPhoneCall(this, this, called);
                }
                else if (MyInfo.Instance.PhoneStatus == PhoneStatusType.Ring
                    || MyInfo.Instance.PhoneStatus == PhoneStatusType.Active)
                {
                    PhoneActionHandler.CallHangUp(this, this);
                }
            }
        }

        #endregion

        #region 리스트의 사용자 추가/삭제 로직

        /// <summary>
        /// 대화상대 리스트에 사용자 추가
        /// </summary>
        private void UserAddToSelectedList(object sender, EventArgs e)
        {
            // Serves both the double-click and btnSelect. Unlike SelectAllClick, it works on the
            // highlighted rows only and skips the same duplicates by uID and uTY.
            if (Control.MouseButtons == MouseButtons.Right) return;
            if (lstSearch.SelectedDataRows == null) return;

            DataRow dr;
            DataRow[] dra;

            foreach (DataRow tr in lstSearch.SelectedDataRows)
            {
                if (tr == null || !tr.DataRowIsActive()) continue;

                dra = _dtSelectUser.Find(tr.GetString("uID"), (UserType)tr.GetByte("uTY"));
                if (dra.Length != 0)
                {
                    tr[COL_IS_SELECTED] = 1;
                    continue;
                }

                dr = _dtSelectUser.NewRow();
                tr.DataRowCopy(ref dr);
                _dtSelectUser.Rows.Add(dr);
                tr[COL_IS_SELECTED] = 1;
            }

            RefreshUserCount();
        }

        /// <summary>
        /// 대화상대 리스트에 사용자 삭제
        /// </summary>
        private void UserRemoveToSelectedList(object sender, EventArgs e)
        {
            // For each highlighted user, sets the matching result row back to isSelected=0 so it
            // reappears, then deletes the selection row. If a newer search no longer contains the
            // user, only the deletion happens.
            if (Control.MouseButtons == MouseButtons.Right) return;
            if (_dtSelectUser.Rows.Count == 0) return;
            if (lstSelect.SelectedDataRows == null) return;

            DataRow[] dra;

            foreach (DataRow tr in lstSelect.SelectedDataRows)
            {
                if (tr == null || !tr.DataRowIsActive()) continue;

                dra = _dtSearchUser.Find(tr.GetString("uID"), (UserType)tr.GetByte("uTY"));
                if (dra.Length != 0)
                {
                    dra[0][COL_IS_SELECTED] = 0;
                }

                tr.Delete();
            }

            RefreshUserCount();
        }

        /// <summary>
        /// 대화상대 리스트에 사용자 전체 삭제
        /// </summary>
        private void UserRemoveAll(object sender, EventArgs e)
        {
            // The rows are copied to an array first. Deleting a row that was added and never
            // accepted removes it from Rows, which would break enumeration of the live collection.
            DataRow[] dra, sra = new DataRow[_dtSelectUser.Rows.Count];
            _dtSelectUser.Rows.CopyTo(sra, 0);

            foreach (DataRow tr in sra)
            {
                dra = _dtSearchUser.Find(tr.GetString("uID"), (UserType)tr.GetByte("uTY"));
                if (dra.Length != 0)
                {
                    dra[0][COL_IS_SELECTED] = 0;
                }

                tr.Delete();
            }

            RefreshUserCount();
        }

        #endregion

        private string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        /// <summary>
        /// 하단 유저카운트 갱신
        /// </summary>
        private void RefreshUserCount()
        {
            // 조건검색 후 검색결과: 000명
            lblSearchCountInfo.Text = string.Format(GetStr("Sid.Frm_Sch_ResultCnt"), _dvSearchUser.Count.ToString("#,##0"));

            // 000명이 선택되었습니다.
            lblSelectedCountInfo.Text = string.Format("{0} {1}", _dtSelectUser.Rows.Count.ToString("#,##0"), GetStr("Sid.Frm_Sch_StatusInfo"));
        }

        /// <summary>
        /// 대화상대 리스트에 데이터 삽입/삭제시
        /// 버튼 활성화 체크
        /// </summary>
        private void SelectUser_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // OK, delete and delete-all only need a non-empty selection. Chat, note and add also
            // need at least one user whose origin type is Elmera, the same filter the action
            // handlers apply.
            bool enabled = _dtSelectUser.Rows.Count > 0;

            btnOk.Enabled = enabled;

            btnDel.Enabled = enabled;
            btnDelAll.Enabled = enabled;

            // hasPhone and canChat are set together by the same origin-type check.
            bool hasPhone = false;
            bool canChat = false;
            bool hasMobile = false;
            bool hasMail = false;

            UserType oriType;
            string phone, mail;

            // Each check is skipped once its flag is true, but the loop still visits every row.
            foreach (DataRow dr in _dtSelectUser.Rows)
            {
                if (!hasPhone)
                {
                    oriType = UserTable.GetOriginUserType(dr);
                    if (oriType == UserType.Elmera)
                    {
                        hasPhone = canChat = true;
                    }
                }

                if (!hasMobile)
                {
                    phone = dr.GetString("mob1");
                    if (!string.IsNullOrEmpty(phone)) hasMobile = true;
                }

                if (!hasMail)
                {
                    mail = dr.GetString("eml1");
                    if (!string.IsNullOrEmpty(mail)) hasMail = true;
                }
            }

            btnSendMsg.Enabled = enabled && hasPhone;
            btnChat.Enabled = enabled && canChat;
            btnUserAdd.Enabled = enabled && hasPhone;
        }

        /// <summary>
        /// 조건 검색
        /// </summary>
        /// <remarks>
        /// - 조건 검색 전에 검색리스트를 먼저 Clear 해줌으로서,
        ///   이미 대화상대에 추가된 사용자도 보여줌.
        /// </remarks>
        internal void UserSearch(object sender, EventArgs e)
        {
            // Empty text does nothing. Passing this form as the owner lets UserListRecevied accept
            // only its own reply, which arrives later through the event. Selecting the whole text
            // lets the next typing replace it.
            if (!string.IsNullOrEmpty(this.SearchText))
            {
                SearchClearItemClick(sender, EventArgs.Empty);
                Command.GetUserList(this, GroupType.FindUser, 0, false, SearchType, SearchText);
                searchTextBox.TextFullSelect();
            }
        }

        /// <summary>
        /// 검색 완료 후 실행되는 메서드
        /// </summary>
        private void UserListRecevied(object sender, DataTableEventArgs e)
        {
            // Replies to other forms are dropped. Invoke re-enters this method on the UI thread
            // with the same arguments, and that second call passes the InvokeRequired check.
            if (e.Owner != this) return;

            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<DataTableEventArgs>(UserListRecevied), sender, e);
                return;
            }

            foreach (DataTable dt in e.Tables)
            {
                // Only a table named "User" in a FindUser reply is merged. An empty "User" table
                // shows a message box instead.
                if (string.Equals(dt.TableName, "User") && e.GroupType == GroupType.FindUser)
                {
                    if (dt.Rows.Count > 0)
                    {
                        _dtSearchUser.Merge(dt);
                        RefreshUserCount();
                    }
                    else
                    {
                        ClientUtils.ShowMessage(this, GetStr("Sid.Frm_Txt_SchResultEmpty"), GetStr("Sid.Frm_Txt_Search"));
                    }
                }
            }
            // Uses the filtered count. If every result is hidden as already selected or offline,
            // the "no results" panel still appears.
            SetSearchEmptyVisible(_dvSearchUser.Count <= 0);
        }

        /// <summary>
        /// 대화시작
        /// </summary>
        private void OnChatting(object sender, EventArgs e)
        {
            // Closes the form only when the number of users of origin type Elmera is between 1 and
            // ChatUserLimit. With a limit of 10 and 12 such users, a warning appears and the form
            // stays open; with none, nothing happens.
            var li = new List<UserInfo>();

            foreach (DataRow dr in this.UserList)
            {
                // Only users whose origin type is Elmera can join a chat. Others in the
                // selection are left out silently.
                if (UserTable.GetOriginUserType(dr) == UserType.Elmera)
                {
                    li.Add(new UserInfo(dr));
                }
            }

            if (li.Count > 0 && li.Count <= MyInfo.Instance.Config.ChatUserLimit)
            {
                var item = new UxBarItem("control", "chatting", "chatting");
                var ev = new ActionEventArgs(this, "frmSearch", item, li.ToArray());
                ActionManager.ActionProc(this, ev);

                this.Close();
            }
            else if (li.Count > MyInfo.Instance.Config.ChatUserLimit)
            {
                string capKey = GetStr("Sid.Frm_Chat_Cap") + " - " + GetStr("Sid.Frm_Chat_Cap_ReceiverOver");
                string str = string.Format(GetStr("Sid.Frm_Chat_Fmt_ReceiverOver"), MyInfo.Instance.Config.ChatUserLimit);

                DevExpress.XtraEditors.XtraMessageBox.Show(this, str, capKey, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Unlike chat, this closes the form even when no user passed the filter and no action was
        /// sent.
        /// </summary>
        private void OnSendMessage(object sender, EventArgs e)
        {
            // Same Elmera filter as chat, but with no receiver limit.
            var li = new List<UserInfo>();

            foreach (DataRow dr in this.UserList)
            {
                if (UserTable.GetOriginUserType(dr) == UserType.Elmera)
                {
                    li.Add(new UserInfo(dr));
                }
            }

            if (li.Count > 0)
            {
                var item = new UxBarItem("control", "write_message", "write_message");
                var ev = new ActionEventArgs(this, "frmSearch", item, li.ToArray());
                ActionManager.ActionProc(this, ev);
            }

            this.Close();
        }

        /// <summary>
        /// A SmsReceiverLimit of -1 means no limit. With a limit of 5 and 6 users, a warning
        /// appears and the form stays open; with 0 users, nothing happens. The warning caption is
        /// built from the form's own Text.
        /// </summary>
        private void OnSendSms(object sender, EventArgs e)
        {
            int smsLimit = MyInfo.Instance.Config.SmsReceiverLimit;

            var li = new List<UserInfo>();

            foreach (DataRow dr in this.UserList)
            {
                if (UserTable.GetOriginUserType(dr) == UserType.Elmera)
                {
                    li.Add(new UserInfo(dr));
                }
            }

            if ((li.Count > 0 && smsLimit == -1)
                || (li.Count > 0 && smsLimit != -1 && li.Count <= smsLimit))
            {
                var item = new UxBarItem("control", "write_sms", "write_sms");
                var ev = new ActionEventArgs(this, "frmSearch", item, li.ToArray());
                ActionManager.ActionProc(this, ev);

                this.Close();
            }
            else if (smsLimit != -1 && li.Count > smsLimit)
            {
                string capKey = (this.Text ?? string.Empty) + " - " + GetStr("Sid.Frm_Sms_Cap_ReceiverOver");
                string str = string.Format(GetStr("Sid.Frm_Sms_Fmt_ReceiverOver"), smsLimit);

                DevExpress.XtraEditors.XtraMessageBox.Show(this, str, capKey, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Sends the add action for the users of origin type Elmera but leaves the form open.
        /// </summary>
        private void OnUserJoin(object sender, EventArgs e)
        {
            var li = new List<UserInfo>();

            foreach (DataRow dr in this.UserList)
            {
                if (UserTable.GetOriginUserType(dr) == UserType.Elmera)
                {
                    li.Add(new UserInfo(dr));
                }
            }

            if (li.Count > 0)
            {
                var item = new UxBarItem("control", "user_join", "user_join");
                var ev = new ActionEventArgs(this, "frmSearch", item, li.ToArray());
                ActionManager.ActionProc(this, ev);
            }
        }

        /// <summary>
        /// The caller sees DialogResult.OK and reads the chosen rows through UserList.
        /// </summary>
        private void OnDialogResult_OK(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnDialogResult_Cancel(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// RemoveEvent sits outside the disposing check, so it runs on both the disposing and the
        /// finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            this.RemoveEvent();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// FixedPanel is set to Panel2, so the selection list keeps its height when the form
        /// resizes and the result list absorbs the change.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitter;
        private UserListBox lstSearch;
        private UserListBox lstSelect;
        private System.Windows.Forms.Panel pnlBottomStatus;
        private SmartColumnHeader colh_uNM;
        private SmartColumnHeader colh2_uNM;
        /// <summary>
        /// Anchored to None inside the upper splitter panel, so it keeps its relative position over
        /// lstSearch as that panel resizes.
        /// </summary>
        private System.Windows.Forms.Panel pnlSearchEmpty;
        private System.Windows.Forms.Label lblSearchEmpty;
        private System.Windows.Forms.PictureBox picSearchEmpty;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.CheckBox chkOnline;
        private System.Windows.Forms.Panel pnlBottomMenu;
        private System.Windows.Forms.Label lblSelectedCountInfo;
        private System.Windows.Forms.ContextMenuStrip contextMenuSearchType;
        private ImageTextButton btnUserAdd;
        private ImageTextButton btnSendMsg;
        private ImageTextButton btnChat;
        private ImageTextButton btnOk;
        private ImageTextButton btnDelAll;
        private ImageTextButton btnDel;
        private ImageTextButton btnSearchType;
        private ImageTextButton btnRefresh;
        private ImageTextButton btnSelect;
        private ImageTextButton btnSelectAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblSearchCountInfo;
        private System.Windows.Forms.Panel pnl_searchTextBox;
        private SearchTextBox searchTextBox;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearch));
            this.splitter = new System.Windows.Forms.SplitContainer();
            this.pnlSearchEmpty = new System.Windows.Forms.Panel();
            this.lblSearchEmpty = new System.Windows.Forms.Label();
            this.picSearchEmpty = new System.Windows.Forms.PictureBox();
            this.lstSearch = new UserListBox();
            this.colh_uNM = new SmartColumnHeader();
            this.lstSelect = new UserListBox();
            this.colh2_uNM = new SmartColumnHeader();
            this.pnlBottomStatus = new System.Windows.Forms.Panel();
            this.lblSelectedCountInfo = new System.Windows.Forms.Label();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnSelect = new ImageTextButton();
            this.btnSelectAll = new ImageTextButton();
            this.btnRefresh = new ImageTextButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblSearchCountInfo = new System.Windows.Forms.Label();
            this.chkOnline = new System.Windows.Forms.CheckBox();
            this.pnl_searchTextBox = new System.Windows.Forms.Panel();
            this.searchTextBox = new SearchTextBox();
            this.btnSearchType = new ImageTextButton();
            this.pnlBottomMenu = new System.Windows.Forms.Panel();
            this.btnUserAdd = new ImageTextButton();
            this.btnSendMsg = new ImageTextButton();
            this.btnChat = new ImageTextButton();
            this.btnOk = new ImageTextButton();
            this.btnDelAll = new ImageTextButton();
            this.btnDel = new ImageTextButton();
            this.contextMenuSearchType = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitter)).BeginInit();
            this.splitter.Panel1.SuspendLayout();
            this.splitter.Panel2.SuspendLayout();
            this.splitter.SuspendLayout();
            this.pnlSearchEmpty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchEmpty)).BeginInit();
            this.pnlBottomStatus.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnl_searchTextBox.SuspendLayout();
            this.pnlBottomMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitter.Location = new System.Drawing.Point(0, 25);
            this.splitter.Name = "splitter";
            this.splitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitter.Panel1
            // 
            this.splitter.Panel1.Controls.Add(this.pnlSearchEmpty);
            this.splitter.Panel1.Controls.Add(this.lstSearch);
            this.splitter.Panel1MinSize = 100;
            // 
            // splitter.Panel2
            // 
            this.splitter.Panel2.Controls.Add(this.lstSelect);
            this.splitter.Panel2MinSize = 100;
            this.splitter.Size = new System.Drawing.Size(815, 351);
            this.splitter.SplitterDistance = 164;
            this.splitter.TabIndex = 1;
            // 
            // pnlSearchEmpty
            // 
            this.pnlSearchEmpty.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlSearchEmpty.BackColor = System.Drawing.Color.White;
            this.pnlSearchEmpty.Controls.Add(this.lblSearchEmpty);
            this.pnlSearchEmpty.Controls.Add(this.picSearchEmpty);
            this.pnlSearchEmpty.Location = new System.Drawing.Point(249, 67);
            this.pnlSearchEmpty.Name = "pnlSearchEmpty";
            this.pnlSearchEmpty.Size = new System.Drawing.Size(325, 56);
            this.pnlSearchEmpty.TabIndex = 2;
            // 
            // lblSearchEmpty
            // 
            this.lblSearchEmpty.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblSearchEmpty.AutoSize = true;
            this.lblSearchEmpty.Font = new System.Drawing.Font("맑은 고딕", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSearchEmpty.ForeColor = System.Drawing.Color.DimGray;
            this.lblSearchEmpty.Location = new System.Drawing.Point(82, 12);
            this.lblSearchEmpty.Name = "lblSearchEmpty";
            this.lblSearchEmpty.Size = new System.Drawing.Size(221, 30);
            this.lblSearchEmpty.TabIndex = 1;
            this.lblSearchEmpty.Text = "검색 결과가 없습니다.";
            // 
            // picSearchEmpty
            // 
            this.picSearchEmpty.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.picSearchEmpty.Image = ((System.Drawing.Image)(resources.GetObject("picSearchEmpty.Image")));
            this.picSearchEmpty.Location = new System.Drawing.Point(19, 4);
            this.picSearchEmpty.Name = "picSearchEmpty";
            this.picSearchEmpty.Size = new System.Drawing.Size(48, 48);
            this.picSearchEmpty.TabIndex = 0;
            this.picSearchEmpty.TabStop = false;
            // 
            // lstSearch
            // 
            this.lstSearch.BackColor = System.Drawing.Color.White;
            this.lstSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstSearch.CheckBoxs = true;
            this.lstSearch.ColumnEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(165)))), ((int)(((byte)(224)))));
            this.lstSearch.Columns.AddRange(new Gallatia.Windows.Forms.SmartColumnHeader[] {
            this.colh_uNM});
            this.lstSearch.ColumnStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lstSearch.ColumnWidth = 60;
            this.lstSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstSearch.GridLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lstSearch.ItemHeight = 21;
            this.lstSearch.ItemPadding = new System.Windows.Forms.Padding(0);
            this.lstSearch.Location = new System.Drawing.Point(0, 0);
            this.lstSearch.MultiSelect = true;
            this.lstSearch.Name = "lstSearch";
            this.lstSearch.Padding = new System.Windows.Forms.Padding(1);
            this.lstSearch.Size = new System.Drawing.Size(815, 164);
            this.lstSearch.TabIndex = 1;
            this.lstSearch.ViewMode = Gallatia.Windows.Forms.ViewMode.Report;
            this.lstSearch.ViewStatusImage = true;
            // 
            // colh_uNM
            // 
            this.colh_uNM.ColumnName = "";
            this.colh_uNM.DisplayIndex = 0;
            this.colh_uNM.Name = "colh_uNM";
            this.colh_uNM.Text = "이름";
            this.colh_uNM.Width = 110;
            // 
            // lstSelect
            // 
            this.lstSelect.BackColor = System.Drawing.Color.White;
            this.lstSelect.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstSelect.ColumnEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(165)))), ((int)(((byte)(224)))));
            this.lstSelect.Columns.AddRange(new Gallatia.Windows.Forms.SmartColumnHeader[] {
            this.colh2_uNM});
            this.lstSelect.ColumnStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lstSelect.ColumnWidth = 60;
            this.lstSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstSelect.GridLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lstSelect.ItemHeight = 21;
            this.lstSelect.ItemPadding = new System.Windows.Forms.Padding(0);
            this.lstSelect.Location = new System.Drawing.Point(0, 0);
            this.lstSelect.MultiSelect = true;
            this.lstSelect.Name = "lstSelect";
            this.lstSelect.Size = new System.Drawing.Size(815, 183);
            this.lstSelect.TabIndex = 1;
            this.lstSelect.ViewMode = Gallatia.Windows.Forms.ViewMode.Report;
            this.lstSelect.ViewStatusImage = true;
            // 
            // colh2_uNM
            // 
            this.colh2_uNM.ColumnName = "";
            this.colh2_uNM.DisplayIndex = 0;
            this.colh2_uNM.Name = "colh2_uNM";
            this.colh2_uNM.Text = "이름";
            this.colh2_uNM.Width = 110;
            // 
            // pnlBottomStatus
            // 
            this.pnlBottomStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(62)))), ((int)(((byte)(74)))));
            this.pnlBottomStatus.Controls.Add(this.lblSelectedCountInfo);
            this.pnlBottomStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottomStatus.Location = new System.Drawing.Point(0, 401);
            this.pnlBottomStatus.Name = "pnlBottomStatus";
            this.pnlBottomStatus.Size = new System.Drawing.Size(815, 29);
            this.pnlBottomStatus.TabIndex = 1;
            this.pnlBottomStatus.Tag = "33";
            // 
            // lblSelectedCountInfo
            // 
            this.lblSelectedCountInfo.AutoSize = true;
            this.lblSelectedCountInfo.ForeColor = System.Drawing.Color.White;
            this.lblSelectedCountInfo.Location = new System.Drawing.Point(2, 8);
            this.lblSelectedCountInfo.Name = "lblSelectedCountInfo";
            this.lblSelectedCountInfo.Size = new System.Drawing.Size(152, 14);
            this.lblSelectedCountInfo.TabIndex = 7;
            this.lblSelectedCountInfo.Text = "000 명이 선택 되었습니다.";
            this.lblSelectedCountInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.SystemColors.Control;
            this.pnlTop.Controls.Add(this.btnSelect);
            this.pnlTop.Controls.Add(this.btnSelectAll);
            this.pnlTop.Controls.Add(this.btnRefresh);
            this.pnlTop.Controls.Add(this.panel2);
            this.pnlTop.Controls.Add(this.chkOnline);
            this.pnlTop.Controls.Add(this.pnl_searchTextBox);
            this.pnlTop.Controls.Add(this.btnSearchType);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(815, 25);
            this.pnlTop.TabIndex = 6;
            // 
            // btnSelect
            // 
            this.btnSelect.AutoSize = true;
            this.btnSelect.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnSelect.DefaultImage")));
            this.btnSelect.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSelect.FlatAppearance.BorderSize = 0;
            this.btnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelect.ForeColor = System.Drawing.Color.White;
            this.btnSelect.Image = ((System.Drawing.Image)(resources.GetObject("btnSelect.Image")));
            this.btnSelect.IsSilverMode = false;
            this.btnSelect.Location = new System.Drawing.Point(483, 0);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnSelect.SilverImage")));
            this.btnSelect.Size = new System.Drawing.Size(57, 25);
            this.btnSelect.TabIndex = 16;
            this.btnSelect.Text = "선택";
            this.btnSelect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelect.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSelect.UseVisualStyleBackColor = true;
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.AutoSize = true;
            this.btnSelectAll.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnSelectAll.DefaultImage")));
            this.btnSelectAll.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSelectAll.FlatAppearance.BorderSize = 0;
            this.btnSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectAll.ForeColor = System.Drawing.Color.White;
            this.btnSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectAll.Image")));
            this.btnSelectAll.IsSilverMode = false;
            this.btnSelectAll.Location = new System.Drawing.Point(540, 0);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnSelectAll.SilverImage")));
            this.btnSelectAll.Size = new System.Drawing.Size(81, 25);
            this.btnSelectAll.TabIndex = 17;
            this.btnSelectAll.Text = "전체선택";
            this.btnSelectAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSelectAll.UseVisualStyleBackColor = true;
            // 
            // btnRefresh
            // 
            this.btnRefresh.AutoSize = true;
            this.btnRefresh.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnRefresh.DefaultImage")));
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.IsSilverMode = false;
            this.btnRefresh.Location = new System.Drawing.Point(621, 0);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnRefresh.SilverImage")));
            this.btnRefresh.Size = new System.Drawing.Size(69, 25);
            this.btnRefresh.TabIndex = 15;
            this.btnRefresh.Text = "초기화";
            this.btnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRefresh.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblSearchCountInfo);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(690, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5);
            this.panel2.Size = new System.Drawing.Size(125, 25);
            this.panel2.TabIndex = 19;
            // 
            // lblSearchCountInfo
            // 
            this.lblSearchCountInfo.AutoSize = true;
            this.lblSearchCountInfo.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblSearchCountInfo.ForeColor = System.Drawing.Color.White;
            this.lblSearchCountInfo.Location = new System.Drawing.Point(24, 5);
            this.lblSearchCountInfo.Name = "lblSearchCountInfo";
            this.lblSearchCountInfo.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblSearchCountInfo.Size = new System.Drawing.Size(96, 14);
            this.lblSearchCountInfo.TabIndex = 7;
            this.lblSearchCountInfo.Text = "검색결과: 000명";
            this.lblSearchCountInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkOnline
            // 
            this.chkOnline.AutoSize = true;
            this.chkOnline.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkOnline.ForeColor = System.Drawing.Color.White;
            this.chkOnline.Location = new System.Drawing.Point(204, 0);
            this.chkOnline.Name = "chkOnline";
            this.chkOnline.Size = new System.Drawing.Size(142, 25);
            this.chkOnline.TabIndex = 3;
            this.chkOnline.Text = "온라인 사용자만 보기";
            this.chkOnline.UseVisualStyleBackColor = true;
            // 
            // pnl_searchTextBox
            // 
            this.pnl_searchTextBox.Controls.Add(this.searchTextBox);
            this.pnl_searchTextBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnl_searchTextBox.Location = new System.Drawing.Point(50, 0);
            this.pnl_searchTextBox.Name = "pnl_searchTextBox";
            this.pnl_searchTextBox.Padding = new System.Windows.Forms.Padding(5, 1, 5, 1);
            this.pnl_searchTextBox.Size = new System.Drawing.Size(154, 25);
            this.pnl_searchTextBox.TabIndex = 18;
            // 
            // searchTextBox
            // 
            this.searchTextBox.BackColor = System.Drawing.Color.White;
            this.searchTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchTextBox.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.searchTextBox.Location = new System.Drawing.Point(5, 1);
            this.searchTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(144, 23);
            this.searchTextBox.TabIndex = 2;
            this.searchTextBox.WaterMarkText = "이름/직급/부서 등으로 검색할 수 있습니다.";
            // 
            // btnSearchType
            // 
            this.btnSearchType.AutoSize = true;
            this.btnSearchType.BackColor = System.Drawing.Color.Transparent;
            this.btnSearchType.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnSearchType.DefaultImage")));
            this.btnSearchType.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSearchType.FlatAppearance.BorderSize = 0;
            this.btnSearchType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearchType.ForeColor = System.Drawing.Color.White;
            this.btnSearchType.Image = ((System.Drawing.Image)(resources.GetObject("btnSearchType.Image")));
            this.btnSearchType.IsSilverMode = false;
            this.btnSearchType.Location = new System.Drawing.Point(0, 0);
            this.btnSearchType.Name = "btnSearchType";
            this.btnSearchType.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnSearchType.SilverImage")));
            this.btnSearchType.Size = new System.Drawing.Size(50, 25);
            this.btnSearchType.TabIndex = 11;
            this.btnSearchType.Text = "유형";
            this.btnSearchType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSearchType.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnSearchType.UseVisualStyleBackColor = false;
            // 
            // pnlBottomMenu
            // 
            this.pnlBottomMenu.BackColor = System.Drawing.Color.Transparent;
            this.pnlBottomMenu.Controls.Add(this.btnUserAdd);
            this.pnlBottomMenu.Controls.Add(this.btnSendMsg);
            this.pnlBottomMenu.Controls.Add(this.btnChat);
            this.pnlBottomMenu.Controls.Add(this.btnOk);
            this.pnlBottomMenu.Controls.Add(this.btnDelAll);
            this.pnlBottomMenu.Controls.Add(this.btnDel);
            this.pnlBottomMenu.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottomMenu.Location = new System.Drawing.Point(0, 376);
            this.pnlBottomMenu.Name = "pnlBottomMenu";
            this.pnlBottomMenu.Size = new System.Drawing.Size(815, 25);
            this.pnlBottomMenu.TabIndex = 2;
            this.pnlBottomMenu.Tag = "33";
            // 
            // btnUserAdd
            // 
            this.btnUserAdd.AutoSize = true;
            this.btnUserAdd.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnUserAdd.DefaultImage")));
            this.btnUserAdd.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnUserAdd.FlatAppearance.BorderSize = 0;
            this.btnUserAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUserAdd.ForeColor = System.Drawing.Color.Black;
            this.btnUserAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnUserAdd.Image")));
            this.btnUserAdd.IsSilverMode = false;
            this.btnUserAdd.Location = new System.Drawing.Point(535, 0);
            this.btnUserAdd.Name = "btnUserAdd";
            this.btnUserAdd.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnUserAdd.SilverImage")));
            this.btnUserAdd.Size = new System.Drawing.Size(109, 25);
            this.btnUserAdd.TabIndex = 17;
            this.btnUserAdd.Text = "대화상대 추가";
            this.btnUserAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUserAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUserAdd.UseVisualStyleBackColor = true;
            // 
            // btnSendMsg
            // 
            this.btnSendMsg.AutoSize = true;
            this.btnSendMsg.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnSendMsg.DefaultImage")));
            this.btnSendMsg.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSendMsg.FlatAppearance.BorderSize = 0;
            this.btnSendMsg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSendMsg.ForeColor = System.Drawing.Color.Black;
            this.btnSendMsg.Image = ((System.Drawing.Image)(resources.GetObject("btnSendMsg.Image")));
            this.btnSendMsg.IsSilverMode = false;
            this.btnSendMsg.Location = new System.Drawing.Point(644, 0);
            this.btnSendMsg.Name = "btnSendMsg";
            this.btnSendMsg.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnSendMsg.SilverImage")));
            this.btnSendMsg.Size = new System.Drawing.Size(57, 25);
            this.btnSendMsg.TabIndex = 16;
            this.btnSendMsg.Text = "쪽지";
            this.btnSendMsg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSendMsg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSendMsg.UseVisualStyleBackColor = true;
            // 
            // btnChat
            // 
            this.btnChat.AutoSize = true;
            this.btnChat.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnChat.DefaultImage")));
            this.btnChat.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnChat.FlatAppearance.BorderSize = 0;
            this.btnChat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChat.ForeColor = System.Drawing.Color.Black;
            this.btnChat.Image = ((System.Drawing.Image)(resources.GetObject("btnChat.Image")));
            this.btnChat.IsSilverMode = false;
            this.btnChat.Location = new System.Drawing.Point(701, 0);
            this.btnChat.Name = "btnChat";
            this.btnChat.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnChat.SilverImage")));
            this.btnChat.Size = new System.Drawing.Size(57, 25);
            this.btnChat.TabIndex = 15;
            this.btnChat.Text = "대화";
            this.btnChat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnChat.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnChat.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.AutoSize = true;
            this.btnOk.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnOk.DefaultImage")));
            this.btnOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.ForeColor = System.Drawing.Color.Black;
            this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
            this.btnOk.IsSilverMode = false;
            this.btnOk.Location = new System.Drawing.Point(758, 0);
            this.btnOk.Name = "btnOk";
            this.btnOk.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnOk.SilverImage")));
            this.btnOk.Size = new System.Drawing.Size(57, 25);
            this.btnOk.TabIndex = 14;
            this.btnOk.Text = "확인";
            this.btnOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnDelAll
            // 
            this.btnDelAll.AutoSize = true;
            this.btnDelAll.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnDelAll.DefaultImage")));
            this.btnDelAll.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDelAll.FlatAppearance.BorderSize = 0;
            this.btnDelAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelAll.ForeColor = System.Drawing.Color.Black;
            this.btnDelAll.Image = ((System.Drawing.Image)(resources.GetObject("btnDelAll.Image")));
            this.btnDelAll.IsSilverMode = false;
            this.btnDelAll.Location = new System.Drawing.Point(81, 0);
            this.btnDelAll.Name = "btnDelAll";
            this.btnDelAll.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnDelAll.SilverImage")));
            this.btnDelAll.Size = new System.Drawing.Size(81, 25);
            this.btnDelAll.TabIndex = 13;
            this.btnDelAll.Text = "전체삭제";
            this.btnDelAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDelAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDelAll.UseVisualStyleBackColor = true;
            // 
            // btnDel
            // 
            this.btnDel.AutoSize = true;
            this.btnDel.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnDel.DefaultImage")));
            this.btnDel.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDel.FlatAppearance.BorderSize = 0;
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDel.ForeColor = System.Drawing.Color.Black;
            this.btnDel.Image = ((System.Drawing.Image)(resources.GetObject("btnDel.Image")));
            this.btnDel.IsSilverMode = false;
            this.btnDel.Location = new System.Drawing.Point(0, 0);
            this.btnDel.Name = "btnDel";
            this.btnDel.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnDel.SilverImage")));
            this.btnDel.Size = new System.Drawing.Size(81, 25);
            this.btnDel.TabIndex = 12;
            this.btnDel.Text = "선택삭제";
            this.btnDel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDel.UseVisualStyleBackColor = true;
            // 
            // contextMenuSearchType
            // 
            this.contextMenuSearchType.Name = "contextMenuSearchType";
            this.contextMenuSearchType.Size = new System.Drawing.Size(61, 4);
            // 
            // frmSearch
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(815, 430);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.pnlBottomMenu);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlBottomStatus);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(390, 395);
            this.Name = "frmSearch";
            this.Text = "검색";
            this.splitter.Panel1.ResumeLayout(false);
            this.splitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitter)).EndInit();
            this.splitter.ResumeLayout(false);
            this.pnlSearchEmpty.ResumeLayout(false);
            this.pnlSearchEmpty.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchEmpty)).EndInit();
            this.pnlBottomStatus.ResumeLayout(false);
            this.pnlBottomStatus.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnl_searchTextBox.ResumeLayout(false);
            this.pnlBottomMenu.ResumeLayout(false);
            this.pnlBottomMenu.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
