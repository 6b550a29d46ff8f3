/*
 * Shows bookmarks as an owner-drawn tree of groups and URL entries, where each node's Tag holds a
 * BookMarkInfo and its Name holds that bookmark's ID, so every lookup goes through Nodes.Find by
 * ID. The add, modify, delete and move methods marshal onto the UI thread, pick group icons and
 * finish by routing selection through SelectNode, and add, delete and move also keep the parent
 * group's BookMarkInfo.List in step for nested nodes. Dragging runs ItemDrag, then DragOver, which
 * records TargetNode, DragNode and TargetDragType and sets IsDragging so OnDrawNode paints a drop
 * guide line, then DragDrop, which turns that state into a parent ID and index and raises
 * NodeMoveCompleted without moving any node itself.
 */
namespace Dorverix.CafeMessenger
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class BookMarkTreeView : TreeView
    {
        /// <summary>
        /// Keys into TreeImageList for the three group states and for URL nodes that have no
        /// favicon; favicons themselves are stored under the bookmark ID.
        /// </summary>
        public const string IMG_KEY_GROUP_EMPTY = "GROUP_EMPTY";
        public const string IMG_KEY_GROUP_CLOSE = "GROUP_CLOSE";
        public const string IMG_KEY_GROUP_OPEN = "GROUP_OPEN";
        public const string IMG_KEY_EMPTY = "EMPTY";
        /// <summary>
        /// Drag state written by DragOver and read by OnDrawNode and the drop handler; _selectNode
        /// mirrors the selection that SelectNode last announced.
        /// </summary>
        DragType _targetDragType;
        TreeNode _targetNode,
                 _selectNode;
        public ImageList TreeImageList = new ImageList();
        /// <summary>
        /// Invalidates only when the value really changes, because DragOver sets it on every mouse
        /// move and an unconditional repaint would redraw the whole tree each time.
        /// </summary>
        public TreeNode TargetNode
        {
            get
            {
                return _targetNode;
            }
            set
            {
                if (_targetNode == value)
                {
                    return;
                }
                _targetNode = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Null when there is no target node or its Tag is not a BookMarkInfo, so callers must
        /// check before reading Type or ID.
        /// </summary>
        public BookMarkInfo TargetNodeInfo
        {
            get
            {
                if (_targetNode == null)
                {
                    return null;
                }

                var bookMarkInfo = _targetNode.Tag as BookMarkInfo;
                if (bookMarkInfo == null)
                {
                    return null;
                }

                return bookMarkInfo;
            }
        }

        public BookMarkInfo DragNodeInfo
        {
            get
            {
                if (DragNode == null)
                {
                    return null;
                }

                var bookMarkInfo = DragNode.Tag as BookMarkInfo;
                if (bookMarkInfo == null)
                {
                    return null;
                }

                return bookMarkInfo;
            }
        }

        /// <summary>
        /// Like TargetNode, only a real change triggers a repaint of the drop guide line.
        /// </summary>
        public DragType TargetDragType
        {
            get
            {
                return _targetDragType;
            }
            set
            {
                if (_targetDragType == value)
                {
                    return;
                }
                _targetDragType = value;
                this.Invalidate();
            }
        }

        public bool IsDragging { get; set; }


        /// <summary>
        /// The bottom-most visible node: starts at the last root node and keeps descending into the
        /// last child while the node is expanded and has children, e.g. an expanded last group
        /// whose last child is collapsed yields that child. OnDrawNode uses its bottom edge for the
        /// "drop at end of root" line.
        /// </summary>
        public TreeNode RootLastNode
        {
            get
            {
                if (Nodes.Count == 0)
                {
                    return null;
                }

                var node = Nodes[Nodes.Count - 1];

                while (node.IsExpanded && node.Nodes.Count != 0)
                {
                    node = node.Nodes[node.Nodes.Count - 1];
                }

                return node;
            }
        }

        [DefaultValue(true)]
        public bool CheckServerNodeMove { get; set; }

        public event EventHandler<NodeMoveEventArg> NodeMoveCompleted;

        /// <summary>
        /// Setting also moves the control's SelectedNode and raises SelectNodeChanged; the
        /// AfterSelect and MouseDown handlers route user selection back through this setter so
        /// listeners see both code and user changes.
        /// </summary>
        public TreeNode SelectNode
        {
            get { return _selectNode; }
            set
            {
                _selectNode = value;


                this.SelectedNode = value;
                if (SelectNodeChanged != null)
                {
                    SelectNodeChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler SelectNodeChanged;




        /// <summary>
        /// Owner drawing lets OnDrawNode add the drop guide line after the default painting, and
        /// the fixed 20-pixel ItemHeight is what the top/middle/bottom split in DragOver divides.
        /// </summary>
        public BookMarkTreeView()
        {
            InitializeComponent();
            this.AllowDrop = true;
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            HideSelection = false;
            Indent = 15;
            ItemHeight = 20;

            // A 1x1 blank bitmap under IMG_KEY_EMPTY gives URL nodes without a favicon an image
            // slot of their own.
            TreeImageList.Images.Add(BookMarkTreeView.IMG_KEY_EMPTY, new System.Drawing.Bitmap(1, 1));
            TreeImageList.Images.Add(BookMarkTreeView.IMG_KEY_GROUP_EMPTY, Localizer.Active.GetImage("img_grp_empty_16"));
            TreeImageList.Images.Add(BookMarkTreeView.IMG_KEY_GROUP_CLOSE, Localizer.Active.GetImage("img_grp_close_16"));
            TreeImageList.Images.Add(BookMarkTreeView.IMG_KEY_GROUP_OPEN, Localizer.Active.GetImage("img_grp_open_16"));

            this.ImageList = TreeImageList;

            this.BeforeExpand += new TreeViewCancelEventHandler(TreeView_BeforeExpand);
            this.BeforeCollapse += new TreeViewCancelEventHandler(TreeView_BeforeCollapse);
            this.ItemDrag += new ItemDragEventHandler(MoveAbleTreeView_ItemDrag);
            this.DragOver += new DragEventHandler(MoveAbleTreeView_DragOver);
            
            this.DragDrop += new DragEventHandler(MoveAbleTreeView_DragDrop_Server);

            this.MouseDown += new MouseEventHandler(BookMarkTreeView_MouseDown);
            this.AfterSelect += new TreeViewEventHandler(BookMarkTreeView_AfterSelect);
        }

        /// <summary>
        /// Called from Dispose; unsubscribing with freshly created delegates still detaches the
        /// handlers, because delegates over the same instance method compare equal.
        /// </summary>
        public void OnDispose()
        {
            this.BeforeExpand -= new TreeViewCancelEventHandler(TreeView_BeforeExpand);
            this.BeforeCollapse -= new TreeViewCancelEventHandler(TreeView_BeforeCollapse);
            this.ItemDrag -= new ItemDragEventHandler(MoveAbleTreeView_ItemDrag);
            this.DragOver -= new DragEventHandler(MoveAbleTreeView_DragOver);
            this.DragDrop -= new DragEventHandler(MoveAbleTreeView_DragDrop_Server);
            this.MouseDown -= new MouseEventHandler(BookMarkTreeView_MouseDown);
            this.AfterSelect -= new TreeViewEventHandler(BookMarkTreeView_AfterSelect);
        }

        /// <summary>
        /// A pID of "0" means the root level. If the parent ID is not found, the node is discarded
        /// and the selection stays unchanged. For nested nodes the info is appended to the parent's
        /// List, so the index argument is only stored on the info and does not position the node.
        /// </summary>
        public void AddTreeNode(string pID, BookMarkType type, string id, string name, string url, int index)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => AddTreeNode(pID, type, id, name, url, index)));
                return;
            }

            var info = new BookMarkInfo(type, id, name, url, true, index);
            var addNode = CreateTreeNode(info);
            if (pID == "0")
            {
                Nodes.Add(addNode);
            }
            else
            {
                var parent = FineTreeNode_ID(pID);
                if (parent == null)
                {
                    return;
                }

                parent.Nodes.Add(addNode);
                var parentInfo = parent.Tag as BookMarkInfo;
                parentInfo.List.Add(info);
                parent.Tag = parentInfo;

                // Expanding and switching to the open icon shows the new child and clears a
                // previous empty-group icon.
                parent.Expand();

                parent.ImageKey = IMG_KEY_GROUP_OPEN;
                parent.SelectedImageKey = IMG_KEY_GROUP_OPEN;
            }

            SelectNode = addNode;
        }

        /// <summary>
        /// Recursively builds nodes from a BookMarkInfo hierarchy; a null node means add at root.
        /// It neither changes the Lists nor the selection, so it suits loading an already
        /// consistent hierarchy.
        /// </summary>
        public void CreateSubTreeNode(TreeNode node, System.Collections.Generic.List<BookMarkInfo> BookMarkList)
        {
            foreach (BookMarkInfo info in BookMarkList)
            {
                var newNode = CreateTreeNode(info);
                if (node == null)
                {
                    Nodes.Add(newNode);
                }
                else
                {
                    node.Nodes.Add(newNode);
                }
                
                if (info.List.Count != 0)
                {
                    CreateSubTreeNode(newNode, info.List);
                }
            }
        }

        /// <summary>
        /// Group icons depend only on the child count at creation time (empty versus closed); a URL
        /// with a favicon gets its image registered in TreeImageList under its ID and uses that
        /// key.
        /// </summary>
        private TreeNode CreateTreeNode(BookMarkInfo info)
        {
            var node = new TreeNode();
            node.Tag = info;

            node.Name = info.ID;
            node.Text = info.Name;

            if (info.Type == BookMarkType.GROUP)
            {
                if (info.List.Count == 0)
                {
                    node.ImageKey = IMG_KEY_GROUP_EMPTY;
                    node.SelectedImageKey = IMG_KEY_GROUP_EMPTY;
                }
                else
                {
                    node.ImageKey = IMG_KEY_GROUP_CLOSE;
                    node.SelectedImageKey = IMG_KEY_GROUP_CLOSE;
                }
            }

            if (info.Type == BookMarkType.URL)
            {
                if (info.FavIcon == null)
                {
                    node.ImageKey = IMG_KEY_EMPTY;
                    node.SelectedImageKey = IMG_KEY_EMPTY;
                }

                if (info.FavIcon != null)
                {
                    this.TreeImageList.Images.Add(info.ID, info.FavIcon);
                    node.ImageKey = info.ID;
                    node.SelectedImageKey = info.ID;
                }
            }

            return node;
        }

        /// <summary>
        /// Keeps the same BookMarkInfo object and edits it in place, so the parent's List, which
        /// holds that object, sees the new name and URL too. Unknown IDs are ignored.
        /// </summary>
        public void ModifyTreeNode(string id, string name, string url)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => ModifyTreeNode(id, name, url)));
                return;
            }

            var treeNode = FineTreeNode_ID(id);
            if (treeNode == null)
            {
                return;
            }
                       
            var info = treeNode.Tag as BookMarkInfo;
            info.FavIconChanged += BookMarkInfo_FavIconChanged;
            info.Name = name;
            info.URL = url;
            treeNode.Name = id;
            treeNode.Text = name;
            treeNode.Tag = info;

            SelectNode = treeNode;
        }

        /// <summary>
        /// Finds every node named with the bookmark ID. With no image under that key yet, it adds
        /// one and points those nodes at it; otherwise it replaces the image in place, so nodes
        /// already using the key pick up the new favicon without changing their keys.
        /// </summary>
        void BookMarkInfo_FavIconChanged(object sender, EventArgs e)
        {
            var info = sender as BookMarkInfo;
            var findNode = Nodes.Find(info.ID, true);

            int imageIndex = TreeImageList.Images.IndexOfKey(info.ID);
            if (imageIndex < 0)
            {
                TreeImageList.Images.Add(info.ID, info.FavIcon);
                foreach (var node in findNode)
                {
                    node.ImageKey = info.ID;
                    node.SelectedImageKey = info.ID;
                }
                return;
            }
            TreeImageList.Images[imageIndex] = info.FavIcon;
        }

        /// <summary>
        /// Unknown IDs are ignored. After removal the first root node is selected; if the tree is
        /// now empty, the selection is left as it was.
        /// </summary>
        public void DeleteTreeNode(string id)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => DeleteTreeNode(id)));
                return;
            }

            var treeNode = FineTreeNode_ID(id);
            if (treeNode == null)
            {
                return;
            }

            if (treeNode.Parent != null)
            {
                var parent = treeNode.Parent.Tag as BookMarkInfo;
                parent.List.Remove((BookMarkInfo)treeNode.Tag);

                // The count is taken before removal, so 1 means the deleted node was the group's
                // last child and the group should now show the empty icon.
                if (treeNode.Parent.GetNodeCount(false) == 1)
                {
                    treeNode.Parent.ImageKey = IMG_KEY_GROUP_EMPTY;
                    treeNode.Parent.SelectedImageKey = IMG_KEY_GROUP_EMPTY;
                }
            }

            // TreeNode.Remove detaches the node from whichever parent actually holds it,
            // so this also removes nested nodes, not just root ones.
            treeNode.Remove();

            if (Nodes.Count != 0)
            {
                SelectNode = Nodes[0];
            }
        }

        /// <summary>
        /// Detaches the node from its current parent, including that parent's List and empty icon,
        /// then reinserts it at index under pid ("0" for root). The node is removed first, so the
        /// index refers to positions without it.
        /// </summary>
        internal void MoveTreeNode(string pid, string id, int index)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => MoveTreeNode(pid, id, index)));
                return;
            }

            var addNode = FineTreeNode_ID(id);
            if (addNode == null)
            {
                return;
            }

            if (addNode.Parent != null)
            {
                var existParent = addNode.Parent.Tag as BookMarkInfo;
                existParent.List.Remove((BookMarkInfo)addNode.Tag);

                if (addNode.Parent.GetNodeCount(false) == 1)
                {
                    addNode.Parent.ImageKey = IMG_KEY_GROUP_EMPTY;
                    addNode.Parent.SelectedImageKey = IMG_KEY_GROUP_EMPTY;
                }
            }

            addNode.Remove();

            var addNodeInfo = addNode.Tag as BookMarkInfo;
            addNodeInfo.Index = index;
            addNode.Tag = addNodeInfo;
            // Root inserts update only the tree; nested inserts also insert the info into the new
            // parent's List at the same index, keeping node order and List order aligned.
            if (pid == "0")
            {
                Nodes.Insert(index, addNode);
            }
            else
            {
                var parent = FineTreeNode_ID(pid);
                if (parent == null)
                {
                    return;
                }

                parent.Nodes.Insert(index, addNode);
                var parentInfo = parent.Tag as BookMarkInfo;
                parentInfo.List.Insert(index, addNodeInfo);
                parent.Tag = parentInfo;
                parent.Expand();

                parent.ImageKey = IMG_KEY_GROUP_OPEN;
                parent.SelectedImageKey = IMG_KEY_GROUP_OPEN;
            }

            SelectNode = addNode;
        }

        /// <summary>
        /// Selects the item before dragging, then starts a move-only drag whose data is the
        /// TreeNode itself; DragOver and DragDrop read it back by type.
        /// </summary>
        void MoveAbleTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            SelectNode = (TreeNode)e.Item;
            this.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Starts from "not allowed" and only permits the move after the checks pass. A null hover
        /// node, i.e. empty space below the nodes, is allowed and means "append at root".
        /// </summary>
        void MoveAbleTreeView_DragOver(object sender, DragEventArgs e)
        {
            this.IsDragging = false;
            e.Effect = DragDropEffects.None;
            var dragOverNode = GetNodeAt(this.PointToClient(Cursor.Position));
            var dragInNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (dragInNode == null)
            {
                return;
            }

            if (dragOverNode != null)
            {
                if (dragOverNode == dragInNode)
                {
                    return;
                }
                // Rejects dropping a node onto one of its own descendants, found by searching the
                // dragged subtree for the hovered node's name.
                if (HasContainKey(dragInNode, dragOverNode.Name))
                {
                    return;
                }
            }


            e.Effect = DragDropEffects.Move;
            this.IsDragging = true;
            this.TargetNode = dragOverNode;
            this.DragNode = dragInNode;

            if (TargetNode == null)
            {
                return;
            }

            // Cursor offset within the hovered row. With the 20-pixel row, a group splits into
            // thirds using integer division, 20/3 = 6: below 6 is TOP, above 12 is BOTTOM, and 6
            // through 12 is INSERT into the group.
            int locationY = this.PointToClient(Cursor.Position).Y - TargetNode.Bounds.Top;

            if (TargetNodeInfo.Type == BookMarkType.GROUP)
            {
                // Hovering over a group that has children opens it so its contents can be
                // targeted.
                if (TargetNode.GetNodeCount(true) != 0)
                {
                    TargetNode.Expand();
                }

                if (locationY < TargetNode.Bounds.Height / 3)
                {
                    TargetDragType = DragType.TOP;
                    return;
                }

                if (locationY > (TargetNode.Bounds.Height / 3) * 2)
                {
                    TargetDragType = DragType.BOTTOM;
                    return;
                }

                // Dropping the group's current last child into its middle would leave it where it
                // is, so that case is refused.
                if (TargetNode.LastNode != null && TargetNode.LastNode == DragNode)
                {
                    IsDragging = false;
                    e.Effect = DragDropEffects.None;
                    return;
                }

                TargetDragType = DragType.INSERT;
                return;
            }

            // URL nodes cannot take children, so they split only in halves: with a 20-pixel row,
            // offsets 0–9 mean TOP and 10–19 mean BOTTOM.
            if (locationY < TargetNode.Bounds.Height / 2)
            {
                TargetDragType = DragType.TOP;
            }
            else
            {
                TargetDragType = DragType.BOTTOM;
            }
        }

        public TreeNode DragNode { get; set; }

        /// <summary>
        /// Converts the last DragOver state into a (parent ID, index) request and raises
        /// NodeMoveCompleted with a null sender; any actual move, such as a later MoveTreeNode
        /// call, is left to the subscribers.
        /// </summary>
        void MoveAbleTreeView_DragDrop_Server(object sender, DragEventArgs e)
        {
            this.IsDragging = false;

            this.DragNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            NodeMoveEventArg eventArg;
            if (TargetNode == null)
            {
                // No target means the drop was below all nodes: append at root, at the current
                // root count.
                eventArg = new NodeMoveEventArg("0", DragNodeInfo.ID, DragNodeInfo.Name, DragNodeInfo.URL, Nodes.Count);   
            }
            else if (TargetDragType == DragType.INSERT)
            {
                // INSERT appends at the end of the group; if the dragged node is already one of
                // its children, its own removal shortens the list by one, so the count is reduced
                // to match.
                eventArg = new NodeMoveEventArg(TargetNodeInfo.ID, DragNodeInfo.ID, DragNodeInfo.Name, DragNodeInfo.URL, TargetNode.Nodes.Count - (DragNode.Parent == TargetNode ? 1 : 0));  
            }
            else
            {
                // TOP and BOTTOM place the node beside the target under the target's parent, with
                // "0" when the target is at root level.
                var pid = "0";
                int index = -1;
                if (TargetNode.Parent != null)
                {
                    var parentInfo = TargetNode.Parent.Tag as BookMarkInfo;
                    pid = parentInfo.ID;
                }

                if (TargetDragType == DragType.TOP)
                {
                    index = TargetNode.Index;
                }
                else if (TargetDragType == DragType.BOTTOM)
                {
                    index = TargetNode.Index + 1;
                }

                // Indices are interpreted after the dragged node is removed. Example: siblings
                // A,B,C,D and A dropped at BOTTOM of C gives C.Index+1 = 3; A sits before C, so
                // the index becomes 2, which after removing A is right after C.
                if (DragNode.Parent == TargetNode.Parent && DragNode.Index < TargetNode.Index)
                {
                    index--;
                }

                eventArg = new NodeMoveEventArg(pid, DragNodeInfo.ID, DragNodeInfo.Name, DragNodeInfo.URL, index);
            }

            if (NodeMoveCompleted != null)
            {
                NodeMoveCompleted(null, eventArg);
            }
        }

        /// <summary>
        /// The default node painting always runs first; the guide line is added only while a drag
        /// is in a permitted state.
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawNode(e);

            if (!IsDragging)
            {
                return;
            }

            var startPoint = new Point(0, 0);
            var endPoint = new Point(0, 0);

            // The end-of-root drop line is drawn under the bottom-most visible node, indented on
            // both sides.
            if (TargetNode == null)
            {
                startPoint = new Point(Indent, RootLastNode.Bounds.Bottom);
                endPoint = new Point(this.Width - Indent, RootLastNode.Bounds.Bottom);
            }
            else
            {
                switch (TargetDragType)
                {
                    case DragType.TOP:
                        var rect = TargetNode.Bounds;
                        startPoint = new Point(rect.Left, TargetNode.Bounds.Top);
                        endPoint = new Point(this.Width - Indent, TargetNode.Bounds.Top);
                        break;
                    case DragType.BOTTOM:
                        var rect2 = TargetNode.Bounds;
                        startPoint = new Point(rect2.Left, TargetNode.Bounds.Bottom);
                        endPoint = new Point(this.Width - Indent, TargetNode.Bounds.Bottom);
                        break;

                    case DragType.INSERT:
                        // For INSERT the line starts 5 pixels past the measured text width, at the
                        // row's vertical middle, so it reads as "into this group" rather than
                        // between rows.
                        var size = e.Graphics.MeasureString(TargetNode.Text, this.Font).ToSize();
                        var rect3 = TargetNode.Bounds;
                        startPoint = new Point(rect3.Left + size.Width + 5, TargetNode.Bounds.Bottom - TargetNode.Bounds.Height / 2);
                        endPoint = new Point(this.Width - Indent, TargetNode.Bounds.Bottom - TargetNode.Bounds.Height / 2);
                        break;
                }
            }


            e.Graphics.DrawLine(new Pen(Color.Gainsboro, 1.0f), startPoint, endPoint);

        }

        /// <summary>
        /// Only groups swap icons on expand and collapse; URL nodes keep their favicon or blank
        /// image.
        /// </summary>
        void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var parentInfo = e.Node.Tag as BookMarkInfo;
            if (parentInfo.Type == BookMarkType.GROUP)
            {
                e.Node.ImageKey = IMG_KEY_GROUP_OPEN;
                e.Node.SelectedImageKey = IMG_KEY_GROUP_OPEN;
            }
        }

        void TreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            var parentInfo = e.Node.Tag as BookMarkInfo;
            if (parentInfo.Type == BookMarkType.GROUP)
            {
                e.Node.ImageKey = IMG_KEY_GROUP_CLOSE;
                e.Node.SelectedImageKey = IMG_KEY_GROUP_CLOSE;
            }
        }

        /// <summary>
        /// Feeds selections made by the user or the control back through SelectNode, so
        /// SelectNodeChanged is raised and _selectNode stays current.
        /// </summary>
        void BookMarkTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SelectNode = e.Node;
        }

        /// <summary>
        /// Selects whatever lies under the cursor at mouse down, passing null when the click is
        /// away from every node.
        /// </summary>
        void BookMarkTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            var dragOverNode = GetNodeAt(this.PointToClient(Cursor.Position));
            SelectNode = dragOverNode;
        }

        /// <summary>
        /// Searches every level of targetNode's subtree by node name; a null or empty key returns
        /// false.
        /// </summary>
        private bool HasContainKey(TreeNode targetNode, string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            var findNodes = targetNode.Nodes.Find(key, true);
            return findNodes.Length != 0;
        }

        /// <summary>
        /// Searches all levels by node Name, which CreateTreeNode sets to the bookmark ID, and
        /// returns the first match, or null when none exists.
        /// </summary>
        private TreeNode FineTreeNode_ID(string id)
        {
            var findNodes = Nodes.Find(id, true);
            if (findNodes.Length == 0)
            {
                return null;
            }
            return findNodes[0];
        }
    }
}
