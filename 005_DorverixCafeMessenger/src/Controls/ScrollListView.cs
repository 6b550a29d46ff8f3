/*
 * Extends the list view with a scroll event, a settable row height and grid lines drawn in a
 * chosen colour. WndProc does most of the work. Before the base control handles a message, it
 * records whether the user is scrolling down. Afterwards, it turns scroll-bar, wheel and key
 * messages into ScrollChanged events through OnScroll. On paint, it draws its own grid lines over
 * the details view, laid out in the direction recorded earlier. OwnerGridLineColor keeps the
 * native grid lines off so that only the drawn ones show.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger.Controls
{
    public class ScrollListView : ListView
    {
        public event ScrollEventHandler ScrollChanged;

        /// <summary>
        /// Row height is forced through a small-image list whose images are one pixel wide and
        /// ItemHeight pixels tall, because the list view sizes its rows to fit their images. A new
        /// list is built only when the value changes.
        /// </summary>
        public int ItemHeight
        {
            get { return _itemHeight; }
            set
            {
                if (_itemHeight != value)
                {
                    _itemHeight = value;
                    ImageList list = new ImageList();
                    list.ImageSize = new Size(1, _itemHeight);
                    this.SmallImageList = list;
                }
            }
        }

        public int ShownCount
        {
            // Counts the rows that fit in the visible area, rounded up, plus one more. A 100-pixel
            // area with 24-pixel rows gives ceil(4.17) = 5, plus 1 = 6.
            get { return (int)Math.Ceiling((double)DisplayRectangle.Height / ItemHeight) + 1; }
        }

        public int VScrollMin 
        {
            get
            {
                // Asks Windows for the live vertical range on every read and refreshes both cached
                // fields.
                Dorverix.Windows.Win32.GetScrollRange(this.Handle, (int)Dorverix.Windows.SBOrientation.SB_VERT, out _vScrollMin, out _vScrollMax);
                return _vScrollMin;
            }
        }

        public int VScrollMax
        {
            get
            {
                Dorverix.Windows.Win32.GetScrollRange(this.Handle, (int)Dorverix.Windows.SBOrientation.SB_VERT, out _vScrollMin, out _vScrollMax);
                return _vScrollMax;
            }
        }

        public new bool GridLines
        {
            get
            {
                // While custom grid lines are on, this reports true so the paint code in WndProc
                // still draws them. Setting it is then ignored, so the native lines stay off.
                if (this.OwnerGridLineColor)
                    return true;
                else
                    return base.GridLines;
            }
            set
            {
                if (!this.OwnerGridLineColor)
                    base.GridLines = value;
            }
        }

        public Color GridLinesColor
        {
            get { return _gridLinesColor; }
            set { _gridLinesColor = value; }
        }

        public bool OwnerGridLineColor
        {
            get { return _ownerGridLineColor; }
            set
            {
                // Turning custom lines on switches the native ones off so they are not drawn
                // underneath. Turning custom lines off does not bring the native ones back.
                _ownerGridLineColor = value;
                if(_ownerGridLineColor)
                    base.GridLines = false;
            }
        }

        #region variables
        private int _itemHeight = 24;
        private int _vScrollMin;
        private int _vScrollMax;

        private bool _ownerGridLineColor = false;
        /// <summary>
        /// Direction of the latest wheel or scroll-bar move. It is set at the start of WndProc and
        /// read by the grid-line loop.
        /// </summary>
        private bool scrollDown;
        private int lastScroll;
        private Color _gridLinesColor;
        /// <summary>
        /// The last two positions reported through OnScroll: pastPos is the newest and pastestPos
        /// the one before it.
        /// </summary>
        private int pastestPos = 0;
        private int pastPos = 0;
        #endregion

        #region methods
        public ScrollListView()
        {
            ItemHeight = _itemHeight;
            this.DoubleBuffered = true;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == Dorverix.Windows.Win32.WM_MOUSEWHEEL)
            {
                // A wheel message carries its signed delta in the high word of wParam, and a
                // negative value is taken as scrolling down.
                scrollDown = ((Int64)m.WParam >> 16 < 0);
            }
            if(m.Msg == Dorverix.Windows.Win32.WM_VSCROLL)
            {
                // For a vertical scroll message, the high word holds the thumb position. Moving
                // past the last seen position counts as scrolling down.
                int wParam = m.WParam.ToInt32() >> 16;
                scrollDown = wParam > this.lastScroll;
                this.lastScroll = wParam;
            }

            // The base control runs first so that the scroll position read below already reflects
            // this message.
            base.WndProc(ref m);

            if (Items.Count > 0)
            {
                bool bScrolling = false;
                ScrollOrientation barType = ScrollOrientation.VerticalScroll;
                ScrollEventType scrollType = ScrollEventType.SmallIncrement;
                int barConst = Dorverix.Windows.Win32.SB_VERT;

                switch (m.Msg)
                {
                    case Dorverix.Windows.Win32.WM_VSCROLL:
                    case Dorverix.Windows.Win32.WM_MOUSEWHEEL:
                        // The low word of wParam is the scroll request code, cast straight to
                        // ScrollEventType.
                        scrollType = (ScrollEventType)(m.WParam.ToInt64() & 0xFFFF);
                        bScrolling = true;
                        break;

                    case Dorverix.Windows.Win32.WM_HSCROLL:
                        barConst = Dorverix.Windows.Win32.SB_HORZ;
                        barType = ScrollOrientation.HorizontalScroll;
                        scrollType = (ScrollEventType)(m.WParam.ToInt32() & 0xFFFF);
                        bScrolling = true;
                        break;

                    case Dorverix.Windows.Win32.WM_KEYUP:
                        if (m.WParam == (IntPtr)Keys.Up)
                        {
                            scrollType = ScrollEventType.SmallDecrement;
                            bScrolling = true;
                        }
                        break;

                    case Dorverix.Windows.Win32.WM_KEYDOWN:
                        if (m.WParam == (IntPtr)Keys.Down || m.WParam == (IntPtr)Keys.End || m.WParam == (IntPtr)Keys.Up)
                        {
                            scrollType = ScrollEventType.SmallIncrement;
                            bScrolling = true;
                        }
                        break;
                }

                if (bScrolling)
                {
                    int pos = Dorverix.Windows.Win32.GetScrollPos(this.Handle, barConst);
                    // An event fires unless the position equals both of the last two. Staying at 5
                    // after moving from 0 to 5 fires once more with old and new both 5, which lets
                    // OnScroll report an end. A third 5 is then dropped.
                    if (pos != pastPos || pos != pastestPos)
                    {
                        OnScroll(new ScrollEventArgs(scrollType, pastPos, pos, barType));
                        pastestPos = pastPos;
                        pastPos = pos;
                    }
                }
            }

            if (m.Msg == Dorverix.Windows.Win32.WM_PAINT && OwnerGridLineColor && GridLines && Items.Count > 0 && View == View.Details)
            {
                using (Graphics g = CreateGraphics())
                {
                    using (Pen p = new Pen(GridLinesColor))
                    {
                        // Vertical lines sit at each column's right edge, shifted by the
                        // horizontal scroll offset. Columns 100 and 80 wide, scrolled by 30, give
                        // lines at x = 70 and 150.
                        int x = -Dorverix.Windows.Win32.GetScrollPos(this.Handle, Dorverix.Windows.Win32.SB_HORZ);
                        for (int i = 0; i < Columns.Count; i++)
                        {
                            x += Columns[i].Width;
                            g.DrawLine(p, new Point(x, 0), new Point(x, ClientSize.Height));
                        }

                        int LastItemBottom = Items[0].Bounds.Bottom - 1;
                        int height = this.Height - Items[0].Bounds.Y;
                        int itemHeight = Items[0].Bounds.Height;
                        // Lines are one row height apart, starting from the first item's bottom
                        // edge. Downward scrolling draws from the bottom up. With the item at y
                        // 20, 24 high, and the control 200 tall, the bottom line is 43 and height
                        // is 180. Down draws 211, 187 … 43; up draws 43, 67 … 163.
                        for (int y = scrollDown ? LastItemBottom + height / itemHeight * itemHeight : LastItemBottom;
                            scrollDown ? y >= LastItemBottom : y < height; y += scrollDown ? -itemHeight : itemHeight)
                        {
                            g.DrawLine(p, new Point(0, y), new Point(ClientSize.Width, y));
                        }
                    }
                }
            }
        }

        protected virtual void OnScroll(ScrollEventArgs e)
        {
            // Subscribers are told before the end check below, so they also receive the First or
            // Last event it raises.
            if (ScrollChanged != null)
                ScrollChanged(this, e);

            switch (e.Type)
            {
                case ScrollEventType.First:
                    break;
                case ScrollEventType.SmallDecrement:
                case ScrollEventType.SmallIncrement:
                case ScrollEventType.LargeDecrement:
                case ScrollEventType.LargeIncrement:
                case ScrollEventType.ThumbPosition:
                case ScrollEventType.ThumbTrack:
                    // A step or thumb move that leaves the position unchanged means the list is at
                    // an end. Above 0 this is reported as Last, at 0 as First. The recursion stops
                    // after one level because neither type reaches this branch.
                    if (e.NewValue == e.OldValue)
                    {
                        if (e.NewValue > 0)
                        {
                            OnScroll(new ScrollEventArgs(ScrollEventType.Last, e.OldValue, e.NewValue, e.ScrollOrientation));
                        }
                        else
                        {
                            OnScroll(new ScrollEventArgs(ScrollEventType.First, e.OldValue, e.NewValue, e.ScrollOrientation));
                        }
                    }
                    break;
            }
        }

        #endregion
    }
}
