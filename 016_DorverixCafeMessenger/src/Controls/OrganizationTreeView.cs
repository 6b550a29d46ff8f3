using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Data;
using Dorverix.Windows.Forms;

using TreeNode = Dorverix.Windows.Forms.TreeNode;

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// 조직도 트리뷰입니다.
    /// The organisation chart and buddy list on SmartTreeView: groups (gID, parent pID) and users
    /// (uID, in group gID) of DataManager's tables, drawn with folder and presence images in the
    /// tree style, with node buttons on the hovered user row, the hover card events, and node
    /// moves by drag and drop sent to the server.
    /// </summary>
    internal class OrganizationTreeView : SmartTreeView
    {
        /// <summary>
        /// How long the pointer rests on a user before the hover card is asked for.
        /// </summary>
        private const int ToolTipDelay = 700;

        private readonly List<SkinInNodeButton> _nodeButtons = new List<SkinInNodeButton>();
        private readonly List<SkinInNodeButton> _shownButtons = new List<SkinInNodeButton>();
        private readonly List<SkinInNodeButton> _paintButtons = new List<SkinInNodeButton>();
        private readonly Timer _toolTipTimer = new Timer();
        private DecoTreeInfoCollection _style;
        private TreeNode _hoverNode;
        private bool _toolTipShown;
        private bool _isInitialized;

        /// <summary>
        /// 사용자 위에 마우스가 머물면 발생합니다.
        /// </summary>
        public event EventHandler<UserInfoEventArgs> ShowToolTipForm;

        /// <summary>
        /// 마우스가 사용자를 벗어나면 발생합니다.
        /// </summary>
        public event EventHandler HideToolTipForm;

        public OrganizationTreeView()
        {
            _toolTipTimer.Interval = ToolTipDelay;
            _toolTipTimer.Tick += ToolTipTimerTick;
            SelectedIndexChanged += SyncSingleSelection;
        }

        /// <summary>
        /// Without multi-select the selected node is the one entry of SelectedNodes, which the
        /// pages read for the selected users (context menu, Enter, node buttons).
        /// </summary>
        private void SyncSingleSelection(object sender, EventArgs e)
        {
            if (MultiSelect)
                return;

            SelectedNodes.Clear();
            if (SelectedNode != null)
                SelectedNodes.Add(SelectedNode);
        }

        #region Properties
        /// <summary>
        /// 노드를 끌어서 다른 그룹으로 옮길 수 있는지 여부입니다.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowNodeMove { get; set; }

        /// <summary>
        /// 노드를 끌어서 순서를 바꿀 수 있는지 여부입니다.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowNodeSortMove { get; set; }

        /// <summary>
        /// 그룹 이름 뒤에 소속 인원수를 표시할지 여부입니다.
        /// </summary>
        [DefaultValue(false)]
        public bool IsDisplayClientCount { get; set; }

        /// <summary>
        /// True keeps the style set through Style; the user's tree style changes are not followed.
        /// </summary>
        [DefaultValue(false)]
        public bool IgnoreStyleChangedEvent { get; set; }

        /// <summary>
        /// The template buttons that each user node gets a copy of.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<SkinInNodeButton> NodeButtons
        {
            get { return _nodeButtons; }
        }

        /// <summary>
        /// 트리 꾸미기 스타일입니다. Null draws with the tree's own designs.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DecoTreeInfoCollection Style
        {
            get { return _style; }
            set
            {
                _style = value;
                Invalidate();
            }
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Binds the tree to the organisation tables' columns: a group is keyed by gID under its
        /// parent pID, a user hangs under its gID, both sorted by seq and name. Text and images are
        /// drawn by this class, so callers' MeasureNode handlers are used for the text width.
        /// </summary>
        public void Initialize()
        {
            GroupKey = GroupTable.COL_GROUP_ID;
            GroupReferenceKey = GroupTable.COL_PARENT_ID;
            GroupValueMember = GroupTable.COL_GROUP_ID;
            GroupDisplayMembers.Fields.Clear();
            GroupDisplayMembers.Fields.Add(GroupTable.COL_GROUP_NM);
            GroupSortOrders.Clear();
            GroupSortOrders.Add(new TreeNodeSort(GroupTable.COL_SEQ, SortOrder.Ascending));
            GroupSortOrders.Add(new TreeNodeSort(GroupTable.COL_GROUP_NM, SortOrder.Ascending));
            GroupFilter = string.Empty;

            ItemKey = UserTable.COL_USER_ID;
            ItemValueMember = UserTable.COL_USER_ID;
            ItemGroupKey = new string[] { UserTable.COL_GROUP_ID };
            ItemDisplayMembers.Fields.Clear();
            ItemDisplayMembers.Fields.Add(UserTable.COL_USER_NM);
            ItemSortOrders.Clear();
            ItemSortOrders.Add(new TreeNodeSort(UserTable.COL_SEQ, SortOrder.Ascending));
            ItemSortOrders.Add(new TreeNodeSort(UserTable.COL_USER_NM, SortOrder.Ascending));
            ItemFilter = string.Empty;

            OwnerDrawText = true;
            int iconSize = UIUtils.GetIconSize();
            ImageList = new ImageList() { ImageSize = new Size(iconSize, iconSize) };
            ItemHeight = Math.Max(ItemHeight, iconSize + 4);

            if (!_isInitialized && !DesignMode)
            {
                ClientUtils.TreeStyleChanged += TreeStyleChanged;
            }
            if (!IgnoreStyleChangedEvent)
            {
                _style = ClientUtils.TreeStyle;
            }
            _isInitialized = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClientUtils.TreeStyleChanged -= TreeStyleChanged;
                _toolTipTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void TreeStyleChanged(object sender, EventArgs e)
        {
            if (IgnoreStyleChangedEvent)
                return;

            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(TreeStyleChanged), sender, e);
                return;
            }
            Style = ClientUtils.TreeStyle;
        }
        #endregion

        #region Node text
        /// <summary>
        /// 노드에 표시되는 문자열을 가져옵니다.
        /// </summary>
        public string GetNodeText(TreeNode node)
        {
            if (node == null)
                return string.Empty;

            if (!DataRowUtils.DataRowIsActive(node.RefDataRow))
                return node.Name;

            if (node.NodeType == TreeNodeType.Group)
                return GetGroupNodeName(node.RefDataRow, IsDisplayClientCount);

            return GetItemNodeName(node.RefDataRow);
        }

        /// <summary>
        /// The user as the chosen display type (name, name and position...), or the name alone
        /// when that gives nothing; the alias I gave the user stands in for the name.
        /// </summary>
        public string GetItemNodeName(DataRow row)
        {
            if (!DataRowUtils.DataRowIsActive(row))
                return string.Empty;

            string name = row.GetString(UserTable.COL_USER_NM);
            string text = ClientUtils.GetUserDisplayString(row);
            if (string.IsNullOrEmpty(text))
                text = name;

            string originId = UserTable.GetOriginUserId(row);
            string alias = string.IsNullOrEmpty(originId) ? null : DataManager.GetAlias(originId);
            if (!string.IsNullOrEmpty(alias))
                text = string.IsNullOrEmpty(name) || !text.Contains(name) ? alias : text.Replace(name, alias);
            return text;
        }

        /// <summary>
        /// The group name, followed by its member count in brackets when asked for and known.
        /// </summary>
        public string GetGroupNodeName(DataRow row, bool withCount)
        {
            if (!DataRowUtils.DataRowIsActive(row))
                return string.Empty;

            string name = row.GetString(GroupTable.COL_GROUP_NM);
            int count = row.GetInt32(GroupTable.COL_CHILD_CNT, 0);
            if (withCount && count > 0)
                return string.Format("{0} ({1})", name, count);
            return name;
        }
        #endregion

        #region Node buttons
        /// <summary>
        /// A button shows on a node of its type whose row is still in the table; pages narrow it.
        /// </summary>
        protected virtual bool GetButtonVisible(SkinInNodeButton button, TreeNode node)
        {
            if (button == null || node == null)
                return false;

            if (button.AvailableNodeType != TreeNodeType.UnKnown && button.AvailableNodeType != node.NodeType)
                return false;

            return DataRowUtils.DataRowIsActive(node.RefDataRow);
        }

        /// <summary>
        /// Hands the button's action to the handlers, with the node's user as its tag.
        /// </summary>
        protected virtual void OnNodeButtonClick(SkinInNodeButton button, TreeNode node)
        {
            if (button == null || node == null || node.NodeType != TreeNodeType.Item || string.IsNullOrEmpty(button.ActionName))
                return;

            UxBarItem item = new UxBarItem("control", button.Name, button.ActionName);
            ActionManager.ActionProc(this, new ActionEventArgs(this, this, item, new UserInfo[] { new UserInfo(node.RefDataRow) }));
        }
        #endregion

        #region Drawing
        protected override void OnPaintCanvas(PaintEventArgs e)
        {
            _paintButtons.Clear();
            base.OnPaintCanvas(e);

            // Buttons of rows that are no longer drawn (scrolled away, no longer hovered) stop
            // taking clicks.
            foreach (SkinInNodeButton button in _shownButtons)
            {
                if (!_paintButtons.Contains(button))
                    button.Visible = false;
            }
            _shownButtons.Clear();
            _shownButtons.AddRange(_paintButtons);
        }

        protected override void OnDrawNode(SmartDrawNodeEventArgs e)
        {
            base.OnDrawNode(e);
            DrawNodeButtons(e);
        }

        /// <summary>
        /// The hovered or selected row shows its buttons at its right end, from right to left.
        /// </summary>
        private void DrawNodeButtons(SmartDrawNodeEventArgs e)
        {
            if (e.Node.Buttons.Count == 0)
                return;

            bool active = (e.State & (TreeNodeStates.Hot | TreeNodeStates.Selected)) != 0;
            int right = e.Bounds.Right - 2;
            foreach (SkinInNodeButton button in e.Node.Buttons)
            {
                if (!active || !GetButtonVisible(button, e.Node))
                {
                    button.Visible = false;
                    continue;
                }

                Size size = button.Size.IsEmpty ? new Size(UIUtils.GetIconSize(), UIUtils.GetIconSize()) : button.Size;
                right -= size.Width + button.Margin.Right;
                button.Bounds = new Rectangle(right, e.Bounds.Y + (e.Bounds.Height - size.Height) / 2, size.Width, size.Height);
                button.Visible = true;
                right -= button.Margin.Left;
                _paintButtons.Add(button);

                if (button.FaceImage != null)
                {
                    e.Graphics.DrawImage(button.FaceImage, button.Bounds);
                }
            }
        }

        /// <summary>
        /// Text in the tree style's font and colour for the node's kind and state, else in the
        /// row design's.
        /// </summary>
        protected override void OnDrawText(SmartDrawNodeEventArgs e)
        {
            Font font = e.Design.Font;
            Color foreColor = e.Design.ForeColor;

            DecoTreeInfo info = GetStyleInfo(e.Node.NodeType, e.State);
            if (info != null)
            {
                if (info.Font != null)
                    font = info.Font;
                foreColor = info.ForeColor;
            }

            Rectangle bounds = e.TextBounds;
            using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
            using (SolidBrush brush = new SolidBrush(foreColor))
            {
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                e.Graphics.DrawString(GetNodeText(e.Node), font ?? Font, brush, bounds, sf);
            }
        }

        private DecoTreeInfo GetStyleInfo(TreeNodeType nodeType, TreeNodeStates state)
        {
            if (_style == null)
                return null;

            TreeNodeStates styleState = TreeNodeStates.Default;
            if ((state & TreeNodeStates.Selected) == TreeNodeStates.Selected)
            {
                styleState = (state & TreeNodeStates.Focused) == TreeNodeStates.Focused
                    ? TreeNodeStates.Focused | TreeNodeStates.Selected
                    : TreeNodeStates.Selected;
            }
            return _style.Find(DecoTreeInfo.ConvertID(nodeType, styleState));
        }

        /// <summary>
        /// Groups get a folder image (its kind set by OnGetGroupImageIndex into Tag), users the
        /// image of their presence and phone state.
        /// </summary>
        protected override void OnDrawImage(SmartDrawNodeImageEventArgs e)
        {
            e.Handled = true;
            if (!DataRowUtils.DataRowIsActive(e.Node.RefDataRow))
                return;

            if (e.Node.NodeType == TreeNodeType.Group)
            {
                OnGetGroupImageIndex(e);
                if (!(e.Tag is FolderStatus))
                    return;

                using (Image img = ImagePaint.GetFolderStatusImage((FolderStatus)e.Tag))
                {
                    if (img != null)
                        e.Graphics.DrawImage(img, e.Bounds);
                }
                return;
            }

            StatusValue status = DataManager.GetStatusValue(UserTable.GetOriginUserId(e.Node.RefDataRow));
            ImagePaint.DrawStatusImage(e.Graphics, e.Bounds, status.Status, status.PhoneStatus);
        }

        /// <summary>
        /// Sets e.Tag to the group's folder: open or closed, empty when it has no members.
        /// </summary>
        protected virtual void OnGetGroupImageIndex(SmartDrawNodeImageEventArgs e)
        {
            if (e.Node.HasChild || e.Node.RefDataRow.GetInt32(GroupTable.COL_CHILD_CNT, 0) > 0)
                e.Tag = e.Node.IsExpanded ? FolderStatus.Open : FolderStatus.Close;
            else
                e.Tag = FolderStatus.Empty;
        }
        #endregion

        #region Hover card
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button != MouseButtons.None)
                return;

            SmartTreeViewHitTestInfo info = NodeHitTest(e.Location);
            TreeNode node = (info != null && info.Node != null && info.Node.NodeType == TreeNodeType.Item) ? info.Node : null;
            if (node == _hoverNode)
                return;

            _hoverNode = node;
            HideHoverCard();
            if (node != null)
                _toolTipTimer.Start();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (!ClientRectangle.Contains(PointToClient(Cursor.Position)))
            {
                _hoverNode = null;
                HideHoverCard();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            HideHoverCard();
            base.OnMouseDown(e);
        }

        private void ToolTipTimerTick(object sender, EventArgs e)
        {
            _toolTipTimer.Stop();
            if (_hoverNode == null || !DataRowUtils.DataRowIsActive(_hoverNode.RefDataRow))
                return;

            _toolTipShown = true;
            if (ShowToolTipForm != null)
                ShowToolTipForm(this, new UserInfoEventArgs(new UserInfo(_hoverNode.RefDataRow)));
        }

        private void HideHoverCard()
        {
            _toolTipTimer.Stop();
            if (!_toolTipShown)
                return;

            _toolTipShown = false;
            if (HideToolTipForm != null)
                HideToolTipForm(this, EventArgs.Empty);
        }
        #endregion

        #region Node move
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);

            TreeNode[] nodes = GetDraggedNodes(drgevent.Data);
            if (nodes == null)
                return;

            TreeNode target = GetDropGroup(drgevent);
            drgevent.Effect = (target != null && CanMove(nodes, target)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        /// <summary>
        /// Nodes of this tree dropped on a group (or on a user, meaning its group) move there: the
        /// server is asked, and its reply updates the tables.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);

            TreeNode[] nodes = GetDraggedNodes(drgevent.Data);
            if (nodes == null)
                return;

            TreeNode target = GetDropGroup(drgevent);
            if (target == null || !CanMove(nodes, target))
                return;

            SystemLoader.CafeCommand.UserMove(this, new TreeNodeMoveEventArgs(target, nodes));
        }

        private TreeNode[] GetDraggedNodes(IDataObject data)
        {
            if (!AllowNodeMove)
                return null;

            TreeNode[] nodes = null;
            if (data.GetDataPresent(typeof(TreeNode[])))
                nodes = data.GetData(typeof(TreeNode[])) as TreeNode[];
            else if (data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode node = data.GetData(typeof(TreeNode)) as TreeNode;
                if (node != null)
                    nodes = new TreeNode[] { node };
            }

            if (nodes == null || nodes.Length == 0)
                return null;

            // Only this tree's own nodes are moved; nodes from another page are copied by its
            // handlers.
            foreach (TreeNode node in nodes)
            {
                if (node == null || node.TreeView != this)
                    return null;
            }
            return nodes;
        }

        private TreeNode GetDropGroup(DragEventArgs drgevent)
        {
            Point pt = PointToClient(new Point(drgevent.X, drgevent.Y));
            SmartTreeViewHitTestInfo info = NodeHitTest(pt.X, pt.Y);
            if (info == null || info.Node == null)
                return null;

            TreeNode node = info.Node;
            if (node.NodeType == TreeNodeType.Item)
                node = node.Parent;
            return node;
        }

        /// <summary>
        /// A node is not moved into its own group, into itself or below itself.
        /// </summary>
        private static bool CanMove(TreeNode[] nodes, TreeNode target)
        {
            if (target == null || !DataRowUtils.DataRowIsActive(target.RefDataRow))
                return false;

            foreach (TreeNode node in nodes)
            {
                if (node.Parent == target)
                    return false;

                for (TreeNode parent = target; parent != null; parent = parent.Parent)
                {
                    if (parent == node)
                        return false;
                }
            }
            return true;
        }
        #endregion
    }
}
