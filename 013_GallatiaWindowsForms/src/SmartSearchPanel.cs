using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace Gallatia.Windows.Forms
{
	/// <summary>
	/// 스마트 서치 패널
	/// </summary>
	[ToolboxItem(true), DesignTimeVisible(true)]
	public class SmartSearchPanel : SmartPanelBase
	{
		private System.Windows.Forms.BorderStyle m_BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

		private BufferedGraphicsContext m_BufferedContext;
		private BufferedGraphics m_BufferedGc;

		private Bitmap Canvas;
		private Graphics CanvasGraphics;

		private Color Color_Begin;
		private Color Color_End;
		private Color Color_Border;

		private Blend GradientBlend;
		private float GradientAngle;

		private TitleBar m_TitleBar;

		// Event
		#region 타이틀바 이벤트
		/// <summary>
		/// 텍스트 정렬방식 변경 이벤트
		/// </summary>
		[Description("텍스트 정렬방식 변경 이벤트")]
		public event EventHandler TextAlignChanged;		
		/// <summary>
		/// 접두사 변경 이벤트
		/// </summary>
		[Description("접두사 변경 이벤트")]
		public event EventHandler PrefixTextChanged;
		/// <summary>
		/// 접미사 변경 이벤트
		/// </summary>
		[Description("접미사 변경 이벤트")]
		public event EventHandler PostfixTextChanged;
		/// <summary>
		/// 접두사 구분자 변경 이벤트
		/// </summary>
		[Description("접두사 구분자 변경 이벤트")]
		public event EventHandler PrefixSeparatorChanged;
		/// <summary>
		/// 접미사 구분자 변경 이벤트
		/// </summary>
		[Description("접미사 구분자 변경 이벤트")]
		public event EventHandler PostfixSeparatorChanged;
		/// <summary>
		/// 타이틀 Visible 변경 이벤트
		/// </summary>
		[Description("타이틀 Visible 변경 이벤트")]
		public event EventHandler TitleVisibleChanged;
		/// <summary>
		/// 종료박스 클릭 이벤트
		/// </summary>
		[Description("종료박스 클릭 이벤트")]
		public event EventHandler ExitClick;
		/// <summary>
		/// 컨텍스트 박스 클릭 이벤트
		/// </summary>
		[Description("컨텍스트 박스 클릭 이벤트")]
		public event EventHandler ContextClick;
		/// <summary>
		/// 핀 박스 클릭 이벤트
		/// </summary>
		[Description("핀 박스 클릭 이벤트")]
		public event EventHandler PinClick;		
		/// <summary>
		/// 컨트롤의 제목 표시줄이 마우스 캡처를 잃으면 발생합니다.
		/// </summary>
		[Description("컨트롤의 제목 표시줄이 마우스 캡처를 잃으면 발생합니다.")]
		public event EventHandler TitleBarMouseCaptureChanged;
		/// <summary>
		/// 마우스로 컨트롤의 제목 표시줄을 클릭하면 발생합니다.
		/// </summary>
		[Description("마우스로 컨트롤의 제목 표시줄을 클릭하면 발생합니다.")]
		public event MouseEventHandler TitleBarMouseClick;
		/// <summary>
		/// 마우스로 컨트롤의 제목 표시줄을 두번 클릭하면 발생합니다.
		/// </summary>
		[Description("마우스로 컨트롤의 제목 표시줄을 두번 클릭하면 발생합니다.")]
		public event MouseEventHandler TitleBarMouseDoubleClick;
		/// <summary>
		/// 마우스 포인터가 컨트롤의 제목 표시줄 위에 있을 때 마우스 단추를 클릭하면 발생합니다.
		/// </summary>
		[Description("마우스 포인터가 컨트롤의 제목 표시줄 위에 있을 때 마우스 단추를 클릭하면 발생합니다.")]
		public event MouseEventHandler TitleBarMouseDown;
		/// <summary>
		/// 마우스 포인터가 컨트롤의 제목 표시줄에 들어가면 발생합니다.
		/// </summary>
		[Description("마우스 포인터가 컨트롤의 제목 표시줄에 들어가면 발생합니다.")]
		public event EventHandler TitleBarMouseEnter;
		/// <summary>
		/// 마우스 포인터가 컨트롤의 제목 표시줄 위에 있을 때 발생합니다.
		/// </summary>
		[Description("마우스 포인터가 컨트롤의 제목 표시줄 위에 있을 때 발생합니다.")]
		public event EventHandler TitleBarMouseHover;
		/// <summary>
		/// 마우스 포인터가 컨트롤의 제목 표시줄을 벗어나면 발생합니다.
		/// </summary>
		[Description("마우스 포인터가 컨트롤의 제목 표시줄을 벗어나면 발생합니다.")]
		public event EventHandler TitleBarMouseLeave;
		/// <summary>
		/// 마우스 포인터를 컨트롤의 제목 표시줄 위로 이동하면 발생합니다.
		/// </summary>
		[Description("마우스 포인터를 컨트롤의 제목 표시줄 위로 이동하면 발생합니다.")]
		public event MouseEventHandler TitleBarMouseMove;
		/// <summary>
		/// 마우스 포인터가 컨트롤의 제목 표시줄 위에 있을 때 마우스 단추를 눌렀다 놓으면 발생합니다.
		/// </summary>
		[Description("마우스 포인터가 컨트롤의 제목 표시줄 위에 있을 때 마우스 단추를 눌렀다 놓으면 발생합니다.")]
		public event MouseEventHandler TitleBarMouseUp;	
		/// <summary>
		/// 컨트롤의 제목 표시줄에 포커스가 있을 때 마우스 휠을 움직이면 발생합니다.
		/// </summary>
		[Description("컨트롤의 제목 표시줄에 포커스가 있을 때 마우스 휠을 움직이면 발생합니다.")]
		public event MouseEventHandler TitleBarMouseWheel;
		#endregion

		#region 생성자

		/// <summary>
		/// 스마트 서치 패널
		/// </summary>
		public SmartSearchPanel ()
		{
			// AllPaintingInWmPaint routes background painting through WM_PAINT so the cached
			// canvas can be drawn without a separate erase step.
			this.SetStyle ( ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint, true );

			// [시작] 타이틀바
			m_TitleBar							= new TitleBar ();
			// Layout is suspended while the title bar is configured and wired so that the single
			// Controls.Add happens without intermediate layout passes.
			this.SuspendLayout ();
			// The title bar starts one pixel in so it sits inside the default FixedSingle border;
			// the BorderStyle setter moves it to 0,0 when there is no border.
			m_TitleBar.Location					= new Point ( 1, 1);
			m_TitleBar.Text						= this.Text;
			m_TitleBar.PinBox					= false;
			m_TitleBar.PinBoxChecked			= true;
			m_TitleBar.ActiveFixed				= true;
			m_TitleBar.Height					= 23;
			// The width leaves one pixel on each side for the border; for the default 200 by 300
			// size this gives 198.
			m_TitleBar.Width					= this.Width - 2;

			// These lambdas re-raise title bar changes with this panel as the sender, so
			// subscribers see the panel rather than the inner title bar.
			m_TitleBar.PrefixTextChanged		+= ( sender, e ) => { if ( PrefixTextChanged != null ) PrefixTextChanged ( this, e ); };
			m_TitleBar.PostfixTextChanged		+= ( sender, e ) => { if ( PostfixTextChanged != null ) PostfixTextChanged ( this, e ); };
			m_TitleBar.PrefixSeparatorChanged	+= ( sender, e ) => { if ( PrefixSeparatorChanged != null ) PrefixSeparatorChanged ( this, e ); };
			m_TitleBar.PostfixSeparatorChanged	+= ( sender, e ) => { if ( PostfixSeparatorChanged != null ) PostfixSeparatorChanged ( this, e ); };
			m_TitleBar.VisibleChanged			+= ( sender, e ) => { if ( TitleVisibleChanged != null ) TitleVisibleChanged ( this, e ); };
			// Button clicks and mouse events are forwarded through named handlers that likewise
			// replace the sender with the panel.
			m_TitleBar.ExitClicked				+= new EventHandler ( this.OnExitClick );
			m_TitleBar.ContextClicked			+= new EventHandler ( this.OnContextClick );
			m_TitleBar.PinClicked				+= new EventHandler ( this.OnPinClick );

			m_TitleBar.MouseCaptureChanged		+= new EventHandler ( this.OnTitleBarMouseCaptureChanged );
			m_TitleBar.MouseClick				+= new MouseEventHandler ( this.OnTitleBarMouseClick );
			m_TitleBar.MouseDoubleClick			+= new MouseEventHandler ( this.OnTitleBarMouseDoubleClick );
			m_TitleBar.MouseDown				+= new MouseEventHandler ( this.OnTitleBarMouseDown );
			m_TitleBar.MouseEnter				+= new EventHandler ( this.OnTitleBarMouseEnter );
			m_TitleBar.MouseHover				+= new EventHandler ( this.OnTitleBarMouseHover );
			m_TitleBar.MouseLeave				+= new EventHandler ( this.OnTitleBarMouseLeave );
			m_TitleBar.MouseMove				+= new MouseEventHandler ( this.OnTitleBarMouseMove );
			m_TitleBar.MouseUp					+= new MouseEventHandler ( this.OnTitleBarMouseUp );
			m_TitleBar.MouseWheel				+= new MouseEventHandler ( this.OnTitleBarMouseWheel );
			this.Controls.Add ( m_TitleBar );
			// ResumeLayout(false) restores layout without forcing an immediate pass; the title bar
			// position and size were set explicitly above.
			this.ResumeLayout ( false ); 
			// [종료] 타이틀바

			this.CreateCanvas ();
		}

		#endregion

		#region Overrides : 컨트롤 소멸자
		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose( bool disposing )
		{
			// Managed drawing objects are released only on an explicit Dispose; on the finalizer
			// path the base class handles cleanup alone.
			if( disposing )
			{
				if ( m_BufferedGc != null )
				{
					m_BufferedGc.Dispose ();
				}
				if ( m_BufferedContext != null )
				{
					// The context is invalidated before disposal so any buffer it still holds is
					// released with it.
					m_BufferedContext.Invalidate ();
					m_BufferedContext.Dispose ();
				}
				if ( Canvas != null )
				{
					Canvas.Dispose ();
				}
				if ( CanvasGraphics != null )
				{
					CanvasGraphics.Dispose ();
				}
			}

			// The base call comes last so child controls, including the title bar, are disposed
			// after this panel's drawing resources.
			base.Dispose( disposing );
		}
		#endregion

		#region Canvas 생성
		/// <summary>
		/// Canvs 생성
		/// </summary>
		private void CreateCanvas ()
		{
			// A zero width or height would make the Bitmap constructor throw, so no canvas is
			// built until the control has real client area; until then OnPaint draws nothing.
			if ( this.ClientSize != Size.Empty && this.ClientSize.Width > 0 && this.ClientSize.Height > 0 )
			{
				// 캔버스 메모리 절약
				if ( Canvas == null || ( Canvas.Width != this.ClientSize.Width || Canvas.Height != this.ClientSize.Height ) )
				{
					// BufferedContext & BufferedGC
					if ( m_BufferedContext == null )
					{
						m_BufferedContext = new BufferedGraphicsContext();
					}
					else
					{
						// The old buffer is disposed and the context invalidated before allocating
						// a new one, so the context does not hand back a buffer sized for the
						// previous client area.
						m_BufferedGc.Dispose ();
						m_BufferedContext.Invalidate ();
					}
					// The buffer is allocated over the full client rectangle of the current size;
					// it must be reallocated whenever the size changes, which the enclosing check
					// ensures.
					using ( Graphics TargetGraphics = this.CreateGraphics () )
					{
						m_BufferedGc = m_BufferedContext.Allocate ( TargetGraphics, this.ClientRectangle );
					}

					// Canvas
					if ( Canvas != null )
					{
						Canvas.Dispose ();
						Canvas = null;
					}
					if ( CanvasGraphics != null )
					{
						CanvasGraphics.Dispose ();
					}
					Canvas = new Bitmap ( this.ClientSize.Width, this.ClientSize.Height );
					CanvasGraphics = Graphics.FromImage ( Canvas );

					// Colours must be set before the background is drawn, because
					// CreateBackgroundImage reads Color_Begin, Color_End, Color_Border and
					// GradientBlend.
					InitializeDesignColor ();
					this.CreateBackgroundImage ();
					this.OnPaintCanvas ();
				}
			}
		}

		/// <summary>
		/// 기본색상 구분
		/// </summary>
		private void InitializeDesignColor ()
		{
			// Only the Default and Black styles set colours; any other DesignStyle value leaves
			// the previous colours and blend in place.
			switch ( this.DesignStyle )
			{
				case DesignStyle.Default :
					this.BackColor		= Color.FromArgb ( 214, 223, 247 );
					Color_Begin			= Color.FromArgb ( 140, 170, 230 );
					Color_End			= Color.FromArgb ( 100, 135, 220 );
					Color_Border		= Color.White;
					GradientBlend		= new Blend ();
					// A two-point linear blend makes the default theme a plain two-colour
					// gradient.
					GradientBlend.Factors		= new float[] { 0, 1 };
					GradientBlend.Positions		= new float[] { 0, 1 };
					GradientAngle		= 90;
					break;
				case DesignStyle.Black :
					this.BackColor		= Color.FromArgb ( 178, 178, 178 );
					Color_Begin			= Color.FromArgb ( 255, 255, 255 );
					Color_End			= Color.FromArgb ( 178, 178, 178 );
					Color_Border		= Color.FromArgb ( 80, 80, 80 );
					GradientBlend		= new Blend ();
					// Factors and Positions must have the same length, and positions must start at
					// 0 and end at 1. Here the blend dips toward the start colour at 0.2 and then
					// rises evenly to the end colour at 1.
					GradientBlend.Factors		= new float[] { 0.2f, 0,    0.2f, 0.4f, 0.6f, 0.8f, 1};
					GradientBlend.Positions		= new float[] { 0,    0.2f, 0.4f, 0.6f, 0.75f, 0.9f, 1 };				
					GradientAngle		= 90;
					break;
			}			
		}

		/// <summary>
		/// 서치 패널 백그라운드 이미지 만들기
		/// </summary>
		private void CreateBackgroundImage ()
		{
			Rectangle Rect		= this.ClientRectangle;
			// The gradient area starts below the title bar when it is visible and inside the
			// one-pixel border when the style is FixedSingle.
			int tHeight			= ( this.TitleVisible ) ? this.TitleHeight : 0;
			int bHeight			= ( this.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle ) ? 1 : 0;
			Rect.Y				= Rect.Y + tHeight + bHeight;
			// The border is subtracted twice, once for the top and once for the bottom. For
			// example, a 300 pixel tall client with a visible 23 pixel title and a border gives a
			// gradient 276 pixels tall starting at y 24.
			Rect.Height			= Rect.Height - tHeight - ( bHeight * 2 );

			LinearGradientBrush GradBrush = 
				new LinearGradientBrush ( Rect, Color_Begin, Color_End, this.GradientAngle );
			GradBrush.Blend = GradientBlend;

			// Draw!
			CanvasGraphics.FillRectangle ( GradBrush, Rect );
			// This draws a border-coloured separator line along the top edge of the gradient, just
			// under the title bar.
			CanvasGraphics.DrawLine ( new Pen ( Color_Border ), Rect.Left, Rect.Top, Rect.Right, Rect.Top );

			//리소스를 메모리에서 해제
			GradBrush.Dispose ();
		}

		/// <summary>
		/// 캔버스 만들기
		/// </summary>
		private void OnPaintCanvas ()
		{
			if ( Canvas != null )
			{
				// The border is drawn onto the cached bitmap, not the screen, so later OnPaint
				// calls copy it along with the background.
				PaintEventArgs e = new PaintEventArgs ( CanvasGraphics, this.ClientRectangle );
				this.OnDrawBorder ( e );

				// The canvas is copied into the off-screen buffer and rendered in one step to
				// avoid flicker from partial drawing.
				m_BufferedGc.Graphics.DrawImage ( Canvas, 0, 0 );
				using ( Graphics TargetGraphics = this.CreateGraphics () )
				{
					m_BufferedGc.Render ( TargetGraphics );
				}
			}
		}

		/// <summary>
		/// 테두리 그리기
		/// </summary>
		/// <param name="e"></param>
		private void OnDrawBorder ( PaintEventArgs e )
		{
			Rectangle  ClipRect	= e.ClipRectangle;
			// DrawRectangle draws its outline one pixel beyond width and height, so both are
			// reduced by one to keep the right and bottom edges inside the bitmap.
			ClipRect.Width		= ClipRect.Width - 1;
			ClipRect.Height		= ClipRect.Height - 1;

			switch ( this.BorderStyle )
			{
				case System.Windows.Forms.BorderStyle.None :
					return;
				case System.Windows.Forms.BorderStyle.FixedSingle :
					e.Graphics.DrawRectangle ( new Pen ( this.Color_Border ), ClipRect );
					break;
			}
		}
		#endregion

		#region Overrides :	디자인스타일 바뀌었을때
		/// <summary>
		/// 디자인스타일 바뀌었을때
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDesignStyleChanged ( EventArgs e )
		{
			// [시작] 타이틀바
			m_TitleBar.DesignStyle = this.DesignStyle;
			// [종료] 타이틀바

			this.InitializeDesignColor ();
			// A style change reuses the existing canvas at its current size and only redraws the
			// background and border in the new colours.
			this.CreateBackgroundImage ();
			this.OnPaintCanvas ();
			// The base handler runs after the canvas has been redrawn, so subscribers to the style
			// change see the new appearance already in place.
			base.OnDesignStyleChanged( e );
		}
		#endregion

		#region Overrides : 페인트
		protected override void OnPaint(PaintEventArgs e)
		{
			// Until CreateCanvas has run at a non-zero size there is no bitmap, and nothing is
			// drawn here.
			if ( Canvas != null )
			{
				e.Graphics.DrawImage ( Canvas, 0, 0 );
			}
		}
		#endregion

		#region Overrides : 백그라운드 그리기
		/// <summary>
		/// 백그라운드 그리기
		/// </summary>
		/// <param name="pevent"></param>
		protected override void OnPaintBackground ( PaintEventArgs pevent )
		{
			base.OnPaintBackground( pevent );
		}
		#endregion

		#region Overrides : 사이즈가 바뀌었을때 -> 캔버스 생성
		/// <summary>
		/// 사이즈가 바뀌었을때 -> 캔버스 생성
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSizeChanged(EventArgs e)
		{
			// 캔버스 생성
			this.CreateCanvas ();
			// The title bar width is kept in step with the client width each time the size
			// changes, leaving one pixel on each side only when the border is FixedSingle.
			int BoarderStyle		= ( this.BorderStyle == BorderStyle.FixedSingle ) ? 1 : 0;
			m_TitleBar.Width		= this.ClientSize.Width - BoarderStyle * 2;
			base.OnSizeChanged(e);
		}
		#endregion


		#region Properties : Overrid Properties

		// Override : 기본 사이즈
		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				return new System.Drawing.Size( 200, 300 );
			}
		}

		// Override : 기본 패딩
		protected override System.Windows.Forms.Padding DefaultPadding
		{
			get
			{
				return new System.Windows.Forms.Padding ( 10 );
			}
		}

		#region DisplayRectangle
		/// <summary>
		/// 전제 클라이언트 영역을 타나내는 직사각형을 가져옵니다.
		/// </summary>
		[Browsable ( false )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Hidden )]
		public override Rectangle DisplayRectangle
		{
			get
			{
				Size size				= this.ClientSize;
				Padding padding			= this.Padding;
				int bHeight				= ( this.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle ) ? 1 : 0;
				// The extra pixel under the title bar keeps docked children clear of the separator
				// line drawn beneath it.
				int tHeight				= ( this.TitleVisible )? TitleHeight + 1 : 0;
			
				// Children are laid out inside padding, border and title bar. Width and height are
				// clamped at zero so a small panel never reports a negative display area; with the
				// default size, padding of 10, a border and a 23 pixel title this gives x 11, y
				// 35, width 178, height 254.
				return new Rectangle
									( 
										padding.Left + bHeight,
										padding.Top + tHeight + bHeight,
										Math.Max( size.Width - padding.Horizontal - (bHeight * 2), 0 ),
										Math.Max( size.Height - tHeight - padding.Vertical - (bHeight * 2), 0 )
									);
			}
		}
		#endregion
		#endregion

		#region 스마트 써치 패널 모양
		#region Text (타이틀 텍스트)
		/// <summary>
		/// 컨트롤의 텍스트를 가져오거나 설정합니다.
		/// </summary>
		[Category("모양")]
		[Browsable ( true )]
		[Description ( "컨트롤의 텍스트를 가져오거나 설정합니다." )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]		
		public override string Text
		{
			get
			{
				// The panel text is stored in the title bar, so Text and the shown title always
				// agree.
				return m_TitleBar.Text;
			}
			set
			{
				m_TitleBar.Text	= value;
			}
		}
		#endregion

		#region BorderStyle (패널의 테두리 스타일)
		/// <summary>
		/// 컨트롤의 테두리 스타일을 나타냅니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( typeof ( BorderStyle ), "FixedSingle" ) ]
		[Category ( "모양" )]
		[Description ( "컨트롤의 테두리 스타일을 나타냅니다." )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public System.Windows.Forms.BorderStyle BorderStyle
		{
			get
			{
				return m_BorderStyle;
			}
			set
			{
				m_BorderStyle	= value;
				SuspendLayout();
				// Changing the border style moves the title bar to the inside corner and resizes
				// it in the same way as the size handler.
				int BoarderStyle	= ( value == BorderStyle.FixedSingle ) ? 1 : 0;
				m_TitleBar.Location = new Point ( BoarderStyle, BoarderStyle );
				m_TitleBar.Width	= this.ClientSize.Width - BoarderStyle * 2;
				ResumeLayout ();
				// The canvas is only repainted once the panel has a parent.
				if ( this.Parent != null )
				{
					if ( Canvas != null )
					{
						CreateBackgroundImage ();
					}
					OnPaintCanvas ();
				}
			}
		}
		#endregion

		#region TextAlign (타이틀 텍스트 정렬방법)
		/// <summary>
		/// 타이틀의 텍스트 정렬방법을 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( typeof ( ContentAlignment ), "MiddleLeft" ) ]
		[Description ( "타이틀의 텍스트 정렬방법을 가져오거나 설정합니다." )]
		[Category ( "타이틀바" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public ContentAlignment TextAlign
		{
			get
			{
				return m_TitleBar.TextAlign;
			}
			set
			{
				// TextAlignChanged is raised only when the value actually changes, so assigning
				// the same alignment raises nothing.
				if ( m_TitleBar.TextAlign != value )
				{
					m_TitleBar.TextAlign	= value;
					OnTextAlignChanged ( new EventArgs () );
				}
			}
		}

		/// <summary>
		/// 텍스트 정렬방식 변경 이벤트 발생
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnTextAlignChanged ( EventArgs e )
		{
			if ( TextAlignChanged != null )
			{
				TextAlignChanged ( this, e );
			}
		}
		#endregion

		#region PrefixText (타이틀 접두사)
		/// <summary>
		/// 타이틀의 접두사를 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( "" ) ]
		[Description ( "타이틀의 접두사를 가져오거나 설정합니다." )]
		[Category ( "타이틀바" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public string PrefixText
		{
			get
			{
				return m_TitleBar.PrefixText;
			}
			set
			{
				m_TitleBar.PrefixText	= value;
			}
		}
		#endregion

		#region PostfixText (타이틀 접미사)
		/// <summary>
		/// 타이틀의 접미사를 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( "" ) ]
		[Description ( "타이틀의 접미사를 가져오거나 설정합니다." )]
		[Category ( "타이틀바" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public string PostfixText
		{
			get
			{
				return m_TitleBar.PostfixText;
			}
			set
			{
				m_TitleBar.PostfixText	= value;
			}
		}
		#endregion

		#region PrefixSeparator (타이틀 접두사 구분자)
		/// <summary>
		/// 타이틀의 접두사 구분자를 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( " - " ) ]
		[Description ( "타이틀의 접두사 구분자를 가져오거나 설정합니다." )]
		[Category ( "타이틀바" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public string PrefixSeparator
		{
			get
			{
				return m_TitleBar.PrefixSeparator;
			}
			set
			{
				m_TitleBar.PrefixSeparator	= value;
			}
		}
		#endregion

		#region PostfixSeparator (타이틀 접미사 구분자)
		/// <summary>
		/// 타이틀의 접미사 구분자를 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( " - " ) ]
		[Description ( "타이틀의 접미사 구분자를 가져오거나 설정합니다." )]
		[Category ( "타이틀바" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public string PostfixSeparator
		{
			get
			{
				return m_TitleBar.PostfixSeparator;
			}
			set
			{
				m_TitleBar.PostfixSeparator	= value;
			}
		}
		#endregion

		#region ActiveFixed (활성상태 고정 유무)
		/// <summary>
		/// 타이틀의 활성상태 고정사용 유무를 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( true ) ]
		[Description ( "타이틀의 활성상태 고정사용 유무를 가져오거나 설정합니다." )]
		[Category ( "타이틀바" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public bool ActiveFixed
		{
			get
			{
				return m_TitleBar.ActiveFixed;
			}
			set
			{
				m_TitleBar.ActiveFixed	= value;
			}
		}
		#endregion

		#region IsActive (타이틀 활성상태 정보)
		/// <summary>
		/// 타이틀의 활성상태를 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( false ) ]
		[Description ( "타이틀의 활성상태를 가져오거나 설정합니다." )]
		[Category ( "타이틀바" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public bool IsActive
		{
			get
			{
				return m_TitleBar.IsActive;
			}
			set
			{
				m_TitleBar.IsActive	= value;
			}
		}
		#endregion

		#region TitleVisible (타이틀 Visible 유무)
		/// <summary>
		/// 타이틀의 Visible을 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( true ) ]
		[Description ( "타이틀의 Vislble을 가져오거나 설정합니다." )]
		[Category ( "타이틀바" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public bool TitleVisible
		{
			get
			{
				return m_TitleBar.Visible;
			}
			set
			{
				m_TitleBar.Visible	= value;
			}
		}
		#endregion

		#region TitleHeight (타이틀바 높이)
		/// <summary>
		/// 타이틀바의 높이를 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( 23 ) ]
		[Description ( "타이틀바의 높이를 가져오거나 설정합니다." )]
		[Category ( "타이틀바" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public int TitleHeight
		{
			get
			{
				return m_TitleBar.Height;
			}
			set
			{
				m_TitleBar.Height	= value;
			}
		}
		#endregion

		#region TitlePadding (타이틀바의 공백(픽셀))
		/// <summary>
		/// 타이틀바의 공백(픽셀)을 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[Description ( "타이틀바의 공백(픽셀)을 가져오거나 설정합니다." )]
		[Category ( "타이틀바" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public Padding TitlePadding
		{
			get
			{
				return m_TitleBar.Padding;
			}
			set
			{
				m_TitleBar.Padding	= value;
			}
		}
		#endregion 

		#region ContextBox (컨텍스트 박스 사용여부)
		/// <summary>
		/// 타이틀바에 컨텍스트 박스를 포함할지 여부를 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( true ) ]
		[Description ( "타이틀바에 컨텍스트 박스를 포함할지 여부를 가져오거나 설정합니다." )]
		[Category ( "컨트롤 버튼" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public bool ContextBox
		{
			get
			{
				return m_TitleBar.ContextBox;
			}
			set
			{
				m_TitleBar.ContextBox	= value;
			}
		}
		#endregion

		#region PinBox (핀박스 사용여부)
		/// <summary>
		/// 타이틀바에 핀박스를 포함할지 여부를 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( false ) ]
		[Description ( "타이틀바에 핀박스를 포함할지 여부를 가져오거나 설정합니다." )]
		[Category ( "컨트롤 버튼" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public bool PinBox
		{
			get
			{
				return m_TitleBar.PinBox;
			}
			set
			{
				m_TitleBar.PinBox	= value;
			}
		}
		#endregion
		
		#region PinBoxArrow (핀박스 화살표 모양)
		/// <summary>
		/// 타이틀바에 핀박스를 화살표로 표시할지 여부를 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( false ) ]
		[Description ( "타이틀바에 핀박스를 화살표로 표시할지 여부를 가져오거나 설정합니다." )]
		[Category ( "컨트롤 버튼" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public bool PinBoxArrow
		{
			get
			{
				return m_TitleBar.PinBoxArrow;
			}
			set
			{
				m_TitleBar.PinBoxArrow = value;
			}
		}
		#endregion

		#region PinBoxChecked (핀박스 체크)
		/// <summary>
		/// 타이틀바에 핀박스 체크유무를 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( true ) ]
		[Description ( "타이틀바에 핀박스 체크유무를 가져오거나 설정합니다." )]
		[Category ( "컨트롤 버튼" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public bool PinBoxChecked
		{
			get
			{
				return m_TitleBar.PinBoxChecked;
			}
			set
			{
				m_TitleBar.PinBoxChecked	= value;
			}
		}
		#endregion

		#region ExitBox (종료박스 사용여부)
		/// <summary>
		/// 타이틀바에 종료박스를 포함할지 여부를 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( true ) ]
		[Description ( "타이틀바에 종료박스를 포함할지 여부를 가져오거나 설정합니다." )]
		[Category ( "컨트롤 버튼" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public bool ExitBox
		{
			get
			{
				return m_TitleBar.ExitBox;
			}
			set
			{
				m_TitleBar.ExitBox	= value;
			}
		}
		#endregion

		#region ControlBox (컨트롤 버튼 사용여부)
		/// <summary>
		/// 타이틀바에 특성버튼을 포함할지 여부를 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( true ) ]
		[Description ( "타이틀바에 특성버튼을 포함할지 여부를 가져오거나 설정합니다." )]
		[Category ( "컨트롤 버튼" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public bool ControlBox
		{
			get
			{
				return m_TitleBar.ControlBox;
			}
			set
			{
				m_TitleBar.ControlBox	= value;
			}
		}
		#endregion

		#region ContextBoxTooltip (컨텍스트 박스 툴팁)
		/// <summary>
		/// 컨텍스트 박스의 Tooltip을 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( "" ) ]
		[Description ( "컨텍스트 박스의 Tooltip을 가져오거나 설정합니다." )]
		[Category ( "컨트롤 버튼" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public string ContextBoxTooltip
		{
			get
			{
				return m_TitleBar.ContextBoxTooltip;
			}
			set
			{
				m_TitleBar.ContextBoxTooltip	= value;
			}
		}
		#endregion

		#region PinBoxTooltip (핀박스 툴팁)
		/// <summary>
		/// 핀박스의 Tooltip을 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( "" ) ]
		[Description ( "핀박스의 Tooltip을 가져오거나 설정합니다." )]
		[Category ( "컨트롤 버튼" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public string PinBoxTooltip
		{
			get
			{
				return m_TitleBar.PinBoxTooltip;
			}
			set
			{
				m_TitleBar.PinBoxTooltip = value;
			}
		}
		#endregion

		#region ExitBoxTooltip (종료박스 툴팁)
		/// <summary>
		/// 종료박스의 Tooltip을 가져오거나 설정합니다.
		/// </summary>
		[Browsable ( true )]
		[DefaultValue ( "닫기" ) ]
		[Description ( "종료박스의 Tooltip을 가져오거나 설정합니다." )]
		[Category ( "컨트롤 버튼" )]
		[DesignerSerializationVisibility ( DesignerSerializationVisibility.Visible )]
		public string ExitBoxTooltip
		{
			get
			{
				return m_TitleBar.ExitBoxTooltip;
			}
			set
			{
				m_TitleBar.ExitBoxTooltip	= value;
			}
		}
		#endregion

		#region 타이틀바 이벤트 발생 함수
		#region 종료박스 클릭 이벤트 발생
		/// <summary>
		/// 종료박스 클릭 이벤트 발생
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnExitClick ( object sender, EventArgs e )
		{
			if ( ExitClick != null )
			{
				ExitClick ( this, e );
			}
		}
		#endregion

		#region 컨텍스트 박스 클릭 이벤트 발생
		/// <summary>
		/// 컨텍스트 박스 클릭 이벤트 발생
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnContextClick ( object sender, EventArgs e )
		{
			if ( ContextClick != null )
			{
				ContextClick ( this, e );
			}
		}
		#endregion

		#region 핀 박스 클릭 이벤트 발생
		/// <summary>
		/// 핀 박스 클릭 이벤트 발생
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPinClick ( object sender, EventArgs e )
		{
			if ( PinClick != null )
			{
				PinClick ( this, e );
			}
		}
		#endregion

		#region 타이틀바 마우스 캡쳐 이벤트
		/// <summary>
		/// 컨트롤의 제목 표시줄이 마우스 캡처를 잃으면 발생합니다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTitleBarMouseCaptureChanged ( object sender, System.EventArgs e )
		{
			if ( TitleBarMouseCaptureChanged != null )
			{
				TitleBarMouseCaptureChanged ( this, e );
			}
		}
		#endregion

		#region 타이틀바 마우스 클릭 이벤트
		/// <summary>
		/// 마우스로 컨트롤의 제목 표시줄을 클릭하면 발생합니다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTitleBarMouseClick ( object sender, MouseEventArgs e )
		{
			if ( TitleBarMouseClick != null )
			{
				TitleBarMouseClick ( this, e );
			}
		}
		#endregion

		#region 타이틀바 마우스 더블 클릭 이벤트
		/// <summary>
		/// 마우스로 컨트롤의 제목 표시줄을 두번 클릭하면 발생합니다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTitleBarMouseDoubleClick ( object sender, MouseEventArgs e )
		{
			if ( TitleBarMouseDoubleClick != null )
			{
				TitleBarMouseDoubleClick ( this, e );
			}
		}
		#endregion

		#region 타이틀바 마우스 다운 이벤트
		/// <summary>
		/// 마우스 포인터가 컨트롤의 제목 표시줄 위에 있을 때 마우스 단추를 클릭하면 발생합니다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTitleBarMouseDown ( object sender, MouseEventArgs e )
		{
			if ( TitleBarMouseDown != null )
			{
				TitleBarMouseDown ( this, e );
			}
		}
		#endregion

		#region 타이틀바 마우스 진입 이벤트
		/// <summary>
		/// 마우스 포인터가 컨트롤의 제목 표시줄에 들어가면 발생합니다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTitleBarMouseEnter ( object sender, EventArgs e )
		{
			if ( TitleBarMouseEnter != null )
			{
				TitleBarMouseEnter ( this, e );
			}
		}
		#endregion

		#region 타이틀바 마우스 호버 이벤트
		/// <summary>
		/// 마우스 포인터가 컨트롤의 제목 표시줄 위에 있을 때 발생합니다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTitleBarMouseHover ( object sender, EventArgs e )
		{
			if ( TitleBarMouseHover != null )
			{
				TitleBarMouseHover ( this, e );
			}
		}
		#endregion

		#region 타이틀바 마우스 리브 이벤트
		/// <summary>
		/// 마우스 포인터가 컨트롤의 제목 표시줄을 벗어나면 발생합니다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTitleBarMouseLeave ( object sender, EventArgs e )
		{
			if ( TitleBarMouseLeave != null )
			{
				TitleBarMouseLeave ( this, e );
			}
		}
		#endregion

		#region 타이틀바 마우스 무브 이벤트
		/// <summary>
		/// 마우스 포인터를 컨트롤의 제목 표시줄 위로 이동하면 발생합니다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTitleBarMouseMove ( object sender, MouseEventArgs e )
		{
			if ( TitleBarMouseMove != null )
			{
				TitleBarMouseMove ( this, e );
			}
		}
		#endregion

		#region 타이틀바 마우스 업 이벤트
		/// <summary>
		/// 마우스 포인터가 컨트롤의 제목 표시줄 위에 있을 때 마우스 단추를 눌렀다 놓으면 발생합니다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTitleBarMouseUp ( object sender, MouseEventArgs e )
		{
			if ( TitleBarMouseUp != null )
			{
				TitleBarMouseUp ( this, e );
			}
		}	
		#endregion

		#region 타이틀바 마우스 휠 이벤트
		/// <summary>
		/// 컨트롤의 제목 표시줄에 포커스가 있을 때 마우스 휠을 움직이면 발생합니다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTitleBarMouseWheel ( object sender, MouseEventArgs e )
		{
			if ( TitleBarMouseWheel != null )
			{
				TitleBarMouseWheel ( this, e );
			}
		}
		#endregion
		#endregion

		#endregion
	}
}
