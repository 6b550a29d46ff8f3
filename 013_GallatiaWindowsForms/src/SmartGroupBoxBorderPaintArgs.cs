/*
 * Extends the standard paint arguments with a clip region, so a border-painting handler gets the
 * graphics, a clip rectangle and an arbitrary region together.
 */
using System.Windows.Forms;
using Gallatia.Drawing;
using System.Drawing;

namespace Gallatia.Windows.Forms
{
    public class SmartGroupBoxBorderPaintArgs : PaintEventArgs
    {
        private System.Drawing.Region m_Region;
        public System.Drawing.Region ClipRegion
        {
            get { return m_Region; }
        }

        public SmartGroupBoxBorderPaintArgs(Graphics graphics, Rectangle clipRect, Region clipRegion)
            : base(graphics, clipRect)
        {
            m_Region = clipRegion;
        }
    }
}
