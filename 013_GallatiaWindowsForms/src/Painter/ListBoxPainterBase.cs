using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Gallatia.Windows.Forms.Painter
{
    /// <summary>
    /// The list box's standard look: a blue gradient for selected rows, a lighter one for the row
    /// under the mouse, text cells with optional grid lines and gradient column headers. The
    /// selection brush is made for the owner's ItemHeight, so the owner rebuilds its painter
    /// (ResetPainter) after changing it.
    /// </summary>
    public abstract class ListBoxPainterBase : IListBoxPainter, IDisposable
    {
        private readonly SmartListBox m_Owner;
        private LinearGradientBrush m_SelectedBrush;

        /// <summary>
        /// Selection frame colours: top, right, bottom, left.
        /// </summary>
        private readonly Color[] m_SelectedColors = new Color[]
        {
            Color.FromArgb(192, 225, 255), Color.FromArgb(47, 118, 224),
            Color.FromArgb(47, 118, 224), Color.FromArgb(192, 225, 255)
        };

        protected ListBoxPainterBase(SmartListBox owner)
        {
            m_Owner = owner;

            Rectangle rect = new Rectangle(0, 0, 4096, Math.Max(owner.ItemHeight, 1));
            m_SelectedBrush = new LinearGradientBrush(rect, Color.FromArgb(123, 179, 254), Color.FromArgb(43, 133, 255), LinearGradientMode.Vertical);
            m_SelectedBrush.InterpolationColors = new ColorBlend()
            {
                Colors = new Color[] { Color.FromArgb(123, 179, 254), Color.FromArgb(48, 137, 255), Color.FromArgb(8, 113, 254), Color.FromArgb(43, 133, 255) },
                Positions = new float[] { 0f, 0.5f, 0.5f, 1f }
            };
        }

        protected SmartListBox Owner
        {
            get { return m_Owner; }
        }

        public LinearGradientBrush SelectedBrush
        {
            get { return m_SelectedBrush; }
        }

        public Color[] SelectedColors
        {
            get { return m_SelectedColors; }
        }

        public virtual void DrawBackground(SmartDrawItemEventArgs e)
        {
            Rectangle bounds = e.Bounds;
            // Without full-row selection only the first column is highlighted.
            if (!m_Owner.FullRowSelect && m_Owner.HasHeader)
                bounds.Width = Math.Min(bounds.Width, m_Owner.GetDisplayColumns()[0].Width);

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                LinearGradientBrush brush = e.BackgroundBrush ?? m_SelectedBrush;
                brush.ResetTransform();
                brush.TranslateTransform(0, bounds.Y);
                e.Graphics.FillRectangle(brush, bounds);

                Color[] colors = e.SelectedColor ?? m_SelectedColors;
                using (Pen pen = new Pen(colors[SideTop]))
                    e.Graphics.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);
                using (Pen pen = new Pen(colors[SideRight]))
                    e.Graphics.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
                using (Pen pen = new Pen(colors[SideBottom]))
                    e.Graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                using (Pen pen = new Pen(colors[SideLeft]))
                    e.Graphics.DrawLine(pen, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom - 1);
            }
            else if ((e.State & DrawItemState.HotLight) == DrawItemState.HotLight && m_Owner.ViewHotLight)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(bounds, Color.FromArgb(235, 243, 254), Color.FromArgb(186, 215, 255), LinearGradientMode.Vertical))
                    e.Graphics.FillRectangle(brush, bounds);
                using (Pen pen = new Pen(Color.FromArgb(166, 201, 255)))
                    e.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }
        }

        /// <summary>
        /// Draws the row's DisplayMember value (a list without columns).
        /// </summary>
        public virtual void DrawItem(SmartDrawItemEventArgs e)
        {
            DataRow row = m_Owner.GetDataRow(e.Index);
            string text = GetText(row, m_Owner.DisplayMember);
            Rectangle bounds = Deflate(e.Bounds, m_Owner.ItemPadding);
            DrawText(e.Graphics, text, e.Font, e.ForeColor, bounds, HorizontalAlignment.Left);
        }

        /// <summary>
        /// Draws one cell: the check box in the first displayed column, then the value of the
        /// column's ColumnName.
        /// </summary>
        public virtual void DrawSubItem(SmartDrawSubItemEventArgs e)
        {
            Rectangle bounds = Deflate(e.Bounds, m_Owner.ItemPadding);
            if (m_Owner.CheckBoxs && e.ColumnHeader == m_Owner.GetDisplayColumns()[0])
            {
                SmartListBox.OnDrawCheckBox(e.Graphics, new Rectangle(bounds.X + 1, e.Bounds.Y + (e.Bounds.Height - 15) / 2, 15, 15), e.State);
                bounds.X += SmartListBox.CheckBoxWidth;
                bounds.Width -= SmartListBox.CheckBoxWidth;
            }

            DrawText(e.Graphics, GetText(e.Row, e.ColumnHeader.ColumnName), e.Font, e.ForeColor, bounds, e.ColumnHeader.TextAlign);
        }

        public virtual void DrawGridLines(Graphics graphics, Rectangle bounds)
        {
            using (Pen pen = new Pen(m_Owner.GridLinesColor))
            {
                graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                if (!m_Owner.HasHeader)
                    return;

                int x = bounds.X;
                foreach (SmartColumnHeader column in m_Owner.GetDisplayColumns())
                {
                    x += column.Width;
                    graphics.DrawLine(pen, x - 1, bounds.Top, x - 1, bounds.Bottom - 1);
                }
            }
        }

        public virtual void DrawColumnHeader(Graphics graphics, Rectangle bounds, SmartColumnHeader column)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;

            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, m_Owner.ColumnStartColor, m_Owner.ColumnEndColor, LinearGradientMode.Vertical))
                graphics.FillRectangle(brush, bounds);
            if (column == null)
                return;

            using (Pen pen = new Pen(m_Owner.ColumnEndColor))
                graphics.DrawLine(pen, bounds.Right - 1, bounds.Top + 2, bounds.Right - 1, bounds.Bottom - 3);

            Rectangle textBounds = new Rectangle(bounds.X + 3, bounds.Y, bounds.Width - 6, bounds.Height);
            if (column == m_Owner.SortColumnHeader && m_Owner.SortOrder != SortOrder.None)
            {
                // A small triangle at the right edge: pointing up for ascending, down for descending.
                int x = bounds.Right - 12, y = bounds.Y + bounds.Height / 2;
                Point[] glyph = m_Owner.SortOrder == SortOrder.Ascending
                    ? new Point[] { new Point(x, y + 2), new Point(x + 7, y + 2), new Point(x + 3, y - 2) }
                    : new Point[] { new Point(x, y - 2), new Point(x + 7, y - 2), new Point(x + 3, y + 2) };
                using (SolidBrush brush = new SolidBrush(m_Owner.ForeColor))
                    graphics.FillPolygon(brush, glyph);
                textBounds.Width -= 12;
            }
            DrawText(graphics, column.Text, m_Owner.Font, m_Owner.ForeColor, textBounds, column.TextAlign);
        }

        public void Dispose()
        {
            if (m_SelectedBrush != null)
            {
                m_SelectedBrush.Dispose();
                m_SelectedBrush = null;
            }
        }

        private const int SideTop = 0;
        private const int SideRight = 1;
        private const int SideBottom = 2;
        private const int SideLeft = 3;

        private static string GetText(DataRow row, string columnName)
        {
            if (row == null || row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
                return string.Empty;
            if (string.IsNullOrEmpty(columnName) || !row.Table.Columns.Contains(columnName))
                return string.Empty;
            return row[columnName].ToString();
        }

        private static Rectangle Deflate(Rectangle bounds, Padding padding)
        {
            return new Rectangle(bounds.X + padding.Left, bounds.Y + padding.Top, bounds.Width - padding.Horizontal, bounds.Height - padding.Vertical);
        }

        private static void DrawText(Graphics graphics, string text, Font font, Color color, Rectangle bounds, HorizontalAlignment align)
        {
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            using (SolidBrush brush = new SolidBrush(color))
            {
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = align == HorizontalAlignment.Center ? StringAlignment.Center
                    : align == HorizontalAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
                graphics.DrawString(text, font, brush, bounds, format);
            }
        }
    }
}
