using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// A control without a window of its own, drawn by the control that holds it (its Parent),
    /// such as a button of a <see cref="SmartButtonListBox"/> or of a tree node. Location and
    /// Bounds are in the parent's client coordinates.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class SkinInControl : Component
    {
        private Control _parent;
        private Rectangle _bounds = new Rectangle(0, 0, 23, 23);
        private bool _visible = true;
        private bool _enabled = true;
        private Image _image;
        private string _text = string.Empty;

        public event EventHandler Click;
        public event EventHandler Enter;
        public event EventHandler Leave;
        public event EventHandler Move;
        public event EventHandler VisibleChanged;
        public event EventHandler EnabledChanged;

        /// <summary>
        /// Raised when the control asks its parent to repaint it.
        /// </summary>
        public event EventHandler Invalidated;

        public string Name { get; set; }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? string.Empty;
                Invalidate();
            }
        }

        [Browsable(false)]
        public object Tag { get; set; }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                Invalidate();
            }
        }

        public Font Font { get; set; }

        public Color ForeColor { get; set; } = SystemColors.ControlText;

        public Color BackColor { get; set; } = Color.Transparent;

        public Padding Margin { get; set; }

        public Padding Padding { get; set; }

        public Point Location
        {
            get { return _bounds.Location; }
            set { Bounds = new Rectangle(value, _bounds.Size); }
        }

        public Size Size
        {
            get { return _bounds.Size; }
            set { Bounds = new Rectangle(_bounds.Location, value); }
        }

        [Browsable(false)]
        public Rectangle Bounds
        {
            get { return _bounds; }
            set
            {
                if (_bounds != value)
                {
                    Invalidate();
                    _bounds = value;
                    Invalidate();
                }
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    VisibleChanged?.Invoke(this, EventArgs.Empty);
                    if (_parent != null) _parent.Invalidate(_bounds);
                }
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    EnabledChanged?.Invoke(this, EventArgs.Empty);
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The control that holds and draws this one.
        /// </summary>
        [Browsable(false)]
        public Control Parent
        {
            get { return _parent; }
            set
            {
                if (_parent != value)
                {
                    _parent = value;
                    OnParentChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Asks the parent to repaint this control's area.
        /// </summary>
        public void Invalidate()
        {
            Invalidate(_bounds);
        }

        public void Invalidate(Rectangle rect)
        {
            if (_parent != null && _visible) _parent.Invalidate(rect);
            Invalidated?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnParentChanged(EventArgs e)
        {
        }

        protected virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        protected virtual void OnEnter(EventArgs e)
        {
            Enter?.Invoke(this, e);
        }

        protected virtual void OnLeave(EventArgs e)
        {
            Leave?.Invoke(this, e);
        }

        protected virtual void OnMove(EventArgs e)
        {
            Move?.Invoke(this, e);
        }

        public override string ToString()
        {
            return Name ?? base.ToString();
        }
    }
}
