/*
 * Shows groups and users from DataManager's shared Group and User tables as one tree page per tree
 * type, built from a MainPageInfo by FromMainPageInfo. The constructor sets up drawing, per-node
 * call buttons and expand and selection handlers, then subscribes to DataManager and CafeCommand
 * events, most of which Dispose removes. Expanding a group sends a user-list request, and the
 * returned data reaches the tree through merge, change and sort handlers that marshal to the UI
 * thread and can cancel additions under collapsed groups. MyChat trees save their expanded groups
 * to XML and reopen them after login on a background thread. GetCondition, GetCustomData and
 * ActionProc serve the context menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using DevExpress.XtraEditors;

using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Handler;
using Dorverix.CafeMessenger.Log;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Data;
using Dorverix.Windows;
using Dorverix.Windows.Forms;
using Dorverix.Windows.Forms.Skin;

using TreeNode = Dorverix.Windows.Forms.TreeNode;
using TreeNodeCollection = Dorverix.Windows.Forms.TreeNodeCollection;
using SortOrder = System.Windows.Forms.SortOrder;

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// 조직도 페이지 컨트롤입니다.
    /// </summary>
    internal class MainTreePage : OrganizationTreeView, IMainTreePage, ISupportContextMenu
    {
        /// <summary>
        /// Static, so it is shared by every page instance. While true,
        /// InternalPreSelectedIndexChanged expands a group node just before that node becomes
        /// selected.
        /// </summary>
        internal static bool isAutoExpand = false;

        /// <summary>
        /// Row count taken in InternalNodeExpanding, before the node opens. InternalNodeExpanded
        /// compares it with the count afterwards to decide how far to scroll.
        /// </summary>
        private int _expandingCnt;
        /// <summary>
        /// The last node that started expanding. Both InternalNodeExpanded and OrganizationMerged
        /// use it as the anchor for auto-scrolling, so rows that are merged in later still scroll
        /// relative to the node the user opened.
        /// </summary>
        private TreeNode _expandingNode;
        private bool _isFirstVisible;
        /// <summary>
        /// Holds the saved tree of expanded MyChat groups. It is loaded after login, walked by the
        /// restore thread and by OrganizationMerged, and written back on logout and in PageDispose.
        /// </summary>
        private ExpendedNodeInfo _expendedNodeInfo;
        /// <summary>
        /// Enables auto-scrolling after an expansion or a merge. It is set to true in the
        /// constructor and cleared after a MyChat login starts the expansion restore; nothing in
        /// this class sets it back to true.
        /// </summary>
        private bool AutoScrollSet;

        #region Event
        #region OrganizationGroupAdd
        /// <summary>
        /// 그룹 추가 시, 발생하는 이벤트입니다.
        /// </summary>
        internal event EventHandler<GroupEventArgs> OrganizationGroupAdd;
        #endregion
        #region OrganizationGroupModify
        /// <summary>
        /// 그룹 변경 시, 발생하는 이벤트입니다.
        /// </summary>
        internal event EventHandler<GroupEventArgs> OrganizationGroupModify;
        #endregion
        #region OrganizationGroupDelete
        /// <summary>
        /// 그룹 제거 시, 발생하는 이벤트입니다.
        /// </summary>
        internal event EventHandler<GroupEventArgs> OrganizationGroupDelete;
        #endregion
        #region OrganizationUserAdd
        /// <summary>
        /// 사용자 추가 시, 발생하는 이벤트입니다.
        /// </summary>
        internal event EventHandler<UserEventArgs> OrganizationUserAdd;
        #endregion
        #region OrganizationUserModify
        /// <summary>
        /// 사용자 변경 시, 발생하는 이벤트입니다.
        /// </summary>
        internal event EventHandler<UserEventArgs> OrganizationUserModify;
        #endregion
        #region OrganizationUserDelete
        /// <summary>
        /// 사용자 제거 시, 발생하는 이벤트입니다.
        /// </summary>
        internal event EventHandler<UserEventArgs> OrganizationUserDelete;
        #endregion
        #endregion
        #region Property
        #region Public Properties
        /// <summary>
        /// 이름을 가져옵니다.
        /// </summary>
        public string Caption { get; private set; }

        /// <summary>
        /// 툴팁을 가져옵니다. 
        /// </summary>
        public string Hint { get; private set; }

        /// <summary>
        /// 아이콘을 가져옵니다.
        /// </summary>
        public string Icon { get; private set; }

        /// <summary>
        /// 실버 아이콘을 가져옵니다.
        /// </summary>
        public string IconSilver { get; private set; }

        /// <summary>
        /// 아이콘의 경로를 가져옵니다.
        /// </summary>
        public string IconPath { get; private set; }

        /// <summary>
        /// 아이콘이 로컬 경로에 있는지 여부를 가져옵니다.
        /// </summary>
        public bool IsIconLocal { get { return !string.IsNullOrEmpty(this.IconPath); } }

        /// <summary>
        /// 데이터 소스 이름을 가져옵니다.
        /// </summary>
        public string DataSource { get { return "Group,User"; } }

        /// <summary>
        /// 데이터 소스의 경로를 가져옵니다.
        /// </summary>
        public string DataSourceType { get { return "DataTable"; } }

        /// <summary>
        /// 데이터 소스의 존재 유무를 가져옵니다.
        /// </summary>
        public bool HasDataSource { get { return !string.IsNullOrEmpty(DataSource); } }

        /// <summary>
        /// 페이지 타입을 가져옵니다.
        /// </summary>
        public string PageType { get { return "tree"; } }

        /// <summary>
        /// 툴팁 여부을 가져옵니다.
        /// </summary>
        public bool ShowToolTip { get; private set; }

        /// <summary>
        /// 타이틀 여부를 가져옵니다.
        /// </summary>
        public bool ShowCaption { get; private set; }

        /// <summary>
        /// 트리 그룹 타입을 가져옵니다.
        /// </summary>
        public Dorverix.CafeMessenger.Data.GroupType TreeGroupType { get { return ClientUtils.GetGroupType(this.Name); } }

        /// <summary>
        /// 선택된 사용자 리스트를 가져옵니다.
        /// </summary>
        public DataRow[] SelectedUsers
        {
            // Builds the result from a snapshot of the selection. It keeps only item nodes whose
            // row passes DataRowIsActive, so groups, null entries and inactive rows are skipped.
            // An empty selection gives an empty array, never null.
            get
            {
                TreeNode[] nodes = this.SelectedNodes.ToArray();
                List<DataRow> users = new List<DataRow>();

                foreach (var node in nodes)
                {
                    if (node == null)
                    { continue; }

                    // Item nodes carry user rows. Group nodes are never returned here, even when
                    // they are selected together with users.
                    if (node.NodeType == TreeNodeType.Item
                        && DataRowUtils.DataRowIsActive(node.RefDataRow))
                    {
                        users.Add(node.RefDataRow);
                    }
                }

                return users.ToArray();
            }
        }
        #endregion

        #region Internal Properties

        /// <summary>
        /// Takes effect only when UseNameSortEnabled is also true; the GetCustomSortKey handler
        /// installed by UseSeqSortOrders checks both values before it builds a name-based key.
        /// </summary>
        [Browsable(false)]
        public bool UseNameSort { get; set; }
        [Browsable(false)]
        public bool UseNameSortEnabled 
        {
            // The tree type comes from ClientUtils.GetGroupType(Name), so the result depends on
            // the page name. Only MyChat and PersonalContacts trees allow name sorting.
            get 
            {
                return this.TreeGroupType == Data.GroupType.MyChat || this.TreeGroupType == Data.GroupType.PersonalContacts;
            }

            // The setter is empty, so any assignment has no effect and the getter always
            // recomputes the value from TreeGroupType.
            private set
            {
            }
        }

        /// <summary>
        /// Cafe 명령을 가져옵니다.
        /// </summary>
        protected static CafeCommand Command { get { return SystemLoader.CafeCommand; } }

        /// <summary>
        /// 데이터 매니저 초기화 유무를 설정ㅎ합니다.
        /// </summary>
        internal bool IsConnectToDataManager { get; private set; }

        /// <summary>
        /// 조직도 그룹 이벤트 핸들 유무를 설정합니다.
        /// </summary>
        internal bool IsOrgGroupEventHandle { get; private set; }

        /// <summary>
        /// 조직도 사용자 이벤트 핸들 유무를 설정합니다.
        /// </summary>
        internal bool IsOrgUserEventHandle { get; private set; }

        /// <summary>
        /// 조직도 공통 이벤트 핸들 유무를 설정합니다.
        /// </summary>
        internal bool IsOrgNotiEventHandle { get; private set; }

        /// <summary>
        /// 루트 그룹이 보여지는지 유부를 설정합니다.
        /// </summary>
        internal bool HasRootGroup { get; private set; }

        /// <summary>
        /// 내 그룹을 표시할지 여부를 설정합니다.
        /// </summary>
        internal bool UseMyGroupId { get; private set; }

        /// <summary>
        /// Copied from info.Tree.ContextEventList in FromMainPageInfo. OnKeyDown reads the same
        /// list through the page info's Tree and looks for "GroupDelete" and "UserDelete" to decide
        /// whether the Delete key may remove anything.
        /// </summary>
        private List<string> ContextEventList
        {
            get;
            set;
        }

        /// <summary>
        /// 현재 로우를 가져옵니다.
        /// </summary>
        protected DataRow CurrentRow
        {
            // Returns null both when nothing is selected and when the selected node's row fails
            // DataRowUtils.DataRowIsActive, so callers cannot tell these two cases apart.
            get
            {
                if (UserInfoValidateCheck(base.SelectedNode))
                { return base.SelectedNode.RefDataRow; }
                else
                { return null; }
            }
        }

        /// <summary>
        /// 마우스 좌표의 노드를 가져옵니다.
        /// </summary>
        protected TreeNode NodeAtPoint { get; private set; }

        /// <summary>
        /// 최초 화면 등장 여부를 가져옵니다.
        /// </summary>
        protected bool IsFirstVisible { get; private set; }
        #endregion

        #region Private Properties

        /// <summary>
        /// Reads the MyInfo singleton on every access instead of keeping a copy, so it always
        /// reflects the current login.
        /// </summary>
        private MyInfo MyInfo { get { return MyInfo.Instance; } }

        /// <summary>
        /// Set to true in FromMainPageInfo together with the name and index sort options when the
        /// page info allows sort moves.
        /// </summary>
        private bool MemAllowNodeSortMove { get; set; }

        #endregion
        #endregion

        #region Initializeation and Disposing
        /// <summary>
        /// The order of steps matters here. Drawing options, the expand and selection handlers and
        /// the two template call buttons are all set up before MainTreePageInitialilze binds the
        /// shared tables, so handlers already exist when the first nodes are created. The flag
        /// passed in is only stored.
        /// </summary>
        public MainTreePage(bool isConnectToDataManager)
        {
            // Auto-scroll starts enabled. A MyChat login turns it off so that the many expansions
            // done by the restore do not move the view.
            AutoScrollSet = true;
            this.Border = new SkinBorder(new BorderLine(Color.White, Color.White, 0));

            this.Padding = new Padding(3, 0, 0, 0);
            this.IsDisplayClientCount = true;
            this.OwnerDrawText = true;
            this.ShowLines = true;

            // These are the starting root and top group ids. FromMainPageInfo replaces them when
            // the page info holds parsable integers, and InternalLoginSuccess replaces them with
            // the user's group id when UseMyGroupId is set.
            this.GroupRootValue = 22;
            this.GroupTopValue = 22;

            // NodeExpanding sends the user-list request and records the scroll anchor, and
            // NodeExpanded uses that anchor to scroll. NodeCollapsed hides the call buttons of the
            // collapsed group's children.
            this.NodeExpanding += InternalNodeExpanding;
            this.NodeExpanded += InternalNodeExpanded;
            this.NodeCollapsed += MainTreePageNodeCollapsed;
 
            IsConnectToDataManager = isConnectToDataManager;
            // Both of these static ClientUtils events lead to a re-sort and a repaint, because
            // they change how rows are labelled and ordered.
            ClientUtils.UserDisplayTypeChanged += UserDisplayTypeChanged;
            ClientUtils.CustomViewItemChanged += CustomViewItemChanged;

            _expendedNodeInfo = new ExpendedNodeInfo();
            // In MyChat trees a selection change updates MyInfo.DefaultGroup. The pre-selection
            // handler can expand a group before it becomes selected when isAutoExpand is set.
            this.SelectedIndexChanged += InternalSelectedIndexChanged;
            this.PreSelectedIndexChanged += InternalPreSelectedIndexChanged;
            this.SemiRowSelect = true;
            // Template buttons only. Nodes never show these instances; the NodeAdded handler gives
            // each node its own clone. Silver mode uses the small icon size, and the visibility of
            // each clone is decided per node by GetButtonVisible.
            var btn1 = new SkinInNodeButton()
            {
                Name = "phone_call",
                ActionName = "phone_call",
                Alignment = SkinInNodeButton.NodeButtonAlignment.Right,
                Visible = true,
                ShowToolTip = true,
                ToolTipText = "전화걸기",
                AvailableNodeType = TreeNodeType.Item,
                FaceImage = ResManager.GetIconImage("phone_ext", UIUtils.IsSilverMode ? IconSize.Small : IconSize.Middle),
                Size = new Size(UIUtils.GetIconSize(), UIUtils.GetIconSize()),
                Margin = new Padding(5, 5, 5, 5)
            };
            this.NodeButtons.Add(btn1);
            var btn2 = new SkinInNodeButton()
            {
                Name = "mobi_call",
                ActionName = "mobi_call",
                Alignment = SkinInNodeButton.NodeButtonAlignment.Right,
                Visible = true,
                ShowToolTip = true,
                ToolTipText = "휴대전화 걸기",
                AvailableNodeType = TreeNodeType.Item,
                FaceImage = ResManager.GetIconImage("mobile", UIUtils.IsSilverMode ? IconSize.Small : IconSize.Middle),
                Size = new Size(UIUtils.GetIconSize(), UIUtils.GetIconSize()),
                Margin = new Padding(5, 5, 5, 5)
            };
            this.NodeButtons.Add(btn2);
            // Runs for every node added to the tree. The HasButton check stops a node that is
            // added again, for example when UserMoveCompleted re-parents it, from collecting a
            // second set of buttons.
            this.NodeAdded += new EventHandler<TreeNodeEventArgs>((snd, ev) =>
            {
                foreach (SkinInNodeButton btn in this.NodeButtons)
                {
                    if (!ev.Node.HasButton(btn.Name))
                    {
                        // Each clone is bound to this control and to its owning node. Removing the
                        // click handler before adding it again keeps exactly one
                        // InternalNodeButtonClick subscription per clone.
                        SkinInNodeButton tNodeBtn = btn.GetClone();
                        tNodeBtn.ParentControl = this;
                        tNodeBtn.OwnerNode = ev.Node;
                        tNodeBtn.Click -= InternalNodeButtonClick;
                        tNodeBtn.Click += InternalNodeButtonClick;
                        ev.Node.Buttons.Add(tNodeBtn);
                    }
                }
            });
            // Called last, so the NodeAdded button handler and the expand handlers are already in
            // place for any nodes that the initial binding creates.
            this.MainTreePageInitialilze();
        }

        /// <summary>
        /// Runs once from the constructor. It initializes the base tree, optionally switches to seq
        /// sorting, binds the shared tables, and then hooks row deletion, merge and clear, command
        /// completion, organization change and login/logout events.
        /// </summary>
        private void MainTreePageInitialilze()
        {
            this.Initialize();

            if (this.AllowNodeSortMove)
            {
                this.UseSeqSortOrders();
            }
            // Every page binds the same DataManager tables; what each page shows depends on its
            // root and top group values and on its tree type.
            SetData(DataManager.Group, DataManager.User);

            // Handling RowDeleting, not RowDeleted, lets the handlers find and remove the matching
            // tree node while the row's values can still be read.
            DataManager.User.RowDeleting += User_RowDeleting;
            DataManager.Group.RowDeleting += Group_RowDeleting;
            DataManager.OrganizationMerged += OrganizationMerged;
            DataManager.OrganizationCleared += OrganizationCleared;

            #region Cafe Command Handler

            // These command results are received by every page, so each handler filters for its
            // own root group or tree type before it changes anything.
            Command.UserMoveCompleted += UserMoveCompleted;
            Command.UserJoinCompleted += UserJoinCompleted;
            Command.GroupJoinCompleted += GroupJoinCompleted;
            #endregion
            #region Organization Event Handler

            // At construction time all the event-handle flags still hold their default false, so
            // this call subscribes nothing. FromMainPageInfo calls it again after copying the
            // flags from the page info, and that second call is the one that subscribes.
            this.SubscribeOrganizationEvents();

            #endregion

            // The login and logout handlers restore and save the MyChat expansion state and
            // re-root the tree when UseMyGroupId is set.
            DataManager.LoginSuccess += InternalLoginSuccess;
            DataManager.Logouted += InternalLogouted;
        }

        /// <summary>
        /// Makes groups and items sort by a "seq" key in ascending order. The key comes from the
        /// GetCustomSortKey handler: a name-based path from CustomSortKeyString when name sorting
        /// is enabled and switched on, and otherwise the node's IndexSortString.
        /// </summary>
        private void UseSeqSortOrders()
        {
            this.GetCustomSortKey += new EventHandler<TreeNodeCustomSortEventArgs>((sender2, e2) =>
            {
                if (this.UseNameSortEnabled && this.UseNameSort)
                {
                    e2.SortKey = this.CustomSortKeyString(e2.Node);
                }
                else
                {
                    e2.SortKey = e2.Node.IndexSortString;
                }
            });
            // Both lists are cleared before the single "seq" rule is added, so calling this method
            // again still leaves exactly one rule per list.
            this.GroupSortOrders.Clear();
            this.GroupSortOrders.Add(new TreeNodeSort("seq", SortOrder.Ascending));
            this.ItemSortOrders.Clear();
            this.ItemSortOrders.Add(new TreeNodeSort("seq", SortOrder.Ascending));
        }

        /// <summary>
        /// Group events need both the group flag and the notification flag, and user events need
        /// both the user flag and the notification flag. Each handler pair is therefore subscribed
        /// only when its page info enables it.
        /// </summary>
        private void SubscribeOrganizationEvents()
        {
            if (IsOrgGroupEventHandle && IsOrgNotiEventHandle)

            {
                DataManager.OrganizationGroupChanged += OrganizationGroupChanged;
                DataManager.OrganizationGroupSorted += OrganizationGroupSorted;
            }

            if (IsOrgUserEventHandle && IsOrgNotiEventHandle)
            {
                DataManager.OrganizationUserChanged += OrganizationUserChanged;
                DataManager.OrganizationUserSorted += OrganizationUserSorted;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The base control is disposed first. After that, the handlers on the long-lived
            // DataManager and CafeCommand objects are removed, so those objects no longer call
            // into this page.
            base.Dispose(disposing);

            DataManager.User.RowDeleting -= User_RowDeleting;
            DataManager.Group.RowDeleting -= Group_RowDeleting;
            DataManager.OrganizationMerged -= OrganizationMerged;
            DataManager.OrganizationCleared -= OrganizationCleared;

            // These conditions mirror SubscribeOrganizationEvents, so only the handler pairs that
            // were subscribed are removed.
            if (IsOrgGroupEventHandle && IsOrgNotiEventHandle)
            {
                DataManager.OrganizationGroupSorted -= OrganizationGroupSorted;
                DataManager.OrganizationGroupChanged -= OrganizationGroupChanged;
            }
            if (IsOrgUserEventHandle && IsOrgNotiEventHandle)
            {
                DataManager.OrganizationUserSorted -= OrganizationUserSorted;
                DataManager.OrganizationUserChanged -= OrganizationUserChanged;
            }

            // Cafe Command Handler
            Command.UserMoveCompleted -= UserMoveCompleted;
            Command.UserJoinCompleted -= UserJoinCompleted;
            Command.GroupJoinCompleted -= GroupJoinCompleted;
        }
        #endregion

        #region Internal Event Handler

        /// <summary>
        /// Runs after each successful login. UseMyGroupId re-roots the tree at the logged-in user's
        /// group. A MyChat tree loads the saved expansion file and starts the background restore.
        /// </summary>
        private void InternalLoginSuccess(object sender, LoginEventArgs e)
        {
            if (this.UseMyGroupId)
            {
                this.GroupRootValue = MyInfo.GroupId;
                this.GroupTopValue = MyInfo.GroupId;
            }

            if (this.TreeGroupType == Data.GroupType.MyChat)
            {
                // The group type is set on the info object before loading, because the restore
                // thread later checks the page's tree type and the saved state is tied to this
                // tree.
                _expendedNodeInfo.ExpendedGroupType = this.TreeGroupType;
                _expendedNodeInfo.LoadExpendedNode();
                this.ExpendedNodeOpen();
                // From here on this instance no longer auto-scrolls after expansions or merges.
                AutoScrollSet = false;
            }
        }

        /// <summary>
        /// Saves the expansion state only for a MyChat tree that has nodes, so an empty tree never
        /// overwrites an earlier saved file.
        /// </summary>
        private void InternalLogouted(object sender, EventArgs e)
        {
            if (this.Nodes.Count > 0 && this.TreeGroupType == Data.GroupType.MyChat)
            {
                _expendedNodeInfo.SaveExpendedNodes(base.SelectedNode, this.Nodes);
            }
        }

        /// <summary>
        /// Only the direct children of the collapsed group have their buttons hidden. Deeper
        /// descendants and item parents are left unchanged.
        /// </summary>
        private void MainTreePageNodeCollapsed(object sender, TreeNodeEventArgs e)
        {
            if (e.Node.NodeType == TreeNodeType.Group && e.Node.Nodes != null)
            {
                foreach (TreeNode child in e.Node.Nodes)
                {
                    foreach (SkinInNodeButton btn in child.Buttons)
                    {
                        btn.Visible = false;
                    }
                }
            }
        }

        private void InternalNodeButtonClick(object sender, EventArgs e)
        {
            // The clone's Click can be raised off the UI thread. Invoke re-enters this method on
            // the control's thread and then returns, so the rest of the method always runs on the
            // UI thread.
            if (base.InvokeRequired)
            {
                base.Invoke(new EventHandler(this.InternalNodeButtonClick), sender, e);
                return;
            }

            var button = sender as SkinInNodeButton;
            // The node comes from the selection, not from the button's OwnerNode: the first
            // multi-selected node, or SelectedNode when the multi-selection list is empty.
            var node = this.SelectedNodes.Count > 0 ? this.SelectedNodes[0] : this.SelectedNode;
            if (node == null)
            {
                LogUtil.DLog.INFO("Organization.NodeButtonClick Click Node is noll Button:{0}",button);
                return;
            }
            LogUtil.DLog.DEBUG("Organization.NodeButtonClick Button:{0}  Node:{1}",button,node);

            OnNodeButtonClick(button, node);

        }

        /// <summary>
        /// MyChat trees only. The handler finds the nearest group at or above the selection whose
        /// ReferenceId is -1 and stores it as MyInfo.DefaultGroup. If no such group is found,
        /// DefaultGroup keeps its previous value.
        /// </summary>
        private void InternalSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.TreeGroupType == Data.GroupType.MyChat)
            {
                if (base.SelectedNode == null)
                {
                    return;
                }

                TreeNode parentNode = null;

                if (base.SelectedNode.NodeType == TreeNodeType.Group
                    && DataRowUtils.DataRowIsActive(base.SelectedNode.RefDataRow))
                {
                    GroupInfo group = new GroupInfo(base.SelectedNode.RefDataRow);
                    // A selected group with ReferenceId -1 is used as it is. Any other group
                    // climbs through its ancestors, just as a selected item does.
                    if (group.ReferenceId == -1)
                    {
                        parentNode = base.SelectedNode;
                    }
                    else
                    {
                        parentNode = GetMyChatParentGroup(base.SelectedNode);
                    }
                }
                else if (base.SelectedNode.NodeType == TreeNodeType.Item)
                {
                    parentNode = GetMyChatParentGroup(base.SelectedNode);
                }

                if (parentNode != null && DataRowUtils.DataRowIsActive(parentNode.RefDataRow))
                {
                    MyInfo.DefaultGroup = new GroupInfo(parentNode.RefDataRow);
                }
            }
        }

        /// <summary>
        /// This runs before the selection changes, so the group is already expanded when it becomes
        /// the selected node. Nothing happens unless the static isAutoExpand flag is set.
        /// </summary>
        private void InternalPreSelectedIndexChanged(object sender, EventArgs e)
        {
            if (isAutoExpand == true)
            {
                if (base.PreSelectedNode == null)
                {
                    return;
                }

                if (base.PreSelectedNode.NodeType == TreeNodeType.Group)
                {
                    base.PreSelectedNode.IsExpanded = true;
                }
            }
        }

        /// <summary>
        /// 나의 채팅에서 조직도 그룹 찾기 실패시 그룹을 찾는다..
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private TreeNode GetMyChatParentGroup(TreeNode node)
        {
            // The climb starts at the node's parent, never at the node itself. It returns the
            // first ancestor whose row has ReferenceId -1. It returns null when there is no parent
            // or when an ancestor's row fails DataRowIsActive. The recursion goes one level deeper
            // for each tree level.
            if (node == null)
            {
                return null;
            }

            if (!node.HasParent)
            {
                return null;
            }

            if (node.Parent == null)
            {
                return null;
            }

            if (!DataRowUtils.DataRowIsActive(node.Parent.RefDataRow))
            {
                return null;
            }

            GroupInfo parentGroup = new GroupInfo(node.Parent.RefDataRow);
            if (parentGroup.ReferenceId != -1)
            {
                return GetMyChatParentGroup(node.Parent);
            }
            else
            {
                return node.Parent;
            }
        }

        /// <summary>
        /// Builds a dotted path with one segment per level, from the top ancestor down to the node,
        /// so sorting compares ancestors before the node's own segment. Each segment is the numeric
        /// NodeType, "_", then the name padded to 20 characters and the id padded to 10. A node
        /// without an active row, or with an empty key, uses its Name padded to 20 instead.
        /// </summary>
        string CustomSortKeyString(TreeNode node)
        {
            // Level is 0 for top-level nodes, so a node at level 2 gets a three-slot array. The
            // top ancestor fills slot 0 and the node fills the last slot, because the loop walks
            // upwards and fills the slots from the end.
            int depth = node.Level + 1;
            string[] result = new string[depth];

            int pathIndex = depth - 1;
            while (node != null)
            {
                string key = string.Empty;
                if (DataRowUtils.DataRowIsActive(node.RefDataRow))
                {
                    if (node.NodeType == TreeNodeType.Item)
                    {

                        // PadRight only pads and never truncates, so a name longer than 20
                        // characters pushes the id further along. The ids are compared as text:
                        // "10" padded sorts before "9" padded, because '1' comes before '9'.
                        key = this.GetItemNodeName(node.RefDataRow).PadRight(20, ' ') + 
							  GetUserID(node.RefDataRow).ToString().PadRight(10, ' ');
                    }
                    else if (node.NodeType == TreeNodeType.Group)
                    {
                        key = GetGroupNodeName(node.RefDataRow, false).PadRight(20, ' ') +
                              GetGroupID(node.RefDataRow).ToString().PadRight(10, ' ');
                    }
                }

                // The type number comes first in each segment, so at the same level all nodes of
                // one NodeType sort together, before names are compared.
                result[pathIndex] = ((int)node.NodeType).ToString() + "_" + (string.IsNullOrEmpty(key) ? node.Name.PadRight(20, ' ') : key);
                node = node.Parent;
                pathIndex--;
            }

            return string.Join(".", result);
        }

        /// <summary>
        /// A LastExpendedGroupId below zero means nothing was loaded to restore. Otherwise the
        /// restore runs on a new thread so that its pauses between expansions do not block the UI.
        /// The thread is kept in nodeOpenThrd so that PageDispose can stop it.
        /// </summary>
        private void ExpendedNodeOpen()
        {
            if (_expendedNodeInfo.LastExpendedGroupId < 0)
            {
                return;
            }

            nodeOpenThrd = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ExpendedNodeOpenThrd));
            nodeOpenThrd.Start();
        }
        System.Threading.Thread nodeOpenThrd;

        /// <summary>
        /// Runs on the worker thread. It checks its conditions again, because the tree may still be
        /// empty or the page may belong to another type when the thread starts.
        /// </summary>
        private void ExpendedNodeOpenThrd(object target)
        {
            if (_expendedNodeInfo == null)
            {
                return;
            }

            if (_expendedNodeInfo.LastExpendedGroupId < 0
                || this.Nodes.Count <= 0
                || this.TreeGroupType != Data.GroupType.MyChat)
            {
                return;
            }

            // The saved list is copied into an array while the lock is held, so the walk goes over
            // a fixed snapshot of the top-level saved groups.
            lock (_expendedNodeInfo)
            {
                TreeNode[] nodes = new TreeNode[_expendedNodeInfo.ExpendedNodes.Count];
                _expendedNodeInfo.ExpendedNodes.CopyTo(nodes);

                foreach (TreeNode vNode in nodes)
                {
                    ExpendingNodes(vNode);
                }
            }

            // Clearing the pending id marks the restore as finished. It also stops
            // OrganizationMerged from repeating the walk, since that handler only restores while
            // the id is above zero.
            _expendedNodeInfo.LastExpendedGroupId = -1;
        }

        /// <summary>
        /// Each saved node's Name holds a group id as text, so int.Parse works on it. The method
        /// expands every matching group row and then recurses into the saved children. It does so
        /// only when the group exists in the table; groups that have not arrived yet are retried by
        /// OrganizationMerged while the restore is still pending.
        /// </summary>
        private void ExpendingNodes(TreeNode node)
        {
            int gId = int.Parse(node.Name);
            DataRow[] expandRows = DataManager.Group.Find(gId);

            if (expandRows != null && expandRows.Length > 0)
            {
                foreach (DataRow dr in expandRows)
                {
                    // The 100 ms pause runs only after an expansion that actually happened.
                    // Messages are pumped first when this runs on the UI thread, which is the case
                    // when the method is called from OrganizationMerged.
                    if (this.ExpandGroupNode(dr))
                    {
                        if (!this.InvokeRequired)
                        {
                            Application.DoEvents();
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                }

                foreach (TreeNode vNode in node.Nodes)
                {
                    ExpendingNodes(vNode);
                }
            }
        }

        /// <summary>
        /// Marshals itself to the UI thread and returns the result of that call. It returns true
        /// only when a collapsed node was found for the row and was opened.
        /// </summary>
        private bool ExpandGroupNode(DataRow dr)
        {
            if (this.InvokeRequired)
            {
                return (bool)this.Invoke(new Func<DataRow, bool>(ExpandGroupNode), dr);
            }

            TreeNode expNode = this.GetGroupNode(dr);
            if (expNode != null && !expNode.IsExpanded)
            {
                expNode.IsExpanded = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends the user-list request for the page's root group. GroupRootValue is cast to int for
        /// the call.
        /// </summary>
        internal void GetRootUserList()
        {
            this.GetUserList((int)this.GroupRootValue);
        }

        /// <summary>
        /// Only the first selected user is passed on, wrapped as a "double_click" action through
        /// ActionManager. Double-clicking a group has no effect here, because GetSelectedUserInfo
        /// returns no users for groups.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            UserInfo user = null;
            UserInfo[] infos = this.GetSelectedUserInfo();
            if (infos != null && infos.Length > 0)
            {
                user = infos[0];
                UxBarItem item = new UxBarItem("control", "double_click", "double_click");
                ActionEventArgs ae = new ActionEventArgs(this, this, item, new UserInfo[] { user });

                ActionManager.ActionProc(this, ae);
            }
        }

        /// <summary>
        /// Delete removes the selected groups and users after one confirmation, but only the kinds
        /// that the page's ContextEventList allows. Return sends every selected active user through
        /// the same action path as a double-click.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Delete)
            {
                // Without a MainPageInfo tag, the allowed-action list cannot be read, so Delete
                // does nothing.
                MainPageInfo pageInfo = this.Tag as MainPageInfo;
                if (pageInfo == null)
                { return; }

                bool groupDelete = false;
                bool userDelete = false;

                int[] groupIDs = GetCurrentGroupIDList();
                List<string> userIDs = new List<string>();

                UserInfo[] users = this.GetSelectedUserInfo();
                if (users != null)
                {
                    foreach (UserInfo user in this.GetSelectedUserInfo())
                    {
                        if (user != null)
                        {
                            // A user is queued for deletion only when its group has no reference
                            // id. Users shown through a group that points at another group are
                            // left out.
                            GroupInfo ginfo = DataManager.GetGroupInfo(user.GroupId);
                            if (ginfo != null && ginfo.HasRefId == false)
                            {
                                userIDs.Add(user.ID);
                            }
                        }
                    }
                }

                if (pageInfo.Tree.ContextEventList.Contains("GroupDelete")
                    && groupIDs != null && groupIDs.Length > 0)
                {
                    groupDelete = true;
                }
                if (pageInfo.Tree.ContextEventList.Contains("UserDelete")
                     && userIDs.Count > 0)
                {
                    userDelete = true;
                }

                // When both kinds are selected, a single Yes/No prompt covers both. Groups are
                // deleted first and then users, and the selection is cleared and saved after each
                // command.
                if (groupDelete || userDelete)
                {
                    DialogResult dlgResult;

                    dlgResult = XtraMessageBox.Show(GetStr("Sid.Frm_SelectedDel"),
                                    GetStr("Sid.Frm_SelectedDel_Cap"),
                                    MessageBoxButtons.YesNo);
                    if (DialogResult.Yes != dlgResult)
                    {
                        return;
                    }

                    if (groupDelete)
                    {
                        Command.GroupDelete(this, this.TreeGroupType, groupIDs);
                        base.SelectedNodes.Clear();
                        base.SaveSelectedNodes();
                    }
                    if (userDelete)
                    {
                        Command.UserDelete(this, userIDs.ToArray());
                        base.SelectedNodes.Clear();
                        base.SaveSelectedNodes();
                        return;
                    }
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                // Only active item rows become users. A Return press on groups alone does nothing.
                if (base.SelectedNodes == null || base.SelectedNodes.Count == 0)
                {
                    return;
                }

                List<UserInfo> users = new List<UserInfo>();
                foreach (TreeNode item in base.SelectedNodes)
                {
                    if (item.NodeType == TreeNodeType.Item
                        && DataRowUtils.DataRowIsActive(item.RefDataRow))
                    {
                        users.Add(new UserInfo(item.RefDataRow));
                    }
                }

                if (users.Count == 0)
                {
                    return;
                }

                // The item is labelled "key_down" but carries the "double_click" action, so the
                // ActionManager treats it like a double-click with several users.
                UxBarItem item1 = new UxBarItem("control", "key_down", "double_click");

                ActionEventArgs ae = new ActionEventArgs(this, this, item1, users.ToArray());
                ActionManager.ActionProc(this, ae);
            }
        }

        protected override void OnNodeButtonClick(SkinInNodeButton button, TreeNode node)
        {
            string funcSig = "MainTreePage.OnNodeButtonClick";
            // The button, the node and the node's row must all be present; otherwise the call is
            // only logged.
            if (button == null || node == null || node.RefDataRow == null)
            {
                LogUtil.DLog.WARN("{0} Node Button Click Agement is Invaliled!!  node: {1}  button: {2}",funcSig, node, button);
                return;
            }

            if (node.NodeType == TreeNodeType.Item)
            {
                UserInfo user = new UserInfo(node.RefDataRow);
                if (user == null)
                {
                    LogUtil.DLog.WARN("{0} UserInfo is null" );
                    return;
                }

                // Each button name has its own number field: "phone_call" dials Telephone1 and
                // "mobi_call" dials MobileNo. An empty number logs a warning and dials nothing,
                // and funcSig is passed on so the phone handler can log where the call came from.
                switch (button.ActionName)
                { 
                    case "phone_call":
                    if (string.IsNullOrEmpty(user.Telephone1))
                    {
                        LogUtil.DLog.WARN("{0} User tel is empty!!  user: {1}", funcSig, user);
                        return;
                     }

                    PhoneActionHandler.CallPhoneCall(this, funcSig, user.Telephone1);
                    break;

                    case "mobi_call":
                    if (string.IsNullOrEmpty(user.MobileNo))
                    {
                        LogUtil.DLog.WARN("{0} User tel is empty!!  user: {1}", funcSig, user);
                        return;
                    }

                    PhoneActionHandler.CallPhoneCall(this, funcSig, user.MobileNo);
                    break;

                }
            }
        }

        protected override bool GetButtonVisible(SkinInNodeButton button, TreeNode node)
        {
            // The base class is checked first, so it can hide any button before the rules here are
            // applied.
            if (base.GetButtonVisible(button, node) == false)
            { return false; }

            switch (button.Name)
            {
                case "phone_call": 
                    if (node.NodeType == TreeNodeType.Item)
                    {
                        var row = node.RefDataRow;
                        // && binds tighter than ?:, so the whole permission chain is the
                        // condition. If CallOutbound is missing, the phone is not active or the
                        // row is null, the result is false; otherwise the result is whether "tel1"
                        // holds text. The "mobi_call" branch does the same with "mob1".
                        return MyInfo.Auth.CallOutbound && MyInfo.IsPhoneActive
                        && row!= null ? 
                            !string.IsNullOrEmpty(row["tel1"] as string) 
                        : false;
                    }
                break;
                case "mobi_call":
                    if (node.NodeType == TreeNodeType.Item)
                    {
                        var row = node.RefDataRow;
                        return MyInfo.Auth.CallOutbound && MyInfo.IsPhoneActive
                        && row != null ?
                            !string.IsNullOrEmpty(row["mob1"] as string)
                        : false;
                    }
                break;

            }

            // Group nodes and any button name not listed above reach this line and stay hidden.
            return false;
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Sends a request for one group's users through the command object. Nothing comes back to
        /// this page from the call itself; the tree changes when the DataManager handlers below
        /// run.
        /// </summary>
        private void GetUserList(int groupId)
        {
            if (Command == null)
            {
                LogUtil.DLog.WARN(string.Format("{0} CafeCommand is NULL / Name: {1}", "MainTreePage.GetUserList", this.Name));
                return;
            }

            Command.GetUserList(this, this.TreeGroupType, groupId, false);
        }

        #endregion

        #region DataManager Event Hanlder

        private void OrganizationMerged(object sender, OrganizationEventArgs e)
        {
            // Returns early when the page is hidden and the merge is for another tree type, or,
            // while its tree is empty, for another root than its own (the buddy list and the
            // contacts share a type: a first bind takes the merged group's children as its top
            // level). A visible page handles merges of any type.
            if (this.Visible == false && (e.GroupType != this.TreeGroupType
                || (this.Nodes.Count == 0 && !object.Equals(this.GroupRootValue, e.GroupId))))
            {
                return;
            }

            // The visibility check runs on the raising thread, but all changes to the tree happen
            // after the handler is marshalled to the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<OrganizationEventArgs>(OrganizationMerged), sender, e);
                return;
            }

            // A merged group id other than -1 becomes the new top value before the rebind.
            this.Invalidate();

            if (e.GroupId != -1)
            {
                this.GroupTopValue = e.GroupId;
            }

            // The counts before and after the rebind show how many rows the merge added, which
            // drives the scroll below.
            int prevCnt = this.Count;
            int nowCnt = 0;

            this.DataBind();
            this.ReSort();

            this.Nodes.Sort();

            nowCnt = this.Count;

            // Worked example: 10 rows before, 14 after, expanding node at index 3 gives newIDx 7.
            // EnsureVisible(min(8, 13)) = 8 brings the row after the last new child into view, and
            // EnsureVisible(3) then keeps the expanded group itself on screen.
            if (AutoScrollSet && prevCnt < nowCnt && this._expandingNode != null)
            {
                int idx = this.GetDataIndex(this._expandingNode);
                int newIDx = idx + (nowCnt - prevCnt);

                this.EnsureVisible(Math.Min(newIDx + 1, nowCnt - 1));
                this.EnsureVisible(idx);
            }

            // While a MyChat restore is pending, each merge walks the saved tree again, so groups
            // that arrived in this merge get expanded as well.
            if (this.TreeGroupType == Data.GroupType.MyChat 
                && _expendedNodeInfo.LastExpendedGroupId > 0 && this.Nodes.Count > 0)
            {
                foreach (TreeNode vNode in _expendedNodeInfo.ExpendedNodes)
                {
                    ExpendingNodes(vNode);
                }
            }

            // An organization tree whose only row is one top-level node opens it automatically.
            if (this.TreeGroupType == Data.GroupType.Org
                && this.Count == 1 && !this.Nodes[0].IsExpanded)
            {
                this.Nodes[0].IsExpanded = true;
            }
        }

        private void OrganizationCleared(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // A disposed control, or one without a window handle, cannot be invoked, so the
                // clear is skipped. Other Invoke failures are logged and not rethrown.
                if (this.IsDisposed || !this.IsHandleCreated)
                {
                    return;
                }

                try
                {
                    this.Invoke(new EventHandler(OrganizationCleared), sender, e);
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR("[MainTreePage.OrganizationCleared] " + ex.ToString());
                }

                return;
            }

            // Empties the whole tree. Later merges rebuild it from the tables.
            this.Clear();
        }
        #endregion

        #region Organization Event Handler
        #region Group

                /// <summary>
                /// e.Tag is the parent group's row, and e.Info names the group that moved. The
                /// moved node gets a new sort name, and then its siblings are re-sorted. This
                /// handler runs on the raising thread; it does not marshal.
                /// </summary>
                private void OrganizationGroupSorted(object sender, GroupEventArgs e)
        {
            LogUtil.DLog.INFO(string.Format("[{0}] Begin / Name: {1}", "MainTreePage.OrganizationGroupSorted", this.Name));

            DataRow tag = e.Tag as DataRow;
            // A page with a root group needs the parent row. Without it, there is nothing to sort
            // on that page.
            if (tag == null && this.HasRootGroup)
            {
                LogUtil.DLog.WARN(string.Format("[{0}]: Group DataRow Not Found and HasRootGroup / Name: {1}", "MainTreePage.OrganizationGroupSorted", this.Name));
                return;
            }

            DataRow row = null;
            // For an array only the first group is used.
            if (e.IsArray)
            {
                row = (e.Info as GroupInfo[])[0].Tag as DataRow;
            }
            else
            {
                row = (e.Info as GroupInfo).Tag as DataRow;
            }

            if (row == null)
            {
                LogUtil.DLog.WARN(string.Format("[{0}]: Current DataRow is Found / Name: {1}", "MainTreePage.OrganizationGroupSorted", this.Name));
                return;
            }

            // A group that has no node on this page is not shown here, so nothing needs sorting.
            TreeNode currNode = this.GetGroupNode(row);
            if (currNode == null)
            {
                LogUtil.DLog.WARN(string.Format("[{0}]: Current TreeNode is Found / Name: {1}", "MainTreePage.OrganizationGroupSorted", this.Name));
                return;
            }
            currNode.SetSortName();

            // If the parent node is on this page, only its children are sorted. If the parent is
            // missing and the page has no root group, the moved group is at top level, so the
            // top-level nodes are sorted instead.
            TreeNode parentNode = this.GetGroupNode(tag);
            if (parentNode != null)
            {
                parentNode.Sort();
                this.Refresh(tag);

                LogUtil.DLog.INFO(string.Format("[{0}] Node Sorted / Name: {1}", "MainTreePage.OrganizationGroupSorted", this.Name));
            }
            else if (this.HasRootGroup == false)
            {
                this.Nodes.Sort();
                this.ReSort();
                this.Invalidate();

                LogUtil.DLog.INFO(string.Format("[{0}] Node Sorted / Name: {1}", "MainTreePage.OrganizationGroupSorted", this.Name));
            }

            LogUtil.DLog.INFO(string.Format("[{0}] End / Name: {1}", "MainTreePage.OrganizationGroupSorted", this.Name));
        }

        /// <summary>
        /// Marshals to the UI thread, then dispatches by action type. Unknown action types are
        /// ignored.
        /// </summary>
        private void OrganizationGroupChanged(object sender, GroupEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<GroupEventArgs>(OrganizationGroupChanged), sender, e);
                return;
            }

            switch (e.ActionType)
            {
                case ActionType.Add:
                    OnOrganizationGroupAdd(sender, e);
                    break;

                case ActionType.Modify:
                    OnOrganizationGroupModify(sender, e);
                    break;

                case ActionType.Delete:
                    OnOrganizationGroupDelete(sender, e);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Any subscriber to OrganizationGroupAdd takes the event over completely. Otherwise this
        /// handler only decides whether to set e.Canceled. An event that is already canceled is
        /// left as it is.
        /// </summary>
        private void OnOrganizationGroupAdd(object sender, GroupEventArgs e)
        {
            LogUtil.DLog.INFO(string.Format("[{0}] Begin / Name: {1}", "MainTreePage.OnOrganizationGroupAdd", this.Name));

            if (e.Canceled == true)
            {
                return;
            }

            if (this.OrganizationGroupAdd != null)
            {
                LogUtil.DLog.INFO(string.Format("[{0}] Raise Event: GroupAdd / Name: {1}", "MainTreePage.OnOrganizationGroupAdd", this.Name));
                this.OrganizationGroupAdd(sender, e);
                return;
            }

            // For an array only the first group is used to find the parent and to decide.
            GroupInfo groupInfo = null;
            if (e.IsArray)
            {
                GroupInfo[] groups = e.Info as GroupInfo[];
                if (groups != null && groups.Length > 0)
                {
                    groupInfo = groups[0];
                }
            }
            else
            {
                groupInfo = e.Info as GroupInfo;
            }

            if (groupInfo == null)
            {
                LogUtil.DLog.WARN(string.Format("[{0}] GroupInfo is NULL / Name: {1}", "MainTreePage.OnOrganizationGroupAdd", this.Name));
                return;
            }

            // e.Tag is the parent group's row. When it is missing, the add goes ahead only if the
            // group's ParentId equals this page's root, which means the new group is top level on
            // this page.
            DataRow row = e.Tag as DataRow;
            if (row == null)
            {
                LogUtil.DLog.WARN(string.Format("[{0}] DataRow is NULL / Name: {1} / GroupName: {2}, ParentID: {3}", "MainTreePage.OnOrganizationGroupAdd", this.Name, groupInfo.GroupName, groupInfo.ParentId));
                e.Canceled = !object.Equals(this.GroupRootValue, groupInfo.ParentId);
                return;
            }

            // When the parent row exists but has no node on this page, the same root test decides
            // whether to cancel.
            TreeNode node = this.GetGroupNode(row);
            if (node == null)
            {
                LogUtil.DLog.WARN(string.Format("[{0}] TreeNode is NULL / Name: {1} / GroupName: {2}, ParentID: {3}", "MainTreePage.OnOrganizationGroupAdd", this.Name, groupInfo.GroupName, groupInfo.ParentId));
                e.Canceled = !object.Equals(this.GroupRootValue, groupInfo.ParentId);
            }

            // A parent that is shown but collapsed cancels the add, so groups are not inserted
            // under a closed folder.
            if (node != null && !node.IsExpanded)
            {
                LogUtil.DLog.INFO(string.Format("[{0}] Node Collapsed / Name: {1} / GroupName: {2}, ParentID: {3}", "MainTreePage.OnOrganizationGroupAdd", this.Name, groupInfo.GroupName, groupInfo.ParentId));
                e.Canceled = true;
            }
        }

        /// <summary>
        /// Only forwards the event to subscribers. Without subscribers, a group change has no
        /// effect here.
        /// </summary>
        private void OnOrganizationGroupModify(object sender, GroupEventArgs e)
        {
            LogUtil.DLog.INFO(string.Format("[{0}] Begin / Name: {1}", "MainTreePage.OnOrganizationGroupModify", this.Name));

            if (this.OrganizationGroupModify != null)
            {
                LogUtil.DLog.INFO(string.Format("[{0}] Raise Event: GroupModify / Name: {1}", "MainTreePage.OnOrganizationGroupModify", this.Name));
                this.OrganizationGroupModify(sender, e);
            }
        }

        /// <summary>
        /// A subscriber to OrganizationGroupDelete takes the event over completely. Otherwise every
        /// non-null group is turned into a fresh row of the Group table's shape, and that row is
        /// used to find and remove the group's node.
        /// </summary>
        private void OnOrganizationGroupDelete(object sender, GroupEventArgs e)
        {
            LogUtil.DLog.INFO(string.Format("[{0}] Begin / Name: {1}", "MainTreePage.OnOrganizationGroupDelete", this.Name));
            if (this.OrganizationGroupDelete != null)
            {
                LogUtil.DLog.INFO(string.Format("[{0}] Raise Event: GroupDelete / Name: {1}", "MainTreePage.OnOrganizationGroupDelete", this.Name));
                this.OrganizationGroupDelete(sender, e);
                return;
            }

            // A single Info is wrapped in a one-element array. If it is null, the array holds one
            // null entry, which the loop skips.
            GroupInfo[] groups;
            if (e.IsArray)
            {
                groups = e.Info as GroupInfo[];
            }
            else
            {
                groups = new GroupInfo[] { e.Info as GroupInfo };
            }

            if (groups == null)
            {
                LogUtil.DLog.WARN(string.Format("[{0}] GroupInfo is NULL / Name: {1}", "MainTreePage.OnOrganizationGroupDelete", this.Name));
                return;
            }

            foreach (GroupInfo group in groups)
            {
                if (group == null)
                {
                    continue;
                }

                LogUtil.DLog.INFO(string.Format("[{0}] GroupRemove / Name: {1} / GroupID: {2}", "MainTreePage.OnOrganizationGroupDelete", this.Name, group.GroupId));

                // The row is built from the GroupInfo and is not taken from the table, so removal
                // works even when the table row is already gone.
                DataRow row = GroupInfo.ToNewDataRow(DataManager.Group, group);
                GroupRemove(row);
            }

            LogUtil.DLog.INFO(string.Format("[{0}] End / Name: {1}", "MainTreePage.OnOrganizationGroupDelete", this.Name));
        }
        #endregion

        #region User
        /// <summary>
        /// The same pattern as OrganizationGroupSorted, but the sort name is refreshed for every
        /// listed user whose UserRow is set and whose node is on this page.
        /// </summary>
        private void OrganizationUserSorted(object sender, UserSortEventArgs e)
        {
            LogUtil.DLog.INFO(string.Format("[{0}] Begin / Name: {1}", "MainTreePage.OrganizationUserSorted", this.Name));

            DataRow tag = e.Tag as DataRow;
            if (tag == null && this.HasRootGroup)
            {
                LogUtil.DLog.WARN(string.Format("[{0}] Group DataRow Not Found and HasRootGroup / Name: {1}", "MainTreePage.OrganizationUserSorted", this.Name));
                return;
            }

            TreeNode tn;
            foreach (var u in e.Users)
            {
                if (u.UserRow != null)
                {
                    tn = GetItemNode(u.UserRow);

                    if (tn != null)
                    {
                        tn.SetSortName();
                    }
                }
            }

            TreeNode parentNode = this.GetGroupNode(tag);
            if (parentNode != null)
            {
                parentNode.Sort();
                this.Refresh(tag);

                LogUtil.DLog.INFO(string.Format("[{0}] Node Sorted / Name: {1}", "MainTreePage.OrganizationUserSorted", this.Name));
            }
            else if (this.HasRootGroup == false)
            {
                this.Nodes.Sort();
                this.ReSort();
                this.Invalidate();

                LogUtil.DLog.INFO(string.Format("[{0}] Node Sorted / Name: {1}", "MainTreePage.OrganizationUserSorted", this.Name));
            }

            LogUtil.DLog.INFO(string.Format("[{0}] End / Name: {1}", "MainTreePage.OrganizationUserSorted", this.Name));
        }

        /// <summary>
        /// Marshals to the UI thread, then dispatches by action type. Unknown action types are
        /// ignored.
        /// </summary>
        private void OrganizationUserChanged(object sender, UserEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UserEventArgs>(OrganizationUserChanged), sender, e);
                return;
            }

            switch (e.ActionType)
            {
                case ActionType.Add:
                    OnOrganizationUserAdd(sender, e);
                    break;

                case ActionType.Modify:
                    OnOrganizationUserModify(sender, e);
                    break;

                case ActionType.Delete:
                    OnOrganizationUserDelete(sender, e);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A subscriber to OrganizationUserAdd takes the event over completely. Otherwise
        /// e.Canceled is set whenever the user's group is missing, not shown and not the root, or
        /// shown but collapsed.
        /// </summary>
        private void OnOrganizationUserAdd(object sender, UserEventArgs e)
        {
            LogUtil.DLog.INFO(string.Format("[{0}] Begin / Name: {1}", "MainTreePage.OnOrganizationUserAdd", this.Name));

            if (this.OrganizationUserAdd != null)
            {
                LogUtil.DLog.INFO(string.Format("[{0}] Raise Event: UserAdd / Name: {1}", "MainTreePage.OnOrganizationUserAdd", this.Name));
                this.OrganizationUserAdd(sender, e);
                return;
            }

            // e.Tag must be the group's row. Without it, the add is always canceled.
            DataRow r = e.Tag as DataRow;
            if (r == null)
            {
                LogUtil.DLog.WARN(string.Format("[{0}] Group DataRow is NULL / Name: {1}", "MainTreePage.OnOrganizationUserAdd", this.Name));
                e.Canceled = true;
                return;
            }

            TreeNode node = this.GetGroupNode(r);
            if (node == null)
            {
                int gId;
                if (e.IsArray)
                {
                    gId = (e.Info as UserInfo[])[0].GroupId;
                }
                else
                {
                    gId = (e.Info as UserInfo).GroupId;
                }

                // Example: with a root of 100, a user whose GroupId is 100 passes without a group
                // node, because the user sits at the top level. A GroupId of 101 is canceled.
                if (object.Equals(this.GroupRootValue, gId) == false)
                {
                    e.Canceled = true;
                    return;
                }
            }

            // Users are not added under a collapsed group.
            if (node != null
                && node.IsExpanded == false)
            {
                LogUtil.DLog.INFO(string.Format("[{0}] Node Collapsed / Name: {1}", "MainTreePage.OnOrganizationUserAdd", this.Name));
                e.Canceled = true;
            }
        }

        /// <summary>
        /// Only forwards the event to subscribers; without subscribers a user change has no effect
        /// here.
        /// </summary>
        private void OnOrganizationUserModify(object sender, UserEventArgs e)
        {
            LogUtil.DLog.INFO(string.Format("[{0}] Begin / Name: {1}", "MainTreePage.OnOrganizationUserModify", this.Name));

            if (this.OrganizationUserModify != null)
            {
                LogUtil.DLog.INFO(string.Format("[{0}] Raise Event: UserModify / Name: {1}", "MainTreePage.OnOrganizationUserModify", this.Name));
                this.OrganizationUserModify(sender, e);
            }
        }

        /// <summary>
        /// A subscriber to OrganizationUserDelete takes the event over completely. Otherwise each
        /// non-null user's node is found through a fresh row built from the UserInfo and then
        /// removed.
        /// </summary>
        private void OnOrganizationUserDelete(object sender, UserEventArgs e)
        {
            LogUtil.DLog.INFO(string.Format("[{0}] Begin / Name: {1}", "MainTreePage.OnOrganizationUserDelete", this.Name));

            if (this.OrganizationUserDelete != null)
            {
                LogUtil.DLog.INFO(string.Format("[{0}] Raise Event: UserDelete / Name: {1}", "MainTreePage.OnOrganizationUserDelete", this.Name));
                this.OrganizationUserDelete(sender, e);
                return;
            }

            UserInfo[] users;
            if (e.IsArray)
            {
                users = e.Info as UserInfo[];
            }
            else
            {
                users = new UserInfo[] { e.Info as UserInfo };
            }

            if (users == null)
            {
                LogUtil.DLog.WARN(string.Format("[{0}] UserInfo is NULL / Name: {1}", "MainTreePage.OnOrganizationUserDelete", this.Name));
                return;
            }

            // Locks the shared User table while the nodes are removed, so other code that locks
            // the same table waits until every listed user is processed.
            lock (DataManager.User)
            {
                foreach (UserInfo user in users)
                {

                    if (user != null)
                    {
                        LogUtil.DLog.INFO(string.Format("[{0}] ItemRemove / Name: {1} / UserID: {2}", "MainTreePage.OnOrganizationUserDelete", this.Name, user.ID));

                        DataRow row = UserInfo.ToNewDataRow(DataManager.User, user);
                        ItemRemove(row);
                    }
                }
            }

            LogUtil.DLog.INFO(string.Format("[{0}] End / Name: {1}", "MainTreePage.OnOrganizationUserDelete", this.Name));
        }
        #endregion
        #endregion

        #region Dataset Event Handler

        /// <summary>
        /// Only a visible page removes the node. Every page refreshes, whether it is visible or
        /// not.
        /// </summary>
        void Group_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            if (this.Visible)
            {
                this.GroupRemove(e.Row);
            }

            this.Refresh();
        }

        void User_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            if (this.Visible)
            {
                this.ItemRemove(e.Row);
            }

            this.Refresh();
        }

        #endregion

        #region Private Method

        /// <summary>
        /// A null node and a node whose row fails DataRowIsActive both count as invalid.
        /// </summary>
        private static bool UserInfoValidateCheck(TreeNode node)
        {
            if (node == null)
            {
                return false;
            }

            return DataRowUtils.DataRowIsActive(node.RefDataRow);
        }

        #endregion

        #region IMainTreePage implementation

        /// <summary>
        /// The interface members below that have empty bodies do nothing for this page type.
        /// </summary>
        public void PageInitialize()
        {
        }

        public void PageLoad()
        {
        }

        /// <summary>
        /// Showing the page makes it visible. Unless the page is rooted at the user's own group, it
        /// also requests the root's users again on every show. It copies its edit permissions into
        /// the static ContextMenuHandler, so the menu follows whichever page was shown last.
        /// </summary>
        public void PageShow()
        {
            this.Visible = true;

            if (this.UseMyGroupId == false)
            {
                GetUserList((int)this.GroupRootValue);
            }

            MainPageInfo info = this.Tag as MainPageInfo;
            if (info != null)
            {
                ContextMenuHandler.GroupEditable = info.Tree.GroupEditable;
                ContextMenuHandler.UserEditable = info.Tree.UserEditable;
            }
        }

        /// <summary>
        /// A hidden page skips most merges for other tree types and skips node removal on row
        /// deletion.
        /// </summary>
        public void PageClosed()
        {
            this.Visible = false;
        }

        /// <summary>
        /// Stops the restore thread, swallowing any exception from the abort. It then saves the
        /// MyChat expansion state while the nodes still exist, and clears the tree last, because
        /// saving needs the nodes.
        /// </summary>
        public void PageDispose()
        {
            if (nodeOpenThrd != null)
            {
                try
                {
                    nodeOpenThrd.Abort();
                }
                catch { }
            }

            if (this.Nodes.Count > 0 && this.TreeGroupType == Data.GroupType.MyChat)
            {
                _expendedNodeInfo.SaveExpendedNodes(base.SelectedNode, this.Nodes);
            }

            this.Clear();
        }

        public void Login(object sender, object e)
        {
        }

        public void Logout(object sender, object e)
        {
        }

        /// <summary>
        /// Explicit implementation: the page name seen through IMainPage is the control's Name.
        /// </summary>
        string IMainPage.Name { get { return base.Name; } }

        public void DataSourceBind(object source)
        {
        }

        #endregion

        private void InternalNodeExpanding(object sender, TreeNodeEventArgs e)
        {
            // These are recorded before anything else so that the scroll after expansion works
            // even when no request is sent.
            this._expandingNode = e.Node;
            this._expandingCnt = this.Count;

            DataRow row = e.Node.RefDataRow;
            if (!DataRowUtils.DataRowIsActive(row))
            {
                return;
            }

            // A group whose cCnt is zero or below sends no request. OnGetGroupImageIndex reads the
            // same column.
            if ((int)row["cCnt"] <= 0)
            {
                return;
            }

            // The group becomes the top value before its users are requested.
            int gId = (int)row["gID"];
            this.GroupTopValue = gId;

            GetUserList(gId);
        }

        private void InternalNodeExpanded(object sender, TreeNodeEventArgs e)
        {
            // Uses the same scroll calculation as OrganizationMerged, with the count taken when
            // the expansion began.
            if (AutoScrollSet)
            {
                int prevCnt = this._expandingCnt;
                int nowCnt = this.Count;

                if (prevCnt < nowCnt && this._expandingNode != null)
                {
                    int idx = this.GetDataIndex(this._expandingNode);
                    int newIDx = idx + (nowCnt - prevCnt);

                    this.EnsureVisible(Math.Min(newIDx + 1, nowCnt - 1));
                    this.EnsureVisible(idx);
                }
            }

            // When the group that was read last from the saved file has now been opened, the
            // pending restore is marked as finished.
            if (e.NodeType == TreeNodeType.Group
                && this._expendedNodeInfo.LastExpendedGroupId == (int)e.Node.RefDataRow["gID"])
            {
                this._expendedNodeInfo.LastExpendedGroupId = -1;
            }
        }

        /// <summary>
        /// Any file drag is offered as a copy on entry. OnDragOver then narrows this per row under
        /// the cursor.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);

            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                drgevent.Effect = DragDropEffects.Copy;
            }
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);

            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // The drag coordinates are in screen space and must be converted before the hit
                // test. Only an item row whose OriginUserType is User accepts the files; every
                // other position shows no drop effect.
                Point mPoint = this.PointToClient(new Point(drgevent.X, drgevent.Y));
                SmartTreeViewHitTestInfo hitInfo = this.NodeHitTest(mPoint.X, mPoint.Y);
                if (hitInfo.Node != null && hitInfo.Node.NodeType == TreeNodeType.Item)
                {
                    UserInfo ufo = new UserInfo(hitInfo.Node.RefDataRow);
                    if (ufo.OriginUserType == UserType.User)
                    {
                        drgevent.Effect = DragDropEffects.Copy;
                    }
                    else
                    {
                        drgevent.Effect = DragDropEffects.None;
                    }
                }
                else
                {
                    drgevent.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Uses the same screen-to-client conversion and the same item and user-type checks as
        /// OnDragOver.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);

            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                Point mPoint = this.PointToClient(new Point(drgevent.X, drgevent.Y));
                SmartTreeViewHitTestInfo hitInfo = this.NodeHitTest(mPoint.X, mPoint.Y);
                if (hitInfo.Node != null && hitInfo.Node.NodeType == TreeNodeType.Item)
                {
                    UserInfo ufo = new UserInfo(hitInfo.Node.RefDataRow);
                    if (ufo.OriginUserType == UserType.User)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Stores a FolderStatus in e.Tag. Groups whose rgID is above zero get the green variants;
        /// the others get the plain ones. Either set is open or closed according to expansion.
        /// Example: cCnt 3, rgID 0, collapsed gives Close.
        /// </summary>
        protected override void OnGetGroupImageIndex(SmartDrawNodeImageEventArgs e)
        {
            FolderStatus vStatus = FolderStatus.Empty;

            // A positive cCnt counts as having children even before they are loaded, except in
            // full mode, where a group without loaded children is drawn as Empty.
            if ((int)e.Node.RefDataRow["cCnt"] > 0)
            {
                if (this.IsFullMode && !e.Node.HasChild)
                {
                    e.Tag = FolderStatus.Empty;
                    return;
                }

                bool isMyGroup = (int)e.Node.RefDataRow["rgID"] > 0;
                if (isMyGroup)
                {
                    vStatus = e.Node.IsExpanded ? FolderStatus.OpenGreen : FolderStatus.CloseGreen;
                }
                else
                {
                    vStatus = e.Node.IsExpanded ? FolderStatus.Open : FolderStatus.Close;
                }
            }
            else if (e.Node.HasChild)
            {
                bool isMyGroup = (int)e.Node.RefDataRow["rgID"] > 0;

                if (isMyGroup)
                {
                    vStatus = e.Node.IsExpanded ? FolderStatus.OpenGreen : FolderStatus.CloseGreen;
                }
                else
                {
                    vStatus = e.Node.IsExpanded ? FolderStatus.Open : FolderStatus.Close;
                }
            }
            else
            {
                // A group with no cCnt and no loaded children is drawn as empty.
                e.Tag = FolderStatus.Empty;
                return;
            }

            e.Tag = vStatus;
        }

        /// <summary>
        /// The re-sort runs while layout is suspended, and the repaint is requested afterwards so
        /// the new labels and order appear together.
        /// </summary>
        private void UserDisplayTypeChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();
            this.ReSort();
            this.ResumeLayout();
            this.Invalidate();
        }

        private void CustomViewItemChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();
            this.ReSort();
            this.ResumeLayout();
            this.Invalidate();
        }

        /// <summary>
        /// Returns null unless PageType is "tree", compared case-insensitively. Properties named in
        /// the list are copied by reflection onto members of the page with the same name. Then the
        /// tree settings and the optional background image are applied.
        /// </summary>
        public static MainTreePage FromMainPageInfo(MainPageInfo info)
        {
            if (string.Compare(info.PageType, "tree", true) != 0)
            {
                return null;
            }

            MainTreePage page = new MainTreePage(info.IsConnectToDataManager);

            // Only the names listed in the switch are copied; any other property of the page info
            // is ignored.
            foreach (var p in info.GetType().GetProperties())
            {
                switch (p.Name)
                {
                    case "Name":
                    case "Hint":
                    case "Caption":
                    case "Icon":
                    case "IconSilver":
                    case "IconPath":
                    case "IsIconLocal":
                    case "DataSource":
                    case "DataSourceType":
                    case "HasDataSource":
                    case "ShowToolTip":
                    case "ShowCaption":
                        PropertyInfo pi = page.GetType().GetProperty(p.Name);
                        if (pi != null)
                        {
                            pi.SetValue(page, p.GetValue(info, null), null);
                        }
                        break;
                    default:
                        break;
                }
            }

            // The page info is kept in Tag, where OnKeyDown, PageShow and GetCondition read it
            // back.
            page.Tag = info;
            if (string.Compare(info.PageType, "tree", true) == 0 && info.Tree != null)
            {
                // Each value replaces the constructor default only when the text parses as an
                // integer. A value such as "abc" leaves the previous value in place.
                int tmp = 0;
                if (int.TryParse(info.Tree.GroupRootValue, out tmp))
                {
                    page.GroupRootValue = tmp;
                }

                if (int.TryParse(info.Tree.GroupTopValue, out tmp))
                {
                    page.GroupTopValue = tmp;
                }

                // The event-handle flags must be set before SubscribeOrganizationEvents runs
                // below, because the constructor's earlier call saw them all as false.
                page.HasRootGroup = info.Tree.HasRootGroup;
                page.IsOrgGroupEventHandle = info.Tree.IsOrgGroupEventHandle;
                page.IsOrgNotiEventHandle = info.Tree.IsOrgNotiEventHandle;
                page.IsOrgUserEventHandle = info.Tree.IsOrgUserEventHandle;
                page.UseMyGroupId = info.Tree.UseMyGroupId;
                page.AllowNodeMove = info.Tree.AllowNodeMove;
                page.AllowNodeSortMove = info.Tree.AllowNodeSortMove;
                page.MultiSelect = info.Tree.MultiSelect;
                page.ContextEventList = info.Tree.ContextEventList;

                page.SubscribeOrganizationEvents();

                // A page that allows sort moves switches to name ordering and index sorting and
                // then to the seq sort rules.
                if (page.AllowNodeSortMove)
                {
                    page.UseOrderByName = true;  
                    page.UseIndexSort = true;
                    page.MemAllowNodeSortMove = true;
                    page.UseSeqSortOrders();
                }
            }

            // A local image is loaded from RootPath\BackgroundImagePath\BackgroundImage, and only
            // if that file exists. Otherwise the image comes from ResManager. The layout is always
            // None, and the alignment comes from the page info.
            if (!string.IsNullOrEmpty(info.BackgroundImage))
            {
                if (info.IsBackgroundImageLocal)
                {
                    string imagePath = string.Format("{0}\\{1}\\{2}", CoreUtils.RootPath, info.BackgroundImagePath, info.BackgroundImage);
                    if (File.Exists(imagePath))
                    {
                        page.BackgroundImage = Image.FromFile(imagePath);
                    }
                }
                else
                {
                    page.BackgroundImage = ResManager.GetBackgroundImage(info.BackgroundImage);
                }

                page.BackgroundImageLayout = ImageLayout.None;
                page.BackgroundImageAlign = info.BackgroundImageAlign;
            }

            return page;
        }

        /// <summary>
        /// Returns comma-joined tokens that describe the selection for the context menu, for
        /// example
        /// "g_edit:true,u_edit:false,user:user,group:empty,sel:single,usta:online,me:false". As a
        /// side effect it sets ContextMenuHandler.IsGroup and IsUser. A mixed group-and-user
        /// selection sets neither.
        /// </summary>
        public string GetCondition()
        {
            List<string> condition = new List<string>();
            MainPageInfo pageInfo = base.Tag as MainPageInfo;
            if (pageInfo != null)
            {
                condition.Add(string.Format("g_edit:{0}", pageInfo.Tree.GroupEditable ? "true" : "false"));
                condition.Add(string.Format("u_edit:{0}", pageInfo.Tree.UserEditable ? "true" : "false"));
            }

            int selNodeCnt = 0;

            // In single-select mode the count is 0 or 1. In multi-select mode one entry counts
            // only if SelectedNode is also set, and two or more entries count as they are.
            if (base.MultiSelect == false)
            {
                selNodeCnt = base.SelectedNode == null ? 0 : 1;
            }
            else
            {
                if (base.SelectedNodes.Count == 0)
                {
                    selNodeCnt = 0;
                }
                else if (base.SelectedNodes.Count == 1)
                {
                    selNodeCnt = (base.SelectedNode == null ? 0 : 1);
                }
                else
                {
                    selNodeCnt = base.SelectedNodes.Count;
                }
            }

            if (selNodeCnt == 0)
            {
                condition.Add("group:empty");
                condition.Add("user:empty");
                condition.Add("sel:empty");
            }
            else if (selNodeCnt == 1)
            {
                // The single-selection branch reads SelectedNode even in multi-select mode.
                DataRow row = base.SelectedNode.RefDataRow;
                if (base.SelectedNode.NodeType == TreeNodeType.Group)
                {
                    GroupType groupType = GroupTable.GetOriginGroupType(row);

                    condition.Add(string.Format("group:{0}", groupType.ToString().ToLower()));
                    condition.Add("user:empty");
                    condition.Add("sel:single");

                    ContextMenuHandler.IsGroup = true;
                    ContextMenuHandler.IsUser = false;
                }
                else if (base.SelectedNode.NodeType == TreeNodeType.Item)
                {
                    UserType userType = UserTable.GetUserType(row);
                    UserType originUserType = UserTable.GetOriginUserType(row);

                    // An other-domain row that began as a user is reclassified by its top-level
                    // ancestor group: under an Org group it counts as a user, under any other
                    // group as a guest.
                    if (userType == UserType.OtherDomain && originUserType == UserType.User)
                    {
                        TreeNode tempNode = base.SelectedNode;
                        while (tempNode.HasParent)
                        {
                            tempNode = tempNode.Parent;
                        }

                        if (tempNode.NodeType == TreeNodeType.Group && tempNode.RefDataRow != null)
                        {
                            DataRow groupRow = tempNode.RefDataRow;

                            GroupType orgGroupType = GroupTable.GetOriginGroupType(groupRow);

                            if (orgGroupType == GroupType.Org)
                            {
                                userType = UserType.User;
                            }
                            else
                            {
                                userType = UserType.Guest;
                            }
                        }
                    }

                    condition.Add(string.Format("user:{0}", userType.ToString().ToLower()));
                    condition.Add("group:empty");
                    condition.Add("sel:single");

                    // The online token is added only when the user is online; the "me" token is
                    // always present.
                    string id = UserTable.GetOriginUserId(row);
                    if (DataManager.GetStatusValue(id).IsOnLine)
                    {
                        condition.Add(string.Format("usta:online"));
                    }
                    if (MyInfo.ItisMe(UserTable.GetOriginUserId(row)))
                    {
                        condition.Add(string.Format("me:true"));
                    }
                    else
                    {
                        condition.Add(string.Format("me:false"));
                    }

                    ContextMenuHandler.IsGroup = false;
                    ContextMenuHandler.IsUser = true;
                }
            }
            else
            {
                // A selection that mixes groups and users yields the empty tokens and clears both
                // ContextMenuHandler flags.
                bool bGroupSel = false;
                bool bItemSel = false;

                foreach (TreeNode node in base.SelectedNodes)
                {
                    if (bGroupSel == false && node.NodeType == TreeNodeType.Group)
                    {
                        bGroupSel = true;
                    }

                    if (bItemSel == false && node.NodeType == TreeNodeType.Item)
                    {
                        bItemSel = true;
                    }
                }

                if (bGroupSel && bItemSel)
                {
                    condition.Add("group:empty");
                    condition.Add("user:empty");
                    condition.Add("sel:empty");

                    ContextMenuHandler.IsGroup = false;
                    ContextMenuHandler.IsUser = false;
                }
                else if (bGroupSel)
                {
                    // One group type is reported in this order of priority: Org, then MyChat, then
                    // PersonalContacts, then Unknown. The loop stops once all three types have
                    // been seen.
                    bool isOrg = false;
                    bool isMyChat = false;
                    bool isPerson = false;

                    foreach (TreeNode node in base.SelectedNodes)
                    {
                        if (DataRowUtils.DataRowIsActive(node.RefDataRow))
                        {
                            GroupType groupType = GroupTable.GetOriginGroupType(node.RefDataRow);
                            if (isOrg == false && groupType == GroupType.Org)
                            {
                                isOrg = true;
                            }
                            if (isMyChat == false && groupType == GroupType.MyChat)
                            {
                                isMyChat = true;
                            }
                            if (isPerson == false && groupType == GroupType.PersonalContacts)
                            {
                                isPerson = true;
                            }

                            if (isOrg && isMyChat && isPerson)
                            {
                                break;
                            }
                        }
                    }

                    GroupType groupS;
                    if (isOrg)
                    {
                        groupS = GroupType.Org;
                    }
                    else if (!isOrg && isMyChat)
                    {
                        groupS = GroupType.MyChat;
                    }
                    else if (!isOrg && !isMyChat && isPerson)
                    {
                        groupS = GroupType.PersonalContacts;
                    }
                    else
                    {
                        groupS = GroupType.Unknown;
                    }

                    condition.Add(string.Format("group:{0}", groupS.ToString().ToLower()));
                    condition.Add("user:empty");
                    condition.Add("sel:multi");

                    ContextMenuHandler.IsGroup = true;
                    ContextMenuHandler.IsUser = false;
                }
                else if (bItemSel)
                {
                    // One user type is reported in this order of priority: User, then OtherDomain,
                    // then Guest, with a fallback value otherwise. "me:true" appears if any
                    // selected user is the logged-in user.
                    bool isUser = false;
                    bool isGuest = false;
                    bool isOUser = false;
                    // Starts true and turns false at the first scanned user who is not online, so
                    // the online token needs every scanned user to be online.
                    bool isOnline = true;
                    bool isMe = false;

                    foreach (TreeNode node in base.SelectedNodes)
                    {
                        if (DataRowUtils.DataRowIsActive(node.RefDataRow))
                        {
                            DataRow row = node.RefDataRow;

                            UserType userType = UserTable.GetUserType(row);
                            UserType originUserType = UserTable.GetOriginUserType(row);

                            if (userType == UserType.OtherDomain && originUserType == UserType.User)
                            {
                                TreeNode tempNode = node;
                                while (tempNode.HasParent)
                                {
                                    tempNode = tempNode.Parent;
                                }

                                if (tempNode.NodeType == TreeNodeType.Group && DataRowUtils.DataRowIsActive(tempNode.RefDataRow))
                                {
                                    DataRow groupRow = tempNode.RefDataRow;

                                    GroupType orgGroupType = GroupTable.GetOriginGroupType(groupRow);

                                    if (orgGroupType == GroupType.Org)
                                    {
                                        userType = UserType.User;
                                    }
                                    else
                                    {
                                        userType = UserType.Guest;
                                    }
                                }
                            }

                            if (isUser == false && userType == UserType.User)
                            {
                                isUser = true;
                            }

                            if (isOUser == false && userType == UserType.OtherDomain)
                            {
                                isOUser = true;
                            }

                            if (isGuest == false && userType == UserType.Guest)
                            {
                                isGuest = true;
                            }

                            if (isUser && isOUser && isGuest)
                            {
                                break;
                            }

                            // This is checked after the early exit above, so once all three user
                            // types have been seen, later nodes are not checked for status or for
                            // "me".
                            if (DataManager.GetStatusValue(UserTable.GetOriginUserId(row)).IsOnLine && isOnline)
                            {
                                isOnline = true;
                            }
                            else
                            {
                                isOnline = false;
                            }

                            if (MyInfo.ItisMe(UserTable.GetOriginUserId(row)))
                            {
                                isMe = true;
                            }
                        }

                    }
                    UserType userS;
                    if (isUser)
                    {
                        userS = UserType.User;
                    }
                    else if (!isUser && isOUser)
                    {
                        userS = UserType.OtherDomain;
                    }
                    else if (!isUser && !isOUser && isGuest)
                    {
                        userS = UserType.Guest;
                    }
                    else
                    {
                        // The fallback is a fixed cast value, and its lowercase ToString text
                        // becomes the "user:" token.
                        userS = (UserType)0xff;
                    }

                    condition.Add(string.Format("user:{0}", userS.ToString().ToLower()));
                    condition.Add("group:empty");
                    condition.Add("sel:multi");
                    if (isOnline)
                    {
                        condition.Add(string.Format("usta:online"));
                    }
                    if (isMe)
                    {
                        condition.Add(string.Format("me:true"));
                    }
                    else
                    {
                        condition.Add(string.Format("me:false"));
                    }

                    ContextMenuHandler.IsGroup = false;
                    ContextMenuHandler.IsUser = true;
                }
            }

            LogUtil.DLog.DEBUG(string.Format("MainTreePage Context Condition : {0}", string.Join(", ", condition.ToArray())));
            return string.Join(",", condition.ToArray());
        }

        /// <summary>
        /// With exactly one selected node and SelectedNode set, the result is a one-element array
        /// for an item and null for a group. Any other selection gives an array of every selected
        /// item, which may be empty, with no check on the rows.
        /// </summary>
        public UserInfo[] GetSelectedUserInfo()
        {
            if (this.SelectedNode != null && this.SelectedNodes.Count == 1)
            {
                if (this.SelectedNode != null && this.SelectedNode.NodeType == TreeNodeType.Item)
                {
                    return new UserInfo[] { new UserInfo(this.SelectedNode.RefDataRow) };
                }
            }
            else
            {
                TreeNode[] nodes = this.SelectedNodes.ToArray();
                List<UserInfo> users = new List<UserInfo>();

                foreach (var node in nodes)
                {
                    if (node == null)
                    { continue; }

                    if (node.NodeType == TreeNodeType.Item)
                    {
                        users.Add(new UserInfo(node.RefDataRow));
                    }
                }

                return users.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Despite the name, it returns the selected group TreeNodes as a TreeNode[], or null when
        /// no group is selected.
        /// </summary>
        public object GetGroupInfos()
        {
            List<TreeNode> nodes = new List<TreeNode>();

            if (!this.MultiSelect)
            {
                if (this.SelectedNode != null && this.SelectedNode.NodeType == TreeNodeType.Group)
                {
                    nodes.Add(this.SelectedNode);
                }
            }
            else
            {
                foreach (TreeNode node in this.SelectedNodes)
                {
                    if (node != null && node.NodeType == TreeNodeType.Group)
                    {
                        nodes.Add(node);
                    }
                }
            }

            if (nodes.Count == 0)
            {
                return null;
            }

            return nodes.ToArray();
        }

        /// <summary>
        /// Lists the actions that GetCustomData answers. "user_add" and "user_delete" appear here
        /// although ActionProc does nothing for them itself.
        /// </summary>
        public bool HasCustomData(string action)
        {
            switch (action)
            {
                case "user_add":
                case "user_delete":
                case "group_join":
                case "group_add":
                case "group_root_add":
                case "registered_mail":
                    return true;

                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Each action returns its own kind of value: a string array, a string, an int, or a
        /// GroupInfo array. Callers must cast according to the action they asked for.
        /// </summary>
        public object GetCustomData(string action)
        {
            string funcSign = "MainTreePage.GetCustomData";
            switch (action)
            {
                // 사용자추가(Add)
                case "user_add":
                    // Holds the current group's name and its id as text. For a selected user, the
                    // name is taken from the parent group, and the id is read from the user row's
                    // "gID".
                    string[] userData = new string[2];

                    userData[0] = this.GetCurrentGroupName();
                    userData[1] = this.GetCurrentGroupID().ToString();

                    return userData;

                // Returns the comma-joined ids and a display name. With several users the
                // localized over-count text is appended with count minus one, so 3 selected users
                // append the value 2.
                case "user_delete":
                    string[] userIDs = this.GetCurrentUserIDList();
                    string userNames = this.GetCurrentUserName();

                    if (userIDs.Length > 1)
                    {
                        userNames += string.Format(Localizer.GetString("Sid.Frm_Txt_UserOverCount"), userIDs.Length - 1);
                    }

                    LogUtil.DLog.INFO("{0} UserDel : {1}", funcSign, ClientUtils.ArrayToString(userIDs));

                    return new string[] { string.Join(",", userIDs), userNames };

                // The larger of the selected id and the root. With nothing selected the id is
                // -100, so the root is used. With root 100 and selected group 57 the result is
                // also 100.
                case "group_add":
                    return Math.Max(GetCurrentGroupID(), (int)this.GroupRootValue);

                case "group_root_add":
                    return (int)this.GroupRootValue;

                // One GroupInfo is returned for each selected group node; selected items are
                // skipped. Null means nothing is selected.
                case "group_join":
                    //그룹 참여
                    if (this.SelectedNodes == null || this.SelectedNodes.Count == 0)
                    {
                        return null;
                    }

                    List<GroupInfo> groups = new List<GroupInfo>();
                    foreach (TreeNode item in this.SelectedNodes)
                    {
                        if (item.NodeType == TreeNodeType.Group)
                        {
                            groups.Add(new GroupInfo(item.RefDataRow));
                        }
                    }

                    return groups.ToArray();

                // The origin user id is read from the selected node's row. With no selection the
                // result is an empty string.
                case "registered_mail":
                    // 메일주소 복사
                    DataRow groupRow = (this.SelectedNode != null ? this.SelectedNode.RefDataRow : null);

                    if (groupRow == null)
                    {
                        LogUtil.DLog.INFO("{0} registered_mail Selected Node is null", funcSign);
                        return string.Empty;
                    }

                    return UserTable.GetOriginUserId(groupRow);
            }

            return null;
        }

        /// <summary>
        /// Only the group add, modify, delete and go-root actions do anything here. Every other
        /// action returns without setting Handled.
        /// </summary>
        public void ActionProc(object sender, ActionEventArgs e)
        {
            switch (e.Action)
            {
                case "user_add":
                    break;

                case "user_join":
                    break;

                case "user_join_down":
                    break;

                case "user_delete":
                    break;

                case "group_join":
                    break;

                case "group_add":
                case "group_root_add":
                    this.GroupAdd(sender, e);
                    break;

                case "group_modify":
                    GroupModify(sender, e);
                    break;

                case "group_delete":
                    GroupDelete(sender, e);
                    break;

                case "go_root":
                    GoRootGroup(sender, e);
                    break;

                default:
                    break;
            }
        }

        private static string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        /// <summary>
        /// Sends the selected nodes to the root through the normal move command. A throwaway
        /// PersonalContacts row whose gID is the root stands for the destination group. The result
        /// comes back later through UserMoveCompleted.
        /// </summary>
        private void GoRootGroup(object sender, ActionEventArgs e)
        {
            using (GroupTable tmpGroupTable = new GroupTable())
            {
                var newRow = tmpGroupTable.NewRow();
                newRow["gTY"] = GroupType.PersonalContacts;
                newRow["gID"] = this.GroupRootValue;
                var fakeNode = new TreeNode(TreeNodeType.Group, "Root", newRow);

                // With nothing selected no move is sent, but the action is still marked handled.
                TreeNode[] nodes = this.SelectedNodes.ToArray();
                if (nodes.Length > 0)
                {
                    TreeNodeMoveEventArgs args = new TreeNodeMoveEventArgs(fakeNode, nodes);
                    Command.UserMove(this, args);
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Applies a finished move to the local tables and nodes. A move to this page's root
        /// re-parents the moved groups to the top level. Any other destination re-parents groups
        /// and Personal user rows under the destination node and then reopens that node.
        /// </summary>
        private void UserMoveCompleted(object sender, UserMoveEventArgs e)
        {
            // Results for another page's root still take the second branch, which stops early when
            // the destination group has no node here.
            if (e.DestID == (int)this.GroupRootValue)
            {
                foreach (var source in e.Source)
                {
                    TreeNode node = null;

                    #region 데이터 이동
                    // Source type 0 is a group. In this branch only group sources change anything.
                    if (source.type == 0)
                    {
                        DataRow[] groupRows = DataManager.Group.Find(int.Parse(source.id));

                        if (groupRows.Length == 1)
                        {
                            // The group leaves its parent's count.
                            GroupInfo.UpdateChildCount(DataManager.Group, (int)groupRows[0]["pID"], this.TreeGroupType, false);
                            groupRows[0]["pID"] = e.DestID;
                            node = GetGroupNode(groupRows[0]);
                        }
                    }
                    #endregion

                    if (node != null)
                    {
                        if (node.HasParent)
                        {
                            var pnode = node.Parent;

                            // The child list is copied first so that removing children does not
                            // disturb the loop. Every child with the same IndexSortString is
                            // removed, not only this node.
                            var matchNodes = (object[])pnode.Nodes.ToArray();

                            foreach (TreeNode n in matchNodes)
                            {
                                if (string.Equals(n.IndexSortString, node.IndexSortString))
                                {
                                    pnode.Nodes.Remove(n);
                                }
                            }
                        }
                        else
                        {
                            // A top-level node is removed from the tree itself and then added back
                            // at the top level below.
                            node.TreeView.Nodes.Remove(node);
                        }

                        this.Nodes.Add(node);
                    }
                }

                this.Refresh();
                this.Invalidate();
            }
            else
            {
                DataRow[] destGroupRows = DataManager.Group.Find(e.DestID);

                if (destGroupRows.Length == 0)
                {
                    return;
                }

                if (!DataRowUtils.DataRowIsActive(destGroupRows[0]))
                {
                    return;
                }

                // The destination must exist once in the table, be active and have a node on this
                // page; otherwise the whole result is ignored.
                TreeNode destNode = GetGroupNode(destGroupRows[0]);

                if (destNode == null)
                {
                    return;
                }

                foreach (var source in e.Source)
                {
                    TreeNode node = null;

                    #region 데이터 이동
                    if (source.type == 0)
                    {
                        DataRow[] groupRows = DataManager.Group.Find(int.Parse(source.id));

                        if (groupRows.Length == 1)
                        {
                            // Each moved group or user leaves its old group's count for the destination's.
                            GroupInfo.UpdateChildCount(DataManager.Group, (int)groupRows[0]["pID"], this.TreeGroupType, false);
                            groupRows[0]["pID"] = e.DestID;
                            node = GetGroupNode(groupRows[0]);
                        }
                    }
                    else
                    {
                        // The moved row is the buddy list's own (Personal) row of the source id,
                        // not the colleague's row in the organisation. Its gID becomes the
                        // destination group.
                        DataRow[] userRows = DataManager.User.Find(source.id, UserType.Personal);

                        // Only an unambiguous match is moved: the old group's count goes down
                        // before the row's gID changes.
                        if (userRows.Length == 1)
                        {
                            GroupInfo.UpdateChildCount(DataManager.Group, (int)userRows[0]["gID"], this.TreeGroupType, false);
                            userRows[0]["gID"] = e.DestID;

                            node = GetItemNode(userRows[0]);
                        }
                    }
                    #endregion
                    // Runs once for each source entry, after the source's old group count has been
                    // lowered.
                    GroupInfo.UpdateChildCount(DataManager.Group, e.DestID, this.TreeGroupType, true);

                    if (node != null)
                    {
                        if (node.HasParent)
                        {
                            var pnode = node.Parent;

                            var matchNodes = (object[])pnode.Nodes.ToArray();

                            foreach (TreeNode n in matchNodes)
                            {
                                if (string.Equals(n.IndexSortString, node.IndexSortString))
                                {
                                    pnode.Nodes.Remove(n);
                                }
                            }
                        }
                        else
                        {
                            node.TreeView.Nodes.Remove(node);
                        }


                        // Re-adding the node to the destination also runs the NodeAdded handler,
                        // whose HasButton check keeps the node's existing buttons.
                        destNode.Nodes.Add(node);
                    }
                }

                // Commits the pID, gID-count and child-count edits on the Group table, so they no
                // longer remain pending changes.
                DataManager.Group.AcceptChanges();

                // With NodeEventAborted set, the node is forced into a collapsed state. The final
                // expansion happens after the flag is cleared, so it runs as an ordinary
                // expansion.
                destNode.NodeEventAborted = true;

                if (!destNode.IsExpanded)
                {
                    destNode.IsExpanded = true;
                }

                destNode.IsExpanded = false;

                destNode.NodeEventAborted = false;
                destNode.IsExpanded = true;

                this.Refresh();

                // The selection is saved after the refresh, when the moved nodes sit in their new
                // places.
                this.SaveSelectedNodes();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Reloads the group of the first joined user, but only when the join succeeded and that
        /// group appears exactly once in the Group table.
        /// </summary>
        private void UserJoinCompleted(object sender, UserEventArgs e)
        {
            if (e.Success == false)
            {
                return;
            }

            UserInfo user = null;
            if (e.IsArray)
            {
                user = ((UserInfo[])e.Info)[0];
            }
            else
            {
                user = (UserInfo)e.Info;
            }

            if (user == null)
            {
                return;
            }

            DataRow[] rows = DataManager.Group.Find(user.GroupId);
            if (rows == null || rows.Length != 1)
            {
                return;
            }

            GetUserList(user.GroupId);
        }

        private void GroupJoinCompleted(object sender, GroupJoinEventArgs e)
        {
            // Results for other tree types, or for another root than the page's own, are ignored
            // (the buddy list and the contacts share a type, so both pages took each result).
            if (e.DestGroupType != this.TreeGroupType || !object.Equals(this.GroupRootValue, e.DestGroupId))
            {
                return;
            }

            // On success, any failed groups switch the caption to the failure text and add one
            // formatted line per failed group, built from its name and message. The destination
            // group's users are reloaded after the message box closes.
            if (e.Success)
            {
                string caption = GetStr("Sid.Frm_GJoin_Success");
                string message = string.Empty;
                if (e.JoinFailedGroups != null && e.JoinFailedGroups.Count > 0)
                {
                    string message2 = GetStr("Sid.Frm_GJoin_FailGroup") + "\r\n";

                    foreach (var d in e.JoinFailedGroups)
                    {
                        message += string.Format(message2, d.GroupName, d.FailedMessage);
                    }

                    caption = GetStr("Sid.Frm_GJoin_Fail");
                }

                XtraMessageBox.Show(string.Format("{0}\r\n\r\n{1}", caption, message));
                GetUserList(e.DestGroupId);
            }
            else
            {
                XtraMessageBox.Show(GetStr("Sid.Frm_GJoin_Error"));
            }
        }

        private void GroupAdd(object sender, ActionEventArgs e)
        {
            // e.Tag carries the parent group id as an int; the cast throws if it holds anything
            // else.
            int gId = (int)e.Tag;

            var gType = this.TreeGroupType;

            // Only MyChat and PersonalContacts trees get a dialog title. Other tree types open the
            // dialog with an empty title.
            string editTitle = string.Empty;
            if (gType == GroupType.MyChat)
            {
                editTitle = GetStr("Sid.Frm_Txt_MyChat");
            }
            else if (gType == GroupType.PersonalContacts)
            {
                editTitle = GetStr("Sid.Frm_Txt_PersonalContact");
            }

            frmGroupEdit frmGroupEdit = new frmGroupEdit(editTitle, EditMode.Insert);
            DialogResult dlgResult = frmGroupEdit.ShowDialog(this.FindForm());
            if (dlgResult == DialogResult.OK)
            {
                // The parent id becomes the top value once the add command has been sent.
                Command.GroupAdd(this, gId, frmGroupEdit.GroupName, this.TreeGroupType);
                this.GroupTopValue = gId;
            }

            e.Handled = true;
        }

        private void GroupModify(object sender, ActionEventArgs e)
        {
            int gId = GetCurrentGroupID();
            // Ids at or below the root cannot be edited. This covers the root itself and the -100
            // that means nothing is selected.
            if (gId <= (int)this.GroupRootValue)
            {
                e.Handled = true;
                return;
            }

            // The title is always the personal-contact text, and the dialog is filled with the
            // current group's name.
            frmGroupEdit frmGroupEdit = new frmGroupEdit(GetStr("Sid.Frm_Txt_PersonalContact"), EditMode.Update, GetCurrentGroupName());
            DialogResult dlgResult = frmGroupEdit.ShowDialog(this.FindForm());
            if (dlgResult == DialogResult.OK)
            {
                Command.GroupModify(this, gId, this.TreeGroupType, frmGroupEdit.GroupName);
            }

            e.Handled = true;
        }

        private void GroupDelete(object sender, ActionEventArgs e)
        {
            int[] groupIDs = GetCurrentGroupIDList();
            string groupName = GetCurrentGroupName();
            // With several groups the localized over-count text is appended with count minus one.
            if (groupIDs.Length > 1)
            {
                groupName += string.Format(GetStr("Sid.Frm_Txt_GroupOverCount"), groupIDs.Length - 1);
            }

            // An OK/Cancel prompt with Cancel as the default button, so pressing Enter straight
            // away deletes nothing.
            DialogResult dlgResult = XtraMessageBox.Show(
                                              this.FindForm(),
                                              string.Format(GetStr("Sid.Frm_Contact_GroupDelete_Confirm"), groupName),
                                              GetStr("Sid.Frm_Contact_GroupDelete"),
                                              MessageBoxButtons.OKCancel,
                                              MessageBoxIcon.Question,
                                              MessageBoxDefaultButton.Button2);
            if (dlgResult == DialogResult.OK)
            {
                Command.GroupDelete(this, this.TreeGroupType, groupIDs);
                base.SelectedNodes.Clear();
                base.SaveSelectedNodes();
            }

            e.Handled = true;
        }

        /// <summary>
        /// 현재 그룹명을 가져옵니다.
        /// </summary>
        /// <returns>반환할 그룹명</returns>
        private string GetCurrentGroupName()
        {
            // A SelectedIndex of -1 means nothing is selected, which gives an empty name. For a
            // selected item the name comes from its parent group; a top-level item reads "gNM"
            // from its own row.
            string groupName = string.Empty;
            if (base.SelectedIndex != -1)
            {
                TreeNode node = base.SelectedNode;
                if (node.NodeType != TreeNodeType.Group && node.HasParent)
                {
                    node = node.Parent;
                }

                if (node == null)
                {
                    return string.Empty;
                }

                DataRow row = node.RefDataRow;
                groupName = row != null ? GetGroupName(row) : string.Empty;
            }
            return groupName;
        }

        /// <summary>
        /// 현재 그룹 ID를 가져옵니다.
        /// </summary>
        /// <returns>반환할 그룹 ID</returns>
        private int GetCurrentGroupID()
        {
            // -100 means no selection or no row. A readable row gives its "gID", and GetGroupID is
            // asked to fall back to -1 when it cannot read that column.
            int groupID = -100;
            if (base.SelectedIndex != -1)
            {
                DataRow row = base.SelectedNode.RefDataRow;
                groupID = row != null ? GetGroupID(row) : -100;
            }
            return groupID;
        }

        /// <summary>
        /// 현재 그룹 ID리스트를 가져옵니다.
        /// </summary>
        /// <returns>반환할 배열 그룹 ID</returns>
        private int[] GetCurrentGroupIDList()
        {
            // Collects "gID" from the selected group nodes and drops the -100 marker. The order
            // follows SelectedNodes.
            List<int> idList = new List<int>();

            foreach (TreeNode node in base.SelectedNodes)
            {
                if (node != null && node.NodeType == TreeNodeType.Group)
                {
                    DataRow row = node.RefDataRow;
                    int groupID = row != null ? GetGroupID(row) : -100;

                    if (groupID != -100)
                    {
                        idList.Add(groupID);
                    }
                }
            }

            return idList.ToArray();
        }

        /// <summary>
        /// 현재 사용자 ID리스트를 가져옵니다.
        /// </summary>
        /// <returns>반환할 배열 사용자 ID</returns>
        private string[] GetCurrentUserIDList()
        {
            // One selected node returns a one-element array holding GetCurrentUserID's result,
            // which may be empty. Several selected nodes return the non-empty "uID" of each
            // selected item.
            List<string> idList = new List<string>();

            if (base.SelectedNodes.Count == 1)
            {
                var item = GetCurrentUserID();

                return new[] { item };
            }
            else
            {
                foreach (TreeNode node in base.SelectedNodes)
                {
                    if (node != null && node.NodeType == TreeNodeType.Item)
                    {
                        DataRow row = node.RefDataRow;
                        string userID = row != null ? GetUserID(row) : string.Empty;

                        if (!string.IsNullOrEmpty(userID))
                        {
                            idList.Add(userID);
                        }
                    }
                }

                return idList.ToArray();
            }
        }

        /// <summary>
        /// 현재 사용자 ID 값을 가져옵니다.
        /// </summary>
        /// <returns>반환할 배열 사용자 ID</returns>
        private string GetCurrentUserID()
        {
            // With nothing selected, or no row, the result is an empty string.
            string userID = string.Empty;
            if (base.SelectedIndex != -1)
            {
                DataRow row = base.SelectedNode.RefDataRow;
                userID = row != null ? GetUserID(row) : string.Empty;
            }

            return userID;
        }

        /// <summary>
        /// 현재 사용자명 값을 가져옵니다.
        /// </summary>
        /// <returns>반환할 배열 사용자명</returns>
        private string GetCurrentUserName()
        {
            // With nothing selected, or no row, the result is an empty string.
            string userName = string.Empty;
            if (base.SelectedIndex != -1)
            {
                DataRow row = base.SelectedNode.RefDataRow;
                userName = row != null ? GetUserName(row) : string.Empty;
            }

            return userName;
        }

        /// <summary>
        /// 지정한 열의 그룹명을 가져옵니다.
        /// </summary>
        /// <param name="row">그룹 정보를 가지고 있는 열 인스턴스</param>
        /// <returns>반환할 그룹명</returns>
        protected static string GetGroupName(DataRow row)
        {
            // These static helpers read one column each through DataRowUtils: "gNM", "gID", "uID"
            // and "uNM".
            return DataRowUtils.GetString(row, "gNM");
        }

        /// <summary>
        /// 지정한 열의 그룹ID를 가져옵니다.
        /// </summary>
        /// <param name="row">그룹 정보를 가지고 있는 열 인스턴스</param>
        /// <returns>반환할 그룹 ID</returns>
        protected static int GetGroupID(DataRow row)
        {
            return DataRowUtils.GetInt32(row, "gID", -1);
        }

        /// <summary>
        /// 지정한 열의 사용자 ID를 가져옵니다.
        /// </summary>
        /// <param name="row">사용자 정보를 가지고 있는 열 인스턴스</param>
        /// <returns>사용자 ID</returns>
        protected static string GetUserID(DataRow row)
        {
            return DataRowUtils.GetString(row, "uID");
        }

        /// <summary>
        /// 지정한 열의 사용자명을 가져옵니다.
        /// </summary>
        /// <param name="row">사용자 정보를 가지고 있는 열 인스턴스</param>
        /// <returns>반환할 그룹 ID</returns>
        protected static string GetUserName(DataRow row)
        {
            return DataRowUtils.GetString(row, "uNM");
        }

        /// <summary>
        /// 트리구조를 저장하는 용도의 구조체
        /// </summary>
        private class ExpendedNodeInfo
        {
            /// <summary>
            /// The format has a single placeholder filled with the user's ID, so the file is named
            /// like ExpendedNodes_&lt;id&gt;.xml under CoreUtils.RootPath.
            /// </summary>
            private const string _fileNameFmt = "ExpendedNodes_{0}.xml";

            /// <summary>
            /// The file holds a root element, then ExpnNodes, then an optional sNode with the
            /// selected node's type and id, then nested node elements with depth and gId
            /// attributes.
            /// </summary>
            private const string TOP_TAG = "ExpnNodes";
            private const string SUB_TAG = "node";
            private const string SELECTED_TAG = "sNode";

            /// <summary>
            /// Shadow nodes whose Name is a group id as text; they are not the nodes shown in the
            /// tree. Loading replaces the whole collection.
            /// </summary>
            public TreeNodeCollection ExpendedNodes { get; private set; }
            public TreeNode SelectedNode { get; set; }
            public GroupType ExpendedGroupType { get; set; }

            /// <summary>
            /// 파일 이름을 가져옵니다.
            /// </summary>
            /// <value>The FileName</value>
            public string FileName
            {
                get
                {
                    return string.Format(_fileNameFmt, MyInfo.Instance.ID, this.ExpendedGroupType);
                }
            }

            private string FullFileName
            {
                get
                {
                    return CoreUtils.RootPath + "\\" + this.FileName;
                }
            }

            /// <summary>
            /// -1 means no restore is pending. Loading sets it to the last gId read from the file.
            /// It goes back to -1 when the restore thread finishes or when that group is expanded.
            /// </summary>
            public int LastExpendedGroupId = -1;

            /// <summary>
            /// 트리구조를 저장하는 용도의 구조체
            /// </summary>
            public ExpendedNodeInfo()
            {
                // The collection starts empty, so the restore has nothing to walk before a file is
                // loaded.
                this.ExpendedNodes = new TreeNodeCollection();
            }

            /// <summary>
            /// 트리구조를 저장하는 용도의 구조체를 초기화합니다.
            /// </summary>
            /// <param name="groupType">트리 그룹 유형</param>
            public ExpendedNodeInfo(GroupType groupType)
                : this()
            {
                this.ExpendedGroupType = groupType;
            }

            /// <summary>
            /// Returns quietly when there is no file. Otherwise it builds the saved groups under a
            /// throwaway root node and then takes that root's children as ExpendedNodes.
            /// </summary>
            internal void LoadExpendedNode()
            {
                TreeNode treeNode = new TreeNode();
                if (!File.Exists(this.FullFileName))
                {
                    return;
                }

                FileInfo fileInfo = new FileInfo(this.FullFileName);

                try
                {
                    using (FileStream realStream = fileInfo.OpenRead())
                    {
                        XmlReaderSettings readerSettings = new XmlReaderSettings() { IgnoreComments = true, IgnoreWhitespace = true };
                        using (XmlReader reader = XmlReader.Create(realStream, readerSettings))
                        {
                            try
                            {
                                reader.MoveToContent();

                                // Moves forward to each non-empty ExpnNodes element and hands the
                                // reader to ReadExpendedNodeXml, which consumes the element's
                                // content.
                                while (reader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
                                    {
                                        if (reader.Name == TOP_TAG)
                                        {
                                            this.ReadExpendedNodeXml(reader, treeNode, 0);
                                        }
                                    }
                                }
                            }
                            catch (XmlException xe)
                            {
                                LogUtil.DLog.ERROR(string.Format("{0} XMLException #2: {1}", "MainTreePage.LoadExpendedNode", xe));
                            }
                            catch (Exception ex)
                            {
                                LogUtil.DLog.ERROR(string.Format("{0} Exception #2: {1}", "MainTreePage.LoadExpendedNode", ex));
                            }

                        }
                    }

                    // This runs even when the inner catch logged a parse error, so a partly read
                    // file still restores the groups read before the error.
                    this.ExpendedNodes = treeNode.Nodes;
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR(string.Format("{0} Exception #1: {1}", "MainTreePage.LoadExpendedNode", ex));
                }
            }

            /// <summary>
            /// Reads node and sNode elements until it reaches ExpnNodes or root again. A node with
            /// the same depth becomes a sibling at this level; a deeper node goes under the last
            /// sibling, and reading continues there. A shallower node ends this level.
            /// </summary>
            private void ReadExpendedNodeXml(XmlReader reader, TreeNode node, int curDepth)
            {
                if (node == null)
                {
                    return;
                }

                do
                {
                    reader.Read();

                    if (string.Equals(reader.Name, SUB_TAG))
                    {
                        // 하위 그룹 ID 정보 가져오기
                        try
                        {
                            string grpID = reader.GetAttribute("gId");
                            int depth;
                            string depthAttr = reader.GetAttribute("depth");

                            if (!string.IsNullOrEmpty(grpID))
                            {
                                // Each gId that is read overwrites the pending id, so after the
                                // whole file it holds the last group written.
                                this.LastExpendedGroupId = int.Parse(grpID);
                            }

                            if (!string.IsNullOrEmpty(depthAttr))
                            {
                                depth = int.Parse(depthAttr);

                                TreeNode nextNode = new TreeNode(TreeNodeType.None, grpID);

                                // Example: depth 0 gId 5 followed by depth 1 gId 8 gives shadow
                                // node "5" with child "8".
                                if (depth == curDepth)
                                {
                                    node.Nodes.Add(nextNode);
                                }
                                else if (depth > curDepth)
                                {
                                    node.Nodes[node.Nodes.Count - 1].Nodes.Add(nextNode);
                                    ReadExpendedNodeXml(reader, node.Nodes[node.Nodes.Count - 1], curDepth++);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.DLog.ERROR("{0} Exception : {1}", "MainTreePage.ExpendedNodeInfo.ReadExpendedNodeXml", ex.StackTrace.ToString());
                        }
                    }
                    else if (string.Equals(reader.Name, SELECTED_TAG))
                    {
                        // 선택된 것 찾기.
                        try
                        {
                            // The selected node is restored as a shadow node of the parsed type.
                            // Both attributes must be present, and a type name that Enum.Parse
                            // rejects is logged.
                            string nodeId = reader.GetAttribute("id");
                            string grpNodeType = reader.GetAttribute("nodeTy");

                            if (!string.IsNullOrEmpty(nodeId) && !string.IsNullOrEmpty(grpNodeType))
                            {
                                TreeNodeType nodeType = (TreeNodeType)Enum.Parse(typeof(TreeNodeType), grpNodeType);
                                this.SelectedNode = new TreeNode(nodeType, nodeId);
                            }
                        }
                        catch (Exception ex)
                        {
                            LogUtil.DLog.ERROR(string.Format("{0} Exception: {1}", "MainTreePage.ExpendedNodeInfo.ReadExpendedNodeXml", ex));
                        }
                    }
                }
                while (reader.Name != TOP_TAG && reader.Name != "root");
            }

            /// <summary>
            /// Returns without writing when MyDocumentPath is empty. Otherwise it deletes any old
            /// file, makes sure the folder exists and writes the whole file again.
            /// </summary>
            internal void SaveExpendedNodes(TreeNode selectedNode, TreeNodeCollection expendedNodes)
            {
                if (string.IsNullOrEmpty(CoreUtils.MyDocumentPath))
                {
                    return;
                }

                FileInfo fileInfo = new FileInfo(this.FullFileName);
                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                }

                if (!Directory.Exists(fileInfo.DirectoryName))
                {
                    Directory.CreateDirectory(fileInfo.DirectoryName);
                }

                FileStream fileStream = fileInfo.Create();
                XmlWriterSettings writerSettings = new XmlWriterSettings() { Encoding = Encoding.UTF8, Indent = true, IndentChars = "    ", ConformanceLevel = ConformanceLevel.Auto };
                XmlWriter writer = XmlWriter.Create(fileStream, writerSettings);
                try
                {
                    writer.WriteStartElement("root");

                    writer.WriteStartElement(TOP_TAG);

                    // The selected node's id comes from "uID" for an item and from "gID" for a
                    // group. Any exception while writing it is swallowed, so the expanded groups
                    // are still saved.
                    if (selectedNode != null)
                    {
                        try
                        {
                            writer.WriteStartElement(SELECTED_TAG);
                            writer.WriteAttributeString("nodeTy", selectedNode.NodeType.ToString());
                            if (selectedNode.NodeType == TreeNodeType.Item)
                            {
                                writer.WriteAttributeString("id", selectedNode.RefDataRow["uID"].ToString());
                            }
                            else if (selectedNode.NodeType == TreeNodeType.Group)
                            {
                                writer.WriteAttributeString("id", selectedNode.RefDataRow["gID"].ToString());
                            }
                            writer.WriteEndElement();
                        }
                        catch { }
                    }

                    // Only expanded top-level groups start a branch. Inside a branch,
                    // WriteExpendedNode writes descendant groups whether or not they are expanded.
                    foreach (TreeNode vNode in expendedNodes)
                    {
                        if (vNode.NodeType == TreeNodeType.Group && vNode.IsExpanded)
                        {
                            this.WriteExpendedNode(writer, vNode, 0);
                            writer.Flush();
                        }
                    }

                    // Closes ExpnNodes and then root, matching the two start elements above.
                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    try
                    {
                        writer.Close();
                        fileStream.Close();
                        fileStream.Dispose();
                    }
                    catch (Exception e)
                    {
                        LogUtil.DLog.ERROR(string.Format("{0} Exception #1: {1}", "FloatingInfoCollection.WriteXml", e));
                    }
                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
                }
            }

            /// <summary>
            /// Skips non-group nodes and groups whose "gID" reads below zero, together with their
            /// subtrees. The depth increases by one per level, so group 5 with child group 8 is
            /// written as a depth 0 element containing a depth 1 element.
            /// </summary>
            private void WriteExpendedNode(XmlWriter writer, TreeNode node, int curDept)
            {
                if (node == null || node.NodeType != TreeNodeType.Group)
                {
                    return;
                }

                int gID = DataRowUtils.GetInt32(node.RefDataRow, "gID", -1);

                if (gID < 0)
                {
                    return;
                }

                writer.WriteStartElement(SUB_TAG);
                writer.WriteAttributeString("depth", curDept.ToString());
                writer.WriteAttributeString("gId", gID.ToString());

                // Descends only when the node has group children. Item children are visited too,
                // but the type check at the top skips them.
                if (node.HasGroupChild)
                {
                    curDept++;
                    foreach (TreeNode vNode in node.Nodes)
                    {
                        this.WriteExpendedNode(writer, vNode, curDept);
                    }
                }

                writer.WriteEndElement();
            }
        }
    }
}
