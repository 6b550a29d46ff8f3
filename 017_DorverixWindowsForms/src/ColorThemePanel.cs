/*
 * Renders a clickable color palette: sixty theme colors laid out as ten columns of six shades,
 * followed by a separate row of ten standard colors. InitializeCell stores each cell's row, column
 * and pixel position in its ColorInfo, and the mouse handlers and painting read those positions
 * back. For that reason every change to cell size, margins or padding re-runs the layout before
 * repainting. Moving the pointer sets HoverCell, which highlights the cell and shows its name in a
 * tooltip. Clicking sets SelectedCell, which copies the cell's color into Color and raises
 * ColorChanged.
 */
#region Using

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;


#endregion Using

namespace Dorverix.Windows.Forms
{
	/// <summary>
	/// 스킨을 지원하는 컬러 테마 팔레트를 표현합니다.
	/// </summary>
	public class ColorThemePanel : SkinControlBase
	{
		#region Fields

		/// <summary>
		/// Each group of six consecutive theme entries forms one column: InitializeCell derives the
		/// row as index % RowCount and the column as index / RowCount, and gives the standard-color
		/// row a Row equal to this value.
		/// </summary>
		private const int RowCount = 6;
		private const int ColumnCount = 10;

		/// <summary>
		/// Holds the selected color and keeps its last value when the selection is cleared, because
		/// SelectedCell only assigns it for non-null cells.
		/// </summary>
		private Color _color;
		private Color _hoverColor;

		/// <summary>
		/// Each is null or one entry of the two arrays below; the setters compare references, so
		/// two entries with equal colors still count as different cells.
		/// </summary>
		private ColorInfo _hoverCell;
		private ColorInfo _selectedCell;

		/// <summary>
		/// Sixty entries in column order: indices 0 to 5 form the first column, 6 to 11 the second,
		/// and so on. Inserting or removing one entry shifts every later cell into another row or
		/// column. Entries 5 and 7 have the same RGB value.
		/// </summary>
		ColorInfo[] _themeColors = new ColorInfo[]
		{
			new ColorInfo(Color.FromArgb(255, 255, 255), "흰색"),
			new ColorInfo(Color.FromArgb(242, 242, 242), "흰색, 5% 더 어둡게"),
			new ColorInfo(Color.FromArgb(216, 216, 216), "흰색, 15% 더 어둡게"),
			new ColorInfo(Color.FromArgb(191, 191, 191), "흰색, 25% 더 어둡게"),
			new ColorInfo(Color.FromArgb(165, 165, 165), "흰색, 35% 더 어둡게"),
			new ColorInfo(Color.FromArgb(127, 127, 127), "흰색, 50% 더 어둡게"),
			new ColorInfo(Color.FromArgb(0, 0, 0), "검정"),
			new ColorInfo(Color.FromArgb(127, 127, 127), "검정, 50% 더 밝게"),
			new ColorInfo(Color.FromArgb(89, 89, 89), "검정, 35% 더 밝게"),
			new ColorInfo(Color.FromArgb(63, 63, 63), "검정, 25% 더 밝게"),
			new ColorInfo(Color.FromArgb(38, 38, 38), "검정, 15% 더 밝게"),
			new ColorInfo(Color.FromArgb(12, 12, 12), "검정, 5% 더 밝게"),  
			new ColorInfo(Color.FromArgb(238, 236, 225), "황갈색"),
			new ColorInfo(Color.FromArgb(221, 217, 195), "황갈색, 10% 더 어둡게"),
			new ColorInfo(Color.FromArgb(196, 189, 151), "황갈색, 25% 더 어둡게"),
			new ColorInfo(Color.FromArgb(147, 137, 83), "황갈색, 50% 더 어둡게"),
			new ColorInfo(Color.FromArgb(73, 68, 41), "황갈색, 75% 더 어둡게"),
			new ColorInfo(Color.FromArgb(29, 27, 16), "황갈색, 90% 더 어둡게"),
			new ColorInfo(Color.FromArgb(31, 73, 125), "진한 파랑"),
			new ColorInfo(Color.FromArgb(198, 217, 240), "진한 파랑, 80% 더 밝게"),
			new ColorInfo(Color.FromArgb(141, 179, 226), "진한 파랑, 60% 더 밝게"),
			new ColorInfo(Color.FromArgb(84, 141, 212), "진한 파랑, 40% 더 밝게"),
			new ColorInfo(Color.FromArgb(23, 54, 93), "진한 파랑, 25% 더 밝게"),
			new ColorInfo(Color.FromArgb(15, 36, 62), "진한 파랑, 50% 더 어둡게"),
			new ColorInfo(Color.FromArgb(79, 129, 189), "파랑"),
			new ColorInfo(Color.FromArgb(219, 229, 241), "파랑, 80% 더 밝게"),
			new ColorInfo(Color.FromArgb(184, 204, 228), "파랑, 60% 더 밝게"),
			new ColorInfo(Color.FromArgb(149, 179, 215), "파랑, 40% 더 밝게"),
			new ColorInfo(Color.FromArgb(54, 96, 146), "파랑, 25% 더 어둡게"),
			new ColorInfo(Color.FromArgb(36, 64, 97), "파랑, 50% 더 어둡게"),
			new ColorInfo(Color.FromArgb(192, 80, 77), "빨강"),
			new ColorInfo(Color.FromArgb(242, 220, 219), "빨강, 80% 더 밝게"),
			new ColorInfo(Color.FromArgb(229, 185, 183), "빨강, 60% 더 밝게"),
			new ColorInfo(Color.FromArgb(217, 150, 148), "빨강, 40% 더 밝게"),
			new ColorInfo(Color.FromArgb(149, 55, 52), "빨강, 25% 더 어둡게"),
			new ColorInfo(Color.FromArgb(99, 36, 35), "빨강, 50% 더 어둡게"),
			new ColorInfo(Color.FromArgb(155, 187, 89), "황록색"),
			new ColorInfo(Color.FromArgb(235, 241, 221), "황록색, 80% 더 밝게"),
			new ColorInfo(Color.FromArgb(215, 227, 188), "황록색, 60% 더 밝게"),
			new ColorInfo(Color.FromArgb(195, 214, 155), "황록색, 40% 더 밝게"),
			new ColorInfo(Color.FromArgb(118, 146, 60), "황록색, 25% 더 어둡게"),
			new ColorInfo(Color.FromArgb(79, 97, 40), "황록색, 50% 더 어둡게"),
			new ColorInfo(Color.FromArgb(128, 100, 162), "자주"),
			new ColorInfo(Color.FromArgb(229, 224, 236), "자주, 80% 더 밝게"),
			new ColorInfo(Color.FromArgb(204, 193, 217), "자주, 60% 더 밝게"),
			new ColorInfo(Color.FromArgb(178, 162, 199), "자주, 40% 더 밝게"),
			new ColorInfo(Color.FromArgb(95, 73, 122), "자주, 25% 더 어둡게"),
			new ColorInfo(Color.FromArgb(63, 49, 81), "자주, 50% 더 어둡게"),
			new ColorInfo(Color.FromArgb(75, 172, 198), "바다색"),
			new ColorInfo(Color.FromArgb(219, 238, 243), "바다색, 80% 더 밝게"),
			new ColorInfo(Color.FromArgb(183, 221, 232), "바다색, 60% 더 밝게"),
			new ColorInfo(Color.FromArgb(146, 205, 220), "바다색, 40% 더 밝게"),
			new ColorInfo(Color.FromArgb(49, 133, 155), "바다색, 25% 더 어둡게"),
			new ColorInfo(Color.FromArgb(32, 88, 103), "바다색, 50% 더 어둡게"),
			new ColorInfo(Color.FromArgb(247, 150, 70), "주황"),
			new ColorInfo(Color.FromArgb(253, 234, 218), "주황, 80% 더 밝게"),
			new ColorInfo(Color.FromArgb(251, 213, 181), "주황, 60% 더 밝게"),
			new ColorInfo(Color.FromArgb(250, 192, 143), "주황, 40% 더 밝게"),
			new ColorInfo(Color.FromArgb(227, 108, 9), "주황, 25% 더 어둡게"),
			new ColorInfo(Color.FromArgb(151, 72, 6), "주황, 50% 더 어둡게")
		};

		/// <summary>
		/// Ten colors drawn as one extra row under the theme block, one per column.
		/// </summary>
		ColorInfo[] _defaultColors = new ColorInfo[]
		{
            new ColorInfo(Color.FromArgb(192, 0, 0), "진한 빨강"),
            new ColorInfo(Color.FromArgb(255, 0, 0), "빨강"),
            new ColorInfo(Color.FromArgb(255, 192, 0), "주황"),
            new ColorInfo(Color.FromArgb(255, 255, 0), "노랑"),
            new ColorInfo(Color.FromArgb(146, 208, 80), "연한 녹색"),
            new ColorInfo(Color.FromArgb(0, 176, 80), "녹색"),
            new ColorInfo(Color.FromArgb(0, 176, 240), "연한 파랑"),
            new ColorInfo(Color.FromArgb(0, 112, 192), "파랑"),
            new ColorInfo(Color.FromArgb(0, 32, 96), "진한 파랑"),
            new ColorInfo(Color.FromArgb(112, 48, 160), "자주")		
		};

		/// <summary>
		/// Layout inputs read by InitializeCell; with these defaults each column starts 16 pixels
		/// after the previous one (12 + 4).
		/// </summary>
		private Size _cellSize = new Size(12, 12);
		private int _rowMargin = 5;
		private int _columnMargin = 4;
		private Color _borderColor = Color.FromArgb(197, 197, 197);

		/// <summary>
		/// Rebuilt by CreateToolTip when showing or hiding throws, and set to null when disposed;
		/// HoverCell skips tooltip work while it is null.
		/// </summary>
		private ToolTip _tooltip;
		#endregion Fields

		#region Events

		/// <summary>
		/// Color 속성의 값이 변경될 때 발생합니다.
		/// </summary>
		public event EventHandler ColorChanged;

		/// <summary>
		/// HoverColor 속성의 값이 변경되었을 때 발생합니다.
		/// </summary>
		public event EventHandler HoverColorChanged;

		#endregion Events

		#region Constructors

		/// <summary>
		/// ColorThemePanel 클래스의 새 인스턴스를 초기화 합니다.
		/// </summary>
		public ColorThemePanel()
		{
			// The layout must exist before the first mouse event or paint, since hit tests and
			// drawing use each cell's Location.
			this.InitializeCell();
			this.CreateToolTip();
		}

		/// <summary>
		/// AutoPopDelay is in milliseconds, so the name tip disappears after one second even while
		/// the pointer stays on the cell.
		/// </summary>
		private void CreateToolTip()
		{
			_tooltip = new ToolTip();
			_tooltip.AutoPopDelay = 1000;
			_tooltip.Disposed += Tooltip_Disposed;
		}

		/// <summary>
		/// Detaches the handler and drops the reference so HoverCell stops calling a disposed
		/// tooltip.
		/// </summary>
		private void Tooltip_Disposed(object sender, System.EventArgs e)
		{
			_tooltip.Disposed -= Tooltip_Disposed;

			if (_tooltip != null)
				_tooltip = null;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// 셀의 크기를 가져오거나 설정합니다.
		/// </summary>
		[DefaultValue(typeof(System.Drawing.Size), "10, 10")]
		public Size CellSize
		{
			get
			{
				return this._cellSize;
			}
			set
			{
				// A new size moves every cell, so the layout is recomputed before the repaint
				// request; the margin setters below do the same.
				if (!Object.Equals(this._cellSize, value))
				{
					this._cellSize = value;
					this.InitializeCell();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// 행 간격을 가져오거나 설정합니다.
		/// </summary>
		public int RowMargin
		{
			get
			{
				return this._rowMargin;
			}
			set
			{
				if (this._rowMargin != value)
				{
					this._rowMargin = value;
					this.InitializeCell();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// 열 간격을 가져오거나 설정합니다.
		/// </summary>
		public int ColumnMargin
		{
			get
			{
				return this._columnMargin;
			}
			set
			{
				if (this._columnMargin != value)
				{
					this._columnMargin = value;
					this.InitializeCell();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// 선택된 셀의 색을 가져옵니다.
		/// </summary>
		public Color Color
		{
			get
			{
				return this._color;
			}
			protected set
			{
				// Colors made by FromArgb with equal components compare equal, so selecting theme
				// entry 7 right after entry 5 changes SelectedCell but raises no ColorChanged.
				if (!object.Equals(this._color, value))
				{
					this._color = value;

					if (ColorChanged != null)
						ColorChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// 포커스 된 셀의 색을 가져옵니다.
		/// </summary>
		public Color HoverColor
		{
			get
			{
				return this._hoverColor;
			}
			protected set
			{
				if (!object.Equals(this._hoverColor, value))
				{
					this._hoverColor = value;

					if (HoverColorChanged != null)
						HoverColorChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// 셀의 테두리 색을 가져오거나 설정합니다.
		/// </summary>
		public Color BorderColor
		{
			get
			{
				return this._borderColor;
			}
			set
			{
				if (!object.Equals(this._borderColor, value))
				{
					this._borderColor = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// 포커스된 셀을 가져오거나 설정합니다.
		/// </summary>
		public ColorInfo HoverCell
		{
			get
			{
				return this._hoverCell;
			}
			set
			{
				// Assigning the same cell again returns early, so repeated MouseMove events inside
				// one cell neither repaint nor re-show the tooltip.
				if (this._hoverCell == value)
					return;

				this._hoverCell = value;
				
				// HoverColor is only assigned for a non-null cell, so it keeps the last hovered
				// color after the pointer leaves all cells.
				if(value != null)
					this.HoverColor = value.Color;

				this.Invalidate();

				// Leaving every cell hides the tooltip; if Hide throws, the tooltip is rebuilt
				// instead of letting the exception leave the mouse handler.
				if (value == null)
				{
					if (this._tooltip == null)
						return;
					try
					{
						this._tooltip.Hide(this);
					}
					catch
					{
						_tooltip = null;

						CreateToolTip();
					}
				}
				else
				{
					int x, y;

					x = value.Location.X;
					// The tip is placed 20 pixels below the cell's bottom edge, in this control's
					// client coordinates: a 12-pixel cell at (16, 17) shows it at (16, 49).
					y = value.Location.Y + _cellSize.Height + 20;
					
					if (this._tooltip == null)
						return;
					try
					{
						this._tooltip.Show(value.Name, this, x, y);
					}
					catch
					{
						// A failed Show rebuilds the tooltip and tries once more; a second failure
						// is not caught here.
						CreateToolTip();
						this._tooltip.Show(value.Name, this, x, y);
					}
				}
			}
		}

		/// <summary>
		/// 선택된 셀을 가져오거나 설정합니다.
		/// </summary>
		public ColorInfo SelectedCell	
		{
			get
			{
				return this._selectedCell;
			}
			set
			{
				// Null clears the selection but leaves Color unchanged, so a click on empty space
				// keeps the previous color.
				if (this._selectedCell != value)
				{
					this._selectedCell = value;

					if (value != null)
						this.Color = value.Color;
				}
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Assigns Row, Column and Location to all seventy cells from the current padding, cell
		/// size and margins.
		/// </summary>
		private void InitializeCell()
		{
			int row = 0, col = 0;
			int cx = 0, cy = 0;

			cx = Padding.Left;
			cy = Padding.Top;

			for (int i = 0; i < this._themeColors.Length; i++)
			{
				// Example: index 13 gives row 1, column 2.
				row = (i % ColorThemePanel.RowCount);
				col = (i / ColorThemePanel.RowCount);

				var cell = this._themeColors[i];

				cx = Padding.Left + (col * (_cellSize.Width + _columnMargin));
				// With 12-pixel cells, a 5-pixel row margin and zero padding, rows 0 to 5 land at
				// y = 0, 17, 29, 41, 53 and 65. Only row 0 is set apart by the margin; rows 1 to 5
				// touch each other.
				cy = Padding.Top + (row == 0 ? 0 : row * _cellSize.Height + _rowMargin);

				cell.Row = row;
				cell.Column = col;
				cell.Location = new Point(cx, cy);
			}

			// After the loop, cy and row still hold the values of the last theme cell, index 59,
			// which sits in row 5, and the standard row is placed relative to it. With an empty
			// array they would be Padding.Top and 0.
			int y = cy;

			// Row becomes 6, equal to RowCount, which PaintFocusedCell uses to tell the standard
			// row apart from theme rows.
			row++;
			for (int i = 0; i < this._defaultColors.Length; i++)
			{
				col = i;

				var cell = this._defaultColors[i];

				cx = Padding.Left + (col * (_cellSize.Width + _columnMargin));
				// Every standard cell gets the same y, two row margins plus one cell height below
				// the last theme row: 65 + 10 + 12 = 87 with the defaults. This leaves a 10-pixel
				// gap under the theme block.
				cy = y + (_rowMargin * 2) + _cellSize.Height;

				cell.Row = row;
				cell.Column = col;
				cell.Location = new Point(cx, cy);
			}
		}

		/// <summary>
		/// <see cref="Control.MouseMove"/> 이벤트를 발생시킵니다.
		/// </summary>
		/// <param name="e">이벤트 데이터를 포함하는 <see cref="MouseEventArgs"/> 개체입니다.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			bool found = false;

			// The theme block is tested before the standard row, and the first rectangle
			// containing the point wins. Rectangle.Contains excludes the right and bottom edges,
			// so touching cells never both match.
			foreach (ColorInfo cell in this._themeColors)
			{
				Rectangle rect = new Rectangle(cell.Location, this._cellSize);

				if (rect.Contains(e.Location))
				{
					found = true;
					this.HoverCell = cell;
					break;
				}
			}

			if (!found)
			{
				foreach (ColorInfo cell in this._defaultColors)
				{
					Rectangle rect = new Rectangle(cell.Location, this._cellSize);

					if (rect.Contains(e.Location))
					{
						found = true;
						this.HoverCell = cell;
						break;
					}
				}
			}

			// Points in margins or outside the palette clear the hover, which hides the tooltip
			// and removes the highlight.
			if (!found) 
				this.HoverCell = null;
		}

		/// <summary>
		/// <see cref="Control.MouseClick"/> 이벤트를 발생시킵니다.
		/// </summary>
		/// <param name="e">이벤트 데이터를 포함하는 <see cref="MouseEventArgs"/> 개체입니다.</param>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);

			bool found = false;

			foreach (ColorInfo cell in this._themeColors)
			{
				Rectangle rect = new Rectangle(cell.Location, this._cellSize);

				if (rect.Contains(e.Location))
				{
					found = true;
					this.SelectedCell = cell;
					break;
				}
			}

			if (!found)
			{
				foreach (ColorInfo cell in this._defaultColors)
				{
					Rectangle rect = new Rectangle(cell.Location, this._cellSize);

					if (rect.Contains(e.Location))
					{
						found = true;
						this.SelectedCell = cell;
						break;
					}
				}
			}

			// Same hit test as OnMouseMove; a click outside every cell clears SelectedCell.
			if (!found)
				this.SelectedCell = null;
		}

		/// <summary>
		/// <see cref="Control.PaddingChanged"/> 이벤트를 발생시킵니다.
		/// </summary>
		/// <param name="e">이벤트 데이터를 포함하는 <see cref="EventArgs"/> 개체입니다.</param>
		protected override void OnPaddingChanged(EventArgs e)
		{
			base.OnPaddingChanged(e);

			// Cell positions start at Padding.Left and Padding.Top, so a padding change must move
			// them.
			this.InitializeCell();
			this.Invalidate();
		}

		/// <summary>
		/// 컨트롤 몸체를 다시 그립니다.
		/// </summary>
		/// <param name="e">이벤트 데이터를 포함하는 <see cref="PaintEventArgs"/> 개체입니다.</param>
		protected override void OnPaintCanvas(PaintEventArgs e)
		{
			base.OnPaintCanvas(e);

			e.Graphics.Clear(this.BackColor);

			// 테마 색상표를 그립니다.

			foreach (ColorInfo cell in this._themeColors)
			{
				Point loc = cell.Location;
				// The fill starts one pixel right of and below the cell's Location, inside the
				// frame that DrawRectangle draws along the Location edge.
				loc.Offset(1, 1);

				// Width shrinks by one but height does not, so a 12 by 12 cell is filled as 11 by
				// 12, starting at (1, 1) within the cell.
				Size size = Size.Subtract(this._cellSize, new Size(1, 0));

				e.Graphics.FillRectangle(new SolidBrush(cell.Color), new Rectangle(loc, size));

				// Row 0 gets its own frame, since it stands apart from the rest of its column.
				if (cell.Row == 0)
				{
					size = _cellSize;
					loc = cell.Location;
					e.Graphics.DrawRectangle(new Pen(this._borderColor), new Rectangle(loc, size));
				}

				// Rows 1 to 5 touch, so a single frame is drawn from row 1's location spanning
				// five cell heights plus one pixel (61 pixels for 12-pixel cells). Rows 2 to 5
				// draw no frame of their own.
				if (cell.Row == 1)
				{
					size = new Size(_cellSize.Width, _cellSize.Height * (ColorThemePanel.RowCount - 1) + 1);
					loc = cell.Location;
					e.Graphics.DrawRectangle(new Pen(this._borderColor), new Rectangle(loc, size));
				}
			}

			// 기본색을 그립니다.
			foreach (ColorInfo cell in this._defaultColors)
			{
				Point loc = cell.Location;
				loc.Offset(1, 1);

				Size size = Size.Subtract(this._cellSize, new Size(1, 0));

				e.Graphics.FillRectangle(new SolidBrush(cell.Color), new Rectangle(loc, size));

				size = _cellSize;
				loc = cell.Location;
				e.Graphics.DrawRectangle(new Pen(this._borderColor), new Rectangle(loc, size));
			}

			// Drawn last so the highlight lies over the cell frames; only HoverCell is passed
			// here.
			this.PaintFocusedCell(e.Graphics, this.HoverCell, false);
		}

		private void PaintFocusedCell(Graphics g, ColorInfo cell, bool isSelected)
		{
			if (cell != null)
			{
				ColorInfo color = cell;

				Point loc = color.Location;
				Size size = _cellSize;

				// Theme rows 2 to 5 move the highlight one pixel down. Row 0, row 1 and the
				// standard row, whose Row equals RowCount, keep the cell's own Location.
				if (color.Row > 1 && color.Row != ColorThemePanel.RowCount) loc.Offset(0, 1);

				// The highlight is an outer frame the size of the cell plus an inner frame inset
				// by one pixel and two pixels smaller, each in its own color.
				g.DrawRectangle(new Pen(Color.FromArgb(242, 148, 54)), new Rectangle(loc, size));

				loc.Offset(1, 1);
				size = Size.Subtract(size, new Size(2, 2));

				g.DrawRectangle(new Pen(Color.FromArgb(255, 226, 148)), new Rectangle(loc, size));
			}
		}

		#endregion Methods
	}
}
