/*
 * Renders tool strips with the professional renderer but with square corners, because the
 * constructor turns off RoundedEdges. The border and background overrides only defer to the base
 * renderer.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;



namespace Gallatia.Windows.Forms
{
    public class SmartToolStripRenderer : ToolStripProfessionalRenderer
    {
        public SmartToolStripRenderer()
        {
            this.RoundedEdges = false;
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            base.OnRenderToolStripBorder(e);
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            base.OnRenderToolStripBackground(e);
        }
    }
}
