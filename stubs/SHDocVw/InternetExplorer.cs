// Stand-in for the browser's interop assembly (Interop.SHDocVw, made by tlbimp from the Windows
// browser control library): the InternetExplorer window that the messenger opens for a form POST
// (CommonActionHandler, action "open_browser_post"). The browser is not rebuilt: when the window is
// made visible, the page is opened in the system's browser (xdg-open, the desktop's opener), through a
// local page that posts the form data to the address. Only the members the messenger calls are here.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;

namespace SHDocVw
{
    public delegate void DWebBrowserEvents2_OnQuitEventHandler();

    public class InternetExplorer
    {
        private string _url;
        private byte[] _postData;
        private bool _visible;

        public event DWebBrowserEvents2_OnQuitEventHandler OnQuit;

        public bool RegisterAsBrowser { get; set; }
        public int ToolBar { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>The system browser's window is not ours: there is no handle.</summary>
        public IntPtr HWND
        {
            get { return IntPtr.Zero; }
        }

        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            _url = URL;
            _postData = PostData as byte[];
            if (_visible)
                Open();
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                bool show = value && !_visible;
                _visible = value;
                if (show && _url != null)
                    Open();
            }
        }

        public void Quit()
        {
            _visible = false;
            if (OnQuit != null)
                OnQuit();
        }

        private void Open()
        {
            string target = _url;
            if (_postData != null)
            {
                // A page that submits the url-encoded fields to the address as a POST.
                StringBuilder page = new StringBuilder();
                page.Append("<html><body onload=\"document.forms[0].submit()\"><form method=\"post\" action=\"")
                    .Append(WebUtility.HtmlEncode(_url)).Append("\">");
                foreach (string pair in Encoding.UTF8.GetString(_postData).Split('&'))
                {
                    if (pair.Length == 0)
                        continue;
                    int eq = pair.IndexOf('=');
                    string name = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                    string value = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
                    page.Append("<input type=\"hidden\" name=\"").Append(WebUtility.HtmlEncode(name))
                        .Append("\" value=\"").Append(WebUtility.HtmlEncode(value)).Append("\"/>");
                }
                page.Append("</form></body></html>");
                target = Path.Combine(Path.GetTempPath(), "post_" + Guid.NewGuid().ToString("N") + ".html");
                File.WriteAllText(target, page.ToString(), Encoding.UTF8);
            }
            // Mono's shell execute opens no page or address; the desktop's opener does.
            Process.Start(new ProcessStartInfo("xdg-open", "\"" + target + "\"") { UseShellExecute = false });
        }
    }
}
