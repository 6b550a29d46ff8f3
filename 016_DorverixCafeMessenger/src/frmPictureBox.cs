using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 사진 보기창입니다.
    /// Shows a picture (a user's photo at its own size): zoom in and out, fit to the window,
    /// copy to the clipboard, and the picture's size in the status line. The form owns the image
    /// it is given and disposes it.
    /// </summary>
    internal class frmPictureBox : UxForm
    {
        private const float ZoomStep = 1.25f;
        private const float MinZoom = 0.1f;
        private const float MaxZoom = 8f;

        private Image _image;
        private float _zoom = 1f;

        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolBar;
        private ToolStripButton btnZoomIn;
        private ToolStripButton btnZoomOut;
        private ToolStripButton btnZoomFit;
        private ToolStripButton btnCopy;
        private Panel pnlImage;
        private PictureBox picImage;
        private StatusStrip statusBar;
        private ToolStripStatusLabel lblSize;

        public frmPictureBox()
        {
            InitializeComponent();

            this.Icon = SystemLoader.MainIcon;
            this.btnZoomIn.Text = Localizer.GetString(StringID.Frm_Txt_ZoomIn);
            this.btnZoomOut.Text = Localizer.GetString(StringID.Frm_Txt_ZoomOut);
            this.btnZoomFit.Text = Localizer.GetString(StringID.Frm_Txt_ZoomFitPage);
            this.btnCopy.Text = Localizer.GetString(StringID.Frm_Txt_CopyToClipboard);

            this.btnZoomIn.Click += (sender, e) => SetZoom(_zoom * ZoomStep);
            this.btnZoomOut.Click += (sender, e) => SetZoom(_zoom / ZoomStep);
            this.btnZoomFit.Click += (sender, e) => FitToWindow();
            this.btnCopy.Click += (sender, e) => { if (_image != null) Clipboard.SetImage(_image); };
        }

        /// <summary>
        /// Takes the picture and sizes the window to it, up to the screen.
        /// </summary>
        public void SetPicture(Image image)
        {
            if (_image != null && _image != image)
                _image.Dispose();

            _image = image;
            if (_image == null)
                return;

            Rectangle area = Screen.GetWorkingArea(this);
            Size frame = new Size(this.Width - this.ClientSize.Width, this.Height - this.ClientSize.Height);
            this.ClientSize = new Size(
                Math.Min(Math.Max(_image.Width, MinimumSize.Width - frame.Width), area.Width - frame.Width),
                Math.Min(_image.Height + toolBar.Height + statusBar.Height, area.Height - frame.Height));
            SetZoom(1f);
        }

        private void FitToWindow()
        {
            if (_image == null)
                return;

            Size client = pnlImage.ClientSize;
            SetZoom(Math.Min((float)client.Width / _image.Width, (float)client.Height / _image.Height));
        }

        private void SetZoom(float zoom)
        {
            if (_image == null)
                return;

            _zoom = Math.Max(MinZoom, Math.Min(MaxZoom, zoom));
            picImage.Image = _image;
            picImage.Size = new Size(Math.Max(1, (int)(_image.Width * _zoom)), Math.Max(1, (int)(_image.Height * _zoom)));
            lblSize.Text = string.Format("{0} : {1} x {2}  ({3:0}%)", Localizer.GetString(StringID.Frm_PicBox_ImgSize), _image.Width, _image.Height, _zoom * 100);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                picImage.Image = null;
                if (_image != null)
                    _image.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.btnZoomIn = new System.Windows.Forms.ToolStripButton();
            this.btnZoomOut = new System.Windows.Forms.ToolStripButton();
            this.btnZoomFit = new System.Windows.Forms.ToolStripButton();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.pnlImage = new System.Windows.Forms.Panel();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.lblSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolBar.SuspendLayout();
            this.pnlImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.statusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnZoomIn,
            this.btnZoomOut,
            this.btnZoomFit,
            this.btnCopy});
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(320, 25);
            this.toolBar.TabIndex = 0;
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Text = "확대";
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Text = "축소";
            // 
            // btnZoomFit
            // 
            this.btnZoomFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnZoomFit.Name = "btnZoomFit";
            this.btnZoomFit.Text = "창에 맞춤";
            // 
            // btnCopy
            // 
            this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Text = "클립보드로 복사";
            // 
            // pnlImage
            // 
            this.pnlImage.AutoScroll = true;
            this.pnlImage.BackColor = System.Drawing.Color.White;
            this.pnlImage.Controls.Add(this.picImage);
            this.pnlImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImage.Location = new System.Drawing.Point(0, 25);
            this.pnlImage.Name = "pnlImage";
            this.pnlImage.Size = new System.Drawing.Size(320, 273);
            this.pnlImage.TabIndex = 1;
            // 
            // picImage
            // 
            this.picImage.Location = new System.Drawing.Point(0, 0);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(100, 120);
            this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picImage.TabIndex = 0;
            this.picImage.TabStop = false;
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblSize});
            this.statusBar.Location = new System.Drawing.Point(0, 298);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(320, 22);
            this.statusBar.SizingGrip = false;
            this.statusBar.TabIndex = 2;
            // 
            // lblSize
            // 
            this.lblSize.Name = "lblSize";
            // 
            // frmPictureBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(320, 320);
            this.Controls.Add(this.pnlImage);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.toolBar);
            this.MinimumSize = new System.Drawing.Size(380, 200);
            this.Name = "frmPictureBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.pnlImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
