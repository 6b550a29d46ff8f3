/*
 * A panel that paints its whole look (a title strip, a border frame and a body) into an off-screen
 * bitmap the size of the client area. It shows that bitmap from OnPaint and also pushes it to the
 * screen through CreateGraphics straight after each repaint. CreateCanvas allocates the buffer and
 * its Graphics when the client size changes. OnPaintCanvas then paints in a fixed order:
 * background, border (PaintBorder handlers or a BorderColor fill), body colour, title, and finally
 * the PaintBody event. A copy of the title strip is taken before any text is drawn and kept in
 * TitleCanvas, so UpdateTitle can redraw only the title text over a clean background. BorderColor,
 * BodyColor, BackColor, border-style and corner changes trigger a full repaint, and
 * DisplayRectangle reserves the title strip and border so child controls sit inside the body.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Text;
using System.Security;
using System.Security.Permissions;
using Gallatia.Drawing;

namespace Gallatia.Windows.Forms
{
	/// <summary>
	/// SmartGroupBox 입니다.
	/// </summary>
	public class SmartGroupBox : Panel
	{
		/// <summary>
		/// Height in pixels of the title strip. DisplayRectangle, every painting method and the
		/// title text bounds all use this value, so changing it moves all of them together.
		/// </summary>
		private const int TITLE_HEIGHT = 25;
		/// <summary>
		/// Horizontal inset of the title text. OnPaintTitle applies it on the left for near and
		/// centre alignment, and always subtracts it from the text width.
		/// </summary>
		private const int DEFAULT_SIDE_PAD = 5;
		private BorderStyle m_BorderStyle = BorderStyle.FixedSingle;
        /// <summary>
        /// Client-sized off-screen buffer holding the fully painted control. OnPaint only copies
        /// it, so anything not drawn into it doesn't appear.
        /// </summary>
        private Bitmap Canvas = null;
        /// <summary>
        /// Graphics bound to Canvas, created and disposed together with it in CreateCanvas. Its
        /// clip persists between paint calls until OnPaintCanvas resets it.
        /// </summary>
        private Graphics CanvasGraphics = null;
        /// <summary>
        /// Copy of the title strip as it looked after the border was painted and before text was
        /// drawn. OnPaintTitle blits it first so redrawn text never piles over old text.
        /// </summary>
        private Bitmap TitleCanvas = null;
        private Color m_BorderColor;
		private Color m_BodyColor;
		private Color m_TitleColor;
        private ContentAlignment m_TextAlign;
		private string m_PrefixText;
		private string m_PostfixText;
		private string m_PrefixSeparator;
		private string m_PostfixSeparator;
		private Padding m_TitlePadding;
		private bool m_IsTopCornerRound;
		private bool m_IsBottomCornerRound;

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

		[Description("몸체 그리기 이벤트")]
		public event PaintEventHandler PaintBody;

		[Description("테두리 그리기 이벤트")]
		public event SmartGroupBoxBorderPaintHandler PaintBorder;

		/// <summary>
		/// 컨트롤의 기본 크기를 가져옵니다.
		/// </summary>
		protected override Size DefaultSize
		{
			get { return new Size(200, 100); }
		}

		/// <summary>
		/// 컨트롤의 기본 여백을 가져옵니다.
		/// </summary>
		protected override Padding DefaultMargin
		{
			get { return new Padding(0); }
		}

		/// <summary>
		/// 컨트롤에 표시되는 영역을 가져옵니다.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Rectangle DisplayRectangle
		{
			get
			{
				Size cs = ClientSize;
				Padding padd = Padding;
				int offset = 0;
				int top = TITLE_HEIGHT;

				// BorderStyle.None leaves offset at 0.
				switch (BorderStyle)
				{
					case BorderStyle.FixedSingle:
						offset = 2; // (NC_Border:1) * 2
						break;

					case BorderStyle.Fixed3D:
						offset = 4; // (NC_Border:1 + NC_3DEdge:1) * 2
						break;
				}

				// With a 200x100 client, zero Padding and FixedSingle this gives (2, 27, 196, 68).
				// Math.Max keeps width and height at zero rather than negative for tiny controls.
				return new Rectangle(
						padd.Left + offset,
						padd.Top + top + offset,
						Math.Max(cs.Width - padd.Horizontal - offset * 2, 0),
						Math.Max(cs.Height - (top + padd.Vertical + offset * 2 +3), 0));
			}
		}

		/// <summary>
		/// Hides the base Size only to attach designer attributes, so it shows in the property grid
		/// and is serialized. Get and set pass straight through.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("모양")]
		[Description("컨트롤의 너비와 높이를 가져오거나 설정합니다.")]
		public new Size Size
		{
			get { return base.Size; }
			set { base.Size = value; }
		}

		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("모양")]
		[Description("컨트롤의 텍스트를 가져오거나 설정합니다."), DefaultValue("")]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		#region #### BackgroundImage & BackgroundImageLayout ####

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			// Assignments are discarded and the property is hidden from the designer, so a
			// background image can't be set through this control.
			set { }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ImageLayout BackgroundImageLayout
		{
			get { return base.BackgroundImageLayout; }
			// Assignments are discarded, like BackgroundImage.
			set { }
		}

		#endregion

		/// <summary>
		/// 컨트롤의 테두리 스타일을 나타냅니다.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("모양")]
		[Description("컨트롤의 테두리 스타일을 나타냅니다."), DefaultValue(typeof(BorderStyle), "FixedSingle")]
		public BorderStyle BorderStyle
		{
			get { return m_BorderStyle; }
			set
			{
				// Repaints the buffer even when the value is unchanged. DisplayRectangle also
				// reads this value.
				m_BorderStyle = value;
				OnPaintCanvas();
			}
		}

		/// <summary>
		/// 컨트롤의 텍스트 정렬방법을 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("그룹박스")]
		[Description("컨트롤의 텍스트 정렬방법을 가져오거나 설정합니다."), DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
		public ContentAlignment TextAlign
		{
			get { return m_TextAlign; }
			// There is no equality check, so every assignment repaints the title and raises
			// TextAlignChanged; the affix and separator properties below behave the same way.
			set
			{
				m_TextAlign = value;
				OnTextAlignChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// 접두사를 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("그룹박스")]
		[Description("접두사를 가져오거나 설정합니다."), DefaultValue("")]
		public string PrefixText
		{
			get { return m_PrefixText; }
			set
			{
				m_PrefixText = value;
				OnPrefixTextChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// 접미사를 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("그룹박스")]
		[Description("접미사를 가져오거나 설정합니다."), DefaultValue("")]
		public string PostfixText
		{
			get { return m_PostfixText; }
			set
			{
				m_PostfixText = value;
				OnPostfixTextChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// 접두사 구분자를 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("그룹박스")]
		[Description("접두사 구분자를 가져오거나 설정합니다."), DefaultValue(" - ")]
		public string PrefixSeparator
		{
			get { return m_PrefixSeparator; }
			set
			{
				m_PrefixSeparator = value;
				OnPrefixSeparatorChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// 접미사 구분자를 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("그룹박스")]
		[Description("접미사 구분자를 가져오거나 설정합니다."), DefaultValue(" - ")]
		public string PostfixSeparator
		{
			get { return m_PostfixSeparator; }
			set
			{
				m_PostfixSeparator = value;
				OnPostfixSeparatorChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// 타이틀의 공백(픽셀)을 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("그룹박스")]
		[Description("타이틀의 공백(픽셀)을 가져오거나 설정합니다.")]
		public Padding TitlePadding
		{
			get { return m_TitlePadding; }
			set
			{
				// Unlike the affix properties, only a real change repaints the title.
				if (m_TitlePadding != value)
				{
					m_TitlePadding = value;
					UpdateTitle();
				}
			}
		}

		/// <summary>
		/// 테두리 색상을 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("그룹박스")]
		[Description("테두리 색상을 가져오거나 설정합니다."), DefaultValue(0xFF578DE1)]
		public Color BorderColor
		{
			get { return m_BorderColor; }
			set
			{
				// A full buffer repaint is needed because the border colour fills both the frame
				// and the title strip background.
				if (m_BorderColor != value)
				{
					m_BorderColor = value;
					OnPaintCanvas();
				}
			}
		}

		/// <summary>
		/// 몸체 색상을 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("그룹박스")]
		[Description("몸체 색상을 가져오거나 설정합니다."), DefaultValue(typeof(Color), "White")]
		public Color BodyColor
		{
			get { return m_BodyColor; }
			set
			{
				if (m_BodyColor != value)
				{
					m_BodyColor = value;
					OnPaintCanvas();
				}
			}
		}

		/// <summary>
		/// 타이틀의 전경색을 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("그룹박스")]
		[Description("타이틀의 전경색을 가져오거나 설정합니다."), DefaultValue(typeof(Color), "White")]
		public Color TitleColor
		{
			get { return m_TitleColor; }
			set
			{
				if (m_TitleColor != value)
				{
					m_TitleColor = value;
					// Title colour only affects the text, so the cheaper UpdateTitle path is
					// enough.
					UpdateTitle();
				}
			}
		}

		/// <summary>
		/// 상단 모서리를 둥글게 표시할 지 여부를 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("그룹박스")]
		[Description("상단 모서리를 둥글게 표시할 지 여부를 가져오거나 설정합니다."), DefaultValue(true)]
		public bool IsTopCornerRound
		{
			get { return m_IsTopCornerRound; }
			set
			{
				if (m_IsTopCornerRound != value)
				{
					// Corner rounding changes which pixels keep BackColor, so the whole buffer is
					// repainted.
					m_IsTopCornerRound = value;
					OnPaintCanvas();
				}
			}
		}

		/// <summary>
		/// 하단 모서리를 둥글게 표시할 지 여부를 가져오거나 설정합니다.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("그룹박스")]
		[Description("하단 모서리를 둥글게 표시할 지 여부를 가져오거나 설정합니다."), DefaultValue(false)]
		public bool IsBottomCornerRound
		{
			get { return m_IsBottomCornerRound; }
			set
			{
				if (m_IsBottomCornerRound != value)
				{
					m_IsBottomCornerRound = value;
					OnPaintCanvas();
				}
			}
		}

		/// <summary>
		/// 생성자입니다.
		/// </summary>
		public SmartGroupBox()
			: base()
		{
			// AllPaintingInWmPaint and OptimizedDoubleBuffer reduce flicker when OnPaint copies
			// the buffer. SupportsTransparentBackColor lets BackColor carry alpha, and that colour
			// is what OnPaintCanvas clears the buffer with.
			SetStyle(
				ControlStyles.Selectable |
				ControlStyles.SupportsTransparentBackColor |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer,
				true);

			SuspendLayout();

			// ++ #### Default value of property ####
			m_TextAlign = ContentAlignment.MiddleLeft;
			// Fields are set directly rather than through the properties, so no setter tries to
			// repaint the title before the buffer exists.
			m_PrefixText = String.Empty;
			m_PostfixText = String.Empty;
			m_PrefixSeparator = " - ";
			m_PostfixSeparator = " - ";
			m_TitlePadding = new Padding(0);
			m_BorderColor = Color.FromArgb(87, 141, 225);
			m_BodyColor = Color.White;
			m_TitleColor = Color.White;
			m_IsTopCornerRound = true;
			m_IsBottomCornerRound = false;
			// -- #### Default value of property ####

			ResumeLayout(false);

			// With the 200x100 DefaultSize the client area is normally non-empty here, so the
			// buffer and TitleCanvas exist from construction on.
			CreateCanvas();
		}

		protected override void Dispose(bool disposing)
		{
			// Managed cleanup runs only when disposing is true. The buffer, the title copy and the
			// buffer Graphics are released before the base control.
			if (disposing)
			{
				if (Canvas != null)
				{
					Canvas.Dispose();
				}
				if (TitleCanvas != null)
				{
					TitleCanvas.Dispose();
				}
				if (CanvasGraphics != null)
				{
					CanvasGraphics.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		private void CreateCanvas()
		{
			// Skips allocation for a zero-sized client. Any existing buffer is then kept as it is.
			if (!ClientSize.IsEmpty
				&& ClientSize.Width > 0
				&& ClientSize.Height > 0)
			{
				// Reallocates only when the size really differs, so repeated size events at the
				// same size don't rebuild the buffer.
				if (Canvas == null || (Canvas.Width != ClientSize.Width || Canvas.Height != ClientSize.Height))
				{
					if (Canvas != null)
					{
						Canvas.Dispose();
						Canvas = null;
					}
					if (CanvasGraphics != null)
					{
						// The old Graphics is disposed because it is bound to the old Canvas and
						// can't draw into the new bitmap.
						CanvasGraphics.Dispose();
					}
					
					Canvas = new Bitmap(ClientSize.Width, ClientSize.Height);
					CanvasGraphics = Graphics.FromImage(Canvas);
					// A fresh bitmap is blank, so a full repaint follows at once.
					OnPaintCanvas();
				}
			}
		}

		private void OnPaintCanvas()
		{
			// Does nothing until CreateCanvas has made a buffer.
			if (Canvas != null)
			{
				// offset is the frame width painted into the buffer on the left, right and bottom:
				// 1 for FixedSingle, 3 for Fixed3D and 0 for None.
				int			offset = 0;
				switch (BorderStyle)
				{
					case BorderStyle.FixedSingle:
						offset = 1;
						break;

					case BorderStyle.Fixed3D:
						offset = 3;
						break;
				}

				//Paint the background

				Rectangle	clientArea	= ClientRectangle;
				// For a 200x100 client with FixedSingle, displayRect is (1, 25, 198, 74), which is
				// the body. The rest of the client area, the top 25-pixel strip plus a 1-pixel
				// frame, becomes the border.
				Rectangle	displayRect	= new Rectangle(
											clientArea.Left + offset,
											clientArea.Top + TITLE_HEIGHT,
											clientArea.Width - (offset * 2),
											clientArea.Height - (TITLE_HEIGHT + offset));

				// Resetting the clip first matters because the clip left by the previous call
				// still excludes the corner pixels.
				CanvasGraphics.SetClip(clientArea);
				// Clearing happens before the corner pixels are clipped out, so those pixels keep
				// BackColor and the corners look rounded.
				CanvasGraphics.Clear(BackColor);

				// draw round border

				Region roundBorderRegion	= new Region(new Rectangle(0, 0, 0, 0));

				if (IsTopCornerRound)
				{
					// At the top-left corner these three rectangles remove row 0 at x 0..3, column
					// 0 at y 1..3 and pixel (1,1), 8 pixels in all. The other corners mirror this
					// pattern.
					roundBorderRegion.Union(new Rectangle(clientArea.Left, clientArea.Top, 4, 1));
					roundBorderRegion.Union(new Rectangle(clientArea.Left, clientArea.Top, 1, 4));
					roundBorderRegion.Union(new Rectangle(clientArea.Left, clientArea.Top, 2, 2));
					roundBorderRegion.Union(new Rectangle(clientArea.Right - 4, clientArea.Top, 4, 1));
					roundBorderRegion.Union(new Rectangle(clientArea.Right - 1, clientArea.Top, 1, 4));
					roundBorderRegion.Union(new Rectangle(clientArea.Right - 2, clientArea.Top, 2, 2));
				}

				if (IsBottomCornerRound)
				{
					roundBorderRegion.Union(new Rectangle(clientArea.Left, clientArea.Bottom - 1, 4, 1));
					roundBorderRegion.Union(new Rectangle(clientArea.Left, clientArea.Bottom - 4, 1, 4));
					roundBorderRegion.Union(new Rectangle(clientArea.Left, clientArea.Bottom - 2, 2, 2));
					roundBorderRegion.Union(new Rectangle(clientArea.Right - 4, clientArea.Bottom - 1, 4, 1));
					roundBorderRegion.Union(new Rectangle(clientArea.Right - 1, clientArea.Bottom - 4, 1, 4));
					roundBorderRegion.Union(new Rectangle(clientArea.Right - 2, clientArea.Bottom - 2, 2, 2));
				}

				// The exclusion stays in force for everything drawn below, including the border
				// and title. It is still active for later UpdateTitle or RaisePaintBorder calls.
				CanvasGraphics.ExcludeClip(roundBorderRegion);

				// draw border

				Region borderRegion	= new Region(displayRect);

				// borderRegion is the body. Cutting 3x1 and 1x2 notches from its bottom corners
				// hands those pixels to the border fill, which gives an inner rounded corner.
				if (IsBottomCornerRound)
				{
					borderRegion.Exclude(new Rectangle(displayRect.Left, displayRect.Bottom - 1, 3, 1));
					borderRegion.Exclude(new Rectangle(displayRect.Left, displayRect.Bottom - 3, 1, 2));
					borderRegion.Exclude(new Rectangle(displayRect.Right - 3, displayRect.Bottom - 1, 3, 1));
					borderRegion.Exclude(new Rectangle(displayRect.Right - 1, displayRect.Bottom - 3, 1, 2));
				}

				// The region given to the border painter is the client area minus the body: the
				// title strip plus the side and bottom frame.
				Region backgroundFillRegion	= new Region(clientArea);
				backgroundFillRegion.Exclude(borderRegion);
				SmartGroupBoxBorderPaintArgs args = new SmartGroupBoxBorderPaintArgs(CanvasGraphics, clientArea, backgroundFillRegion);
				OnPaintBorder(args);

				// draw body

				CanvasGraphics.FillRegion(new SolidBrush(BodyColor), borderRegion);

				// draw title

				Rectangle titleRect = new Rectangle(clientArea.Left, clientArea.Top, clientArea.Width, TITLE_HEIGHT);
				// titleRect is the top TITLE_HEIGHT strip. At this point it holds only what the
				// border painting left there, with no text yet.
				PaintEventArgs titleEventArgs = new PaintEventArgs(CanvasGraphics, titleRect);
				// A new copy is made on every full repaint, sized to the current width, so the
				// previous one is disposed first.
				if (TitleCanvas != null)
				{
					TitleCanvas.Dispose();
				}
				TitleCanvas = new Bitmap(titleRect.Width, titleRect.Height);
				Graphics TitleCanvasGraphics = Graphics.FromImage(TitleCanvas);

				// Copies the strip from Canvas into TitleCanvas, where it serves as the clean
				// title background for this call and for later UpdateTitle calls.
				TitleCanvasGraphics.DrawImage(Canvas, new Rectangle(0, 0, titleRect.Width, titleRect.Height),
					titleRect,
					GraphicsUnit.Pixel);

				TitleCanvasGraphics.Dispose();

				OnPaintTitle(titleEventArgs);

				PaintEventArgs bodyEventArgs = new PaintEventArgs(CanvasGraphics,displayRect);
				// PaintBody handlers run last, on the buffer Graphics, with displayRect as the
				// ClipRectangle. What they draw lands in the buffer, not directly on screen.
				OnPaintBody(bodyEventArgs);

				// The finished buffer is pushed to the screen immediately instead of waiting for
				// the next OnPaint.
				Graphics g = CreateGraphics();
				g.DrawImage(Canvas, 0, 0);
				g.Dispose();
			}
		}

		/// <summary>
		/// Any PaintBorder subscriber replaces the default fill entirely. The default fills the
		/// args' ClipRegion with BorderColor.
		/// </summary>
		protected virtual void OnPaintBorder(SmartGroupBoxBorderPaintArgs e)
		{
			if (PaintBorder != null)
			{
				PaintBorder(this, e);
				return;
			}

			// Default Paint!
			e.Graphics.FillRegion(new SolidBrush(BorderColor), e.ClipRegion);
		}

		/// <summary>
		/// Repaints only the title strip in the buffer, then copies just that rectangle to the
		/// screen. It needs Canvas, CanvasGraphics and TitleCanvas from an earlier full repaint.
		/// </summary>
		private void UpdateTitle()
		{
			Rectangle titlebar = ClientRectangle;
			titlebar = new Rectangle(titlebar.Left, ClientRectangle.Top, ClientRectangle.Width, TITLE_HEIGHT);
			PaintEventArgs args = new PaintEventArgs(CanvasGraphics, titlebar);
			OnPaintTitle(args);

			using (Graphics g = CreateGraphics())
			{
				g.DrawImage(Canvas, titlebar, titlebar, GraphicsUnit.Pixel);
			}
		}

		private void OnPaintTitle(PaintEventArgs e)
		{
			Color titleColor = TitleColor;
			Rectangle titlebar = e.ClipRectangle;

			// Drawing the saved background first erases any earlier title text in the strip.
			e.Graphics.DrawImage(TitleCanvas, titlebar.Left, titlebar.Y);

			// NoWrap with ellipsis trimming keeps the title on one line and cuts long text with an
			// ellipsis.
			StringFormat format = new StringFormat();
			format.Trimming = StringTrimming.EllipsisCharacter;
			format.FormatFlags = StringFormatFlags.NoWrap;

			// Maps the nine ContentAlignment values onto horizontal and vertical StringAlignment.
			// Any other value leaves the StringFormat defaults of Near and Near.
			switch (m_TextAlign)
			{
				case ContentAlignment.TopLeft:
					format.Alignment		= StringAlignment.Near;
					format.LineAlignment	= StringAlignment.Near;
					break;

				case ContentAlignment.TopCenter:
					format.Alignment		= StringAlignment.Center;
					format.LineAlignment	= StringAlignment.Near;
					break;

				case ContentAlignment.TopRight:
					format.Alignment		= StringAlignment.Far;
					format.LineAlignment	= StringAlignment.Near;
					break;

				case ContentAlignment.MiddleLeft:
					format.Alignment		= StringAlignment.Near;
					format.LineAlignment	= StringAlignment.Center;
					break;

				case ContentAlignment.MiddleCenter:
					format.Alignment		= StringAlignment.Center;
					format.LineAlignment	= StringAlignment.Center;
					break;

				case ContentAlignment.MiddleRight:
					format.Alignment		= StringAlignment.Far;
					format.LineAlignment	= StringAlignment.Center;
					break;

				case ContentAlignment.BottomLeft:
					format.Alignment		= StringAlignment.Near;
					format.LineAlignment	= StringAlignment.Far;
					break;

				case ContentAlignment.BottomCenter:
					format.Alignment		= StringAlignment.Center;
					format.LineAlignment	= StringAlignment.Far;
					break;

				case ContentAlignment.BottomRight:
					format.Alignment		= StringAlignment.Far;
					format.LineAlignment	= StringAlignment.Far;
					break;
			}

			StringBuilder title = new StringBuilder();

			// An affix counts only when it has non-whitespace content, and its separator is added
			// only with it. For example, PrefixText "A", Text "B" and an empty PostfixText give "A
			// - B" with the default separators.
			if (m_PrefixText != null && m_PrefixText.Trim().Length > 0)
			{
				title.Append(m_PrefixText);
				title.Append(m_PrefixSeparator);
			}

			title.Append(Text);

			if (m_PostfixText != null && m_PostfixText.Trim().Length > 0)
			{
				title.Append(m_PostfixSeparator);
				title.Append(m_PostfixText);
			}

			Padding	margin			= TitlePadding;
			// For a 200-wide strip with zero TitlePadding, MiddleLeft bounds are (5, 0, 195, 25)
			// and MiddleRight bounds are (0, 0, 195, 25). Right-aligned text therefore stops 5
			// pixels before the edge.
			int		x				= titlebar.Left + margin.Left + ((format.Alignment != StringAlignment.Far) ? DEFAULT_SIDE_PAD : 0);
			int		y				= titlebar.Top + margin.Top;
			int		width			= Math.Max(titlebar.Width - margin.Horizontal - DEFAULT_SIDE_PAD, 0);
			int		height			= Math.Max(TITLE_HEIGHT - margin.Vertical, 0);
			RectangleF bounds		= new RectangleF(x, y, width, height);

			// Nothing is drawn when TitlePadding leaves no room.
			if (bounds.Width > 0.0f && bounds.Height > 0.0f)
			{
				e.Graphics.DrawString(title.ToString(), Font, new SolidBrush(titleColor), bounds, format);
			}
		}

		/// <summary>
		/// Only raises PaintBody. The caller has already filled the body colour.
		/// </summary>
		protected virtual void OnPaintBody(PaintEventArgs e)
		{
			if (PaintBody != null)
			{
				PaintBody(this, e);
			}
		}

		/// <summary>
		/// Gives callers the buffer Graphics to draw into. It is disposed and replaced whenever the
		/// buffer is reallocated on resize, and drawing shows only after SetPaintCanvas or a
		/// repaint.
		/// </summary>
		public Graphics GetCanvasGraphics()
		{
			return CanvasGraphics;
		}

		/// <summary>
		/// Shows the child-layout area of the buffer on screen.
		/// </summary>
		protected void SetPaintCanvas()
		{
			SetPaintCanvas(DisplayRectangle);
		}

		/// <summary>
		/// Copies rect from the buffer to the same place on screen without repainting the buffer.
		/// </summary>
		public void SetPaintCanvas(Rectangle rect)
		{
			using (Graphics g = CreateGraphics())
			{
				g.DrawImage(Canvas, rect, rect, GraphicsUnit.Pixel);
			}
		}

		/// <summary>
		/// Protected entry point to the full repaint for derived controls.
		/// </summary>
		protected void RaisePaintCanvase()
		{
			OnPaintCanvas();
		}

		/// <summary>
		/// Repaints the border into the buffer using the same region rules as OnPaintCanvas,
		/// redraws the title over the strip the border covers, then copies the whole buffer to the
		/// screen.
		/// </summary>
		protected void RaisePaintBorder()
		{
			// Neither clears the buffer nor resets the clip, so the corner exclusion from the last
			// full repaint still applies.
			int		offset			= 0;
			switch (BorderStyle)
			{
				case BorderStyle.FixedSingle:
					offset = 1;
					break;

				case BorderStyle.Fixed3D:
					offset = 3;
					break;
			}

			Rectangle	clientArea		= ClientRectangle;
			Rectangle	displayRect		= new Rectangle(
				clientArea.Left + offset,
				clientArea.Top + TITLE_HEIGHT,
				clientArea.Width - (offset * 2),
				clientArea.Height - (TITLE_HEIGHT + offset));
			// draw border

			Region borderRegion	= new Region(displayRect);

			if (IsBottomCornerRound)
			{
				borderRegion.Exclude(new Rectangle(displayRect.Left, displayRect.Bottom - 1, 3, 1));
				borderRegion.Exclude(new Rectangle(displayRect.Left, displayRect.Bottom - 3, 1, 2));
				borderRegion.Exclude(new Rectangle(displayRect.Right - 3, displayRect.Bottom - 1, 3, 1));
				borderRegion.Exclude(new Rectangle(displayRect.Right - 1, displayRect.Bottom - 3, 1, 2));
			}

			Region backgroundFillRegion	= new Region(clientArea);
			backgroundFillRegion.Exclude(borderRegion);
			SmartGroupBoxBorderPaintArgs args = new SmartGroupBoxBorderPaintArgs(CanvasGraphics, clientArea, backgroundFillRegion);
			// The border region covers the title strip, so this also paints over the old title
			// text. The copy below is taken afterwards and becomes the new title background.
			OnPaintBorder(args);

			Rectangle titleRect = new Rectangle(clientArea.Left, clientArea.Top, clientArea.Width, TITLE_HEIGHT);
			// Draws into the existing TitleCanvas made by the last full repaint rather than
			// creating a new one.
			using (Graphics titleCanvasGraphics = Graphics.FromImage(TitleCanvas))
			{
				titleCanvasGraphics.DrawImage(Canvas, new Rectangle(0, 0, titleRect.Width, titleRect.Height), titleRect, GraphicsUnit.Pixel);
			}
			OnPaintTitle(new PaintEventArgs(CanvasGraphics, titleRect));

			using (Graphics g = CreateGraphics())
			{
				g.DrawImage(Canvas, 0, 0);
			}
		}

		/// <summary>
		/// Refills the body with BodyColor, raises PaintBody and pushes the whole buffer to the
		/// screen, leaving border and title as they are.
		/// </summary>
		protected void RaisePaintBody()
		{
			int offset = 0;
			switch (BorderStyle)
			{
				case BorderStyle.FixedSingle:
					offset = 1;
					break;

				case BorderStyle.Fixed3D:
					offset = 3;
					break;
			}

			Rectangle	clientArea					= ClientRectangle;
			Rectangle	displayRect					= new Rectangle(clientArea.Left + offset, clientArea.Top + TITLE_HEIGHT, clientArea.Width - (offset * 2), clientArea.Height - (TITLE_HEIGHT + offset));
			Region		borderRegion				= new Region(displayRect);

			// draw body
			CanvasGraphics.FillRegion(new SolidBrush(BodyColor), borderRegion);

			PaintEventArgs bodyEventArgs = new PaintEventArgs(CanvasGraphics, displayRect);
			OnPaintBody(bodyEventArgs);

			using (Graphics g = CreateGraphics())
			{
				g.DrawImage(Canvas, 0, 0);
			}
		}

		#region #-- Base Class call Method       ---------------------------------------

		/// <summary>
		/// Only copies the buffer. base isn't called, so the Paint event isn't raised and custom
		/// drawing has to go through PaintBorder and PaintBody.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Canvas stays null until the client area has been non-empty once.
			if (Canvas != null)
			{
				e.Graphics.DrawImage(Canvas, 0, 0);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// The buffer is resized and repainted before base.OnSizeChanged runs, so its handlers
			// already find a buffer of the new size.
			CreateCanvas();
			base.OnSizeChanged(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// The title is redrawn before TextChanged subscribers run.
			UpdateTitle();
			base.OnTextChanged(e);
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			// BackColor shows in the cleared buffer and in the cut corner pixels, so a full
			// repaint is needed.
			OnPaintCanvas();
			base.OnBackColorChanged(e);
		}

		#endregion #-- Base Call Method ---------------------------------------

		#region #-- Event Raise Method ---------------------------------------

		/// <summary>
		/// Each change handler below repaints the title first and then raises its event, so
		/// subscribers see the updated title. An override that doesn't call base skips both steps.
		/// </summary>
		protected virtual void OnTextAlignChanged(EventArgs e)
		{
			UpdateTitle();

			if (TextAlignChanged != null)
			{
				TextAlignChanged(this, e);
			}
		}

		protected virtual void OnPrefixTextChanged(EventArgs e)
		{
			UpdateTitle();

			if (PrefixTextChanged != null)
			{
				PrefixTextChanged(this, e);
			}
		}

		protected virtual void OnPostfixTextChanged(EventArgs e)
		{
			UpdateTitle();

			if (PostfixTextChanged != null)
			{
				PostfixTextChanged(this, e);
			}
		}

		protected virtual void OnPrefixSeparatorChanged(EventArgs e)
		{
			UpdateTitle();

			if (PrefixSeparatorChanged != null)
			{
				PrefixSeparatorChanged(this, e);
			}
		}

		protected virtual void OnPostfixSeparatorChanged(EventArgs e)
		{
			UpdateTitle();

			if (PostfixSeparatorChanged != null)
			{
				PostfixSeparatorChanged(this, e);
			}
		}

		#endregion #-- Event Raise Method ---------------------------------------
	}
}
