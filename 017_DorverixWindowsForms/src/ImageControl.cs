/*
 * Displays an Image in a custom-painted control. With a ZoomFactor of 1 the image is shrunk to fit
 * and centred; any other ZoomFactor draws it at that scale in a viewport the user can pan. Two
 * private ThinScrollBar objects draw nothing and only store clamped horizontal and vertical
 * offsets. SetScrollValue sets their ranges from the zoomed image size minus the padded client
 * size. Left-button drags in OnMouseMove shift those offsets and request a repaint, and OnPaint
 * turns them into the source rectangle passed to Graphics.DrawImage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Drawing.Drawing2D;
namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// Control for paint Image on client area.
    /// </summary>
    /// <remarks>
    /// 이미지 컨트롤
    /// </remarks>
    public class ImageControl : Control
    {
        /// <summary>
        /// Raised by the DisplayZoomFactor setter when the fit-to-window scale actually changes.
        /// </summary>
        public event EventHandler DisplayZoomFactorChanged;

        [DefaultValue(null)]
        [Description("이미지를 가져오거나 설정합니다.")]
        public Image Image
        {
            get { return _image; }
            set
            {
                // Compared by reference, so assigning the same instance again does not reset the
                // view; clearing _hasMoveHistory makes SetScrollValue centre the new image.
                if (!object.ReferenceEquals(_image, value))
                {
                    _image = value;
                    _hasMoveHistory = false;
                    SetScrollValue();
                    Invalidate();
                }
            }
        }

        [DefaultValue(1f)]
        [Description("ZoomFactor를 가져오거나 설정합니다.")]
        public float ZoomFactor
        {
            get { return _userZoomFactor; }
            set
            {
                // Move history is not cleared here, so after a drag SetScrollValue keeps the
                // current offsets instead of re-centring them.
                if (_userZoomFactor != value)
                {
                    _userZoomFactor = value;

                    SetScrollValue();
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        public float DisplayZoomFactor
        {
            // Scale actually used when drawing in fit mode; only OnPaint's ZoomFactor == 1 branch
            // assigns it.
            get { return _zoomFactor; }
            private set
            {
                if (_zoomFactor != value)
                {
                    _zoomFactor = value;

                    if (DisplayZoomFactorChanged != null)
                    {
                        DisplayZoomFactorChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        private float _userZoomFactor = 1f;
        private float _zoomFactor = 1f;

        #region --null--
        /// <summary>
        /// Disposed in Dispose; the Image setter does not dispose an image it replaces.
        /// </summary>
        private Image _image;

        /// <summary>
        /// Offsets only: these are never added to Controls or drawn.
        /// </summary>
        private ThinScrollBar _hs = new ThinScrollBar();
        private ThinScrollBar _vs = new ThinScrollBar();

        private bool _isMoveable;

        private bool _isMouseDown;
        private Point _pastPoint;

        /// <summary>
        /// Set once a drag really changes an offset; while it is set, SetScrollValue leaves the
        /// offsets alone instead of centring them.
        /// </summary>
        private bool _hasMoveHistory;
        #endregion

        public ImageControl()
            : base()
        {
            // Owner-drawn, double-buffered painting that is repainted on every resize.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public ImageControl(String text)
            : base(text)
        {
        }

        public ImageControl(String text, int left, int top, int width, int height)
            : base(text, left, top, width, height)
        {
        }

        public ImageControl(Control parent, String text)
            : base(parent, text)
        {
        }

        public ImageControl(Control parent, String text, int left, int top, int width, int height)
            : base(parent, text, left, top, width, height)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes whichever image is current, so the control ends up owning the image
            // assigned last.
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Each offset's range is the zoomed size minus the padded client size. For example, a 1000
        /// px wide image at ZoomFactor 2 in an 800 px client gives a max of 1200 and, without
        /// history, a value of 600, the middle. When the image is smaller than the client the max
        /// is negative and clamping puts the value at 0.
        /// </summary>
        private void SetScrollValue()
        {
            if (_image == null) { return; }

            int sourceWidth = _image.Width;
            int sourceHeight = _image.Height;

            int surfaceWidth = (int)(sourceWidth * ZoomFactor);
            int surfaceHeight = (int)(sourceHeight * ZoomFactor);

            int clientWidth = this.Width - this.Padding.Horizontal;
            int clientHeight = this.Height - this.Padding.Vertical;

            _vs.MaxValue = surfaceHeight - clientHeight;
            _hs.MaxValue = surfaceWidth - clientWidth;

            if (!_hasMoveHistory)
            {
                _vs.Value = (int)((surfaceHeight - clientHeight) / 2f);
                _hs.Value = (int)((surfaceWidth - clientWidth) / 2f);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // A drag starts only with the left button, and only while panning is enabled.
            if (!IsMoveable) { return; }
            if (e.Button != MouseButtons.Left) { return; }

            _isMouseDown = true;
            _pastPoint = e.Location;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Cleared for any button, which ends a drag.
            _isMouseDown = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (!_isMouseDown) { return; }

            // Deltas are measured from the previous move event, because _pastPoint is updated on
            // each move below.
            int dx = (e.X - (_pastPoint.X));
            int dy = (e.Y - (_pastPoint.Y));

            // Both axes are applied before the check. SetValue returns true only when the clamped
            // value changed, so dragging against an edge causes no repaint and sets no history.
            bool isYScroll = _vs.SetValue(_vs.Value + dy);
            bool isXScroll = _hs.SetValue(_hs.Value + dx);

            _pastPoint = e.Location;

            if (isXScroll || isYScroll)
            {
                _hasMoveHistory = true;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (_image == null) { return; }

            Graphics g = e.Graphics;
            // Areas not covered by the image are left white.
            g.Clear(Color.White);

            /// X,Y는 이미지를 Surface에 드로잉할 때의 좌상단 좌표
            /// sourceX,sourceY는 그리는 이미지의 좌상단 좌표

            // 원본 이미지 크기
            int sourceWidth = _image.Width;
            int sourceHeight = _image.Height;

            Rectangle eRect;
            ImageAttributes imageAttr = new ImageAttributes();

            #region --Zoom--
            // ZoomFactor 1 means fit to window, not actual size.
            if (ZoomFactor == 1f)
            {
                float ratioVertical = (float)(this.Height - this.Padding.Vertical) / (float)sourceHeight;
                float ratioHorizon = (float)(this.Width - this.Padding.Horizontal) / (float)sourceWidth;

                // The smaller ratio keeps the aspect ratio, and the cap at 1 means images are
                // shrunk but never enlarged. For example, a 1000x500 image in a 400x400 control
                // with no padding gives ratios 0.8 and 0.4, so it is drawn 400x200 at (0,100).
                float ratio = Math.Min(ratioVertical, ratioHorizon);

                if (ratio > 1f)
                {
                    ratio = 1f;
                }

                DisplayZoomFactor = ratio;

                eRect = new Rectangle();
                eRect.Width = (int)(sourceWidth * ratio);
                eRect.Height = (int)(sourceHeight * ratio);
                // Centring uses the full control size, not the padded area.
                eRect.X = (this.Width - eRect.Width) / 2;
                eRect.Y = (this.Height - eRect.Height) / 2;

                g.DrawImage(_image, eRect, 0, 0, sourceWidth, sourceHeight, GraphicsUnit.Pixel, imageAttr);

                ImgRect = eRect;
                sourceX = 0;
                sourceY = 0;
            }
            else
            {
                //확대시
                if (ZoomFactor > 1f)
                {
                    // Enlarged pixels show as solid blocks instead of being smoothed.
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                }

                // 클라이언트 영역
                int clientWidth = this.Width - this.Padding.Horizontal;
                int clientHeight = this.Height - this.Padding.Vertical;
                // Surface 크기
                float surfaceWidth = sourceWidth * ZoomFactor;
                float surfaceHeight = sourceHeight * ZoomFactor;

                // 스크롤 위치
                float scrollVV = surfaceWidth - clientWidth - _hs.Value;
                float scrollHV = surfaceHeight - clientHeight - _vs.Value;

                // Panning is switched on or off only in the zoomed branch. Turning it off also
                // clears move history through the IsMoveable setter.
                if (IsMoveable && surfaceWidth < clientWidth && surfaceHeight < clientHeight)
                {
                    IsMoveable = false;
                }
                else
                {
                    IsMoveable = true;
                }

                eRect = new Rectangle();

                //Display rect
                eRect.Width = Math.Min((int)surfaceWidth, (this.Width - Padding.Horizontal));
                eRect.Height = Math.Min((int)surfaceHeight, (this.Height - Padding.Vertical));
                eRect.X = Padding.Left +  + Math.Max(0, (int)((clientWidth - surfaceWidth) / 2f));
                eRect.Y = this.Padding.Top + Math.Max(0, (int)((clientHeight - surfaceHeight) / 2f));

                //Source rect
                int sourceLeft = (int)(Math.Max(0, scrollVV) / ZoomFactor);
                int sourceTop = (int)(Math.Max(0, scrollHV) / ZoomFactor);
                // Despite their names, these are the source width and height, matching DrawImage's
                // srcWidth and srcHeight parameters.
                int sourceRight = (int)(eRect.Width / ZoomFactor);
                int sourceBottom = (int)(eRect.Height / ZoomFactor);

                g.DrawImage(_image, eRect, sourceLeft, sourceTop, sourceRight, sourceBottom, GraphicsUnit.Pixel, imageAttr);

                // Records the last drawn destination rectangle and source origin for callers.
                ImgRect = eRect;
                sourceX = sourceLeft;
                sourceY = sourceTop;
            }
            #endregion

            imageAttr.Dispose();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Recomputes the ranges and re-centres unless the user has dragged; the repaint itself
            // comes from ResizeRedraw.
            SetScrollValue();
        }

        private bool IsMoveable
        {
            get { return _isMoveable; }
            set
            {
                if (_isMoveable != value)
                {
                    _isMoveable = value;

                    // Clearing history lets the next SetScrollValue re-centre the image.
                    if (value == false)
                    {
                        _hasMoveHistory = false;
                    }
                }
            }
        }

        /// <summary>
        /// Minimal integer range holder whose value is clamped; it raises no events and draws
        /// nothing.
        /// </summary>
        private class ThinScrollBar
        {
            public int MinValue { get; set; }
            public int MaxValue
            {
                get { return _max; }
                set
                {
                    // The last assignment stores the value as given, even below MinValue. Value
                    // and SetValue then return MinValue, because Math.Max is applied last.
                    if (value < MinValue)
                    {
                        _max = 0;
                    }
                    _max = value;
                }
            }
            public int Value
            {
                get { return _value; }
                set
                {
                    // Clamped into MinValue..MaxValue.
                    int set = Math.Max(MinValue, Math.Min(MaxValue, value));

                    if (_value != set)
                    {
                        _value = set;
                    }
                }
            }

            private int _value;
            private int _max;

            public ThinScrollBar()
            {
                MinValue = 0;
                MaxValue = 100;
            }

            /// <summary>
            /// Uses the same clamping as the Value setter but reports whether the stored value
            /// changed, which OnMouseMove uses to decide whether to repaint.
            /// </summary>
            public bool SetValue(Int32 val)
            {
                int set = Math.Max(MinValue, Math.Min(MaxValue, val));

                if (_value != set)
                {
                    _value = set;
                    return true;
                }

                return false;

            }
        }

        public Rectangle ImgRect { get; set; }

        public int sourceX { get; set; }

        public int sourceY { get; set; }
    }
}
