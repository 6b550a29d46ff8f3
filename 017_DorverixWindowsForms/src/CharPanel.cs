/*
 * Shows a grid of special characters whose glyphs are cut from one horizontal strip bitmap, every
 * glyph being CharWidth pixels wide. Calculate derives how many cells fit from the client size
 * minus Padding, with each cell the glyph plus CharPaddnig plus CharMargin. HitTest turns a point
 * into a linear index, row × columns + column, which clicks, double-clicks and keys store in
 * SelectedIndex; the setter repaints. A second click on the selected cell, or a double-click,
 * raises CharSelected. SelectedChar reads the index from the built-in array first and then from
 * CustomChars, and painting goes through SkinControlBase's buffered OnPaintCanvas.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// 특수문자 패널입니다.
    /// </summary>
    public sealed class CharPanel : SkinControl
    {
        #region 내부 변수

        /// <summary>
        /// 사용될 특수문자 배열을 정의합니다.
        /// </summary>
        private char[] _chars = new char[] {
            '★', '☆', '☎', '☏', '☞', '☜', '※',
            '♥', '♡', '♣', '♧', '♠', '♤', '♨', '♩', '♪', '♬',
            '■', '□', '▣', '▤', '▦', '▨', '▩', '▒',
            '▲', '△', '▼', '▽', '▶', '▷', '◀', '◁',
            '◇', '◆', '◈', '●', '○', '◎', '⊙', '◐', '◑',
            '←', '→', '↔', '↑', '↓', '↕', '§', '㉿', '㈜', '「', '」', '『', '』',
            '±', '≠', '∞', '∴', '∵', '℃', '℉', '￥', '€'
        };

        /// <summary>
        /// Margin is the spacing between cells and padding the space around a glyph inside its
        /// cell; both are added to the cell pitch that Calculate, HitTest and OnPaintCanvas each
        /// compute in the same way.
        /// </summary>
        private Padding _charMargin       = Padding.Empty;
        private Padding _charPadding      = Padding.Empty;
        /// <summary>
        /// -1 means nothing is selected; HitTest also returns -1 on a miss, so a click outside the
        /// grid clears the selection.
        /// </summary>
        private int     _selectedIndex    = -1;
        #endregion

        /// <summary>
        /// 특수문자 패널의 인스턴스를 초기화합니다.
        /// </summary>
        public CharPanel()
        {
            // A selectable control can take focus, which OnKeyDown needs in order to get arrow and
            // Home/End keys.
            this.SetStyle(ControlStyles.Selectable, true);
            // The glyph size has to be known before Calculate divides by it; _customChars is still
            // null at this point, and CharCount counts that as zero.
            this.LoadDefaultCharImage();
            _customChars = new System.Collections.Generic.List<char>();
            this.Calculate();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The bitmap is disposed here whether it came from LoadDefaultCharImage or from
            // CharImage, so an image handed to the panel belongs to it afterwards.
            if (_bmpChars != null)
            {
                _bmpChars.Dispose();
                _bmpChars = null;
            }
        }

        /// <summary>
        /// 기본 특수문자 이미지를 불러옵니다.
        /// </summary>
        public void LoadDefaultCharImage()
        {
            // The previous strip is released before the default resource replaces it, as the
            // CharImage setter also does.
            if (_bmpChars != null)
            {
                _bmpChars.Dispose();
                _bmpChars = null;
            }
            _bmpChars = Dorverix.Properties.Resources.special_chars;
            this.CalculateCharSize();
        }

        /// <summary>
        /// 특수문자 이미지의 한 글자 크기를 계산합니다.
        /// </summary>
        private void CalculateCharSize()
        {
            // The strip holds one glyph per built-in character, so with 64 entries a
            // 1024-pixel-wide image gives 16-pixel glyphs; integer division drops any leftover
            // pixels.
            this.CharWidth = _bmpChars.Width / _chars.Length;
            this.CharHeight = _bmpChars.Height;
        }

        /// <summary>
        /// 특수문자 배열을 계산합니다.
        /// </summary>
        private void Calculate()
        {
            // Example: Width 200 with no Padding, CharWidth 16, CharPaddnig 2 per side and
            // CharMargin 1 per side gives tw = 16 + 4 + 2 = 22.
            int w = this.Width - this.Padding.Horizontal;
            int h = this.Height - this.Padding.Vertical;

            int tw = this.CharWidth + this.CharPaddnig.Horizontal + this.CharMargin.Horizontal;
            int th = this.CharHeight + this.CharPaddnig.Vertical + this.CharMargin.Vertical;

            // One margin is added back because the last cell needs no trailing gap: (200 + 2) / 22
            // = 9 columns, since 9 × 22 − 2 = 196 fits in 200.
            int col = ((w + CharMargin.Horizontal) / tw);
            int row = ((h + CharMargin.Vertical) / th);

            // The column count drives hit testing, key navigation and painting; the row count is
            // only stored here.
            _rowCount = row;
            _columnCount = col;
        }

        /// <summary>
        /// 특수문자 패널 상의 위치로부터 index를 구하는 메서드입니다.
        /// </summary>
        /// <param name="location"></param>
        /// <returns>-1은 실패</returns>
        private int HitTest(Point location)
        {
            int index = -1;
            int tw = this.CharWidth + this.CharPaddnig.Horizontal + this.CharMargin.Horizontal;
            int th = this.CharHeight + this.CharPaddnig.Vertical + this.CharMargin.Vertical;

            int _x = location.X - this.Padding.Left;
            int _y = location.Y - this.Padding.Top;

            // Example: Padding.Left 3, tw 22 and X 50 give _x 47 and column 2; on row 1 with 9
            // columns the index is 1 × 9 + 2 = 11.
            int _cIndex = _x / tw;
            int _rIndex = _y / th;

            // Negative offsets, columns past the last column of a row, and indexes at or past
            // CharCount are rejected.
            index = _rIndex * _columnCount + _cIndex;

            if (_x < 0 || _y < 0 || _cIndex >= _columnCount || index >= CharCount)
            {
                return -1;
            }
            else
            {
                return index;
            }
        }

        #region Event

        /// <summary>
        /// 특수문자 패널에서 특수문자를 클릭하여 선택했을때 발생하는 이벤트 입니다.
        /// </summary>
        public event EventHandler CharSelected;

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Only the left button selects; other buttons still reach the base handler first.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            int index = this.HitTest(e.Location);

            // The first click on a cell only selects it; clicking the already selected cell raises
            // CharSelected.
            if (index != -1 && this.SelectedIndex == index)
            {
                if (this.SelectedIndex != -1 && CharSelected != null)
                {
                    this.CharSelected(this, EventArgs.Empty);
                }
            }
            else
            {
                // This branch also runs for a miss (-1), which clears the selection.
                this.SelectedIndex = index;
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            int index = this.HitTest(e.Location);
            // A double-click selects and raises the event in one step, even if the cell was not
            // selected before.
            this.SelectedIndex = index;
            if (this.SelectedIndex != -1 && CharSelected != null)
            {
                this.CharSelected(this, EventArgs.Empty);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            int index   = this.SelectedIndex;
            // count is the last valid index, and col is the stride for moving one row up or down.
            int count   = CharCount - 1;
            int col     = _columnCount;

            switch (e.KeyCode)
            {
                case Keys.Left:
                    // From -1 (no selection) Left leaves the index at -1, while Right moves it to
                    // 0.
                    if (index > 0) { index--; }
                    break;

                case Keys.Right:
                    if (index < count) { index++; }
                    break;

                case Keys.Up:
                    // A move that would land at or before the first cell clamps to index 0.
                    if((index - col) > 0)
                    {
                        index -= col;
                    }
                    else
                    {
                        index = 0;
                    }
                    break;

                case Keys.Down:
                    // A move that would reach or pass the last index clamps to count.
                    if((index + col) < count)
                    {
                        index += col;
                    }
                    else
                    {
                        index = count;
                    }
                    break;

                case Keys.Home:
                    // Goes back to the first cell of the row: 12 with 9 columns gives 12 − 3 = 9;
                    // from -1, C# gives -1 % 9 = -1, so the index becomes 0.
                    if (col > 0) { index -= index % col; }
                    break;

                case Keys.End:
                    // Goes to the last cell of the row: 12 becomes 12 + 8 − 3 = 17, then it is
                    // clamped to the last index in a short final row.
                    if (col > 0) { index += col - 1 - (index % col); }
                    if (index > count) { index = count; }
                    break;

                // D5 jumps to the first character, D3 to the last, and D4 leaves the index
                // unchanged.
                case Keys.D5:
                    index = 0;
                    break;

                case Keys.D3:
                    index = count;
                    break;

                case Keys.D4:
                    break;
            }
            // It is assigned once after the switch; the setter repaints only when the value
            // changed, so keys that do nothing cause no redraw.
            this.SelectedIndex = index;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The column count depends on the client size, so it is rebuilt after every resize.
            this.Calculate();
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            this.Calculate();
        }

        protected override void OnPaintCanvas(PaintEventArgs e)
        {
            e.Graphics.Clear(this.BackColor);
            // Zero columns means not even one cell fits; returning here also avoids the modulo and
            // division by zero below.
            if (_columnCount == 0)
            {
                return;
            }
            int x, y, tw, th, w, h;
            x = this.Padding.Left;
            y = this.Padding.Top;
            tw = this.CharMargin.Horizontal;
            th = this.CharMargin.Vertical;
            w = this.CharPaddnig.Horizontal;
            h = this.CharPaddnig.Vertical;

            int _tx = 0;
            int _ty = 0;
            int _col = 0;
            int _row = 0;

            for (int i = 0; i < this.CharCount; i++)
            {
                // _row holds the horizontal position (i % columns) and _col the vertical one; for
                // i = 11 with 9 columns, _row is 2 and _col is 1.
                _row = i % _columnCount;
                _col = i / _columnCount;
                _tx = x + (_row) * (this.CharWidth + tw + w);
                _ty = y + (_col) * (this.CharHeight + th + h);

#region DrawFocusedRect
                if (i == this._selectedIndex)
                {
                    // The grey frame is drawn one pixel outside the padded cell area of the
                    // selected index.
                    e.Graphics.DrawRectangle(new Pen(Color.FromArgb(135, 135, 135)), new Rectangle(_tx - 1, _ty - 1, CharWidth + w + 1, CharHeight + h + 1));
                }
#endregion

                // The source is the glyph at offset i × CharWidth in the strip, drawn unscaled
                // inside the cell's padding.
                e.Graphics.DrawImage(this._bmpChars,
                    new RectangleF(_tx + this.CharPaddnig.Left, _ty + this.CharPaddnig.Top, this.CharWidth, this.CharHeight),
                    new RectangleF(i*this.CharWidth, 0, this.CharWidth, this.CharHeight),
                    GraphicsUnit.Pixel);
            }
        }
        #endregion

        #region Publish

        Bitmap _bmpChars            = null;
        List<char> _customChars     = null;
        Int32 _columnCount          = 0;
        Int32 _rowCount             = 0;

        /// <summary>
        /// Char간 Margin을 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(typeof(Padding), "0,0,0,0")]
        [Description("Char간 Margin을 가져오거나 설정합니다.")]
        public Padding CharMargin
        {
            get { return _charMargin; }
            set
            {
                // The grid is rebuilt and repainted only when the value actually changes.
                if (_charMargin != value)
                {
                    _charMargin = value;
                    this.Calculate();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Char의 여백을 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(typeof(Padding), "0,0,0,0")]
        [Description("Char의 여백을 가져오거나 설정합니다.")]
        public Padding CharPaddnig
        {
            get { return _charPadding; }
            set
            {
                if (_charPadding != value)
                {
                    _charPadding = value;
                    this.Calculate();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 사용자 추가 Char를 가져옵니다.
        /// </summary>
        [Description("사용자 추가 Char를 가져옵니다.")]
        public List<char> CustomChars
        {
            // The live list is returned; CharCount and SelectedChar read it directly.
            get { return _customChars; }
        }

        /// <summary>
        /// Char 개수를 가져옵니다.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32 CharCount
        {
            // Custom characters follow the built-in ones, so their indexes start at _chars.Length.
            get { return _chars.Length + (_customChars == null ? 0 : _customChars.Count); }
        }

        /// <summary>
        /// 특수문자 패널에서 선택된 index를 가져오거나 설정합니다.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32 SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                // This setter raises no event; CharSelected comes only from mouse handling.
                if (_selectedIndex != value)
                {
                    _selectedIndex = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 특수문자 패널에서 선택된 char를 가져옵니다.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Char SelectedChar
        {
            get
            {
                if (this.SelectedIndex < 0)
                {
                    // '\0' stands for no selection.
                    return '\0';
                }
                // Indexes past the built-in array point into the custom character list.
                if (this.SelectedIndex >= _chars.Length)
                {
                    return _customChars[this.SelectedIndex - _chars.Length];
                }
                return _chars[this.SelectedIndex];
            }
        }

        /// <summary>
        /// 특수문자 이미지의 한 글자 Width값을 가져옵니다.
        /// </summary>
        public Int32 CharWidth
        {
            // Set only by CalculateCharSize, from the current strip bitmap.
            get;
            private set;
        }

        /// <summary>
        /// 특수문자 이미지의 한 글자 Height값을 가져옵니다.
        /// </summary>
        public Int32 CharHeight
        {
            get;
            private set;
        }

        /// <summary>
        /// 특수문자 이미지를 가져오거나 설정합니다.
        /// </summary>
        public Bitmap CharImage
        {
            get { return _bmpChars; }
            set
            {
                // The old bitmap is disposed even when the new value is the same instance or null.
                if (_bmpChars != null)
                {
                    _bmpChars.Dispose();
                    _bmpChars = null;
                }
                _bmpChars = value;

                // With null, CharWidth, CharHeight and the grid keep their old values.
                if (value == null)
                {
                    return;
                }
                this.CalculateCharSize();
                this.Calculate();
            }
        }
        #endregion
    }
}
