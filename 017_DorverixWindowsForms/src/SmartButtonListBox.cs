/*
 * Hosts a collection of skinned in-control buttons and stacks them in one column or one row. The
 * layout routine sets each visible button's location and size. It reruns when buttons are added,
 * removed or shown or hidden, and when the control resizes. Changes to alignment or orientation
 * also rerun it, as do changes to the button dimension that orientation uses. Painting fills an
 * off-screen background with a gradient or the back color, copies it to the screen, and then draws
 * every visible button with its image and text at the positions the layout stored. One shared
 * tooltip follows the pointer over buttons, and leaving the control clears every button's hover
 * and pressed flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

using Dorverix.Windows.Forms.Skin;

namespace Dorverix.Windows.Forms
{
    ///Skin 버튼 리스트 컨트롤
    [ToolboxBitmap(typeof(ListBox))]
    [ToolboxItem(true)]
    public sealed class SmartButtonListBox : SkinControl
    {

        /// <summary>
        /// The constructor creates this collection with this control as owner and subscribes to its
        /// events, which drive relayout and repaint. Dispose disposes it and sets it to null.
        /// </summary>
        private SkinInCollection _controls; ///<summary>버튼 목록</summary>
        /// <summary>
        /// The constructor creates this collection once and never replaces it. When it has entries,
        /// their factors and positions are copied in collection order into the gradient brush's
        /// Blend.
        /// </summary>
        private Dorverix.Windows.Forms.Skin.SkinBlendCollection _blends;
        private bool _useGradient = true;
        private Color _startColor = Color.FromArgb(240, 240, 240);
        private Color _endColor = Color.FromArgb(160, 160, 160);
        /// <summary>
        /// OnPaintCanvas turns this value into a brush angle: TopDown gives 90, BottomUp 270,
        /// LeftToRight 0 and RightToLeft 180 degrees.
        /// </summary>
        private FlowDirection _gradienDirection = FlowDirection.TopDown;

        private StringAlignment _align = StringAlignment.Near;
        private bool _isVertical = true;

        /// <summary>
        /// Only one value is used per orientation. Vertical layout uses the height and stretches
        /// the width to the client width minus horizontal padding. Horizontal layout uses the width
        /// and stretches the height.
        /// </summary>
        private int _buttonWidth = 100, _buttonHeight = 23;

        private Image _faceImage = null;
        /// <summary>
        /// Passed unchanged to ControlPaint.DrawButton for non-Normal, non-Flat styles. If it is
        /// empty or FaceImage is null, those buttons are skipped entirely, text included.
        /// </summary>
        private string _faceImageRegion = string.Empty;
        private SkinButtonStyle _buttonStyle = SkinButtonStyle.Normal;

        /// <summary>
        /// One tooltip is shared by all buttons. Its Tag holds the button it was last shown for, so
        /// moving onto a different button hides it first.
        /// </summary>
        private ToolTip _tooltip = null;

        #region Properties

        ///<summary>SkinInControl 정보를 가져오거나 설정합니다.</summary>
        [Description("SkinInControl 정보를 가져오거나 설정합니다.")]
        [Editor(typeof(SkinInCollectionEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SkinInCollection InControls
        {
            get { return _controls; }
            // Assigning a collection only repaints. Positions are recomputed at the next layout
            // trigger, such as a resize.
            set
            {
                _controls = value;
                Invalidate();
            }
        }

        ///<summary>배경에 선형 그라데이션 효과를 사용<summary>
        [Description("배경에 선형 그라데이션 효과를 사용할 지 여부를 나타내는 값을 가져오거나 설정합니다.")]
        [DefaultValue(true)]
        public bool UseGradient
        {
            get { return _useGradient; }
            set
            {
                if (_useGradient != value)
                {
                    _useGradient = value;
                    Invalidate();
                }
            }
        }

        [Editor(typeof(Dorverix.Windows.Forms.Skin.SkinBlendCollectionEditor), typeof(UITypeEditor))]
        [Description("배경의 Blend 목록을 가져오거나 설정합니다.")]
        public Dorverix.Windows.Forms.Skin.SkinBlendCollection Blends
        {
            // There is no setter, so the designer editor and callers change this collection in
            // place.
            get { return _blends; }
        }

        ///<summary>그라데이션 시작 색</summary>
        [Description("그라데이션 시작 색을 가져오거나 설정합니다.")]
        public Color StartColor
        {
            get { return _startColor; }
            set 
            {
                if (_startColor != value)
                {
                    _startColor = value;
                    Invalidate();
                }
            }
        }
        ///<summary>그라데이션 끝 색</summary>
        [Description("그라데이션 끝 색을 가져오거나 설정합니다.")]
        public Color EndColor
        {
            get { return _endColor; }
            set 
            {
                if (_endColor != value)
                {
                    _endColor = value;
                    Invalidate();
                }
            }
        }

        ///<summary>그라데이션의 방향</summary>
        [Description("선형 그라데이션의 방향을 가져오거나 설정합니다.")]
        [DefaultValue(FlowDirection.TopDown)]
        public FlowDirection GradientDirection
        {
            get { return _gradienDirection; }
            set 
            {
                if (_gradienDirection != value)
                {
                    _gradienDirection = value;
                    Invalidate();
                }
            }
        }

        ///<summary>버튼들의 정렬 방법</summary>
        [Description("버튼의 맞춤 정보를 가져오거나 설정합니다.")]
        [DefaultValue(StringAlignment.Near)]
        public StringAlignment Align
        {
            get { return _align; }
            set
            {
                if (_align != value)
                {
                    _align = value;
                    // Layout runs before Invalidate so the repaint uses the new positions.
                    ButtonResumeLayout(this, EventArgs.Empty);
                    Invalidate();
                }
            }
        }

        ///<summary>버튼의 정렬 방향 V: Vertical, H: Horizontal</summary>
        [Description("버튼의 정렬 방향이 수직이면 true, 수평이면 false")]
        [DefaultValue(true)]
        public bool IsVertical
        {
            get { return _isVertical; }
            set
            {

                if (_isVertical != value)
                {
                    _isVertical = value;
                    ButtonResumeLayout(this, EventArgs.Empty);
                    Invalidate();
                }
            }
        }

        ///<summary>버튼의 너비 IsVertical이 false 인 경우에만 사용됨</summary>
        [Description("버튼의 기본 너비를 가져오거나 설정합니다. IsVertical이 false 인 경우에만 사용됩니다.")]
        [DefaultValue(100)]
        public int ButtonWidth
        {
            get { return _buttonWidth; }
            set
            {
                if (_buttonWidth != value)
                {
                    _buttonWidth = value;
                    // In vertical mode the new width is only stored. It takes effect when
                    // IsVertical becomes false, because that setter reruns the layout.
                    if (!IsVertical)
                    {
                        ButtonResumeLayout(this, EventArgs.Empty);
                        Invalidate();
                    }
                }
            }
        }
        [Description("버튼의 기본 높이를 가져오거나 설정합니다. IsVertical이 true인 경우에만 사용됩니다.")]
        [DefaultValue(23)]
        public int ButtonHeight
        {
            get { return _buttonHeight; }
            set
            {

                if (_buttonHeight != value)
                {
                    _buttonHeight = value;
                    // In horizontal mode the new height is only stored. It takes effect when
                    // IsVertical becomes true.
                    if (IsVertical)
                    {
                        ButtonResumeLayout(this, EventArgs.Empty);
                        Invalidate();
                    }
                }
            }
        }

        ///<summary>버튼 이미지</summary>
        [Description("버튼 이미지를 가져오거나 설정합니다. ButtonStyle이 Custom일 경우만 사용된다.")]
        public Image FaceImage
        {
            get { return _faceImage; }
            set
            {
                // The comparison is by reference. Dispose later disposes whichever image is
                // assigned at that time.
                if (_faceImage != value)
                {
                    _faceImage = value;
                    Invalidate();
                }
            }
        }

        [Description("버튼 이미지의 Split 영역을 가져오거나 설정합니다. ButtonStyle이 Custom일 경우만 사용된다.")]
        [DefaultValue("")]
        public string FaceImageRegion
        {
            get { return _faceImageRegion; }
            set
            {

                if (_faceImageRegion != value)
                {
                    _faceImageRegion = value;
                    Invalidate();
                }
            }
        }
        ///<summary>버튼 Style</summary>
        [Description("버튼 스타일을 가져오거나 설정합니다.")]
        [DefaultValue(SkinButtonStyle.Normal)]
        public SkinButtonStyle ButtonStyle
        {
            get { return _buttonStyle; }
            set
            {
                if (_buttonStyle != value)
                {
                    _buttonStyle = value;
                    Invalidate();
                }
            }
        }

        #endregion

        #region Constructor / Dispose

        ///<summary>생성자</summary>
        public SmartButtonListBox()
        {
            _controls = new SkinInCollection(this);
            _blends = new Dorverix.Windows.Forms.Skin.SkinBlendCollection();
            _tooltip = new ToolTip();
            _tooltip.UseAnimation = false;
            _tooltip.UseFading = false;
            _tooltip.Popup += new PopupEventHandler(Tooltip_Popup);
            // Adding or removing a button relays out all visible buttons. A notification only
            // repaints. Enabled changes repaint, and visibility changes relay out as well, because
            // hidden buttons take no slot.
            _controls.ControlAdded += new EventHandler(ButtonResumeLayout);
            _controls.ControlRemoved += new EventHandler(ButtonResumeLayout);
            _controls.Notification += new EventHandler(OnNotification);
            _controls.ControlEnter += new EventHandler(ButtonControlEnter);
            _controls.ControlLeave += new EventHandler(ButtonControlLeave);
            _controls.ControlEnableChanged += new EventHandler(ButtonControlEnabledChanged);
            _controls.ControlVisibleChanged += new EventHandler(ButtonControlVisibleChanged);
            _controls.ControlMove += new EventHandler(ButtonControlMove);

        }

        ///<summary>Dispose</summary>
        protected override void Dispose(bool disposing)
        {
            // Checking IsDisposed keeps a repeated Dispose call from disposing the owned
            // collection, image and tooltip again.
            if (!this.IsDisposed)
            {
                if (disposing)
                {
                    if (_controls != null)
                    {
                        _controls.Dispose();
                    }
                    if (_faceImage != null)
                    {
                        _faceImage.Dispose();
                    }
                    if (_tooltip != null)
                    {
                        _tooltip.Dispose();
                    }
                }

                // These fields are cleared on both the disposing and the finalizer paths before
                // the base class disposes.
                _controls = null;
                _faceImage = null;
                _tooltip = null;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs for buttons that set ShowToolTip. The tooltip is placed beside the cursor in client
        /// coordinates: 15 px right in vertical mode or 20 px down in horizontal mode. It is
        /// shifted left when the measured text would pass the screen working area's right edge.
        /// </summary>
        private void ButtonControlMove(object sender, EventArgs e)
        {
            SkinInButton btn = sender as SkinInButton;
            if (btn == null)
            {
                return;
            }

            if (btn.ShowToolTip)
            {
                Point pt = this.PointToClient(System.Windows.Forms.Control.MousePosition);

                if (IsVertical)
                {
                    pt.X += 15;
                }
                else
                {
                    pt.Y += 20;
                }

                // Hiding the tooltip when the button changes makes the next Show start fresh for
                // the new button's text.
                if (_tooltip.Tag == null || _tooltip.Tag != btn)
                {
                    _tooltip.Tag = btn;
                    _tooltip.Hide(this);
                }
                Rectangle r = Screen.GetWorkingArea(this);

                SizeF size;
                using (Graphics measure = Graphics.FromHwnd(Handle))
                {
                    size = measure.MeasureString(btn.ToolTipText, SystemFonts.DefaultFont);
                }
                Point cursor = Control.MousePosition;
                // The cursor is in screen coordinates, so the overflow is measured against the
                // working area and then subtracted from the client point. For example, with a
                // right edge of 1920, cursor X 1800 and text width 200, 2015 is over 1920, so pt.X
                // drops by 1800 - 1705 = 95.
                if ((cursor.X + size.Width + 15) > r.Right)
                {
                    pt.X -= cursor.X - (r.Right - (int)size.Width - 15);
                }

                _tooltip.Show(btn.ToolTipText, this, pt);
            }

        }

        private void Tooltip_Popup(object sender, PopupEventArgs e)
        {
        }
        private void ButtonControlEnter(object sender, EventArgs e)
        {
        }

        private void ButtonControlLeave(object sender, EventArgs e)
        {
            // The sender is the button being left. A null sender is ignored, and any other sender
            // hides the shared tooltip.
            if (sender == null)
            {
                return;
            }
            // The tooltip is shown relative to this control and hidden through the same control.
            _tooltip.Hide(this);
        }

        private void ButtonControlEnabledChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void ButtonControlVisibleChanged(object sender, EventArgs e)
        {
            ButtonResumeLayout(this, EventArgs.Empty);
            this.Invalidate();
        }

        private void OnNotification(object sender, EventArgs e)
        {
            Invalidate();            
        }

        #endregion

        protected override void OnResize(EventArgs e)
        {
            ButtonResumeLayout(this, EventArgs.Empty);
            base.OnResize(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Set only when some button actually changed, so leaving the control without a hovered
            // or pressed button causes no repaint.
            bool update = false;
            // Clearing both flags on every button keeps no button drawn as hovered or pressed once
            // the pointer has left the whole control.
            foreach(SkinInControl c in _controls)
            {
                var btn = c as SkinInButton;
                if (btn != null)
                {
                    if ((btn.ButtonState & SkinButtonState.MouseOver) == SkinButtonState.MouseOver)
                    {
                        btn.SetMouseOver(false);
                        update = true;
                    }

                    if ((btn.ButtonState & SkinButtonState.MouseDown) == SkinButtonState.MouseDown)
                    {
                        btn.SetMouseDown(false);
                        update = true;
                    }
                }
            }


            if (update)
            {
                Invalidate();
            }
            _tooltip.Hide(this);
            base.OnMouseLeave(e);
        }

        protected override void OnPaintCanvas(PaintEventArgs e)
        {
            // A Bitmap with a zero width or height throws, so nothing is drawn for an empty
            // control.
            if (Width == 0 || Height == 0)
            {
                return;
            }

            Graphics g = e.Graphics;
            // The gradient brush is defined over this clip rectangle, but the fill below covers
            // the whole bitmap. When only part of the control is invalidated, the gradient spans
            // that part.
            Rectangle r = e.ClipRectangle;

            // The background is drawn off-screen so the same pixels can be copied to the screen
            // and also cropped under each custom-style button as its backdrop.
            Bitmap bitmap = new Bitmap(this.Width, this.Height);
            Graphics bg = Graphics.FromImage(bitmap);

            #region Background Paint

            //배경에 그라데이션을 사용한다면
            if (UseGradient)
            {
                float angle = 0;
                switch (GradientDirection)
                {
                    case FlowDirection.TopDown:
                        angle = 90;
                        break;
                    case FlowDirection.BottomUp:
                        angle = 270;
                        break;
                    case FlowDirection.LeftToRight:
                        angle = 0;
                        break;
                    case FlowDirection.RightToLeft:
                        angle= 180;
                        break;
                }
                
                using(LinearGradientBrush brush = 
                                        new LinearGradientBrush(r, StartColor, EndColor, angle))
                {
                    if (this.Blends != null && this.Blends.Count > 0)
                    {
                        // Both arrays are sized from Blends.Count and filled in one pass, so their
                        // lengths always match, as Blend requires.
                        float[] factors = new float[Blends.Count];
                        float[] positions = new float[Blends.Count];

                        int idx = 0;
                        foreach (Dorverix.Windows.Forms.Skin.SkinBlend blend in Blends)
                        {
                            factors[idx] = blend.Factor;
                            positions[idx] = blend.Position;
                            idx++;
                        }


                        brush.Blend = new Blend { Factors = factors, Positions = positions };
                    }
                    bg.FillRectangle(brush, new Rectangle(0, 0, Width, Height));
                }
            }
            //그라데이션을 사용하지 않으면 BackColor로 채운다.
            else
            {
                using (SolidBrush brush = new SolidBrush(BackColor))
                {
                    bg.FillRectangle(brush, new Rectangle(0, 0, Width, Height));
                }

            }
            #endregion

            //비트맵을 그린다.
            g.DrawImageUnscaled(bitmap, 0, 0);
            
            //버튼들을 그린다.
            foreach (SkinInButton btn in this.InControls)
            {
                // Buttons with zero size are skipped because a zero-sized button bitmap would
                // throw, and hidden buttons get no layout slot.
                if (btn.Size.Width != 0 && btn.Size.Height != 0 && btn.Visible)
                {
                    Rectangle rect = new Rectangle(
                                                    btn.Location,
                                                    btn.Size);
                   

                    Bitmap buttonBmp = new Bitmap(btn.Size.Width, btn.Size.Height);
                    Graphics buttonG = Graphics.FromImage(buttonBmp);

                    //버튼 스타일이 Normal, Flat인 경우
                    if (ButtonStyle == SkinButtonStyle.Normal || ButtonStyle == SkinButtonStyle.Flat)
                    {
                        ControlPaint.DrawButton(g, rect, BackColor, SkinButtonState.Normal, ButtonStyle);
                    }
                    else
                    {
                        if (FaceImage == null || String.IsNullOrEmpty(FaceImageRegion))
                        {
                            // continue skips the text as well, so no part of this button is drawn.
                            continue;
                        }
                        // Copies the background pixels under the button into its bitmap, which
                        // DrawButton receives together with the face image and the region.
                        buttonG.DrawImage(bitmap, new Rectangle(0, 0, btn.Size.Width, btn.Size.Height),
                                            rect.X, rect.Y, rect.Width, rect.Height, GraphicsUnit.Pixel);
                        ControlPaint.DrawButton(g, rect, BackColor, btn.ButtonState,
                                                SkinButtonStyle.Custom,
                                                (Bitmap) this.FaceImage, FaceImageRegion, buttonBmp);
                    }

                    buttonBmp.Dispose();
                    buttonG.Dispose();

                    Font font;

                    // The family is always SkinUtil.DefaultFontName. Size, style and unit come
                    // from the button's font, or from this control's font when the button has
                    // none. A new font is created and disposed for each button on each paint.
                    if (btn.Font == null)
                    {
                        font = new Font(SkinUtil.DefaultFontName, this.Font.Size, this.Font.Style, this.Font.Unit);
                    }
                    else
                    {
                        font = new Font(SkinUtil.DefaultFontName, btn.Font.Size, btn.Font.Style, btn.Font.Unit);
                    }

                    StringFormat sf = new StringFormat();
                    sf.FormatFlags = StringFormatFlags.NoWrap;

                    // Image and text always overlap (TextImageRelation.Overlay), and NoWrap keeps
                    // the text on one line inside the button rectangle.
                    ControlPaint.DrawButtonImageAndText(g, rect, 
                                                        btn.Padding,
                                                        btn.ImagePadding, TextImageRelation.Overlay,
                                                        btn.Image, btn.ImageAlign,
                                                        btn.Text, btn.TextAlign,
                                                        font,
                                                        btn.ForeColor, btn.BackColor,
                                                        sf,
                                                        btn.Enabled);
                    if (font != null)
                    {
                        font.Dispose();
                    }
                    sf.Dispose();
                }
             }

            bitmap.Dispose();
            bg.Dispose();
        }

        /// <summary>
        /// Runs as an event handler, so it ignores sender and e. With no visible buttons it returns
        /// before SuspendSkinLayout, which keeps the suspend and resume calls paired.
        /// </summary>
        private void ButtonResumeLayout(object sender, EventArgs e)
        {
            int count = InControls.GetVisibleCount();
            if (count == 0)
            {
                return;
            }
            SuspendSkinLayout();

            int x = 0, y = 0;
            int width = 0, height = 0;

            // Vertical example: Height 200, zero padding, 3 visible buttons, ButtonHeight 23.
            // Center starts at (200 - 69) / 2 = 65, giving 65, 88 and 111. Far starts at 200 - 69
            // = 131. Center subtracts all vertical padding but does not add Padding.Top back.
            if (IsVertical)
            {
                width = Width - this.Padding.Horizontal;
                height = ButtonHeight;

                x = Padding.Left;

                switch (Align)
                {
                    case StringAlignment.Near:
                        y = Padding.Top;
                        break;
                    case StringAlignment.Center:
                        // Nothing clamps the start value, so when the buttons need more space than
                        // the control has, Center and Far give a negative start and the first
                        // buttons sit above the top.
                        y =  (Height - Padding.Vertical - (count * ButtonHeight)) / 2;
                        break;
                    case StringAlignment.Far:
                        y = Height - Padding.Bottom - (count * ButtonHeight);
                        break;
                }

                foreach (SkinInButton btn in this.InControls)
                {
                    if (btn.Visible)
                    {
                        btn.Location = new Point(x, y);
                        btn.Size = new Size(width, height);
                        
                        // Only visible buttons advance the offset, so hidden buttons leave no gap.
                        y += ButtonHeight;
                    }
                }
            }
            else
            {
                // Horizontal mode mirrors vertical mode: each button is ButtonWidth wide and spans
                // the padded height. Center uses (Width - Padding.Horizontal - count *
                // ButtonWidth) / 2, and Far uses Width - Padding.Right - count * ButtonWidth.
                width = ButtonWidth;
                height = Height - Padding.Vertical;
                
                y = Padding.Top;
                switch (Align)
                {
                    case StringAlignment.Near:
                        x = Padding.Left;
                        break;
                    case StringAlignment.Center:
                        x = (Width - Padding.Horizontal - (count * ButtonWidth)) / 2;
                        break;
                    case StringAlignment.Far:
                        x = Width - Padding.Right - (count * ButtonWidth);
                        break;
                }

                foreach (SkinInButton btn in this.InControls)
                {
                    if (btn.Visible)
                    {
                        btn.Location = new Point(x, y);
                        btn.Size = new Size(width, height);
                        
                        x += ButtonWidth;
                    }
                }

            }

            // Paired with the SuspendSkinLayout call above, after all location and size changes
            // are done.
            ResumeSkinLayout();

        }


    }
}
