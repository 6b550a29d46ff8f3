using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// A button drawn by its parent control (see <see cref="SmartButtonListBox"/>). It follows the
    /// parent's mouse: hovering sets MouseOver, pressing the left button sets MouseDown, and
    /// releasing it over the button raises Click.
    /// </summary>
    public class SkinInButton : SkinInControl
    {
        private SkinButtonState _state = SkinButtonState.Normal;
        private bool _checked;

        [DefaultValue(false)]
        public bool ShowToolTip { get; set; }

        [DefaultValue("")]
        public string ToolTipText { get; set; } = string.Empty;

        public Padding ImagePadding { get; set; }

        [DefaultValue(ContentAlignment.MiddleCenter)]
        public ContentAlignment ImageAlign { get; set; } = ContentAlignment.MiddleCenter;

        [DefaultValue(ContentAlignment.MiddleCenter)]
        public ContentAlignment TextAlign { get; set; } = ContentAlignment.MiddleCenter;

        /// <summary>
        /// A checked button draws pressed.
        /// </summary>
        [DefaultValue(false)]
        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked != value)
                {
                    _checked = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Disable while disabled; otherwise the mouse state, with MouseDown while checked.
        /// </summary>
        [Browsable(false)]
        public SkinButtonState ButtonState
        {
            get
            {
                if (!Enabled) return SkinButtonState.Disable;
                return _checked ? _state | SkinButtonState.MouseDown : _state;
            }
        }

        public void SetMouseOver(bool value)
        {
            SetState(SkinButtonState.MouseOver, value);
        }

        public void SetMouseDown(bool value)
        {
            SetState(SkinButtonState.MouseDown, value);
        }

        private void SetState(SkinButtonState flag, bool value)
        {
            SkinButtonState state = value ? _state | flag : _state & ~flag;
            if (state != _state)
            {
                _state = state;
                Invalidate();
            }
        }

        private bool IsOver(Point pt)
        {
            return Visible && Enabled && Bounds.Contains(pt);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (_hooked != null)
            {
                _hooked.MouseMove -= ParentMouseMove;
                _hooked.MouseDown -= ParentMouseDown;
                _hooked.MouseUp -= ParentMouseUp;
            }
            _hooked = Parent;
            if (_hooked != null)
            {
                _hooked.MouseMove += ParentMouseMove;
                _hooked.MouseDown += ParentMouseDown;
                _hooked.MouseUp += ParentMouseUp;
            }
        }

        private Control _hooked;

        private void ParentMouseMove(object sender, MouseEventArgs e)
        {
            bool over = IsOver(e.Location);
            bool wasOver = (_state & SkinButtonState.MouseOver) == SkinButtonState.MouseOver;
            if (over && !wasOver)
            {
                SetMouseOver(true);
                OnEnter(EventArgs.Empty);
            }
            else if (!over && wasOver)
            {
                SetMouseOver(false);
                OnLeave(EventArgs.Empty);
            }
            if (over) OnMove(EventArgs.Empty);
        }

        private void ParentMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && IsOver(e.Location)) SetMouseDown(true);
        }

        private void ParentMouseUp(object sender, MouseEventArgs e)
        {
            bool pressed = (_state & SkinButtonState.MouseDown) == SkinButtonState.MouseDown;
            SetMouseDown(false);
            if (pressed && e.Button == MouseButtons.Left && IsOver(e.Location)) OnClick(EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Parent = null;
            base.Dispose(disposing);
        }
    }
}
