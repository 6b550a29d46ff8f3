// Stand-in for DevExpress (DevExpress.Utils), which no package registry serves: appearance settings
// that the stand-in controls apply to the Windows Forms controls they are built on.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum Trimming { None, EllipsisCharacter }

    public enum FormatType { None, Numeric }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
    }

    public class TextOptions
    {
        private Trimming _trimming;
        internal event EventHandler Changed;

        public Trimming Trimming
        {
            get { return _trimming; }
            set { _trimming = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    /// <summary>
    /// Colors and font of a control or of a part of one. Changes raise Changed (held back between
    /// BeginUpdate and EndUpdate) so the owner can repaint.
    /// </summary>
    public class AppearanceObject
    {
        private Color _backColor = Color.Empty, _backColor2 = Color.Empty, _foreColor = Color.Empty, _borderColor = Color.Empty;
        private Font _font;
        private LinearGradientMode _gradientMode = LinearGradientMode.Horizontal;
        private int _lockCount;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
            TextOptions.Changed += delegate { OnChanged(); };
        }

        internal event EventHandler Changed;

        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }

        public Color BackColor { get { return _backColor; } set { _backColor = value; OnChanged(); } }
        public Color BackColor2 { get { return _backColor2; } set { _backColor2 = value; OnChanged(); } }
        public Color ForeColor { get { return _foreColor; } set { _foreColor = value; OnChanged(); } }

        /// <summary>Kept only: form and panel borders are drawn by the window manager and Windows Forms here.</summary>
        public Color BorderColor { get { return _borderColor; } set { _borderColor = value; OnChanged(); } }
        public Font Font { get { return _font; } set { _font = value; OnChanged(); } }
        public LinearGradientMode GradientMode { get { return _gradientMode; } set { _gradientMode = value; OnChanged(); } }

        public void BeginUpdate() { _lockCount++; }

        public void EndUpdate()
        {
            if (_lockCount > 0 && --_lockCount == 0)
                OnChanged();
        }

        private void OnChanged()
        {
            if (_lockCount == 0)
                Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Keeps a control's colors and font in step with this appearance.</summary>
        internal void Bind(Control control)
        {
            Changed += delegate { ApplyTo(control); };
        }

        internal void ApplyTo(Control control)
        {
            if (!_backColor.IsEmpty) control.BackColor = _backColor;
            if (!_foreColor.IsEmpty) control.ForeColor = _foreColor;
            if (_font != null) control.Font = _font;
        }
    }

    /// <summary>Format of an editor value: the kind of value and its .NET format string.</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
    }

    /// <summary>
    /// Tool tip settings shared by controls. Nothing in the messenger attaches controls to it, so it
    /// only keeps its delay.
    /// </summary>
    public class ToolTipController : Component
    {
        public ToolTipController() { }

        public ToolTipController(IContainer container)
        {
            container.Add(this);
        }

        public int InitialDelay { get; set; } = 500;
    }
}
