/*
 * A WinForms list box of SMS recipients, backed by a private DataTable whose rows are either real
 * recipients (status column true) or a single trailing placeholder row (status false) where the
 * user types a number. Recipients come from the organisation chart, user rows or drag and drop
 * through a UserHandler, whose validate and pre-add events fill the placeholder row, or from typed
 * numbers committed by EditTextValidCheck. After each commit TempItemAdd appends a fresh
 * placeholder unless the UnitSendCount limit is reached. A borderless TextBox is kept over the
 * selected row's number column for editing. The UnitSendCountOver event then reports when a
 * further recipient is refused.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Gallatia.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.Handler;
using Dorverix.Data;
using TreeNode = Dorverix.Windows.Forms.TreeNode;
using DataTables = Dorverix.CafeMessenger.Data.DataTables;

namespace Dorverix.CafeMessenger.Controls {
    /// <summary>
    /// 입력드랍타입의 사용자 정보중 전화번호만 편집 가능하도록 설정한 커스텀 리스트 컨트롤
    /// </summary>
    internal class TelNumberListBox : SmartListBox {
        /// <summary>
        /// 순번 컬럼명
        /// </summary>
        private const string COL_SNO = "sno";
        /// <summary>
        /// 사용자 ID 컬럼명
        /// </summary>
        private const string COL_USER_ID = "uID";
        /// <summary>
        /// 사용자명 컬럼명
        /// </summary>
        private const string COL_USER_NM = "uNM";
        /// <summary>
        /// 전화번호 컬럼명
        /// </summary>
        private const string COL_TEL = "tel1";
        /// <summary>
        /// 원본 UserRow 컬럼명
        /// </summary>
        private const string COL_REF = "ref";
        /// <summary>
        /// 사용자 여부(입력드랍 OR 사용자) 상태값 컬럼명
        /// </summary>
        private const string COL_STATUS = "sta";
        /// <summary>
        /// 휴대폰번호
        /// </summary>
        private const string COL_MOBI_NO = "mob1";

        /// <summary>
        /// 전화번호 편집 텍스트박스
        /// </summary>
        private TextBox _edit;
        /// <summary>
        /// 수신자 데이터 테이블
        /// </summary>
        private DataTable _dt;
        /// <summary>
        /// 리스트 바인딩용 DataView
        /// </summary>
        private DataView _dv;
        /// <summary>
        /// 임시 유저(텍스트박스) DataView
        /// </summary>
        private DataView _dvTemp;
        /// <summary>
        /// 선택된 DataRow
        /// </summary>
        private DataRow _currRow;

        /// <summary>
        /// 리스트 아이템 사이의 색상값
        /// </summary>
        private Color _evenRowColor = Color.White;
        /// <summary>
        /// 리스트 아이템 사이의 색상값
        /// </summary>
        private Color _oddRowColor = Color.FromArgb(247, 247, 247);
        /// <summary>
        /// 순번 컬럼의 넓이값
        /// </summary>
        private int _numberWidth = 18;
        /// <summary>
        /// 이름 컬럼의 넓이값
        /// </summary>
        private int _nameWidth = 50;
        /// <summary>
        /// 업무삭제 컬럼의 넓이값
        /// </summary>
        private int _deleteWidth = 15;
        /// <summary>
        /// 전화번호 컬럼 넓이값
        /// </summary>
        private int _telWidth;
        /// <summary>
        /// 배경 비트맵
        /// </summary>
        private Bitmap _bmpNumBack;
        /// <summary>
        /// 숫자 비트맵
        /// </summary>
        private Bitmap _bmpNumber;
        /// <summary>
        /// 삭제 비트맵
        /// </summary>
        private Bitmap _bmpDelete;
        /// <summary>
        /// 숫자 단위당 넓이
        /// </summary>
        private readonly int _numberUnitWidth;
        /// <summary>
        /// SMS 발송가능한 인원수 (-1 무제한)
        /// </summary>
        private int _unitSendCount = 5;
        /// <summary>
        /// 전화번호 수신자 정보 변경 핸들러
        /// </summary>
        private UserHandler _userHandler;
        /// <summary>
        /// 편집 박스의 SuspendLayout 활성 상태값 보유 변수
        /// </summary>
        private bool _isEditSuspendLayout;
        /// <summary>
        /// 전화번호 입력을 요구하는 안내문구
        /// </summary>
        private readonly string _strInputNumber;
        /// <summary>
        /// 발신인원 최대 제한값을 넘었을 시 체크하는 변수
        /// </summary>
        private bool _isUnitSendCountOver;
        /// <summary>
        /// 수신자 정보가 있는 row 리스트
        /// </summary>
        private Dictionary<string, DataRow> _recvList;

        /// <summary>
        /// 발신인원 최대 제한값을 넘었을 때 발생되는 이벤트
        /// </summary>
        public event EventHandler UnitSendCountOver;

        /// <summary>
        /// 아이템 사이의 짝수 행 색상을 가져오거나 성정합니다.
        /// </summary>
        public Color EvenRowColor {
            get {
                return this._evenRowColor;
            }
            set {
                // Only stores the colour; nothing is repainted here, so the change shows at the
                // next redraw.
                this._evenRowColor = value;
            }
        }
        /// <summary>
        /// 아이템 사이의 홀수 행 색상을 가져오거나 성정합니다.
        /// </summary>
        public Color OddRowColor {
            get {
                return this._oddRowColor;
            }
            set {
                // Only stores the colour; GetRowBackColor gives this colour to the first, third
                // and every odd-numbered row.
                this._oddRowColor = value;
            }
        }

        /// <summary>
        /// [FUNC] 순번 컬럼의 넓이를 가져오거나 설정합니다.
        /// </summary>
        public int NumberColumnWidth {
            get {
                return this._numberWidth;
            }
            set {
                // Recalculating and repainting only on a real change keeps an unchanged assignment
                // from forcing a full redraw.
                if (this._numberWidth != value) {
                    this._numberWidth = value;

                    // The phone column takes whatever width the number, name and delete columns
                    // leave, so every width change must re-run this.
                    this.CalculateTelWidth();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// [FUNC] 이름 컬럼의 넓이를 가져오거나 설정합니다.
        /// </summary>
        public int NameColumnWidth {
            get {
                return this._nameWidth;
            }
            set {
                if (this._nameWidth != value) {
                    this._nameWidth = value;

                    // Same as NumberColumnWidth: the phone column and the edit box are resized
                    // from the remaining width.
                    this.CalculateTelWidth();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// [FUNC] 업무삭제 컬럼의 넓이를 가져오거나 설정합니다.
        /// </summary>
        public int DeleteColumnWidth {
            get {
                return this._deleteWidth;
            }
            set {
                if (this._deleteWidth != value) {
                    this._deleteWidth = value;

                    // The delete column sits on the right edge, so changing it shrinks or grows
                    // the phone column and the edit box.
                    this.CalculateTelWidth();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// [FUNC] 선택된 DataRow 를 가져오거나 설정합니다.
        /// </summary>
        private DataRow CurrentRow {
            get {
                return this._currRow;
            }
            set {
                // Editing starts as allowed for any row DataRowUtils.DataRowIsActive accepts; a
                // null row feeds straight into that check.
                bool isTelEditable = DataRowUtils.DataRowIsActive(value);

                // Only a newly selected row reloads the edit box text; reselecting the same row
                // keeps what the user has typed so far.
                if (this._currRow != value) {
                    this._currRow = value;

                    if (this._currRow != null) {
                        // Rows that came from a user record keep that record in the ref column;
                        // only a Personal user type leaves the number editable, manually typed
                        // rows have no ref and stay editable.
                        if (!this._currRow.IsNull(COL_REF)) {
                            DataRow origin = (DataRow)this._currRow[COL_REF];
                            UserType type = DataTables.UserTable.GetOriginUserType(origin);

                            if (type != UserType.Personal) {
                                isTelEditable = false;
                            }
                        }
                    }

                    if (isTelEditable) {
                        // Loads the stored number so the box starts with the current value of the
                        // newly selected row.
                        this._edit.Text = DataRowUtils.GetString(value, COL_TEL, String.Empty);
                    }
                }
                else if (this._currRow != null) {
                    // For a reselected row the user-type check is repeated so that isTelEditable
                    // below is still correct.
                    if (!this._currRow.IsNull(COL_REF)) {
                        DataRow origin = (DataRow)this._currRow[COL_REF];
                        UserType type = DataTables.UserTable.GetOriginUserType(origin);

                        if (type != UserType.Personal) {
                            isTelEditable = false;
                        }
                    }
                }

                // While the control is hidden, showing or focusing the edit box is skipped; the
                // row is still recorded.
                if (!this.Visible) {
                    return;
                }

                // Raising this flag makes TextBox_LostFocus ignore the focus changes below, so
                // moving focus does not commit or hide the edit.
                this._isEditSuspendLayout = true;

                // The box is shown only for editable rows; other rows hide it and focus goes back
                // to the list itself.
                this._edit.Visible = isTelEditable;

                if (isTelEditable) {
                    this._edit.Focus();
                }
                else {
                    this.Focus();
                }

                this._isEditSuspendLayout = false;
            }
        }

        /// <summary>
        /// [FUNC] 수신자 수를 가져옵니다.
        /// </summary>
        public int ReceiverCount {
            get {
                // Every row minus the placeholder rows, e.g. three recipients plus one placeholder
                // gives 4 - 1 = 3.
                return (this._dt.Rows.Count - this._dvTemp.Count);
            }
        }

        /// <summary>
        /// [FUNC] SMS 발송가능한 인원수 (-1 무제한)
        /// </summary>
        public int UnitSendCount {
            get {
                return this._unitSendCount;
            }
            set {
                // The limit is only stored; rows and the placeholder are not rechecked until the
                // next add or delete.
                this._unitSendCount = value;
            }
        }

        /// <summary>
        /// [FUNC] 임시 유저(텍스트박스) 추가 여부를 가져옵니다.
        /// </summary>
        private bool HasTempUserAdd {
            get {
                // _dvTemp is filtered to status 0, so any row in it is a placeholder; TempItemAdd
                // uses this to keep at most one.
                return (this._dvTemp.Count > 0);
            }
        }

        #region Constructors
        /// <summary>
        /// TelNumberListBox 클래스의 새 인스턴스를 초기화합니다.
        /// </summary>
        public TelNumberListBox() {
            this._recvList = new Dictionary<string, DataRow>();

            // The control itself is not selectable; focus is moved explicitly between it and the
            // edit box in CurrentRow.
            this.SetStyle(ControlStyles.Selectable, false);

            this.SuspendLayout();


            // The edit box starts hidden and is sized and positioned later by CalculateTelWidth
            // and the selection handlers.
            this._edit = new TextBox() {
                BorderStyle = BorderStyle.None, 
                BackColor = Color.FromArgb(200, 200, 200),
                Size = new System.Drawing.Size(100, 21),
                Visible = false,
            };
            // Arrow keys and Enter are handled in TextBox_KeyDown; leaving the box commits its
            // text through TextBox_LostFocus.
            this._edit.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
            this._edit.LostFocus += new EventHandler(this.TextBox_LostFocus);

            // Columns: auto-incremented sequence number used as ValueMember, user id, name,
            // number, original user row and placeholder status.
            this._dt = new DataTable();
            this._dt.Columns.Add(COL_SNO, typeof(int));
            this._dt.Columns.Add(COL_USER_ID, typeof(string));
            this._dt.Columns.Add(COL_USER_NM, typeof(string));
            this._dt.Columns.Add(COL_TEL, typeof(string));
            this._dt.Columns.Add(COL_REF, typeof(object));
            this._dt.Columns.Add(COL_STATUS, typeof(bool));
            this._dt.Columns[COL_SNO].AutoIncrement = true;
            // Deleting a row or clearing the table may need a new placeholder row, so both events
            // lead to TempItemAdd.
            this._dt.RowDeleted += new DataRowChangeEventHandler(this.RowDeleted);
            this._dt.TableCleared += new DataTableClearEventHandler(this.TableCleared);

            this._dv = new DataView(this._dt);
            // Status column filtered to 0 (false): this view holds only placeholder rows, while
            // _dv holds every row.
            this._dvTemp = new DataView(this._dt) {
                RowFilter = String.Format("{0}=0", COL_STATUS),
            };

            this.VScrollBar.ValueChanged += new EventHandler(this.VScrollBar_ValueChanged);

            this.ViewHotLight = true;
            // Binding uses the unfiltered view, so placeholder rows are list items too and
            // OnDrawItem draws them as the input prompt.
            this.ValueMember = COL_SNO;
            this.DisplayMember = COL_TEL;
            this.DataSource = this._dv;

            this.Controls.Add(this._edit);

            // Runs after the DataSource is set so the list starts with one placeholder row for the
            // first number.
            this.TempItemAdd();

            this._bmpNumBack = ResManager.GetControlImage("sms_number_circle", false);
            this._bmpNumber = ResManager.GetControlImage("sms_number", false);
            this._bmpDelete = ResManager.GetControlImage("sms_delete", false);

            if (this._bmpNumber != null) {
                // The digit bitmap is split into ten equal cells; if it fails to load this width
                // stays 0.
                this._numberUnitWidth = (this._bmpNumber.Width / 10);
            }

            // The handler looks in child nodes and accepts personal users; its two events below
            // decide which users are taken and put them into rows.
            this._userHandler = new UserHandler() {
                IsChildNodeSearch = true,
                SupportPersonalUser = true,
            };
            this._userHandler.UserAddValidateCheck += new EventHandler<UserCancelEventArgs>(this.UserAddValidateCheck);
            this._userHandler.PreUserDataRowAdd += new EventHandler<UserDataEventArgs>(this.PreUserDataRowAdd);


            // Sizes the phone column and edit box for the initial control size.
            this.CalculateTelWidth();

            this._strInputNumber = Localizer.GetString("Sid.Frm_Sms_InputNumber");

            this.DataBinding();

            this.ResumeLayout();
        }
        #endregion

        #region 자원 정리
        /// <summary>
        /// 사용중인 모든 자원을 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The base class is disposed first, then the handler, the recipient map and the three
            // bitmaps, each nulled after disposal.
            base.Dispose(disposing);

            this._userHandler.Dispose();
            this._recvList.Clear();

            if (this._bmpNumBack != null) {
                this._bmpNumBack.Dispose();
                this._bmpNumBack = null;
            }
            if (this._bmpNumber != null) {
                this._bmpNumber.Dispose();
                this._bmpNumber = null;
            }
            if (this._bmpDelete != null) {
                this._bmpDelete.Dispose();
                this._bmpDelete = null;
            }
        }
        #endregion


        // Method Override
        #region OnSizeChanged(EventArgs e)
        /// <summary>
        /// SizeChanged 이벤트를 발생시킵니다.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);

            // A new size changes the item width, so the phone column and edit box are
            // recalculated.
            this.CalculateTelWidth();
        }
        #endregion


        // Method

        #region CalculateTelWidth()
        /// <summary>
        /// 전화번호 컬럼의 넓이를 계산합니다.
        /// </summary>
        private void CalculateTelWidth() {
            // Item 0's bounds give the row width; all rows share it.
            Rectangle bound = this.GetItemBound(0);

            int left = (this.NumberColumnWidth + this.NameColumnWidth);

            // Example: a 200 px row with widths 18 + 50 + 15 = 83 leaves 117 px for the phone
            // column, and the edit box starts at 68.
            this._telWidth = (bound.Width - (left + this.DeleteColumnWidth));

            // A zero or negative width leaves the edit box where it was.
            if (this._telWidth > 0) {
                this._edit.SuspendLayout();
                this._edit.Left = left;
                this._edit.Width = this._telWidth;
                this._edit.ResumeLayout();
            }
        }
        #endregion

        #region RowDeleted(object sender, DataRowChangeEventArgs e)
        /// <summary>
        /// DataTable에서 Row가 삭제되었을 때 발생되는 이벤트 핸들러
        /// </summary>
        /// <param name="sender">이벤트 발생자</param>
        /// <param name="e">DataRowChangeEventArgs</param>
        private void RowDeleted(object sender, DataRowChangeEventArgs e) {
            // UnitSendCount가 -1 이면 무한대
            if (this.UnitSendCount == -1) {
                // With no limit the placeholder is never withheld, so a deletion needs no new one.
                return;
            }

            // Example with a limit of 5: a full list of five recipients has no placeholder; after
            // one is deleted the view holds 4 = 5 - 1 and a placeholder is added back.
            if (this._dv.Count == (this.UnitSendCount - 1)) {
                this.TempItemAdd();
            }
        }
        #endregion

        #region TableCleared(object sender, DataTableClearEventArgs e)
        private void TableCleared(object sender, DataTableClearEventArgs e) {
            // Clear removes the placeholder as well, so one is added again right away.
            this.TempItemAdd();
        }
        #endregion

        #region GetIsTempRow(DataRow row)
        /// <summary>
        /// DataRow가 임시 텍스트박스 유저인지를 판단합니다.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private static bool GetIsTempRow(DataRow row) {
            // A row whose status is false or missing counts as a placeholder.
            return (!DataRowUtils.GetBoolean(row, COL_STATUS, false));
        }
        #endregion

        #region ItemAdd(string tel)
        /// <summary>
        /// 아이템을 추가합니다.
        /// </summary>
        /// <param name="tel"></param>
        public void ItemAdd(string tel) {
            // Placeholder rows are those with status 0.
            string filter = String.Format("{0}=0", COL_STATUS);

            DataRow[] rows = this._dt.Select(filter);

            // With no placeholder, for example when the limit is reached, the number is dropped
            // without any notice.
            if (rows.Length > 0) {
                rows[0].BeginEdit();

                rows[0][COL_TEL] = tel;
                // Marking the row true turns the placeholder into a recipient, after which a fresh
                // placeholder can be appended.
                rows[0][COL_STATUS] = true;

                rows[0].EndEdit();

                TempItemAdd();
            }
        }
        #endregion

        #region TempItemAdd()
        /// <summary>
        /// 임시 텍스트 박스 아이템을 추가합니다.
        /// </summary>
        private bool TempItemAdd() {
            // Keeps the rule of at most one placeholder row.
            if (this.HasTempUserAdd) {
                return false;
            }

            // The placeholder counts toward the limit here: with a limit of 5 and five rows in the
            // view, no new one is added.
            if (this.UnitSendCount != -1) {
                if (this._dv.Count >= this.UnitSendCount) {
                    return false;
                }
            }

            // Only status is set; the sequence number is filled in by AutoIncrement and the other
            // columns stay null.
            var row = this._dt.NewRow();
            row[COL_STATUS] = false;
            this._dt.Rows.Add(row);

            return true;
        }
        #endregion

        #region ItemDelete()
        /// <summary>
        /// 아이템을 제거합니다.
        /// </summary>
        private void ItemDelete(DataRow row) {
            // The map is keyed by mobile number and the number column holds the same value for
            // handler-added rows; rows typed by hand are not in the map, so nothing is removed for
            // them.
            this._recvList.Remove(row[COL_TEL].ToString());

            // 수신인원이 줄었으므로 다시 활성화 시킨다.
            this._isUnitSendCountOver = false;

            // Removing the row raises RowDeleted, which may add a placeholder again.
            this._dt.Rows.Remove(row);
        }
        #endregion

        #region UserAdd(UserInfo info)
        /// <summary>
        /// UserInfo 개체를 수신자로 추가합니다.
        /// </summary>
        public void UserAdd(UserInfo info) {
            // Real recipients only (all rows minus the placeholder) are compared with the limit;
            // at the limit nothing is passed to the handler and the over event is raised instead.
            if (this.UnitSendCount != -1) {
                if ((this._dv.Count - this._dvTemp.Count) >= this.UnitSendCount) {
                    this.OnUnitSendCountOver();
                    return;
                }
            }

            // The handler runs UserAddValidateCheck and then PreUserDataRowAdd, which does the
            // actual insertion into this list.
            this._userHandler.UserAdd(info, null);
        }
        #endregion

        #region UserAdd(TreeNode node)
        /// <summary>
        /// 조직도 TreeNode 개체를 수신자로 추가합니다.
        /// </summary>        
        /// <param name="node">조직도 TreeNode</param>
        public void UserAdd(TreeNode node) {
            // Same limit check as UserAdd(UserInfo) before handing a chart node to the handler.
            if (this.UnitSendCount != -1) {
                if ((this._dv.Count - this._dvTemp.Count) >= this.UnitSendCount) {
                    this.OnUnitSendCountOver();
                    return;
                }
            }

            this._userHandler.UserAdd(node, null);
        }
        #endregion

        #region UserAdd(TreeNode[] nodes)
        /// <summary>
        /// 조직도 TreeNode 개체 배열을 수신자로 추가합니다.
        /// </summary>    
        /// <param name="nodes">조직도 TreeNode 배열</param>
        public void UserAdd(TreeNode[] nodes) {
            // Same limit check, made once for the whole array; the per-row check in
            // PreUserDataRowAdd stops a batch that reaches the limit.
            if (this.UnitSendCount != -1) {
                if ((this._dv.Count - this._dvTemp.Count) >= this.UnitSendCount) {
                    this.OnUnitSendCountOver();
                    return;
                }
            }

            this._userHandler.UserAdd(nodes, null);
        }
        #endregion

        #region UserAdd(DataRow row)
        /// <summary>
        /// Same limit check before handing a user DataRow to the handler.
        /// </summary>
        public void UserAdd(DataRow row) {
            if (this.UnitSendCount != -1) {
                if ((this._dv.Count - this._dvTemp.Count) >= this.UnitSendCount) {
                    this.OnUnitSendCountOver();
                    return;
                }
            }

            this._userHandler.UserAdd(row, null);
        }
        #endregion

        #region UserAddValidateCheck(object sender, UserCancelEventArgs e)
        /// <summary>
        /// 유저 추가 가능 여부를 판단합니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserAddValidateCheck(object sender, UserCancelEventArgs e) {
            // Users are checked by their mobile number field; those with none are cancelled and
            // never reach PreUserDataRowAdd.
            string tel = DataRowUtils.GetString(e.Row, COL_MOBI_NO);

            if (String.IsNullOrEmpty(tel)) {
                e.Cancel = true;
            }
        }
        #endregion

        #region PreUserDataRowAdd(object sender, UserDataEventArgs e)
        /// <summary>
        /// 유저 핸들러에서 유저를 추가하기 바로 전 이벤트 핸들러
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreUserDataRowAdd(object sender, UserDataEventArgs e) {
            // The handler may raise this event off the UI thread, so the call is marshalled back
            // before the table and selection are touched.
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler<UserDataEventArgs>(PreUserDataRowAdd), new object[] { sender, e });
                return;
            }

            string key = e.Row[COL_MOBI_NO].ToString();

            // A mobile number already in the list is ignored, so the same recipient is not added
            // twice.
            if (this._recvList.ContainsKey(key)) {
                return;
            }

            this._recvList.Add(e.Row[COL_MOBI_NO].ToString(), e.Row);


            if (this.UnitSendCount != -1) {
                // This count includes the placeholder, e.g. with a limit of 5, four recipients
                // plus a placeholder make 5 and this branch fills the last slot.
                if (this._dt.Rows.Count >= this.UnitSendCount) {
                    // The last row is taken; Math.Max keeps the index at 0 or above.
                    this.CurrentRow = this._dt.Rows[Math.Max(this._dt.Rows.Count - 1, 0)];
                    this.SelectedIndex = Math.Max(this._dt.Rows.Count - 1, 0);

                    // Only a placeholder in the last row is filled; if the last row is already a
                    // recipient, the list is full and the new key is taken out of the map again.
                    if (!(bool)this.CurrentRow[COL_STATUS]) { // UnitSendCount 에서 발생되는 이벤트에 의해서 임시 사용자가 생성되어졌을 시
                        this.CurrentRow.BeginEdit();

                        this.CurrentRow[COL_USER_ID] = DataRowUtils.GetString(e.Row, COL_USER_ID);
                        this.CurrentRow[COL_USER_NM] = DataRowUtils.GetString(e.Row, COL_USER_NM);
                        this.CurrentRow[COL_TEL] = DataRowUtils.GetString(e.Row, COL_MOBI_NO);
                        this.CurrentRow[COL_REF] = e.Row;
                        this.CurrentRow[COL_STATUS] = true;

                        this.CurrentRow.EndEdit();
                    }
                    else {
                        this._recvList.Remove(key);
                    }

                    // Selection is cleared, and the over event fires because no further recipient
                    // can follow.
                    this.SelectedIndex = -1;

                    this.OnUnitSendCountOver();
                    return;
                }
            }

            if (this._dt.Rows.Count > 0) {
                // The user goes into the last row, which is where TempItemAdd appends the
                // placeholder.
                this.CurrentRow = this._dt.Rows[Math.Max(this._dt.Rows.Count - 1, 0)];

                this.CurrentRow.BeginEdit();

                this.CurrentRow[COL_USER_ID] = DataRowUtils.GetString(e.Row, COL_USER_ID);
                this.CurrentRow[COL_USER_NM] = DataRowUtils.GetString(e.Row, COL_USER_NM);
                this.CurrentRow[COL_TEL] = DataRowUtils.GetString(e.Row, COL_MOBI_NO);
                this.CurrentRow[COL_REF] = e.Row;
                this.CurrentRow[COL_STATUS] = true;

                this.CurrentRow.EndEdit();
            }

            // A new placeholder is appended if the limit allows it.
            bool bAdd = this.TempItemAdd();

            // The new placeholder is selected so typing can continue there; with no placeholder
            // nothing is selected.
            this.SelectedIndex = bAdd ? (this._dt.Rows.Count - 1) : -1;
        }
        #endregion

        #region OnDragEnter(DragEventArgs drgevent)
        /// <summary>
        /// DragEnter 이벤트를 발생시킵니다.
        /// </summary>
        /// <param name="drgevent">DragEventArgs</param>
        protected override void OnDragEnter(DragEventArgs drgevent) {
            // Only chart nodes, node arrays and DataRows are accepted, matching what
            // UserHandler.UserDragDrop takes.
            if (drgevent.Data.GetDataPresent(typeof(TreeNode)) ||
                drgevent.Data.GetDataPresent(typeof(TreeNode[])) ||
                drgevent.Data.GetDataPresent(typeof(DataRow))) {

                drgevent.Effect = DragDropEffects.Copy;
                this.Cursor = Cursors.Hand;
            }
            else {
                // For other data the effect is left as it came and only the cursor signals
                // refusal.
                this.Cursor = Cursors.No;
            }

            base.OnDragEnter(drgevent);
        }
        #endregion

        #region OnDragDrop(DragEventArgs drgevent)
        /// <summary>
        /// Drag&Drop 이벤트를 발생시킵니다.
        /// </summary>
        /// <param name="drgevent">DragEventArgs</param>
        protected override void OnDragDrop(DragEventArgs drgevent) {
            base.OnDragDrop(drgevent);

            // Dropping goes through the same limit check as the UserAdd overloads.
            UserDragDrop(drgevent);
        }
        #endregion

        #region UserDragDrop(DragEventArgs drgevent)
        internal void UserDragDrop(DragEventArgs drgevent) {
            if (this.UnitSendCount != -1) {
                // Recipients are counted without the placeholder, as in UserAdd.
                if ((this._dv.Count - this._dvTemp.Count) >= this.UnitSendCount) {
                    this.OnUnitSendCountOver();
                    return;
                }
            }

            this._userHandler.UserDragDrop(drgevent, null);
        }
        #endregion

        #region OnUnitSendCountOver()
        /// <summary>
        /// 발신인원 제한 초과시 발생되는 이벤트
        /// </summary>
        private void OnUnitSendCountOver() {
            // UnitSendCount == 1 이면 한명의 수신만 가능하므로 한번만 이벤트를 발생시키고 아주 없애버린다.
            if (this._isUnitSendCountOver) {
                // After it fires, the event stays silent until ItemDelete clears the flag, so
                // repeated refusals report only once.
                return;
            }

            if (this.UnitSendCountOver != null) {
                // The flag is set only when there are subscribers; with none, later calls keep
                // checking.
                this._isUnitSendCountOver = true; // 한번만 발생되도록 한다.
                this.UnitSendCountOver(this, EventArgs.Empty);
            }
        }
        #endregion

        #region OnSelectedIndexChanged(EventArgs e)
        /// <summary>
        /// SelectedIndexChanged 이벤트를 발생시킵니다.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e) {
            base.OnSelectedIndexChanged(e);

            int index = this.SelectedIndex;

            // The selected row drives CurrentRow, which decides whether the edit box is shown and
            // what it holds.
            this.CurrentRow = this.SelectedDataRow;

            if (index != -1) {
                Rectangle bound = this.GetItemBound(index);

                // The box is placed one pixel below the row top and given the row colour, so it
                // blends into the selected row.
                this._edit.Top = (bound.Top + 1);
                this._edit.BackColor = this.GetRowBackColor(index);
            }
        }
        #endregion

        #region VScrollBar_ValueChanged(object sender, EventArgs e)
        private void VScrollBar_ValueChanged(object sender, EventArgs e) {
            // Scrolling moves the rows, so the edit box is placed over the selected row again.
            int index = this.SelectedIndex;

            if (index != -1) {
                Rectangle bound = this.GetItemBound(index);

                this._edit.Top = (bound.Top + 1);
                this._edit.BackColor = this.GetRowBackColor(index);
            }
        }
        #endregion

        #region OnMouseDown(MouseEventArgs e)
        /// <summary>
        /// MouseDown 이벤트를 발생시킵니다.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);

            // Only the left button selects or deletes rows.
            if (e.Button != MouseButtons.Left) {
                return;
            }

            int index = this.GetIndexAtPoint(e.Location);

            // The edit box colour is set before the row is known; an index of -1 gives (0 % 2 ==
            // 0), the even colour.
            this._edit.BackColor = this.GetRowBackColor(index);

            DataRow row = this.GetDataRow(index);

            // Placeholder rows have no delete icon, so only recipient rows are tested for a click
            // on it.
            if (row != null && !GetIsTempRow(row)) {
                // 배경 비트맵과 삭제 비트맵이 겹치지 않게 영역을 좀 작게 잡음.
                Rectangle bound = this.GetItemBound(index);
                // Example: a 15 px delete column gives an 11 px wide target at the right edge, 3
                // px in from the top and bottom.
                bound = new Rectangle(bound.Right - (this.DeleteColumnWidth - 4), bound.Y + 3, this.DeleteColumnWidth - 4, bound.Height - 6);

                if (bound.Contains(e.Location)) {
                    this.ItemDelete(row);
                    // A delete click removes the row and returns without changing CurrentRow.
                    return;
                }
            }

            // Any other click selects the row, which shows or hides the edit box through
            // CurrentRow.
            this.CurrentRow = row;
        }
        #endregion

        #region TextBox_KeyDown(object sender, KeyEventArgs e)
        private void TextBox_KeyDown(object sender, KeyEventArgs e) {
            try {
                // Up and Down are handed to the list's key handling so arrows keep moving the
                // selection while the box has focus.
                if (e.KeyData == Keys.Up) {
                    e.Handled = true;
                    this.OnKeyDown(e);

                    return;
                }

                if (e.KeyData == Keys.Down) {
                    e.Handled = true;
                    this.OnKeyDown(e);

                    return;
                }

                if (e.KeyData == Keys.Return) {
                    // The result is true only when the edit cleared a recipient row and so deleted
                    // it; that path already picks the next selection.
                    bool canAddTempUser = this.EditTextValidCheck();

                    if (!canAddTempUser) {
                        e.Handled = true;
                        // Otherwise a Down key is passed on so Enter moves to the next row, such
                        // as a newly added placeholder.
                        this.OnKeyDown(new KeyEventArgs(Keys.Down));
                    }
                    return;
                }
            }
            catch (Exception ex) {
                // Any error while handling keys is logged and not rethrown.
                LogUtil.ERROR("[frmShortMessage.TextEditListBox.TextBox_KeyDown] Ex: {0}", ex.ToString());
            }
        }
        #endregion

        #region EditTextValidCheck()
        /// <summary>
        /// 텍스트박스의 입력값 유효성 체크
        /// </summary>
        /// <returns></returns>
        private bool EditTextValidCheck() {
            // With no selected row or a hidden box there is nothing to commit, and false reports
            // that no row was deleted.
            if (this.CurrentRow == null) {
                return false;
            }
            if (!this._edit.Visible) {
                return false;
            }

            bool isRemove = false;
            string tel = this._edit.Text;
            // Whitespace-only input counts as empty.
            bool isValid = !String.IsNullOrEmpty(tel.Trim());

            CoreUtils.PhoneType phone = CoreUtils.PhoneType.DirectPhone;
            // The conversion also reports the number's phone type through the ref argument, which
            // starts as DirectPhone.
            tel = CoreUtils.ConvertPhoneNumber(tel, MobileNumDisplayType.SrhAndDisplaySame, ref phone);
            // Hyphens are stripped so the length check counts only digits, e.g. a 13-character
            // hyphenated mobile number becomes 11 digits.
            tel = tel.Replace("-", String.Empty);

            // Only mobile numbers with at least 10 digits are kept; anything else is blanked both
            // in the row and in the box.
            if (phone != CoreUtils.PhoneType.MobilePhone
                || (phone == CoreUtils.PhoneType.MobilePhone && tel.Length < 10)) { // 휴대폰 번호인데 입력한 자릿수가 10자리 미만이면 입력하지 않은 것처럼 취급
                tel = String.Empty;
                isValid = false;
                this._edit.Text = String.Empty; // 잘못된 번호가 입력되면 입력란의 번호도 지운다
            }

            // A placeholder takes the number, and its status becomes the validity, so valid input
            // turns it into a recipient.
            if (GetIsTempRow(this.CurrentRow)) {
                this.CurrentRow.BeginEdit();

                this.CurrentRow[COL_TEL] = tel;
                this.CurrentRow[COL_STATUS] = isValid;

                this.CurrentRow.EndEdit();

                if (isValid) {
                    // A valid placeholder is now a recipient, so a fresh placeholder is appended
                    // if the limit allows.
                    TempItemAdd();
                }
            }
            else {
                // Blanking an existing recipient's number removes that recipient.
                if (!isValid) {
                    // Computed before the delete; with a placeholder last, Rows.Count - 2 is the
                    // last recipient, e.g. three recipients plus a placeholder give index 2.
                    int lastSelectedIndex = (this._dt.Rows.Count - 2);
                    int nextSelectedIndex = -1;
                    // Deleting the last recipient moves the selection one row up; otherwise the
                    // same index now points at the row that followed.
                    if (this.SelectedIndex == lastSelectedIndex) {
                        nextSelectedIndex = lastSelectedIndex - 1;
                    }
                    else {
                        nextSelectedIndex = this.SelectedIndex;
                    }

                    this.ItemDelete(this.CurrentRow);
                    this.SelectedIndex = nextSelectedIndex;

                    isRemove = true;
                }
                else {
                    // A valid edit only replaces the stored number; the key in the recipient map
                    // stays unchanged.
                    this.CurrentRow[COL_TEL] = tel;
                }
            }
            // True means a recipient row was deleted.
            return isRemove;
        }
        #endregion

        #region TextBox_LostFocus(object sender, EventArgs e)
        private void TextBox_LostFocus(object sender, EventArgs e) {
            // Focus changes made by CurrentRow are ignored, so the edit is committed only when
            // focus really leaves.
            if (this._isEditSuspendLayout) {
                return;
            }

            // The typed text is committed, the box hidden and the list repainted so the
            // placeholder prompt or new number shows.
            this.EditTextValidCheck();
            this._edit.Visible = false;
            this.Invalidate();
        }
        #endregion

        #region OnLostFocus(EventArgs e)
        /// <summary>
        /// LostFocus 이벤트를 발생시킵니다.
        /// </summary>
        protected override void OnLostFocus(EventArgs e) {
            base.OnLostFocus(e);

            // Focus leaving the list itself goes through the same commit path.
            this.TextBox_LostFocus(this, e);
        }
        #endregion

        #region GetUserDataRows()
        /// <summary>
        /// 수신자 데이터가 있는 DataRow 배열을 리턴합니다.
        /// </summary>
        /// <returns></returns>
        internal DataRow[] GetUserDataRows() {
            // Status 1 gives only recipient rows; the placeholder is left out.
            string filter = String.Format("{0}=1", COL_STATUS);

            return this._dt.Select(filter);
        }
        #endregion

        #region GetRowBackColor(int index)
        /// <summary>
        /// 리스트의 해당 Index 항목의 배경색을 가져옵니다.
        /// </summary>
        /// <param name="index">리스트 항목 Index</param>
        private Color GetRowBackColor(int index) {
            // Index 0 gives (1 % 2 != 0), so the first row uses OddRowColor and the second
            // EvenRowColor.
            bool isEven = ((index + 1) % 2 == 0);

            if (!isEven) {
                return this.OddRowColor;
            }

            return this.EvenRowColor;
        }
        #endregion

        #region OnDrawItem(SmartDrawItemEventArgs e)
        protected override void OnDrawItem(SmartDrawItemEventArgs e) {
            DataRow row = this.GetDataRow(e.Index);
            // Rows DataRowUtils.DataRowIsActive rejects are not drawn at all.
            if (!DataRowUtils.DataRowIsActive(row)) {
                return;
            }

            string userName = DataRowUtils.GetString(row, COL_USER_NM);
            string tel = DataRowUtils.GetString(row, COL_TEL);
            bool isTempUser = (!DataRowUtils.GetBoolean(row, COL_STATUS));

            // Typed numbers have no origin row and use full-mode formatting; rows from a user
            // record are formatted by that user's type.
            if (row.IsNull(COL_REF)) {
                tel = ClientUtils.ConvertPhoneNumberFullMode(tel);
            }
            else {
                DataRow origin = (DataRow)row[COL_REF];
                UserType type = DataTables.UserTable.GetOriginUserType(origin);

                tel = ClientUtils.ConvertPhoneNumber(type, tel);
            }

            StringFormat sf = new StringFormat() {
                LineAlignment = StringAlignment.Center,
                Trimming = StringTrimming.EllipsisCharacter,
                FormatFlags = StringFormatFlags.NoWrap,
            };

            Rectangle bound = e.Bounds;
            // Row layout from left to right: number badge, name, phone, and the delete icon at the
            // right edge.
            Rectangle boundNumber = new Rectangle(bound.X, bound.Y, this.NumberColumnWidth, bound.Height);
            Rectangle boundUserName = new Rectangle(boundNumber.Right, bound.Y, this.NameColumnWidth, bound.Height);
            Rectangle boundDelete = new Rectangle(bound.Right - this.DeleteColumnWidth,
                                                  bound.Y,
                                                  this.DeleteColumnWidth,
                                                  bound.Height);
            // The phone area starts 4 px left of the name column's end and is 10 px wider than
            // _telWidth.
            Rectangle boundTel = new Rectangle(boundUserName.Right - 4,
                                                            bound.Y,
                                                            this._telWidth + 10,
                                                            bound.Height);
            Color backColor = GetRowBackColor(e.Index);
            // Placeholder text uses a semi-transparent blue; recipients use the control's fore
            // colour.
            Color foreColor = isTempUser ? Color.FromArgb(150, 97, 157, 255) : this.ForeColor;


            e.Graphics.FillRectangle(new SolidBrush(backColor), bound);

            if (!isTempUser) {
                // The badge shows the list position, index + 1, not the sno value, so numbers
                // close up after a deletion.
                this.PaintNumber(e.Graphics, boundNumber, e.Index + 1);

                e.Graphics.DrawString(userName, e.Font, new SolidBrush(foreColor), boundUserName, sf);
                e.Graphics.DrawString(tel, e.Font, new SolidBrush(foreColor), boundTel, sf);

                e.Graphics.DrawLine(new Pen(Color.FromArgb(210, 210, 210)), 
                                    bound.X, 
                                    bound.Bottom - 1,
                                    bound.Right,
                                    bound.Bottom - 1);

                // The delete icon appears only on a hot-tracked or selected row and is centred in
                // the delete column, matching the hit area used in OnMouseDown.
                if (((e.State & DrawItemState.HotLight) == DrawItemState.HotLight ||
                    (e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    && this._bmpDelete != null) {

                    e.Graphics.DrawImage(this._bmpDelete,
                        new Rectangle(boundDelete.X + (boundDelete.Width - this._bmpDelete.Width) / 2,
                        boundDelete.Y + (boundDelete.Height - this._bmpDelete.Height) / 2,
                        this._bmpDelete.Width,
                        this._bmpDelete.Height)
                        , new Rectangle(0, 0, this._bmpDelete.Width, this._bmpDelete.Height)
                        , GraphicsUnit.Pixel);
                }
            }
            else {
                // The prompt is hidden only while the edit box has focus on this selected row,
                // since the box covers it then.
                if (!this._edit.Focused || (e.State & DrawItemState.Selected) != DrawItemState.Selected) {
                    sf.Alignment = StringAlignment.Center;

                    // The prompt is centred across the whole row instead of a single column.
                    e.Graphics.DrawString(this._strInputNumber, e.Font, new SolidBrush(foreColor), bound, sf);
                }
            }

            // The StringFormat is disposed after every item drawn.
            if (sf != null) {
                sf.Dispose();
                sf = null;
            }
        }
        #endregion

        #region PaintNumber(Graphics gc, Rectangle bound, int number)
        /// <summary>
        /// 숫자 컬럼에 숫자 이미지 페인팅
        /// </summary>
        /// <param name="gc">Graphics</param>
        /// <param name="bound">Bounds</param>
        /// <param name="number">숫자</param>
        private void PaintNumber(Graphics gc, Rectangle bound, int number) {
            // Digit count decides the width the digits take inside the badge.
            string text = number.ToString();
            Bitmap bgBitmap = this._bmpNumBack;
            Bitmap numberBitmap = this._bmpNumber;

            // The badge image is centred in the number column; its size is read here before the
            // null check below.
            Rectangle boundBack = new Rectangle(bound.X + (bound.Width - bgBitmap.Width) / 2,
                                                bound.Y + (bound.Height - bgBitmap.Height) / 2,
                                                bgBitmap.Width,
                                                bgBitmap.Height);

            if (bgBitmap != null) {
                gc.DrawImage(bgBitmap, boundBack, new Rectangle(0, 0, bgBitmap.Width, bgBitmap.Height), GraphicsUnit.Pixel);
            }

            // Centres the digits in the badge; example: a 16 px badge with 6 px digits and "12"
            // gives (16 - 12) / 2 = 2, then 1 after the adjustment below.
            int leftGap = ((boundBack.Width - (text.Length * this._numberUnitWidth)) / 2);
            // Numbers 10 to 19 are moved one more pixel left.
            if (number >= 10 && number <= 19) {
                leftGap--;
            }

            if (numberBitmap != null) {
                Point pt = new Point(boundBack.X + leftGap, boundBack.Y + ((boundBack.Height - numberBitmap.Height )/ 2));
                // Digits are taken from the number strip and drawn at the vertically centred
                // point.
                ImagePaint.DrawNumber(gc, pt, numberBitmap, null, text);
            }
        }
        #endregion
    }
}
