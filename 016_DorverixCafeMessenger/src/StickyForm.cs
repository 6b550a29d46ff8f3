namespace Dorverix.CafeMessenger
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Makes a form snap to the edges of the screen's working area and of the registered
    /// reference forms (such as the main window) when it is moved within SnapGap pixels of them.
    /// </summary>
    public class StickyForm
    {
        private const int SnapGap = 10;

        private static readonly List<Form> ReferenceForms = new List<Form>();

        private readonly Form _form;
        private bool _moving;

        public StickyForm(Form form)
        {
            _form = form;
            _form.Move += Form_Move;
        }

        public static void RegisterExternalReferenceForm(Form form)
        {
            if (!ReferenceForms.Contains(form))
                ReferenceForms.Add(form);
        }

        public static void UnregisterExternalReferenceForm(Form form)
        {
            ReferenceForms.Remove(form);
        }

        private void Form_Move(object sender, EventArgs e)
        {
            if (_moving || _form.WindowState != FormWindowState.Normal)
                return;

            Rectangle bounds = _form.Bounds;
            Rectangle area = Screen.FromControl(_form).WorkingArea;
            int x = SnapInside(bounds.Left, bounds.Width, area.Left, area.Right);
            int y = SnapInside(bounds.Top, bounds.Height, area.Top, area.Bottom);

            foreach (Form other in ReferenceForms)
            {
                if (other == _form || other.IsDisposed || !other.Visible)
                    continue;

                Rectangle r = other.Bounds;
                // Side by side only when the forms overlap vertically, one above the other only
                // when they overlap horizontally.
                if (bounds.Bottom >= r.Top && bounds.Top <= r.Bottom)
                {
                    if (Math.Abs(bounds.Left - r.Right) <= SnapGap) x = r.Right;
                    else if (Math.Abs(bounds.Right - r.Left) <= SnapGap) x = r.Left - bounds.Width;
                }
                if (bounds.Right >= r.Left && bounds.Left <= r.Right)
                {
                    if (Math.Abs(bounds.Top - r.Bottom) <= SnapGap) y = r.Bottom;
                    else if (Math.Abs(bounds.Bottom - r.Top) <= SnapGap) y = r.Top - bounds.Height;
                }
            }

            if (x != bounds.Left || y != bounds.Top)
            {
                _moving = true;
                _form.Location = new Point(x, y);
                _moving = false;
            }
        }

        private static int SnapInside(int pos, int size, int min, int max)
        {
            if (Math.Abs(pos - min) <= SnapGap) return min;
            if (Math.Abs(pos + size - max) <= SnapGap) return max - size;
            return pos;
        }
    }
}
