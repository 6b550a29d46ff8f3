/*
 * Wraps one PrintDocument that prints, previews and page-sets the contents of an attached rich
 * text box, and can save that text as RTF. The constructor builds three dialogs and the document,
 * and points every dialog at that same document, so settings chosen in page setup or the print
 * dialog carry over into preview and printing. SetRichText must be called before printing or
 * saving has any text to work on. BeginPrint resets a character cursor and PrintPage advances it
 * page by page. When the static HasPrintError flag is set, new instances skip setup, so every
 * print entry point returns without action.
 */
using System;
using System.IO;
using System.Text;
using Dorverix.Windows.Forms;
using System.Windows.Forms;
using System.Drawing.Printing;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Commands.Events;

namespace Dorverix.CafeMessenger.Handler
{
    internal class PrintHandler : IDisposable
    {
        /// <summary>
        /// Parent window passed to ShowDialog so the print dialogs open modal over it.
        /// </summary>
        private readonly IWin32Window _owner;

        private PrintDialog _printDlg;
        private PrintPreviewDialog _printPreviewDlg;
        private PageSetupDialog _pageSetupDlg;
        private PrintDocument _printDoc;
        
        private EmoticonRichTextBox _textBox;
        /// <summary>
        /// Index of the next character to print; BeginPrint resets it to 0 and PrintPage advances
        /// it.
        /// </summary>
        private int _checkPrint;

        /// <summary>
        /// Shared by all instances: when true, new handlers skip Init and keep every print field
        /// null.
        /// </summary>
        public static bool HasPrintError { get; set; }
        public static bool IsFirstRun { get; set; }

        public string DocumentName
        {
            get
            {
                if (_printDoc == null)
                {
                    return string.Empty;
                }
                
                return _printDoc.DocumentName;
            }
            set
            {
                if (_printDoc == null)
                {
                    return;
                }

                _printDoc.DocumentName = value;
            }
        }

        /// <summary>
        /// DocumentName made usable as a file name: each of \ / : ? " &lt; &gt; | becomes an
        /// underscore, so "Chat: A/B" yields "Chat_ A_B". Returns an empty string when no
        /// PrintDocument exists.
        /// </summary>
        public string DocumentFileName
        {
            get
            {
                if (_printDoc == null)
                {
                    return string.Empty;
                }

                //파일명에 들어가면 안되는문자 "_" 문자로 바꿈
                return System.Text.RegularExpressions.Regex.Replace(_printDoc.DocumentName, @"[\\/:?""<>|]", "_");
            }
        }

        public PrintHandler(IWin32Window owner)
        {
            _owner = owner;

            if (!HasPrintError)
            {
                Init();
            }
        }

        private void Init()
        {
            // If any constructor in this block throws, the exception is swallowed and the fields
            // not yet assigned stay null; the null checks in the public methods then make those
            // features do nothing.
            try
            {
                _printDlg = new PrintDialog();
                _printPreviewDlg = new PrintPreviewDialog();
                _pageSetupDlg = new PageSetupDialog();
                _printDoc = new PrintDocument();

                //프린트.
                if (_printDlg != null)
                {
                    _printDlg.Document = _printDoc;
                }

                //프린트미리보기.
                if (_printPreviewDlg != null)
                {
                    _printPreviewDlg.Document = _printDoc;
                }

                //페이지설정.
                if (_pageSetupDlg != null)
                {
                    _pageSetupDlg.Document = _printDoc;
                }

                if (_printDoc != null)
                {
                    // These two handlers drive pagination: BeginPrint rewinds the cursor before
                    // each job and PrintPage prints onward from it.
                    _printDoc.BeginPrint += BeginPrint;
                    _printDoc.PrintPage += PrintPage;
                }

                if (IsFirstRun == false)
                {
                    IsFirstRun = true;
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            // Each field is set to null after disposal, so a second Dispose call does nothing.
            if (_printDlg != null)
            {
                _printDlg.Dispose();
                _printDlg = null;
            }

            if (_printPreviewDlg != null)
            {
                _printPreviewDlg.Dispose();
                _printPreviewDlg = null;
            }

            if (_pageSetupDlg != null)
            {
                _pageSetupDlg.Dispose();
                _pageSetupDlg = null;
            }

            if (_printDoc != null)
            {
                // Handlers are detached before the document is disposed.
                _printDoc.BeginPrint -= BeginPrint;
                _printDoc.PrintPage -= PrintPage;
                _printDoc.Dispose();
                _printDoc = null;
            }
        }
        
        public void PageSetup(object sender, EventArgs e)
        {
            if (_pageSetupDlg == null)
            {
                return;
            }

            // With no printer installed, a localized notice is shown instead of the dialog; its
            // title names the action the user tried.
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                XtraMessageBox.Show(Localizer.GetString("Sid.Frm_Print_PrinterNotFound"), Localizer.GetString("Sid.Frm_Print_PageSetup"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            _pageSetupDlg.ShowDialog(_owner);
        }

        public void PrintPreview(object sender, EventArgs e)
        {
            if (_printPreviewDlg == null)
            {
                return;
            }

            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                XtraMessageBox.Show(Localizer.GetString("Sid.Frm_Print_PrinterNotFound"), Localizer.GetString("Sid.Frm_Print_Preview"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            _printPreviewDlg.ShowDialog(_owner);
        }

        public void Print(object sender, EventArgs e)
        {
            if (_printDlg == null)
            {
                return;
            }

            if (_printDoc == null)
            {
                return;
            }

            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                XtraMessageBox.Show(Localizer.GetString("Sid.Frm_Print_PrinterNotFound"), Localizer.GetString("Sid.Frm_Print_Print"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Printing starts only if the user confirms; Cancel leaves the document untouched.
            DialogResult result = _printDlg.ShowDialog(_owner);

            if (result == DialogResult.OK)
            {
                _printDoc.Print();
            }
        }

        /// <summary>
        /// Prints straight to the printer and settings already stored in the shared document, with
        /// no dialog.
        /// </summary>
        public void PrintDirect(object sender, EventArgs e)
        {
            if (_printDoc == null)
            {
                return;
            }

            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                XtraMessageBox.Show(Localizer.GetString("Sid.Frm_Print_PrinterNotFound"), Localizer.GetString("Sid.Frm_Print_Print"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            _printDoc.Print();
        }

        public void SetRichText(EmoticonRichTextBox textBox)
        {
            _textBox = textBox;
        }

        public void SaveRTF(object sender, EventArgs e)
        {
            // Saves under the documents folder using the sanitized name, for example
            // <MyDocumentPath>\Chat_ A_B.rtf.
            string fileName = string.Format(@"{0}\{1}.rtf", CoreUtils.MyDocumentPath, DocumentFileName);
            
            // The folder is created first so that saving into a missing documents folder does not
            // fail.
            if (!Directory.Exists(CoreUtils.MyDocumentPath))
            {
                Directory.CreateDirectory(CoreUtils.MyDocumentPath);
            }

            _textBox.SaveFile(fileName, RichTextBoxStreamType.RichText);
            MessageBox.Show(fileName + Localizer.GetString("Sid.Frm_Print_SaveTo"), Localizer.GetString("Sid.Frm_Print_DocSave"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void SaveAs(object sender, EventArgs e)
        {
            // The dialog proposes DocumentName plus .rtf in the documents folder; the file is
            // written only if the user confirms.
            string fileName = DocumentName + ".rtf";

            using (SaveFileDialog saveDialog = CoreUtils.CreateSaveFileDialog())
            {
                saveDialog.Filter = Localizer.GetString("Sid.Frm_Print_Filter") + @" (*.rtf)|*.rtf";
                saveDialog.FilterIndex = 0;
                saveDialog.InitialDirectory = CoreUtils.MyDocumentPath;
                saveDialog.SupportMultiDottedExtensions = true;
                saveDialog.Title = Localizer.GetString("Sid.Frm_Print_SelectFolder");
                saveDialog.FileName = fileName;

                DialogResult dlgResult = saveDialog.ShowDialog();

                if (dlgResult == DialogResult.OK)
                {
                    _textBox.SaveFile(saveDialog.FileName, RichTextBoxStreamType.RichText);
                }
            }
        }

        /// <summary>
        /// Runs at the start of every job, preview included, so each render starts from character
        /// 0; without it, a print after a preview would begin where the preview ended.
        /// </summary>
        private void BeginPrint(object sender, PrintEventArgs e)
        {
            _checkPrint = 0;
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            // With no text box attached, nothing is drawn and HasMorePages keeps its default of
            // false, so the job ends after one blank page.
            if (_textBox == null)
            {
                return;
            }

            // Prints from the cursor to the end of the text; the returned position becomes the
            // start of the next page.
            _checkPrint = _textBox.Print(_checkPrint, _textBox.TextLength, e);
            
            // Example: with 5,000 characters and a page that ends at 1,800, HasMorePages is set
            // and the next PrintPage call starts at 1,800; once the position reaches 5,000, the
            // job ends.
            if (_checkPrint < _textBox.TextLength)
            {
                e.HasMorePages = true;
                return;
            }

            e.HasMorePages = false;
        }
    }
}
