using System;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// 테마 색상표를 띄우는 팝업 창. 색을 고르면 ColorChanged를 알리고 닫히며, 마우스가 올라간 색은
    /// HoverColorChanged로 미리 알린다. 다른 곳을 누르면 고르지 않고 닫힌다.
    /// </summary>
    internal class ThemeColorDialog : Form
    {
        private ColorThemePanel palette;

        private Color _color = Color.Empty;

        public event EventHandler ColorChanged;

        public event EventHandler HoverColorChanged;

        public ThemeColorDialog()
        {
            InitializeComponent();

            this.palette.HoverColorChanged += this.PaletteHoverColorChanged;
            this.palette.MouseClick += this.PaletteMouseClick;
        }

        /// <summary>
        /// 마지막으로 고른 색
        /// </summary>
        public Color Color
        {
            get { return this._color; }
        }

        /// <summary>
        /// 마우스가 가리키는 색
        /// </summary>
        public Color HoverColor
        {
            get { return this.palette.HoverColor; }
        }

        /// <summary>
        /// 화면 좌표 (x, y)에 owner 소유로 띄운다.
        /// </summary>
        public void Show(IWin32Window owner, int x, int y)
        {
            this.Location = new Point(x, y);
            this.Show(owner);
        }

        /// <summary>
        /// 연결된 ColorChanged, HoverColorChanged 처리기를 모두 떼어 낸다. 여러 창이 이 팝업을 번갈아
        /// 쓸 때 앞 창의 처리기가 남지 않도록 다시 연결하기 전에 부른다.
        /// </summary>
        public void ClearColorChangedEvent()
        {
            this.ColorChanged = null;
            this.HoverColorChanged = null;
        }

        private void PaletteHoverColorChanged(object sender, EventArgs e)
        {
            if (this.HoverColorChanged != null)
                this.HoverColorChanged(this, EventArgs.Empty);
        }

        private void PaletteMouseClick(object sender, MouseEventArgs e)
        {
            // The cell under the mouse is read directly, so picking the same colour twice still
            // counts as a pick.
            ColorInfo cell = this.palette.HoverCell;
            if (cell == null)
                return;

            this._color = cell.Color;

            if (this.ColorChanged != null)
                this.ColorChanged(this, EventArgs.Empty);

            this.Hide();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            this.Hide();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The owner keeps one instance for its lifetime, so closing only hides it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }

            base.OnFormClosing(e);
        }

        private void InitializeComponent()
        {
            this.palette = new ColorThemePanel();
            this.SuspendLayout();
            // 
            // palette
            // 
            this.palette.BackColor = Color.White;
            this.palette.Dock = DockStyle.Fill;
            this.palette.Name = "palette";
            this.palette.Padding = new Padding(6);
            this.palette.TabIndex = 0;
            // 
            // ThemeColorDialog
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(174, 114);
            this.Controls.Add(this.palette);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ThemeColorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = string.Empty;
            this.ResumeLayout(false);
        }
    }
}
