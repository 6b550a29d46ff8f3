/*
 * A fixed-size color picker strip draws four swatches: transparent, a palette bitmap, white and
 * black. Mouse movement and clicks are hit-tested against the same rectangle table used for
 * painting. The color under the pointer is published through HoverColor and HoverColorChanged, and
 * a clicked color through Color and ColorChanged. Both properties can only be set from mouse
 * input.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.Properties;

namespace Dorverix.Windows.Forms
{
    public class ColorPalette : SkinControlBase
    {
        private const int _Width = 223;
        private const int _Height = 17;

        private const int COR_TRANSPARENT = 0;
        private const int COR_PALLET = 1;
        private const int COR_WHITE = 2;
        private const int COR_BLACK = 3;

        /// <summary>
        /// Indexed by the COR_ constants, so order matters to both hit-testing and painting. The
        /// palette starts at x 17, and the white and black halves share x 207, split at y 9.
        /// </summary>
        private Rectangle[] _areas = new Rectangle[]
        {
            new Rectangle(1, 1, 15, 15)                 , 
            new Rectangle(1 + (1 + 15)    , 1, 189, 15) , 
            new Rectangle(1 + (1 + 15 + 189 + 1) , 1, 15, 8)  , 
            new Rectangle(1 + (1 + 15 + 189 + 1), 9, 15, 7)   , 
        };

        public event EventHandler HoverColorChanged;
        public event EventHandler ColorChanged;

        private Color _hoverColor;
        public Color HoverColor
        {
            get { return _hoverColor; }
            // The event fires only when the value actually differs, so moving within one solid
            // swatch raises it once.
            private set 
            {
                if (!object.Equals(_hoverColor, value))
                {
                    _hoverColor = value;
                    if (HoverColorChanged != null)
                    {
                        HoverColorChanged(this, System.EventArgs.Empty);
                    }
                }
            }
        }

        private Color _color;
        public Color Color
        {
            get { return _color; }
            private set
            {
                if (!object.Equals(_color, value))
                {
                    _color = value;
                    if (ColorChanged != null)
                    {
                        ColorChanged(this, System.EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Hides the base Size only when accessed through a ColorPalette reference, and assignments
        /// through it are discarded.
        /// </summary>
        public new Size Size
        {
            get { return new Size(_Width, _Height); }
            set { }
        }

        Bitmap _bmpPalette;
        public ColorPalette()
        {
            // Calls the base directly, bypassing this class's own override of SetClientSizeCore.
            base.SetClientSizeCore(_Width, _Height);
            _bmpPalette = Resources.ColorPalette;
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Color color;
            // Points in the one-pixel gaps or border return false, so the previous hover color is
            // kept rather than cleared.
            bool ok = GetColorAtPoint(e.Location, out color);
            if (ok)
            {
                HoverColor = color;
            }
        }

        protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Color color;
            bool ok = GetColorAtPoint(e.Location, out color);
            if (ok)
            {
                Color = color;
            }
        }

        /// <summary>
        /// Returns true for the first area containing the point. Rectangle.Contains excludes the
        /// right and bottom edges, so x 16 falls between the transparent and palette areas.
        /// </summary>
        private bool GetColorAtPoint(Point point, out Color color)
        {
            bool result = false;
            color = Color.Empty;
            for (int i = 0; i < _areas.Length; i++)
            {
                Rectangle area = _areas[i];
                if (area.Contains(point))
                {
                    int x, y;
                    switch (i)
                    {
                        case COR_TRANSPARENT:
                            color = Color.Transparent;
                            break;
                        // The point is made relative to the area, matching the bitmap region
                        // painted there. For example, a point at (50, 5) reads bitmap pixel (33,
                        // 4). Without a bitmap, the result is still true with Color.Empty.
                        case COR_PALLET:
                            if (_bmpPalette != null)
                            {
                                x = point.X - area.X;
                                y = point.Y - area.Y;
                                color = _bmpPalette.GetPixel(x, y);
                            }
                            break;
                        case COR_WHITE:
                            color = Color.White;
                            break;
                        case COR_BLACK:
                            color = Color.Black;
                            break;
                    }
                    result = true;
                    break;
                }
            }
            return result;
        }

        protected override void OnPaintCanvas(System.Windows.Forms.PaintEventArgs e)
        {
            int i;
            Rectangle r;
            for (i = 0; i < _areas.Length; i++)
            {
                r = _areas[i];
                switch (i)
                {
                    case COR_TRANSPARENT:
                        // The transparent swatch is shown as white crossed by a red diagonal from
                        // bottom-left to top-right.
                        e.Graphics.FillRectangle(new SolidBrush(Color.White), r);
                        e.Graphics.DrawLine(new Pen(Color.Red, 2), new Point(r.X, r.Bottom - 1), new Point(r.Right - 1, r.Y));
                        break;
                    case COR_PALLET:
                        if (_bmpPalette != null)
                        {
                            // Only the bitmap's top-left 189 by 15 pixels are drawn, which keeps
                            // pixel lookups aligned with what is shown.
                            e.Graphics.DrawImage(_bmpPalette, r, new Rectangle(0, 0, r.Width, r.Height), GraphicsUnit.Pixel);
                        }
                        break;
                    case COR_WHITE:
                        e.Graphics.FillRectangle(new SolidBrush(Color.White), r);
                        break;
                    case COR_BLACK:
                        e.Graphics.FillRectangle(new SolidBrush(Color.Black), r);
                        break;
                    default:
                        continue;
                }
            }
            // Drawn after the swatches so the outline sits on top. The -1 keeps the right and
            // bottom edges inside the client area.
            Rectangle rectangle = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            e.Graphics.DrawRectangle(new Pen(Color.Black), rectangle);
        }

        /// <summary>
        /// Ignores the requested size and substitutes fixed values, so layout cannot resize the
        /// control.
        /// </summary>
        protected override void SetClientSizeCore(int x, int y)
        {
            x = 233;
            y = _Height;
            base.SetClientSizeCore(x, y);
        }
    }
}
