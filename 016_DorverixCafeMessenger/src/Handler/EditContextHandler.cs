/*
 * Builds one context menu with Cut, Copy, Paste and Select All entries, attaches that single menu
 * to each control passed in, and runs the chosen command against whatever TextBoxBase is held in
 * TargetTextBox. Before the menu opens, BeforePopup sets each entry's Enabled and Visible state
 * from the matching flag properties and the current selection. A click goes through ItemClick,
 * which dispatches on the item's action string to OnCopy, OnCut, OnPaste or OnSelectAll. Each
 * command first raises its matching CancelEventHandler event, and a handler that sets Cancel stops
 * the clipboard or selection change. With HtmlToImage on and an EmoticonRichTextBox target, HTML
 * tables from the clipboard are pasted as image controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.Handler
{
    /// <summary>
    /// TextBoxBase에 지원하는 편집 메뉴 핸들러
    /// </summary>
    class EditContextHandler:IDisposable
    {
        /// <summary>
        /// These strings are compared with the Action of the UxBarItem stored in each menu item's
        /// Tag. An entry whose action matches none of them is left alone by BeforeTextBox and
        /// ignored by ItemClick.
        /// </summary>
        private const string ActionCopy = "txt_copy";
        private const string ActionCut = "txt_cut";
        private const string ActionPaste = "txt_paste";
        private const string ActionSelectAll = "txt_select_all";

        #region Event Region

        // TextBoxBase
        public event CancelEventHandler Copy;
        /// <summary>
        /// Like Copy, each of these events is raised just before its command runs. Setting Cancel
        /// on the passed CancelEventArgs skips the clipboard or selection work.
        /// </summary>
        public event CancelEventHandler Cut;
        public event CancelEventHandler Paste;
        public event CancelEventHandler SelectAll;
        #endregion

        /// <summary>
        /// Every command and the opening logic act on this box. Nothing here sets it from the
        /// control the menu was opened on, so the caller must point it at the right box before the
        /// menu is used.
        /// </summary>
        public TextBoxBase TargetTextBox{get;set;}
        /// <summary>
        /// The Enable flags gate both the menu state and the command itself, and all start true in
        /// the constructor. For Copy and Cut, a true flag only allows the item to be enabled,
        /// because a non-empty selection is also required.
        /// </summary>
        public bool CopyEnable{get;set;}
        public bool CutEnable{get;set;}
        public bool PasteEnable { get; set; }
        public bool SelectAllEnable { get; set; }
        public bool CopyVisible { get; set; }
        public bool CutVisible { get; set; }
        public bool PasteVisible { get; set; }
        public bool SelectAllVisible { get; set; }
        /// <summary>
        /// When true, OnPaste tries to turn HTML clipboard content containing a table into an image
        /// control. It starts false.
        /// </summary>
        public bool HtmlToImage { get; set; }

        private ContextMenuStrip _contextMenu;
        private ToolStripMenuItem _mnuCopy;
        private ToolStripMenuItem _mnuCut;
        private ToolStripMenuItem _mnuPaste;
        private ToolStripMenuItem _mnuSelectAll;
        
        #region Constructor Region

        /// <summary>
        /// Creates the four items from localized definitions, using small icons in silver mode and
        /// normal icons otherwise. It wires the Opening and ItemClicked handlers and assigns the
        /// same menu instance to every control in controls. A null array leaves the menu
        /// unattached.
        /// </summary>
        public EditContextHandler(Control owner,IContainer components,Control[] controls)
        {


            if (components == null)
            {
                components = new Container();
            }

            if (components != null)
            {
                components = new Container();
            }

            // Passing the container lets the menu be disposed along with that container's
            // components.
            _contextMenu = new ContextMenuStrip(components);
            UxBarItem itemCopy = UxBarItem.FromString(Localizer.GetString("Sid.Mnu_CTxtCopy"));
            UxBarItem itemCut = UxBarItem.FromString(Localizer.GetString("Sid.Mnu_CTxtCut"));
            UxBarItem itemPaste = UxBarItem.FromString(Localizer.GetString("Sid.Mnu_CTxtPaste"));
            UxBarItem itemSelectAll = UxBarItem.FromString(Localizer.GetString("Sid.Mnu_CTxtSelectAll"));

            IconSize iconSize = UIUtils.IsSilverMode ? IconSize.Small : IconSize.Normal;

            _mnuCopy = (ToolStripMenuItem)UxBarItem.CreateToolStripMenuItem(itemCopy, ResManager.GetIconImage(itemCopy.GlyphName, iconSize));
            _mnuCut = (ToolStripMenuItem)UxBarItem.CreateToolStripMenuItem(itemCut, ResManager.GetIconImage(itemCut.GlyphName, iconSize));
            _mnuPaste = (ToolStripMenuItem)UxBarItem.CreateToolStripMenuItem(itemPaste, ResManager.GetIconImage(itemPaste.GlyphName, iconSize));
            _mnuSelectAll = (ToolStripMenuItem)UxBarItem.CreateToolStripMenuItem(itemSelectAll, ResManager.GetIconImage(itemSelectAll.GlyphName, iconSize));

            // The add order sets the display order, so Cut appears above Copy even though Copy is
            // created first.
            _contextMenu.Items.Add(_mnuCut);
            _contextMenu.Items.Add(_mnuCopy);
            _contextMenu.Items.Add(_mnuPaste);
            _contextMenu.Items.Add(_mnuSelectAll);

            _contextMenu.Opening += BeforePopup;
            _contextMenu.ItemClicked += ItemClick;
 
            if (controls != null)
            {
                foreach (Control control in controls)
                {
                    control.ContextMenuStrip = _contextMenu;
                }
            }

            // The flags are reread on every opening and every click, so callers can change them at
            // any time after construction.
            CopyEnable = true;
            CutEnable = true;
            PasteEnable = true;
            SelectAllEnable = true;

            CopyVisible = true;
            CutVisible = true;
            PasteVisible = true;
            SelectAllVisible = true;

            HtmlToImage = false;
        }

        #endregion

 

        #region IDisposable 멤버

        public void Dispose()
        {

        }

        #endregion

        #region Event Handler Methods

        private void SizeModeChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region Public Method

        public void SetContextMenu(Control control)
        {
 
        }

        /// <summary>
        /// Handles the menu's Opening event. With no target, nothing is updated and the items keep
        /// the state from the previous opening; before any opening they are all enabled and
        /// visible.
        /// </summary>
        private void BeforePopup(object sender, CancelEventArgs e)
        {
            if (TargetTextBox == null)
            {
                return;
            }

            BeforeTextBox();
        }

        private void BeforeTextBox()
        {
            // Copy and Cut need selected text. For example, with SelectionLength 0 and CopyEnable
            // true, Copy is still disabled, while Paste and Select All depend only on their own
            // flags.
            bool isSelect = (TargetTextBox.SelectionLength > 0);

            foreach (ToolStripItem item in _contextMenu.Items)
            {
                // Items are recognised by the UxBarItem in their Tag, and an item without one is
                // skipped.
                UxBarItem uxBarItem = item.Tag as UxBarItem;

                if (uxBarItem == null)
                {
                    continue;
                }

                switch (uxBarItem.Action)
                {
                    case ActionCopy:
                        item.Enabled = CopyEnable ? isSelect : false;
                        item.Visible = CopyVisible;
                        break;
                    case ActionCut:
                        item.Enabled = CutEnable ? isSelect : false;
                        item.Visible = CutVisible;
                        break;                        
                    case ActionPaste:
                        item.Enabled = PasteEnable;
                        item.Visible = PasteVisible;
                        break;
                    case ActionSelectAll:
                        item.Enabled = SelectAllEnable;
                        item.Visible = SelectAllVisible;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns early when Copy is disabled or there is no target; otherwise it hands off to
        /// CopyTextBox.
        /// </summary>
        private void OnCopy()
        {
            if (!CopyEnable)
            {
                return;
            }

            if (TargetTextBox == null)
            {
                return;
            }

            // TextBoxBase
            if (TargetTextBox != null)
            {
                CopyTextBox();
            }
        }

        /// <summary>
        /// Does nothing, and raises no event, when the selection is empty. Otherwise it raises Copy
        /// and puts the selected text on the clipboard unless a handler cancelled.
        /// </summary>
        private void CopyTextBox()
        {
            TextBoxBase textBox = TargetTextBox as TextBoxBase;

            if (textBox.SelectionLength == 0)
            {
                return;
            }

            CancelEventArgs ce = new CancelEventArgs();

            if (Copy != null)
            {
                Copy(this, ce);
            }


            if(!ce.Cancel)
            {
                Clipboard.SetText(textBox.SelectedText);
            }
        }

        /// <summary>
        /// Follows the same checks and event order as copying. The text goes to the clipboard
        /// before the selection is replaced with an empty string, so the clipboard receives the
        /// text that is being removed.
        /// </summary>
        private void OnCut()
        {
            if (!CutEnable)
            {
                return;
            }

            if (TargetTextBox == null)
            {
                return;
            }

            TextBoxBase textBox = TargetTextBox as TextBoxBase;

            if (textBox.SelectionLength == 0)
            {
                return;
            }

            CancelEventArgs ce = new CancelEventArgs();

            if (Cut != null)
            {
                Cut(this, ce);
            }

            if (!ce.Cancel)
            {
                Clipboard.SetText(textBox.SelectedText);
                textBox.SelectedText = string.Empty;
            }
        }

        /// <summary>
        /// After the Paste event, non-HTML clipboard data and HTML with HtmlToImage off both fall
        /// back to the box's own Paste. With HtmlToImage on, the image and table routes below are
        /// tried, and both require an EmoticonRichTextBox target.
        /// </summary>
        private void OnPaste()
        {
            if (!PasteEnable)
            {
                return;
            }

            if (TargetTextBox == null)
            {
                return;
            }

            CancelEventArgs ce = new CancelEventArgs();

            if (Paste != null)
            {
                Paste(this, ce);
            }

            if (!ce.Cancel)
            {                
                string html = string.Empty;

                if (Clipboard.ContainsData(DataFormats.Html))
                {
                    string clip = Clipboard.GetText(TextDataFormat.Html);

                    if (HtmlToImage)
                    {
                        // HTML Clipboard 이미지가 있고 EmoticonRichTextBox 일때만

                        if (Clipboard.ContainsImage() && TargetTextBox is Dorverix.Windows.Forms.EmoticonRichTextBox)
                        {
                            // When the clipboard holds both HTML and an image, the clipboard image
                            // itself is inserted rather than a rendering of the HTML.
                            PictureBox PictureBox = new PictureBox();
                            Bitmap img = new Bitmap(Clipboard.GetImage());
                            PictureBox.Image = img;
                            PictureBox.Width = img.Width;
                            PictureBox.Height = img.Height;

                            // The HTML is read through the Win32 helper using the handle of the
                            // target's form, so the target must be placed on a form.
                            string htmlClip = Dorverix.Windows.Win32.GetHTMLClipboard(TargetTextBox.FindForm().Handle);
                            string styleClip = string.Empty;
                            int styleStart = htmlClip.IndexOf("<style>", StringComparison.CurrentCultureIgnoreCase);
                            int styleEnd = htmlClip.IndexOf("</style>", StringComparison.CurrentCultureIgnoreCase);
	                        // Only the first style block is taken, and only when "<style>" is
	                        // found past index 0 and its closing tag comes after it; otherwise
	                        // styleClip stays empty.
	                        if (styleStart > 0 && styleEnd > styleStart)
	                        {
                                // The length runs to the end of the closing tag. For example,
                                // start 10 and end 40 give 48 minus 10, which is 38 characters,
                                // covering indices 10 through 47.
                                styleClip = htmlClip.Substring(styleStart, (styleEnd + "</style>".Length) - styleStart);
	                        }
                            
                            string tableClip = string.Empty;
                            int tableStart = htmlClip.IndexOf("<table", StringComparison.CurrentCultureIgnoreCase);
                            int tableEnd = htmlClip.IndexOf("</table>", StringComparison.CurrentCultureIgnoreCase);
	                        if (tableStart > 0 && tableEnd > tableStart)
	                        {
                                tableClip = htmlClip.Substring(tableStart, (tableEnd + "</table>".Length) - tableStart);
	                        }

                            // Without an extractable table, the image is not used and a normal
                            // paste happens instead.
                            if (string.IsNullOrEmpty(tableClip))
                            {
                                // Table이 없을경우(Image는 선택했지만 Table은 빈영역일때)
                                TargetTextBox.Paste();
                                return;
                            }

                            // The control's Tag keeps the style and table markup alongside the
                            // image.
                            PictureBox.Tag = styleClip + tableClip;
                            ((Dorverix.Windows.Forms.EmoticonRichTextBox)TargetTextBox).InsertControl(PictureBox);
                            return;
                        }

                        // HTML Clipboard가 HTML TABLE 요소를 가지고 있고
                        string clipboardText = Dorverix.Windows.Win32.GetHTMLClipboard(TargetTextBox.FindForm().Handle);
                        // This handles a table without a clipboard image: the table is rendered in
                        // a WebBrowser that is never shown, and the rendered result is captured as
                        // an image.
                        if (clipboardText.IndexOf("<table", StringComparison.CurrentCultureIgnoreCase) > -1 && TargetTextBox is Dorverix.Windows.Forms.EmoticonRichTextBox)
	                    {
                            // 임시로 HTML을 그려보기 위한 WebBrowser control 생성
                            WebBrowser web = new WebBrowser();

                            // An exception while extracting the markup or loading it into the
                            // browser falls back to a normal paste.
                            try
	                        {
                                // HTML TABLE 요소가 아닌 HTML 내부의 STYLE 요소 분리
                                string style = string.Empty;
                                int styleStart = clipboardText.IndexOf("<style>", StringComparison.CurrentCultureIgnoreCase);
                                int styleEnd = clipboardText.IndexOf("</style>", StringComparison.CurrentCultureIgnoreCase);
		                        if (styleStart > 0 && styleEnd > styleStart)
	                        	{
                                    style = clipboardText.Substring(styleStart, (styleEnd + "</style>".Length) - styleStart);
        	                    }

                                // HTML TABLE 요소를 분리
                                string table = string.Empty;
                                int tableStart = clipboardText.IndexOf("<table", StringComparison.CurrentCultureIgnoreCase);
                                int tableEnd = clipboardText.IndexOf("</table>", StringComparison.CurrentCultureIgnoreCase);
	                            if (tableStart > 0 && tableEnd > tableStart)
	                            {
                                    table = clipboardText.Substring(tableStart, (tableEnd + "</table>".Length) - tableStart);
    	                        }

                                // WebBrowser에 분리한 TABLE 요소를 출력하기 위해 분리한 STYLE 요소와 분리한 TABLE 요소를 같이 출력
                                web.DocumentText = style + table;

                                // 이미지변환은 Browser에 그려진 다음에 변환 가능하기 때문에 이벤트 사용
                                web.DocumentCompleted += (snd, e2) =>
                                {
                                                                
                                    // DocumentCompleted fires only once rendering has finished, so
                                    // the insertion happens after OnPaste has already returned.
                                    // The body's scroll rectangle gives the size of the rendered
                                    // content.
                                    int docWidth = web.Document.Body.ScrollRectangle.Width;
                                    int docHeight = web.Document.Body.ScrollRectangle.Height;

                                    // 읽을 수 있는 가장 큰 Width 값으로 지정(그렇지 않으면 콘솔에 한줄로 쓰는 형식으로 Rect가 지정됨)
                                    web.Size = new Size(Math.Max(TargetTextBox.Width, docWidth), docHeight);

                                    // The width is the larger of the box width and the content
                                    // width. For example, a box 300 wide with content 250 wide
                                    // gives a bitmap 300 wide, while content 420 wide gives 420;
                                    // the height is always the content height.
                                    Bitmap img = new Bitmap(Math.Max(TargetTextBox.Width, docWidth), docHeight);
                                    web.DrawToBitmap(img, new Rectangle(0, 0, img.Width, img.Height));

                                    PictureBox pictureBox = new PictureBox();
                                    pictureBox.Image = img;
                                    pictureBox.Width = img.Width;
                                    pictureBox.Height = img.Height;

                                    // Picture Tag에는 STYLE 요소와 TABLE 요소를 같이 지정
                                    pictureBox.Tag = style + table;
                                    ((Dorverix.Windows.Forms.EmoticonRichTextBox)TargetTextBox).InsertControl(pictureBox);

                                    // The browser is disposed inside the handler, after its
                                    // drawing has been copied into the bitmap.
                                    web.Dispose();
                                    web = null;
                                };
                            }
                            catch (Exception)
	                        {
                                // 예상치 못한 문제가 있을 경우 Paste 명령 실행
                                TargetTextBox.Paste();
                            }
	                    }
                        else
                        {
                            // HTML TABLE 요소가 아닐경우 Paste 명령 실행
                            TargetTextBox.Paste();
                            return;
                        }  
                    }
                    else
                    {
                        // HTML Clipboard에 Text가 포함되어 있고 HTML TABLE 요소가 아닐경우 Paste 명령 실행
                        TargetTextBox.Paste();
                        return;
                    }
                }
                else
                {
                    #region 나머지 클립보드 처리

                    string text = Clipboard.GetText();
                    TargetTextBox.Paste();

                    #endregion
                }
                
            }
        }

        /// <summary>
        /// Returns early when Select All is disabled or there is no target; otherwise it hands off
        /// to OnSelectAllTextBox.
        /// </summary>
        private void OnSelectAll()
        {
            if (!SelectAllEnable)
            {
                return;
            }

            if (TargetTextBox == null)
            {
                return;
            }

            // TextBoxBase
            if (TargetTextBox != null)
            {
                OnSelectAllTextBox();
            }
        }

        private void OnSelectAllTextBox()
        {
            // Raises SelectAll, then, unless cancelled, selects from position 0 through
            // TextLength. Layout is suspended around the two selection assignments.
            CancelEventArgs ce = new CancelEventArgs();

            if (SelectAll != null)
            {
                SelectAll(this, ce);
            }

            if (!ce.Cancel)
            {
                TextBoxBase textBox = TargetTextBox as TextBoxBase;
                textBox.SuspendLayout();
                textBox.SelectionStart = 0;
                textBox.SelectionLength = textBox.TextLength;
                textBox.ResumeLayout();
            }
        }

        #endregion

        /// <summary>
        /// Maps the clicked entry's action to its command. Each command rechecks its own Enable
        /// flag, so a flag cleared after the menu opened still blocks the action.
        /// </summary>
        private void ItemClick(object sender, ToolStripItemClickedEventArgs e)
        {
            UxBarItem uxBarItem = e.ClickedItem.Tag as UxBarItem;

            if (uxBarItem == null)
            {
                return;
            }

            switch (uxBarItem.Action)
            {
                case ActionCopy:
                    OnCopy();
                   break;
                case ActionCut:
                    OnCut();
                    break;
                case ActionPaste:
                    OnPaste();
                    break;
                case ActionSelectAll:
                    OnSelectAll();
                    break;
            }
        }

        public void ShowPopup(Point point)
        {
        }
    }
}
