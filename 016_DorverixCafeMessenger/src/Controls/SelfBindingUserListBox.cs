using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Handler;
using Dorverix.Data;

using TreeNode = Dorverix.Windows.Forms.TreeNode;

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// 스스로 사용자 목록을 갖는 사용자 리스트입니다.
    /// A user list that keeps its own users: ids, tree nodes and drops are looked up (locally, or
    /// from the server when they are not known) through a UserHandler, checked by
    /// UserAddValidateCheck and listed once each. RowChanged tells of every row added or removed.
    /// </summary>
    internal class SelfBindingUserListBox : UserListBox
    {
        private readonly UserTable _dtUser = new UserTable { CaseSensitive = true };
        private readonly UserHandler _userHandler;

        /// <summary>
        /// 사용자를 추가하기 전에 발생합니다. Cancel keeps the user out.
        /// </summary>
        public event EventHandler<UserCancelEventArgs> UserAddValidateCheck;

        /// <summary>
        /// 목록의 사용자가 추가되거나 삭제되면 발생합니다.
        /// </summary>
        public event DataRowChangeEventHandler RowChanged;

        public SelfBindingUserListBox()
        {
            _userHandler = new UserHandler() { IsChildNodeSearch = true };
            _userHandler.UserAddValidateCheck += (sender, e) =>
            {
                if (UserAddValidateCheck != null)
                    UserAddValidateCheck(this, e);
            };
            _userHandler.PreUserDataRowAdd += PreUserDataRowAdd;

            _dtUser.RowChanged += OnTableRowChanged;
            _dtUser.RowDeleted += OnTableRowChanged;

            this.DataSource = new DataView(_dtUser);
            this.DisplayMember = UserTable.COL_USER_ID;
            this.ValueMember = UserTable.COL_USER_ID;
        }

        /// <summary>
        /// 목록의 사용자 수입니다.
        /// </summary>
        public int UserCount
        {
            get { return GetUserDataRows().Length; }
        }

        /// <summary>
        /// 목록의 첫 번째 사용자입니다. Null when the list is empty.
        /// </summary>
        public DataRow GetFirst()
        {
            DataRow[] rows = GetUserDataRows();
            return rows.Length > 0 ? rows[0] : null;
        }

        /// <summary>
        /// 목록의 사용자들입니다, in the order they were added.
        /// </summary>
        public DataRow[] GetUserDataRows()
        {
            List<DataRow> rows = new List<DataRow>();
            lock (_dtUser)
            {
                foreach (DataRow row in _dtUser.Rows)
                {
                    if (DataRowUtils.DataRowIsActive(row))
                        rows.Add(row);
                }
            }
            return rows.ToArray();
        }

        /// <summary>
        /// Adds the user of this id (the type goes with it to the listeners).
        /// </summary>
        public void AddUser(string userId, UserType userType)
        {
            if (string.IsNullOrEmpty(userId))
                return;

            _userHandler.UserAdd(userId, userType);
        }

        /// <summary>
        /// Adds the users of these nodes; a group node adds its members.
        /// </summary>
        public void AddUser(TreeNode[] nodes)
        {
            if (nodes == null)
                return;

            _userHandler.UserAdd(nodes, null);
        }

        /// <summary>
        /// Adds the users dropped on the list or its form (tree nodes or user rows).
        /// </summary>
        public void UserDragDrop(DragEventArgs e)
        {
            _userHandler.UserDragDrop(e, null);
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            drgevent.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            UserDragDrop(drgevent);
        }

        /// <summary>
        /// The handler finds users on its own threads; the list's table is bound to the view, so
        /// the row is copied in on the list's thread, once per user.
        /// </summary>
        private void PreUserDataRowAdd(object sender, UserDataEventArgs e)
        {
            if (IsDisposed)
                return;

            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<UserDataEventArgs>(PreUserDataRowAdd), sender, e);
                return;
            }

            string id = UserTable.GetOriginUserId(e.Row);
            if (string.IsNullOrEmpty(id))
                return;

            lock (_dtUser)
            {
                foreach (DataRow row in GetUserDataRows())
                {
                    if (string.Equals(UserTable.GetOriginUserId(row), id))
                        return;
                }

                DataRow newRow = _dtUser.NewRow();
                DataRowUtils.DataRowCopy(e.Row, ref newRow);
                try
                {
                    _dtUser.Rows.Add(newRow);
                }
                catch (ConstraintException ex)
                {
                    LogUtil.DLog.WARN("[SelfBindingUserListBox.PreUserDataRowAdd] {0} Ex: {1}", id, ex.Message);
                }
            }
        }

        private void OnTableRowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (RowChanged != null)
                RowChanged(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _userHandler.Dispose();
                _dtUser.RowChanged -= OnTableRowChanged;
                _dtUser.RowDeleted -= OnTableRowChanged;
            }
            base.Dispose(disposing);
        }
    }
}
