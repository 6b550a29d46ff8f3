/*
 * A sealed Control subclass whose constructor, OnPaint and OnPaintBackground all just call the
 * base implementations, so it behaves and paints as a plain Control.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Dorverix.Windows.Forms
{
    [System.ComponentModel.ToolboxItem(typeof(ToolStrip))]
    public sealed class SmartToolStrip : Control
    {
        public SmartToolStrip()
            : base() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }


    }



}
