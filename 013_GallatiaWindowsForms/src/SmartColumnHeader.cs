using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace Gallatia.Windows.Forms
{
    /// <summary>
    /// A column of a <see cref="SmartListBox"/>: its caption, width and the DataRow column whose
    /// value the cell shows.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class SmartColumnHeader
    {
        private string m_Text = string.Empty;
        private int m_Width = 60;
        private HorizontalAlignment m_TextAlign = HorizontalAlignment.Left;

        internal SmartListBox Owner { get; set; }

        /// <summary>
        /// The key of the column in <see cref="SmartColumnHeaderCollection"/>.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// DataRow column shown in the cells.
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Position among the displayed columns; set to the column's place when it is added.
        /// </summary>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// A fixed column cannot be resized with the mouse.
        /// </summary>
        [DefaultValue(false)]
        public bool Fixed { get; set; }

        /// <summary>
        /// Position in the owner's Columns, or -1 while the column belongs to no list.
        /// </summary>
        [Browsable(false)]
        public int Index
        {
            get { return Owner == null ? -1 : Owner.Columns.IndexOf(this); }
        }

        public string Text
        {
            get { return m_Text; }
            set
            {
                m_Text = value;
                if (Owner != null) Owner.Invalidate();
            }
        }

        [DefaultValue(60)]
        public int Width
        {
            get { return m_Width; }
            set
            {
                m_Width = value;
                if (Owner != null) Owner.ScrollBarBounding();
            }
        }

        [DefaultValue(typeof(HorizontalAlignment), "Left")]
        public HorizontalAlignment TextAlign
        {
            get { return m_TextAlign; }
            set
            {
                m_TextAlign = value;
                if (Owner != null) Owner.Invalidate();
            }
        }
    }

    /// <summary>
    /// The columns of a <see cref="SmartListBox"/>, reached by position or by Name.
    /// </summary>
    public class SmartColumnHeaderCollection : Collection<SmartColumnHeader>
    {
        private readonly SmartListBox m_Owner;

        internal SmartColumnHeaderCollection(SmartListBox owner)
        {
            m_Owner = owner;
        }

        /// <summary>
        /// The column with the given Name, or null.
        /// </summary>
        public SmartColumnHeader this[string key]
        {
            get
            {
                int index = IndexOfKey(key);
                return index == -1 ? null : this[index];
            }
        }

        public void AddRange(SmartColumnHeader[] columns)
        {
            foreach (SmartColumnHeader column in columns)
                Add(column);
        }

        public bool ContainsKey(string key)
        {
            return IndexOfKey(key) != -1;
        }

        public void RemoveByKey(string key)
        {
            int index = IndexOfKey(key);
            if (index != -1)
                RemoveAt(index);
        }

        private int IndexOfKey(string key)
        {
            for (int i = 0; i < Count; i++)
            {
                if (string.Equals(this[i].Name, key, System.StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        protected override void InsertItem(int index, SmartColumnHeader item)
        {
            item.Owner = m_Owner;
            item.DisplayIndex = Count;
            base.InsertItem(index, item);
            m_Owner.ScrollBarBounding();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            m_Owner.ScrollBarBounding();
        }

        protected override void ClearItems()
        {
            foreach (SmartColumnHeader column in this)
                column.Owner = null;
            base.ClearItems();
            m_Owner.ScrollBarBounding();
        }
    }
}
