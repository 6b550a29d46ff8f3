/*
 * Lets the user pick recipients and start or stop a voice broadcast through a CafeCommand. The
 * start button sends the command an action code, the memo text, the comma-joined recipient ids and
 * the current message ID. The command's completion event returns on the UI thread, stores the
 * returned tag as the message ID and flips IsStart, which relabels the start button and locks the
 * search and close buttons. The nested DefaultUserHandler keeps the chosen recipients in a
 * DataTable bound to the list box and fills it from the search dialog or drag and drop through a
 * UserHandler whose events filter each candidate.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Handler;


namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 음성메시지 동보 방송하기 폼 클래스
    /// </summary>
    internal partial class frmSoundBroadcasting : UxForm
    {
        #region Members

        /// <summary>
        /// Backing field for IsStart. It starts false and changes only through the IsStart setter,
        /// which runs after a successful completion.
        /// </summary>
        private bool _isStart = false;
        /// <summary>
        /// Assigned after the command wiring below; the start click lambda reads it only when
        /// clicked, so the order is fine.
        /// </summary>
        private DefaultUserHandler _handler;

        #endregion

        #region Ctor

        /// <summary>
        /// 생성자
        /// </summary>
        public frmSoundBroadcasting(Commands.CafeCommand command)
        {
            // Must run first: the lines below set images on buttons that InitializeComponent
            // creates.
            InitializeComponent();

            this.SuspendLayout();
            this.Icon = ResManager.GetIcon("sound_broadcast");
            this.btnSearch.Image = ResManager.GetIconImage("user_invite",Gallatia.Forms.IconSize.Small);
            this.btnStart.Image = ResManager.GetIconImage("start", Gallatia.Forms.IconSize.Small);
            this.btnClose.Image = ResManager.GetIconImage("exit", Gallatia.Forms.IconSize.Small);
            this.ResumeLayout();

            // With a null command, the start button is still enabled at the end of the constructor
            // but has no click handler, and no completion event is hooked.
            if (command != null)
            {
                command.SoundBroadcastingCompleted += new EventHandler<CommandEventArgs>(SoundBroadcastingCompleted);
                this.btnStart.Click += new EventHandler((sender, e) =>
                {
                    // Values are read at click time. ActionCode is 1 before a broadcast is running
                    // and 2 while one is. Ids ["a","b"] become "a,b", and an empty selection gives
                    // "". ID stays 0 until a completion supplies a tag.
                    command.SoundBroadcasting(this, this.ActionCode, this.txtMemo.Text, string.Join(",", _handler.GetUserIdList()), this.ID);
                });

                this.Disposed += new EventHandler((sender, e) =>
                    {
                        // A new delegate for the same method and target compares equal to the one
                        // added above, so this removes that subscription and the command stops
                        // calling into the disposed form.
                        command.SoundBroadcastingCompleted -= new EventHandler<CommandEventArgs>(SoundBroadcastingCompleted);
                    });
            }

            // The handler finds its controls by their Name property, so the designer names
            // "lstUser" and "lblCount" must stay as they are.
            _handler = new DefaultUserHandler(this, new object[] { this.lstUser, this.lblCount });
            this.btnSearch.Click += UserSearch;
            this.btnClose.Click += new EventHandler((sender, e) =>
            {
                this.Close();
            });

            // The designer creates this button disabled; it is enabled here whether or not a
            // command was given.
            this.btnStart.Enabled = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// 해당 시스템 메시지 행동코드 값 (시스템 메시지를 보낼때 참조됨)
        /// </summary>
        private int ActionCode
        {
            // Derived from the state: false gives 1, true gives 2. The value goes to the command
            // as the action code on each start click.
            get { return _isStart ? 2 : 1; }
        }

        private bool IsStart
        {
            get { return _isStart; }
            set
            {
                // Only a real change updates the UI, so repeated completions with the same state
                // do not reload the icon.
                if (_isStart != value)
                {
                    _isStart = value;
                    if (value)
                    {
                        btnStart.Image = ResManager.GetIconImage("stop", Gallatia.Forms.IconSize.Small);
                        btnStart.Text = "방송중지";
                        // While the state is on, search and close are disabled, so the recipient
                        // list cannot change and the close button cannot be used until the state
                        // turns off.
                        btnSearch.Enabled = false;
                        btnClose.Enabled = false;
                    }
                    else
                    {
                        btnStart.Image = ResManager.GetIconImage("start", Gallatia.Forms.IconSize.Small);
                        btnStart.Text = "방송하기";
                        btnSearch.Enabled = true;
                        btnClose.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// 시스템 메시지를 보낼때 참조됨
        /// (메시지ID)
        /// </summary>
        private long ID { get; set; }

        #endregion

        #region UserHandler

        /// <summary>
        /// Opens the search dialog modally in user-select mode. FormClosed runs before ShowDialog
        /// returns, while the dialog is not yet disposed by the using block, so its UserList can
        /// still be read. A result other than OK adds nothing.
        /// </summary>
        private void UserSearch(object sender, EventArgs e)
        {
            using (Dorverix.CafeMessenger.frmSearch frm =
                new Dorverix.CafeMessenger.frmSearch(Dorverix.CafeMessenger.frmSearch.OpenType.UserSelect))
            {
                frm.FormClosed += new FormClosedEventHandler((sender2, e2) =>
                {
                    if (frm.DialogResult != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }

                    foreach (System.Data.DataRow row in frm.UserList)
                    {
                        // Each selected row goes in by its origin user id. The handler's filters
                        // decide whether it ends up in the list.
                        _handler.UserAdd(Dorverix.CafeMessenger.Data.DataTables.UserTable.GetOriginUserId(row));
                    }
                });
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Raised by the command, possibly off the UI thread. Invoke re-runs this method on the UI
        /// thread and waits for it to finish.
        /// </summary>
        private void SoundBroadcastingCompleted(object sender, CommandEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<CommandEventArgs>(SoundBroadcastingCompleted), sender, e);
                return;
            }

            if (e.Success)
            {
                if (e.Tag != null)
                {
                    // The tag is unboxed as long, so the command must box a long here; a boxed int
                    // would throw InvalidCastException.
                    this.ID = (long)e.Tag;
                }

                // A non-null tag turns the state on and a null tag turns it off. For example, a
                // start returns tag 57, so ID becomes 57 and the next click sends action 2 with ID
                // 57; a stop returns null and the buttons reset. ID keeps its last value.
                this.IsStart = e.Tag != null;
            }
            else
            {
                if (!e.Success)
                {
                    // On failure the error text is shown and the state and ID stay unchanged.
                    XtraMessageBox.Show(e.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Owns the recipient table and keeps the list box and count label in step with it. The
        /// primary key is uID plus uTY, so the same id with the same type cannot be stored twice.
        /// </summary>
        private class DefaultUserHandler : IDisposable
        {
            private UxForm _owner;
            private System.Data.DataTable _dtUser;
            private System.Data.DataView _dvUser;

            /// <summary>
            /// These fields are set by AddControls. _userNames stays null for this form because no
            /// control named "lblUserNames" is passed in.
            /// </summary>
            private Dorverix.CafeMessenger.Controls.UserListBox _lst;
            private System.Windows.Forms.Label _userNames;
            private System.Windows.Forms.Label _lblCount;

            private Dorverix.CafeMessenger.Handler.UserHandler _userHandler;

            private bool _showUserOverMessage;

            private bool _isLoading;

            /// <summary>
            /// Returns 0 once the owner's Disposed handler has released the table. Deleted rows no
            /// longer count because every removal calls AcceptChanges.
            /// </summary>
            public int UserCount
            {
                get
                {
                    if (_dtUser == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return _dtUser.Rows.Count;
                    }
                }
            }

            /// <summary>
            /// Shortens the list to the first user plus a count. For three users where the first
            /// has name A and position B, it gives "A B 외 2명". A user with an empty position gives
            /// just the name.
            /// </summary>
            public string UserNames
            {
                get
                {
                    if (_dvUser == null || _dvUser.Count == 0)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        System.Data.DataRow row = _dtUser.Rows[0];
                        Dorverix.CafeMessenger.Data.Info.UserInfo info = GetUserInfoFromDataRow(row);
                        if (info == null)
                        {
                            return string.Empty;
                        }
                        else
                        {
                            System.Text.StringBuilder buffer = new System.Text.StringBuilder();
                            buffer.Append(info.Name);
                            if (!string.IsNullOrEmpty(info.Position))
                            {
                                buffer.AppendFormat(" {0}", info.Position);
                            }

                            info.Dispose();

                            if (UserCount > 1)
                            {
                                buffer.AppendFormat(" 외 {0}명", UserCount - 1);
                            }

                            return buffer.ToString();
                        }
                    }
                }
            }

            /// <summary>
            /// Joins every row that yields a UserInfo as name plus position. cnt counts only the
            /// appended entries, so rows without info add no stray separator, for example "A B, C".
            /// </summary>
            public string UserFullNames
            {
                get
                {
                    if (_dtUser == null || this.UserCount == 0)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        System.Text.StringBuilder buffer = new System.Text.StringBuilder();
                        Dorverix.CafeMessenger.Data.Info.UserInfo info = null;

                        int cnt = 0;
                        foreach (System.Data.DataRow row in _dtUser.Rows)
                        {
                            info = GetUserInfoFromDataRow(row);
                            if (info != null)
                            {
                                if (cnt != 0)
                                {
                                    buffer.Append(", ");
                                }
                                
                                buffer.Append(info.Name);
                                if (!string.IsNullOrEmpty(info.Position))
                                {
                                    buffer.AppendFormat(" {0}", info.Position);
                                }

                                cnt++;
                            }
                        }

                        return buffer.ToString();
                    }
                }
            }

            /// <summary>
            /// While true, count-label refreshes are skipped. Setting it back to false calls
            /// InternalUserListCountChanged, which has an empty body.
            /// </summary>
            internal bool IsLoading
            {
                get { return _isLoading; }
                set
                {
                    if (_isLoading != value)
                    {
                        _isLoading = value;
                        if (!value)
                        {
                            InternalUserListCountChanged();
                        }
                    }
                }
            }

            public DefaultUserHandler(UxForm owner, object[] dests)
            {
                _owner = owner;
                // Must run before the list-box setup below, which dereferences _lst; if dests
                // holds no "lstUser" control, those lines throw NullReferenceException.
                AddControls(dests);

                _dtUser = new System.Data.DataTable();
                _dtUser.Columns.Add("uID", typeof(string));             // Unique
                _dtUser.Columns.Add("uTY", typeof(byte));
                _dtUser.Columns.Add("ruID", typeof(string));            // resolve user id
                // Holds the source user DataRow. GetUserInfoFromDataRow prefers this column over
                // Info.
                _dtUser.Columns.Add("Row", typeof(System.Data.DataRow)); // DataRow
                _dtUser.Columns.Add("Info", typeof(Dorverix.CafeMessenger.Data.Info.UserInfo)); // UserInfo

                // Together with the uID check in PreUserDataRowAdd, this keeps each user at most
                // once. A key clash on Rows.Add throws ConstraintException, which
                // PreUserDataRowAdd catches and logs.
                _dtUser.PrimaryKey = new System.Data.DataColumn[] { _dtUser.Columns[0], _dtUser.Columns[1] };
                // RowChanged covers adds and RowDeleted covers deletes. Both refresh the count
                // label.
                _dtUser.RowChanged += new System.Data.DataRowChangeEventHandler(UserListCountChanged);
                _dtUser.RowDeleted += new System.Data.DataRowChangeEventHandler(UserListCountChanged);

                _dvUser = new System.Data.DataView(_dtUser);

                _lst.BorderStyle = System.Windows.Forms.BorderStyle.None;
                _lst.SupportDelete = true;
                _lst.ClickToDelete = true;
                _lst.ViewStatusImage = true;
                _lst.ViewHotLight = true;
                _lst.MultiSelect = true;
                _lst.DisplayMember = "uID";
                _lst.ValueMember = "uID";
                // The list shows the table through this view. Its Count is the number shown on the
                // label.
                _lst.DataSource = _dvUser;
                _userHandler = new Dorverix.CafeMessenger.Handler.UserHandler();
                _userHandler.IsChildNodeSearch = true;
                // UserHandler raises these events for each candidate. Personal users are
                // cancelled, the limit check never cancels, and PreUserDataRowAdd does the actual
                // insert.
                _userHandler.UserAddValidateCheck += UserAddValidateCheck;
                _userHandler.PreUserDataRowAdd += PreUserDataRowAdd;
                _userHandler.UserLimitCountCheck += UserLimitCountCheck;
                owner.ParentChanged += ParentChanged;

                // The designer sets AllowDrop on this form, so drops onto it reach DragEnter and
                // DragDrop.
                owner.DragDrop += DragDrop;
                owner.DragEnter += DragEnter;
                owner.Disposed += Disposed;
            }

            private void ParentChanged(object sender, EventArgs e)
            {
                // Attaches the drop handlers to the form that FindForm returns for the owner after
                // a parent change.
                _owner.FindForm().DragDrop += DragDrop;
                _owner.FindForm().DragEnter += DragEnter;
            }

            /// <summary>
            /// Runs when the owner is disposed and releases the table, view and UserHandler.
            /// Members that read _dtUser or _dvUser directly must not be called after this.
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

            #region IDisposable Members

            /// <summary>
            /// Empty; cleanup happens in the owner's Disposed handler.
            /// </summary>
            public void Dispose()
            {

            }

            #endregion

            #region Helpers

            static string GetStr(string name)
            {
                return Localizer.GetString(name);
            }

            #endregion

            #region ControlAdd

            /// <summary>
            /// Picks controls by their runtime Name through reflection. Objects without a Name
            /// property and unknown names are skipped, a type mismatch leaves the field null
            /// through "as", and a null element would throw at GetType.
            /// </summary>
            internal void AddControls(object[] dests)
            {
                if (dests == null)
                {
                    return;
                }

                Type type;
                System.Reflection.PropertyInfo p_nm;
                string name;
                foreach (object obj in dests)
                {
                    type = obj.GetType();
                    p_nm = type.GetProperty("Name");
                    if (p_nm == null)
                    {
                        continue;
                    }

                    name = (string)p_nm.GetValue(obj, null);
                    switch (name)
                    {
                        case "lstUser":
                            _lst = obj as Dorverix.CafeMessenger.Controls.UserListBox;
                            break;
                        case "lblCount":
                            _lblCount = obj as System.Windows.Forms.Label;
                            break;
                        case "lblUserNames":
                            _userNames = obj as System.Windows.Forms.Label;
                            break;
                    }
                }
            }

            #endregion

            #region UserHandle

            public void UserRemove(string userId)
            {
                // Looks up by uID only, so the first match of any type is deleted.
                System.Data.DataRow row = GetDataRow(userId);
                if (row != null)
                {
                    row.Delete();
                }
                // AcceptChanges removes the deleted row for good, so Rows.Count and UserCount drop
                // at once. With no match it only commits pending changes.
                _dtUser.AcceptChanges(); // 완전삭제
            }

            public void UserRemoveAll()
            {
                _dtUser.Rows.Clear();
                _dtUser.AcceptChanges(); // 완전삭제
                // Clearing raises no row event, so the count label is set here.
                UserListCountChanged(_dtUser, null);
            }

            /// <summary>
            /// Rows reach _dtUser through the PreUserDataRowAdd handler subscribed in the
            /// constructor, not directly here.
            /// </summary>
            public void UserAdd(string id)
            {
                if (UserLimitCountCheck())
                {
                    _userHandler.UserAdd(id, null);
                }
            }

            public void UserAdd(Dorverix.CafeMessenger.Data.TinyReceiverInfoCollection receivers)
            {
                foreach (Dorverix.CafeMessenger.Data.Info.TinyReceiverInfo receiver in receivers)
                {
                    // The loop stops at the first failed limit check. UserLimitCountCheck always
                    // returns true, so every receiver is passed on.
                    if (!UserLimitCountCheck())
                    {
                        break;
                    }
                    _userHandler.UserAdd(receiver.ID, null);
                }
            }

            public void UserAdd(Dorverix.Windows.Forms.TreeNode[] nodes)
            {
                foreach (Dorverix.Windows.Forms.TreeNode node in nodes)
                {
                    if (!UserLimitCountCheck())
                    {
                        break;
                    }
                    _userHandler.UserAdd(node, null);
                }
            }

            #endregion

            #region Methods

            /// <summary>
            /// Builds the recipient ids in table-row order, skipping rows that yield no UserInfo or
            /// whose OriginUserId is empty. The start button joins this array with commas.
            /// </summary>
            public string[] GetUserIdList()
            {
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();

                Dorverix.CafeMessenger.Data.Info.UserInfo info;
                foreach (System.Data.DataRow row in _dtUser.Rows)
                {
                    info = GetUserInfoFromDataRow(row);
                    if (info != null)
                    {
                        if (!string.IsNullOrEmpty(info.OriginUserId))
                        {
                            list.Add(info.OriginUserId);
                        }
                    }
                }

                return list.ToArray();
            }

            /// <summary>
            /// Same filtering as GetUserIdList, but returns the UserInfo objects themselves.
            /// </summary>
            public Dorverix.CafeMessenger.Data.Info.UserInfo[] GetUserInfos()
            {
                System.Collections.Generic.List<Dorverix.CafeMessenger.Data.Info.UserInfo> list = new System.Collections.Generic.List<Dorverix.CafeMessenger.Data.Info.UserInfo>();

                Dorverix.CafeMessenger.Data.Info.UserInfo info;
                foreach (System.Data.DataRow row in _dtUser.Rows)
                {
                    info = GetUserInfoFromDataRow(row);
                    if (info != null)
                    {
                        if (!string.IsNullOrEmpty(info.OriginUserId))
                        {
                            list.Add(info);
                        }
                    }
                }

                return list.ToArray();
            }

            /// <summary>
            /// A non-null Row wraps that source row in a new UserInfo. Otherwise the stored Info
            /// object is returned, or null when both columns are null. Rows inserted by
            /// PreUserDataRowAdd always set Row.
            /// </summary>
            private static Dorverix.CafeMessenger.Data.Info.UserInfo GetUserInfoFromDataRow(System.Data.DataRow row)
            {
                if (!row.IsNull("Row"))
                {
                    return new Dorverix.CafeMessenger.Data.Info.UserInfo((System.Data.DataRow)row["Row"]);
                }

                if (row.IsNull("Info"))
                {
                    return null;
                }

                return (Dorverix.CafeMessenger.Data.Info.UserInfo)row["Info"];
            }

            #endregion

            #region Event

            /// <summary>
            /// The label rereads _dvUser.Count rather than tracking a running number, so extra
            /// firings, such as RowChanged with Commit after AcceptChanges or the null args from
            /// UserRemoveAll, still show the right value, for example "선택 인원: 3 명".
            /// </summary>
            private void UserListCountChanged(object sender, System.Data.DataRowChangeEventArgs e)
            {
                if (this.IsLoading)
                {
                    return;
                }

                // Row events can come from the thread that added the row, holding the user table's
                // lock, which the window's dispose also takes; the label is set on the UI thread
                // without waiting.
                if (_owner.InvokeRequired)
                {
                    _owner.BeginInvoke(new System.Data.DataRowChangeEventHandler(UserListCountChanged), sender, e);
                    return;
                }

                if (_lblCount != null)
                {
                    _lblCount.Text = String.Format("선택 인원: {0} 명", _dvUser.Count);
                }
            }

            private void InternalUserListCountChanged()
            {
            }

            private void OnBarItemClick(object sender, ActionEventArgs e)
            {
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

            #endregion

            #region ListDrop

            private void DragEnter(object sender, DragEventArgs e)
            {
                // Accepts file drops, one or more tree nodes, or a DataRow as a copy. For any
                // other payload Effect is left unchanged, so the drop is refused.
                if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(typeof(Dorverix.Windows.Forms.TreeNode)) 
                    || e.Data.GetDataPresent(typeof(Dorverix.Windows.Forms.TreeNode[])) || e.Data.GetDataPresent(typeof(System.Data.DataRow)))
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }

            private void DragDrop(object sender, DragEventArgs e)
            {
                if (UserLimitCountCheck())
                {
                    // UserHandler resolves the dropped payload into users and raises the same
                    // validation and pre-add events as the other add paths.
                    _userHandler.UserDragDrop(e, null);
                }
            }

            #endregion

            #region Helper

            System.Data.DataRow GetDataRow(string id)
            {
                // The id is passed through ConvertQueryStr before it is placed inside the quoted
                // filter expression. The match uses uID only, and the first matching row is
                // returned.
                string sql = string.Format("uID='{0}'", Dorverix.CafeMessenger.Core.CoreUtils.ConvertQueryStr(id));
                System.Data.DataRow[] rows = _dtUser.Select(sql);
                if (rows == null || rows.Length == 0)
                {
                    return null;
                }
                else
                {
                    return rows[0];
                }
            }

            #endregion

            #region UserLimitCountCheck

            void UserLimitCountCheck(object sender, CancelEventArgs e)
            {
                if (!UserLimitCountCheck())
                {
                    // Cancels UserHandler's add when the limit check fails, which with the current
                    // check never happens.
                    e.Cancel = true;
                }
            }

            void UserAddValidateCheck(object sender, UserCancelEventArgs e)
            {
                // Users whose origin type is Personal are refused before they reach
                // PreUserDataRowAdd.
                if (Dorverix.CafeMessenger.Data.DataTables.UserTable.GetOriginUserType(e.Row) == Dorverix.CafeMessenger.Data.UserType.Personal)
                {
                    e.Cancel = true;
                }
            }

            bool UserLimitCountCheck()
            {
                // No limit is enforced: every caller's early-exit branch depends on this returning
                // false.
                return true;
            }

            /// <summary>
            /// Adds a candidate only if it has an origin id, is not already listed by uID, is of
            /// Internal type and has Idle phone status. Any other candidate is dropped silently,
            /// without cancelling the event.
            /// </summary>
            void PreUserDataRowAdd(object sender, UserDataEventArgs e)
            {
                string uID = Dorverix.CafeMessenger.Data.DataTables.UserTable.GetOriginUserId(e.Row);
                if (string.IsNullOrEmpty(uID))
                {
                    return;
                }

                System.Data.DataRow find_row = GetDataRow(uID);
                if (find_row == null)
                {
                    if (!UserLimitCountCheck())
                    {
                        return;
                    }

                    Dorverix.CafeMessenger.Data.UserType uType = Dorverix.CafeMessenger.Data.DataTables.UserTable.GetOriginUserType(e.Row);
                    if (uType != Dorverix.CafeMessenger.Data.UserType.Internal)
                    {
                        return;
                    }
                    if (Dorverix.CafeMessenger.Manager.DataManager.GetStatusValue(uID).PhoneStatus != Dorverix.CafeMessenger.Data.PhoneStatusType.Idle)
                    {
                        return;
                    }

                    System.Data.DataRow row = null;
                    // Locks the table during the insert. The row events raised here can fire on
                    // this thread, which is why UserListCountChanged posts to the UI thread with
                    // BeginInvoke.
                    lock (_dtUser)
                    {
                        row = _dtUser.NewRow();
                        row["uID"] = uID;
                        row["uTY"] = uType;
                        row["Row"] = e.Row;
                        try
                        {
                            _dtUser.Rows.Add(row);
                        }
                        catch (Exception ex)
                        {
                            // A failed insert, such as a key clash, is logged and the table keeps
                            // its previous rows.
                            LogUtil.DLog.ERROR("{0} Exception: {1}", "MessageControlUserHandler.PreUserDataRowAdd", ex);
                        }
                    }
                }
            }

            #endregion
        }
        #endregion
    }
}
