namespace Dorverix.CafeMessenger
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Base of the customer-call (MCID) windows: a borderless, double-buffered form painted in
    /// three steps, border, caption and content, each of which a window may replace.
    /// </summary>
    public class McidFormBase : UxForm
    {
        public McidFormBase()
        {
            FormBorderStyle = FormBorderStyle.None;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            OnPaintBorder(e);
            OnPaintCaption(e);
            OnPaintCustom(e);
        }

        protected virtual void OnPaintBorder(PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected virtual void OnPaintCaption(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(4, 0, ClientSize.Width - 8, Padding.Top + Font.Height + 4), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        /// <summary>Paints the window's own content after the border and caption.</summary>
        protected virtual void OnPaintCustom(PaintEventArgs e)
        {
        }
    }
}
