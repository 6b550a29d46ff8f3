/*
 * A fixed 187 × 17 control draws a palette bitmap inside a one-pixel black border and reads colors
 * from the pixels under the mouse. Mouse moves update HoverColor and clicks update Color; each
 * raises its changed event only when the value differs. DefaultSize, the minimum and maximum
 * sizes, a Size that ignores assignment and SetClientSizeCore all keep the size at the constants.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// 색 선택기입니다.
    /// </summary>
    public sealed class ColorPalettePicker : SkinControlBase
    {
        #region 내부 변수
        /// <summary>
        /// These constants fix every size the control reports or accepts.
        /// </summary>
        private const int _Width = 187;
        private const int _Height = 17;

        #endregion

        #region 이벤트

        /// <summary>
        /// HoverColor가 변경되었을 때 발생하는 이벤트입니다.
        /// </summary>
        public event EventHandler HoverColorChanged;
        
        public event EventHandler ColorChanged;
        #endregion
        /// <summary>
        /// 색 선택기의 인스턴스를 초기화합니다.
        /// </summary>
        public ColorPalettePicker()
        {
            this._bmpPalette = Dorverix.Properties.Resources.ColorPalette;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Color color;
            // Points on the border or outside it return false and leave HoverColor as it was.
            bool r = GetColorAtPoint(e.Location, out color);
            if (r)
            {
                this.HoverColor = color;
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Color color;
            bool r = GetColorAtPoint(e.Location, out color);
            if (r)
            {
                this.Color = color;
            }
        }

        /// <summary>
        /// 특정 좌표의 색을 가져옵니다.
        /// </summary>
        /// <param name="point"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        private bool GetColorAtPoint(Point point, out Color color)
        {
            bool isSuccess = false;
            color = Color.Empty;

            // The 1-pixel inset skips the border drawn in OnPaintCanvas, so point (1, 1) reads
            // bitmap pixel (0, 0).
            Rectangle rect = this.ClientRectangle;
            rect.Y = rect.Y + 1;
            rect.X = rect.X + 1;
            rect.Width = rect.Width - 2;
            rect.Height = rect.Height - 2;

            if (rect.Contains(point))
            {
                // Example: point (10, 5) reads pixel (9, 4); at the fixed size x stays within
                // 0–184 and y within 0–14.
                int x = (point.X - rect.X);
                int y = (point.Y - rect.Y);
                color = this._bmpPalette.GetPixel(x, y);
                isSuccess = true;
            }
            return isSuccess;
        }

        #region OnPaint

        protected override void OnPaintCanvas(PaintEventArgs e)
        {
            if (_bmpPalette != null)
            {
                var r = this.ClientRectangle;
                r.Y = r.Y + 1;
                r.X = r.X + 1;
                r.Width = r.Width - 2;
                r.Height = r.Height - 2;
                // Source and destination are the same size, so the bitmap is drawn 1:1, which
                // keeps what is seen in line with GetPixel.
                e.Graphics.DrawImage(this._bmpPalette, r, new Rectangle(0, 0, r.Width, r.Height), GraphicsUnit.Pixel);
            }
            // The width and height are reduced by one because DrawRectangle includes the right and
            // bottom edge pixels.
            var border = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            e.Graphics.DrawRectangle(new Pen(Color.Black), border);
        }
        
#endregion
        #region Publish

        protected override Size DefaultSize
        {
            get { return new Size(_Width, _Height); }
        }

        protected override Size DefaultMaximumSize
        {
            get { return new Size(_Width, _Height); }
        }

        protected override Size DefaultMinimumSize
        {
            get { return new Size(_Width, _Height); }
        }

        System.Drawing.Color _hoverColor = Color.Empty;
        System.Drawing.Color _color = Color.Empty;
        Bitmap _bmpPalette = null;
            
        /// <summary>
        /// 색 선택기의 선택된 색이 마우스 오버중인 색상을 가져옵니다.
        /// </summary>
        public Color HoverColor
        {
            get { return _hoverColor; }
            private set
            {
                // Moving within one color fires no repeated events.
                if (!_hoverColor.Equals(value))
                {
                    _hoverColor = value;
                    if (this.HoverColorChanged != null)
                    {
                        this.HoverColorChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// 색 선택기의 선택된 색을 가져옵니다.
        /// </summary>
        public Color Color
        {
            get { return _color; }
            private set
            {
                if (!_color.Equals(value))
                {
                    _color = value;
                    if (this.ColorChanged != null)
                    {
                        this.ColorChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Hides Control.Size; assigned values are discarded.
        /// </summary>
        new public Size Size
        {
            get { return new Size(_Width, _Height); }
            set { }
        }

        protected override void SetClientSizeCore(int x, int y)
        {
            // Any requested client size is replaced by the constants.
            x = _Width;
            y = _Height;
            base.SetClientSizeCore(x, y);
        }
        #endregion
    }
}
