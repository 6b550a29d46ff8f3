/*
 * Window that loads a URL with a form-encoded POST body and shows the result under the caller's
 * title.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    // 폼 프로시저
    // 웹 브라우저 폼
    internal class frmWebBrowserUrl : UxForm
    {
        public frmWebBrowserUrl(string formTitle, string url, string postData)
        {
            InitializeComponent();
            // Encoded with the system default code page, so non-ASCII text follows that code page;
            // a null postData makes GetBytes throw.
            byte[] post = System.Text.Encoding.Default.GetBytes(postData);
            // Navigate takes extra headers as CRLF-terminated lines.
            string hdr = "Content-Type: application/x-www-form-urlencoded" + Environment.NewLine;

            // A null target frame loads the page into this control.
            this.web.Navigate(url, null, post, hdr);
            this.Text = formTitle;

        }

        // 호스트 네임
        private string _hostName;
        // 아이디 이름
        private string _id;
        // 암호 이름
        private string _pwd;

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

        /// <summary>
        /// The browser fills the form, with drag-drop, its context menu and scroll bars turned off.
        /// </summary>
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
            this.web.Location = new Point(2, 28);
            this.web.MinimumSize = new Size(20, 20);
            this.web.Name = "web";
            this.web.ScrollBarsEnabled = false;
            this.web.Size = new Size(936, 622);
            this.web.TabIndex = 0;
            // 
            // frmWebBrowserUrl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(940, 655);
            this.Controls.Add(this.web);
            this.Font = new Font("굴림", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(129)));
            this.Location = new Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWebBrowser";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Cafe Web";
            this.ResumeLayout(false);
        }
    }
}
