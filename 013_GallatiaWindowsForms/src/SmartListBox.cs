using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Gallatia.Windows.Forms.Painter;

namespace Gallatia.Windows.Forms
{
    public delegate void SmartDrawItemEventHandler(object sender, SmartDrawItemEventArgs e);

    /// <summary>
    /// A list bound to a DataTable or DataView. Each row is drawn through the painter and the
    /// draw events, cell by cell under a column header when Columns are defined, or in a grid of
    /// ColumnWidth x ItemHeight cells with MultiColumn. Selection follows the DataRows, so it
    /// survives sorting and filtering of the view; with CheckBoxs the check box of a row shows
    /// and toggles its selection.
    /// </summary>
    public class SmartListBox : Control
    {
        public enum DataSourceTypeEnum
        {
            None,
            DataTable,
            DataView
        }

        /// <summary>
        /// Width taken by the check box at the left of the first displayed column.
        /// </summary>
        internal const int CheckBoxWidth = 18;

        private const int ResizeGrip = 3;
        private const int MinColumnWidth = 10;

        private readonly SmartColumnHeaderCollection m_Columns;
        private readonly VScrollBar m_VScrollBar;
        private readonly HScrollBar m_HScrollBar;
        private ListBoxPainterBase m_Painter;
        // Whether the bars are shown: Control.Visible reads false while the list itself is hidden.
        private bool m_VScrollShown;
        private bool m_HScrollShown;

        private object m_DataSource;
        private DataView m_View;
        private string m_DisplayMember = string.Empty;
        private string m_ValueMember = string.Empty;

        private List<DataRow> m_Selected = new List<DataRow>();
        private int m_AnchorIndex = -1;
        private int m_FocusIndex = -1;
        private int m_PreSelectedIndex = -1;

        private ViewMode m_ViewMode = ViewMode.Details;
        private DrawMode m_DrawMode = DrawMode.Normal;
        private BorderStyle m_BorderStyle = BorderStyle.FixedSingle;
        private int m_ItemHeight = 20;
        private int m_ColumnWidth = 60;
        private Padding m_ItemPadding = new Padding(0);
        private bool m_MultiColumn;
        private bool m_ScrollAlwaysVisible;
        private bool m_GridLines;
        private bool m_CheckBoxs;
        private Color m_GridLinesColor = Color.FromArgb(203, 225, 252);
        private Color m_ColumnStartColor = Color.FromArgb(203, 225, 252);
        private Color m_ColumnEndColor = Color.FromArgb(125, 165, 224);
        private SmartColumnHeader m_SortColumnHeader;
        private SortOrder m_SortOrder = SortOrder.None;

        // Mouse state: a header pressed for a click, a column edge dragged, a selected row
        // pressed in a multi-selection (it becomes the only selection on release unless dragged).
        private int m_PressedColumn = -1;
        private SmartColumnHeader m_ResizeColumn;
        private int m_ResizeStartX;
        private int m_ResizeStartWidth;
        private int m_PendingIndex = -1;
        private bool m_SplitCursor;

        #region Events
        public event SmartDrawItemEventHandler DrawItem;

        /// <summary>
        /// Replaces the painter's row background; the handler may call e.DrawBackground() itself.
        /// </summary>
        public event SmartDrawItemEventHandler DrawBackGround;

        public event EventHandler<SmartDrawSubItemEventArgs> DrawSubItem;

        /// <summary>
        /// Raised for every row when a column is fitted to its contents (double click on its right edge).
        /// </summary>
        public event EventHandler<SmartMeasureColumnWidthArgs> MeasureColumnWidth;

        public event ColumnClickEventHandler ColumnClick;

        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// The row under the mouse changed (PreSelectedIndex).
        /// </summary>
        public event EventHandler PreSelectedIndexChanged;

        /// <summary>
        /// Enter was pressed on the selected row.
        /// </summary>
        public event EventHandler ItemSelected;
        #endregion

        public SmartListBox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);
            BackColor = SystemColors.Window;
            TabStop = true;

            m_Columns = new SmartColumnHeaderCollection(this);
            m_Painter = new DefaultPainter(this);

            m_VScrollBar = new VScrollBar() { Visible = false, TabStop = false };
            m_HScrollBar = new HScrollBar() { Visible = false, TabStop = false };
            m_VScrollBar.ValueChanged += (sender, e) => Invalidate();
            m_HScrollBar.ValueChanged += (sender, e) => Invalidate();
            Controls.Add(m_VScrollBar);
            Controls.Add(m_HScrollBar);
        }

        protected override Size DefaultSize
        {
            get { return new Size(120, 96); }
        }

        #region Data
        [DefaultValue(null)]
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return m_DataSource; }
            set
            {
                m_DataSource = value;
                DataBinding();
            }
        }

        [Browsable(false)]
        public DataSourceTypeEnum DataSourceType
        {
            get
            {
                if (m_DataSource is DataView) return DataSourceTypeEnum.DataView;
                if (m_DataSource is DataTable) return DataSourceTypeEnum.DataTable;
                return DataSourceTypeEnum.None;
            }
        }

        /// <summary>
        /// Column drawn for each row of a list without columns.
        /// </summary>
        [DefaultValue("")]
        public string DisplayMember
        {
            get { return m_DisplayMember; }
            set
            {
                m_DisplayMember = value ?? string.Empty;
                Invalidate();
            }
        }

        [DefaultValue("")]
        public string ValueMember
        {
            get { return m_ValueMember; }
            set { m_ValueMember = value ?? string.Empty; }
        }

        /// <summary>
        /// (Re)attaches the list to DataSource (a DataView, or a DataTable through its default
        /// view) and lays it out again; rows the view no longer holds leave the selection.
        /// </summary>
        public void DataBinding()
        {
            if (m_View != null)
                m_View.ListChanged -= View_ListChanged;

            m_View = m_DataSource as DataView;
            if (m_View == null && m_DataSource is DataTable)
                m_View = ((DataTable)m_DataSource).DefaultView;

            if (m_View != null)
                m_View.ListChanged += View_ListChanged;

            ViewChanged();
        }

        /// <summary>
        /// Clears the selection and the hot row and scrolls back to the first row.
        /// </summary>
        public void Reset()
        {
            m_PreSelectedIndex = -1;
            m_AnchorIndex = m_FocusIndex = -1;
            m_VScrollBar.Value = 0;
            m_HScrollBar.Value = 0;
            SetSelection(new List<DataRow>());
            ScrollBarBounding();
        }

        /// <summary>
        /// The row shown at index, or null when index is outside the view.
        /// </summary>
        public DataRow GetDataRow(int index)
        {
            if (m_View == null || index < 0 || index >= m_View.Count)
                return null;
            return m_View[index].Row;
        }

        private int ItemCount
        {
            get { return m_View == null ? 0 : m_View.Count; }
        }

        private int IndexOf(DataRow row)
        {
            for (int i = 0; i < ItemCount; i++)
            {
                if (m_View[i].Row == row)
                    return i;
            }
            return -1;
        }

        private void View_ListChanged(object sender, ListChangedEventArgs e)
        {
            ViewChanged();
        }

        private void ViewChanged()
        {
            if (m_PreSelectedIndex >= ItemCount)
                m_PreSelectedIndex = -1;

            List<DataRow> kept = m_Selected.FindAll(row => IndexOf(row) != -1);
            if (kept.Count != m_Selected.Count)
                SetSelection(kept);

            ScrollBarBounding();
        }
        #endregion

        #region Appearance
        [DefaultValue(typeof(ViewMode), "Details")]
        public ViewMode ViewMode
        {
            get { return m_ViewMode; }
            set
            {
                m_ViewMode = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Normal: the painter draws the row text or cells. OwnerDraw: only the background is
        /// drawn, and the DrawItem / DrawSubItem handlers or overrides draw the rest.
        /// </summary>
        [DefaultValue(typeof(DrawMode), "Normal")]
        public DrawMode DrawMode
        {
            get { return m_DrawMode; }
            set
            {
                m_DrawMode = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(BorderStyle), "FixedSingle")]
        public BorderStyle BorderStyle
        {
            get { return m_BorderStyle; }
            set
            {
                m_BorderStyle = value;
                ScrollBarBounding();
            }
        }

        [DefaultValue(20)]
        public int ItemHeight
        {
            get { return m_ItemHeight; }
            set
            {
                m_ItemHeight = Math.Max(1, value);
                ScrollBarBounding();
            }
        }

        /// <summary>
        /// Width of one cell of the MultiColumn grid.
        /// </summary>
        [DefaultValue(60)]
        public int ColumnWidth
        {
            get { return m_ColumnWidth; }
            set
            {
                m_ColumnWidth = Math.Max(1, value);
                ScrollBarBounding();
            }
        }

        public Padding ItemPadding
        {
            get { return m_ItemPadding; }
            set
            {
                m_ItemPadding = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Lays the rows out in ColumnWidth wide columns, top to bottom and then left to right,
        /// with a horizontal scroll bar.
        /// </summary>
        [DefaultValue(false)]
        public bool MultiColumn
        {
            get { return m_MultiColumn; }
            set
            {
                m_MultiColumn = value;
                ScrollBarBounding();
            }
        }

        [DefaultValue(false)]
        public bool ScrollAlwaysVisible
        {
            get { return m_ScrollAlwaysVisible; }
            set
            {
                m_ScrollAlwaysVisible = value;
                ScrollBarBounding();
            }
        }

        /// <summary>
        /// Keeps the height (when not docked) to whole rows.
        /// </summary>
        [DefaultValue(false)]
        public bool IntegralHeight { get; set; }

        [DefaultValue(false)]
        public bool MultiSelect { get; set; }

        /// <summary>
        /// Highlights the whole row; otherwise only the first column of a selected row.
        /// </summary>
        [DefaultValue(false)]
        public bool FullRowSelect { get; set; }

        /// <summary>
        /// Highlights the row under the mouse.
        /// </summary>
        [DefaultValue(false)]
        public bool ViewHotLight { get; set; }

        [DefaultValue(false)]
        public bool CheckBoxs
        {
            get { return m_CheckBoxs; }
            set
            {
                m_CheckBoxs = value;
                Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool GridLines
        {
            get { return m_GridLines; }
            set
            {
                m_GridLines = value;
                Invalidate();
            }
        }

        public Color GridLinesColor
        {
            get { return m_GridLinesColor; }
            set
            {
                m_GridLinesColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Top colour of the column header gradient.
        /// </summary>
        public Color ColumnStartColor
        {
            get { return m_ColumnStartColor; }
            set
            {
                m_ColumnStartColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Bottom colour of the column header gradient.
        /// </summary>
        public Color ColumnEndColor
        {
            get { return m_ColumnEndColor; }
            set
            {
                m_ColumnEndColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Shown instead of the control's context menu when the column header is right-clicked.
        /// </summary>
        [DefaultValue(null)]
        public ContextMenuStrip ColumnContextMenuStrip { get; set; }

        /// <summary>
        /// Builds the painter again, e.g. after ItemHeight or Font changed.
        /// </summary>
        public void ResetPainter()
        {
            m_Painter.Dispose();
            m_Painter = new DefaultPainter(this);
            Invalidate();
        }
        #endregion

        #region Columns and sorting
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SmartColumnHeaderCollection Columns
        {
            get { return m_Columns; }
        }

        /// <summary>
        /// The column marked as sorted; a click on a column header makes it that column before
        /// ColumnClick is raised, whose handler orders the view and sets SortOrder.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SmartColumnHeader SortColumnHeader
        {
            get { return m_SortColumnHeader; }
            set
            {
                m_SortColumnHeader = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(SortOrder), "None")]
        public SortOrder SortOrder
        {
            get { return m_SortOrder; }
            set
            {
                m_SortOrder = value;
                Invalidate();
            }
        }

        internal bool HasHeader
        {
            get { return m_Columns.Count > 0 && !m_MultiColumn; }
        }

        private int HeaderHeight
        {
            get { return HasHeader ? Font.Height + 8 : 0; }
        }

        /// <summary>
        /// The columns in display order.
        /// </summary>
        internal List<SmartColumnHeader> GetDisplayColumns()
        {
            List<SmartColumnHeader> columns = new List<SmartColumnHeader>(m_Columns);
            // Stable, so columns with the same DisplayIndex keep their collection order.
            columns.Sort((x, y) => x.DisplayIndex != y.DisplayIndex
                ? x.DisplayIndex.CompareTo(y.DisplayIndex) : m_Columns.IndexOf(x).CompareTo(m_Columns.IndexOf(y)));
            return columns;
        }

        private int TotalColumnWidth
        {
            get
            {
                int width = 0;
                foreach (SmartColumnHeader column in m_Columns)
                    width += column.Width;
                return width;
            }
        }

        /// <summary>
        /// Left edge of a column in client coordinates.
        /// </summary>
        private int GetColumnLeft(SmartColumnHeader column)
        {
            int x = ItemsArea.X - HorizontalOffset;
            foreach (SmartColumnHeader c in GetDisplayColumns())
            {
                if (c == column)
                    break;
                x += c.Width;
            }
            return x;
        }

        /// <summary>
        /// Index in Columns of the column under x, or -1.
        /// </summary>
        public int GetColumnIndexAtPoint(int x)
        {
            if (!HasHeader)
                return -1;

            int left = ItemsArea.X - HorizontalOffset;
            foreach (SmartColumnHeader column in GetDisplayColumns())
            {
                if (x >= left && x < left + column.Width)
                    return m_Columns.IndexOf(column);
                left += column.Width;
            }
            return -1;
        }

        /// <summary>
        /// The resizable column whose right edge is at x, or null.
        /// </summary>
        private SmartColumnHeader GetColumnEdge(int x)
        {
            int right = ItemsArea.X - HorizontalOffset;
            foreach (SmartColumnHeader column in GetDisplayColumns())
            {
                right += column.Width;
                if (!column.Fixed && Math.Abs(x - right) <= ResizeGrip)
                    return column;
            }
            return null;
        }

        /// <summary>
        /// Fits a column to its widest cell: MeasureColumnWidth handlers give each row's width,
        /// otherwise the cell text is measured.
        /// </summary>
        private void FitColumnWidth(SmartColumnHeader column)
        {
            using (Graphics g = CreateGraphics())
            {
                int width = (int)g.MeasureString(column.Text, Font).Width + 12;
                for (int i = 0; i < ItemCount; i++)
                {
                    DataRow row = GetDataRow(i);
                    SmartMeasureColumnWidthArgs e = new SmartMeasureColumnWidthArgs(column, row, i);
                    if (MeasureColumnWidth != null)
                    {
                        MeasureColumnWidth(this, e);
                    }
                    else if (!string.IsNullOrEmpty(column.ColumnName) && row.Table.Columns.Contains(column.ColumnName))
                    {
                        e.Width = (int)g.MeasureString(row[column.ColumnName].ToString(), Font).Width;
                        if (CheckBoxs && column == GetDisplayColumns()[0])
                            e.Width += CheckBoxWidth;
                    }
                    width = Math.Max(width, e.Width);
                }
                column.Width = width;
            }
        }

        protected virtual void OnColumnClick(ColumnClickEventArgs e)
        {
            if (ColumnClick != null)
                ColumnClick(this, e);
        }
        #endregion

        #region Selection
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get { return m_Selected.Count == 0 ? -1 : IndexOf(m_Selected[0]); }
            set { SelectOnly(value); }
        }

        [Browsable(false)]
        public List<int> SelectedIndexs
        {
            get { return m_Selected.ConvertAll(IndexOf); }
        }

        [Browsable(false)]
        public DataRow SelectedDataRow
        {
            get { return m_Selected.Count == 0 ? null : m_Selected[0]; }
        }

        /// <summary>
        /// A copy of the selected rows, so callers may delete them while walking the list.
        /// </summary>
        [Browsable(false)]
        public List<DataRow> SelectedDataRows
        {
            get { return new List<DataRow>(m_Selected); }
        }

        /// <summary>
        /// Index of the row under the mouse, or -1.
        /// </summary>
        [Browsable(false)]
        public int PreSelectedIndex
        {
            get { return m_PreSelectedIndex; }
        }

        private void SelectOnly(int index)
        {
            DataRow row = GetDataRow(index);
            m_AnchorIndex = m_FocusIndex = row == null ? -1 : index;
            EnsureVisible(index);
            SetSelection(row == null ? new List<DataRow>() : new List<DataRow>() { row });
        }

        private void ToggleSelection(int index)
        {
            DataRow row = GetDataRow(index);
            List<DataRow> rows = new List<DataRow>(m_Selected);
            if (!rows.Remove(row))
                rows.Add(row);
            m_AnchorIndex = m_FocusIndex = index;
            SetSelection(rows);
        }

        private void SelectRange(int from, int to)
        {
            List<DataRow> rows = new List<DataRow>();
            for (int i = Math.Min(from, to); i <= Math.Max(from, to); i++)
                rows.Add(GetDataRow(i));
            m_FocusIndex = to;
            EnsureVisible(to);
            SetSelection(rows);
        }

        private void SetSelection(List<DataRow> rows)
        {
            bool changed = rows.Count != m_Selected.Count;
            for (int i = 0; !changed && i < rows.Count; i++)
                changed = rows[i] != m_Selected[i];

            m_Selected = rows;
            if (changed)
            {
                Invalidate();
                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, e);
        }

        private void SetPreSelectedIndex(int index)
        {
            if (m_PreSelectedIndex == index)
                return;

            m_PreSelectedIndex = index;
            Invalidate();
            if (PreSelectedIndexChanged != null)
                PreSelectedIndexChanged(this, EventArgs.Empty);
        }

        protected virtual void OnItemSelected(EventArgs e)
        {
            if (ItemSelected != null)
                ItemSelected(this, e);
        }
        #endregion

        #region Layout and hit testing
        /// <summary>
        /// The vertical scroll bar; its Value is the first shown row.
        /// </summary>
        protected VScrollBar VScrollBar
        {
            get { return m_VScrollBar; }
        }

        private int BorderWidth
        {
            get { return m_BorderStyle == BorderStyle.None ? 0 : m_BorderStyle == BorderStyle.FixedSingle ? 1 : 2; }
        }

        private Rectangle InnerArea
        {
            get
            {
                Rectangle rect = ClientRectangle;
                rect.Inflate(-BorderWidth, -BorderWidth);
                return rect;
            }
        }

        /// <summary>
        /// Where rows are drawn: inside the border, below the header, beside the scroll bars.
        /// </summary>
        private Rectangle ItemsArea
        {
            get
            {
                Rectangle rect = InnerArea;
                rect.Y += HeaderHeight;
                rect.Height -= HeaderHeight;
                if (m_VScrollShown) rect.Width -= m_VScrollBar.Width;
                if (m_HScrollShown) rect.Height -= m_HScrollBar.Height;
                return rect;
            }
        }

        private int HorizontalOffset
        {
            get { return HasHeader ? m_HScrollBar.Value : 0; }
        }

        private int RowsPerColumn
        {
            get { return Math.Max(1, ItemsArea.Height / m_ItemHeight); }
        }

        /// <summary>
        /// Rows (MultiColumn: cells) shown in full.
        /// </summary>
        private int VisibleCount
        {
            get
            {
                Rectangle area = ItemsArea;
                if (m_MultiColumn)
                    return RowsPerColumn * Math.Max(1, area.Width / m_ColumnWidth);
                return Math.Max(1, area.Height / m_ItemHeight);
            }
        }

        /// <summary>
        /// First row shown.
        /// </summary>
        [Browsable(false)]
        public int DisplayFromIndex
        {
            get { return m_MultiColumn ? m_HScrollBar.Value * RowsPerColumn : m_VScrollBar.Value; }
        }

        /// <summary>
        /// One past the last row shown, partly shown rows included.
        /// </summary>
        [Browsable(false)]
        public int DisplayToIndex
        {
            get
            {
                Rectangle area = ItemsArea;
                int shown = m_MultiColumn
                    ? RowsPerColumn * ((area.Width + m_ColumnWidth - 1) / m_ColumnWidth)
                    : (area.Height + m_ItemHeight - 1) / m_ItemHeight;
                return Math.Min(ItemCount, DisplayFromIndex + Math.Max(0, shown));
            }
        }

        /// <summary>
        /// Bounds of the row at index in client coordinates (also for rows scrolled out of view).
        /// </summary>
        public Rectangle GetItemBound(int index)
        {
            Rectangle area = ItemsArea;
            if (m_MultiColumn)
            {
                int rows = RowsPerColumn;
                return new Rectangle(area.X + (index / rows - m_HScrollBar.Value) * m_ColumnWidth,
                    area.Y + (index % rows) * m_ItemHeight, m_ColumnWidth, m_ItemHeight);
            }

            int width = HasHeader ? Math.Max(TotalColumnWidth, area.Width) : area.Width;
            return new Rectangle(area.X - HorizontalOffset, area.Y + (index - m_VScrollBar.Value) * m_ItemHeight, width, m_ItemHeight);
        }

        /// <summary>
        /// Index of the row at p, or -1.
        /// </summary>
        public int GetIndexAtPoint(Point p)
        {
            return HitTest(p).RowIndex;
        }

        public SmartListBoxHitTestInfo HitTest(Point p)
        {
            SmartListBoxHitTestInfo info = new SmartListBoxHitTestInfo();
            Rectangle area = ItemsArea;

            if (HasHeader && p.Y >= area.Top - HeaderHeight && p.Y < area.Top && p.X >= area.Left && p.X < area.Right)
            {
                info.IsColumnHeader = true;
                info.ColumnIndex = GetColumnIndexAtPoint(p.X);
                info.IsColumnOver = info.ColumnIndex != -1;
                return info;
            }
            if (!area.Contains(p))
                return info;

            int index;
            if (m_MultiColumn)
            {
                int rows = RowsPerColumn, row = (p.Y - area.Y) / m_ItemHeight;
                if (row >= rows)
                    return info;
                index = (m_HScrollBar.Value + (p.X - area.X) / m_ColumnWidth) * rows + row;
            }
            else
            {
                index = m_VScrollBar.Value + (p.Y - area.Y) / m_ItemHeight;
            }

            if (index >= ItemCount)
            {
                info.IsRowIndexOver = true;
                info.OverRowIndex = index;
                return info;
            }

            info.RowIndex = index;
            info.Row = GetDataRow(index);
            info.ColumnIndex = GetColumnIndexAtPoint(p.X);
            if (m_CheckBoxs && info.ColumnIndex != -1)
            {
                SmartColumnHeader first = GetDisplayColumns()[0];
                info.IsCheckBox = m_Columns[info.ColumnIndex] == first && p.X < GetColumnLeft(first) + CheckBoxWidth;
            }
            return info;
        }

        /// <summary>
        /// Shows, places and sizes the scroll bars for the rows, columns and size of the list.
        /// </summary>
        protected internal void ScrollBarBounding()
        {
            if (m_VScrollBar == null)
                return;

            Rectangle inner = InnerArea;
            int count = ItemCount, vWidth = m_VScrollBar.Width, hHeight = m_HScrollBar.Height;
            bool vertical = false, horizontal = false;

            // Twice, because one bar takes room from the other direction.
            for (int pass = 0; pass < 2; pass++)
            {
                int width = inner.Width - (vertical ? vWidth : 0);
                int height = inner.Height - HeaderHeight - (horizontal ? hHeight : 0);
                if (m_MultiColumn)
                {
                    int rows = Math.Max(1, height / m_ItemHeight);
                    horizontal = m_ScrollAlwaysVisible || (count + rows - 1) / rows * m_ColumnWidth > width;
                }
                else
                {
                    vertical = m_ScrollAlwaysVisible || count * m_ItemHeight > height;
                    horizontal = HasHeader && TotalColumnWidth > width;
                }
            }

            m_VScrollBar.Visible = m_VScrollShown = vertical;
            m_HScrollBar.Visible = m_HScrollShown = horizontal;
            m_VScrollBar.SetBounds(inner.Right - vWidth, inner.Top, vWidth, Math.Max(0, inner.Height - (horizontal ? hHeight : 0)));
            m_HScrollBar.SetBounds(inner.Left, inner.Bottom - hHeight, Math.Max(0, inner.Width - (vertical ? vWidth : 0)), hHeight);

            Rectangle area = ItemsArea;
            if (m_MultiColumn)
            {
                int rows = RowsPerColumn;
                SetScrollRange(m_VScrollBar, false, 0, 1, 1);
                SetScrollRange(m_HScrollBar, horizontal, (count + rows - 1) / rows, Math.Max(1, area.Width / m_ColumnWidth), 1);
            }
            else
            {
                SetScrollRange(m_VScrollBar, vertical, count, VisibleCount, 1);
                SetScrollRange(m_HScrollBar, horizontal, HasHeader ? TotalColumnWidth : 0, Math.Max(1, area.Width), 20);
            }
            Invalidate();
        }

        private static void SetScrollRange(ScrollBar bar, bool shown, int total, int page, int step)
        {
            int max = Math.Max(0, total - page);
            bar.Minimum = 0;
            bar.Maximum = Math.Max(0, total - 1);
            bar.LargeChange = Math.Max(1, page);
            bar.SmallChange = step;
            bar.Enabled = total > page;
            if (bar.Value > max || !shown)
                bar.Value = shown ? max : 0;
        }

        /// <summary>
        /// Scrolls the row at index into view.
        /// </summary>
        private void EnsureVisible(int index)
        {
            if (index < 0 || index >= ItemCount)
                return;

            ScrollBar bar = m_MultiColumn ? (ScrollBar)m_HScrollBar : m_VScrollBar;
            int position = m_MultiColumn ? index / RowsPerColumn : index;
            int page = m_MultiColumn ? Math.Max(1, ItemsArea.Width / m_ColumnWidth) : VisibleCount;
            if (!(m_MultiColumn ? m_HScrollShown : m_VScrollShown))
                return;
            if (position < bar.Value)
                bar.Value = position;
            else if (position >= bar.Value + page)
                bar.Value = Math.Min(position - page + 1, Math.Max(0, bar.Maximum - bar.LargeChange + 1));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            ScrollBarBounding();
            base.OnSizeChanged(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            ScrollBarBounding();
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (IntegralHeight && Dock == DockStyle.None && (specified & BoundsSpecified.Height) != 0)
            {
                int fixedHeight = 2 * BorderWidth + HeaderHeight
                    + (m_MultiColumn && m_ScrollAlwaysVisible ? SystemInformation.HorizontalScrollBarHeight : 0);
                height = fixedHeight + Math.Max(1, (height - fixedHeight) / m_ItemHeight) * m_ItemHeight;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }
        #endregion

        #region Painting
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle area = ItemsArea;

            g.SetClip(area);
            for (int i = DisplayFromIndex; i < DisplayToIndex; i++)
            {
                bool selected = m_Selected.Contains(GetDataRow(i));
                DrawItemState state = DrawItemState.None;
                if (selected) state |= DrawItemState.Selected;
                if (i == m_PreSelectedIndex) state |= DrawItemState.HotLight;

                Color foreColor = selected && (FullRowSelect || !HasHeader) ? Color.White : ForeColor;
                Rectangle bounds = GetItemBound(i);
                OnDrawItem(new SmartDrawItemEventArgs(m_Painter, g, Font, bounds, i, state, foreColor, BackColor, m_Painter.SelectedBrush, m_Painter.SelectedColors));
                if (m_GridLines)
                    m_Painter.DrawGridLines(g, bounds);
            }
            g.ResetClip();

            if (HasHeader)
            {
                Rectangle header = new Rectangle(area.X, area.Y - HeaderHeight, area.Width, HeaderHeight);
                g.SetClip(header);
                int x = header.X - HorizontalOffset;
                foreach (SmartColumnHeader column in GetDisplayColumns())
                {
                    m_Painter.DrawColumnHeader(g, new Rectangle(x, header.Y, column.Width, header.Height), column);
                    x += column.Width;
                }
                m_Painter.DrawColumnHeader(g, new Rectangle(x, header.Y, header.Right - x, header.Height), null);
                g.ResetClip();
            }

            if (m_VScrollShown && m_HScrollShown)
            {
                using (SolidBrush brush = new SolidBrush(SystemColors.Control))
                    g.FillRectangle(brush, m_VScrollBar.Left, m_HScrollBar.Top, m_VScrollBar.Width, m_HScrollBar.Height);
            }

            OnDrawBorder(new PaintEventArgs(g, ClientRectangle));
            base.OnPaint(e);
        }

        /// <summary>
        /// Draws the border; e.ClipRectangle is the whole control.
        /// </summary>
        protected virtual void OnDrawBorder(PaintEventArgs e)
        {
            Rectangle rect = e.ClipRectangle;
            if (m_BorderStyle == BorderStyle.FixedSingle)
            {
                using (Pen pen = new Pen(Color.FromArgb(160, 160, 160)))
                    e.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            else if (m_BorderStyle == BorderStyle.Fixed3D)
            {
                ControlPaint.DrawBorder3D(e.Graphics, rect, Border3DStyle.Sunken);
            }
        }

        /// <summary>
        /// Draws a row: its background (the DrawBackGround handler, else the painter), then its
        /// cells one per column or, in DrawMode.Normal, its DisplayMember text; then raises DrawItem.
        /// </summary>
        protected virtual void OnDrawItem(SmartDrawItemEventArgs e)
        {
            if (DrawBackGround != null)
                DrawBackGround(this, e);
            else
                e.DrawBackground();

            if (HasHeader)
            {
                DataRow row = GetDataRow(e.Index);
                int x = e.Bounds.X;
                foreach (SmartColumnHeader column in GetDisplayColumns())
                {
                    SmartDrawSubItemEventArgs sub = new SmartDrawSubItemEventArgs(m_Painter, e.Graphics, e.Font,
                        new Rectangle(x, e.Bounds.Y, column.Width, e.Bounds.Height), e.Index, e.State, e.ForeColor, e.BackColor,
                        e.BackgroundBrush, e.SelectedColor);
                    sub.ColumnHeader = column;
                    sub.Row = row;
                    OnDrawSubItems(sub);
                    x += column.Width;
                }
            }
            else if (m_DrawMode == DrawMode.Normal)
            {
                m_Painter.DrawItem(e);
            }

            if (DrawItem != null)
                DrawItem(this, e);
        }

        /// <summary>
        /// Draws a cell: in DrawMode.Normal through the painter; then raises DrawSubItem.
        /// </summary>
        protected virtual void OnDrawSubItems(SmartDrawSubItemEventArgs e)
        {
            if (m_DrawMode == DrawMode.Normal)
                m_Painter.DrawSubItem(e);

            if (DrawSubItem != null)
                DrawSubItem(this, e);
        }

        /// <summary>
        /// Draws a row check box, checked when the row is selected.
        /// </summary>
        public static void OnDrawCheckBox(Graphics graphics, Rectangle bounds, DrawItemState state)
        {
            bool isChecked = (state & (DrawItemState.Selected | DrawItemState.Checked)) != 0;
            ControlPaint.DrawCheckBox(graphics, bounds, ButtonState.Flat | (isChecked ? ButtonState.Checked : ButtonState.Normal));
        }
        #endregion

        #region Mouse and keyboard
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused)
                Focus();

            m_PendingIndex = -1;
            SmartListBoxHitTestInfo hit = HitTest(e.Location);
            if (hit.IsColumnHeader)
            {
                if (e.Button == MouseButtons.Left)
                {
                    m_ResizeColumn = GetColumnEdge(e.X);
                    if (m_ResizeColumn != null)
                    {
                        m_ResizeStartX = e.X;
                        m_ResizeStartWidth = m_ResizeColumn.Width;
                    }
                    else
                    {
                        m_PressedColumn = hit.ColumnIndex;
                    }
                }
            }
            else if (hit.RowIndex != -1)
            {
                bool selected = m_Selected.Contains(hit.Row);
                if (e.Button == MouseButtons.Left)
                {
                    if (MultiSelect && (hit.IsCheckBox || (ModifierKeys & Keys.Control) == Keys.Control))
                        ToggleSelection(hit.RowIndex);
                    else if (MultiSelect && (ModifierKeys & Keys.Shift) == Keys.Shift && m_AnchorIndex != -1)
                        SelectRange(m_AnchorIndex, hit.RowIndex);
                    else if (MultiSelect && selected && m_Selected.Count > 1)
                        m_PendingIndex = hit.RowIndex;
                    else
                        SelectOnly(hit.RowIndex);
                }
                else if (e.Button == MouseButtons.Right && !selected)
                {
                    SelectOnly(hit.RowIndex);
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_ResizeColumn != null)
            {
                m_ResizeColumn.Width = Math.Max(MinColumnWidth, m_ResizeStartWidth + e.X - m_ResizeStartX);
            }
            else
            {
                SmartListBoxHitTestInfo hit = HitTest(e.Location);
                bool split = hit.IsColumnHeader && GetColumnEdge(e.X) != null;
                if (split != m_SplitCursor)
                {
                    m_SplitCursor = split;
                    Cursor = split ? Cursors.VSplit : Cursors.Default;
                }
                SetPreSelectedIndex(hit.RowIndex);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            SmartListBoxHitTestInfo hit = HitTest(e.Location);
            if (m_ResizeColumn == null && m_PressedColumn != -1 && hit.IsColumnHeader && hit.ColumnIndex == m_PressedColumn)
            {
                SortColumnHeader = m_Columns[m_PressedColumn];
                OnColumnClick(new ColumnClickEventArgs(m_PressedColumn));
            }
            if (m_PendingIndex != -1 && hit.RowIndex == m_PendingIndex)
                SelectOnly(m_PendingIndex);

            m_ResizeColumn = null;
            m_PressedColumn = -1;
            m_PendingIndex = -1;
            base.OnMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (HitTest(e.Location).IsColumnHeader)
            {
                SmartColumnHeader column = GetColumnEdge(e.X);
                if (column != null)
                    FitColumnWidth(column);
            }
            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// A double click on the column header fits a column and is not a row's DoubleClick.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            MouseEventArgs me = e as MouseEventArgs;
            if (me != null && HitTest(me.Location).IsColumnHeader)
                return;
            base.OnDoubleClick(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            SetPreSelectedIndex(-1);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ScrollBar bar = m_MultiColumn ? (ScrollBar)m_HScrollBar : m_VScrollBar;
            if (m_MultiColumn ? m_HScrollShown : m_VScrollShown)
            {
                int max = Math.Max(0, bar.Maximum - bar.LargeChange + 1);
                int step = m_MultiColumn ? 1 : 3;
                bar.Value = Math.Max(0, Math.Min(max, bar.Value - Math.Sign(e.Delta) * step));
            }
            base.OnMouseWheel(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            int count = ItemCount;
            int current = m_FocusIndex != -1 ? m_FocusIndex : SelectedIndex;
            int step = m_MultiColumn ? RowsPerColumn : 0;
            int target = -2;

            switch (e.KeyCode)
            {
                case Keys.Up: target = current - 1; break;
                case Keys.Down: target = current + 1; break;
                case Keys.Left: if (step > 0) target = current - step; break;
                case Keys.Right: if (step > 0) target = current + step; break;
                case Keys.PageUp: target = current - VisibleCount; break;
                case Keys.PageDown: target = current + VisibleCount; break;
                case Keys.Home: target = 0; break;
                case Keys.End: target = count - 1; break;
                case Keys.Enter:
                    if (SelectedIndex != -1)
                        OnItemSelected(EventArgs.Empty);
                    break;
            }

            if (target != -2 && count > 0)
            {
                target = Math.Max(0, Math.Min(count - 1, target));
                if (MultiSelect && e.Shift && m_AnchorIndex != -1)
                    SelectRange(m_AnchorIndex, target);
                else
                    SelectOnly(target);
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_CONTEXTMENU = 0x7B;
            if (m.Msg == WM_CONTEXTMENU && ColumnContextMenuStrip != null)
            {
                Point p = PointToClient(MousePosition);
                if (HitTest(p).IsColumnHeader)
                {
                    ColumnContextMenuStrip.Show(this, p);
                    return;
                }
            }
            base.WndProc(ref m);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_View != null)
                    m_View.ListChanged -= View_ListChanged;
                m_Painter.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
