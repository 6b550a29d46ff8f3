using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Gallatia.Windows.Forms
{
    /// <summary>
    /// 페이지 설정 대화 상자. Shows the Windows Forms page setup for the document and tells the
    /// report viewer whether the page settings changed, so it rebuilds the preview only then.
    /// </summary>
    public class PageSetupDialog : Component
    {
        private bool m_IsInfoChanged;

        public PrintDocument Document { get; set; }

        /// <summary>
        /// True when the last ShowDialog was confirmed and changed the margins, paper or orientation.
        /// </summary>
        public bool IsInfoChanged
        {
            get { return m_IsInfoChanged; }
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            m_IsInfoChanged = false;
            PageSettings before = (PageSettings)Document.DefaultPageSettings.Clone();

            using (System.Windows.Forms.PageSetupDialog dlg = new System.Windows.Forms.PageSetupDialog())
            {
                dlg.Document = Document;
                DialogResult result = dlg.ShowDialog(owner);

                PageSettings after = Document.DefaultPageSettings;
                m_IsInfoChanged = result == DialogResult.OK
                    && (!before.Margins.Equals(after.Margins)
                        || before.Landscape != after.Landscape
                        || before.PaperSize.Width != after.PaperSize.Width
                        || before.PaperSize.Height != after.PaperSize.Height);
                return result;
            }
        }
    }
}
