namespace Dorverix.CafeMessenger
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Base of the messenger's windows. It takes the user's skin colour when it loads, lets a
    /// form wire its control events once (ControlEventProcess), tells of window-state changes and
    /// can hide the close box.
    /// </summary>
    public class UxForm : XtraForm
    {
        private const int CS_NOCLOSE = 0x200;

        private bool _closeBox = true;
        private FormWindowState _lastWindowState = FormWindowState.Normal;

        /// <summary>Short name of the window, such as "wmsg".</summary>
        [Browsable(false)]
        public string NickName { get; set; }

        [Browsable(false)]
        public virtual Color SkinColor { get; set; }

        [Browsable(false)]
        public virtual Color HighlightColor { get; set; }

        [DefaultValue(true)]
        public bool CloseBox
        {
            get { return _closeBox; }
            set
            {
                if (_closeBox == value)
                    return;
                _closeBox = value;
                if (IsHandleCreated)
                    RecreateHandle();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (!_closeBox)
                    cp.ClassStyle |= CS_NOCLOSE;
                return cp;
            }
        }

        internal string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        internal string GetStr(StringID id)
        {
            return Localizer.GetString(id);
        }

        /// <summary>Called once, when the form loads, to attach the form's control events.</summary>
        protected virtual void ControlEventProcess()
        {
        }

        /// <summary>Called when WindowState has changed (minimised, maximised, restored).</summary>
        protected virtual void OnWindowStateChanged(EventArgs e)
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!DesignMode)
            {
                if (SystemLoader.Theme != null)
                    SkinColor = SystemLoader.Theme.SkinColor;
                ControlEventProcess();
            }
            _lastWindowState = WindowState;
            base.OnLoad(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (WindowState != _lastWindowState)
            {
                _lastWindowState = WindowState;
                OnWindowStateChanged(e);
            }
        }
    }
}
