namespace Dorverix.CafeMessenger
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorverix.Windows.Forms.Skin;

    /// <summary>
    /// A painted notice: background image, logo image on the left, text labels and a close box in
    /// the top-right corner. A click on the close box calls OnCloseButtonClick, a click elsewhere
    /// OnConfirmClicked (ConfirmClicked). With UseCloseTimer the notice counts CloseTime seconds
    /// down in CloseInfoLabel and then closes.
    /// </summary>
    public class CustomNotifyForm : SkinNotifyForm
    {
        private static readonly Size DefaultNotifySize = new Size(240, 125);
        private const int CloseBoxSize = 12;
        private const int LogoMargin = 5;

        private string _logoImageName;
        private Image _background;
        private Image _logo;
        private readonly List<InterLabel> _labels = new List<InterLabel>();
        private readonly Timer _closeTimer = new Timer();
        private int _remain;

        public event EventHandler ConfirmClicked;

        public CustomNotifyForm()
            : this(string.Empty, string.Empty)
        {
        }

        public CustomNotifyForm(string backgroundName, string logoImageName)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            CloseTime = 10;
            _logoImageName = logoImageName;

            _background = string.IsNullOrEmpty(backgroundName) ? null : ResManager.GetBackgroundImage(backgroundName, UIUtils.IsSilverMode);
            _logo = string.IsNullOrEmpty(logoImageName) ? null : ResManager.GetImage(logoImageName, UIUtils.IsSilverMode);
            Size = _background != null ? _background.Size : DefaultNotifySize;

            _closeTimer.Interval = 1000;
            _closeTimer.Tick += CloseTimer_Tick;
        }

        /// <summary>The text labels, painted in order.</summary>
        public List<InterLabel> Labels
        {
            get { return _labels; }
        }

        /// <summary>Name of the logo image on the left.</summary>
        public string LogoImageName
        {
            get { return _logoImageName; }
            set
            {
                _logoImageName = value;
                _logo = string.IsNullOrEmpty(value) ? null : ResManager.GetImage(value, UIUtils.IsSilverMode);
                Invalidate();
            }
        }

        /// <summary>Seconds before the notice closes itself when UseCloseTimer is set.</summary>
        public int CloseTime { get; set; }

        public bool UseCloseTimer { get; set; }

        /// <summary>The countdown text; a notice maps it to one of its labels.</summary>
        protected virtual string CloseInfoLabel { get; set; }

        protected Rectangle CloseButtonBounds
        {
            get { return new Rectangle(Width - CloseBoxSize - 8, 8, CloseBoxSize, CloseBoxSize); }
        }

        public static string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        /// <summary>Places the labels; notices override it for their own layout.</summary>
        protected virtual void ResetControlLayout()
        {
            Invalidate();
        }

        protected virtual void OnCloseButtonClick()
        {
            _closeTimer.Stop();
        }

        protected virtual void OnConfirmClicked()
        {
            _closeTimer.Stop();
            if (ConfirmClicked != null)
                ConfirmClicked(this, EventArgs.Empty);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // A notice kept on screen gets new texts (the missed-call notice of the next call).
            foreach (InterLabel label in _labels)
                label.TextChanged += delegate { Invalidate(); };
            if (UseCloseTimer)
            {
                _remain = CloseTime;
                CloseInfoLabel = string.Format("{0}{1}", _remain, GetStr("Sid.Frm_Noti_CloseInfo"));
                _closeTimer.Start();
            }
        }

        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            _remain--;
            if (_remain <= 0)
            {
                _closeTimer.Stop();
                Close();
                return;
            }
            CloseInfoLabel = string.Format("{0}{1}", _remain, GetStr("Sid.Frm_Noti_CloseInfo"));
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            if (CloseButtonBounds.Contains(PointToClient(Cursor.Position)))
                OnCloseButtonClick();
            else
                OnConfirmClicked();
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            if (_background != null)
                g.DrawImage(_background, ClientRectangle);
            else
                ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);

            if (_logo != null)
                g.DrawImage(_logo, LogoMargin, (Height - _logo.Height) / 2, _logo.Width, _logo.Height);

            foreach (InterLabel label in _labels)
            {
                if (string.IsNullOrEmpty(label.Text))
                    continue;
                Rectangle bounds = new Rectangle(label.Location, label.Size);
                bounds = new Rectangle(bounds.X + label.Padding.Left, bounds.Y + label.Padding.Top, bounds.Width - label.Padding.Horizontal, bounds.Height - label.Padding.Vertical);
                TextRenderer.DrawText(g, label.Text, label.Font, bounds, label.ForeColor, GetTextFormat(label));
            }

            Rectangle box = CloseButtonBounds;
            using (Pen pen = new Pen(SystemColors.ControlDarkDark, 2))
            {
                g.DrawLine(pen, box.Left, box.Top, box.Right, box.Bottom);
                g.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Top);
            }
        }

        private static TextFormatFlags GetTextFormat(InterLabel label)
        {
            TextFormatFlags flags = label.MultiLines ? TextFormatFlags.WordBreak : (TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            switch (label.Alignment)
            {
                case ContentAlignment.TopCenter: flags |= TextFormatFlags.Top | TextFormatFlags.HorizontalCenter; break;
                case ContentAlignment.TopRight: flags |= TextFormatFlags.Top | TextFormatFlags.Right; break;
                case ContentAlignment.MiddleLeft: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Left; break;
                case ContentAlignment.MiddleCenter: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter; break;
                case ContentAlignment.MiddleRight: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Right; break;
                case ContentAlignment.BottomLeft: flags |= TextFormatFlags.Bottom | TextFormatFlags.Left; break;
                case ContentAlignment.BottomCenter: flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter; break;
                case ContentAlignment.BottomRight: flags |= TextFormatFlags.Bottom | TextFormatFlags.Right; break;
                default: flags |= TextFormatFlags.Top | TextFormatFlags.Left; break;
            }
            return flags;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _closeTimer.Stop();
                _closeTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
