using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dorverix.Windows.Forms
{
	/// <summary>
	/// 색상 선택 패널. 테마 색상표(<see cref="ColorThemePanel"/>) 아래에 현재 색과 새 색을 나란히
	/// 보여 주고, 색상표에 없는 색은 [다른 색] 단추로 고릅니다.
	/// </summary>
	[ToolboxItem(true)]
	public class ColorPickerPanel : Control
	{
		#region Fields

		private const int SwatchWidth = 40;
		private const int SwatchHeight = 20;

		private Color _currentColor = Color.Black;
		private Color _newColor = Color.Empty;
		private Color _hoverColor = Color.Empty;

		private ColorThemePanel _palette;
		private Button _btnMore;

		#endregion Fields

		#region Events

		/// <summary>
		/// 색이 골라져 <see cref="NewColor"/>가 정해질 때 발생합니다. 같은 색을 다시 골라도 발생합니다.
		/// </summary>
		public event EventHandler ColorChanged;

		/// <summary>
		/// 마우스가 색상표의 다른 색 위로 옮겨 가 <see cref="HoverColor"/>가 바뀔 때 발생합니다.
		/// </summary>
		public event EventHandler HoverColorChanged;

		#endregion Events

		#region Constructors

		public ColorPickerPanel()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);

			this._palette = new ColorThemePanel();
			this._palette.BackColor = this.BackColor;
			this._palette.Location = new Point(18, 8);
			this._palette.Size = new Size(162, 102);
			this._palette.HoverColorChanged += this.PaletteHoverColorChanged;
			this._palette.MouseClick += this.PaletteMouseClick;

			this._btnMore = new Button();
			this._btnMore.FlatStyle = FlatStyle.Flat;
			this._btnMore.FlatAppearance.BorderColor = Color.FromArgb(197, 197, 197);
			this._btnMore.BackColor = Color.White;
			this._btnMore.Location = new Point(18, 146);
			this._btnMore.Size = new Size(160, 24);
			this._btnMore.Text = "다른 색...";
			this._btnMore.Click += this.MoreColorClick;

			this.Controls.Add(this._palette);
			this.Controls.Add(this._btnMore);
			this.Size = new Size(197, 178);
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// 지금 쓰고 있는 색을 가져오거나 설정합니다. 왼쪽 견본에 그려집니다.
		/// </summary>
		public Color CurrentColor
		{
			get { return this._currentColor; }
			set
			{
				this._currentColor = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// 새로 고른 색을 가져오거나 설정합니다. 오른쪽 견본에 그려집니다.
		/// </summary>
		public Color NewColor
		{
			get { return this._newColor; }
			set
			{
				this._newColor = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// 마우스가 가리키고 있는 색을 가져옵니다.
		/// </summary>
		[Browsable(false)]
		public Color HoverColor
		{
			get { return this._hoverColor; }
		}

		#endregion Properties

		#region Methods

		private void PaletteHoverColorChanged(object sender, EventArgs e)
		{
			this._hoverColor = this._palette.HoverColor;

			if (this.HoverColorChanged != null)
				this.HoverColorChanged(this, EventArgs.Empty);
		}

		private void PaletteMouseClick(object sender, MouseEventArgs e)
		{
			// The palette raises its own ColorChanged only for a colour different from its last one,
			// so the cell under the mouse is read here and every pick counts.
			ColorInfo cell = this._palette.HoverCell;
			if (cell != null)
				this.SelectColor(cell.Color);
		}

		private void MoreColorClick(object sender, EventArgs e)
		{
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.FullOpen = true;
				dialog.Color = this._currentColor;

				if (dialog.ShowDialog(this.FindForm()) == DialogResult.OK)
					this.SelectColor(dialog.Color);
			}
		}

		private void SelectColor(Color color)
		{
			this.NewColor = color;

			if (this.ColorChanged != null)
				this.ColorChanged(this, EventArgs.Empty);
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			// The palette paints its own background and cannot be transparent.
			this._palette.BackColor = this.BackColor;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			e.Graphics.Clear(this.BackColor);

			Rectangle current = new Rectangle(18, 118, SwatchWidth, SwatchHeight);
			Rectangle next = new Rectangle(current.Right, current.Top, SwatchWidth, SwatchHeight);

			using (SolidBrush brush = new SolidBrush(this._currentColor))
				e.Graphics.FillRectangle(brush, current);

			// An empty new colour is drawn as the window colour, so the swatch reads as blank.
			using (SolidBrush brush = new SolidBrush(this._newColor.IsEmpty ? SystemColors.Window : this._newColor))
				e.Graphics.FillRectangle(brush, next);

			using (Pen pen = new Pen(Color.FromArgb(197, 197, 197)))
				e.Graphics.DrawRectangle(pen, Rectangle.Union(current, next));

			TextRenderer.DrawText(e.Graphics, "현재 / 새 색", this.Font, new Point(next.Right + 6, current.Top + 3), this.ForeColor);
		}

		#endregion Methods
	}
}
