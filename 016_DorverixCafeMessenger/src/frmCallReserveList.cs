/*
 * Shows the call reservations held in the scheduler's shared table in a checkbox list, through a
 * DataView owned by this form, and lets the user add, view, dial and delete them. The constructor
 * builds the view, columns and initial sort first and only then hooks events, because the view's
 * ListChanged handler is attached only if the view already exists. That handler keeps the dial
 * button enabled only while the view has rows, and OnShown runs it once when the window opens.
 * Deletions go through the scheduler rather than the view. Reservations whose time has passed are
 * painted with an orange overlay.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Gallatia.Windows.Forms;
using DevExpress.XtraEditors;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Controls;

namespace Dorverix.CafeMessenger
{
    partial class frmCallReserveList : UxForm
    {
        #region 변수들
        /// <summary>
        /// View over the scheduler's reservation table; column clicks change its Sort string, and
        /// its Count decides whether dialing is allowed.
        /// </summary>
        DataView _dvReserve;
        /// <summary>
        /// Mirrors the list's current sort column and order; it is updated on every column click.
        /// </summary>
        protected SortInfo _sortInfo;
        
        #endregion

        #region 초기화
        public frmCallReserveList()
        {
            InitializeComponent();

            // Must run before InternalRegisterEvent, which subscribes to ListChanged only when
            // _dvReserve is not null.
            this.InitializeControl();
            this.InternalRegisterEvent();

            // pnl_topMenu 높이지정(스킨별로 크기가 다를때가 있어서 별도 처리)
            pnl_topMenu.Height = UIUtils.GetTopPanelHeight();
            pnl_Bottom.Height = UIUtils.GetBottomPanelHeight();

            // 리스트 아이템 높이(기본 스킨과 웹블루에 차이가 있음)
            lst.ItemHeight = UIUtils.GetListItemHeight();            
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            
            // Called directly because ListChanged events raised before the handle exists are
            // ignored by the handler, so the dial button would otherwise keep its designer state.
            this.RserveListChanged(this, new ListChangedEventArgs(ListChangedType.ItemChanged, 0));
        }
                
        /// <summary>
        /// 이벤트를 연결 함.
        /// </summary>
        private void InternalRegisterEvent()
        {
            btnDel.Click += new EventHandler(DeleteClick);
            btnDelAll.Click += new EventHandler(DeleteAllClick);
            btnClose.Click += new EventHandler(CloseClick);
            btnReserveAdd.Click += new EventHandler(CallScheduleAddClick);
            btnDialing.Click += new EventHandler(DialingClick);
            lst.DoubleClick += new EventHandler(ListDoubleClick);
            lst.ColumnClick += ListColumnClick;

            if (_dvReserve != null)
            {
                _dvReserve.ListChanged += RserveListChanged;
            }
        }

        private void InitializeControl()
        {
            SuspendLayout();

            _dvReserve = new DataView(SystemLoader.CallReserveScheduler.CallReserveDt);

            lst.DrawBackGround += ListDrawBackGround;

            // The list is bound to the view before its columns are rebuilt below.
            lst.DataSource = _dvReserve;
            lst.DataBinding();

            // Clears the columns so the list shows only the five defined below.
            lst.Columns.Clear();

            // 컬럼 인덱스
            // - 0 : chk
            // - 1 : tel(전화번호)
            // - 2 : time(만료시간)
            // - 3 : memo(메모)
            // - 4 : uDisp(사용자 대표표시)

            SmartColumnHeader column = new SmartColumnHeader();
            column.Name = "chk";
            column.ColumnName = "chk";
            column.Text = "";
            column.Width = 20;
            column.DisplayIndex = 0;
            column.Fixed = true;
            lst.Columns.Add(column);

            column = new SmartColumnHeader();
            column.Name = "tel";
            column.ColumnName = "tel";
            column.Text = GetStr("Sid.Frm_Txt_FullTel");
            column.Width = 110;
            column.DisplayIndex = 0;
            column.Fixed = true;
            lst.Columns.Add(column);

            column = new SmartColumnHeader();
            column.Name = "time";
            column.ColumnName = "time";
            column.Text = GetStr("Sid.Frm_Txt_ReserveTime");
            column.Width = 160;
            column.DisplayIndex = 1;
            lst.Columns.Add(column);

            column = new SmartColumnHeader();
            column.Name = "memo";
            column.ColumnName = "memo";
            column.Text = GetStr("Sid.Frm_Txt_Memo");
            column.Width = 150;
            column.DisplayIndex = 1;
            lst.Columns.Add(column);

            column = new SmartColumnHeader();
            column.Name = "uDisp";
            column.ColumnName = "uDisp";
            column.Text = GetStr("Sid.Frm_Txt_User");
            column.Width = 140;
            column.DisplayIndex = 0;
            lst.Columns.Add(column);

            // Starts with time descending; this sets only the list's sort indicator, and the
            // view's Sort string is first set when a column is clicked.
            _sortInfo = new SortInfo
                {
                    SortColumHeader = lst.Columns["time"],
                    SortOrder = SortOrder.Descending
                };

            lst.SortColumnHeader = _sortInfo.SortColumHeader;
            lst.SortOrder = _sortInfo.SortOrder;

            // 공통언어팩을 위한 Localization(Form별 언어팩 : Category 창)
            this.Text = GetStr("Sid.Frm_Txt_frmCallScheduleCap");
            btnReserveAdd.Text = GetStr("Sid.Frm_Txt_CallScheduleAdd");
            btnClose.Text = GetStr("Sid.Frm_Button_Close");
            btnDel.Text = GetStr("Sid.Frm_Txt_SelectDel");
            btnDelAll.Text = GetStr("Sid.Frm_Txt_DelAll");

            ResumeLayout();
        }

        void ListDrawBackGround(object sender, SmartDrawItemEventArgs e)
        {
            e.DrawBackground();

            // Rows with no data row keep the plain background and skip the expiry check.
            DataRow dr = lst.GetDataRow(e.Index);
            if (dr == null)
            {
                e.DrawBackground();
                return;
            }

            var conv = new System.ComponentModel.DateTimeConverter();
            // The time column is read as a string and given ":59" seconds, so a reservation counts
            // as past only after its whole minute ends. A DBNull or unparseable value throws here.
            DateTime reserveTime = (DateTime)conv.ConvertFromString((string)dr["time"] + ":59");

            if (reserveTime < DateTime.Now) 
            {
                // Past reservations get a translucent orange fill, alpha 128 normally and 160 when
                // selected so the selection stays visible.
                if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(128, 255, 116, 00)), e.Bounds);
                else
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(160, 255, 116, 00)), e.Bounds);
            }
        }

        #endregion

        #region 언어팩 연동함수
        /// <summary>
        /// 언어팩 연동 함수
        /// </summary>
        /// <param name="name">식별자(ex. Sid.Frm_[Form소속명]_[Control명])</param>
        /// <returns>문자열</returns>
        string GetStr(string name)
        {
            return Localizer.GetString(name);
        }
        #endregion

        #region 이벤트 핸들러
        private void RserveListChanged(object sender, ListChangedEventArgs e)
        {
            // Skips the update until the window handle exists.
            if (this.IsHandleCreated)
            {
                btnDialing.Enabled = _dvReserve.Count > 0;
            }
        }

        private void ListDoubleClick(object sender, EventArgs e)
        {
            DataRow dr = lst.SelectedDataRow;

            if (dr != null)
            {
                // Opens the reservation form for the double-clicked row in read mode, without an
                // owner.
                frmCallReserveAdd form = new frmCallReserveAdd(new CallReserveInfo(dr), Windows.EditMode.Read);
                form.Show();
            }
        }

        private void ListColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The new order flips the list's current order regardless of which column was clicked.
            // For example, after time ascending, clicking memo sorts memo descending, and None or
            // Descending both become Ascending.
            SortOrder order = lst.SortOrder;
            string colName = lst.Columns[e.Column].ColumnName;
            string orderString = colName;

            // 정렬순서 변경
            switch (order)
            {
                case SortOrder.None:
                case SortOrder.Descending: order = SortOrder.Ascending; orderString += " ASC"; break;
                case SortOrder.Ascending: order = SortOrder.Descending; orderString += " DESC"; break;
            }
            // Builds a DataView sort expression such as "tel ASC".
            this._dvReserve.Sort = orderString;
            lst.SortOrder = order;

            if (_sortInfo != null)
            {
                _sortInfo.SortColumHeader = lst.Columns[e.Column];
                _sortInfo.SortOrder = order;
            }
        }

        private void DialingClick(object sender, EventArgs e)
        {
            // 전화를 걸때 체크박스의 중요성
            List<DataRow> dr = lst.SelectedDataRows;

            // Dialing needs exactly one selected row; zero or several show a warning and nothing
            // is dialed.
            if (dr.Count != 1)
            {
                XtraMessageBox.Show(GetStr("Sid.Frm_Txt_frmCallReserveListDialWarn"), GetStr("Sid.Frm_Dialing_Cap"));
                return;
            }

            // The phone number comes from the tel column of the single selected row.
            PhoneActionHandler.CallPhoneCall(this, "frmCallReserveList", (string)dr[0]["tel"]);
        }

        /// <summary>
        /// 예약추가 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CallScheduleAddClick(object sender, EventArgs e)
        {
            frmCallReserveAdd frm = new frmCallReserveAdd();
            frm.StartPosition = FormStartPosition.CenterParent;
            // Opens the add form non-modally with this form as owner, centred on it.
            frm.Show(this);
        }

        /// <summary>
        /// 닫기 버튼
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseClick(object sender, EventArgs e)
        {
            this.Close();
        }
        
        /// <summary>
        /// 전체삭제 버튼
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteAllClick(object sender, EventArgs e)
        {
            // Everything is removed only when the user confirms with OK.
            if (XtraMessageBox.Show(GetStr("Sid.Frm_Txt_DelAllInfo"), GetStr("Sid.Frm_Txt_DelAll"), MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                SystemLoader.CallReserveScheduler.RemoveAll();
            }
        }

        /// <summary>
        /// 선택삭제 버튼
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteClick(object sender, EventArgs e)
        {
            List<DataRow> drList = lst.SelectedDataRows;
            // Each selected row is passed to the scheduler one at a time.
            foreach (DataRow dr in drList)
            {
                SystemLoader.CallReserveScheduler.Remove(dr);
            }
        }

        private long CreateSno()
        {
            // Turns the current local time into a 17-digit number down to milliseconds, which fits
            // in a long; two calls in the same millisecond give the same value.
            return long.Parse(DateTime.Now.ToString("yyyyMMddHHmmssfff"));
        }
        #endregion

        /// <summary>
        /// Also paints the top menu panel so it follows the skin colour.
        /// </summary>
        public override System.Drawing.Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                this.pnl_topMenu.BackColor = value;
            }
        }
    }
}
