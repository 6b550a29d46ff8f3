/*
 * Abstract base for owner-drawn controls that paint content and a border into an off-screen buffer
 * and then copy the buffer to the screen. CreateCanvas allocates a BufferedGraphics the size of
 * the client area and allocates it again when the client size changes; OnSizeChanged rebuilds the
 * buffer and repaints at once. A paint pass through InternalOnPaintCanvas calls OnPaintCanvas for
 * subclass content, then OnPaintBorder, then renders the buffer. OnPaintBackground replaces the
 * control's Region with one that SkinUtil builds from the corner rounding. While SuspendSkinLayout
 * is in effect, border drawing, region updates and buffer rendering are skipped, until
 * ResumeSkinLayout clears the flag and invalidates.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using Dorverix.Windows.Forms.Skin;

namespace Dorverix.Windows.Forms
{
	#region SkinControl

	/// <summary>
	/// 형상(Skin)을 지원하는 <see cref="Control"/>을 위한 클래스입니다.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class SkinControl : Control
	{
		#region Event

		/// <summary>
		/// <see cref="UseColorTheme"/> 이 변경 되었을 때 발생합니다.
		/// </summary>
		public event EventHandler UseColorThemeChanged;

		#endregion

		#region Field

		#region Private Field
		/// <summary>  
		/// <see cref="SkinControl.UseColorTheme"/>
		/// </summary>
		private bool _useColorTheme = true;


		/// <summary>
		/// The buffer is allocated from this context; Dispose releases both of them.
		/// </summary>
		private BufferedGraphicsContext _gcContext;
		private BufferedGraphics _gc;
		/// <summary>
		/// Client size the current buffer was allocated for; CreateCanvas compares against it so
		/// that it does not allocate again when the size is unchanged.
		/// </summary>
		private Size _displaySize;

		/// <summary>
		/// Set by SuspendSkinLayout and cleared by ResumeSkinLayout; while true, nothing is drawn
		/// into the buffer and the Region is not replaced.
		/// </summary>
		private bool _isSkinLoading = false;
		private SkinBorderRound _borderRound;
		private SkinBorder _border;

		#endregion

		#endregion

		#region Property

		#region Public Property

		/// <summary>
		/// 테두리 정보를 가져오거나 설정합니다.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[Category("SkinControl")]
		[Description("테두리 정보를 가져오거나 설정합니다.")]
		public virtual SkinBorder Border
		{
			get { return _border; }
			set
			{
				// Only a different value triggers a repaint, and only of the border band rather
				// than the whole control.
				if (_border != value)
				{
					_border = value;
					InvalidateBorder();
				}
			}
		}

		/// <summary>
		/// 테두리의 라운드 정보를 가져오거나 설정합니다.
		/// </summary>
		[Category("SkinControl")]
		[Description("테두리의 라운드 정보를 가져오거나 설정합니다.")]
		[RefreshProperties(RefreshProperties.All)]
		public virtual SkinBorderRound BorderRound
		{
			get { return _borderRound; }
			set
			{
				// A change repaints only the four corner squares that the radii cover.
				if (_borderRound != value)
				{
					_borderRound = value;
					InvalidateAllCorner();
				}
			}
		}

		/// <summary>
		/// 색상 테마를 사용할 지 여부를 나타내는 값을 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(true)]
		[Description("색상 테마를 사용할 지 여부를 나타내는 값을 가져오거나 설정합니다.")]
		public virtual bool UseColorTheme
		{
			get { return this._useColorTheme; }
			set
			{
				// The event is raised only when the value actually changes.
				if (_useColorTheme != value)
				{
					_useColorTheme = value;
					this.OnUseColorThemeChanged(EventArgs.Empty);
				}
			}
		}

		#endregion

		#endregion


		#region Constructor

		/// <summary>
		/// <see cref="SkinControl"/>의 새 인스턴스를 초기화 합니다.
		/// </summary>
		public SkinControl()
		{
			// UserPaint with AllPaintingInWmPaint keeps all drawing in the paint path that this
			// class controls, and ResizeRedraw repaints on every resize.
			SetStyle(
				ControlStyles.UserPaint |
				ControlStyles.ResizeRedraw |
				ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.SupportsTransparentBackColor,
				true);

			// Default skin: a 1-pixel border on all four sides with active and inactive colors,
			// and no corner rounding.
			_border = new SkinBorder();
			BorderLine border = new BorderLine(SkinUtil.SkinColors.ActiveBorder, SkinUtil.SkinColors.InactiveBorder, 1);
			_border.All = border;
			_borderRound = new SkinBorderRound(new BorderRound(0, 0, 0), new BorderRound(0, 0, 0));

			// Allocates a buffer now if the client size is already non-empty; otherwise the first
			// OnSizeChanged creates it.
			this.CreateCanvas();

			// 레이아웃 설정
			this.SuspendSkinLayout();

			// Runs while suspended, so property changes a subclass makes during setup draw
			// nothing; ResumeSkinLayout then invalidates once.
			this.InitializeDesign();

			this.ResumeSkinLayout();

			// These are static events, so they keep a reference to this control until Dispose
			// removes the handlers.
			SkinUtil.MainThemeChanged += new EventHandler(OnMainThemeChanged);
			SkinUtil.ColorThemeChanged += new EventHandler(OnColorThemeChanged);
			SkinUtil.DefaultFontChanged += new EventHandler(OnDefaultFontChanged);
		}

		#endregion

		#region Override Method
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_gc != null)
				{
					_gc.Dispose();
				}
				if (_gcContext != null)
				{
					_gcContext.Dispose();
				}

				// Removal works with new delegates because delegate equality compares the target
				// and the method.
				SkinUtil.MainThemeChanged -= new EventHandler(OnMainThemeChanged);
				SkinUtil.ColorThemeChanged -= new EventHandler(OnColorThemeChanged);
				SkinUtil.DefaultFontChanged -= new EventHandler(OnDefaultFontChanged);
			}
			if (!this.IsDisposed)
			{
				_gc = null;
				_gcContext = null;
			}
			base.Dispose(disposing);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// 삭제 된 경우 화면에 그리지 않도록 합니다.
			if (this.Visible && _gcContext != null)
			{
				if (SkinUtil.IsRectangleEmpty(this.ClientRectangle))
				{
					this.InternalOnPaintCanvas(e);
				}
			}
			
			base.OnPaint(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// Reallocates the buffer for the new size and paints right away through a Graphics
			// made from the handle, without waiting for WM_PAINT.
			this.CreateCanvas();

			using (Graphics graphics = this.CreateGraphics())
			{
				InternalOnPaintCanvas(new PaintEventArgs(graphics, ClientRectangle));
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);

			if (!_isSkinLoading)
			{
				// The region is rebuilt on each background paint while not suspended; the previous
				// Region is disposed before it is replaced.
				Region region = SkinUtil.GetControlRegion(ClientRectangle, _borderRound);
				if (region != null)
				{
					if (this.Region != null)
					{
						this.Region.Dispose();
					}
					this.Region = region;
				}
			}
		}

		#endregion

		#region Method

		/// <summary>
		/// Control의 디자인을 초기화 합니다.
		/// </summary>
		protected virtual void InitializeDesign()
		{

		}


		/// <summary>
		/// 그림을 그릴 수 있는 대상 영역을 생성합니다.
		/// </summary>
		protected void CreateCanvas()
		{
			Size clientSize = this.ClientSize;
			Size displaySize = _displaySize;

			// A zero width or height leaves the existing buffer as it is, since no buffer can be
			// allocated for an empty area.
			if (!clientSize.IsEmpty && clientSize.Width > 0 && clientSize.Height > 0)
			{
				// Example: a resize from 100x30 to 120x30 differs from the stored size, so the old
				// buffer is disposed, the context is invalidated and a 120x30 buffer is allocated.
				if (displaySize.IsEmpty || !displaySize.Equals(clientSize))
				{
					if (_gcContext == null)
					{
						_gcContext = new BufferedGraphicsContext();
					}
					else
					{
						if (_gc != null)
						{
							_gc.Dispose();
						}
						_gcContext.Invalidate();
					}
					using (Graphics target = this.CreateGraphics())
					{
						// The buffer is tied to this control's device context and covers
						// ClientRectangle.
						_gc = _gcContext.Allocate(target, ClientRectangle);
					}
					_displaySize = ClientSize;
				}
			}
		}

		private void InternalOnPaintCanvas(PaintEventArgs e)
		{
			// Content and border are both drawn into the buffer, and a single Render copies the
			// finished image to the target Graphics.
			if (_gcContext != null && _gc != null && _gc.Graphics != null)
			{
				if (!_isSkinLoading)
				{
					Graphics graphics = _gc.Graphics;
					Rectangle clipRectangle = ClientRectangle;
					PaintEventArgs args = new PaintEventArgs(graphics, clipRectangle);

					// 실제 Control의 Paint
					OnPaintCanvas(args);

					// Control의 boder Paint
					// isFillBackground는 실제 Control의 Paint를 하는 경우에는 정상이지만
					// Paint가 이상하게 그려지는 Control은 BackColor를 채우기를 Control이 하도록 합니다.
					OnPaintBorder(new BorderPaintEventArgs(graphics, clipRectangle, _border, _borderRound, false));
					_gc.Render(e.Graphics);
				}
			}
		}

		#endregion

		#region Method Actions

		/// <summary>
		/// Control 내용의 Paint 발생 시
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnPaintCanvas(PaintEventArgs e)
		{

		}

		/// <summary>
		/// Control 테두리(Border)의 Paint 발생 시
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnPaintBorder(BorderPaintEventArgs e)
		{
			if (_isSkinLoading)
			{
				return;
			}

			// With all four widths at zero, no border is drawn.
			if (this.Border.Top.Width == 0 && this.Border.Right.Width == 0 && this.Border.Bottom.Width == 0 && this.Border.Left.Width == 0)
			{
				return;
			}

			Graphics g = e.Graphics;
			Rectangle clipRectangle = e.ClipRectangle;

			// 변이 같은 경우는 Round 적용 가능
			if (this.Border.Top.Width == this.Border.Right.Width && this.Border.Right.Width == this.Border.Bottom.Width && this.Border.Bottom.Width == this.Border.Left.Width)
			{
				// 외각이 둥근 Path
				GraphicsPath border = SkinUtil.GetBorderGraphicsPath(clipRectangle, e.Round, 1);

				// Back
				if (e.IsFillBackground)
				{
					// Fills the rounded path only when the caller asks for it;
					// InternalOnPaintCanvas passes false, so the control fills its own background.
					g.FillPath(new SolidBrush(this.BackColor), border);
				}

				
				// Border를 그리는 Brush
				// 테두리 선의 왼쪽 Width는 1로 고정
				LinearGradientBrush linearBrush = new LinearGradientBrush(
					new Rectangle(0, 0, e.Border.Top.Width == 0 ? 1 : e.Border.Top.Width, e.Border.Top.Width == 0 ? 1 : e.Border.Top.Width),
					this.Enabled ? e.Border.Top.ActiveColor : e.Border.Top.InactiveColor,
					this.Enabled ? e.Border.Bottom.ActiveColor : e.Border.Bottom.InactiveColor,
					LinearGradientMode.Horizontal);

				// Border
				Pen borderPen = new Pen(linearBrush)
				{
					Alignment = PenAlignment.Inset,
					LineJoin = LineJoin.Round,
					Width = 1f
				};

				// The pen is 1 wide and inset whatever the common width is, so equal-width borders
				// come out as a single-pixel outline along the rounded path, shaded from the top
				// color to the bottom color.
				g.DrawPath(borderPen, border);


				// The pen, brush and path are released once the outline is drawn.
				if (borderPen != null)
				{
					borderPen.Dispose();
				}

				if (linearBrush != null)
				{
					linearBrush.Dispose();
				}

				if (border != null)
				{
					border.Dispose();
				}
			}
			else
			{
				// 변이 같지 않은 경우는 Round 적용이 힘드니까 직선
				Color borderColor;
				// Sides with different widths are drawn as straight lines, each with its own width
				// and with its active or inactive color chosen by Enabled; a side with width 0 is
				// skipped.
				Pen borderPen;
				BorderLine borderLine;

				#region Top
				borderLine = this.Border.Top;
				if (borderLine.Width > 0)
				{
					borderColor = this.Enabled ? borderLine.ActiveColor : borderLine.InactiveColor;
					borderPen = new Pen(borderColor, borderLine.Width);

					g.DrawLine(borderPen, clipRectangle.X, clipRectangle.Y, clipRectangle.Right, clipRectangle.Y);

					borderPen.Dispose();
				}
				#endregion

				#region Right
				borderLine = this.Border.Right;
				if (borderLine.Width > 0)
				{
					borderColor = this.Enabled ? borderLine.ActiveColor : borderLine.InactiveColor;
					borderPen = new Pen(borderColor, borderLine.Width);

					// The line is moved in by the side's width, e.g. width 2 on a rectangle from X
					// 0 to Right 100 puts it at x 98.
					g.DrawLine(borderPen, clipRectangle.Right - borderLine.Width, clipRectangle.Y, clipRectangle.Right - borderLine.Width, clipRectangle.Bottom - 1);

					borderPen.Dispose();
				}
				#endregion

				#region Bottom
				borderLine = this.Border.Bottom;
				if (borderLine.Width > 0)
				{
					borderColor = this.Enabled ? borderLine.ActiveColor : borderLine.InactiveColor;
					borderPen = new Pen(borderColor, borderLine.Width);

					g.DrawLine(borderPen, clipRectangle.X, clipRectangle.Bottom - borderLine.Width, clipRectangle.Right - 1, clipRectangle.Bottom - borderLine.Width);

					borderPen.Dispose();
				}
				#endregion

				#region Left
				borderLine = this.Border.Left;
				if (borderLine.Width > 0)
				{
					borderColor = this.Enabled ? borderLine.ActiveColor : borderLine.InactiveColor;
					borderPen = new Pen(borderColor, borderLine.Width);

					g.DrawLine(borderPen, clipRectangle.X, clipRectangle.Y, clipRectangle.X, clipRectangle.Bottom - borderLine.Width);
					borderPen.Dispose();
				}
				#endregion
			}
		}

		/// <summary>
		/// Empty hooks for SkinUtil's theme and font events; subclasses override them to restyle.
		/// </summary>
		protected virtual void OnMainThemeChanged(Object sender, EventArgs e)
		{

		}

		protected virtual void OnColorThemeChanged(Object sender, EventArgs e)
		{

		}

		protected virtual void OnDefaultFontChanged(Object sender, EventArgs e)
		{

		}

		protected virtual void OnUseColorThemeChanged(EventArgs e)
		{
			if (this.UseColorThemeChanged != null)
			{
				this.UseColorThemeChanged(this, e);
			}
		}

		#endregion

		#region Method Event

		/// <summary>
		/// 레이아웃 설정을 비활성화 합니다.
		/// 작업 후 <see cref="ResumeSkinLayout"/>를 호출해주시기 바랍니다.
		/// </summary>
		protected void SuspendSkinLayout()
		{
			_isSkinLoading = true;
		}

		/// <summary>
		/// 레이아웃 설정을 활성화 합니다.
		/// <see cref="SuspendSkinLayout"/>이 호출 된 상황에서만 사용 여부를 결정해주시기 바랍니다.
		/// </summary>
		protected void ResumeSkinLayout()
		{
			_isSkinLoading = false;
			// Invalidates the whole control so everything skipped while suspended is drawn once.
			Invalidate();
		}

		#endregion


		#region Corner
		private void InvalidateAllCorner()
		{
			InvalidateAllCorner(_borderRound.Top.Radius, _borderRound.Bottom.Radius);
		}

		/// <summary>
		/// Each corner gets a square of side 2r+1, e.g. radius 4 gives 9x9; only those squares are
		/// invalidated.
		/// </summary>
		private void InvalidateAllCorner(int top, int bottom)
		{
			using (Region region = new Region())
			{
				// Top
				top = (top * 2) + 1;
				region.Union(new Rectangle(0, 0, top, top));
				region.Union(new Rectangle(Right - (top + 1), 0, top, top));

				// Bottom
				bottom = (bottom * 2) + 1;
				region.Union(new Rectangle(0, Bottom - bottom, bottom, bottom));
				region.Union(new Rectangle(Right - bottom, Bottom - bottom, bottom, bottom));

				Invalidate(region);
			}
		}

		private void InvalidateTopCorner()
		{
			InvalidateTopCorner(_borderRound.Top.Radius);
		}

		private void InvalidateTopCorner(int max)
		{
			using (Region region = new Region())
			{
				// Top
				max = max * 2 + 1;
				region.Union(new Rectangle(0, 0, max, max));
				region.Union(new Rectangle(Right - (max + 1), 0, max, max));
				Invalidate(region);
			}
		}

		private void InvalidateBottomCorner()
		{
			InvalidateBottomCorner(_borderRound.Bottom.Radius);
		}

		private void InvalidateBottomCorner(int max)
		{
			using (Region region = new Region())
			{
				// Bottom
				max = max * 2 + 1;
				region.Union(new Rectangle(0, Bottom - max, max, max));
				region.Union(new Rectangle(Right - max, Bottom - max, max, max));

				Invalidate(region);
			}
		}
		#endregion

		#region Border
		private void InvalidateBorder()
		{
			// Example: 100x40 with radii 2 and 5 gives 5 and 11, so max is 11; removing the inner
			// rectangle (11,11,78,18) leaves an 11-pixel band around the edge to invalidate.
			int topMax = _borderRound.Top.Radius * 2 + 1;
			int bottomMax = _borderRound.Bottom.Radius * 2 + 1;
			int max = topMax > bottomMax ? topMax : bottomMax;

			using (Region region = new Region())
			{
				region.Union(new Rectangle(0, 0, Width, Height));
				region.Exclude(new Rectangle(max, max, Width - (max * 2), Height - (max * 2)));
				Invalidate(region);
			}
		}
		#endregion

		/// <summary>
		/// Builds the Region the same way OnPaintBackground does, and is likewise skipped while
		/// suspended.
		/// </summary>
		private void SetRegion()
		{
			if (!_isSkinLoading)
			{
				Region region = SkinUtil.GetControlRegion(ClientRectangle, _borderRound);
				if (region != null)
				{
					Region = region;

					region.Dispose();
				}
			}
		}


	}

	#endregion
}
