/*
 * Turns a hit test over a SmartTreeView into a target position. It gives the node and index at
 * that position and the visible row (DisplayNode, DisplayIndex) it corresponds to. It also says
 * whether the position is inside a group node rather than beside it. Check fills an instance, and
 * the properties have private setters, so only this class sets them. A hit on the middle of a
 * group row means put-in mode. A hit on the bottom edge of a row targets the next sibling, or
 * marks the end of the sibling list with EmptyNode and IsBottom. Every other hit targets the hit
 * node's own position among its siblings.
 */
using System;
using System.Windows.Forms;

namespace Dorverix.Windows.Forms
{
    public class SmartTreeViewChangingInfo
    {
        #region Member variables
        private bool _isPutInMode = false;
        #endregion Member variables

        #region Properties

        public bool IsGroupNode
        {
            get;
            private set;
        }

        public bool IsPutInMode
        {
            get
            {
                // Reports false for any non-group node, whatever was stored.
                if (IsGroupNode == false)
                {
                    return false;
                }

                return _isPutInMode;
            }
            private set
            {
                if (_isPutInMode != value)
                {
                    _isPutInMode = value;
                }
            }
        }

        /// <summary>
        /// True when the position lies after the last sibling, so there is no node to place before;
        /// Node then holds the hit node itself.
        /// </summary>
        public bool EmptyNode
        {
            get;
            private set;
        }

        public int Index
        {
            get;
            private set;
        }

        public int Level
        {
            get
            {
                // -1 when no node is set.
                if (Node == null)
                {
                    return -1;
                }
                return Node.Level;
            }
        }

        public int DisplayIndex
        {
            get;
            private set;
        }

        public int DisplayLevel
        {
            get
            {
                if (DisplayNode == null)
                {
                    return -1;
                }
                return DisplayNode.Level;
            }
        }

        public bool IsBottom
        {
            get;
            private set;
        }

        public TreeNode Node
        {
            get;
            private set;
        }

        public TreeNode DisplayNode
        {
            get;
            private set;
        }
        #endregion Properties

        /// <summary>
        /// A miss (index -1 or no node) returns null, so a null result means nothing usable was
        /// hit.
        /// </summary>
        internal static SmartTreeViewChangingInfo Check(SmartTreeView tree, SmartTreeViewHitTestInfo hit)
        {
            if (hit.Index == -1)
            {
                return null;
            }
            if (hit.Node == null)
            {
                return null;
            }

            SmartTreeViewChangingInfo info = new SmartTreeViewChangingInfo();
            info.IsGroupNode = hit.Node.NodeType == TreeNodeType.Group;
            // Top and bottom edge hits on a group still mean placing before or after it, not
            // inside it.
            if (info.IsGroupNode && !hit.IsTop && !hit.IsBottom)
            {
                info.IsPutInMode = true;
            }
            info.DisplayNode = hit.Node;
            // A bottom-edge hit means "after this row", so the display target is the next visible
            // row.
            if (!info.IsPutInMode && hit.IsBottom)
            {
                info.DisplayIndex = hit.Index + 1;
                TreeNode prev = hit.Node;
                TreeNode compared = tree.GetViewNode(hit.Index + 1);
                TreeNode node = null;
                int index = -1;
                // When the next visible row sits at another level, it is not a sibling; it may be
                // a child of the hit node or a sibling of its parent. So the real next sibling is
                // looked up instead.
                if (prev != null  &&  compared != null  && prev.Level != compared.Level)
                {
                    if (prev.HasParent && prev.Level > 0)
                    {
                        index = prev.Parent.Nodes.IndexOf(prev);
                        if (index != -1)
                        {
                            // Example: a hit node at position 2 of 3 children gets sibling 3 as
                            // its target. At position 3 there is none, so the end of the list is
                            // marked and the hit node is kept as the reference.
                            if(prev.Parent.Nodes.Count > index + 1)
                            {
                                node = prev.Parent.Nodes[index + 1];
                                info.Node = node;

                                // Index takes the data index the tree reports for that sibling.
                                info.Index = tree.GetDataIndex(node);
                            }
                            else
                            {
                                info.IsBottom = true;
                                info.EmptyNode = true;
                                info.Node = hit.Node;
                                info.Index = hit.Index;
                            }
                        }
                    }
                    else if (!prev.HasParent && prev.Level == 0)
                    {
                        index = tree.Nodes.IndexOf(prev);
                        if (index != -1)
                        {
                            if(tree.Nodes.Count > index + 1)
                            {
                                node = tree.Nodes[index + 1];
                                info.Node = node;
                                info.Index = tree.GetDataIndex(node);
                            }
                            else
                            {
                                info.IsBottom = true;
                                info.EmptyNode = true;
                                info.Node = hit.Node;
                                info.Index = hit.Index;
                            }
                        }
                    }
                }
                else if (prev != null && compared != null && prev.Level == compared.Level)
                {
                    // At the same level the next visible row is the next sibling, so it is used
                    // directly with its view index.
                    info.Node = compared;
                    info.Index = hit.Index + 1;
                }
                else
                {
                    // No next visible row, so the position is treated as the end of the list.
                    info.IsBottom = true;
                    info.EmptyNode = true;
                    info.Node = hit.Node;
                    info.Index = hit.Index;
                }
            }
            else
            {
                // Top-edge hits, middle hits on non-group nodes and put-in mode target the hit
                // node itself. Index is its position among its parent's children, or among the
                // root nodes for a top-level node.
                info.DisplayIndex = hit.Index;
                info.DisplayNode = hit.Node;
                if (hit.Node != null && hit.Node.HasParent)
                {
                    info.Index = hit.Node.Parent.Nodes.IndexOf(hit.Node);
                }
                else if (hit.Node != null && !hit.Node.HasParent)
                {
                    info.Index = tree.Nodes.IndexOf(hit.Node);
                }
                else
                {
                    info.Index = hit.Index;
                }
                info.Node = hit.Node;
            }
            return info;
        }
    }
}
