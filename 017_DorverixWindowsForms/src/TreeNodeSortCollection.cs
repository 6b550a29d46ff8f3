using System.Collections;
using System.Windows.Forms;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// One sort column of a <see cref="SmartTreeView"/>'s groups or items.
    /// </summary>
    public class TreeNodeSort
    {
        public TreeNodeSort(string field, SortOrder order)
        {
            Field = field;
            Order = order;
        }

        public string Field { get; }

        public SortOrder Order { get; }

        /// <summary>
        /// The column in DataTable sort syntax: "seq ASC", "seq DESC", or the bare name.
        /// </summary>
        public override string ToString()
        {
            switch (Order)
            {
                case SortOrder.Ascending: return Field + " ASC";
                case SortOrder.Descending: return Field + " DESC";
                default: return Field;
            }
        }
    }

    /// <summary>
    /// The sort columns of a <see cref="SmartTreeView"/>'s groups or items, in order.
    /// </summary>
    public class TreeNodeSortCollection : CollectionBase
    {
        public TreeNodeSort this[int index] => (TreeNodeSort)List[index];

        public int Add(TreeNodeSort sort)
        {
            return List.Add(sort);
        }

        /// <summary>
        /// The columns as a DataTable sort expression, e.g. "seq ASC, name DESC"; empty when there
        /// are none.
        /// </summary>
        public override string ToString()
        {
            string[] parts = new string[InnerList.Count];
            for (int i = 0; i < parts.Length; i++) parts[i] = InnerList[i].ToString();
            return string.Join(", ", parts);
        }
    }
}
