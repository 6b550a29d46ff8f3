using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Dorverix.Drawing;

namespace Dorverix.Windows.Forms.VisualShape
{
    /// <summary>
    /// A rectangle shape of a <see cref="ShapeContainer"/>, drawn rotated by Angle about its
    /// centre: its background, its text, and, while selected, its size and rotate handles.
    /// </summary>
    /// <remarks>
    /// In a document a shape is one element named TagName with the attributes name, x, y, width,
    /// height, angle, fore-color, back-color, font and align; its value (the text by default) is
    /// the element's content.
    /// </remarks>
    public class ShapeBase : IShape
    {
        private const int HandleSize = 6;
        private const int RotateHandleDistance = 20;

        private Point _location;
        private Size _size = new Size(100, 30);
        private float _angle;
        private string _text = string.Empty;
        private Color _foreColor = Color.Black;
        private GraphicsPath _containsPath;

        public ShapeBase()
        {
            TagName = "shape";
            BackColor = Color.Transparent;
            Font = new Font(SkinUtil.DefaultFontName, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            TextAlign = ContentAlignment.MiddleLeft;
            IsWriteValue = true;
            CalulateContainsRectangle();
        }

        /// <summary>
        /// Element name of the shape in a document.
        /// </summary>
        public string TagName { get; protected set; }

        public string Name { get; set; }

        public Point Location
        {
            get { return _location; }
            set
            {
                _location = value;
                CalulateContainsRectangle();
            }
        }

        public Size Size
        {
            get { return _size; }
            set
            {
                _size = value;
                CalulateContainsRectangle();
            }
        }

        public int Width => _size.Width;

        public int Height => _size.Height;

        public float Angle
        {
            get { return _angle; }
            set
            {
                _angle = value;
                CalulateContainsRectangle();
            }
        }

        /// <summary>
        /// The unrotated shape in its container's coordinates.
        /// </summary>
        public Rectangle ClientRectangle => new Rectangle(_location, _size);

        public virtual string Text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        public virtual Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        public Color BackColor { get; set; }

        public Color BackupColor { get; set; }

        public Font Font { get; set; }

        public ContentAlignment TextAlign { get; set; }

        public StringAlignment TextHAlign
        {
            get
            {
                StringAlignment v = StringAlignment.Near, h = StringAlignment.Near;
                ControlPaint.ContentsAlignToStringAlign(TextAlign, ref v, ref h);
                return h;
            }
        }

        public StringAlignment TextVAlign
        {
            get
            {
                StringAlignment v = StringAlignment.Near, h = StringAlignment.Near;
                ControlPaint.ContentsAlignToStringAlign(TextAlign, ref v, ref h);
                return v;
            }
        }

        public bool IsSelected { get; set; }

        /// <summary>
        /// A ghost is the outline that follows the mouse while shapes are dragged.
        /// </summary>
        public bool IsGhost { get; set; }

        /// <summary>
        /// Whether WriteXml writes the shape's value; a shape filled from elsewhere keeps only its
        /// layout in the document.
        /// </summary>
        public bool IsWriteValue { get; set; }

        /// <summary>
        /// The collection holding the shape.
        /// </summary>
        public ShapeCollection Collection { get; internal set; }

        public PointF RotationAxisPoint => new PointF(_location.X + _size.Width / 2f, _location.Y + _size.Height / 2f);

        public double Radians => _angle * Math.PI / 180.0;

        public double ReverseRadians => -Radians;

        public Point AlignLocation => Rectangle.Round(RotatedBounds()).Location;

        public Size AlignSize => Rectangle.Round(RotatedBounds()).Size;

        public Size AlignOffset
        {
            get
            {
                Point align = AlignLocation;
                return new Size(_location.X - align.X, _location.Y - align.Y);
            }
        }

        private RectangleF RotatedBounds()
        {
            using (GraphicsPath path = RotatedPath(ClientRectangle))
            {
                return path.GetBounds();
            }
        }

        private GraphicsPath RotatedPath(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);
            using (Matrix m = new Matrix())
            {
                m.RotateAt(_angle, RotationAxisPoint);
                path.Transform(m);
            }
            return path;
        }

        /// <summary>
        /// Rebuilds the outline used to find the shape under the mouse after it moved, was resized
        /// or was rotated.
        /// </summary>
        public void CalulateContainsRectangle()
        {
            GraphicsPath path = RotatedPath(ClientRectangle);
            GraphicsPath old = _containsPath;
            _containsPath = path;
            if (old != null) old.Dispose();
        }

        /// <summary>
        /// Turns a point about center by the given angle in radians (clockwise on screen).
        /// </summary>
        public static PointF RotateNewPoint(double radians, PointF center, PointF point)
        {
            double cos = Math.Cos(radians), sin = Math.Sin(radians);
            double dx = point.X - center.X, dy = point.Y - center.Y;
            return new PointF((float)(center.X + dx * cos - dy * sin), (float)(center.Y + dx * sin + dy * cos));
        }

        /// <summary>
        /// Tells whether the point is on the shape. On a selected shape the handles come first and
        /// give their size or rotate cursor and handle type; the body gives the move cursor
        /// (SizeAll) and Unknown. Elsewhere the default cursor and Unknown.
        /// </summary>
        public bool Contains(Point point, out Cursor cursor, out ShapeHandleType handleType)
        {
            cursor = Cursors.Default;
            handleType = ShapeHandleType.Unknown;

            if (IsSelected)
            {
                PointF local = RotateNewPoint(ReverseRadians, RotationAxisPoint, point);
                foreach (ShapeHandleType type in HandleTypes)
                {
                    RectangleF handle = HandleBounds(type);
                    handle.Inflate(1, 1);
                    if (handle.Contains(local))
                    {
                        handleType = type;
                        cursor = HandleCursor(type);
                        return true;
                    }
                }
            }

            if (_containsPath != null && _containsPath.IsVisible(point))
            {
                cursor = Cursors.SizeAll;
                return true;
            }
            return false;
        }

        private static readonly ShapeHandleType[] HandleTypes =
        {
            ShapeHandleType.Rotate,
            ShapeHandleType.TopLeft, ShapeHandleType.TopCenter, ShapeHandleType.TopRight,
            ShapeHandleType.MiddleLeft, ShapeHandleType.MiddleRight,
            ShapeHandleType.BottomLeft, ShapeHandleType.BottomCenter, ShapeHandleType.BottomRight
        };

        private static Cursor HandleCursor(ShapeHandleType type)
        {
            switch (type)
            {
                case ShapeHandleType.TopLeft:
                case ShapeHandleType.BottomRight:
                    return Cursors.SizeNWSE;
                case ShapeHandleType.TopRight:
                case ShapeHandleType.BottomLeft:
                    return Cursors.SizeNESW;
                case ShapeHandleType.TopCenter:
                case ShapeHandleType.BottomCenter:
                    return Cursors.SizeNS;
                case ShapeHandleType.MiddleLeft:
                case ShapeHandleType.MiddleRight:
                    return Cursors.SizeWE;
                default:
                    return Cursors.Hand;
            }
        }

        /// <summary>
        /// A handle's square in the unrotated shape's coordinates; the rotate handle sits above the
        /// top edge's centre.
        /// </summary>
        private RectangleF HandleBounds(ShapeHandleType type)
        {
            Rectangle r = ClientRectangle;
            float cx = r.Left + r.Width / 2f, cy = r.Top + r.Height / 2f;
            PointF p;
            switch (type)
            {
                case ShapeHandleType.TopLeft: p = new PointF(r.Left, r.Top); break;
                case ShapeHandleType.TopCenter: p = new PointF(cx, r.Top); break;
                case ShapeHandleType.TopRight: p = new PointF(r.Right, r.Top); break;
                case ShapeHandleType.MiddleLeft: p = new PointF(r.Left, cy); break;
                case ShapeHandleType.MiddleRight: p = new PointF(r.Right, cy); break;
                case ShapeHandleType.BottomLeft: p = new PointF(r.Left, r.Bottom); break;
                case ShapeHandleType.BottomCenter: p = new PointF(cx, r.Bottom); break;
                case ShapeHandleType.BottomRight: p = new PointF(r.Right, r.Bottom); break;
                default: p = new PointF(cx, r.Top - RotateHandleDistance); break;
            }
            return new RectangleF(p.X - HandleSize / 2f, p.Y - HandleSize / 2f, HandleSize, HandleSize);
        }

        /// <summary>
        /// Paints the shape rotated about its centre; a ghost is painted as a dashed outline.
        /// </summary>
        public void PaintShape(PaintEventArgs e)
        {
            GraphicsState state = e.Graphics.Save();
            try
            {
                Rotate(e.Graphics);
                if (IsGhost)
                {
                    using (Pen pen = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
                    {
                        e.Graphics.DrawRectangle(pen, ClientRectangle);
                    }
                    return;
                }
                PaintBackground(e);
                PaintText(e);
            }
            finally
            {
                e.Graphics.Restore(state);
            }
        }

        private void Rotate(Graphics g)
        {
            PointF center = RotationAxisPoint;
            g.TranslateTransform(center.X, center.Y);
            g.RotateTransform(_angle);
            g.TranslateTransform(-center.X, -center.Y);
        }

        protected virtual void PaintBackground(PaintEventArgs e)
        {
            if (BackColor.A == 0) return;
            using (SolidBrush brush = new SolidBrush(BackColor))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }

        protected virtual void PaintText(PaintEventArgs e)
        {
            string text = Text;
            if (string.IsNullOrEmpty(text) || Font == null) return;
            using (StringFormat sf = new StringFormat { Alignment = TextHAlign, LineAlignment = TextVAlign })
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                e.Graphics.DrawString(text, Font, brush, ClientRectangle, sf);
            }
        }

        /// <summary>
        /// Paints the selection frame, the size handles and the rotate handle.
        /// </summary>
        public void PaintHandle(PaintEventArgs e)
        {
            GraphicsState state = e.Graphics.Save();
            try
            {
                Rotate(e.Graphics);
                Rectangle r = ClientRectangle;
                using (Pen frame = new Pen(Color.FromArgb(61, 161, 230)) { DashStyle = DashStyle.Dot })
                {
                    e.Graphics.DrawRectangle(frame, r);
                    e.Graphics.DrawLine(frame, r.Left + r.Width / 2f, r.Top, r.Left + r.Width / 2f, r.Top - RotateHandleDistance);
                }
                foreach (ShapeHandleType type in HandleTypes)
                {
                    RectangleF handle = HandleBounds(type);
                    if (type == ShapeHandleType.Rotate)
                    {
                        e.Graphics.FillEllipse(Brushes.White, handle);
                        e.Graphics.DrawEllipse(Pens.Black, handle);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(Brushes.White, handle);
                        e.Graphics.DrawRectangle(Pens.Black, handle.X, handle.Y, handle.Width, handle.Height);
                    }
                }
            }
            finally
            {
                e.Graphics.Restore(state);
            }
        }

        /// <summary>
        /// A copy of the shape that belongs to no collection.
        /// </summary>
        public object Clone()
        {
            ShapeBase clone = (ShapeBase)MemberwiseClone();
            clone.Collection = null;
            clone._containsPath = null;
            clone.CalulateContainsRectangle();
            return clone;
        }

        #region Document

        /// <summary>
        /// Reads the shape from its element and leaves the reader on the node after it.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            Name = reader.GetAttribute("name");
            _location = new Point(ReadInt(reader, "x", _location.X), ReadInt(reader, "y", _location.Y));
            _size = new Size(ReadInt(reader, "width", _size.Width), ReadInt(reader, "height", _size.Height));
            float angle;
            if (float.TryParse(reader.GetAttribute("angle"), NumberStyles.Float, CultureInfo.InvariantCulture, out angle)) _angle = angle;

            string value = reader.GetAttribute("fore-color");
            if (!string.IsNullOrEmpty(value)) ForeColor = ColorFromHexString(value);
            value = reader.GetAttribute("back-color");
            if (!string.IsNullOrEmpty(value)) BackColor = ColorFromHexString(value);
            value = reader.GetAttribute("font");
            if (!string.IsNullOrEmpty(value)) Font = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(value);
            ContentAlignment align;
            if (Enum.TryParse(reader.GetAttribute("align"), out align)) TextAlign = align;

            CustomReadAttribute(reader);
            ReadXmlValue(reader);
            CalulateContainsRectangle();
        }

        private static int ReadInt(XmlReader reader, string name, int defaultValue)
        {
            int value;
            return int.TryParse(reader.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TagName);
            if (!string.IsNullOrEmpty(Name)) writer.WriteAttributeString("name", Name);
            writer.WriteAttributeString("x", _location.X.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("y", _location.Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("width", _size.Width.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("height", _size.Height.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("angle", _angle.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("fore-color", ColorToHexString(_foreColor));
            writer.WriteAttributeString("back-color", ColorToHexString(BackColor));
            if (Font != null) writer.WriteAttributeString("font", TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(Font));
            writer.WriteAttributeString("align", TextAlign.ToString());
            CustomWriteAttribute(writer);
            if (IsWriteValue) WriteXmlValue(writer);
            writer.WriteEndElement();
        }

        protected virtual void CustomReadAttribute(XmlReader reader)
        {
        }

        protected virtual void CustomWriteAttribute(XmlWriter writer)
        {
        }

        /// <summary>
        /// Reads the element's content as the shape's text and moves past the element.
        /// </summary>
        protected virtual void ReadXmlValue(XmlReader reader)
        {
            _text = reader.ReadElementContentAsString();
        }

        /// <summary>
        /// Writes the shape's own text (not a hint shown in its place).
        /// </summary>
        protected virtual void WriteXmlValue(XmlWriter writer)
        {
            writer.WriteString(_text);
        }

        public static string ColorToHexString(Color color)
        {
            return ColorUtil.ColorToHexString(color);
        }

        /// <summary>
        /// Reads "AARRGGBB" text; empty text gives Color.Empty.
        /// </summary>
        public static Color ColorFromHexString(string value)
        {
            if (string.IsNullOrEmpty(value)) return Color.Empty;
            return ColorUtil.ColorFromHexString(value);
        }

        public static string ImageToBase64String(Image image, ImageFormat format)
        {
            return ImageToBase64String(image, format, Base64FormattingOptions.InsertLineBreaks);
        }

        /// <summary>
        /// The image encoded in the given format as base64 text; empty for no image.
        /// </summary>
        public static string ImageToBase64String(Image image, ImageFormat format, Base64FormattingOptions options)
        {
            if (image == null) return string.Empty;
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, format);
                return Convert.ToBase64String(stream.ToArray(), options);
            }
        }

        /// <summary>
        /// Decodes the base64 content of the reader's current element into a bitmap and moves past
        /// the element. Null when the element is empty.
        /// </summary>
        public static Bitmap Base64StringToBitmap(XmlReader reader)
        {
            string data = reader.ReadElementContentAsString();
            if (string.IsNullOrWhiteSpace(data)) return null;
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(data)))
            using (Bitmap image = new Bitmap(stream))
            {
                return new Bitmap(image);
            }
        }

        #endregion
    }
}
