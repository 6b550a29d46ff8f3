using System;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// Names the <see cref="TreeNode"/> a <see cref="SmartTreeView"/> event is about.
    /// </summary>
    public class TreeNodeEventArgs : EventArgs
    {
        public TreeNodeEventArgs(TreeNode node)
        {
            Node = node;
        }

        public TreeNode Node { get; }

        public TreeNodeType NodeType => Node == null ? TreeNodeType.UnKnown : Node.NodeType;
    }

    /// <summary>
    /// Asks for the view sort key of a node; a handler that leaves SortKey empty keeps the node's
    /// name-based key.
    /// </summary>
    public class TreeNodeCustomSortEventArgs : EventArgs
    {
        public TreeNodeCustomSortEventArgs(TreeNode node)
        {
            Node = node;
        }

        public TreeNode Node { get; }

        public string SortKey { get; set; }
    }

    /// <summary>
    /// Nodes moved onto a target node (a group) of a tree; the messenger sends the move of users
    /// and groups to the server with it.
    /// </summary>
    public class TreeNodeMoveEventArgs : EventArgs
    {
        public TreeNodeMoveEventArgs(TreeNode targetNode, TreeNode[] nodes)
        {
            TargetNode = targetNode;
            Nodes = nodes;
        }

        public TreeNode TargetNode { get; }

        public TreeNode[] Nodes { get; }
    }

    public delegate void MeasureNodeEventHandler(object sender, MeasureNodeEventArgs e);

    public delegate void SmartDrawNodeEventHandler(object sender, SmartDrawNodeEventArgs e);

    public delegate void SmartDrawNodeImageEventHandler(object sender, SmartDrawNodeImageEventArgs e);
}
