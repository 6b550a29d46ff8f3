// Stand-in for DevExpress (DevExpress.XtraBars), which no package registry serves. The bar manager
// shows each of its bars as a Windows Forms ToolStrip in the matching bar dock control of its form,
// and opens its popup menus on right clicks of the controls given to SetPopupContextMenu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { Top, Bottom }

    [Flags]
    public enum BarCanDockStyle { Bottom = 16 }

    public delegate void QueryShowPopupMenuEventHandler(object sender, QueryShowPopupMenuEventArgs e);

    public class QueryShowPopupMenuEventArgs : CancelEventArgs
    {
        public QueryShowPopupMenuEventArgs(Control control)
        {
            Control = control;
        }

        public Control Control { get; private set; }
    }

    public class AppearancesBar
    {
        private Font _itemsFont;

        internal event EventHandler Changed;

        public Font ItemsFont
        {
            get { return _itemsFont; }
            set { _itemsFont = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    /// <summary>Looks shared by the bars and menus of the managers that use it.</summary>
    public class BarAndDockingController : Component
    {
        public BarAndDockingController()
        {
            AppearancesBar = new AppearancesBar();
        }

        public AppearancesBar AppearancesBar { get; private set; }
    }

    public class BarManager : Component, ISupportInitialize
    {
        private Control _form;
        private BarAndDockingController _controller;
        private int _updateCount;
        private readonly Dictionary<Control, PopupMenu> _contextMenus = new Dictionary<Control, PopupMenu>();

        public BarManager()
        {
            Bars = new Bars(this);
            DockControls = new BarDockControls(this);
            Items = new BarManagerItems(this);
            RepositoryItems = new RepositoryItemCollection();
        }

        public BarManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public event QueryShowPopupMenuEventHandler QueryShowPopupMenu;

        public Bars Bars { get; private set; }
        public BarDockControls DockControls { get; private set; }
        public BarManagerItems Items { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public int MaxItemId { get; set; }
        public Bar StatusBar { get; set; }

        /// <summary>The control whose bar dock controls (or, without them, itself) show the bars.</summary>
        public Control Form
        {
            get { return _form; }
            set { _form = value; LayoutBars(); }
        }

        public BarAndDockingController Controller
        {
            get { return _controller; }
            set
            {
                _controller = value;
                if (value != null)
                    value.AppearancesBar.Changed += delegate { RefreshItems(); };
                RefreshItems();
            }
        }

        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            if (_updateCount > 0)
                _updateCount--;
            RefreshItems();
        }

        public void ForceInitialize()
        {
            LayoutBars();
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            LayoutBars();
        }

        /// <summary>A right click on control asks QueryShowPopupMenu, then opens menu at the mouse.</summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            if (!_contextMenus.ContainsKey(control))
                control.MouseUp += ContextControl_MouseUp;
            _contextMenus[control] = menu;
        }

        private void ContextControl_MouseUp(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            PopupMenu menu;
            if (e.Button != MouseButtons.Right || !_contextMenus.TryGetValue(control, out menu) || menu == null)
                return;
            Point position = Control.MousePosition;
            QueryShowPopupMenuEventArgs args = new QueryShowPopupMenuEventArgs(control);
            QueryShowPopupMenu?.Invoke(this, args);
            if (!args.Cancel)
                menu.ShowPopup(position);
        }

        private void RefreshItems()
        {
            if (_updateCount > 0)
                return;
            foreach (BarItem item in Items)
                item.Refresh();
        }

        internal void LayoutBars()
        {
            if (_form == null)
                return;
            foreach (Bar bar in Bars.List)
                bar.Place(this);
            // The bars of a dock control lie in their DockRow order: the first row is docked first,
            // outermost, so it stands last among the dock's controls.
            foreach (Bar bar in Bars.List.OrderByDescending(b => b.DockRow))
            {
                if (bar.Strip.Parent is BarDockControl)
                    bar.Strip.SendToBack();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Control control in _contextMenus.Keys)
                    control.MouseUp -= ContextControl_MouseUp;
                _contextMenus.Clear();
                foreach (Bar bar in Bars.List)
                    bar.Strip.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class Bars
    {
        private readonly BarManager _manager;
        private readonly List<Bar> _bars = new List<Bar>();

        internal Bars(BarManager manager)
        {
            _manager = manager;
        }

        public void AddRange(Bar[] bars)
        {
            foreach (Bar bar in bars)
            {
                bar.Manager = _manager;
                _bars.Add(bar);
            }
            _manager.LayoutBars();
        }

        internal IEnumerable<Bar> List { get { return _bars; } }
    }

    public class BarDockControls
    {
        private readonly BarManager _manager;
        private readonly List<BarDockControl> _controls = new List<BarDockControl>();

        internal BarDockControls(BarManager manager)
        {
            _manager = manager;
        }

        public void Add(BarDockControl control)
        {
            _controls.Add(control);
            _manager.LayoutBars();
        }

        internal IEnumerable<BarDockControl> List { get { return _controls; } }
    }

    public class BarManagerItems : IEnumerable
    {
        private readonly BarManager _manager;
        private readonly List<BarItem> _items = new List<BarItem>();

        internal BarManagerItems(BarManager manager)
        {
            _manager = manager;
        }

        public void Add(BarItem item)
        {
            if (_items.Contains(item))
                return;
            _items.Add(item);
            item.Manager = _manager;
            BarSubItem subItem = item as BarSubItem;
            if (subItem != null)
            {
                foreach (BarItemLink link in subItem.ItemLinks.Links)
                    Add(link.Item);
            }
            item.Refresh();
        }

        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
                Add(item);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool MultiLine { get; set; }
        public bool RotateWhenVertical { get; set; } = true;
        public bool UseWholeRow { get; set; }
    }

    /// <summary>A tool bar, shown as a ToolStrip in the bar dock control its DockStyle names.</summary>
    public class Bar
    {
        private BarDockStyle _dockStyle = BarDockStyle.Top;
        private bool _visible = true;
        private string _text;

        public Bar()
        {
            Strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = System.Windows.Forms.DockStyle.Top, Tag = this };
            ItemLinks = new BarItemLinkCollection(delegate { ItemLinks.Fill(Strip.Items, false); });
            ItemLinks.Manager = () => Manager;
            LinksPersistInfo = new LinksInfo(ItemLinks);
            OptionsBar = new BarOptions();
        }

        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarOptions OptionsBar { get; private set; }
        public string BarName { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }

        public string Text
        {
            get { return _text; }
            set { _text = value; Strip.Text = value; }
        }

        public BarDockStyle DockStyle
        {
            get { return _dockStyle; }
            set
            {
                _dockStyle = value;
                if (Manager != null)
                    Manager.LayoutBars();
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                Strip.Visible = value;
                BarDockControl dock = Strip.Parent as BarDockControl;
                if (dock != null)
                    dock.FitBars();
            }
        }

        internal BarManager Manager { get; set; }
        internal ToolStrip Strip { get; private set; }

        internal void Place(BarManager manager)
        {
            BarDockControl target = null;
            foreach (BarDockControl dock in manager.DockControls.List)
            {
                if (dock.Dock.ToString() == _dockStyle.ToString())
                    target = dock;
            }
            Control parent = (Control)target ?? manager.Form;
            if (Strip.Parent != parent)
            {
                BarDockControl old = Strip.Parent as BarDockControl;
                parent.Controls.Add(Strip);
                if (target == null)
                {
                    Strip.Dock = _dockStyle == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom : System.Windows.Forms.DockStyle.Top;
                    Strip.SendToBack();
                }
                if (old != null)
                    old.FitBars();
            }
            Strip.Visible = _visible;
            if (target != null)
                target.FitBars();
        }
    }

    /// <summary>The strip along one side of a form that holds the bars docked there; it is as tall as they are.</summary>
    public class BarDockControl : Control
    {
        internal void FitBars()
        {
            int size = 0;
            foreach (Control control in Controls)
            {
                Bar bar = control.Tag as Bar;
                if (bar != null && bar.Visible)
                    size += Dock == DockStyle.Left || Dock == DockStyle.Right ? control.Width : control.Height;
            }
            if (Dock == DockStyle.Left || Dock == DockStyle.Right)
                Width = size;
            else
                Height = size;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            FitBars();
        }
    }
}
