/*
 * Draws a small title-bar style button whose face is composed off-screen and then pushed to the
 * window through a double buffer. Once it gets a parent, which must implement
 * IMenuButtonContainer, it subscribes to that container's background event and builds its canvas.
 * Each time the container raises the event, the button stores the active and inactive background
 * images and fore colors and repaints. Mouse enter, leave, down and up change the hover state,
 * which sets a translucent back color and repaints; the name, check and activity setters repaint
 * and then raise their change events. Built-in names cut their glyphs from a shared 14 by 13
 * resource strip, while User mode draws images assigned by the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using Gallatia.Windows;
namespace Gallatia.Windows.Forms
{
    public sealed partial class MenuButton : SmartControlBase
    {
        /// <summary>
        /// DefaultSize returns these values, and SetClientSizeCore forces the client area to them
        /// whatever size is requested.
        /// </summary>
        internal const int DEFAULT_WIDTH = 16;
        internal const int DEFAULT_HEIGHT = 15;
        /// <summary>
        /// The context and its buffer are rebuilt by CreateCanvas whenever a parent is set;
        /// OnPaintCanvas renders the buffer to the window.
        /// </summary>
        private BufferedGraphicsContext m_BufferedContext = null;
        private BufferedGraphics m_BufferedGc = null;
        /// <summary>
        /// Off-screen surface that OnDrawBackground and OnDrawBorder draw into; OnPaint and
        /// OnPaintCanvas copy it out.
        /// </summary>
        private Bitmap Canvas = null;
        private Graphics CanvasGraphics = null;
        /// <summary>
        /// These hold the last background images and fore colors handed over by the parent's
        /// MenuButtonPaintBackground event; until that event fires the background and glyph are not
        /// drawn.
        /// </summary>
        private Bitmap Bmp_Active = null;
        private Bitmap Bmp_InActive = null;
        private Color Color_Active_Fore = Color.Empty;
        private Color Color_InActive_Fore = Color.Empty;
        private Color Color_Border;
        /// <summary>
        /// Pointer state set by the mouse overrides; it picks the back color and decides whether
        /// the hover fill and the border are drawn.
        /// </summary>
        private enum ButtonState : byte
        {
            None,
            MouseOn,
            MouseDown
        }
        private ButtonState m_Status;
        private MenuButtonName m_ButtonName = MenuButtonName.Close;
        private bool m_CheckMode = false;
        private bool m_Checked = false;
        private bool m_IsArrow = false;
        /// <summary>
        /// For built-in names SetButtonImage cuts these images; in User mode they hold whatever the
        /// caller assigned. The checked image is used only when CheckMode and Checked are both
        /// true.
        /// </summary>
        private Bitmap m_ButtonImage = null;
        private Bitmap m_ButtonCheckedImage = null;

        /// <summary>
        /// When either flag is true the active background and fore color are drawn; the inactive
        /// pair is used only when both are false.
        /// </summary>
        private bool m_ActiveFixed = false;
        private bool m_IsActive = false;

        public MenuButton()
        {
            // Control Flicker 제어
            SetStyle(ControlStyles.Selectable |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint, true);
            // 버튼 보더 컬러(윈도우즈에서 제공하는 컬러를 알파값 80로 보정처리 한다)
            Color_Border = Color.FromArgb(80, 0, 0, 0);
            // 버튼상태(마우스가 버튼위에 있지 않을 때)
            m_Status = ButtonState.None;
            m_ButtonName = MenuButtonName.Close;
            // Writes go through base because the public BackColor and TabStop setters below
            // discard assignments; the translucent color relies on SupportsTransparentBackColor,
            // set above, or the base setter rejects it.
            base.BackColor = Color.FromArgb(100, 200, 200, 200);
            base.TabStop = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Cleanup runs only on an explicit Dispose; the buffer is released before the context
            // that allocated it, then the canvas bitmap and its Graphics, then the background
            // images last received from the parent.
            if (disposing)
            {
                // 버퍼드 그래픽스 초기화
                if (m_BufferedGc != null)
                    m_BufferedGc.Dispose();
                // 버퍼드 그래픽스 컨텍스트 초기화
                if (m_BufferedContext != null)
                {
                    // 현재 BufferedGraphicsContext가 리소스를 할당한 Graphics 객체를 서로 바꾸고 리소스를 해제한다.
                    // 즉, 버퍼를 Invalidate 시킨다.
                    m_BufferedContext.Invalidate();
                    // 버퍼드 그래픽스 컨텍스트의 OnDispose()를 호출한다.
                    // 즉, 버퍼드 그래픽스 컨텍스트의 리소스를 제거한다.
                    m_BufferedContext.Dispose();
                }

                // 꾸미기용 캔버스 초기화
                if (Canvas != null)
                    Canvas.Dispose();
                // 꾸미기용 캔버스 그래픽스 초기화
                if (CanvasGraphics != null)
                    CanvasGraphics.Dispose();

                #region 비트맵, 그래픽 객체해제

                if (Bmp_Active != null)
                    Bmp_Active.Dispose();

                if (Bmp_InActive != null)
                    Bmp_InActive.Dispose();
                #endregion
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// 플리커 최소화를 위하여 더블버퍼링 을 위한 초기화 작업을 수행한다.
        /// </summary>
        private void CreateCanvas()
        {
            #region 정상적인 사이즈 검사
            // A canvas is built only once the button is parented and has a positive client area;
            // otherwise nothing is allocated and OnPaintCanvas keeps returning early.
            if (Parent == null)
                return;

            if (ClientSize.IsEmpty)
                return;

            if (ClientSize.Width <= 0)
                return;

            if (ClientSize.Height <= 0)
                return;
            #endregion

            #region Canvas초기화
            #region 버퍼드 그래픽스 설정
            // 버퍼드 그래픽스 초기화 안되었을 경우
            if (m_BufferedContext == null)
                m_BufferedContext = new BufferedGraphicsContext();
            else
            {
                // 버퍼드 그래픽스 초기화
                m_BufferedGc.Dispose();
                // 버퍼드 그래픽스 컨텍스트의 리소스를 제거한다.
                m_BufferedContext.Invalidate();
            }
            // 버퍼드 그래픽스 할당
            m_BufferedGc = m_BufferedContext.Allocate(CreateGraphics(), ClientRectangle);
            #endregion

            // Any previous canvas and its Graphics are released before a new bitmap sized to the
            // current client area is created; at DefaultSize that is 16 by 15 pixels.
            if (Canvas != null)
            {
                Canvas.Dispose();
                Canvas = null;
            }

            if (CanvasGraphics != null)
            {
                CanvasGraphics.Dispose();
                CanvasGraphics = null;
            }

            #region 꾸미기용 캔버스 그래픽스 설정
            Canvas = new Bitmap(ClientSize.Width, ClientSize.Height);
            CanvasGraphics = Graphics.FromImage(Canvas);
            #endregion
            #endregion

            // Glyphs are rebuilt here because an IsArrow change made before a parent existed did
            // not rebuild them.
            SetButtonImage();
        }
        /// <summary>
        /// 컨트롤의 BackColor 상태를 제어합니다.
        /// </summary>
        private void SetBackColor()
        {
            // Each state gets a translucent light gray: hover has the highest alpha, 120, and
            // pressed the lowest, 50, so the parent's background shows through most while pressed.
            switch (m_Status)
            {
                case ButtonState.None:
                    base.BackColor = Color.FromArgb(100, 200, 200, 200);
                    break;
                case ButtonState.MouseOn:
                    base.BackColor = Color.FromArgb(120, 250, 250, 250);
                    break;
                case ButtonState.MouseDown:
                    base.BackColor = Color.FromArgb(50, 240, 240, 240);
                    break;
            }
        }
        private void SetButtonImage()
        {
            // User mode is left untouched so images assigned through ButtonImage and
            // ButtonCheckedImage are kept; every other name replaces the normal image with a fresh
            // 14 by 13 bitmap cut from the resource strip.
            if (m_ButtonName != MenuButtonName.User)
            {
                Bitmap BLS14x13 = Gallatia.Windows.Properties.Resources.TitleBarButtons14x13;

                Graphics g;
                switch (m_ButtonName)
                {
                    case MenuButtonName.Context:
                        m_ButtonImage = new Bitmap(14, 13);
                        g = Graphics.FromImage(m_ButtonImage);
                        // The source rectangle starts at x = 14 * 4 = 56, the fifth 14-pixel cell
                        // of the strip; Context has no checked image, so any previous one is
                        // disposed and cleared.
                        g.DrawImage(BLS14x13, 0, 0, new Rectangle(14 * 4, 0, 14, 13), GraphicsUnit.Pixel);
                        g.Dispose();

                        if (m_ButtonCheckedImage != null)
                        {
                            m_ButtonCheckedImage.Dispose();
                            m_ButtonCheckedImage = null;
                        }
                        break;
                    case MenuButtonName.Pin:
                        // Both values are used as horizontal offsets into the strip, the first for
                        // the normal image and the second for the checked image; the arrow form
                        // takes x = 42 and 28, the plain form x = 14 and 0.
                        int Pin_X = 0;
                        int Pin_Y = 0;
                        if (IsArrow)
                        {
                            Pin_X = 42;
                            Pin_Y = 28;
                        }
                        else
                        {
                            Pin_X = 14;
                            Pin_Y = 0;
                        }

                        m_ButtonImage = new Bitmap(14, 13);
                        g = Graphics.FromImage(m_ButtonImage);
                        g.DrawImage(BLS14x13, 0, 0, new Rectangle(Pin_X, 0, 14, 13), GraphicsUnit.Pixel);
                        g.Dispose();

                        // Pin is the only built-in name that gets a checked image, so it is the
                        // one whose glyph changes when CheckMode and Checked are set.
                        m_ButtonCheckedImage = new Bitmap(14, 13);
                        g = Graphics.FromImage(m_ButtonCheckedImage);
                        g.DrawImage(BLS14x13, 0, 0, new Rectangle(Pin_Y, 0, 14, 13), GraphicsUnit.Pixel);
                        g.Dispose();
                        break;
                    case MenuButtonName.Close:
                        m_ButtonImage = new Bitmap(14, 13);
                        g = Graphics.FromImage(m_ButtonImage);
                        // Close uses the cell at x = 14 * 5 = 70 and, like Context, clears any
                        // checked image.
                        g.DrawImage(BLS14x13, 0, 0, new Rectangle(14 * 5, 0, 14, 13), GraphicsUnit.Pixel);
                        g.Dispose();

                        if (m_ButtonCheckedImage != null)
                        {
                            m_ButtonCheckedImage.Dispose();
                            m_ButtonCheckedImage = null;
                        }
                        break;
                }
            }
        }
        #region 개발자에게 노출해야 하는 속성
        [Description("메뉴버튼 이름을 가져오거나 설정합니다.")]

        [Category("메뉴버튼")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public MenuButtonName ButtonName
        {
            get { return m_ButtonName; }
            set
            {
                // Glyphs are rebuilt before OnButtonNameChanged repaints so the new name is what
                // gets drawn; switching to User keeps whatever images were already stored.
                m_ButtonName = value;
                SetButtonImage();
                OnButtonNameChanged();
            }
        }
        [Description("컨트롤의 체크박스 형태로 사용유무를 가져오거나 설정합니다.")]

        [Category("메뉴버튼")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool CheckMode
        {
            get { return m_CheckMode; }
            set
            {
                // There is no equality check, so assigning the current value still repaints and
                // raises the change event; the other setters behave the same way.
                m_CheckMode = value;
                OnCheckModeChanged();
            }
        }
        [Description("체크상태를 가져오거나 설정합니다.")]

        [Category("메뉴버튼")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Checked
        {
            get { return m_Checked; }
            set
            {
                // Checked can be set in either mode, but OnDrawBackground shows the checked image
                // only while CheckMode is true.
                m_Checked = value;
                OnCheckedChanged();
            }
        }
        [Description("화살표로 표시할 지 여부를 가져오거나 설정합니다.")]
        [Browsable(true)]
        [Category("메뉴버튼")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsArrow
        {
            get { return m_IsArrow; }
            set
            {
                m_IsArrow = value;
                // Without a parent there is no canvas yet; CreateCanvas calls SetButtonImage
                // later, so the new value still takes effect once the button is parented.
                if (Parent != null)
                {
                    SetButtonImage();
                    OnPaintCanvas();
                }
            }
        }

        [Description("사용자 모드일 경우 버튼 이미지를 가져오거나 설정합니다.")]
        [Category("메뉴버튼")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Bitmap ButtonImage
        {
            get { return m_ButtonImage; }
            set
            {
                // Ignored unless ButtonName is already User, so ButtonName must be assigned first;
                // this setter does not repaint, and the next repaint draws a clone of the stored
                // bitmap.
                if (m_ButtonName == MenuButtonName.User)
                    m_ButtonImage = value;
            }
        }
        [Description("사용자 모드일 경우 버튼 이미지를 가져오거나 설정합니다.")]
        [Category("메뉴버튼")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Bitmap ButtonCheckedImage
        {
            get { return m_ButtonCheckedImage; }
            set
            {
                // Same rule as ButtonImage: the value is stored only in User mode.
                if (m_ButtonName == MenuButtonName.User)
                    m_ButtonCheckedImage = value;
            }
        }

        [Description("활성상태 고정사용 유무를 가져오거나 설정합니다.")]
        [Category("타이틀바")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ActiveFixed
        {
            get { return m_ActiveFixed; }
            set
            {
                // Keeps the active look regardless of IsActive; OnDrawBackground checks both
                // flags.
                m_ActiveFixed = value;
                OnActiveFixedChanged(EventArgs.Empty);
            }
        }
        [Category("메뉴버튼")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("컨트롤의 활성상태를 가져오거나 설정합니다.")]
        [Browsable(true)]
        public bool IsActive
        {
            get { return m_IsActive; }
            set
            {
                m_IsActive = value;
                OnActiveChanged(EventArgs.Empty);
            }
        }
        #endregion
        #region 재정의
        /// <summary>
        /// From here on each overridden or hidden property keeps the base getter, discards
        /// assignments and is hidden from the property grid; internal code writes through base
        /// where it needs to.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string Text
        {
            get { return base.Text; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override ContextMenu ContextMenu
        {
            get { return base.ContextMenu; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override ContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new ImeMode ImeMode
        {
            get { return base.ImeMode; }
            set { }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Font Font
        {
            get { return base.Font; }
            set { }
        }

        /// <summary>
        /// These members use Content serialization instead of Hidden, but their setters also
        /// discard every value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public new bool TabStop
        {
            get { return base.TabStop; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public new int TabIndex
        {
            get { return base.TabIndex; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public override Size MaximumSize
        {
            get { return base.MaximumSize; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public override Size MinimumSize
        {
            get { return base.MinimumSize; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public new Padding Margin
        {
            get { return base.Margin; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public new Padding Padding
        {
            get { return base.Padding; }
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public new Size Size
        {
            // With this setter empty and SetClientSizeCore forcing DefaultSize, resizing through
            // Size or ClientSize leaves the button at 16 by 15.
            get { return base.Size; }
            set { }
        }

        protected override Size DefaultSize
        {
            get { return new Size(DEFAULT_WIDTH, DEFAULT_HEIGHT); }
        }

        #endregion
        #region Private 속성
        private ButtonState Status
        {
            get { return m_Status; }
            set
            {
                // The back color must be set before OnPaintCanvas runs, because the hover fill in
                // OnDrawBackground reads BackColor.
                m_Status = value;
                // 버튼 배경색 설정
                SetBackColor();
                // 컨트롤 다시그림
                OnPaintCanvas();
            }
        }

        #endregion
        #region 그림그리기
        ///**********************************************************************************
        ///* [OnPaintCanvas]
        ///* Description  :  컨트롤의 그림그리기를 수행한다.
        ///***********************************************************************************
        private void OnPaintCanvas()
        {
            // Each guard covers a stage that may not exist yet: no parent, or no canvas or buffer
            // from CreateCanvas; in those cases the call draws nothing.
            if (Parent == null)
                return;

            if (Canvas == null)
                return;

            if (m_BufferedContext == null)
                return;

            if (m_BufferedGc == null)
                return;

            if (m_BufferedGc.Graphics == null)
                return;

            // Background and then border are composed into the canvas, which is copied into the
            // buffer and rendered to a fresh window Graphics; OnPaint only replays the canvas, so
            // this path is what updates the face.
            OnDrawBackground(new PaintEventArgs(CanvasGraphics, ClientRectangle));

            OnDrawBorder(new PaintEventArgs(CanvasGraphics, ClientRectangle));

            m_BufferedGc.Graphics.DrawImage(Canvas, 0, 0);
            m_BufferedGc.Render(CreateGraphics());
        }
        ///**********************************************************************************
        ///* [OnDrawBackground]
        ///* Description  :  컨트롤의 배경을 그린다.
        ///***********************************************************************************
        private void OnDrawBackground(PaintEventArgs e)
        {
            // Nothing is drawn until the parent has supplied both images through
            // MenuButtonPaintBackground.
            if (Bmp_Active == null)
                return;

            if (Bmp_InActive == null)
                return;

            Rectangle ClipRect = e.ClipRectangle;

            if (ClipRect.Width <= 0)
                return;

            if (ClipRect.Height <= 0)
                return;

            Color ImageColor;
            if (!m_ActiveFixed && !m_IsActive)
            {
                e.Graphics.DrawImage(Bmp_InActive, 0, 0);
                ImageColor = Color_InActive_Fore;
            }
            else
            {
                e.Graphics.DrawImage(Bmp_Active, 0, 0);
                ImageColor = Color_Active_Fore;
            }

            if (m_Status != ButtonState.None)
            {
                // Hover and press fill the client area inset by one pixel with the translucent
                // BackColor; for a 16 by 15 client that is the rectangle at (1,1) sized 14 by 13,
                // the same box the glyph is drawn into below.
                ClipRect.X += 1;
                ClipRect.Y += 1;

                ClipRect.Width -= 2;
                ClipRect.Height -= 2;
                e.Graphics.FillRectangle(new SolidBrush(this.BackColor), ClipRect);
            }

            Bitmap bmpButtonImage = null;

            Bitmap NewBitmap = new Bitmap(14, 13);

            #region 사용자 추가 버튼이미지
            // A missing image becomes an empty, fully transparent 14 by 13 bitmap. Clones are
            // taken so the disposal at the end of this method never touches the stored images.
            if (m_CheckMode)
            {
                if (m_Checked)
                {
                    if (m_ButtonCheckedImage != null)
                        bmpButtonImage = (Bitmap)m_ButtonCheckedImage.Clone();
                    else
                        bmpButtonImage = new Bitmap(14, 13);
                }
                else
                {
                    if (m_ButtonImage != null)
                        bmpButtonImage = (Bitmap)m_ButtonImage.Clone();
                    else
                        bmpButtonImage = new Bitmap(14, 13);
                }
            }
            else
            {
                if (m_ButtonImage != null)
                    bmpButtonImage = (Bitmap)m_ButtonImage.Clone();
                else
                    bmpButtonImage = new Bitmap(14, 13);
            }
            #endregion

            Graphics g = Graphics.FromImage(NewBitmap);
            ImageAttributes imageAttribute = new ImageAttributes();

            // 우선 투명색이 아닌 이미지를 뽑아낸다.
            imageAttribute.SetColorKey(Color.White, Color.White);
            // NewBitmap is filled with the fore color and the glyph is drawn over it with white
            // keyed out, so white glyph pixels end up in the fore color; an empty fallback leaves
            // the whole square in that color.
            g.Clear(ImageColor);
            g.DrawImage(bmpButtonImage, new Rectangle(0, 0, NewBitmap.Width, NewBitmap.Height),
                0, 0, NewBitmap.Width, NewBitmap.Height, GraphicsUnit.Pixel, imageAttribute);
            g.Dispose();

            // 투명색인 픽셀만 합성해서 변환시킨 이미지를 만든다.
            imageAttribute.SetColorKey(Color.Magenta, Color.Magenta);
            // The second key makes magenta pixels transparent, so those parts of the glyph let the
            // background and hover fill show through; the result is placed at (1,1).
            e.Graphics.DrawImage(NewBitmap, new Rectangle(1, 1, NewBitmap.Width, NewBitmap.Height),
                    0, 0, NewBitmap.Width, NewBitmap.Height, GraphicsUnit.Pixel, imageAttribute);

            // Only the clone, the working bitmap and the attributes are released here; the stored
            // images stay in use for the next repaint.
            bmpButtonImage.Dispose();
            bmpButtonImage = null;

            NewBitmap.Dispose();
            NewBitmap = null;

            imageAttribute.Dispose();
            imageAttribute = null;
        }
        ///**********************************************************************************
        ///* [OnDrawBorder]
        ///* Description  :  컨트롤의 Border를 그린다.
        ///***********************************************************************************
        private void OnDrawBorder(PaintEventArgs e)
        {
            Rectangle ClipRect = e.ClipRectangle;

            if (ClipRect.Width <= 0)
                return;

            if (ClipRect.Height <= 0)
                return;

            // The border is drawn only while the button is hovered or pressed.
            if (Status == ButtonState.None)
                return;

            // DrawRectangle outlines width + 1 by height + 1 pixels, so shrinking by one keeps the
            // edge inside: a 16 by 15 client becomes a 15 by 14 rectangle covering pixels 0 to 15
            // across and 0 to 14 down.
            ClipRect.Width -= 1;
            ClipRect.Height -= 1;
            e.Graphics.DrawRectangle(new Pen(Color_Border), ClipRect);
        }
        #endregion
        #region 컨트롤 가로채기
        protected override void OnParentChanged(EventArgs e)
        {
            // The parent must implement IMenuButtonContainer or the cast throws
            // InvalidCastException; each time a parent is set, the handler is added to it and the
            // canvas is rebuilt at the current size.
            if (Parent != null)
            {
                ((IMenuButtonContainer)Parent).MenuButtonPaintBackground += MenuButtonPaintBackground;
                CreateCanvas();
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Window repaints replay the last composed canvas; before CreateCanvas has run nothing
            // is drawn.
            if (Canvas != null)
                e.Graphics.DrawImage(Canvas, 0, 0);
        }
        /// <summary>
        /// Left empty so the background is not erased before OnPaint, which together with
        /// AllPaintingInWmPaint keeps flicker down.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        { }
        private void MenuButtonPaintBackground(object sender, MenuButtonPaintBackgroundEventArgs e)
        {
            // The parent decides the look: these images and colors are reused by every later
            // repaint until the next event replaces them.
            Bmp_Active = e.ActiveImage;
            Bmp_InActive = e.InActiveImage;
            Color_Active_Fore = e.ActiveColor;
            Color_InActive_Fore = e.InActiveColor;
            OnPaintCanvas();
        }
        protected override void SetClientSizeCore(int x, int y)
        {
            // The requested width and height are ignored; this call always passes DefaultSize.
            base.SetClientSizeCore(DefaultSize.Width, DefaultSize.Height);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            Status = ButtonState.MouseOn;
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            Status = ButtonState.None;
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Focus moves to the parent instead of the button, which is not a tab stop.
            Parent.Focus();
            Status = ButtonState.MouseDown;
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Release returns to the hover state because the pointer is taken to still be over the
            // button; OnMouseLeave later resets it to None.
            Status = ButtonState.MouseOn;
        }

        #endregion
        #region 컨트롤 속성변경 이벤트
        /// <summary>
        /// ButtonName 속성변경이벤트
        /// </summary>
        /// <remarks>
        /// 컨트롤을 다시그림 -> 등록되어있는 이벤트를 실행한다.
        /// </remarks>
        private void OnButtonNameChanged()
        {
            // Each change method repaints before raising its event, so handlers already see the
            // updated face; an unparented button only raises the event.
            OnPaintCanvas();
            if (buttonNameChanged != null)
                buttonNameChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// CheckMode 속성변경이벤트
        /// </summary>
        /// <remarks>
        /// 컨트롤을 다시그림 -> 등록되어있는 이벤트를 실행한다.
        /// </remarks>
        private void OnCheckModeChanged()
        {
            OnPaintCanvas();
            if (checkModeChanged != null)
                checkModeChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Checked 속성변경이벤트
        /// </summary>
        /// <remarks>
        /// 컨트롤을 다시그림 -> 등록되어있는 이벤트를 실행한다.
        /// </remarks>
        private void OnCheckedChanged()
        {
            OnPaintCanvas();
            if (checkedChanged != null)
                checkedChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// ActiveFixed 속성변경이벤트
        /// </summary>
        /// <remarks>
        /// 컨트롤을 다시그림 -> 등록되어있는 이벤트를 실행한다.
        /// </remarks>
        private void OnActiveFixedChanged(EventArgs e)
        {
            OnPaintCanvas();
            if (activeFixedChanged != null)
                activeFixedChanged(this, e);
        }
        /// <summary>
        /// IsActive 속성변경이벤트
        /// </summary>
        /// <remarks>
        /// 컨트롤을 다시그림 -> 등록되어있는 이벤트를 실행한다.
        /// </remarks>
        private void OnActiveChanged(EventArgs e)
        {
            OnPaintCanvas();
            if (activeChanged != null)
                activeChanged(this, EventArgs.Empty);
        }
        #endregion
        #region 이벤트
        public event EventHandler CheckedChanged
        {
            // The public events forward to the delegate fields declared in the other part of this
            // partial class; the change methods invoke them after a null check.
            add { checkedChanged += value; }
            remove { checkedChanged -= value; }
        }

        public event EventHandler CheckModeChanged
        {
            add { checkModeChanged += value; }
            remove { checkModeChanged -= value; }
        }

        public event EventHandler ButtonNameChanged
        {
            add { buttonNameChanged += value; }
            remove { buttonNameChanged -= value; }
        }

        public event EventHandler ActiveFixedChanged
        {
            add { activeFixedChanged += value; }
            remove { activeFixedChanged -= value; }
        }

        public event EventHandler ActiveChanged
        {
            add { activeChanged += value; }
            remove { activeChanged -= value; }
        }
        #endregion
        
    }
}
