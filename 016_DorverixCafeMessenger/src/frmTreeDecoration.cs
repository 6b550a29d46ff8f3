/*
 * Lets the user choose a decoration style for the organization tree, edit each node state's font,
 * colour and effects, and watch the result on a preview tree before saving it. The constructor
 * loads sample group and user tables into the preview tree, fills the font list, and builds both
 * the style list and the six node-state entries. Selecting a style sets _currentStyle and the
 * preview tree's Style. Selecting a state entry copies that entry's values into the editors while
 * _isCustomChanged is false. Any later editor change is written back into _currentStyleItem by
 * FontStyleChanged, and OK writes _currentStyle to the current tree style file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.Drawing;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// ##### 트리 꾸미기 #####
    /// </summary>
    internal class frmTreeDecoration : UxForm
    {
        /// <summary>
        /// Used as both the top and the root group value of the preview tree, so the sample group
        /// hierarchy is read from this one value.
        /// </summary>
        private const int GroupRootValue = 1;

        /// <summary>
        /// Sample data for the preview tree, filled from XML held in the localized string
        /// resources.
        /// </summary>
        UserTable _user;
        GroupTable _group;

        /// <summary>
        /// _decoStyleList is the DataSource of cboStyle and is refilled by LoadDecoStyleList.
        /// _decoItemList holds the six node-state entries bound to cboItem.
        /// </summary>
        List<DecoStyle> _decoStyleList;
        List<DecoStyleItem> _decoItemList;

        /// <summary>
        /// _currentStyle is the collection shown in the preview and written on OK; it is null while
        /// a style with an unsupported font is selected. _currentStyleItem is the entry inside it
        /// that the editors change in place, so edits also live on in the DecoStyle held in
        /// _decoStyleList.
        /// </summary>
        DecoTreeInfoCollection _currentStyle;
        DecoTreeInfo _currentStyleItem;

        /// <summary>
        /// File extension used as the search pattern when scanning the design folder for style
        /// files.
        /// </summary>
        readonly string DesignFileExtension = GetStr("Sid.File_Ext_Design");

        /// <summary>
        /// Guard flag that is false only while DecoStyleItemChanged loads an entry into the
        /// editors. The CheckedChanged and BackColorChanged events raised during loading must not
        /// write half-loaded values back into the entry.
        /// </summary>
        bool _isCustomChanged = true;

        /// <summary>
        /// One colour popup is reused for every click. _isSelectedColor records whether a colour
        /// was actually picked while the popup was open, so closing it without a pick reverts the
        /// hover preview.
        /// </summary>
        ThemeColorDialog _colorDialog;
        bool _isSelectedColor;

        private IContainer components;
        private Label lblInfo;
        private Label lblTopLine;
        private EdgeButton btnOk;
        private Panel pnl_Bottom;
        private EdgeButton btnCancel;
        private EdgeButton btnInit;
        private Panel panel1;
        private Panel panel4;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblSyle;
        private ComboBox cboStyle;
        private Label lblEffect;
        private Label lblSelect;
        private Button btnColor;
        private Label lblColor;
        private ComboBox cboItem;
        private Label lblFont;
        private ComboBox cboFont;
        private Panel panel3;
        private CheckBox chkStrikeOut;
        private CheckBox chkUnderLine;
        private CheckBox chkItalic;
        private CheckBox chkBold;
        private Panel panel2;
        private GroupControl grpPreview;
        private OrganizationTreeView tree;

        /// <summary>
        /// The same field as _currentStyle; after OK it holds the style that was written to the
        /// file.
        /// </summary>
        public DecoTreeInfoCollection CurrentStyle
        {
            get { return _currentStyle; }
            set { _currentStyle = value; }
        }

        /// <summary>
        /// Falls back to SkinUtil.DefaultFontName when nothing is selected or the selected item is
        /// not a non-empty string.
        /// </summary>
        string CurrentFontName
        {
            get
            {
                if (this.cboFont.SelectedIndex == -1)
                    return SkinUtil.DefaultFontName;

                string name = this.cboFont.SelectedItem as string;
                if(String.IsNullOrEmpty(name))
                    return SkinUtil.DefaultFontName;

                return name;
            }
        }

        /// <summary>
        /// Staged colour that FontStyleChanged writes to the entry. Hovering in the colour popup
        /// changes it without touching btnColor.
        /// </summary>
        Color _fontColor;
        Color FontColor
        {
            get { return _fontColor; }
            set { _fontColor = value; }
        }

        /// <summary>
        /// FontSize and FontPadding have no editor on this form; they are copied from the loaded
        /// entry so that the write-back keeps them unchanged.
        /// </summary>
        float _fontSize;
        float FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        Padding _fontPadding;
        Padding FontPadding
        {
            get { return _fontPadding; }
            set { _fontPadding = value; }
        }

        /// <summary>
        /// Lets the caller recolour the top info label.
        /// </summary>
        public Color InfoBackColor
        {
            get { return lblInfo.BackColor; }
            set { lblInfo.BackColor = value; }
        }
        
        public frmTreeDecoration()
        {
            InitializeComponent();

            // Layout stays suspended for all the localization and data setup and resumes at the
            // end of the constructor.
            base.SuspendLayout();

            this.Icon = ResManager.GetIcon("tree_deco");
            this.Text = GetStr("Sid.Frm_Deco_Cap");
            this.grpPreview.Appearance.Font = this.Font;

            this.lblInfo.Height = UIUtils.GetTopPanelHeight();
            this.pnl_Bottom.Height = UIUtils.GetBottomPanelHeight();

            btnOk.Text = GetStr("Sid.Frm_Button_Ok");
            this.btnCancel.Text = GetStr("Sid.Frm_Button_Cancel");

            this.lblSyle.Text = GetStr("Sid.Frm_Deco_Style");
            this.lblSelect.Text = GetStr("Sid.Frm_Deco_Select");
            this.lblFont.Text = GetStr("Sid.Frm_Deco_Font");
            this.lblColor.Text = GetStr("Sid.Frm_Deco_Color");
            this.lblEffect.Text = GetStr("Sid.Frm_Deco_Effect");

            // CaseSensitive is set before ReadXml fills the table.
            _user = new UserTable { CaseSensitive = true };
            _group = new GroupTable();

            if (this.DesignMode == false)
            {
                // Each StringReader is disposed right after its table has been read.
                System.IO.TextReader reader = new System.IO.StringReader(GetStr("Sid.Frm_Deco_UserXml"));
                _user.ReadXml(reader);
                reader.Dispose();
                reader = new System.IO.StringReader(GetStr("Sid.Frm_Deco_GroupXml"));
                _group.ReadXml(reader);
                reader.Dispose();
            }

            // The preview tree is given the sample tables and bound once here; later code changes
            // only its Style and repaints it.
            this.tree.IgnoreStyleChangedEvent = true;
            this.tree.Initialize();
            this.tree.GroupTopValue = GroupRootValue;
            this.tree.GroupRootValue = GroupRootValue;
            this.tree.SetData(_group, _user);
            this.tree.Invalidate();
            this.tree.DataBind();

            _colorDialog = new ThemeColorDialog();

            // The font combo lists every installed family name and is owner-drawn by
            // FontComboBoxBackColor.
            InstalledFontCollection fonts = new InstalledFontCollection();
            this.cboFont.BeginUpdate();
            foreach (FontFamily fontFamily in fonts.Families)
            {
                this.cboFont.Items.Add(fontFamily.Name);
            }
            this.cboFont.DrawItem += new DrawItemEventHandler(FontComboBoxBackColor);
            this.cboFont.EndUpdate();

            // Both lists are built before any change handler below is attached. Filling and
            // binding them therefore never writes into a style entry, and the first style is
            // applied from OnLoad.
            InitializeDecoStyle();
            InitializeDecoStyleItem();

            this.cboFont.SelectedIndexChanged += new EventHandler(SelectedFontChanged);
            this.chkBold.CheckedChanged += new EventHandler(FontStyleChanged);
            this.chkItalic.CheckedChanged += new EventHandler(FontStyleChanged);
            this.chkStrikeOut.CheckedChanged += new EventHandler(FontStyleChanged);
            this.chkUnderLine.CheckedChanged += new EventHandler(FontStyleChanged);
            // A change of the colour button's background is treated like an effect change, so
            // committing a colour through btnColor also writes the entry.
            this.btnColor.BackColorChanged += new EventHandler(FontStyleChanged);

            this.btnColor.Click += new EventHandler(ShowColorDialogBox);

            this.btnOk.Click += new EventHandler(CurrentInfoSave);
            this.btnCancel.Click += new EventHandler(btnCancel_Click);

            base.ResumeLayout();
        }

        private static string GetStr(string name)
        {
            return Localizer.GetString(name);
        }
        
        protected override void OnLoad(EventArgs e)
        {
            // DecoStyleChanged is called directly so the preview and editors show the initially
            // selected style, whether or not a selection event fired while the combos were being
            // bound.
            base.OnLoad(e);

            DecoStyleChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 스타일 리스트 로드
        /// </summary>
        private void LoadDecoStyleList()
        {
            // The list is built in this order: the saved current style, then the style files in
            // the design folder, then the built-in default, which is added only when nothing else
            // was found.
            this.cboStyle.SuspendLayout();

            _decoStyleList.Clear();

            DecoTreeInfoCollection style = null;

            // 현재 스타일
            style = ClientUtils.GetCurrentTreeStyle();
            // The saved style is accepted only when it has exactly six entries, one for each
            // node-state entry in cboItem.
            if (style != null && style.Count == 6)
                DecoStyleAdd(style, true);

            // 디자인 스타일
            string path = CoreUtils.RootPath + "\\design";
            DirectoryInfo info = new DirectoryInfo(path.ConvertFolderPath());
            if (info.Exists)
            {
                // AllDirectories makes files in subfolders of the design folder count as well.
                // Each file is read into its own new collection.
                FileInfo[] files = info.GetFiles("*" + this.DesignFileExtension, SearchOption.AllDirectories);
                foreach (FileInfo file in files)
                {
                    style = new DecoTreeInfoCollection();
                    style.ReadXml(file.FullName);
                    DecoStyleAdd(style, false);
                }
            }

            if (_decoStyleList.Count == 0)
            {
                style = CreateDefaultDecoStyle();
                DecoStyleAdd(style, false);
            }

            // Selection is reset only on combos that are already bound. On the first call, from
            // InitializeDecoStyle, both DataSources are still null, so this step is skipped.
            if (0 < _decoStyleList.Count)
            {
                if (this.cboStyle.DataSource != null)
                    this.cboStyle.SelectedIndex = 0;

                if (this.cboItem.DataSource != null)
                    this.cboItem.SelectedIndex = 0;
            }

            this.cboStyle.ResumeLayout();
        }

        /// <summary>
        /// 목록 추가
        /// </summary>
        private void DecoStyleAdd(DecoTreeInfoCollection style, bool isCurrentStyle)
        {
            // The saved style's display name is prefixed with a localized label. The style is
            // flagged as not supported as soon as any entry's font fails FontTest.Test; the loop
            // stops at the first failure, and an empty collection counts as supported.
            string name = style.Text;
            FontTestInfo font = null;
            bool isNotSupported = false;

            if (isCurrentStyle)
            {
                name = String.Format("{0} {1}", GetStr("Sid.Frm_Deco_Current"), name);
            }

            foreach (DecoTreeInfo item in style)
            {
                font = FontTest.Test(item.FontName);
                if (font == null)
                {
                    isNotSupported = true;
                    break;
                }
            }

            _decoStyleList.Add(new DecoStyle(name, style, isNotSupported));
        }

        /// <summary>
        /// 디폴트 스타일
        /// </summary>
        private DecoTreeInfoCollection CreateDefaultDecoStyle()
        {
            // Builds six entries with identical font name, system font size, regular style and
            // black text, one for each node type and state pair, in the same order as the entries
            // in InitializeDecoStyleItem.
            DecoTreeInfoCollection style = new DecoTreeInfoCollection();
            style.Text = GetStr("Sid.Frm_Deco_DefaultStyle");

            DecoTreeInfo item = null;

            item = new DecoTreeInfo
            {
                FontName = "맑은 고딕",
                FontSize = UIUtils.GetFontSize(),
                FontStyle = FontStyle.Regular,
                ForeColor = Color.Black,
                NodeType = TreeNodeType.Group,
                State = TreeNodeStates.Default,
            };
            style.Add(item);

            item = new DecoTreeInfo
            {
                FontName = "맑은 고딕",
                FontSize = UIUtils.GetFontSize(),
                FontStyle = FontStyle.Regular,
                ForeColor = Color.Black,
                NodeType = TreeNodeType.Group,
                State = TreeNodeStates.Selected
            };
            style.Add(item);

            item = new DecoTreeInfo
            {
                FontName = "맑은 고딕",
                FontSize = UIUtils.GetFontSize(),
                FontStyle = FontStyle.Regular,
                ForeColor = Color.Black,
                NodeType = TreeNodeType.Group,
                State = TreeNodeStates.Focused | TreeNodeStates.Selected,
            };
            style.Add(item);

            item = new DecoTreeInfo
            {
                FontName = "맑은 고딕",
                FontSize = UIUtils.GetFontSize(),
                FontStyle = FontStyle.Regular,
                ForeColor = Color.Black,
                NodeType = TreeNodeType.Item,
                State = TreeNodeStates.Default,
            };
            style.Add(item);

            item = new DecoTreeInfo
            {
                FontName = "맑은 고딕",
                FontSize = UIUtils.GetFontSize(),
                FontStyle = FontStyle.Regular,
                ForeColor = Color.Black,
                NodeType = TreeNodeType.Item,
                State = TreeNodeStates.Selected
            };
            style.Add(item);

            item = new DecoTreeInfo
            {
                FontName = "맑은 고딕",
                FontSize = UIUtils.GetFontSize(),
                FontStyle = FontStyle.Regular,
                ForeColor = Color.Black,
                NodeType = TreeNodeType.Item,
                State = TreeNodeStates.Focused | TreeNodeStates.Selected,
            };
            style.Add(item);

            return style;
        }
        
        private void InitializeDecoStyle()
        {
            // The list object is created before LoadDecoStyleList, which clears and fills it.
            _decoStyleList = new List<DecoStyle>();

            LoadDecoStyleList();

            // With ValueMember "Style", SelectedValue returns the DecoTreeInfoCollection that
            // DecoStyleChanged casts.
            this.cboStyle.DisplayMember = "Name";
            this.cboStyle.ValueMember = "Style";
            this.cboStyle.DataSource = _decoStyleList;
            this.cboStyle.DrawItem += new DrawItemEventHandler(StyleComboBoxBackColor);
            this.cboStyle.ItemHeight = UIUtils.GetListItemHeight();

            this.cboStyle.SelectedIndexChanged += new EventHandler(DecoStyleChanged);
            // The selection handler is attached before the index is set, and DecoStyleChanged
            // handles being called while cboItem is still unbound.
            this.cboStyle.SelectedIndex = 0;
        }

        /// <summary>
        /// 스타일 아이템 초기화
        /// </summary>
        protected virtual void InitializeDecoStyleItem()
        {
            // Each entry's ID is DecoTreeInfo.ConvertID of its node type and state. It is the same
            // key that DecoStyleItemChanged passes to _currentStyle.Find and that PreviewDataTable
            // stores in its id column.
            TreeNodeType group = TreeNodeType.Group;
            TreeNodeType item = TreeNodeType.Item;

            _decoItemList = new List<DecoStyleItem>();
            
            _decoItemList.Add(new DecoStyleItem(DecoTreeInfo.ConvertID(group, TreeNodeStates.Default), GetStr("Sid.Frm_Deco_Group_Normal")));
            _decoItemList.Add(new DecoStyleItem(DecoTreeInfo.ConvertID(group, TreeNodeStates.Selected), GetStr("Sid.Frm_Deco_Group_Selected")));
            _decoItemList.Add(new DecoStyleItem(DecoTreeInfo.ConvertID(group, TreeNodeStates.Focused | TreeNodeStates.Selected), GetStr("Sid.Frm_Deco_Group_Focused")));
            _decoItemList.Add(new DecoStyleItem(DecoTreeInfo.ConvertID(item, TreeNodeStates.Default), GetStr("Sid.Frm_Deco_Item_Normal")));
            _decoItemList.Add(new DecoStyleItem(DecoTreeInfo.ConvertID(item, TreeNodeStates.Selected), GetStr("Sid.Frm_Deco_Item_Selected")));
            _decoItemList.Add(new DecoStyleItem(DecoTreeInfo.ConvertID(item, TreeNodeStates.Focused | TreeNodeStates.Selected), GetStr("Sid.Frm_Deco_Item_Focused")));

            this.cboItem.ItemHeight = UIUtils.GetListItemHeight();            
            this.cboItem.DisplayMember = "Name";
            // With ValueMember "ID", SelectedValue is a boxed int, which DecoStyleItemChanged
            // unboxes.
            this.cboItem.ValueMember = "ID";
            this.cboItem.DataSource = _decoItemList;
            this.cboItem.DrawItem += new DrawItemEventHandler(ItemComboBoxBackColor);
            this.cboItem.SelectedValueChanged += new EventHandler(DecoStyleItemChanged);
        }

        /// <summary>
        /// 아이템 목록 그리기
        /// </summary>
        private void ItemComboBoxBackColor(Object sender, DrawItemEventArgs e)
        {
            // e.Index is -1 when the closed box is drawn with no selection; index 0 is used
            // instead, so the first entry's name appears. Nothing is drawn if the item is not a
            // DecoStyleItem.
            int indexes = e.Index >= 0 ? e.Index : 0;
            Brush brush = Brushes.Black;

            DecoStyleItem item = ((ComboBox)sender).Items[indexes] as DecoStyleItem;
            if (item != null)
            {
                string value = item.Name;

                e.DrawBackground();
                e.Graphics.DrawString(value, e.Font, brush,
                        e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// 스타일 목록 그리기
        /// </summary>
        private void StyleComboBoxBackColor(Object sender, DrawItemEventArgs e)
        {
            // Same drawing as the item combo, but showing DecoStyle.Name.
            int indexes = e.Index >= 0 ? e.Index : 0;
            Brush brush = Brushes.Black;

            DecoStyle item = ((ComboBox)sender).Items[indexes] as DecoStyle;
            if (item != null)
            {
                string value = item.Name;

                e.DrawBackground();
                e.Graphics.DrawString(value, e.Font, brush,
                        e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// 폰트 목록 그리기
        /// </summary>
        private void FontComboBoxBackColor(Object sender, DrawItemEventArgs e)
        {
            // Font entries are plain strings, so ToString gives the family name. Every entry is
            // drawn in the combo's own font, not in the listed font.
            int indexes = e.Index >= 0 ? e.Index : 0;
            Brush brush = Brushes.Black;

            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                string value = combo.Items[indexes].ToString();

                e.DrawBackground();
                e.Graphics.DrawString(value, e.Font, brush,
                        e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// 스타일 선택
        /// </summary>
        private void DecoStyleChanged(Object sender, EventArgs e)
        {
            // With no style selected the state selection is cleared too, and the editors keep
            // their last values.
            if (this.cboStyle.SelectedIndex == -1)
            {
                this.cboItem.SelectedIndex = -1;
                return;
            }

            DecoStyle style = this.cboStyle.SelectedItem as DecoStyle;
            if (style != null)
            {
                // The editors are enabled only for styles whose fonts all passed FontTest.
                SetEditable(style.IsNotSupported == false);

                if (style.IsNotSupported)
                {
                    // For an unsupported style the preview loses its style, and the state
                    // selection is cleared so no entry can be edited. The user then sees either a
                    // message naming the style or, when the style has description HTML, that HTML
                    // in a modeless browser window.
                    _currentStyle = null;
                    this.tree.Style = _currentStyle;
                    this.tree.Invalidate();
                    this.cboItem.SelectedIndex = -1;

                    if (String.IsNullOrEmpty(style.Style.DescriptionHtml))
                    {
                        XtraMessageBox.Show(String.Format(GetStr("Sid.Frm_Deco_Font_UnDefined"), style.Name), 
                                            String.Format("{0} {1}", GetStr("Sid.Frm_Deco_Cap"), GetStr("Sid.Frm_Txt_Information")), 
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                        return;
                    }

                    String html = style.Style.DescriptionHtml;
                    // The [IMG_PATH] placeholder in the description HTML is replaced with the
                    // Help\Images folder under the application root.
                    html = html.Replace("[IMG_PATH]", CoreUtils.RootPath + "\\Help\\Images\\");

                    frmWebBrowser browser = new frmWebBrowser(html);
                    browser.Icon = this.Icon;
                    browser.Text = String.Format("{0} {1}", GetStr("Sid.Frm_Deco_Cap"), GetStr("Sid.Frm_Txt_Information"));
                    browser.Size = new Size(536, 394);
                    browser.StartPosition = FormStartPosition.CenterParent;
                    browser.Show(this);
                }
                else
                {
                    // This is the same collection object held in the list, so edits made here
                    // persist when the user switches styles and later switches back.
                    _currentStyle = (DecoTreeInfoCollection)this.cboStyle.SelectedValue;
                    if (_currentStyle != null)
                    {
                        this.tree.Style = _currentStyle;
                        this.tree.Invalidate();

                        // When the index is already 0, the handler is called directly so the
                        // editors reload from the new style's first entry instead of keeping the
                        // previous style's values.
                        if (this.cboItem.SelectedIndex != 0)
                            this.cboItem.SelectedIndex = 0;
                        else
                            DecoStyleItemChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        
        /// <summary>
        /// 스타일 항목 선택
        /// </summary>
        protected virtual void DecoStyleItemChanged(Object sender, EventArgs e)
        {
            if (this.cboItem.SelectedIndex == -1)
                return;

            // The value is unboxed here and relies on ValueMember being "ID".
            int itemValue = (int)this.cboItem.SelectedValue;

            if (_currentStyle == null)
                return;
            // A missing entry, for example in a style file without that state, leaves the editors
            // and _currentStyleItem unchanged.
            DecoTreeInfo info = _currentStyle.Find(itemValue) as DecoTreeInfo;
            if (info == null)
                return;

            _currentStyleItem = info;

            _isCustomChanged = false;

            this.cboFont.ItemHeight = UIUtils.GetListItemHeight();
            // Setting Text on a DropDownList selects the matching family; info.Font.Name is used
            // when the stored name is not in the installed list. This raises SelectedFontChanged,
            // which resets Bold and Italic, so the checkboxes are set after the font to restore
            // the stored effects.
            this.cboFont.Text = this.cboFont.Items.Contains(info.FontName) ? info.FontName : info.Font.Name;

            // FontColor is set before the button colour, because the button's BackColorChanged
            // handler reads it.
            FontColor = info.ForeColor;
            this.btnColor.BackColor = info.ForeColor;

            this.chkBold.Checked = info.Bold;
            this.chkItalic.Checked = info.Italic;
            this.chkStrikeOut.Checked = info.Strikeout;
            this.chkUnderLine.Checked = info.Underline;

            FontSize = info.FontSize;
            FontPadding = info.Padding;

            // Nothing has been written during loading, so the entry stays exactly as stored until
            // the user changes an editor.
            _isCustomChanged = true;
        }

        /// <summary>
        /// 폰트 선택
        /// </summary>
        private void SelectedFontChanged(Object sender, EventArgs e)
        {
            this.FontStyleCheck(this.CurrentFontName);
        }

        /// <summary>
        /// 스타일 체크
        /// </summary>
        /// <param name="fontName"></param>
        protected virtual void FontStyleCheck(String fontName)
        {
            // FontTest.TestAndSetting reports whether bold and italic are available for the font
            // (enable) and whether they should be checked. A checkbox whose value changes already
            // raises FontStyleChanged; the explicit call at the end covers the case where no
            // checkbox changed.
            bool enableB =  false;
            bool enableI = false;
            bool checkB = false;
            bool checkI = false;

            FontTest.TestAndSetting(fontName, ref enableB,
                                    ref checkB, ref enableI, ref checkI);

            this.chkBold.Checked = checkB;
            this.chkBold.Enabled = enableB;
            this.chkItalic.Checked = checkI;
            this.chkItalic.Enabled = enableI;

            FontStyleChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 폰트 스타일 변경
        /// </summary>
        protected virtual void FontStyleChanged(Object sender, EventArgs e)
        {
            // Checked effects are OR-ed into one flag value; for example, Bold and Underline
            // checked gives FontStyle.Bold | FontStyle.Underline.
            FontStyle fs = FontStyle.Regular;
            if (this.chkBold.Checked == true)
                fs |= FontStyle.Bold;
            if (this.chkItalic.Checked == true)
                fs |= FontStyle.Italic;
            if (this.chkStrikeOut.Checked == true)
                fs |= FontStyle.Strikeout;
            if (this.chkUnderLine.Checked == true)
                fs |= FontStyle.Underline;

            // Checked effect buttons are highlighted with the skin colour, and unchecked ones go
            // back to white.
            this.chkBold.BackColor = 
                this.chkBold.Checked ? SkinUtil.StartColor : Color.White;

            this.chkItalic.BackColor = 
                this.chkItalic.Checked ? SkinUtil.StartColor : Color.White;

            this.chkStrikeOut.BackColor = 
                this.chkStrikeOut.Checked ? SkinUtil.StartColor : Color.White;

            this.chkUnderLine.BackColor = 
                this.chkUnderLine.Checked ? SkinUtil.StartColor : Color.White;

            // All editor values are copied into the current entry, its font is rebuilt by
            // CreateFont, and the preview is repainted. This only happens outside loading and when
            // an entry is selected.
            if (_isCustomChanged == true) 
            {
                if (_currentStyleItem != null)
                {
                    _currentStyleItem.FontName = this.CurrentFontName;
                    _currentStyleItem.FontStyle = fs;
                    _currentStyleItem.ForeColor = FontColor;
                    _currentStyleItem.FontSize = FontSize;
                    _currentStyleItem.Padding = FontPadding;

                    _currentStyleItem.CreateFont();

                    this.tree.Invalidate();
                }
            }
        }

        private void SetEditable(bool enable)
        {
            // A disabled font combo shows a localized not-found text instead of a font name.
            this.cboItem.Enabled = enable;
            this.cboFont.Enabled = enable;

            if (this.cboFont.Enabled == false)
                this.cboFont.Text = GetStr("Sid.Frm_Deco_Font_NotFound");

            this.btnColor.Enabled = enable;
            this.chkBold.Enabled = enable;
            this.chkItalic.Enabled = enable;
            this.chkStrikeOut.Enabled = enable;
            this.chkUnderLine.Enabled = enable;
        }

        /// <summary>
        /// 저장
        /// </summary>
        private void CurrentInfoSave(Object sender, EventArgs e)
        {
            // The file is written only when a supported style is selected. With an unsupported
            // style nothing is written, but OK is still returned.
            if (_currentStyle != null)
                _currentStyle.WriteXml(ClientUtils.CurrentTreeStyleFileName);

            // Setting DialogResult closes the form when it is shown modally.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 취소
        /// </summary>
        private void btnCancel_Click(Object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 색상 팔레트 표시
        /// </summary>
        private void ShowColorDialogBox(Object sender, EventArgs e)
        {
            // The popup is placed at the form's right edge, with its bottom aligned to the form's
            // bottom.
            _isSelectedColor = false;

            Point point = new Point(this.Right, this.Bottom - _colorDialog.Height);
            // Colour-changed handlers are cleared before ColorChanged is subscribed again, so
            // repeated clicks do not stack that handler.
            _colorDialog.ClearColorChangedEvent();

            _colorDialog.ColorChanged += new EventHandler(SelectColorChanged);
            _colorDialog.HoverColorChanged += new EventHandler(HoverColorChanged);

            _colorDialog.VisibleChanged += new EventHandler(ColorDialogVisibleChanged);

            // A popup that is already open is only re-owned and moved, not shown again.
            if (_colorDialog.Visible == false)
            {
                _colorDialog.Show(this, point.X, point.Y);
            }
            else
            {
                _colorDialog.Owner = this;
                _colorDialog.Location = point;
            }
        }

        /// <summary>
        /// 선택된 색상 변경
        /// </summary>
        private void SelectColorChanged(Object sender, EventArgs e)
        {
            // The pick is marked so that closing the popup keeps it. Changing the button colour
            // raises BackColorChanged, which runs FontStyleChanged.
            _isSelectedColor = true;

            Color color = _colorDialog.Color;

            this.btnColor.BackColor = color;
            FontColor = color;
        }

        /// <summary>
        /// 마우스 포커스 변경
        /// </summary>
        private void HoverColorChanged(Object sender, EventArgs e)
        {
            // Hovering writes the colour into the entry and repaints the preview at once, without
            // changing btnColor, which still holds the last committed colour.
            Color color = _colorDialog.HoverColor;

            FontColor = color;
            FontStyleChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 디스플레이 변경
        /// </summary>
        private void ColorDialogVisibleChanged(Object sender, EventArgs e)
        {
            // The VisibleChanged handler is removed once the popup hides; delegate equality lets
            // the new instance remove it. Without a pick, FontColor is restored from btnColor and
            // written back, undoing the hover preview.
            if (_colorDialog.Visible == true)
                return;

            _colorDialog.VisibleChanged -= new EventHandler(ColorDialogVisibleChanged);

            if (_isSelectedColor == true)
                return;

            FontColor = this.btnColor.BackColor;
            FontStyleChanged(this, EventArgs.Empty);

            this.Focus();
        }

        /// <summary>
        /// Disposes the designer component container, if any, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a top info label with a divider line, a left panel with the preview
        /// tree, a right five-row table of editors, and a bottom button bar. The Korean texts set
        /// here are replaced in the constructor by localized strings.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new EdgeButton();
            this.lblTopLine = new Label();
            this.lblInfo = new Label();
            this.pnl_Bottom = new Panel();
            this.btnCancel = new EdgeButton();
            this.btnInit = new EdgeButton();
            this.panel1 = new Panel();
            this.panel4 = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblSyle = new Label();
            this.cboStyle = new ComboBox();
            this.lblEffect = new Label();
            this.lblSelect = new Label();
            this.btnColor = new Button();
            this.lblColor = new Label();
            this.cboItem = new ComboBox();
            this.lblFont = new Label();
            this.cboFont = new ComboBox();
            this.panel3 = new Panel();
            this.chkStrikeOut = new CheckBox();
            this.chkUnderLine = new CheckBox();
            this.chkItalic = new CheckBox();
            this.chkBold = new CheckBox();
            this.panel2 = new Panel();
            this.grpPreview = new GroupControl();
            this.tree = new OrganizationTreeView();
            this.pnl_Bottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)this.grpPreview).BeginInit();
            this.grpPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.BackColor = Color.White;
            this.btnOk.Dock = DockStyle.Right;
            this.btnOk.FlatAppearance.BorderColor = Color.FromArgb(226, 226, 226);
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.Location = new Point(354, 5);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 30);
            this.btnOk.TabIndex = 17;
            this.btnOk.Text = "저장";
            this.btnOk.UseVisualStyleBackColor = false;
            // 
            // lblTopLine
            // 
            this.lblTopLine.BackColor = Color.FromArgb(160, 160, 160);
            this.lblTopLine.Dock = DockStyle.Top;
            this.lblTopLine.Location = new Point(0, 25);
            this.lblTopLine.Name = "lblTopLine";
            this.lblTopLine.Size = new Size(434, 1);
            this.lblTopLine.TabIndex = 14;
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = Color.White;
            this.lblInfo.Dock = DockStyle.Top;
            this.lblInfo.ForeColor = Color.White;
            this.lblInfo.Location = new Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new Padding(10, 0, 0, 0);
            this.lblInfo.Size = new Size(434, 25);
            this.lblInfo.TabIndex = 12;
            this.lblInfo.Text = "조직도 트리 화면을 개인 취향에 맞게 꾸며서 사용하세요.";
            this.lblInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btnCancel);
            this.pnl_Bottom.Controls.Add(this.btnOk);
            this.pnl_Bottom.Controls.Add(this.btnInit);
            this.pnl_Bottom.Dock = DockStyle.Bottom;
            this.pnl_Bottom.Location = new Point(0, 222);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Padding = new Padding(5);
            this.pnl_Bottom.Size = new Size(434, 40);
            this.pnl_Bottom.TabIndex = 30;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.White;
            this.btnCancel.Dock = DockStyle.Right;
            this.btnCancel.FlatAppearance.BorderColor = Color.FromArgb(226, 226, 226);
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new Point(279, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 30);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnInit
            // 
            this.btnInit.BackColor = Color.White;
            this.btnInit.Dock = DockStyle.Left;
            this.btnInit.FlatAppearance.BorderColor = Color.FromArgb(226, 226, 226);
            this.btnInit.FlatStyle = FlatStyle.Flat;
            this.btnInit.Location = new Point(5, 5);
            this.btnInit.Name = "btnInit";
            this.btnInit.Size = new Size(75, 30);
            this.btnInit.TabIndex = 20;
            this.btnInit.Text = "초기화";
            this.btnInit.UseVisualStyleBackColor = false;
            this.btnInit.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(434, 196);
            this.panel1.TabIndex = 31;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tableLayoutPanel1);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(201, 0);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new Padding(10);
            this.panel4.Size = new Size(233, 196);
            this.panel4.TabIndex = 33;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 67F));
            this.tableLayoutPanel1.Controls.Add(this.lblSyle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboStyle, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblEffect, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblSelect, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnColor, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblColor, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cboItem, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblFont, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cboFont, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 1, 4);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(10, 10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.Size = new Size(213, 176);
            this.tableLayoutPanel1.TabIndex = 32;
            // 
            // lblSyle
            // 
            this.lblSyle.AutoSize = true;
            this.lblSyle.Dock = DockStyle.Fill;
            this.lblSyle.Location = new Point(3, 0);
            this.lblSyle.Name = "lblSyle";
            this.lblSyle.Size = new Size(64, 35);
            this.lblSyle.TabIndex = 25;
            this.lblSyle.Text = "스타일";
            this.lblSyle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cboStyle
            // 
            this.cboStyle.BackColor = Color.White;
            this.cboStyle.Dock = DockStyle.Fill;
            this.cboStyle.DrawMode = DrawMode.OwnerDrawFixed;
            this.cboStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboStyle.ForeColor = Color.Black;
            this.cboStyle.FormattingEnabled = true;
            this.cboStyle.ItemHeight = 14;
            this.cboStyle.Location = new Point(73, 3);
            this.cboStyle.Name = "cboStyle";
            this.cboStyle.Size = new Size(137, 20);
            this.cboStyle.TabIndex = 17;
            // 
            // lblEffect
            // 
            this.lblEffect.AutoSize = true;
            this.lblEffect.Dock = DockStyle.Fill;
            this.lblEffect.Location = new Point(3, 140);
            this.lblEffect.Name = "lblEffect";
            this.lblEffect.Size = new Size(64, 36);
            this.lblEffect.TabIndex = 26;
            this.lblEffect.Text = "효과";
            this.lblEffect.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblSelect
            // 
            this.lblSelect.AutoSize = true;
            this.lblSelect.Dock = DockStyle.Fill;
            this.lblSelect.Location = new Point(3, 35);
            this.lblSelect.Name = "lblSelect";
            this.lblSelect.Size = new Size(64, 35);
            this.lblSelect.TabIndex = 29;
            this.lblSelect.Text = "항목";
            this.lblSelect.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnColor
            // 
            this.btnColor.BackColor = Color.Black;
            this.btnColor.Dock = DockStyle.Fill;
            this.btnColor.Location = new Point(73, 108);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new Size(137, 29);
            this.btnColor.TabIndex = 20;
            this.btnColor.UseVisualStyleBackColor = false;
            // 
            // lblColor
            // 
            this.lblColor.AutoSize = true;
            this.lblColor.Dock = DockStyle.Fill;
            this.lblColor.Location = new Point(3, 105);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new Size(64, 35);
            this.lblColor.TabIndex = 27;
            this.lblColor.Text = "색상";
            this.lblColor.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cboItem
            // 
            this.cboItem.BackColor = Color.White;
            this.cboItem.Dock = DockStyle.Fill;
            this.cboItem.DrawMode = DrawMode.OwnerDrawFixed;
            this.cboItem.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboItem.ForeColor = Color.Black;
            this.cboItem.FormattingEnabled = true;
            this.cboItem.ItemHeight = 14;
            this.cboItem.Location = new Point(73, 38);
            this.cboItem.Name = "cboItem";
            this.cboItem.Size = new Size(137, 20);
            this.cboItem.TabIndex = 18;
            // 
            // lblFont
            // 
            this.lblFont.AutoSize = true;
            this.lblFont.Dock = DockStyle.Fill;
            this.lblFont.Location = new Point(3, 70);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new Size(64, 35);
            this.lblFont.TabIndex = 28;
            this.lblFont.Text = "글꼴";
            this.lblFont.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cboFont
            // 
            this.cboFont.BackColor = Color.White;
            this.cboFont.Dock = DockStyle.Fill;
            this.cboFont.DrawMode = DrawMode.OwnerDrawFixed;
            this.cboFont.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboFont.ForeColor = Color.Black;
            this.cboFont.FormattingEnabled = true;
            this.cboFont.ItemHeight = 14;
            this.cboFont.Location = new Point(73, 73);
            this.cboFont.Name = "cboFont";
            this.cboFont.Size = new Size(137, 20);
            this.cboFont.TabIndex = 19;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.chkStrikeOut);
            this.panel3.Controls.Add(this.chkUnderLine);
            this.panel3.Controls.Add(this.chkItalic);
            this.panel3.Controls.Add(this.chkBold);
            this.panel3.Location = new Point(73, 143);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(137, 30);
            this.panel3.TabIndex = 30;
            // 
            // chkStrikeOut
            // 
            this.chkStrikeOut.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkStrikeOut.BackColor = Color.White;
            this.chkStrikeOut.Dock = DockStyle.Left;
            this.chkStrikeOut.FlatAppearance.BorderColor = Color.FromArgb(226, 226, 226);
            this.chkStrikeOut.FlatStyle = FlatStyle.Flat;
            this.chkStrikeOut.Font = new Font("굴림", 9F, FontStyle.Strikeout, GraphicsUnit.Point, ((byte)(129)));
            this.chkStrikeOut.Location = new Point(90, 0);
            this.chkStrikeOut.Name = "chkStrikeOut";
            this.chkStrikeOut.Size = new Size(30, 30);
            this.chkStrikeOut.TabIndex = 8;
            this.chkStrikeOut.Text = "가";
            this.chkStrikeOut.TextAlign = ContentAlignment.MiddleCenter;
            this.chkStrikeOut.UseVisualStyleBackColor = false;
            // 
            // chkUnderLine
            // 
            this.chkUnderLine.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkUnderLine.BackColor = Color.White;
            this.chkUnderLine.Dock = DockStyle.Left;
            this.chkUnderLine.FlatAppearance.BorderColor = Color.FromArgb(226, 226, 226);
            this.chkUnderLine.FlatStyle = FlatStyle.Flat;
            this.chkUnderLine.Font = new Font("굴림", 9F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(129)));
            this.chkUnderLine.Location = new Point(60, 0);
            this.chkUnderLine.Name = "chkUnderLine";
            this.chkUnderLine.Size = new Size(30, 30);
            this.chkUnderLine.TabIndex = 7;
            this.chkUnderLine.Text = "가";
            this.chkUnderLine.TextAlign = ContentAlignment.MiddleCenter;
            this.chkUnderLine.UseVisualStyleBackColor = false;
            // 
            // chkItalic
            // 
            this.chkItalic.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkItalic.BackColor = Color.White;
            this.chkItalic.Dock = DockStyle.Left;
            this.chkItalic.FlatAppearance.BorderColor = Color.FromArgb(226, 226, 226);
            this.chkItalic.FlatStyle = FlatStyle.Flat;
            this.chkItalic.Font = new Font("굴림", 9F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(129)));
            this.chkItalic.Location = new Point(30, 0);
            this.chkItalic.Name = "chkItalic";
            this.chkItalic.Size = new Size(30, 30);
            this.chkItalic.TabIndex = 6;
            this.chkItalic.Text = "가";
            this.chkItalic.TextAlign = ContentAlignment.MiddleCenter;
            this.chkItalic.UseVisualStyleBackColor = false;
            // 
            // chkBold
            // 
            this.chkBold.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkBold.BackColor = Color.White;
            this.chkBold.Dock = DockStyle.Left;
            this.chkBold.FlatAppearance.BorderColor = Color.FromArgb(226, 226, 226);
            this.chkBold.FlatStyle = FlatStyle.Flat;
            this.chkBold.Font = new Font("굴림", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
            this.chkBold.Location = new Point(0, 0);
            this.chkBold.Name = "chkBold";
            this.chkBold.Size = new Size(30, 30);
            this.chkBold.TabIndex = 5;
            this.chkBold.Text = "가";
            this.chkBold.TextAlign = ContentAlignment.MiddleCenter;
            this.chkBold.UseVisualStyleBackColor = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.grpPreview);
            this.panel2.Dock = DockStyle.Left;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new Padding(10);
            this.panel2.Size = new Size(201, 196);
            this.panel2.TabIndex = 31;
            // 
            // grpPreview
            // 
            this.grpPreview.Controls.Add(this.tree);
            this.grpPreview.Dock = DockStyle.Fill;
            this.grpPreview.Location = new Point(10, 10);
            this.grpPreview.Name = "grpPreview";
            this.grpPreview.Size = new Size(181, 176);
            this.grpPreview.TabIndex = 31;
            this.grpPreview.Text = "미리보기";
            // 
            // tree
            // 
            this.tree.Dock = DockStyle.Fill;
            this.tree.GroupFilter = "";
            this.tree.GroupValueMember = "";
            this.tree.ItemFilter = "";
            this.tree.ItemGroupKey = null;
            this.tree.ItemValueMember = "";
            this.tree.LineColor = Color.FromArgb(149, 159, 27);
            this.tree.Location = new Point(2, 22);
            this.tree.Name = "tree";
            this.tree.OwnerDrawBorder = true;
            this.tree.SelectedImageIndex = 0;
            this.tree.Size = new Size(177, 152);
            this.tree.TabIndex = 0;
            this.tree.UseOrderByName = false;
            // 
            // frmTreeDecoration
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(434, 262);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnl_Bottom);
            this.Controls.Add(this.lblTopLine);
            this.Controls.Add(this.lblInfo);
            this.Cursor = Cursors.Arrow;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTreeDecoration";
            this.Text = "트리 꾸미기";
            this.pnl_Bottom.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)this.grpPreview).EndInit();
            this.grpPreview.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A table of preview rows whose id column uses the same DecoTreeInfo.ConvertID key as the
        /// state entries, so a row can be matched with its style entry.
        /// </summary>
        private class PreviewDataTable : DataTable
        {
            public const String COL_NO = "sno";
            public const String COL_ID = "id";
            public const String COL_NODE_TYPE = "type";
            public const String COL_STATE = "state";
            public const String COL_NAME = "name";
            public const String COL_STATUS = "sta";
            public const String COL_PHONE_STATUS = "pSta";
            public const String COL_LINE_COUNT = "cnt";        

            public PreviewDataTable()
            {
                Columns.Add(COL_NO, typeof(int));
                Columns.Add(COL_ID, typeof(int));
                Columns.Add(COL_NODE_TYPE, typeof(int));
                Columns.Add(COL_STATE, typeof(int));
                Columns.Add(COL_NAME, typeof(String));
                Columns.Add(COL_STATUS, typeof(int));
                Columns.Add(COL_PHONE_STATUS, typeof(int));
                Columns.Add(COL_LINE_COUNT, typeof(int));

                DataColumn column = Columns[COL_NO] as DataColumn;
                // The sno column numbers the rows automatically, so the Add methods leave it
                // unset.
                column.AutoIncrement = true;
            }

            /// <summary>
            /// Group rows always get the online status and the out-of-hours phone status; only the
            /// state, name and line count vary.
            /// </summary>
            public void GroupAdd(TreeNodeStates state, string name, int lineCnt)
            {
                TreeNodeType nodeType = TreeNodeType.Group;
                DataRow row = NewRow();
                row[COL_ID] = DecoTreeInfo.ConvertID(nodeType, state);
                row[COL_NODE_TYPE] = (int)nodeType;
                row[COL_STATE] = (int)state;
                row[COL_NAME] = name;
                row[COL_STATUS] = (int)StatusType.OnLine;
                row[COL_PHONE_STATUS] = (int)PhoneStatusType.OutHour;
                row[COL_LINE_COUNT] = lineCnt;
                Rows.Add(row);
            }
            /// <summary>
            /// Item rows take their status and phone status from the caller; the id is derived from
            /// the Item type and the given state.
            /// </summary>
            public void ItemAdd(TreeNodeStates state, string name, StatusType status, PhoneStatusType phoneStatus, int lineCnt)
            {
                TreeNodeType nodeType = TreeNodeType.Item;
                DataRow row = NewRow();
                row[COL_ID] = DecoTreeInfo.ConvertID(nodeType, state);
                row[COL_NODE_TYPE] = (int)nodeType;
                row[COL_STATE] = (int)state;
                row[COL_NAME] = name;
                row[COL_STATUS] = (int)status;
                row[COL_PHONE_STATUS] = (int)phoneStatus;
                row[COL_LINE_COUNT] = lineCnt;
                Rows.Add(row);
            }
        }

        /// <summary>
        /// Binding object for cboStyle: Name is displayed and Style is the value. IsNotSupported is
        /// fixed when the object is built.
        /// </summary>
        private class DecoStyle
        {
            public String Name { get; set; }
            public DecoTreeInfoCollection Style { get; set; }
            public bool IsNotSupported { get; private set; }

            public DecoStyle(String name, DecoTreeInfoCollection style, bool isNotSupported)
            {
                this.Name = name;
                this.Style = style;
                this.IsNotSupported = isNotSupported;
            }
        }

        /// <summary>
        /// Binding object for cboItem: Name is displayed, and ID is the ConvertID key of one node
        /// type and state pair.
        /// </summary>
        private class DecoStyleItem
        {
            public int ID { get; set; }
            public String Name { get; set; }

            public DecoStyleItem(int id, string name)
            {
                this.ID = id;
                this.Name = name;
            }
        }
    }
}
