// Stand-in for DevExpress (DevExpress.XtraBars), which no package registry serves. A popup menu is a
// Windows Forms ContextMenuStrip built from its links; a popup control container shows itself in a
// ToolStripDropDown.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars
{
    /// <summary>What a drop-down button opens: a PopupMenu or a PopupControlContainer.</summary>
    public interface PopupControl
    {
    }

    internal static class PopupControls
    {
        internal static ToolStripDropDown GetDropDown(PopupControl control)
        {
            PopupMenu menu = control as PopupMenu;
            if (menu != null)
                return menu.Menu;
            PopupControlContainer container = control as PopupControlContainer;
            return container == null ? null : container.DropDown;
        }
    }

    public class PopupMenu : Component, PopupControl, ISupportInitialize
    {
        private BarManager _manager;

        public PopupMenu()
        {
            Menu = new ContextMenuStrip();
            ItemLinks = new BarItemLinkCollection(delegate { ItemLinks.Fill(Menu.Items, true); });
            ItemLinks.Manager = () => _manager;
            Menu.Opened += delegate { Popup?.Invoke(this, EventArgs.Empty); };
        }

        public PopupMenu(IContainer container) : this()
        {
            container.Add(this);
        }

        public event CancelEventHandler BeforePopup;
        public event EventHandler Popup;

        public string Name { get; set; }
        public BarItemLinkCollection ItemLinks { get; private set; }

        public BarManager Manager
        {
            get { return _manager; }
            set
            {
                _manager = value;
                if (value != null)
                {
                    foreach (BarItemLink link in ItemLinks.Links)
                        value.Items.Add(link.Item);
                }
            }
        }

        internal ContextMenuStrip Menu { get; private set; }

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item);
        }

        /// <summary>Opens the menu with its top left corner at a screen point, unless BeforePopup cancels.</summary>
        public void ShowPopup(Point point)
        {
            CancelEventArgs args = new CancelEventArgs();
            BeforePopup?.Invoke(this, args);
            if (!args.Cancel)
                Menu.Show(point);
        }

        public void ShowPopup(BarManager manager, Point point)
        {
            Manager = manager;
            ShowPopup(point);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Menu.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A panel of controls that opens as a drop-down at a point and closes on a click outside it.</summary>
    public class PopupControlContainer : Panel, PopupControl, ISupportInitialize
    {
        private ToolStripDropDown _dropDown;
        private ToolStripControlHost _host;

        public event EventHandler Popup;
        public event EventHandler CloseUp;

        public PopupControlContainer() { }

        public PopupControlContainer(IContainer container)
        {
            container.Add(this);
        }

        public BarManager Manager { get; set; }
        public new BorderStyles BorderStyle { get; set; }

        internal ToolStripDropDown DropDown
        {
            get
            {
                if (_dropDown == null)
                {
                    _dropDown = new ToolStripDropDown { Padding = Padding.Empty };
                    _host = new ToolStripControlHost(this) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false };
                    _dropDown.Items.Add(_host);
                    _dropDown.Opening += delegate
                    {
                        Visible = true;
                        // The designer's location on the form would put the panel outside the drop-down.
                        Location = Point.Empty;
                        _host.Size = AutoSize ? GetPreferredSize(Size.Empty) : Size;
                    };
                    _dropDown.Opened += delegate { Popup?.Invoke(this, EventArgs.Empty); };
                    _dropDown.Closed += delegate { CloseUp?.Invoke(this, EventArgs.Empty); };
                }
                return _dropDown;
            }
        }

        public void ShowPopup(Point point)
        {
            DropDown.Show(point);
        }

        public void HidePopup()
        {
            if (_dropDown != null)
                _dropDown.Close();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _dropDown != null)
            {
                // The drop-down would dispose its host and with it this panel, which is being disposed.
                _dropDown.Items.Clear();
                _dropDown.Dispose();
                _dropDown = null;
            }
            base.Dispose(disposing);
        }
    }
}
