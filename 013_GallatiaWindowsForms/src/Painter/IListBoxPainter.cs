using System.Drawing;

namespace Gallatia.Windows.Forms.Painter
{
    /// <summary>
    /// Draws the parts of a <see cref="SmartListBox"/>: row backgrounds, rows, cells and column headers.
    /// </summary>
    public interface IListBoxPainter
    {
        void DrawBackground(SmartDrawItemEventArgs e);

        void DrawItem(SmartDrawItemEventArgs e);

        void DrawSubItem(SmartDrawSubItemEventArgs e);

        /// <summary>
        /// Draws the grid lines of one row: below it and right of each column.
        /// </summary>
        void DrawGridLines(Graphics graphics, Rectangle bounds);

        /// <summary>
        /// Draws one column header; column is null for the empty header space right of the last column.
        /// </summary>
        void DrawColumnHeader(Graphics graphics, Rectangle bounds, SmartColumnHeader column);
    }
}
