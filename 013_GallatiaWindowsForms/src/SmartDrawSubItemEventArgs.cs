/*
 * Extends the item drawing arguments with the column header and data row of the cell being drawn,
 * so a painter can draw one sub-item. The constructors only forward to the matching base
 * constructors, and ColumnHeader and Row stay null until code in this assembly sets them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Gallatia.Windows.Forms.Painter;

namespace Gallatia.Windows.Forms {
    public class SmartDrawSubItemEventArgs : SmartDrawItemEventArgs {
        SmartColumnHeader columnHeader;

        DataRow row;

        public SmartColumnHeader ColumnHeader {
            get { return columnHeader; }
            internal set { columnHeader = value; }
        }

        public DataRow Row {
            get { return row; }
            internal set { row = value; }
        }

        public SmartDrawSubItemEventArgs(IListBoxPainter painter, Graphics graphics, Font font, Rectangle rect, Int32 index, DrawItemState state)
            : base(painter, graphics, font, rect, index, state) {
        }

        public SmartDrawSubItemEventArgs(IListBoxPainter painter, Graphics graphics, Font font, Rectangle rect, Int32 index, DrawItemState state, Color foreColor, Color backColor)
            : base(painter, graphics, font, rect, index, state, foreColor, backColor) {
        }

        /// <summary>
        /// The only constructor here that supplies a background brush and selection colors; with
        /// the other two, those stay null.
        /// </summary>
        public SmartDrawSubItemEventArgs(IListBoxPainter painter, Graphics graphics, Font font, Rectangle rect, Int32 index, DrawItemState state, Color foreColor, Color backColor, System.Drawing.Drawing2D.LinearGradientBrush backBrush, Color[] selectColors)
            : base(painter, graphics, font, rect, index, state, foreColor, backColor, backBrush, selectColors) {
        }
    }
}
