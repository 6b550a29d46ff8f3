using System;
using System.Collections.Generic;
using System.Data;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// A node of a <see cref="SmartTreeView"/>: a group or an item built from a data row.
    /// </summary>
    /// <remarks>
    /// <para>IndexString is the node's path of positions from the tree's root collection ("1.0.3"),
    /// read afresh on every call.</para>
    /// <para>IndexSortString orders the tree's rows: the parent's key, ".", then for this node its
    /// type (items before groups), the values of the tree's sort columns (GroupSortOrders for
    /// groups, ItemSortOrders for items; without them the name), and the row's primary key, with
    /// numbers as fixed-width digits.
    /// SetSortName stores it; a node whose data or parent changed needs SetSortName before a
    /// sort.</para>
    /// </remarks>
    public class TreeNode : IDisposable
    {
        private const int NumberWidth = 12;

        private TreeNodeCollection _nodes;
        private bool _isExpanded;
        private int _imageIndex = -1;
        private string _sortName;
        private string _indexSortString;
        private List<SkinInNodeButton> _buttons;

        /// <summary>
        /// Raised when IsExpanded changes, unless NodeEventAborted is set.
        /// </summary>
        public event EventHandler ExpandedChanged;

        public TreeNode()
            : this(TreeNodeType.UnKnown, string.Empty, null)
        {
        }

        public TreeNode(TreeNodeType nodeType, string name)
            : this(nodeType, name, null)
        {
        }

        public TreeNode(TreeNodeType nodeType, string name, DataRow row)
        {
            NodeType = nodeType;
            Name = name ?? string.Empty;
            RefDataRow = row;
            _nodes = new TreeNodeCollection(this);
        }

        public TreeNodeType NodeType { get; }

        public string Name { get; set; }

        /// <summary>
        /// The data row the node shows.
        /// </summary>
        public DataRow RefDataRow { get; set; }

        public TreeNodeCollection Nodes => _nodes;

        public TreeNode Parent { get; internal set; }

        public SmartTreeView TreeView { get; internal set; }

        public bool HasParent => Parent != null;

        public bool HasChild => _nodes.Count > 0;

        public int ChildNodeCount => _nodes.Count;

        public bool HasGroupChild
        {
            get
            {
                foreach (TreeNode node in _nodes)
                {
                    if (node.NodeType == TreeNodeType.Group) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Number of ancestors: 0 for a root node.
        /// </summary>
        public int Level
        {
            get
            {
                int level = 0;
                for (TreeNode node = Parent; node != null; node = node.Parent) level++;
                return level;
            }
        }

        /// <summary>
        /// While set, changing IsExpanded raises no ExpandedChanged, so the tree's rows stay as they
        /// are.
        /// </summary>
        public bool NodeEventAborted { get; set; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    if (!NodeEventAborted) ExpandedChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Index of the node's image in the tree's ImageList; without its own index the node uses
        /// the tree's ImageIndex.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                if (_imageIndex >= 0 || TreeView == null) return _imageIndex;
                return TreeView.ImageIndex;
            }
            set { _imageIndex = value; }
        }

        /// <summary>
        /// The buttons drawn on this node's row.
        /// </summary>
        public List<SkinInNodeButton> Buttons => _buttons ?? (_buttons = new List<SkinInNodeButton>());

        public bool HasButton(string name)
        {
            return _buttons != null && _buttons.Exists(b => b.Name == name);
        }

        /// <summary>
        /// The collection holding this node: its parent's nodes, or the tree's root nodes.
        /// </summary>
        private TreeNodeCollection Owner
        {
            get
            {
                if (Parent != null) return Parent.Nodes;
                if (TreeView != null) return TreeView.Nodes;
                return null;
            }
        }

        /// <summary>
        /// Path of positions from the root collection, e.g. "1.0.3" for the fourth child of the
        /// first child of the second root node; empty when the node is in no collection.
        /// </summary>
        public string IndexString
        {
            get
            {
                TreeNodeCollection owner = Owner;
                int index = owner == null ? -1 : owner.IndexOf(this);
                if (index < 0) return string.Empty;
                if (Parent == null) return index.ToString();
                string parentIndex = Parent.IndexString;
                return parentIndex.Length == 0 ? string.Empty : parentIndex + "." + index;
            }
        }

        /// <summary>
        /// The node's own sort key by name: its type, "_", and its name.
        /// </summary>
        public string SortName
        {
            get
            {
                if (_sortName == null) SetSortName();
                return _sortName;
            }
        }

        /// <summary>
        /// The row order key; see the class remarks.
        /// </summary>
        public string IndexSortString
        {
            get
            {
                if (_indexSortString == null) SetSortName();
                return _indexSortString;
            }
        }

        /// <summary>
        /// Row order key by name: the parent's key, ".", then type, name padded to 20 and primary
        /// key.
        /// </summary>
        public string IndexNameSortString
        {
            get
            {
                string own = ((int)NodeType) + "_" + Name.PadRight(20) + KeyText();
                return Parent == null ? own : Parent.IndexNameSortString + "." + own;
            }
        }

        /// <summary>
        /// Recomputes SortName and IndexSortString from the node's data and its parent's key.
        /// </summary>
        public void SetSortName()
        {
            _sortName = ((int)NodeType) + "_" + Name;

            string values = SortValues();
            string own = ((int)NodeType) + "_" + (values ?? Name.PadRight(20)) + "_" + KeyText();
            _indexSortString = Parent == null ? own : Parent.IndexSortString + "." + own;
        }

        /// <summary>
        /// Sorts the child nodes the way the tree's root collection sorts.
        /// </summary>
        public void Sort()
        {
            _nodes.Sort();
        }

        /// <summary>
        /// Tree line of each indent column left of the node, for drawing: 1 a vertical line, 2 the
        /// elbow of a last child, 3 the tee of a child with later siblings, 0 nothing. A root node
        /// has none.
        /// </summary>
        public int[] TreeLine
        {
            get
            {
                int level = Level;
                int[] lines = new int[level];
                TreeNode node = this;
                for (int column = level - 1; column >= 0; column--)
                {
                    bool last = node.IsLastSibling();
                    if (node == this) lines[column] = last ? 2 : 3;
                    else lines[column] = last ? 0 : 1;
                    node = node.Parent;
                }
                return lines;
            }
        }

        /// <summary>
        /// True when no sibling is shown below this node.
        /// </summary>
        private bool IsLastSibling()
        {
            TreeNodeCollection owner = Owner;
            if (owner == null) return true;
            string key = IndexSortString;
            foreach (TreeNode sibling in owner)
            {
                if (sibling != this && string.Compare(sibling.IndexSortString, key) > 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Values of the tree's sort columns for this node, each numeric value zero-padded (and
        /// complemented when descending) so that the text orders like the number. Null when the
        /// node has no sort columns.
        /// </summary>
        private string SortValues()
        {
            if (TreeView == null || RefDataRow == null || RefDataRow.RowState == DataRowState.Detached) return null;
            TreeNodeSortCollection orders = NodeType == TreeNodeType.Group ? TreeView.GroupSortOrders
                : NodeType == TreeNodeType.Item ? TreeView.ItemSortOrders : null;
            if (orders == null || orders.Count == 0) return null;

            List<string> values = new List<string>();
            foreach (TreeNodeSort order in orders)
            {
                if (!RefDataRow.Table.Columns.Contains(order.Field)) continue;
                object value = RefDataRow[order.Field];
                values.Add(IsNumber(value)
                    ? PadNumber(Convert.ToDecimal(value), order.Order == System.Windows.Forms.SortOrder.Descending)
                    : Convert.ToString(value));
            }
            return values.Count == 0 ? null : string.Join("_", values);
        }

        /// <summary>
        /// The row's primary key values, which tell apart nodes whose other keys are equal.
        /// </summary>
        private string KeyText()
        {
            if (RefDataRow == null || RefDataRow.RowState == DataRowState.Detached || RefDataRow.RowState == DataRowState.Deleted)
                return string.Empty;
            DataColumn[] keys = RefDataRow.Table.PrimaryKey;
            string[] values = new string[keys.Length];
            for (int i = 0; i < keys.Length; i++)
            {
                object value = RefDataRow[keys[i]];
                values[i] = IsNumber(value) ? PadNumber(Convert.ToDecimal(value), false) : Convert.ToString(value);
            }
            return string.Join(",", values);
        }

        private static bool IsNumber(object value)
        {
            switch (Convert.GetTypeCode(value))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Decimal: case TypeCode.Double: case TypeCode.Single:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Fixed-width digits of a number that order like the number: the value is shifted by
        /// 10^11 so that negative values stay digits too, and a descending value is complemented
        /// within 12 digits.
        /// </summary>
        private static string PadNumber(decimal value, bool descending)
        {
            const long Shift = 100000000000L, Limit = 1000000000000L;
            long n = (long)Math.Floor(value) + Shift;
            if (descending) n = Limit - 1 - n;
            return n.ToString().PadLeft(NumberWidth, '0');
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Disposes the node's buttons and drops its handlers; the node stays in its collection.
        /// </summary>
        public void Dispose()
        {
            if (_buttons != null)
            {
                foreach (SkinInNodeButton button in _buttons) button.Dispose();
                _buttons.Clear();
            }
            ExpandedChanged = null;
        }
    }
}
