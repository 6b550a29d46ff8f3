using System.Windows.Forms;
using System;
using System.Drawing;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// Label control that can parse the emoticon.
    /// </summary>
    public sealed class EmoticonLabel : SkinControlBase
    {

        #region Constructor

        /// <summary>
        /// Emoticon label constructor.
        /// </summary>
        public EmoticonLabel()
        {
            this.ForeColorChanged += new EventHandler(InternalForeColorChanged);
            this.BackColorChanged += new EventHandler(InternalBackColorChanged);
        }

        /// <summary>
        /// Release resources and detach the color change handlers.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Removing a new delegate works because delegate equality matches the same target and
            // method.
            this.ForeColorChanged -= new EventHandler(InternalForeColorChanged);
            this.BackColorChanged -= new EventHandler(InternalBackColorChanged);

            base.Dispose(disposing);
        }

        #endregion

        #region Event handle

        private void InternalForeColorChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void InternalBackColorChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Override event method.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Text, colour and size changes all invalidate, so the emoticon text is redrawn with
            // the new values.
            this.Invalidate();
        }

        /// <summary>
        /// Paint event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintCanvas(PaintEventArgs e)
        {
            // The whole surface is cleared first, so text from an earlier paint does not show
            // through.
            e.Graphics.Clear(this.BackColor);

            // Padding is applied to the client area; large padding can make width or height
            // negative.
            Rectangle rect = this.ClientRectangle;
            rect.X += this.Padding.Left;
            rect.Y += this.Padding.Top;
            rect.Width -= this.Padding.Horizontal;
            rect.Height -= this.Padding.Vertical;

            ControlPaint.DrawEmoticonText(this, e.Graphics, rect, this.Font, this.ForeColor, Color.White, this.Text);
        }

        /// <summary>
        /// 发生 SkinControlBase.SizeChanged 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.Invalidate();
        }

        #endregion

    }
}
