/*
 * A WinForms user control that draws a group box (a 25-pixel title band, a border and a body) into
 * an off-screen bitmap and then copies that bitmap to the screen. CreateCanvas sizes the bitmap to
 * the client area and triggers OnPaintCanvas, the full redraw: clear, rounded-corner clipping,
 * border through OnPaintBorder, body fill, a snapshot of the bare title band into TitleCanvas,
 * title text, and then the PaintBody handler. Property setters lead either to that full redraw or
 * to UpdateTitle, which repaints only the title band from the snapshot. The title-only paths
 * therefore depend on a full redraw having run first. OnPaint only blits the finished bitmap, and
 * derived classes can use the protected Raise* and SetPaintCanvas helpers to repaint parts and
 * push them to the screen.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace Gallatia.Windows.Forms
{
    public class SmartGroupUserControl : UserControl
    {
        #region 우리가 사용할 변수들..-_-
        /// <summary>
        /// Height in pixels of the title band. DisplayRectangle, the canvas layout and the title
        /// text all use it, so changing it moves the body.
        /// </summary>
        private const int TITLE_HEIGHT = 25;
        /// <summary>
        /// Extra left inset for the title text when it is not right-aligned. OnPaintTitle always
        /// subtracts it from the text width.
        /// </summary>
        private const int DEFAULT_SIDE_PAD = 5;

        /// <summary>
        /// Off-screen bitmap the size of the client area, where all drawing happens. It stays null
        /// until the client area has a positive width and height.
        /// </summary>
        private Bitmap Canvas;
        /// <summary>
        /// Graphics bound to Canvas and recreated with it. The clip set in OnPaintCanvas stays on
        /// this object, so later title, border and body draws through it also skip the rounded
        /// corners.
        /// </summary>
        private Graphics CanvasGraphics;
        /// <summary>
        /// Copy of the title band taken after the border fill but before any text. Each title
        /// redraw restores this copy first, so earlier text does not show through the new text.
        /// </summary>
        private Bitmap TitleCanvas;

        private Color m_BorderColor;
        private Color m_BodyColor;
        private Color m_TitleColor;
        private ContentAlignment m_TextAlign;
        private string m_PrefixText;
        private string m_PostfixText;
        private string m_PrefixSeparator;
        private string m_PostfixSeparator;
        /// <summary>
        /// Extra inset around the title text, applied inside the 25-pixel band.
        /// </summary>
        private Padding m_TitlePadding;

        /// <summary>
        /// Corner flags feed both the outer corner clip and, for the bottom corners, the notches
        /// cut into the body region.
        /// </summary>
        private bool m_IsTopCornerRound;
        private bool m_IsBottomCornerRound;
        #endregion

        #region Events

        [Description("텍스트 정렬방식 변경 이벤트")]
        public event EventHandler TextAlignChanged;
        [Description("접두사 변경 이벤트")]
        public event EventHandler PrefixTextChanged;
        [Description("접미사 변경 이벤트")]
        public event EventHandler PostfixTextChanged;
        [Description("접두사 구분자 변경 이벤트")]
        public event EventHandler PrefixSeparatorChanged;
        [Description("접미사 구분자 변경 이벤트")]
        public event EventHandler PostfixSeparatorChanged;
        /// <summary>
        /// Raised from OnPaintBody with the body rectangle. No body drawing happens beyond the
        /// BodyColor fill unless a handler is attached.
        /// </summary>
        [Description("몸체 그리기 이벤트")]
        public event PaintEventHandler PaintBody;
        /// <summary>
        /// When a handler is attached, it replaces the default BorderColor fill entirely. The
        /// handler receives the canvas Graphics and the border region.
        /// </summary>
        [Description("테두리 그리기 이벤트")]
        public event SmartGroupBoxBorderPaintHandler PaintBorder;

        #endregion

        #region IDE Properties

        protected override Size DefaultSize
        {
            get
            {
                return new Size(150, 150);
            }
        }

        /// <summary>
        /// Zero margin, so layout containers place the control with no gap around it.
        /// </summary>
        protected override Padding DefaultMargin
        {
            get
            {
                return new Padding(0);
            }
        }

        /// <summary>
        /// Layout area for child controls. It sits below the title band and inside the border,
        /// whose width is counted as 2 for FixedSingle and 4 for Fixed3D. Example: a 150x150 client
        /// with no padding and FixedSingle gives x=2, y=27, width 150-0-4=146 and height
        /// 150-(25+0+4+3)=118.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public override Rectangle DisplayRectangle
        {
            get
            {
                Size CurrentSize = this.ClientSize;
                Padding CurrentPadding = this.Padding;
                int BorderSize = 0;
                int TitleHeight = TITLE_HEIGHT;

                // BorderStyle.None matches no case, so BorderSize stays 0.
                switch (BorderStyle)
                {
                    case BorderStyle.FixedSingle:
                        BorderSize = 2;
                        break;
                    case BorderStyle.Fixed3D:
                        BorderSize = 4;
                        break;
                }

                return new Rectangle(CurrentPadding.Left + BorderSize,
                    CurrentPadding.Top + TitleHeight + BorderSize,
                    Math.Max(CurrentSize.Width - CurrentPadding.Horizontal - (BorderSize * 2), 0),
                    Math.Max(CurrentSize.Height - (TitleHeight + CurrentPadding.Vertical + (BorderSize * 2) + 3), 0));
            }
        }

        /// <summary>
        /// Size is re-declared only to make it visible and serialized in the designer. Get and set
        /// go straight to the base.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("모양")]
        [Description("컨트롤의 너비와 높이를 가져오거나 설정합니다.")]
        public new Size Size
        {
            get { return base.Size; }
            set { base.Size = value; }
        }

        /// <summary>
        /// Exposed to the designer. Changes reach OnTextChanged, which redraws the title.
        /// </summary>
        [Description("컨트롤의 텍스트를 가져오거나 설정합니다.")]
        [DefaultValue("")]
        [Browsable(true)]
        [Category("모양")]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Field initializer matches the DefaultValue attribute below, so the designer does not
        /// serialize the default.
        /// </summary>
        BorderStyle m_BorderStyle = BorderStyle.FixedSingle;

        [Description("컨트롤의 테두리 스타일을 나타냅니다.")]
        [DefaultValue(typeof(BorderStyle), "FixedSingle")]
        [Browsable(true)]
        [Category("모양")]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        public virtual BorderStyle BorderStyle
        {
            get
            {
                return m_BorderStyle;
            }
            set
            {
                // There is no equality check, so assigning the same style still does a full
                // redraw.
                m_BorderStyle = value;
                OnPaintCanvas();
            }
        }

        /// <summary>
        /// The setter discards the value and the property is hidden from the designer. OnPaint
        /// covers the client area with the canvas in any case.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
            }
        }

        [DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
        [Browsable(true)]
        [Category("그룹박스")]
        [Description("컨트롤의 텍스트 정렬방법을 가져오거나 설정합니다.")]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        public ContentAlignment TextAlign
        {
            get
            {
                return m_TextAlign;
            }
            set
            {
                // Each assignment redraws the title and raises TextAlignChanged, even when the
                // value is unchanged. OnPaintTitle maps the value to string alignment.
                m_TextAlign = value;
                OnTextAlignChanged(EventArgs.Empty);
            }
        }

        [DefaultValue("")]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("그룹박스")]
        [Description("접두사를 가져오거나 설정합니다.")]
        public string PrefixText
        {
            get
            {
                return m_PrefixText;
            }
            set
            {
                // A null, empty or whitespace-only prefix is left out of the title together with
                // its separator.
                m_PrefixText = value;
                OnPrefixTextChanged(EventArgs.Empty);
            }
        }

        [DefaultValue("")]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("그룹박스")]
        [Description("접미사를 가져오거나 설정합니다.")]
        public string PostfixText
        {
            get
            {
                return m_PostfixText;
            }
            set
            {
                m_PostfixText = value;
                OnPostfixTextChanged(EventArgs.Empty);
            }
        }

        [DefaultValue(" - ")]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("그룹박스")]
        [Description("접두사 구분자를 가져오거나 설정합니다.")]
        public string PrefixSeparator
        {
            get
            {
                return m_PrefixSeparator;
            }
            set
            {
                // The separator is placed only between a non-blank prefix and the Text. The setter
                // redraws the title whether or not a prefix is set.
                m_PrefixSeparator = value;
                OnPrefixSeparatorChanged(EventArgs.Empty);
            }
        }

        [DefaultValue(" - ")]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("그룹박스")]
        [Description("접미사 구분자를 가져오거나 설정합니다.")]
        public string PostfixSeparator
        {
            get
            {
                return m_PostfixSeparator;
            }
            set
            {
                m_PostfixSeparator = value;
                OnPostfixSeparatorChanged(EventArgs.Empty);
            }
        }

        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("그룹박스")]
        [Description("타이틀의 공백(픽셀)을 가져오거나 설정합니다.")]
        public Padding TitlePadding
        {
            get
            {
                return m_TitlePadding;
            }
            set
            {
                // The title is redrawn only on an actual change. The padding shrinks the text
                // rectangle in OnPaintTitle.
                if (m_TitlePadding != value)
                {
                    m_TitlePadding = value;
                    UpdateTitle();
                }
            }
        }

        /// <summary>
        /// The long ARGB value 0xFF578DE1 equals the constructor's FromArgb(87, 141, 225), since
        /// 0x57=87, 0x8D=141 and 0xE1=225.
        /// </summary>
        [DefaultValue(0xFF578DE1L)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("그룹박스")]
        [Description("테두리 색상을 가져오거나 설정합니다.")]
        public Color BorderColor
        {
            get
            {
                return m_BorderColor;
            }
            set
            {
                // The border colour also fills the title band background, so a change needs the
                // full redraw rather than a title-only update.
                if (m_BorderColor != value)
                {
                    m_BorderColor = value;
                    OnPaintCanvas();
                }
            }
        }

        [DefaultValue(typeof(Color), "White")]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("그룹박스")]
        [Description("몸체 색상을 가져오거나 설정합니다.")]
        public Color BodyColor
        {
            get
            {
                return m_BodyColor;
            }
            set
            {
                if (m_BodyColor != value)
                {
                    m_BodyColor = value;
                    OnPaintCanvas();
                }
            }
        }

        [DefaultValue(typeof(Color), "White")]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("그룹박스")]
        [Description("타이틀의 전경색을 가져오거나 설정합니다.")]
        public Color TitleColor
        {
            get
            {
                return m_TitleColor;
            }
            set
            {
                // Only the text colour changes, so UpdateTitle is enough here.
                if (m_TitleColor != value)
                {
                    m_TitleColor = value;
                    UpdateTitle();
                }
            }
        }

        [DefaultValue(true)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("그룹박스")]
        [Description("상단 모서리를 둥글게 표시할 지 여부를 가져오거나 설정합니다.")]
        public virtual bool IsTopCornerRound
        {
            get
            {
                return m_IsTopCornerRound;
            }
            set
            {
                // Rounding changes both the outer clip and the body region, so the whole canvas is
                // redrawn.
                if (m_IsTopCornerRound != value)
                {
                    m_IsTopCornerRound = value;
                    OnPaintCanvas();
                }
            }
        }

        [DefaultValue(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("그룹박스")]
        [Description("하단 모서리를 둥글게 표시할 지 여부를 가져오거나 설정합니다.")]
        public virtual bool IsBottomCornerRound
        {
            get
            {
                return m_IsBottomCornerRound;
            }
            set
            {
                if (m_IsBottomCornerRound != value)
                {
                    m_IsBottomCornerRound = value;
                    OnPaintCanvas();
                }
            }
        }

        #endregion

        #region Implements

        public SmartGroupUserControl()
        {
            // AllPaintingInWmPaint with OptimizedDoubleBuffer keeps the system from erasing the
            // background separately and buffers the blit in OnPaint.
            SetStyle(
                ControlStyles.Selectable
                // Background Setting
                | ControlStyles.SupportsTransparentBackColor
                // Flicker Prevent Rendering
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                    , true);

            this.SuspendLayout();

            // These initial values mirror the DefaultValue attributes on the properties. They are
            // assigned to the fields directly so no setter redraws before the canvas exists.
            m_TextAlign = ContentAlignment.MiddleLeft;
            m_PrefixText = string.Empty;
            m_PostfixText = string.Empty;
            m_PrefixSeparator = " - ";
            m_PostfixSeparator = " - ";
            m_TitlePadding = new Padding(0);

            m_BorderColor = Color.FromArgb(87, 141, 225);
            m_BodyColor = Color.White;
            m_TitleColor = Color.White;
            m_IsTopCornerRound = true;
            m_IsBottomCornerRound = false;

            // Passing false resumes layout without running the pending layout immediately.
            this.ResumeLayout(false);

            // Runs last so every field it draws with is already set. It draws only if the client
            // size is already positive.
            CreateCanvas();
        }

        /// <summary>
        /// The three GDI+ objects are released only on explicit disposal. The finalizer path leaves
        /// them to their own finalizers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Canvas != null) { Canvas.Dispose(); }
                if (CanvasGraphics != null) { CanvasGraphics.Dispose(); }
                if (TitleCanvas != null) { TitleCanvas.Dispose(); }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reallocates only when the client area is positive and differs from the bitmap size.
        /// Repeated size events with the same size do nothing, and a zero-size client keeps the old
        /// bitmap. Example: going from 150x150 to 200x150 disposes the old bitmap, makes a 200x150
        /// one and redraws everything.
        /// </summary>
        private void CreateCanvas()
        {
            if (!this.ClientSize.IsEmpty
                && this.ClientSize.Width > 0
                && this.ClientSize.Height > 0
                && (Canvas == null || (Canvas.Width != this.ClientSize.Width || Canvas.Height != this.ClientSize.Height)))
            {
                if (Canvas != null)
                {
                    Canvas.Dispose(); Canvas = null;
                }
                if (CanvasGraphics != null)
                {
                    // The old Graphics is tied to the old bitmap, so it is disposed before a new
                    // one is made for the new bitmap.
                    CanvasGraphics.Dispose();
                }
                Canvas = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                CanvasGraphics = Graphics.FromImage(Canvas);
                // 그림
                OnPaintCanvas();
            }
        }

        /// <summary>
        /// Full redraw, where order matters. The border fill covers the whole client area except
        /// the body, the body fill follows, the title band is snapshotted before text is drawn on
        /// it, and the body handler runs last so it draws over the fill. The finished bitmap is
        /// then copied to the screen.
        /// </summary>
        private void OnPaintCanvas()
        {
            if (Canvas != null)
            {
                // Painting uses 1 pixel per side for FixedSingle and 3 for Fixed3D, while
                // DisplayRectangle counts 2 and 4. There is no top inset, so the body starts
                // directly under the title. Example: 150x150 FixedSingle gives a body of (1, 25,
                // 148, 124), since 150-(25+1)=124.
                int BorderSize = 0;
                switch (BorderStyle)
                {
                    case BorderStyle.FixedSingle:
                        BorderSize = 1;
                        break;
                    case BorderStyle.Fixed3D:
                        BorderSize = 3;
                        break;
                }

                Rectangle ClientRect = this.ClientRectangle;
                Rectangle DisplayRect = new Rectangle(
                                        ClientRect.Left + BorderSize,
                                        ClientRect.Top + TITLE_HEIGHT,
                                        ClientRect.Width - (BorderSize * 2),
                                        ClientRect.Height - (TITLE_HEIGHT + BorderSize));

                // Clip 변경
                CanvasGraphics.SetClip(ClientRect);
                // SetClip just before this resets any exclusion left from the previous redraw, so
                // the clear reaches every pixel including the corners.
                CanvasGraphics.Clear(this.BackColor);

                // 둥근 모서리처리
                Region SelfClipRadius;
                // Starts empty. Each rounded corner adds a 4x1, a 1x4 and a 2x2 block, forming a
                // stair of 8 pixels; at the top-left these are the pixels (0..3,0), (0,1..3) and
                // (1,1).
                Region RadiusRegion = new Region(new Rectangle(0, 0, 0, 0));
                if (IsTopCornerRound)
                {
                    RadiusRegion.Union(new Rectangle(ClientRect.Left, ClientRect.Top, 4, 1));
                    RadiusRegion.Union(new Rectangle(ClientRect.Left, ClientRect.Top, 1, 4));
                    RadiusRegion.Union(new Rectangle(ClientRect.Left, ClientRect.Top, 2, 2));

                    RadiusRegion.Union(new Rectangle(ClientRect.Right - 4, ClientRect.Top, 4, 1));
                    RadiusRegion.Union(new Rectangle(ClientRect.Right - 1, ClientRect.Top, 1, 4));
                    RadiusRegion.Union(new Rectangle(ClientRect.Right - 2, ClientRect.Top, 2, 2));
                }
                if (IsBottomCornerRound)
                {
                    RadiusRegion.Union(new Rectangle(ClientRect.Left, ClientRect.Bottom - 1, 4, 1));
                    RadiusRegion.Union(new Rectangle(ClientRect.Left, ClientRect.Bottom - 4, 1, 4));
                    RadiusRegion.Union(new Rectangle(ClientRect.Left, ClientRect.Bottom - 2, 2, 2));

                    RadiusRegion.Union(new Rectangle(ClientRect.Right - 4, ClientRect.Bottom - 1, 4, 1));
                    RadiusRegion.Union(new Rectangle(ClientRect.Right - 1, ClientRect.Bottom - 4, 1, 4));
                    RadiusRegion.Union(new Rectangle(ClientRect.Right - 2, ClientRect.Bottom - 2, 2, 2));
                }
                // Excluded corner pixels keep BackColor. The exclusion stays on CanvasGraphics
                // after this method returns, until the next SetClip.
                CanvasGraphics.ExcludeClip(RadiusRegion);

                // Body area. With rounded bottom corners, a 3x1 and a 1x2 step are cut from each
                // lower corner so the border colour shows there and the inside edge looks rounded
                // too.
                SelfClipRadius = new Region(DisplayRect);
                if (IsBottomCornerRound)
                {
                    SelfClipRadius.Exclude(new Rectangle(DisplayRect.Left, DisplayRect.Bottom - 1, 3, 1));
                    SelfClipRadius.Exclude(new Rectangle(DisplayRect.Left, DisplayRect.Bottom - 3, 1, 2));
                    SelfClipRadius.Exclude(new Rectangle(DisplayRect.Right - 3, DisplayRect.Bottom - 1, 3, 1));
                    SelfClipRadius.Exclude(new Rectangle(DisplayRect.Right - 1, DisplayRect.Bottom - 3, 1, 2));
                }

                // Body Region을 잘라낸 상태로 테두리 그리기
                Region BorderRegion = new Region(ClientRect);
                // Client minus body is the side and bottom strips plus the whole title band. The
                // default border fill therefore also paints the title background.
                BorderRegion.Exclude(SelfClipRadius);
                SmartGroupBoxBorderPaintArgs SmartPaint = new SmartGroupBoxBorderPaintArgs(CanvasGraphics, ClientRect, BorderRegion);

                // 자신의 클리핑을 잘라낸 상태로.. 테두리를 그리기
                OnPaintBorder(SmartPaint);

                // Covers the body region left unpainted by the border fill.
                CanvasGraphics.FillRegion(new SolidBrush(BodyColor), SelfClipRadius);

                // Title
                Rectangle TitleRect = new Rectangle(ClientRect.Left, ClientRect.Top, ClientRect.Width, TITLE_HEIGHT);
                PaintEventArgs PaintTitle = new PaintEventArgs(CanvasGraphics, TitleRect);

                // Create Title Canvas
                if (TitleCanvas != null) { TitleCanvas.Dispose(); }
                TitleCanvas = new Bitmap(TitleRect.Width, TitleRect.Height);
                Graphics TCanvas = Graphics.FromImage(TitleCanvas);
                // Copies the title band from the canvas into the snapshot at the origin, pixel for
                // pixel.
                TCanvas.DrawImage(Canvas, new Rectangle(0, 0, TitleRect.Width, TitleRect.Height), TitleRect, GraphicsUnit.Pixel);
                TCanvas.Dispose();

                // 타이틀을 그린다.
                OnPaintTitle(PaintTitle);

                // Client Body
                PaintEventArgs PaintBody = new PaintEventArgs(CanvasGraphics, DisplayRect);
                // Runs after the title so a handler can draw over the body fill.
                OnPaintBody(PaintBody);

                // 그림을 소프트웨어 배열에 그렸기 때문에 DDB로 변환.
                Graphics CurrentCanvas = this.CreateGraphics();
                CurrentCanvas.DrawImage(Canvas, 0, 0);
                CurrentCanvas.Dispose();
            }
        }

        protected virtual void OnPaintBorder(SmartGroupBoxBorderPaintArgs e)
        {
            // An attached handler replaces the default fill completely; the early return skips the
            // fill.
            if (PaintBorder != null) { PaintBorder(this, e); return; }

            e.Graphics.FillRegion(new SolidBrush(BorderColor), e.ClipRegion);
        }

        /// <summary>
        /// Title-only redraw. OnPaintTitle restores the bare band from TitleCanvas and draws the
        /// text on the canvas, and then only the title rectangle is copied to the screen. It uses
        /// CanvasGraphics and TitleCanvas as the last full redraw left them.
        /// </summary>
        private void UpdateTitle()
        {
            // 타이틀 그림
            Rectangle ClientRect = this.ClientRectangle;
            Rectangle TitleRect = new Rectangle(ClientRect.Left, this.ClientRectangle.Top, this.ClientRectangle.Width, TITLE_HEIGHT);

            PaintEventArgs PaintTitle = new PaintEventArgs(CanvasGraphics, TitleRect);
            OnPaintTitle(PaintTitle);

            // 그림을 소프트웨어 배열에 그렸기 때문에 DDB로 변환.
            Graphics CurrentCanvas = this.CreateGraphics();
            CurrentCanvas.DrawImage(Canvas, TitleRect, TitleRect, GraphicsUnit.Pixel);
            CurrentCanvas.Dispose();
        }

        /// <summary>
        /// Draws into e.Graphics at e.ClipRectangle: the title snapshot first, then the composed
        /// text.
        /// </summary>
        private void OnPaintTitle(PaintEventArgs e)
        {
            Color TextBrush = TitleColor;
            Rectangle TitleRect = e.ClipRectangle;
            // Restoring the snapshot first erases the previous text, so a shorter new title leaves
            // no remnants.
            e.Graphics.DrawImage(TitleCanvas, TitleRect.Left, TitleRect.Y);

            StringFormat Format = new StringFormat();
            // A single line only. Text too long for the band is cut with an ellipsis instead of
            // wrapping.
            Format.Trimming = StringTrimming.EllipsisCharacter;
            Format.FormatFlags = StringFormatFlags.NoWrap;

            // The row part of ContentAlignment becomes LineAlignment and the column part becomes
            // Alignment. TopLeft gives Near/Near, and MiddleRight gives Far/Center.
            switch (m_TextAlign)
            {
                case ContentAlignment.TopLeft:
                    Format.Alignment = StringAlignment.Near; Format.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopCenter:
                    Format.Alignment = StringAlignment.Center; Format.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopRight:
                    Format.Alignment = StringAlignment.Far; Format.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.MiddleLeft:
                    Format.Alignment = StringAlignment.Near; Format.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleCenter:
                    Format.Alignment = StringAlignment.Center; Format.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleRight:
                    Format.Alignment = StringAlignment.Far; Format.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomLeft:
                    Format.Alignment = StringAlignment.Near; Format.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomCenter:
                    Format.Alignment = StringAlignment.Center; Format.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomRight:
                    Format.Alignment = StringAlignment.Far; Format.LineAlignment = StringAlignment.Far;
                    break;
            }

            // Composes prefix, separator, Text, separator and postfix. Example: prefix "A", Text
            // "B" and an empty postfix give "A - B" with the default separators.
            StringBuilder sb = new StringBuilder();
            // The blank test trims, but the prefix is appended untrimmed once it passes.
            if (m_PrefixText != null && m_PrefixText.Trim().Length > 0) { sb.Append(m_PrefixText); sb.Append(m_PrefixSeparator); }
            sb.Append(Text);
            if (m_PostfixText != null && m_PostfixText.Trim().Length > 0) { sb.Append(m_PostfixSeparator); sb.Append(m_PostfixText); }

            // Padding Padding 이 뭔지.. 참 할 짓도 많다..-_-
            Padding _TitlePadding = TitlePadding;
            // Example: a 150-pixel band with no padding and MiddleLeft gives X=5 and width 145.
            // With a right alignment, X=0 and the width is still 145, so the text ends 5 pixels
            // before the right edge.
            int DisplayX = TitleRect.Left + _TitlePadding.Left + (Format.Alignment != StringAlignment.Far ? DEFAULT_SIDE_PAD : 0);
            int DisplayY = TitleRect.Top + _TitlePadding.Top;
            int DisplayWidth = Math.Max(TitleRect.Width - (_TitlePadding.Horizontal + DEFAULT_SIDE_PAD), 0);
            // Height comes from TITLE_HEIGHT, not the clip rectangle. A vertical padding of 25 or
            // more gives 0, and no text is drawn.
            int DisplayHeight = Math.Max(TITLE_HEIGHT - _TitlePadding.Vertical, 0);

            RectangleF DisplayRect = new RectangleF(DisplayX, DisplayY, DisplayWidth, DisplayHeight);
            // Skips drawing when the padding leaves no room.
            if (DisplayRect.Width > 0 && DisplayRect.Height > 0)
            {
                e.Graphics.DrawString(
                    sb.ToString(),  //Text,
                    this.Font,      //Font
                    new SolidBrush(TextBrush),          // 색
                    DisplayRect,                // 보여줄 위치
                    Format);
            }
        }

        /// <summary>
        /// Default body painting is only raising the event. Overrides can draw here on the canvas
        /// Graphics within e.ClipRectangle.
        /// </summary>
        protected virtual void OnPaintBody(PaintEventArgs e)
        {
            if (PaintBody != null) { PaintBody(this, e); return; }
        }

        /// <summary>
        /// Returns the shared canvas Graphics, with the corner exclusion still applied. It is null
        /// before the first canvas exists, and callers must not dispose it.
        /// </summary>
        protected Graphics GetCanvasGraphics()
        {
            return CanvasGraphics;
        }

        /// <summary>
        /// Copies the DisplayRectangle part of the canvas to the screen. That rectangle uses the
        /// 2/4 border widths, so it sits slightly inside the painted body.
        /// </summary>
        protected void SetPaintCanvas()
        {
            SetPaintCanvas(DisplayRectangle);
        }

        protected void SetPaintCanvas(Rectangle rect)
        {
            // 그림을 소프트웨어 배열에 그렸기 때문에 DDB로 변환.
            Graphics CurrentCanvas = this.CreateGraphics();
            // Source and destination rectangles are the same, so pixels land on screen where they
            // are on the canvas.
            CurrentCanvas.DrawImage(Canvas, rect, rect, GraphicsUnit.Pixel);
            CurrentCanvas.Dispose();
        }

        /// <summary>
        /// Lets derived classes trigger the full redraw.
        /// </summary>
        protected void RaisePaintCanvase()
        {
            OnPaintCanvas();
        }

        /// <summary>
        /// Repaints the border and title-band background, redraws the title text over them, and
        /// then copies the whole canvas to the screen.
        /// </summary>
        protected void RaisePaintBorder()
        {
            // Same border widths as OnPaintCanvas, so the border region matches the one the full
            // redraw used.
            int BorderSize = 0;
            switch (BorderStyle)
            {
                case BorderStyle.FixedSingle:
                    BorderSize = 1;
                    break;
                case BorderStyle.Fixed3D:
                    BorderSize = 3;
                    break;
            }

            Rectangle ClientRect = this.ClientRectangle;
            Rectangle DisplayRect = new Rectangle(
                                        ClientRect.Left + BorderSize,
                                        ClientRect.Top + TITLE_HEIGHT,
                                        ClientRect.Width - (BorderSize * 2),
                                        ClientRect.Height - (TITLE_HEIGHT + BorderSize));


            // Unlike OnPaintCanvas, this neither clears the canvas nor refills the body, so body
            // pixels keep their current content.
            Region SelfClipRadius = new Region(DisplayRect);
            if (IsBottomCornerRound)
            {
                SelfClipRadius.Exclude(new Rectangle(DisplayRect.Left, DisplayRect.Bottom - 1, 3, 1));
                SelfClipRadius.Exclude(new Rectangle(DisplayRect.Left, DisplayRect.Bottom - 3, 1, 2));
                SelfClipRadius.Exclude(new Rectangle(DisplayRect.Right - 3, DisplayRect.Bottom - 1, 3, 1));
                SelfClipRadius.Exclude(new Rectangle(DisplayRect.Right - 1, DisplayRect.Bottom - 3, 1, 2));
            }

            // Body Region을 잘라낸 상태로 테두리 그리기
            Region BorderRegion = new Region(ClientRect);
            BorderRegion.Exclude(SelfClipRadius);
            SmartGroupBoxBorderPaintArgs SmartPaint = new SmartGroupBoxBorderPaintArgs(CanvasGraphics, ClientRect, BorderRegion);

            // 자신의 클리핑을 잘라낸 상태로.. 테두리를 그리기
            OnPaintBorder(SmartPaint);

            Rectangle TitleRect = new Rectangle(ClientRect.Left, ClientRect.Top, ClientRect.Width, TITLE_HEIGHT);
            // Refreshes the existing snapshot bitmap, sized at the last full redraw, from the
            // newly painted band.
            Graphics TCanvas = Graphics.FromImage(TitleCanvas);
            TCanvas.DrawImage(Canvas, new Rectangle(0, 0, TitleRect.Width, TitleRect.Height), TitleRect, GraphicsUnit.Pixel);
            TCanvas.Dispose();
            OnPaintTitle(new PaintEventArgs(CanvasGraphics, TitleRect));

            // 그림을 소프트웨어 배열에 그렸기 때문에 DDB로 변환.
            Graphics CurrentCanvas = this.CreateGraphics();
            CurrentCanvas.DrawImage(Canvas, 0, 0);
            CurrentCanvas.Dispose();
        }

        /// <summary>
        /// Refills the body rectangle with BodyColor and reruns the body handler. It leaves the
        /// border and title as they are, then copies the whole canvas to the screen.
        /// </summary>
        protected void RaisePaintBody()
        {
            int BorderSize = 0;
            switch (BorderStyle)
            {
                case BorderStyle.FixedSingle:
                    BorderSize = 1;
                    break;
                case BorderStyle.Fixed3D:
                    BorderSize = 3;
                    break;
            }

            Rectangle ClientRect = this.ClientRectangle;
            Rectangle DisplayRect = new Rectangle(
                                        ClientRect.Left + BorderSize,
                                        ClientRect.Top + TITLE_HEIGHT,
                                        ClientRect.Width - (BorderSize * 2),
                                        ClientRect.Height - (TITLE_HEIGHT + BorderSize));


            Region SelfClipRadius = new Region(DisplayRect);
            // Fills the plain rectangle; no bottom-corner steps are cut here.
            CanvasGraphics.FillRegion(new SolidBrush(BodyColor), SelfClipRadius);

            // Client Body
            PaintEventArgs PaintBody = new PaintEventArgs(CanvasGraphics, DisplayRect);
            OnPaintBody(PaintBody);

            // 그림을 소프트웨어 배열에 그렸기 때문에 DDB로 변환.
            Graphics CurrentCanvas = this.CreateGraphics();
            CurrentCanvas.DrawImage(Canvas, 0, 0);
            CurrentCanvas.Dispose();
        }

        /// <summary>
        /// Painting only blits the prepared bitmap. While Canvas is null, nothing is drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Canvas != null)
                e.Graphics.DrawImage(Canvas, 0, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        /// <summary>
        /// The canvas is rebuilt before the base raises SizeChanged, so handlers of that event
        /// already see the resized bitmap.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            CreateCanvas();
            base.OnSizeChanged(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Redraws the title before the base raises TextChanged.
            UpdateTitle();
            base.OnTextChanged(e);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            // BackColor shows only where the canvas is cleared and not covered by later fills,
            // such as the excluded corners. It still takes a full redraw.
            OnPaintCanvas();
            base.OnBackColorChanged(e);
        }

        protected virtual void OnTextAlignChanged(EventArgs e)
        {
            // Each of these change handlers redraws the title first and then raises its event, so
            // subscribers see the updated title.
            UpdateTitle();
            if (TextAlignChanged != null)
                TextAlignChanged(this, e);
        }

        protected virtual void OnPrefixTextChanged(EventArgs e)
        {
            UpdateTitle();
            if (PrefixTextChanged != null)
                PrefixTextChanged(this, e);
        }

        protected virtual void OnPostfixTextChanged(EventArgs e)
        {
            UpdateTitle();
            if (PostfixTextChanged != null)
                PostfixTextChanged(this, e);
        }

        protected virtual void OnPrefixSeparatorChanged(EventArgs e)
        {
            UpdateTitle();
            if (PrefixSeparatorChanged != null)
                PrefixSeparatorChanged(this, e);
        }

        protected virtual void OnPostfixSeparatorChanged(EventArgs e)
        {
            UpdateTitle();
            if (PostfixSeparatorChanged != null)
                PostfixSeparatorChanged(this, e);
        }
        #endregion
    }
}
