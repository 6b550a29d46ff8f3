using System.Drawing;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    // 폼 프로시저
    // HTML 문서를 보여주는 웹 브라우저 폼
    internal class frmWebBrowser : UxForm
    {
        public frmWebBrowser(string html)
        {
            InitializeComponent();
            // The document is given as text, so images in it must use absolute (file) paths.
            this.web.DocumentText = html;
        }

        private System.ComponentModel.IContainer components = null;
        private WebBrowser web;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.web = new WebBrowser();
            this.SuspendLayout();
            // 
            // web
            // 
            this.web.AllowWebBrowserDrop = false;
            this.web.Dock = DockStyle.Fill;
            this.web.IsWebBrowserContextMenuEnabled = false;
            this.web.MinimumSize = new Size(20, 20);
            this.web.Name = "web";
            this.web.TabIndex = 0;
            this.web.WebBrowserShortcutsEnabled = false;
            // 
            // frmWebBrowser
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(536, 394);
            this.Controls.Add(this.web);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWebBrowser";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cafe Web";
            this.ResumeLayout(false);
        }
    }
}
