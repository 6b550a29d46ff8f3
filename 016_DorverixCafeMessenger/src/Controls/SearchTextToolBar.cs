/*
 * A search bar that pairs a drop-down search-type button with a search text box and draws a border
 * line along its bottom edge. The constructor fills the type menu, opens it below the button on
 * click, and on a menu choice checks that item, unchecks the rest and copies its caption and value
 * to the button and SearchType. The text box's Search event is forwarded as this control's Search,
 * after which the typed text is cleared. SearchType raises SearchTypeChanged only when the value
 * actually changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger.Controls
{
    [ToolboxBitmap(typeof(TextBox))]
    internal sealed partial class SearchTextToolBar : UserControl
    {
        #region [Constructors...]
        public SearchTextToolBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
            this.SuspendLayout();
            LoadSearchType();

            this.btnSearchType.Click += (snd, ev) =>
            {
                // The button's Location is relative to pnlMain, which sits at (0,0) in this
                // control, so converting it through this control gives the button's screen
                // position.
                Point loc = this.PointToScreen(btnSearchType.Location);
                // Subtracting one pixel makes the menu overlap the button's bottom edge.
                this.contextMenuSearchType.Show(new Point(loc.X, loc.Y + btnSearchType.Height - 1));
            };

            this.contextMenuSearchType.ItemClicked += (snd, ev) =>
            {
                // Every item is a ToolStripMenuItem built by LoadSearchType, so the cast holds,
                // and this loop keeps exactly one item checked.
                foreach (ToolStripMenuItem item in contextMenuSearchType.Items)
                {
                    if (item == ev.ClickedItem)
                    {
                        ComboBoxValue<UserSearchType> cbv = ev.ClickedItem.Tag as ComboBoxValue<UserSearchType>;
                        btnSearchType.Text = cbv.Caption;
                        this.SearchType = cbv.Value;
                        item.Checked = true;
                    }
                    else
                    {
                        item.Checked = false;
                    }
                }
            };

            this.searchTextBox.Search += new EventHandler(OnSearch);

            this.ResumeLayout(false);
        }
        #endregion

        #region [Implements Code...]
        void LoadSearchType()
        {
            // Clearing first means a repeated call does not add duplicate entries.
            contextMenuSearchType.Items.Clear();
            ToolStripMenuItem menu;
            foreach (ComboBoxValue<UserSearchType> cb in ClientUtils.UserSearchTypeList)
            {
                menu = new ToolStripMenuItem();
                menu.Font = UIUtils.GetFontClone();
                menu.Text = menu.Name = Localizer.GetSearchTypeText(cb.Value);
                menu.Size = new System.Drawing.Size(182, 22);
                menu.Tag = cb;
                // All starts checked and selected. Any SearchTypeChanged this raises fires before
                // a caller could subscribe.
                if (cb.Value == UserSearchType.All)
                {
                    menu.Checked = true;
                    this.SearchType = cb.Value;
                }
                contextMenuSearchType.Items.Add(menu);
            }
        }
        #endregion

        #region [Get/Set Properties...]
        [Description("검색 유형이 변경되면 발생합니다.")]
        public event EventHandler SearchTypeChanged;
        void OnSearchTypeChanged()
        {
            if (SearchTypeChanged != null) SearchTypeChanged(this, EventArgs.Empty);
        }

        [Description("검색을 요청하면 이벤트가 발생한다.")]
        public event EventHandler Search;
        /// <summary>
        /// The text box is passed on as sender. The text is cleared only after handlers return, so
        /// they must read Text inside the event.
        /// </summary>
        void OnSearch(object sender, EventArgs e)
        {
            if (Search != null) Search(sender, e);
            this.Text = string.Empty;
        }

        UserSearchType _searchType;
        [Description("검색 문자열을 가져오거나 설정합니다.")]
        public new string Text
        {
            get
            {
                return searchTextBox.Text;
            }
            set
            {
                searchTextBox.Text = value;
            }
        }

        [Description("검색 유형을 가져오거나 설정합니다.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UserSearchType SearchType
        {
            get
            {
                return _searchType;
            }
            set
            {
                if (_searchType != value)
                {
                    _searchType = value;
                    OnSearchTypeChanged();
                }
            }
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The control is 24 pixels high and pnlMain 23, so the line at y = 23 stays visible
            // below the panel; ResizeRedraw repaints it when the width changes.
            e.Graphics.DrawLine(new Pen(SkinUtil.ControlBorderColor, 1),
                new Point(0, this.ClientSize.Height - 1),
                new Point(this.ClientSize.Width, this.ClientSize.Height - 1));
        }
    }
}
