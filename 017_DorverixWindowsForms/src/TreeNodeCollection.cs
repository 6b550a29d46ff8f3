/*
 * Keeps the ordered child list of a SmartTreeView or of one parent TreeNode, and links each node
 * that joins it to that parent and tree. Add sets the node's parent and tree, computes its sort
 * key, appends it, and then re-sorts the whole list unless the tree reports IsChanging. AddRange
 * and Insert link nodes the same way but neither compute sort keys nor sort. So callers who need
 * order must call SetSortName and then Sort afterwards. The comparer is chosen at each sort from
 * the tree that the collection resolves.
 */
using System;
using System.Drawing.Design;
using System.Collections;
using System.Windows.Forms;

namespace Dorverix.Windows.Forms
{
    #region TreeNodeCollection Class

    /// <summary>
    /// <para>Represents the collection of nodes assigned to the <see cref='Dorverix.Windows.Forms.SmartTreeView'/>.</para>
    /// </summary>
    public class TreeNodeCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Compares nodes by IndexSortString using culture-sensitive String.Compare; it is used
        /// when the tree has UseIndexSort set.
        /// </summary>
        private class TreeNodeSeqSort : System.Collections.IComparer
        {
            // For Sequence Add
            public int Compare(object x, object y)
            {
                return String.Compare(((TreeNode)x).IndexSortString, ((TreeNode)y).IndexSortString);
            }
        }
        /// <summary>
        /// Compares nodes by the SortName that TreeNode.SetSortName computes, so nodes whose key
        /// was never set are ordered by whatever value SortName already holds.
        /// </summary>
        private class TreeNodeSort : System.Collections.IComparer
        {
            // For Normal Add
            public int Compare(object x, object y)
            {
                return String.Compare(((TreeNode)x).SortName, ((TreeNode)y).SortName);
            }
        }

        private SmartTreeView _treeView;
        private TreeNode _parent;

        private TreeNodeSort _sortCompare = new TreeNodeSort();
        private TreeNodeSeqSort _seqCompare = new TreeNodeSeqSort();
        
        internal TreeNode ParentNode
        {
            get
            {
                return _parent;
            }
            set
            {
                // The net rule is that null or a node whose NodeType is Node is stored, and any
                // other node type is ignored, keeping the previous parent.
                if (_parent == null &&
                    (value == null || (value != null && value.NodeType == TreeNodeType.Node)))
                {
                    _parent = value;
                }
                else if (_parent != value && (value == null || (value != null && value.NodeType == TreeNodeType.Node)))
                {
                    _parent = value;
                }
            }
        }
        internal SmartTreeView TreeView
        {
            get
            {
                // Falls back to the parent node's tree, so a collection built from a parent alone
                // still resolves a tree.
                if (_treeView != null) return _treeView;
                else if (_treeView == null && _parent != null) 
                    return _parent.TreeView;
                else 
                    return null;
            }
            set
            {
                // Set-once: after a non-null tree is stored, later assignments are ignored.
                if (_treeView == null)
                    _treeView = value;
            }
        }

        private System.Collections.IComparer Comparer
        {
            get
            {
                // Re-evaluated on every access, so toggling UseIndexSort changes the next sort
                // without rebuilding the collection.
                if (TreeView != null)
                {
                    return TreeView.UseIndexSort ? (System.Collections.IComparer)_seqCompare : _sortCompare;
                }
                else
                    return _sortCompare;
            }
        }

        public TreeNodeCollection() { }

        public TreeNodeCollection(SmartTreeView control)
            : this(control, null) { }

        public TreeNodeCollection(SmartTreeView control, TreeNode parent)
        {
            _treeView = control;
            // Goes through the setter, so a parent whose NodeType is not Node is left unset here.
            ParentNode = parent;
        }

        public TreeNodeCollection(TreeNode parent)
        {
            ParentNode = parent;
        }

        // Methods

        public TreeNode Add(TreeNode item)
        {
            if (_parent != null)
            {
                item.Parent = _parent;
            }
            if (item.TreeView == null)
            {
                item.TreeView = TreeView;
            }

            // The key must be computed before sorting, because the SortName comparer reads it.
            item.SetSortName();
            InnerList.Add(item);
            // Reads the field rather than the resolved TreeView property, so Add only sorts in a
            // collection that was given its own tree; in one built from a parent alone the node
            // just stays at the end.
            if (_treeView != null && !_treeView.IsChanging)
            {
                InnerList.Sort(Comparer);
            }

            return item;
        }

        public void Sort()
        {
            InnerList.Sort(Comparer);
        }

        public void SetSortName()
        {
            // Walks the whole subtree depth-first, refreshing every descendant's key so that a
            // later Sort on any level uses current keys.
            foreach (TreeNode item in InnerList)
            {
                if (item != null)
                {
                    item.SetSortName();
                    if (item.HasChild)
                    {
                        SetSortName(item);
                    }
                }
            }
        }

        private void SetSortName(TreeNode node)
        {
            // Unlike the top level, entries here are not checked for null.
            foreach (TreeNode item in node.Nodes)
            {
                item.SetSortName();
                if (item.HasChild)
                {
                    SetSortName(item);
                }
            }
        }

        public void AddRange(TreeNode[] items)
        {
            int count = items.Length;
            for (int i = 0; i < count; i++)
            {
                if (_parent != null)
                {
                    items[i].Parent = _parent;
                }
                if (items[i].TreeView == null)
                {
                    items[i].TreeView = TreeView;
                }
            }
            // Nodes keep the array's order; no sort keys are computed and no sort runs, so call
            // SetSortName and Sort afterwards if order matters.
            InnerList.AddRange(items);
        }

        public void Remove(TreeNode item)
        {
            if (this.Contains(item))
            {
                InnerList.Remove(item);
                // Only the parent link is cleared; the node's TreeView is left as it was.
                item.Parent = null;
            }
        }

        public void Insert(int index, TreeNode item)
        {
            if (_parent != null)
            {
                item.Parent = _parent;
            }
            if (item.TreeView == null)
            {
                item.TreeView = TreeView;
            }
            InnerList.Insert(index, item);
        }

        public bool Contains(TreeNode item)
        {
            return InnerList.Contains(item);
        }

        // Properties

        public TreeNode this[int i]
        {
            get
            {
                // An out-of-range index yields null instead of throwing.
                if (i < 0 || i >= InnerList.Count) return null;

                return (TreeNode)InnerList[i];
            }
            set
            {
                // Out-of-range writes are silently dropped, and the stored node is not given this
                // collection's parent or tree.
                if (i < 0 || i >= InnerList.Count) return;

                InnerList[i] = value;
            }
        }

        public TreeNode[] GetValues()
        {
            // Returns a snapshot array; later changes to the collection don't affect it.
            TreeNode[] nodes = new TreeNode[InnerList.Count];
            InnerList.CopyTo(0, nodes, 0, InnerList.Count);
            return nodes;
        }

        public int IndexOf(object value)
        {
            return InnerList.IndexOf(value);
        }

        public override string ToString()
        {
            // Joins each node's ToString with commas and no spaces; for example, nodes A and B
            // give "A,B", and an empty collection gives an empty string.
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            int count = 0;
            foreach (TreeNode item in InnerList)
            {
                if (count != 0)
                {
                    text.Append(",");
                }
                text.Append(item.ToString());
                count += 1;
            }
            return text.ToString();
        }

        public void CopyTo(Array array)
        {
            InnerList.CopyTo(array);
        }

        public void CopyTo(Array array, int arrayIndex)
        {
            InnerList.CopyTo(array, arrayIndex);
        }

        public void CopyTo(int index, Array array, int arrayIndex, int count)
        {
            InnerList.CopyTo(index, array, arrayIndex, count);
        }

        public object[] ToArray()
        {
            return InnerList.ToArray();
        }

        public Array ToArray(Type type)
        {
            return InnerList.ToArray(type);
        }
    }

    #endregion
}
