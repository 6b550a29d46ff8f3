/*
 * Shows one text element at a time in a strip to the right of an optional header image. Elements
 * are animated in sequence by moving the text rectangle one pixel per timer tick in the chosen
 * direction. The timer alternates between a short rolling interval while the text moves and a
 * longer show interval once the text reaches its resting position; after the pause the text rolls
 * on until it leaves the strip. When an element has left, the next one is taken from the
 * ElementCollection cursor and placed just outside the strip on the entry side. When the
 * collection is exhausted, the default message is shown and SlidingEnded is raised. Hovering a
 * linked element underlines it, and clicking it raises ElementLinkClicked with its LinkURL.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Dorverix.Windows.Forms
{
    public class SlidingLinkText : SkinControl
    {
        /// <summary>
        /// Set when the text reaches its resting position. The next tick consumes it and switches
        /// back to the rolling interval instead of moving.
        /// </summary>
        private bool _isShowTime;

        private bool _autoEllisis = false;

        /// <summary>
        /// With the defaults the text moves one pixel every 20 ms, 50 pixels a second, and pauses
        /// 3000 ms at its resting position.
        /// </summary>
        private int _showInterval = 3000; // msec
        private int _rollingInerval = 20; // msec

        private string _defaultMsg = string.Empty;

        /// <summary>
        /// Insets both the header image and the slide strip. Changing Padding does not recompute
        /// the layout until the size or the header image changes.
        /// </summary>
        private int _padding = 2;
        private int _movePexel = 1;

        private bool _isRunning;

        private Timer _slideTimer;

        private SlideDirection _slideDirection = SlideDirection.BottomToTop;

        protected ElementCollection _elements;
        private ISlidingTextElement _curElement;

        private StringFormat _strFormat;

        /// <summary>
        /// _headerImgRect stays empty without a header image, so the strip then starts at _padding.
        /// _maxSlideRect is the area the text moves within. _elementRect is where the current text
        /// is drawn and is what LinkTextMove shifts.
        /// </summary>
        private Rectangle _headerImgRect;
        private Rectangle _maxSlideRect;
        private Rectangle _elementRect;
  
        /// <summary>
        /// Measured size of the current text; its width gives the horizontal entry and exit
        /// offsets.
        /// </summary>
        private Size _contentsSize;

        private Image _headerImg;

        private Color _fontColor = Color.Black;

        public event EventHandler SlidingEnded;

        public event EventHandler<LinkClickedEventArgs> ElementLinkClicked; 

        public SlidingLinkText(int showTime) : this()
        {
            _showInterval = showTime;
        }

        /// <summary>
        /// The timer is created stopped, and only InternalSlideStart starts it.
        /// </summary>
        public SlidingLinkText()
        {
            this.SuspendLayout();
            this.Name = "SlidingText";
            this.Size = new System.Drawing.Size(261, 42);
            this.ResumeLayout(false);

            _elements = new ElementCollection();

            _slideTimer = new Timer();
            _slideTimer.Stop();
            _slideTimer.Tick += new EventHandler(SlideTimerTick);

            _strFormat = new StringFormat();
            _strFormat.FormatFlags = StringFormatFlags.LineLimit;

            // At this point there is no header image and no element, so this only sets the strip
            // and puts the element rectangle at the strip's corner.
            InitializeDisplayArea();
        }

        private void InitializeDisplayArea()
        {
            if (_headerImg != null)
            {
                _headerImgRect.X = _padding;
                // Centres the image vertically. For example, a 16-pixel image in a 42-pixel
                // control gets Y = 21 - 8 = 13.
                _headerImgRect.Y = Height / 2 - _headerImg.Height / 2;
                _headerImgRect.Size = _headerImg.Size;
            }
            InitializeMaxSlideArea();
            InitializeElementRectangle();
        }

        private void InitializeMaxSlideArea()
        {
            // Example with the default 261x42 size, padding 2 and a 16x16 header at X 2. The strip
            // starts at X 2+16+2 = 20 and Y 2. It is 261-(2+16+2+2) = 239 wide and 42-4 = 38 high.
            _maxSlideRect = new Rectangle(_headerImgRect.X + _headerImgRect.Width + _padding, _padding, Width - (_headerImgRect.X + _headerImgRect.Width + _padding + _padding), Height - (_padding + _padding));
            InitializeElementRectangle();
        }

        private void InitializeElementRectangle()
        {
            if (_curElement != null)
            {
                Graphics gc = this.CreateGraphics();
                // The text is measured against the strip size with LineLimit, so the height covers
                // only the wrapped lines that fit. Only X, width and height are set here; Y is
                // left for the caller to position.
                _contentsSize = gc.MeasureString(_curElement.Contents, Font, _maxSlideRect.Size, _strFormat).ToSize();
                gc.Dispose();
                _elementRect.X = _maxSlideRect.X;
                _elementRect.Height = _contentsSize.Height;
                _elementRect.Width = _maxSlideRect.Width;
            }
            else
            {
                _elementRect.Location = _maxSlideRect.Location;
            }
        }

        public void SetMessage(string msg)
        {
            InternalSetMessage(msg);
        }

        private void InternalSetMessage(string msg)
        {
            InternalSlideStop();
            InternalShowElement(new MessageElement(msg));
        }

        /// <summary>
        /// Setting the element remeasures it. It is then moved to its resting location and the
        /// control repaints.
        /// </summary>
        private void InternalShowElement(ISlidingTextElement el)
        {
            ShowingElement = el;
            _elementRect.Location = ElementCenterLocation;
            this.Invalidate();
        }

        /// <summary>
        /// Switches the timer to the long show interval. SlideTimerTick sees _isShowTime on the
        /// next tick and resumes rolling.
        /// </summary>
        private void OnShowTime()
        {
            _isShowTime = true;
            InternalSlideStart(_showInterval);
        }

        #region Public Method Section

        public int ShowInterval
        {
            get
            {
                return _showInterval;
            }
            set
            {
                _showInterval = value;
            }
        }

        public int RollingInterval
        {
            get
            {
                return _rollingInerval;
            }
            set
            {
                _rollingInerval = value;
            }
        }

        public SlideDirection Direction
        {
            get
            {
                return _slideDirection;
            }
            set
            {
                _slideDirection = value;
            }
        }

        public bool AutoEllisis
        {
            get
            {
                return _autoEllisis;
            }
            set
            {
                _autoEllisis = value;
            }
        }

        public bool AutoRepetition
        {
            get
            {
                return _elements.Repetition;
            }
            set
            {
                _elements.Repetition = value;
            }
        }

        public Image HeaderImage
        {
            get
            {
                return _headerImg;
            }
            // The layout is recomputed because the strip starts after the image.
            set
            {
                _headerImg = value; 
                InitializeDisplayArea();
                Invalidate();
            }
        }

        public string DefaultMessage
        {
            get
            {
                return _defaultMsg;
            }
            // Assigning the default message also stops any running slide and shows the message at
            // once.
            set
            {
                _defaultMsg = value;
                InternalSetMessage(_defaultMsg);
            }
        }

        public Color FontColor
        {
            get
            {
                return _fontColor;
            }
            set
            {
                _fontColor = value;
            }
        }

        public int Padding
        {
            get
            {
                return _padding;
            }
            set
            {
                _padding = value;
            }
        }

        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }
        }

        public ElementCollection Elements
        {
            get
            {
                return _elements;
            }
            // Copies the current repetition setting onto the new collection before replacing it,
            // so AutoRepetition carries over.
            set
            {
                value.Repetition = this.AutoRepetition;
                _elements = value;
            }
        }

        ISlidingTextElement ShowingElement
        {
            get
            {
                return _curElement;
            }
            // Every new element goes through InitializeElementRectangle, so its size is
            // remeasured.
            set
            {
                _curElement = value;
                InitializeElementRectangle();
            }
        }

        /// <summary>
        /// Resting location: the strip's left edge horizontally, centred vertically. Example: strip
        /// Y 2, height 38 and text height 15 give Y = 19 - 7 + 2 = 14.
        /// </summary>
        Point ElementCenterLocation
        {
            get
            {
                Point p = new Point(_maxSlideRect.X, _maxSlideRect.Height / 2 - _elementRect.Height / 2 + _maxSlideRect.Y);
                return p;
            }
        }

        public void ElementAdd(object[] elements)
        {
            _elements.Add(elements);
        }

        public void ElementAdd(object element)
        {
            _elements.Add(element);
        }

        public bool ElementRemove(object element)
        {
            return _elements.Remove(element);
        }

        /// <summary>
        /// The default message is shown, and the slide stopped, before the items are cleared.
        /// Clearing does not reset the collection's cursor.
        /// </summary>
        public void Clear()
        {
            InternalSetMessage(_defaultMsg);
            _elements.Clear();
        }

        /// <summary>
        /// Runs at the rolling interval. While the cursor is at -1 the first tick brings in the
        /// first element.
        /// </summary>
        public void SlideStart()
        {
            if (_elements.Count < 1)
            {
                return;
            }
            InternalSlideStart(_rollingInerval);
        }
        
        public void SlideStop()
        {
            InternalSetMessage(DefaultMessage);
        }

        /// <summary>
        /// Steps forward and shows the element at its resting position without touching the timer.
        /// At the end without repetition it shows the default message, raises SlidingEnded and
        /// returns that message element.
        /// </summary>
        public ISlidingTextElement Next()
        {
            object obj = null;
            if (_elements.TryGetNext(out obj))
            {
                _curElement = (ISlidingTextElement)obj;
                InternalShowElement(_curElement);
            }
            else
            {
                OnRollingEnded();
            }
            return _curElement;
        }

        /// <summary>
        /// Unlike Next, reaching the start raises nothing and returns null.
        /// </summary>
        public ISlidingTextElement Privious()
        {
            object obj = null;
            if (_elements.TryGetPrev(out obj))
            {
                InternalShowElement((ISlidingTextElement)obj);
            }
            return (ISlidingTextElement)obj;
        }
        #endregion

        delegate void SlideStartHandler(int interval);

        /// <summary>
        /// Re-enters on the control's thread when called from another one. Stopping before starting
        /// applies the new interval and restarts the countdown.
        /// </summary>
        private void InternalSlideStart(int interval)
        {
            if (this.InvokeRequired)
            {
                SlideStartHandler sh = new SlideStartHandler(InternalSlideStart);
                this.Invoke(sh, new object[] { interval });
                return;
            }

            _isRunning = true;

            _slideTimer.Stop();
            _slideTimer.Interval = interval;
            _slideTimer.Start();
        }

        private void InternalSlideStop()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(InternalSlideStop));
                return;
            }

            _isRunning = false;
            _slideTimer.Stop();
        }

        /// <summary>
        /// LinkTextMove has three outcomes. 1 keeps moving. 0 means the resting position was hit,
        /// so the text pauses. -1 means the text left the strip or no element has been taken yet,
        /// so the next element is brought in.
        /// </summary>
        private void SlideTimerTick(object sender, EventArgs e)
        {
            if (_isShowTime)
            {
                _isShowTime = false;     InternalSlideStart(_rollingInerval);
                return;
            }

            int ret = LinkTextMove();
            switch (ret)
            {
                case 0:
                {
                    OnShowTime();
                    break;
                }
                case -1:
                {
                    object obj = null;
                    if (_elements.TryGetNext(out obj))
                    {
                        ShowingElement = (ISlidingTextElement)obj;

                        switch (_slideDirection)
                        {
                            case SlideDirection.LeftToRight:
                            {
                                // Entry positions sit just outside the strip on the side the text
                                // comes from. For example, for RightToLeft X starts at the strip's
                                // right edge and then decreases.
                                _elementRect.X = _maxSlideRect.X - _contentsSize.Width;
                                break;
                            }
                            case SlideDirection.RightToLeft:
                            {
                                _elementRect.X = _maxSlideRect.X + _maxSlideRect.Width;
                                break;
                            }
                            case SlideDirection.BottomToTop:
                            {
                                _elementRect.Y = _maxSlideRect.Y + _maxSlideRect.Height + _elementRect.Height;
                                break;
                            }
                            case SlideDirection.TopToBottom:
                            {
                                _elementRect.Y = _maxSlideRect.Y - _elementRect.Height;
                                break;
                            }
                        }
                    }
                    else
                    {
                        OnRollingEnded();
                    }
                    break;
                }
            }

            this.Invalidate();
        }

        private int LinkTextMove()
        {
            // Before the first element has been taken nothing moves, and -1 asks the caller to
            // bring one in.
            if (_elements.CurrentIndex < 0)
            {
                return -1;
            }

            // Worked example for BottomToTop with strip Y 2, height 38 and text height 15. The
            // text starts at Y 55, returns 0 when Y reaches 14, and returns -1 once Y drops below
            // 2 - 15 = -13.
            int pos = 0;
            int targetPos = 0;
            bool endSlide = false;
            switch (this.Direction)
            {
                case SlideDirection.LeftToRight:
                {
                    pos = (_elementRect.X += _movePexel);
                    targetPos = this.ElementCenterLocation.X;
                    if (pos > _maxSlideRect.X + _maxSlideRect.Width)
                    {
                        endSlide = true;
                    }
                    break;
                }
                case SlideDirection.RightToLeft:
                {
                    pos = (_elementRect.X -= _movePexel);
                    targetPos = this.ElementCenterLocation.X;
                    if (pos < _maxSlideRect.X - _contentsSize.Width)
                    {
                        endSlide = true;
                    }
                    break;
                }
                case SlideDirection.BottomToTop:
                {
                    pos = (_elementRect.Y -= _movePexel);
                    targetPos = this.ElementCenterLocation.Y;
                    if (pos < _maxSlideRect.Y - _elementRect.Height)
                    {
                        endSlide = true;
                    }
                    break;
                }
                case SlideDirection.TopToBottom:
                {
                    pos = (_elementRect.Y += _movePexel);
                    targetPos = this.ElementCenterLocation.Y;
                    if (pos > _maxSlideRect.Y + _maxSlideRect.Height + _elementRect.Height)
                    {
                        endSlide = true;
                    }
                    break;
                }
            }

            if (endSlide)
            {
                return -1;
            }
            else if (pos == targetPos)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Restores the default message, which also stops the timer, before notifying listeners.
        /// </summary>
        private void OnRollingEnded()
        {
            InternalSetMessage(_defaultMsg);
            if (SlidingEnded != null)
            {
                SlidingEnded(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// After the layout is recomputed, the element's X is reset to the strip's left edge, its
        /// size is remeasured and its Y is kept.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            InitializeDisplayArea();
            this.Invalidate();
        }

        protected override void OnPaintCanvas(PaintEventArgs e)
        {
            Graphics gc = e.Graphics;

            Rectangle clientRect = new Rectangle();
            clientRect.Size = this.Size;
            gc.FillRectangle(new SolidBrush(BackColor), clientRect);

            if (_headerImg != null)
            {
                gc.DrawImage(_headerImg, _headerImgRect);
            }

            if (ShowingElement != null)
            {

                Font f = this.Font;
                // The hand cursor, which OnMouseMove sets over a linked element, is the signal to
                // underline the text.
                if (Cursor == Cursors.Hand)
                {
                    f = new Font(this.Font, FontStyle.Underline);
                }

                if (_autoEllisis)
                {
                    _strFormat.Trimming = StringTrimming.EllipsisWord;
                }

                SolidBrush fb = new SolidBrush(_fontColor);

                gc.DrawString(ShowingElement.Contents, f, fb, _elementRect, _strFormat);

                fb.Dispose();
            }
            base.OnPaintCanvas(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Switches to the hand only over an element that has a LinkURL, so message elements
            // never qualify.
            if (ShowingElement != null && !string.IsNullOrEmpty(ShowingElement.LinkURL) && _elementRect.Contains(e.Location) && Cursor != Cursors.Hand)
            {
                Cursor = Cursors.Hand;
                Invalidate();
            }
            else if (!_elementRect.Contains(e.Location) && Cursor == Cursors.Hand)
            {
                Cursor = Cursors.Default;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (Cursor == Cursors.Hand)
            {
                Cursor = Cursors.Default;
                Invalidate();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Clicks inside the text rectangle are forwarded, and OnElementClicked ignores
            // elements without a LinkURL.
            if (_elementRect.Contains(e.Location))
            {
                OnElementClicked(ShowingElement);
            }
            base.OnMouseClick(e);
        }

        private void OnElementClicked(ISlidingTextElement element)
        {
            if (ElementLinkClicked != null)
            {
                if (!string.IsNullOrEmpty(element.LinkURL))
                {
                    ElementLinkClicked(this, new LinkClickedEventArgs(element.LinkURL));
                }
            }
        }
    }

    public static class StringHelpers
    {
        public static string StripHTML(string HTMLText)
        {
            // Removes everything from a '<' to the next '>'. Text between tags and character
            // entities are kept.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("<[^>]+>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return reg.Replace(HTMLText, "");
        }
    }
}
