namespace Dorverix.CafeMessenger
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A small borderless window kept on the desktop: it is dragged by its body, has a close box
    /// at its right end (CloseButtonClicked) and lets the form paint its content in OnPaintChild.
    /// </summary>
    public class FloatingSkinForm : UxForm
    {
        private const int CloseBoxSize = 10;

        private Point _dragOffset;
        private bool _dragging;

        public event EventHandler CloseButtonClicked;

        public FloatingSkinForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        protected Rectangle CloseButtonBounds
        {
            get { return new Rectangle(ClientSize.Width - CloseBoxSize - 6, (ClientSize.Height - CloseBoxSize) / 2, CloseBoxSize, CloseBoxSize); }
        }

        /// <summary>Paints the form's content over the border and the close box.</summary>
        protected virtual void OnPaintChild(PaintEventArgs e)
        {
        }

        protected virtual void OnCloseButtonClick()
        {
            if (CloseButtonClicked != null)
                CloseButtonClicked(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);

            Rectangle box = CloseButtonBounds;
            using (Pen pen = new Pen(SystemColors.ControlDarkDark, 2))
            {
                e.Graphics.DrawLine(pen, box.Left, box.Top, box.Right, box.Bottom);
                e.Graphics.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Top);
            }
            OnPaintChild(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && !CloseButtonBounds.Contains(e.Location))
            {
                _dragging = true;
                _dragOffset = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragging)
                Location = new Point(Location.X + e.X - _dragOffset.X, Location.Y + e.Y - _dragOffset.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!_dragging && e.Button == MouseButtons.Left && CloseButtonBounds.Contains(e.Location))
                OnCloseButtonClick();
            _dragging = false;
        }
    }
}
