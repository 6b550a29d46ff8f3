/*
 * Builds a collapsible panel made of a title bar on top and a content panel docked to the bottom,
 * passing nearly every title-bar property and change event straight through to the inner TitleBar.
 * Open pins the control at OpenHeight or shrinks it to the title plus borders, and the title bar's
 * pin click toggles Open. While unpinned, the mouse entering the control or a direct child arms
 * DurationTimer, which then hands off to SlidingTimer, whose ticks step the height toward
 * OpenHeight. Leaving arms the same pair to step back down. m_SlidingOpen picks the direction and
 * m_CurrentStep holds the shared progress, so a reversal resumes from the current height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;


namespace Gallatia.Windows.Forms
{
    /// <summary>
    /// SlidingTitleBar 에 대한 요약 설명입니다.
    /// </summary>
    [DesignTimeVisible(true), ToolboxItem(true)]
    public sealed class SlidingTitleBar : SmartPanelBase
    {
        /// <summary>
        /// Only FixedSingle changes the layout, adding a one-pixel inset on each side through
        /// BorderWidth.
        /// </summary>
        BorderStyle m_BorderStyle = BorderStyle.None;
        /// <summary>
        /// True means pinned open; false means the control sits at its title height and only slides
        /// open while hovered.
        /// </summary>
        private bool m_Open = true;
        /// <summary>
        /// Full control height used when pinned open and as the end of an opening slide; in the
        /// designer it follows the height the control is resized to while open.
        /// </summary>
        private int m_OpenHeight = 33;
        /// <summary>
        /// Delay in milliseconds between the mouse entering or leaving and the first animation
        /// frame; kept in DurationTimer.Interval.
        /// </summary>
        private int m_SlidingDuration = 300;
        /// <summary>
        /// Milliseconds between animation frames; kept in SlidingTimer.Interval.
        /// </summary>
        private int m_SlidingInterval = 30;
        /// <summary>
        /// Number of frames a full slide takes; SlidingStart divides by it.
        /// </summary>
        private int m_SlidingStep = 10;
        private TitleBar m_TitleBar;
        private System.Windows.Forms.Panel ContainerPanel;
        private System.Windows.Forms.Timer SlidingTimer;
        private System.Windows.Forms.Timer DurationTimer;
        /// <summary>
        /// Direction of the current or pending slide: true grows toward OpenHeight, false shrinks
        /// toward the collapsed height.
        /// </summary>
        private bool m_SlidingOpen = false;
        /// <summary>
        /// Slide progress from 0 (collapsed) to SlidingStep (fully open); opening increments and
        /// closing decrements this same counter.
        /// </summary>
        private int m_CurrentStep = 0;

        /// <summary>
        /// 디자인 중에 컨테이너 패널이 열릴지 여부를 가져오거나 설정합니다.
        /// </summary>
        [Category("슬라이딩"), Browsable(true), Description("Sliding이 열려 있는지 여부를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Open
        {
            get { return this.m_Open; }
            set
            {
                this.m_Open = value;

                this.SuspendLayout();

                // Both timers are stopped so a pending or running slide cannot overwrite the size
                // set below.
                DurationTimer.Stop();
                SlidingTimer.Stop();

                // Resetting the progress makes the next hover slide start from the collapsed
                // height.
                this.m_CurrentStep = 0;
                this.m_SlidingOpen = false;

                if (value)
                {
                    // A finished closing slide hides the content panel, so pinning open has to
                    // show it again.
                    this.ContainerPanel.Visible = true;
                    this.Size = new System.Drawing.Size(this.Size.Width, this.m_OpenHeight);
                }
                else
                {
                    // Collapsed height is the title bar plus the top and bottom border, e.g.
                    // TitleHeight 23 with FixedSingle gives 23 + 1 * 2 = 25.
                    this.Size = new System.Drawing.Size(this.Width, this.TitleHeight + this.BorderWidth * 2);
                }

                // Keeps the pin box checked state equal to Open, so the pin shows whether the
                // control is pinned.
                this.PinBoxChecked = value;

                this.ResumeLayout();
            }
        }

        /// <summary>
        /// mOpenHeight 를 가져오거나 설정합니다.
        /// </summary>
        [Browsable(true), Category("슬라이딩"), Description("OpenHeight 를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int OpenHeight
        {
            get { return this.m_OpenHeight; }
            // Not validated and not applied at once; the new height is used on the next Open
            // assignment or slide.
            set { this.m_OpenHeight = value; }
        }

        /// <summary>
        /// slidingDuration 을 가져오거나 설정합니다.
        /// </summary>
        [Category("슬라이딩"), Browsable(true), Description("슬라이딩 상태 유지 시간을 가져오거나 설정한다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int SlidingDuration
        {
            get { return this.m_SlidingDuration; }
            set
            {
                // Zero or negative values fall back to 1000 ms, not to the 300 ms field default.
                if (value > 0)
                {
                    this.m_SlidingDuration = value;
                }
                else
                {
                    this.m_SlidingDuration = 1000;
                }

                // Pushed to the timer immediately rather than read when the delay starts.
                DurationTimer.Interval = m_SlidingDuration;
            }
        }

        /// <summary>
        /// slidingInterval 을 가져오거나 설정합니다.
        /// </summary>
        [Category("슬라이딩"), Browsable(true), Description("슬라이딩 애니메이션 주를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int SlidingInterval
        {
            get { return this.m_SlidingInterval; }
            set
            {
                // Zero or negative values fall back to 300 ms.
                if (value > 0)
                {
                    this.m_SlidingInterval = value;
                }
                else
                {
                    this.m_SlidingInterval = 300;
                }

                SlidingTimer.Interval = m_SlidingInterval;
            }
        }

        /// <summary>
        /// mSlidingStep 을 가져오거나 설정합니다.
        /// </summary>
        [Category("슬라이딩"), Browsable(true), Description("슬라이딩 애니메이션 횟수를 가져오거나 설정한다"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int SlidingStep
        {
            get { return this.m_SlidingStep; }
            set
            {
                // Kept at least 1 because SlidingStart divides by it; 0 would throw
                // DivideByZeroException.
                if (value < 1)
                {
                    this.m_SlidingStep = 1;
                }
                else
                {
                    this.m_SlidingStep = value;
                }

            }
        }

        /// <summary>
        /// TextAlign 의 변경 이벤트입니다.
        /// </summary>
        public event EventHandler TextAlignChanged;

        /// <summary>
        /// PrefixText 의 변경 이벤트입니다.
        /// </summary>
        public event EventHandler PrefixTextChanged;

        /// <summary>
        /// PostfixText 의 변경 이벤트입니다.
        /// </summary>
        public event EventHandler PostfixTextChanged;

        /// <summary>
        /// PrefixSeparator 의 변경 이벤트입니다.
        /// </summary>
        public event EventHandler PrefixSeparatorChanged;

        /// <summary>
        /// PostfixSeparator 의 변경 이벤트입니다.
        /// </summary>
        public event EventHandler PostfixSeparatorChanged;

        /// <summary>
        /// TitleVisible 의 변경 이벤트입니다.
        /// </summary>
        public event EventHandler TitleVisibleChanged;

        /// <summary>
        /// SlidingTitleBar.SlidingTitleBar()에 대한 초기값 설정값입니다.
        /// </summary>
        protected override Size DefaultSize
        {
            // The constructor reads this 200 x 100 size for the title bar width and the content
            // panel's starting height.
            get { return new System.Drawing.Size(200, 100); }
        }

        /// <summary>
        /// Zero padding, so DisplayRectangle subtracts only borders and the title unless Padding is
        /// set.
        /// </summary>
        protected override Padding DefaultPadding
        {
            get { return new System.Windows.Forms.Padding(0); }
        }

        /// <summary>
        /// 컨테이너 패널의 컨트롤 컬렉션을 가져옵니다.
        /// </summary>
        [Browsable(false)]
        public Control.ControlCollection Controls
        {
            // Hides the inherited Controls for callers typed as SlidingTitleBar, so children added
            // through it go into the content panel; the title bar and the panel themselves are
            // added through base.Controls.
            get { return this.ContainerPanel.Controls; }
        }

        /// <summary>
        /// DisplayRectange 를 가져오거나 설정합니다.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Rectangle DisplayRectangle
        {
            get
            {
                Size sz = this.ClientSize;
                Padding Padding = this.Padding;
                int borderWidth = this.BorderWidth;

                int top = 0;

                if (this.TitleVisible)
                {
                    // The extra 1 moves the display area one pixel below the title bar, unlike
                    // ContainerPanelSizeChange.
                    top = TitleHeight + 1;
                }

                // With ClientSize 200 x 100, no Padding, a FixedSingle border and a visible
                // 23-pixel title, top is 24 and the result is (1, 25, 198, 74); both sizes are
                // floored at 0 for very small controls.
                return new Rectangle(Padding.Left + borderWidth, Padding.Top + top + borderWidth,
                    Math.Max(sz.Width - Padding.Horizontal - borderWidth * 2,0), Math.Max(sz.Height - top - Padding.Vertical - borderWidth * 2,0));
            }
        }

        /// <summary>
        /// Text 를 가져오거나 설정합니다.
        /// </summary>
        [Category("모양"), Browsable(true), Description("컨트롤의 텍스트를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            // The title bar owns the text, so Text reads and writes it directly.
            get { return this.m_TitleBar.Text; }
            set
            {
                m_TitleBar.Text = value;
            }
        }

        /// <summary>
        /// BorderStyle 을 가져오거나 설정합니다.
        /// </summary>
        [Category("모양"), Browsable(true), Description("컨트롤의 테두리 스타일을 나타냅니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public BorderStyle BorderStyle
        {
            get { return m_BorderStyle; }
            set
            {
                this.m_BorderStyle = value;
                this.SuspendLayout();

                int borderWidth = this.BorderWidth;
                // Insets the title bar by the border on the left, top and right; when its width
                // changes, its SizeChanged reaches OnTitleBarSizeChanged, which recomputes the
                // content panel height.
                this.m_TitleBar.Location = new System.Drawing.Point(borderWidth, borderWidth);
                this.m_TitleBar.Width = this.ClientSize.Width - borderWidth * 2;

                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Pixels of border on each side: 1 for FixedSingle, 0 for any other style including
        /// Fixed3D.
        /// </summary>
        private int BorderWidth
        {
            get
            {
                if (BorderStyle != BorderStyle.FixedSingle)
                    return 0;
                else
                    return 1;
            }
        }

        /// <summary>
        /// TitleAlign 을 가져오거나 설정합니다.
        /// </summary>
        [Category("타이틀바"), Browsable(true), Description("타이틀의 텍스트 정렬방법을 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
        public ContentAlignment TextAlign
        {
            // This and the following title-bar properties hold no state here; they read and write
            // the inner TitleBar, and the DefaultValue attributes only tell the designer which
            // values to skip serializing.
            get { return this.m_TitleBar.TextAlign; }
            set
            {
                this.m_TitleBar.TextAlign = value;
            }
        }

        /// <summary>
        /// PrefixText 을 가져오거나 설정합니다.
        /// </summary>
        [Category("타이틀바"), Browsable(true), Description("타이틀의 접두사를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue("")]
        public string PrefixText
        {
            get { return this.m_TitleBar.PrefixText; }
            set
            {
                m_TitleBar.PrefixText = value;
            }
        }

        /// <summary>
        /// PostfixText 을 가져오거나 설정합니다.
        /// </summary>
        [Category("타이틀바"), Browsable(true), Description("타이틀의 접미사를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue("")]
        public string PostfixText
        {
            get { return this.m_TitleBar.PostfixText; }
            set
            {

                m_TitleBar.PostfixText = value;
            }
        }

        /// <summary>
        /// PrefixSeparator 을 가져오거나 설정합니다.
        /// </summary>
        [Category("타이틀바"), Browsable(true), Description("타이틀의 접두사 구분자를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(" - ")]
        public string PrefixSeparator
        {
            get { return this.m_TitleBar.PrefixSeparator; }
            set
            {

                m_TitleBar.PrefixSeparator = value;
            }
        }

        /// <summary>
        /// PostfixSeparator 을 가져오거나 설정합니다.
        /// </summary>
        [Category("타이틀바"), Browsable(true), Description("타이틀의 접미사 구분자를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(" - ")]
        public string PostfixSeparator
        {
            get { return this.m_TitleBar.PostfixSeparator; }
            set
            {
                m_TitleBar.PostfixSeparator = value;
            }
        }

        /// <summary>
        /// mActiveFixed 을 가져오거나 설정합니다.
        /// </summary>
        [Category("타이틀바"), Browsable(true), Description("타이틀의 활성상태 고정사용 유무를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(false)]
        public bool ActiveFixed
        {
            get { return this.m_TitleBar.ActiveFixed; }
            set
            {
                m_TitleBar.ActiveFixed = value;
            }
        }

        /// <summary>
        /// IsActive 을 가져오거나 설정합니다.
        /// </summary>
        [Category("타이틀바"), Browsable(true), Description("타이틀의 활성상태를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(false)]
        public bool IsActive
        {
            get { return this.m_TitleBar.IsActive; }
            set
            {
                m_TitleBar.IsActive = value;
            }
        }

        /// <summary>
        /// TitleVisible 을 가져오거나 설정합니다.
        /// </summary>
        [Category("타이틀바"), Browsable(true), Description("타이틀의 Vislble을 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(true)]
        public bool TitleVisible
        {
            // Control.Visible reads false while a parent is hidden, so this getter can report
            // false even after true was set; changes reach OnTitleBarVisibleChanged.
            get { return this.m_TitleBar.Visible; }
            set
            {
                m_TitleBar.Visible = value;
            }
        }

        /// <summary>
        /// TitleHeight 을 가져오거나 설정합니다.
        /// </summary>
        [Category("타이틀바"), Browsable(true), Description("타이틀바의 높이를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(23)]
        public int TitleHeight
        {
            // Height changes reach OnTitleBarSizeChanged, which resizes the content panel;
            // TitleHeight is also the lower end of every slide.
            get { return this.m_TitleBar.Height; }
            set { this.m_TitleBar.Height = value; }
        }

        /// <summary>
        /// TitlePadding 을 가져오거나 설정합니다.
        /// </summary>
        [Category("타이틀바"), Browsable(true), Description("타이틀바의 공백(픽셀)을 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Padding TitlePadding
        {
            get { return this.m_TitleBar.Padding; }
            set { this.m_TitleBar.Padding = value; }
        }

        /// <summary>
        /// mContextBox 을 가져오거나 설정합니다.
        /// </summary>
        [Category("컨트롤 버튼"), Browsable(true), Description("타이틀바에 컨텍스트 박스를 포함할지 여부를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(true)]
        public bool ContextBox
        {
            get { return this.m_TitleBar.ContextBox; }
            set
            {
                m_TitleBar.ContextBox = value;
            }
        }

        /// <summary>
        /// mPinBox 을 가져오거나 설정합니다.
        /// </summary>
        [Category("컨트롤 버튼"), Browsable(true), Description("타이틀바에 핀박스를 포함할지 여부를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(true)]
        public bool PinBox
        {
            get { return this.m_TitleBar.PinBox; }
            set
            {
                m_TitleBar.PinBox = value;
            }
        }

        /// <summary>
        /// PinBoxArrow 을 가져오거나 설정합니다.
        /// </summary>
        [Category("컨트롤 버튼"), Browsable(true), Description("타이틀바에 핀박스를 화살표로 표시할지 여부를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(false)]
        public bool PinBoxArrow
        {
            get { return this.m_TitleBar.PinBoxArrow; }
            set
            {
                m_TitleBar.PinBoxArrow = value;
            }
        }

        /// <summary>
        /// PinBoxChecked 을 가져오거나 설정합니다.
        /// </summary>
        [Category("컨트롤 버튼"), Browsable(true), Description("타이틀바에 핀박스 체크유무를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(true)]
        public bool PinBoxChecked
        {
            // Open overwrites this with its own value, so setting it directly lasts only until
            // Open is next assigned.
            get { return this.m_TitleBar.PinBoxChecked; }
            set
            {
                m_TitleBar.PinBoxChecked = value;
            }
        }

        /// <summary>
        /// mExitBox 을 가져오거나 설정합니다.
        /// </summary>
        [Category("컨트롤 버튼"), Browsable(true), Description("타이틀바에 종료박스를 포함할지 여부를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(true)]
        public bool ExitBox
        {
            get { return this.m_TitleBar.ExitBox; }
            set
            {
                m_TitleBar.ExitBox = value;
            }
        }

        /// <summary>
        /// ControlBox 을 가져오거나 설정합니다.
        /// </summary>
        [Category("컨트롤 버튼"), Browsable(true), Description("타이틀바에 특성버튼을 포함할지 여부를 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(true)]
        public bool ControlBox
        {
            get { return this.m_TitleBar.ControlBox; }
            set
            {
                m_TitleBar.ControlBox = value;
            }
        }

        /// <summary>
        /// ContextBoxTooltip 을 가져오거나 설정합니다.
        /// </summary>
        [Category("컨트롤 버튼"), Browsable(true), Description("컨텍스트 박스의 Tooltip을 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue("")]
        public string ContextBoxTooltip
        {
            get { return this.m_TitleBar.ContextBoxTooltip; }
            set
            {
                m_TitleBar.ContextBoxTooltip = value;
            }
        }

        /// <summary>
        /// PinBoxTooltip 을 가져오거나 설정합니다.
        /// </summary>
        [Category("컨트롤 버튼"), Browsable(true), Description("핀박스의 Tooltip을 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue("")]
        public string PinBoxTooltip
        {
            get { return this.m_TitleBar.PinBoxTooltip; }
            set
            {
                m_TitleBar.PinBoxTooltip = value;
            }
        }

        /// <summary>
        /// ExitBoxTooltip 을 가져오거나 설정합니다.
        /// </summary>
        [Category("컨트롤 버튼"), Browsable(true), Description("종료박스의 Tooltip을 가져오거나 설정합니다."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue("닫기")]
        public string ExitBoxTooltip
        {
            get { return this.m_TitleBar.ExitBoxTooltip; }
            set
            {
                m_TitleBar.ExitBoxTooltip = value;
            }
        }

        public SlidingTitleBar()
        {
            // Selectable lets the control take focus; AllPaintingInWmPaint skips separate
            // background erasing.
            this.SetStyle(ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint, true);

            // The timers are created here, so the SlidingInterval and SlidingDuration setters,
            // which touch them, can only work once this constructor has run.
            this.m_TitleBar = new TitleBar();
            this.ContainerPanel = new System.Windows.Forms.Panel();
            this.SlidingTimer = new Timer();
            this.DurationTimer = new Timer();
            this.ContainerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // title
            // 
            this.m_TitleBar.Name = "TitleBar";
            this.m_TitleBar.Location = new Point(0, 0);
            this.m_TitleBar.Text = this.Text;
            this.m_TitleBar.ContextBox = true;
            this.m_TitleBar.PinBox = true;
            this.m_TitleBar.ExitBox = true;
            // Starts at the DefaultSize width; OnSizeChanged later keeps it equal to the client
            // width minus both borders.
            this.m_TitleBar.Width = this.Width;
            this.m_TitleBar.Visible = true;
            this.m_TitleBar.PrefixTextChanged += new System.EventHandler(this.title_PrefixTextChanged);
            this.m_TitleBar.PostfixTextChanged += new System.EventHandler(this.title_PostfixTextChanged);
            this.m_TitleBar.PrefixSeparatorChanged += new System.EventHandler(this.title_PrefixSeparatorChanged);
            this.m_TitleBar.PostfixSeparatorChanged += new System.EventHandler(this.title_PostfixSeparatorChanged);
            this.m_TitleBar.TextAlignChanged += new System.EventHandler(this.title_TextAlignChanged);
            this.m_TitleBar.SizeChanged += new System.EventHandler(OnTitleBarSizeChanged);
            this.m_TitleBar.VisibleChanged += new System.EventHandler(OnTitleBarVisibleChanged);
            // A pin click toggles Open, which pins or unpins the content.
            this.m_TitleBar.PinClicked += new System.EventHandler(SlidingWindowOpenChange);
            // 
            // ContainerPanel
            // 
            this.ContainerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ContainerPanel.Name = "ContainerPanel";
            // Docked to the bottom, its bottom edge follows the control's while its height is set
            // only here and by ContainerPanelSizeChange; this provisional height is recomputed
            // before the panel is added in OnCreateControl.
            this.ContainerPanel.Height = this.Height;
            this.ContainerPanel.Visible = true;
            this.SlidingTimer.Interval = this.m_SlidingInterval;
            // Each SlidingTimer tick is one animation frame.
            this.SlidingTimer.Tick += new System.EventHandler(this.SlidingStart);
            this.DurationTimer.Interval = this.m_SlidingDuration;
            // DurationTimer fires once to delay the slide and then hands over to SlidingTimer.
            this.DurationTimer.Tick += new System.EventHandler(this.SlidingDurationStart);

            // Only the title bar is added now; the content panel is added in OnCreateControl, and
            // only outside the designer.
            base.Controls.Add(this.m_TitleBar);

            this.ContainerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void OnCreateControl()
        {
            // In design mode the content panel is never added, so only the title bar is hosted on
            // the design surface.
            if (!this.DesignMode)
            {
                // Sizing first means the panel is added at its final height.
                ContainerPanelSizeChange();
                base.Controls.Add(this.ContainerPanel);
            }

            base.OnCreateControl();
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            int borderWidth = this.BorderWidth;

            // Keeps the title bar spanning the client width inside the borders.
            this.m_TitleBar.Width = this.ClientSize.Width - borderWidth * 2;

            // In the designer, resizing an open control records its height as OpenHeight, so
            // dragging the control sets the open height.
            if (this.Open && this.DesignMode)
            {
                this.m_OpenHeight = this.Size.Height;
            }

            // Only has an effect while Open; during a hover slide the panel keeps its open height.
            ContainerPanelSizeChange();

            base.OnSizeChanged(e);
        }

        private void title_PrefixTextChanged(object sender, System.EventArgs e)
        {
            // Each title bar change event is re-raised with this control as sender, so subscribers
            // see the SlidingTitleBar instead of the inner TitleBar; the null check skips raising
            // when nobody subscribed.
            if (PrefixTextChanged != null)
                this.PrefixTextChanged(this, e);
        }

        private void title_PostfixTextChanged(object sender, System.EventArgs e)
        {
            if (PostfixTextChanged != null)
                this.PostfixTextChanged(this, e);
        }

        private void title_PrefixSeparatorChanged(object sender, System.EventArgs e)
        {
            if (PrefixSeparatorChanged != null)
                this.PrefixSeparatorChanged(this, e);
        }

        private void title_PostfixSeparatorChanged(object sender, System.EventArgs e)
        {
            if (PostfixSeparatorChanged != null)
                this.PostfixSeparatorChanged(this, e);
        }

        private void title_TextAlignChanged(object sender, System.EventArgs e)
        {
            if (TextAlignChanged != null)
                this.TextAlignChanged(this, e);
        }

        private void OnTitleBarSizeChanged(object sender, System.EventArgs e)
        {
            // Runs when TitleHeight or the title width changes, so the content panel height
            // follows the title.
            ContainerPanelSizeChange();
        }

        private void OnTitleBarVisibleChanged(object sender, System.EventArgs e)
        {
            // The panel is resized first so TitleVisibleChanged handlers see the new layout; the
            // event carries EventArgs.Empty, not the title bar's arguments.
            ContainerPanelSizeChange();

            if (TitleVisibleChanged != null)
                this.TitleVisibleChanged(this, System.EventArgs.Empty);
        }

        private void ContainerPanelSizeChange()
        {
            // Skipped while unpinned, so a slide never squeezes the panel; it keeps the height it
            // had when the control was last open.
            if (this.Open)
            {
                int borderWidth = this.BorderWidth;

                int top = 0;

                if (this.TitleVisible)
                {
                    top = TitleHeight;
                }

                top += borderWidth * 2;

                // Example: client height 100, a visible 23-pixel title and a FixedSingle border
                // give 100 - (23 + 2) = 75.
                ContainerPanel.Height = this.ClientSize.Height - top;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Runs for controls added to base.Controls, such as the title bar and the content
            // panel; forwarding their mouse enter and leave lets hovering over either start or
            // cancel a slide.
            e.Control.MouseEnter += new System.EventHandler(this.OnChildControlMouseEnter);
            e.Control.MouseLeave += new System.EventHandler(this.OnChildControlMouseLeave);
            base.OnControlAdded(e);
        }

        protected override void OnEnter(System.EventArgs e)
        {
            base.OnEnter(e);
        }

        protected override void OnLeave(System.EventArgs e)
        {
            base.OnLeave(e);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            FocusDrawEventRemove(this, e);

            base.OnControlRemoved(e);
        }

        private void FocusDrawEventAdd(object sender, System.Windows.Forms.ControlEventArgs e)
        {
        }

        private void FocusDrawEventRemove(object sender, System.Windows.Forms.ControlEventArgs e)
        {
        }

        protected override void OnDesignStyleChanged(EventArgs e)
        {
            this.m_TitleBar.DesignStyle = this.DesignStyle;
            base.OnDesignStyleChanged(e);
        }

        private void OnChildControlMouseEnter(object sender, System.EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void OnChildControlMouseLeave(object sender, System.EventArgs e)
        {
            OnMouseLeave(e);
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            // Acts only while unpinned and not already opening, so entering again during an
            // opening slide does not restart the delay.
            if (!this.Open && !this.m_SlidingOpen)
            {
                DurationTimer.Stop();
                // Stopping SlidingTimer freezes a closing slide at its current step, from which
                // the opening slide continues after the delay.
                SlidingTimer.Stop();

                this.m_SlidingOpen = true;

                DurationTimer.Start();
            }

            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            // MousePosition is in screen coordinates, so it is converted before testing the client
            // rectangle.
            Point p = this.PointToClient(Control.MousePosition);

            // Moving onto a child still raises MouseLeave here; the bounds check ignores that
            // case, so the slide keeps going and base.OnMouseLeave is raised only for a real exit.
            if (!this.ClientRectangle.Contains(p))
            {
                if (!this.Open && this.m_SlidingOpen)
                {
                    DurationTimer.Stop();
                    SlidingTimer.Stop();

                    m_SlidingOpen = false;

                    // If the pointer leaves before the opening slide began, the closing slide
                    // still runs harmlessly: with OpenHeight 100, TitleHeight 23, no border and 10
                    // steps, step 0 becomes -1, 23 + 77 * -1 / 10 = 16 is lifted to 23 by
                    // Math.Max, and the slide stops at once.
                    DurationTimer.Start();
                }

                base.OnMouseLeave(e);
            }
        }

        private void SlidingWindowOpenChange(object sender, EventArgs e)
        {
            // Goes through the Open setter, which cancels any slide and syncs the pin box.
            this.Open = !this.Open;
        }

        private void SlidingDurationStart(object sender, EventArgs e)
        {
            // The delay timer stops itself so it fires once per enter or leave, then frame ticks
            // begin.
            DurationTimer.Stop();

            SlidingTimer.Start();
        }

        private void SlidingStart(object sender, EventArgs e)
        {
            // The direction is read on every frame, so a reversal set by OnMouseEnter or
            // OnMouseLeave continues from the current step rather than restarting.
            if (this.m_SlidingOpen)
            {
                this.m_CurrentStep++;

                // A finished closing slide hides the panel, so the first opening frame shows it
                // again.
                if (!ContainerPanel.Visible)
                {
                    ContainerPanel.Visible = true;
                }

                int subValue = 0;
                int addVlaue = 0;

                subValue = OpenHeight - TitleHeight;
                addVlaue = TitleHeight;

                // Steps multiply before the integer division, so the height grows even when the
                // range is smaller than the step count. Example: OpenHeight 100, TitleHeight 23,
                // 10 steps gives 23 + 77 * step / 10, reaching 100 at step 10.
                this.Height = Math.Min(addVlaue + (subValue * this.m_CurrentStep) / this.SlidingStep, OpenHeight);

                // Forcing the step to SlidingStep makes the next close start from the top even
                // when OpenHeight was reached early, as when OpenHeight equals TitleHeight and the
                // range is 0.
                if (this.Height == OpenHeight)
                {
                    SlidingTimer.Stop();
                    this.m_CurrentStep = this.SlidingStep;
                }
            }
            else
            {
                this.m_CurrentStep--;

                int subValue = 0;
                int addVlaue = 0;

                subValue = OpenHeight - TitleHeight;
                addVlaue = TitleHeight;

                // Closing floors at the title plus both borders; with OpenHeight 100, TitleHeight
                // 23, no border and 10 steps, step 9 gives 23 + 693 / 10 = 92, and step 0 gives
                // 23, which ends the slide.
                this.Height = Math.Max(TitleHeight + BorderWidth * 2, addVlaue + (subValue * this.m_CurrentStep) / this.SlidingStep);

                if (this.Height == TitleHeight + BorderWidth * 2)
                {
                    SlidingTimer.Stop();
                    // The panel is hidden at the collapsed height until the next opening frame or
                    // Open = true shows it.
                    ContainerPanel.Visible = false;
                    this.m_CurrentStep = 0;
                }
            }
        }
    }
}
