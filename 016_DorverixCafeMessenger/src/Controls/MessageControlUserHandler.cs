/*
 * Keeps the list of people in a chat window's conversation in an in-memory table keyed by user id
 * and type, and binds that table to the window's user list box and names label. Users come in
 * through direct ids, receiver collections, tree nodes or drag and drop, all passed to a user
 * handler. That handler calls back here to validate each candidate, enforce the room's size limit
 * and insert the row. Inserts, lookups and snapshots lock the table, and row events refresh the
 * label and open the list, marshalled to the UI thread when needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Dorverix.Windows.Forms;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Handler;
using TreeNode = Dorverix.Windows.Forms.TreeNode;

namespace Dorverix.CafeMessenger.Controls
{
	/// <summary>
	/// MessageControlUserHandler에 대한 요약 설명입니다.
	/// </summary>
	internal class MessageControlUserHandler : IDisposable
	{
		/// <summary>
		/// The hosting message control, which supplies the user limit, the list-visibility switch,
		/// drag and bar events and the UI thread used for invoking.
		/// </summary>
		private MessageControl _owner;
        /// <summary>
        /// Lock object as well as data: every snapshot, lookup and insert in this class enters a
        /// monitor on this table before touching its rows.
        /// </summary>
        private DataTable _dtUser = null;
        private DataView _dvUser = null;
		private UserListBox _lst = null;
		private Label _userNames = null;
        private UserHandler _userHandler = null;

        /// <summary>
        /// Set once the over-limit message box has been shown and cleared by the next passing
        /// check, so a multi-item add shows it at most once.
        /// </summary>
        private bool _showUserOverMessage = false;

        private bool _isLoading = false;

        /// <summary>
        /// The dests array must contain a control whose Name is "lstUser", because the list-box
        /// setup below uses the field AddControls fills from it.
        /// </summary>
        public MessageControlUserHandler(MessageControl owner, object[] dests)
        {
            _owner = owner;
            AddControls(dests);

            _dtUser = new DataTable();
            // Case-sensitive matching applies to the primary key and to the uID filter in
            // GetDataRow, so ids differing only in letter case are separate users.
            _dtUser.CaseSensitive = true;
            _dtUser.Columns.Add("uID", typeof(string));
            _dtUser.Columns.Add("uTY", typeof(byte));
            _dtUser.Columns.Add("ruID", typeof(string));
            _dtUser.Columns.Add("Row", typeof(DataRow));
            _dtUser.Columns.Add("Info", typeof(UserInfo));
            // The key is the pair of id and type, so the same id may appear once per user type; a
            // second row with an existing pair makes Rows.Add throw.
            _dtUser.PrimaryKey = new DataColumn[] { _dtUser.Columns[0], _dtUser.Columns[1] };
            // Changes and deletions both refresh the names label; clearing the table raises
            // neither event.
            _dtUser.RowChanged += new DataRowChangeEventHandler(UserListCountChanged);
            _dtUser.RowDeleted += new DataRowChangeEventHandler(UserListCountChanged);
            _dvUser = new DataView(_dtUser);

            _lst.ViewType = UserListViewMode.ThinList;
            _lst.BorderStyle = BorderStyle.None;
            _lst.SupportDelete = true;
            _lst.ClickToDelete = true;

            _lst.ViewStatusImage = true;
            _lst.ViewHotLight = true;
            _lst.MultiSelect = true;

            _lst.DisplayMember = "uID";
            _lst.ValueMember = "uID";
            _lst.DataSource = _dvUser;

            // The handler only decides what to add; rows are actually inserted by
            // PreUserDataRowAdd, and each add passes through the two check handlers first.
            _userHandler = new UserHandler();
            _userHandler.IsChildNodeSearch = true;
            _userHandler.UserAddValidateCheck += UserAddValidateCheck;
            _userHandler.PreUserDataRowAdd += PreUserDataRowAdd;
            _userHandler.UserLimitCountCheck += UserLimitCountCheck;
            _owner.BarItemClick += OnBarItemClick;
            _owner.ParentChanged += ParentChanged;
            _owner.DragDrop += this.DragDrop;
            _owner.DragEnter += this.DragEnter;
            _owner.Disposed += this.Disposed;
        }

        /// <summary>
        /// 대화방 인원 수
        /// </summary>
        public int UserCount { get { if (_dtUser == null) { return 0; } return _dtUser.Rows.Count; } }

        /// <summary>
        /// 대화방 인원 이름
        /// </summary>
        public string UserNames
        {
            get
            {
                // Reads the first row of the table, not of the view, so the name shown is the
                // earliest row still present regardless of the view's order.
                if (_dvUser == null || _dvUser.Count == 0)
                {
                    return string.Empty;
                }
                DataRow row = _dtUser.Rows[0];
                UserInfo info = GetUserInfoFromDataRow(row);
                if (info == null)
                {
                    return string.Empty;
                }
                StringBuilder sbUser = new StringBuilder();
                sbUser.Append(info.Name);
                if (!string.IsNullOrEmpty(info.Position))
                {
                    sbUser.AppendFormat(" {0}", info.Position);
                }
                // Only the name and position are needed, so the UserInfo is released before the
                // count suffix is built.
                info.Dispose();
                // With three users this yields the first user's name and position followed by " 외
                // 2명", the count of the remaining users.
                if (this.UserCount > 1)
                {
                    sbUser.AppendFormat(" 외 {0}명", this.UserCount - 1);
                }

                return sbUser.ToString();
            }
        }

        /// <summary>
        /// 대화방 인원 이름 모두
        /// </summary>
        public string UserFullNames
        {
            get
            {
                if (_dtUser == null || this.UserCount == 0)
                {
                    return string.Empty;
                }

                StringBuilder sbResult = new StringBuilder();
                UserInfo info = null;
                int users = 0;

                DataRow[] rows = new DataRow[0];
                // Rows are copied under the lock so a concurrent add or delete cannot change the
                // collection while the names are built from the copy.
                try
                {
                    System.Threading.Monitor.Enter(_dtUser);
                    rows = new DataRow[_dtUser.Rows.Count];
                    _dtUser.Rows.CopyTo(rows, 0);
                }
                finally
                {
                    System.Threading.Monitor.Exit(_dtUser);
                }

                foreach (DataRow row in rows)
                {
                    info = GetUserInfoFromDataRow(row);
                    if (info == null)
                    {
                        continue;
                    }
                    // The separator is driven by the count of names actually written, so rows
                    // without user info leave no stray commas.
                    if (users != 0)
                    {
                        sbResult.Append(", ");
                    }
                    sbResult.Append(info.Name);
                    if (!string.IsNullOrEmpty(info.Position))
                    {
                        sbResult.AppendFormat(" {0}", info.Position);
                    }
                    ++users;
                }

                return sbResult.ToString();
            }
        }

        internal bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                // Only a real change of state acts; switching from true to false refreshes once,
                // covering every row event that was ignored while loading.
                if (_isLoading != value)
                {
                    _isLoading = value;
                    // 로딩이 끝난 시점에 강제로 호출
                    if (!value)
                    {
                        InternalUserListCountChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Runs each time the owner's parent changes and hooks the containing form's drag events,
        /// so drops anywhere on the form reach the same handlers.
        /// </summary>
        private void ParentChanged(object sender, EventArgs e)
        {
            Form form = _owner.FindForm();
            if (form == null)
            {
                return;
            }
            form.DragDrop += this.DragDrop;
            form.DragEnter += this.DragEnter;
        }

        /// <summary>
        /// Hooked to the owner's Disposed event; after it runs the fields are null and UserCount
        /// reports zero.
        /// </summary>
        private void Disposed(object sender, EventArgs e)
        {
            if (_dtUser != null)
            {
                _dtUser.Dispose();
                _dtUser = null;
            }

            if (_dvUser != null)
            {
                _dvUser.Dispose();
                _dvUser = null;
            }

            if (_userHandler != null)
            {
                _userHandler.Dispose();
                _userHandler = null;
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// 다국어
        /// </summary>
        private static string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        /// <summary>
        /// Matches controls by the value of their Name property read through reflection, so any
        /// object type with a string Name works; unmatched names are ignored.
        /// </summary>
        internal void AddControls(object[] dests)
        {
            if (dests == null)
            {
                return;
            }

            foreach (Object control in dests)
            {
                Type ctrlType = control.GetType();
                System.Reflection.PropertyInfo pi = ctrlType.GetProperty("Name");
                if (pi != null)
                {
                    string name = (string)pi.GetValue(control, null);
                    switch (name)
                    {
                        case "lstUser":
                            _lst = control as UserListBox;
                            break;
                        case "lblUserNames":
                            _userNames = control as Label;
                            break;
                    }
                }
            }
        }

        #region Public Methods

        /// <summary>
        /// 사용자 삭제
        /// </summary>
        public void UserRemove(string userId)
        {
            // Only the first row whose uID matches is deleted; deleting it raises RowDeleted,
            // which refreshes the label.
            DataRow row = this.GetDataRow(userId);
            if (row != null)
            {
                row.Delete();
            }

            // Committing removes the deleted row from the collection, so counts and snapshots no
            // longer see it.
            _dtUser.AcceptChanges();
        }

        /// <summary>
        /// 사용자 삭제
        /// </summary>
        public void UserRemoveAll()
        {
            _dtUser.Rows.Clear();
            _dtUser.AcceptChanges();
            // Clearing raises no row event, so the names label is set here.
            InternalUserListCountChanged();
        }

        /// <summary>
        /// 선택 사용자 추가
        /// </summary>
        public void UserAdd(string id)
        {
            // The check runs before the handler is called, and again in PreUserDataRowAdd when the
            // row is inserted.
            if (!UserLimitCountCheck())
            {
                return;
            }
            _userHandler.UserAdd(id, null);
        }

        /// <summary>
        /// 선택 사용자 추가
        /// </summary>
        public void UserAdd(TinyReceiverInfoCollection receivers)
        {
            foreach (TinyReceiverInfo receiver in receivers)
            {
                // Stops at the first refusal, so receivers after the limit is reached are not
                // attempted and the message is shown only once.
                if (!UserLimitCountCheck())
                {
                    break;
                }
                _userHandler.UserAdd(receiver.ID, null);
            }
        }

        /// <summary>
        /// 선택 사용자 추가
        /// </summary>
        public void UserAdd(TreeNode[] nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (!UserLimitCountCheck())
                {
                    break;
                }
                _userHandler.UserAdd(node, null);
            }
        }

        /// <summary>
        /// 대화방 참여자 아이디 목록 (Organization)
        /// </summary>
        public string[] GetUserIdList()
        {
            // Snapshots the rows under the lock, then returns each row's origin id, skipping rows
            // with no info or an empty origin id.
            List<string> arr = new List<string>();
            DataRow[] rows = new DataRow[0];
            UserInfo info;

            try
            {
                System.Threading.Monitor.Enter(_dtUser);
                rows = new DataRow[_dtUser.Rows.Count];
                _dtUser.Rows.CopyTo(rows, 0);
            }
            finally
            {
                System.Threading.Monitor.Exit(_dtUser);
            }

            foreach (DataRow row in rows)
            {
                info = GetUserInfoFromDataRow(row);
                if (info != null && !string.IsNullOrEmpty(info.OriginUserId))
                {
                    arr.Add(info.OriginUserId);
                }
            }

            return arr.ToArray();
        }

        /// <summary>
        /// 대화방 참여 정보 목록
        /// </summary>
        public UserInfo[] GetUserInfos()
        {
            // Applies the same filter as GetUserIdList but returns the info objects themselves,
            // reading the live row collection directly.
            List<UserInfo> arr = new List<UserInfo>();
            UserInfo info;
            foreach (DataRow row in _dtUser.Rows)
            {
                info = GetUserInfoFromDataRow(row);
                if (info != null && !string.IsNullOrEmpty(info.OriginUserId))
                {
                    arr.Add(info);
                }
            }
            return arr.ToArray();
        }

        #endregion

        static UserInfo GetUserInfoFromDataRow(DataRow row)
        {
            // A stored source row takes priority and is wrapped in a new UserInfo on each call;
            // the Info column is used only when no row is stored.
            if (!row.IsNull("Row"))
            {
                return new UserInfo((DataRow)row["Row"]);
            }
            if (!row.IsNull("Info"))
            {
                return (UserInfo)row["Info"];
            }
            return null;
        }

        #region 이벤트

        private void UserListCountChanged(object sender, DataRowChangeEventArgs e)
        {
            if (_isLoading)
            {
                return;
            }
            // Row events can come from other threads, holding the user table's lock, which the
            // window's dispose also takes; the label is updated on the UI thread without waiting.
            if (_owner.InvokeRequired)
            {
                _owner.BeginInvoke(new DataRowChangeEventHandler(UserListCountChanged), new object[] { sender, e });
                return;
            }
            // 사용자가 1명 이상, 사용자가 추가된 경우만 자동으로 펼쳐짐
            if (UserCount >= 1 && e.Action == DataRowAction.Add && !_owner.VisibleUserList)
            {
                _owner.VisibleUserList = true;
            }
            _userNames.Text = this.UserNames;
        }

        /// <summary>
        /// Unlike the row-event path, this opens the list whenever at least one user exists,
        /// whatever change caused the call.
        /// </summary>
        private void InternalUserListCountChanged()
        {
            // 사용자가 1명 이상인 경우 자동으로 펼쳐짐
            if (UserCount >= 1)
            {
                _owner.VisibleUserList = true;
            }
            _userNames.Text = this.UserNames;
        }

        private void OnBarItemClick(object sender, ActionEventArgs e)
        {
            // Returns early on an empty action, so only named bar actions reach the switch.
            if (string.IsNullOrEmpty(e.Action))
            {
                return;
            }
            switch (e.Action)
            {
                case "user_add":
                    break;
            }
        }

        void DragEnter(object sender, DragEventArgs e)
        {
            // Accepts dropped files, single or multiple tree nodes and single or multiple data
            // rows as a copy; any other payload leaves the effect unchanged, so the drop is
            // refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) ||
                e.Data.GetDataPresent(typeof(TreeNode)) ||
                e.Data.GetDataPresent(typeof(TreeNode[])) ||
                e.Data.GetDataPresent(typeof(DataRow)) ||
                e.Data.GetDataPresent(typeof(DataRow[])))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        void DragDrop(object sender, DragEventArgs e)
        {
            // Checks the limit before handing the drop to the handler, which also checks per user
            // through the limit event.
            if (!UserLimitCountCheck())
            {
                return;
            }
            _userHandler.UserDragDrop(e, null);
        }

        private DataRow GetDataRow(string id)
        {
            DataRow[] rows = null;
            try
            {
                System.Threading.Monitor.Enter(_dtUser);
                // The id is escaped for a filter expression before being quoted, and only uID is
                // matched, so a row of any user type can be returned.
                string filter = string.Format("uID='{0}'", CoreUtils.ConvertQueryStr(id));
                rows = _dtUser.Select(filter);
            }
            finally
            {
                System.Threading.Monitor.Exit(_dtUser);
            }
            if (rows == null || rows.Length == 0)
            {
                return null;
            }
            return rows[0];
        }

        #endregion

        #region UserHandler

        /// <summary>
        /// Adapter for the handler's cancelable event: a refused limit check cancels that pending
        /// add.
        /// </summary>
        private void UserLimitCountCheck(object sender, CancelEventArgs e)
        {
            if (!UserLimitCountCheck())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Users whose origin type is Webhard are never added to a conversation.
        /// </summary>
        private void UserAddValidateCheck(object sender, UserCancelEventArgs e)
        {
            if (UserTable.GetOriginUserType(e.Row) == UserType.Webhard)
            {
                e.Cancel = true;
            }
        }

        private bool UserLimitCountCheck()
        {
            // Counts rows already present plus adds the handler still has pending. With a limit of
            // 10, 8 rows and 2 pending, 8 + 2 >= 10, so the add is refused and the table cannot
            // pass the limit.
            if (_owner.HasUserLimit && _dtUser.Rows.Count + _userHandler.RequestCount >= _owner.UserLimitCount)
            {
                if(!_showUserOverMessage)
                {
                    // 최대 대화방 인원은 {0}명에서 더 이상 초대 할 수 없습니다.
                    string caption = GetStr("Sid.Frm_Txt_UserLimit");
                    string msg = string.Format(GetStr("Sid.Frm_Txt_UserLimitOver"), _owner.UserLimitCount);
                    _showUserOverMessage = true;

                    DevExpress.XtraEditors.XtraMessageBox.Show(msg, caption,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return false;
            }
            // Any passing check clears the flag, so the next time the limit is hit the message
            // appears again.
            _showUserOverMessage = false;
            return true;
        }

        private void PreUserDataRowAdd(object sender, UserDataEventArgs e)
        {
            // Users are keyed by origin id; candidates without one are ignored.
            string originId = UserTable.GetOriginUserId(e.Row);
            if (string.IsNullOrEmpty(originId))
            {
                return;
            }
            // An origin id already in the table is skipped silently, so adding the same user twice
            // leaves one row.
            DataRow row = GetDataRow(originId);

            if (row == null)
            {
                if (!UserLimitCountCheck())
                {
                    return;
                }
                UserType userType = UserTable.GetOriginUserType(e.Row);
                try
                {
                    System.Threading.Monitor.Enter(_dtUser);
                    // Only the source row is stored; GetUserInfoFromDataRow builds the UserInfo
                    // from it when the user is read.
                    DataRow newrow = _dtUser.NewRow();
                    newrow["uID"] = originId;
                    newrow["uTY"] = (byte)userType;
                    newrow["Row"] = e.Row;
                    try
                    {
                        // Adding raises RowChanged while the lock is held; the label refresh is
                        // posted to the UI thread if needed. A failed add, such as a duplicate
                        // key, is logged and the table is left as it was.
                        _dtUser.Rows.Add(newrow);
                    }
                    catch (Exception ex)
                    {
                        LogUtil.DLog.ERROR("{0} Exception: {1}", "MessageControlUserHandler.PreUserDataRowAdd", ex);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(_dtUser);
                }
            }
        }

        #endregion
    }
}
