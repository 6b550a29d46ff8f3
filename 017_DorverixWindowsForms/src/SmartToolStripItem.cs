/*
 * Models a tool strip item as a plain object rather than a Control. It holds layout values
 * (location, size, padding, margin), appearance (images, colors, font, border, text) and state
 * such as index, enabled and visible, plus a reference to its owning SmartToolStrip set through
 * SetParent. Most setters compare the new value with the stored one and act only when it differs.
 * Location and Size then raise their public change events, while Padding, Margin and the image
 * properties call virtual hooks that subclasses can override. Click and DoubleClick are raised
 * through protected internal methods, so other code in the assembly can fire them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

using Dorverix.Windows.Forms.Skin;

namespace Dorverix.Windows.Forms
{
    public class SmartToolStripItem
    {
        private SmartToolStrip _parent;
        /// <summary>
        /// Starts at 20 by 20, so before any assignment Bounds reads (0, 0, 20, 20).
        /// </summary>
        private Size _size = new Size(20, 20);
        private Point _location;
        private Padding _padding = new Padding(0);
        private Padding _margin = new Padding(0);

        private Image _backImage = null;
        private ImageLayout _backImageLayout; 
        private Image _img = null;
        private ContentAlignment _imgAlign;
        private Color _foreColor;
        private Color _backColor;
        private Font _font;
        private SkinBorder _border;

        private string _name;
        private string _text;
        /// <summary>
        /// Text alignment defaults to MiddleLeft; the other enum fields keep their zero value until
        /// set.
        /// </summary>
        private ContentAlignment _textAlign = ContentAlignment.MiddleLeft;

        private ToolStripItemAlignment _alignment;
        private object _tag;
        private int _idx;
        /// <summary>
        /// _enabled and _visible have no initializer and the constructor sets neither, so a new
        /// item reports Enabled and Visible as false.
        /// </summary>
        private bool _enabled;
        private bool _visible;
        private TextImageRelation _textImageRelation;
        private bool _spring;

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler EnabledChanged;
        public event EventHandler ForeColorChanged;
        public event EventHandler LocationChanged;
        public event EventHandler SizeChanged;
        public event EventHandler TextChanged;
        public event EventHandler VisibleChanged; 

        public SmartToolStripItem()
        {
        }
        protected internal void ReDraw()
        {
        }
        protected internal void OnPaint(PaintEventArgs e)
        {
            
        }
        protected internal void OnPaintBackground(PaintEventArgs e)
        {
           
        }
        protected internal void OnPaintBorder(PaintEventArgs e)
        {
            
        } 
        /// <summary>
        /// Records the owning strip; being internal, only code in this assembly can attach an item
        /// to a strip.
        /// </summary>
        internal void SetParent(SmartToolStrip parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Protected internal and virtual, so assembly code can raise Click and subclasses can add
        /// behavior; an override must call the base to keep subscribers notified. The null check
        /// covers the case of no subscribers, where the delegate field is null.
        /// </summary>
        protected internal virtual void OnClick(EventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }
        protected internal virtual void OnDoubleClick(EventArgs e)
        {
            if (DoubleClick != null)
            {
                DoubleClick(this, e);
            }
        }
        /// <summary>
        /// The change raisers below are protected virtual, so only subclasses can call them; the
        /// Location and Size setters are the only callers shown.
        /// </summary>
        protected virtual void OnEnabledChanged(EventArgs e)
        {
            if (EnabledChanged != null)
            {
                EnabledChanged(this, e);
            }
        }
        protected virtual void OnForeColorChanged(EventArgs e)
        {
            if (ForeColorChanged != null)
            {
                ForeColorChanged(this, e);
            }
        }
        protected virtual void OnLocationChanged(EventArgs e)
        {
            if (LocationChanged != null)
            {
                LocationChanged(this, e);
            }
        }
        protected virtual void OnSizeChanged(EventArgs e)
        {
            if (SizeChanged != null)
            {
                SizeChanged(this, e);
            }
        }
        protected virtual void OnTextChanged(EventArgs e)
        {
            if (TextChanged != null)
            {
                TextChanged(this, e); 
            }
        }
        protected virtual void OnVisibleChanged(EventArgs e)
        {
            if (VisibleChanged != null)
            {
                VisibleChanged(this, e);
            }
        }
        /// <summary>
        /// This and the following hooks have no public event behind them. A subclass overrides them
        /// to react when the matching property setter stores a new value.
        /// </summary>
        protected virtual void OnPaddingChanged(EventArgs e)
        {

        }
        protected virtual void OnMarginChanged(EventArgs e)
        {

        }
        protected virtual void OnBackgroundImageChanged(EventArgs e)
        {

        }
        protected virtual void OnBackgroundImageLayoutChanged(EventArgs e)
        {

        }
        protected virtual void OnImageChanged(EventArgs e)
        {

        }
        protected virtual void OnImageAlignChanged(EventArgs e)
        {

        }

        public Point Location
        {
            get
            {
                return _location;
            }
            // The setter is protected, so only subclasses can move an item. Comparing X and Y
            // means assigning the current point raises no LocationChanged.
            protected set
            {
                if (_location.X != value.X || _location.Y != value.Y)
                {
                    _location = value;
                    OnLocationChanged(EventArgs.Empty);
                }
            }
        }
        public virtual Size Size
        {
            get
            {
                return _size;
            }
            // Comparing width and height means setting 20x20 on a 20x20 item raises no
            // SizeChanged, while 20x24 raises it once.
            set
            {
                if (_size.Width != value.Width || _size.Height != value.Height)
                {
                    _size = value;
                    OnSizeChanged(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Built fresh on each read from the stored location and size; location (10, 5) with size
        /// 20x20 yields the rectangle (10, 5, 20, 20).
        /// </summary>
        public virtual Rectangle Bounds
        {
            get
            {
                return new Rectangle(_location, _size);
            }
        }
        public int Width
        {
            get
            {
                return _size.Width;
            }
        }
        public int Height
        {
            get
            {
                return _size.Height;
            }
        }
        public virtual Padding Padding
        {
            get
            {
                return _padding;
            }
            set
            {
                // Compares all four sides, so changing only Bottom from 0 to 2 still stores the
                // value and calls OnPaddingChanged.
                if (_padding.Top != value.Top || _padding.Right != value.Right || _padding.Bottom != value.Bottom || _padding.Left != value.Left)
                {
                    _padding = value;
                    OnPaddingChanged(EventArgs.Empty);
                }
            }
        }
        public virtual Padding Margin
        {
            get
            {
                return _margin;
            }
            set
            {
                if (_margin.Top != value.Top || _margin.Right != value.Right || _margin.Bottom != value.Bottom || _margin.Left != value.Left)
                {
                    _margin = value;
                    OnMarginChanged(EventArgs.Empty);
                }
            }
        }
        public virtual Image BackgroundImage
        {
            get
            {
                return _backImage;
            }
            set
            {
                // Images are compared by reference, so assigning a different Image object with the
                // same pixels still stores it and calls the hook.
                if (_backImage != value)
                {
                    _backImage = value;
                    OnBackgroundImageChanged(EventArgs.Empty);
                }
            }
        }
        public virtual ImageLayout BackgroundImageLayout
        {
            get
            {
                return _backImageLayout;
            }
            set
            {
                if (_backImageLayout != value)
                {
                    _backImageLayout = value;
                    OnBackgroundImageLayoutChanged(EventArgs.Empty);
                }
            }
        }
        public virtual Image Image
        {
            get
            {
                return _img;
            }
            set
            {
                if (_img != value)
                {
                    _img = value;
                    OnImageChanged(EventArgs.Empty);
                }
            }
        }
        public virtual ContentAlignment ImageAlign
        {
            get
            {
                return _imgAlign;
            }
            set
            {
                if (_imgAlign != value)
                {
                    _imgAlign = value;
                    OnImageAlignChanged(EventArgs.Empty);
                }
            }
        }
        public virtual Color ForeColor
        {
            get
            {
                return _foreColor;
            }
            set
            {
                // Compares the ARGB parts rather than using Color equality, so a named color and
                // the same value built with FromArgb count as equal and the setter keeps the old
                // one. No change event is raised.
                if (_foreColor.A != value.A || _foreColor.R != value.R || _foreColor.G != value.G || _foreColor.B != value.B)
                {
                    _foreColor = value;
                }
            }
        }
        public virtual Color BackColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                // Same ARGB comparison as ForeColor; the setter stores without raising any event.
                if (_backColor.A != value.A || _backColor.R != value.R || _backColor.G != value.G || _backColor.B != value.B)
                {
                    _backColor = value; 
                }
            }
        }
        public virtual Font Font
        {
            get
            {
                return _font;
            }
            // Font, Border, Name and Spring store the value unconditionally and notify nothing.
            set
            {
                _font = value;
            }
        }
        public virtual SkinBorder Border
        {
            get
            {
                return _border;
            }
            set
            {
                _border = value;
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // The value is stored only when SkinUtil.StringEquals reports a difference;
                // TextChanged is not raised by this setter.
                if (!SkinUtil.StringEquals(_text, value))
                {
                    _text = value;
                }
            }
        }
        public ContentAlignment TextAlign
        {
            get
            {
                return _textAlign;
            }
            set
            {
                if (_textAlign != value)
                {
                    _textAlign = value;
                }
            }
        }

        public ToolStripItemAlignment Alignment
        {
            get
            {
                return _alignment;
            }
            set
            {
                if (_alignment != value)
                {
                    _alignment = value;
                }
            }
        }
        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                // Object comparison is by reference, so a freshly boxed 5 replaces an earlier
                // boxed 5 even though the values match.
                if (_tag != value)
                {
                    _tag = value;
                }
            }
        }
        public int Index
        {
            get
            {
                return _idx;
            }
            set
            {
                if (_idx != value)
                {
                    _idx = value;
                }
            }
        }
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            // The setter stores the flag without calling OnEnabledChanged, so EnabledChanged
            // subscribers are not notified from here.
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                }
            }
        }
        public bool Visible
        {
            get
            {
                return _visible;
            }
            // Likewise stores without calling OnVisibleChanged.
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                }
            }
        }
        public TextImageRelation TextImageRelation
        {
            get
            {
                return _textImageRelation;
            }
            set
            {
                if (_textImageRelation != value)
                {
                    _textImageRelation = value;
                }
            }
        }
        public bool Spring
        {
            get
            {
                return _spring;
            }
            set
            {
                _spring = value;
            }
        }
    }
}
