// Stand-in for DevExpress (DevExpress.XtraBars), which no package registry serves. Bar items are
// shown through Windows Forms tool strip items: a button or menu item per link, kept in step with
// the item's caption, glyph, state and visibility, and raising ItemClick when clicked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never }

    public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph, CaptionInMenu }

    public enum BarItemLinkAlignment { Default, Left, Right }

    public enum BarButtonStyle { Default, Check, DropDown }

    public enum BarStaticItemSize { None, Content }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }

    public class BarShortcut
    {
        public BarShortcut(Keys key)
        {
            Key = key;
        }

        internal Keys Key { get; private set; }
    }

    public class BarItem : Component
    {
        private string _caption;
        private bool _enabled = true;
        private Image _glyph, _largeGlyph;
        private string _hint;
        private BarItemVisibility _visibility;
        private BarItemPaintStyle _paintStyle;
        private BarItemLinkAlignment _alignment;
        private BarShortcut _itemShortcut;
        private string _shortcutKeyDisplayString;
        private bool _down;

        internal readonly List<BarItemLink> Links = new List<BarItemLink>();

        public BarItem()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { Refresh(); };
        }

        public event ItemClickEventHandler ItemClick;

        public AppearanceObject Appearance { get; private set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }

        public string Caption { get { return _caption; } set { _caption = value; Refresh(); } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; Refresh(); } }
        public Image Glyph { get { return _glyph; } set { _glyph = value; Refresh(); } }
        public Image LargeGlyph { get { return _largeGlyph; } set { _largeGlyph = value; Refresh(); } }
        public string Hint { get { return _hint; } set { _hint = value; Refresh(); } }
        public BarItemVisibility Visibility { get { return _visibility; } set { _visibility = value; Refresh(); } }
        public BarItemPaintStyle PaintStyle { get { return _paintStyle; } set { _paintStyle = value; Refresh(); } }
        public BarItemLinkAlignment Alignment { get { return _alignment; } set { _alignment = value; Refresh(); } }
        public BarShortcut ItemShortcut { get { return _itemShortcut; } set { _itemShortcut = value; Refresh(); } }
        public string ShortcutKeyDisplayString { get { return _shortcutKeyDisplayString; } set { _shortcutKeyDisplayString = value; Refresh(); } }

        /// <summary>Whether a check button is pressed.</summary>
        public bool Down
        {
            get { return _down; }
            set
            {
                if (_down == value)
                    return;
                _down = value;
                Refresh();
                OnDownChanged();
            }
        }

        internal virtual void OnDownChanged()
        {
        }

        /// <summary>The manager whose Items hold this item; it is the sender of ItemClick.</summary>
        internal BarManager Manager { get; set; }

        internal void Refresh()
        {
            foreach (BarItemLink link in Links)
                link.UpdateView();
        }

        internal virtual BarItemLink CreateLink()
        {
            return new BarItemLink(this);
        }

        internal virtual void OnClick(BarItemLink link)
        {
            ItemClick?.Invoke(Manager ?? (object)this, new ItemClickEventArgs(this, link));
        }

        /// <summary>The tool strip item that shows one link, in a bar (inMenu false) or in a menu.</summary>
        internal virtual ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            ToolStripItem view = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            view.Click += delegate { if (Enabled) OnClick(link); };
            return view;
        }

        internal virtual void UpdateView(ToolStripItem view, BarItemLink link, bool inMenu)
        {
            // Font, image and display style go first: the item measures itself when its text is set.
            Font font = Appearance.Font ?? Manager?.Controller?.AppearancesBar.ItemsFont;
            if (font != null)
                view.Font = font;
            view.Image = (!inMenu && LargeGlyph != null && UsesLargeGlyph) ? LargeGlyph : Glyph;
            BarItemPaintStyle style = link.UserPaintStyle ?? PaintStyle;
            if (inMenu || style == BarItemPaintStyle.CaptionGlyph)
                view.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            else if (style == BarItemPaintStyle.Caption || view.Image == null)
                view.DisplayStyle = ToolStripItemDisplayStyle.Text;
            else
                view.DisplayStyle = ToolStripItemDisplayStyle.Image;
            view.Name = Name;
            view.Text = Caption;
            view.Enabled = Enabled;
            view.ToolTipText = Hint;
            view.AutoToolTip = false;
            view.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;

            ToolStripMenuItem menuItem = view as ToolStripMenuItem;
            if (menuItem != null)
            {
                if (ItemShortcut != null && ToolStripManager.IsValidShortcut(ItemShortcut.Key))
                    menuItem.ShortcutKeys = ItemShortcut.Key;
                menuItem.ShortcutKeyDisplayString = ShortcutKeyDisplayString;
            }
        }

        internal virtual bool UsesLargeGlyph { get { return false; } }
    }

    public class BarButtonItem : BarItem
    {
        private BarButtonStyle _buttonStyle;
        private PopupControl _dropDownControl;

        public BarButtonItem() { }

        public BarButtonItem(BarManager manager, string caption)
        {
            Caption = caption;
            manager.Items.Add(this);
        }

        /// <summary>Raised when Down changes, before ItemClick on a click.</summary>
        public event ItemClickEventHandler DownChanged;

        public BarButtonStyle ButtonStyle { get { return _buttonStyle; } set { _buttonStyle = value; Refresh(); } }
        public PopupControl DropDownControl { get { return _dropDownControl; } set { _dropDownControl = value; Refresh(); } }

        /// <summary>Check buttons with the same non-zero GroupIndex in one manager are pressed one at a time.</summary>
        public int GroupIndex { get; set; }

        internal override void OnDownChanged()
        {
            if (Down && GroupIndex != 0 && Manager != null)
            {
                foreach (BarItem item in Manager.Items)
                {
                    BarButtonItem other = item as BarButtonItem;
                    if (other != null && other != this && other.GroupIndex == GroupIndex)
                        other.Down = false;
                }
            }
            DownChanged?.Invoke(Manager ?? (object)this, new ItemClickEventArgs(this, Links.Count > 0 ? Links[0] : null));
        }

        internal override BarItemLink CreateLink()
        {
            return new BarButtonItemLink(this);
        }

        internal override void OnClick(BarItemLink link)
        {
            if (ButtonStyle == BarButtonStyle.Check)
                Down = GroupIndex != 0 || !Down;
            base.OnClick(link);
        }

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            if (inMenu || ButtonStyle != BarButtonStyle.DropDown)
                return base.CreateView(link, inMenu);
            ToolStripSplitButton view = new ToolStripSplitButton();
            view.ButtonClick += delegate { if (Enabled) OnClick(link); };
            return view;
        }

        internal override void UpdateView(ToolStripItem view, BarItemLink link, bool inMenu)
        {
            base.UpdateView(view, link, inMenu);
            if (view is ToolStripButton)
                ((ToolStripButton)view).Checked = Down;
            else if (view is ToolStripMenuItem)
                ((ToolStripMenuItem)view).Checked = Down;
            // Mono's ToolStripDropDownItem takes no null drop-down: until DropDownControl is set the
            // split button keeps its own empty one.
            ToolStripSplitButton split = view as ToolStripSplitButton;
            ToolStripDropDown dropDown = PopupControls.GetDropDown(DropDownControl);
            if (split != null && dropDown != null && split.DropDown != dropDown)
                split.DropDown = dropDown;
        }
    }

    /// <summary>A button that shows its large glyph above its caption in a bar.</summary>
    public class BarLargeButtonItem : BarButtonItem
    {
        internal override bool UsesLargeGlyph { get { return true; } }

        internal override void UpdateView(ToolStripItem view, BarItemLink link, bool inMenu)
        {
            base.UpdateView(view, link, inMenu);
            if (!inMenu)
                view.TextImageRelation = TextImageRelation.ImageAboveText;
        }
    }

    /// <summary>A sub-menu: a drop-down button in a bar, a menu item with children in a menu.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection(RefreshChildren);
            ItemLinks.Manager = () => Manager;
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public bool ShowMenuCaption { get; set; }

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            ToolStripDropDownItem view = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            ItemLinks.Fill(view.DropDownItems, true);
            return view;
        }

        private void RefreshChildren()
        {
            foreach (BarItemLink link in Links)
            {
                ToolStripDropDownItem view = link.View as ToolStripDropDownItem;
                if (view != null)
                    ItemLinks.Fill(view.DropDownItems, true);
            }
        }
    }

    /// <summary>A bar item that hosts the editor of its repository item, after its caption.</summary>
    public class BarEditItem : BarItem
    {
        private RepositoryItem _edit;
        private object _editValue;
        private int _width;

        public event EventHandler EditValueChanged;

        public RepositoryItem Edit { get { return _edit; } set { _edit = value; Refresh(); } }
        public int Width { get { return _width; } set { _width = value; Refresh(); } }

        public object EditValue
        {
            get { return _editValue; }
            set
            {
                if (Equals(_editValue, value))
                    return;
                _editValue = value;
                foreach (BarItemLink link in Links)
                {
                    Control editor = EditorOf(link);
                    if (editor != null)
                        ((RepositoryItem)editor.Parent.Tag).SetEditorValue(editor, value);
                }
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private static Control EditorOf(BarItemLink link)
        {
            ToolStripControlHost host = link.View as ToolStripControlHost;
            return host == null || host.Control.Controls.Count < 2 ? null : host.Control.Controls[0];
        }

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            Panel panel = new Panel { Height = 22 };
            panel.Controls.Add(new Label { AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft });
            return new ToolStripControlHost(panel) { AutoSize = false };
        }

        internal override void UpdateView(ToolStripItem view, BarItemLink link, bool inMenu)
        {
            base.UpdateView(view, link, inMenu);
            Control panel = ((ToolStripControlHost)view).Control;
            // The designer links the item before it sets Edit, so the editor is made (again) here.
            RepositoryItem edit = _edit;
            if (edit != null && panel.Tag != edit)
            {
                if (panel.Controls.Count > 1)
                    panel.Controls[0].Dispose();
                panel.Tag = edit;
                Control editor = edit.CreateEditor();
                editor.Dock = DockStyle.Fill;
                panel.Controls.Add(editor);
                editor.BringToFront();
                edit.SetEditorValue(editor, _editValue);
                edit.HookEditorChanged(editor, delegate { EditValue = edit.GetEditorValue(editor); });
            }
            Label caption = (Label)panel.Controls[panel.Controls.Count - 1];
            BarItemPaintStyle style = link.UserPaintStyle ?? PaintStyle;
            caption.Text = Caption;
            bool showCaption = style == BarItemPaintStyle.Caption || style == BarItemPaintStyle.CaptionGlyph || inMenu;
            caption.Visible = showCaption;
            // The host takes the panel's preferred size, which the minimum size sets.
            panel.MinimumSize = new Size((Width > 0 ? Width : 100) + (showCaption ? caption.PreferredWidth : 0), panel.Height);
            view.Size = panel.MinimumSize;
        }
    }

    /// <summary>A caption shown as a label.</summary>
    public class BarStaticItem : BarItem
    {
        public BarStaticItemSize AutoSize { get; set; } = BarStaticItemSize.Content;
        public StringAlignment TextAlignment { get; set; }
        public int Width { get; set; }

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            return new ToolStripLabel();
        }

        internal override void UpdateView(ToolStripItem view, BarItemLink link, bool inMenu)
        {
            base.UpdateView(view, link, inMenu);
            view.AutoSize = AutoSize == BarStaticItemSize.Content;
            if (!view.AutoSize && Width > 0)
                view.Width = Width;
        }
    }

    /// <summary>The bar list item; the messenger only keeps one in its manager and links it nowhere.</summary>
    public class BarToolbarsListItem : BarItem
    {
    }
}
