/*
 * Collects users into a private, case-sensitive temporary user table. Each id is looked up first
 * in the shared DataManager user table, then in the temporary table, and otherwise requested from
 * the server through CafeCommand. Rows found locally are copied in on a background thread. Server
 * replies come back through the shared GetUserDetailInfoCompleted and UserListRecevied events,
 * which the handler filters by owner or tag. Each row passes UserAddValidateCheck, which can
 * cancel and undo the insert, before PreUserDataRowAdd hands it on with the caller's option. Group
 * tree nodes recurse into their children and can request the group's member list, and
 * drag-and-drop uses those counters to report completion.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using Dorverix.Data;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Manager;

using TreeNode = Dorverix.Windows.Forms.TreeNode;
using TreeNodeType = Dorverix.Windows.Forms.TreeNodeType;

namespace Dorverix.CafeMessenger.Handler
{
    internal sealed class UserHandler : IDisposable
    {
        /// <summary>
        /// Raised once per row from InternalUserAdd, after the insert. Setting Cancel removes the
        /// row, but only if that same call inserted it.
        /// </summary>
        public event EventHandler<UserCancelEventArgs> UserAddValidateCheck;
        public event EventHandler<UserDataEventArgs> PreUserDataRowAdd;
        public event EventHandler UserDragDropCompleted;
        /// <summary>
        /// Checked only at the start of UserAdd(string). A cancel makes it return false, and the
        /// array and tree overloads stop at the first false.
        /// </summary>
        public event CancelEventHandler UserLimitCountCheck;

        private UserTable _dtTmpUser;
        /// <summary>
        /// Maps an id waiting for a server reply to the option passed to UserAdd. Only the first
        /// option for a pending id is kept; later calls with the same id leave the stored option
        /// unchanged.
        /// </summary>
        private Dictionary<string, object> _requestDic;
        private object _optionForTreeNode;

        private static UserTable User { get { return DataManager.User; } }
        public static CafeCommand Command { get { return SystemLoader.CafeCommand; } }
        public string UserColumnName { get { return _userColumnName; } set { _userColumnName = value; } }
        public bool IsChildNodeSearch { get; set; }
        public bool SupportPersonalUser { get; set; }
        /// <summary>
        /// Number of ids still waiting for detail info. Returns 0 once Dispose has nulled the
        /// dictionary.
        /// </summary>
        public int RequestCount { get { return _requestDic == null ? 0 : _requestDic.Count; } }
        public UserTable UserDataTable { get { return _dtTmpUser; } }
        public bool ManageAddUser { get; set; }

        private string _userColumnName = string.Empty;

        /// <summary>
        /// CafeCommand and its events are shared, so every handler receives every reply. The
        /// handlers therefore ignore results whose owner or tag is not this instance.
        /// </summary>
        public UserHandler() {
            if (Command != null) {
                Command.GetUserDetailInfoCompleted += GetUserDetailInfoCompleted;
                Command.UserListRecevied += UserListReceived;
            }

            // With CaseSensitive set, lookups and key checks in this table treat ids that differ
            // only in letter case as different users.
            _dtTmpUser = new UserTable { CaseSensitive = true };
            _requestDic = new Dictionary<string, object>();
        }

        ~UserHandler() {
            Dispose();
        }

        /// <summary>
        /// Each field is nulled after cleanup, so a second call skips that work. Unsubscribing from
        /// the command events stops replies from reaching a disposed handler.
        /// </summary>
        public void Dispose() {
            if (_dtTmpUser != null) {
                _dtTmpUser.Clear();
                _dtTmpUser.Dispose();
                _dtTmpUser = null;
            }
            if (_requestDic != null) {
                _requestDic.Clear();
                _requestDic = null;
            }
            if (Command != null) {
                Command.GetUserDetailInfoCompleted -= GetUserDetailInfoCompleted;
                Command.UserListRecevied -= UserListReceived;
            }

            UserAddValidateCheck = null;
            PreUserDataRowAdd = null;
            UserDragDropCompleted = null;
            UserLimitCountCheck = null;
        }

        #region public
        //local, net, tmp 순으로 찾아 추가. 없으면 서버에 요청 후 없으면 에러
        public Boolean UserAdd(String id, Object option) {
            //user 추가 할때 이벤트 처리
            var e = new CancelEventArgs();
            // Subscribers can veto the whole add, for example when a user limit is reached, before
            // any lookup or server request is made.
            if (UserLimitCountCheck != null) {
                UserLimitCountCheck(this, e);
            }
            if (e.Cancel) {
                return false;
            }

            var isUc = false;
            //local
            var rows = User.FindUcUser(id);
            if (rows.Length == 0 && SupportPersonalUser) {
                rows = User.Find(id);
            }
            if (rows.Length == 0) {
                // Locked because InternalUserAdd writes to this table from background threads.
                lock (_dtTmpUser) {
                    rows = _dtTmpUser.FindUcUser(id);
                    if (rows.Length == 0 && SupportPersonalUser) {
                        rows = _dtTmpUser.Find(id);
                    }
                }
            }

            if (rows.Length > 0) {
                // Only the first matching row is used. The add runs asynchronously, so true is
                // returned before the row is actually in the table.
                InternalAsyncUserAdd(rows[0], isUc, option);
            }
            else {
                //net
                //네트웍으로 읽어오는 row들은 DataManager에 보관하지 않는다.

                //option정보 보존을 위해 Dictionary에 저장한다.
                if (!_requestDic.ContainsKey(id)) _requestDic.Add(id, option);

                // The reply arrives in GetUserDetailInfoCompleted. Here true only means the
                // request was sent, not that the user was added.
                Command.GetUserDetailInfo(this, id, UserType.ACTIVE, null);
            }

            return true;
        }

        /// <summary>
        /// Stops at the first false, but rows earlier in the array have already been queued or
        /// requested.
        /// </summary>
        public Boolean UserAdd(DataRow[] rows, Object option) {
            foreach (var row in rows) {
                if (UserAdd(row, option) == false) {
                    return false;
                }
            }
            return true;
        }

        public Boolean UserAdd(DataRow row, Object option) {
            // Inactive rows, rows from tables other than "User" and rows with an empty id all
            // count as success, so loops over many rows keep going.
            if (DataRowUtils.DataRowIsActive(row) == false) {
                //비활성 row는 체크하지 않는다.
                return true;
            }
            if (string.Compare(row.Table.TableName, "User") != 0) {
                //User table에 한해서만 우선 시행. 2012.07.18
                return true;
            }

            var id = UserTable.GetOriginUserId(row);
            if (string.IsNullOrEmpty(id)) {
                return true;
            }

            return UserAdd(id, option);
        }

        public Boolean UserAdd(UserInfo[] infos, Object option) {
            foreach (var info in infos) {
                if (UserAdd(info, option) == false) {
                    return false;
                }
            }
            return true;
        }

        public Boolean UserAdd(UserInfo info, Object option) {
            return UserAdd(info.OriginUserId, option);
        }

        public Boolean UserAdd(TreeNode node, Object option) {
            _optionForTreeNode = option;
            if (node.NodeType == TreeNodeType.GROUP) {
                if (IsChildNodeSearch) {
                    var cCnt = DataRowUtils.GetInt32(node.RefDataRow, "cCnt", 0);
                    // Requests the member list when the node's cCnt value shows more members than
                    // are loaded. For example, cCnt 5 with 3 child nodes sends a request, while
                    // cCnt 0 with no children does not.
                    if (!node.HasChild && cCnt > 0 || node.HasChild && node.ChildNodeCount < cCnt) {
                        var gID = DataRowUtils.GetInt32(node.RefDataRow, "gID");
                        var gTy = (GroupType)DataRowUtils.GetByte(node.RefDataRow, "gTY");

                        // Paired with _getUserListResponseCount in UserListReceived so the end of
                        // a drag-and-drop can be detected.
                        _getUserListRequestCount += 1;

                        Command.GetUserList(this, gTy, gID, false, true);
                    }
                }

                //Child node 사용자들부터 추가.
                var nodes = new TreeNode[node.Nodes.Count];
                // The loop walks an array snapshot of the child nodes rather than the live Nodes
                // collection.
                node.Nodes.CopyTo(nodes);
                foreach (var childNode in nodes) {
                    // Each child gets its own ClientUtils.ObjectClone(option) result instead of
                    // sharing the same option object.
                    if (UserAdd(childNode, ClientUtils.ObjectClone(option)) == false) {
                        return false;
                    }
                }

                return true;
            }

            var row = node.RefDataRow;

            return UserAdd(row, option);
        }

        public Boolean UserAdd(TreeNode[] nodes, Object option) {
            foreach (var node in nodes) {
                if (UserAdd(node, ClientUtils.ObjectClone(option)) == false) {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region private
        /// <summary>
        /// Runs InternalUserAdd through delegate BeginInvoke on a thread-pool thread. The
        /// validation and PreUserDataRowAdd events therefore fire off the calling thread, so
        /// subscribers that touch controls must marshal back to the UI thread.
        /// </summary>
        private void InternalAsyncUserAdd(DataRow row, Boolean isTemp, Object option) {
            var action = new MethodInvoker(() => this.InternalUserAdd(row, isTemp, option));
            action.BeginInvoke(null, null);
        }

        private void InternalUserAdd(DataRow row, Boolean isTemp, Object option) {
            // Key values are read from the incoming row using the temporary table's key column
            // names, so the source row must have those columns.
            var primaryColumns = new List<Object>();
            foreach (DataColumn col in _dtTmpUser.PrimaryKey) {
                primaryColumns.Add(row[col.ColumnName]);
            }

            //_dtTmpUser에 데이터를 추가 할 때 동시에 이 함수가 호출되면 문제가 된다.
            //동일한 row insert 이상 증상이 발생하므로 추가 과정 전체를 잠근 상태에서 처리한다.
            var isAdded = false;
            lock (_dtTmpUser) {
                try {
                    // With no primary key every row is added. A duplicate is not inserted, but
                    // processing continues with the incoming row: status, validation and
                    // PreUserDataRowAdd still run for it.
                    if (primaryColumns.Count <= 0 || _dtTmpUser.Rows.Contains(primaryColumns.ToArray()) == false) {
                        // A row created for _dtTmpUser, as GetUserDetailInfoCompleted does, is
                        // added directly. Any other row is copied, because a DataRow belongs to
                        // only one table. After the copy, row refers to the copy.
                        if (row.Table == _dtTmpUser) {
                            _dtTmpUser.Rows.Add(row);
                        }
                        else {
                            var tmpRow = _dtTmpUser.NewRow();
                            DataRowUtils.DataRowCopy(row, ref tmpRow);
                            _dtTmpUser.Rows.Add(tmpRow);
                            row = tmpRow;
                        }
                        isAdded = true;
                    }
                }
                catch (Exception ie) {
                    // The error is logged and isAdded keeps its value, so a failed insert is never
                    // removed later.
                    LogUtil.DLog.ERROR("[UserHandler.InternalUserAdd] Ex:" + ie);
                }
            }

            // Status is set from the row only when DataManager has none for that id, so existing
            // status is not overwritten.
            if (DataManager.HasStatusInfo(UserTable.GetOriginUserId(row)) == false) {
                DataManager.SetStatusValue(row);
            }

            if (UserAddValidateCheck != null) {
                var e = new UserCancelEventArgs(row);
                UserAddValidateCheck(this, e);
                if (e.Cancel) {
                    //등록이 취소 되었으니 user table에서 지워준다.
                    lock (_dtTmpUser) {
                        try {
                            // Removes the row only if this call inserted it and it is still
                            // present, so a row that was already there before is kept.
                            if (isAdded && primaryColumns.Count > 0 && _dtTmpUser.Rows.Contains(primaryColumns.ToArray())) {
                                _dtTmpUser.Rows.Remove(row);
                            }
                        }
                        catch (Exception ie) { LogUtil.DLog.ERROR("[UserHandler.InternalUserAdd] Remove Row. Ex:" + ie); }
                    }
                    return;
                }
            }

            OnPreUserDataRowAdd(new UserDataEventArgs(row, DataRowAction.Add, option));
        }

        private int _getUserListRequestCount;
        private int _getUserListResponseCount;

        /// <summary>
        /// The response counter goes up even when no "User" table is found. Only the first "User"
        /// table is added, with a null option.
        /// </summary>
        private void UserListReceived(Object sender, DataTableEventArgs e) {
            if (e.Owner != this) {
                return;
            }

            _getUserListResponseCount += 1;

            foreach (DataTable dt in e.Tables) {
                if (string.Compare(dt.TableName, "User") != 0) {
                    continue;
                }

                foreach (DataRow row2 in dt.Rows) {
                    InternalUserAdd(row2, true, null);
                }

                break;
            }

            if (_isUserAddFromDragDrop) {
                // Fires once all list requests from a drag-and-drop have been answered. For
                // example, with 2 requests, the second reply makes 2 == 2, which clears the flag
                // and raises the event.
                if (_getUserListRequestCount != 0 && _getUserListRequestCount == _getUserListResponseCount) {
                    _isUserAddFromDragDrop = false;
                    if (UserDragDropCompleted != null) {
                        UserDragDropCompleted(this, EventArgs.Empty);
                    }
                }
            }
        }

        private void GetUserDetailInfoCompleted(Object sender, UserInfoEventArgs e) {
            if (e.Tag != this) {
                return;
            }

            // The row is created for _dtTmpUser, so InternalUserAdd adds it without copying. The
            // stored option is taken and removed so it is used only once.
            var row = e.Info.ToNewDataRow(_dtTmpUser);
            Object option = null;
            if (_requestDic.ContainsKey(e.Info.ID)) {
                option = _requestDic[e.Info.ID];
                _requestDic.Remove(e.Info.ID);
            }

            InternalUserAdd(row, true, option);
        }

        private void OnPreUserDataRowAdd(UserDataEventArgs e) {
            if (PreUserDataRowAdd != null) {
                PreUserDataRowAdd(this, e);
            }
        }
        #endregion

        #region 

        /// <summary>
        /// Set only by tree-node drops. It makes UserListReceived raise UserDragDropCompleted when
        /// the last group reply arrives.
        /// </summary>
        private bool _isUserAddFromDragDrop = false;

        /// <summary>
        /// UC-464 톡에서 트리에서 사용자를 드래그를 지원하지 않아 추가함.
        /// 목록에서는 UserList01.cs파일에서 유사한 함수를 재사용함.
        /// </summary>
        public void UserDragDrop(DragEventArgs e, object option) {
            // Formats are tested in the order TreeNode, TreeNode[], DataRow, DataRow[], and the
            // first one present wins. The request and response counters are reset only for tree
            // formats.
            if (e.Data.GetDataPresent(typeof(TreeNode))) {
                var node = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (node == null) {
                    return;
                }
                _isUserAddFromDragDrop = true;
                _getUserListRequestCount = 0;
                _getUserListResponseCount = 0;
                this.UserAdd(node, option);
                // Raised as soon as UserAdd returns, before any background adds or server replies
                // have finished.
                if (UserDragDropCompleted != null) {
                    UserDragDropCompleted(this, EventArgs.Empty);
                }

            }
            else if (e.Data.GetDataPresent(typeof(TreeNode[]))) {
                var nodes = (TreeNode[])e.Data.GetData(typeof(TreeNode[]));
                if (nodes == null) {
                    return;
                }
                _isUserAddFromDragDrop = true;
                _getUserListRequestCount = 0;
                _getUserListResponseCount = 0;
                this.UserAdd(nodes, option);
                if (UserDragDropCompleted != null) {
                    UserDragDropCompleted(this, EventArgs.Empty);
                }
            }
            else if (e.Data.GetDataPresent(typeof(DataRow))) {
                var row = e.Data.GetData(typeof(DataRow)) as DataRow;
                if (row == null) {
                    return;
                }
                this.UserAdd(row, option);
                if (UserDragDropCompleted != null) {
                    UserDragDropCompleted(this, EventArgs.Empty);
                }
            }
            else if (e.Data.GetDataPresent(typeof(DataRow[]))) {
                var rows = e.Data.GetData(typeof(DataRow[])) as DataRow[];
                // A null or empty array returns without raising UserDragDropCompleted.
                if (rows == null || rows.Length == 0) {
                    return;
                }
                this.UserAdd(rows, option);
                if (UserDragDropCompleted != null) {
                    UserDragDropCompleted(this, EventArgs.Empty);
                }
            }
        }

        #endregion

    }
}
