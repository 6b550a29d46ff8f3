// Stand-in for DevExpress (DevExpress.XtraBars), which no package registry serves. A link places a
// bar item in a bar, a sub-menu or a popup menu; each link is shown by one tool strip item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    [Flags]
    public enum BarLinkUserDefines { None = 0, PaintStyle = 1 }

    public class BarItemLink
    {
        private bool _visible = true;

        internal BarItemLink(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }

        /// <summary>Whether this link shows; the item shows only where its Visibility is Always too.</summary>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; UpdateView(); }
        }

        /// <summary>Where the link is on the screen, or empty while it is not shown.</summary>
        public Rectangle ScreenBounds
        {
            get
            {
                if (View == null || View.Owner == null || !View.Owner.IsHandleCreated)
                    return Rectangle.Empty;
                return View.Owner.RectangleToScreen(View.Bounds);
            }
        }

        internal bool BeginGroup { get; set; }
        internal BarItemPaintStyle? UserPaintStyle { get; set; }
        internal ToolStripItem View { get; set; }
        internal ToolStripSeparator Separator { get; set; }
        internal bool InMenu { get; set; }

        internal void UpdateView()
        {
            if (View == null)
                return;
            Item.UpdateView(View, this, InMenu);
            bool shown = _visible && Item.Visibility == BarItemVisibility.Always;
            View.Available = shown;
            // Mono's tool strip leaves the control of a hosted item shown when the item is not.
            ToolStripControlHost host = View as ToolStripControlHost;
            if (host != null)
                host.Control.Visible = shown;
            if (Separator != null)
                Separator.Available = shown;
            if (View.Owner != null)
                View.Owner.PerformLayout();
        }
    }

    public class BarButtonItemLink : BarItemLink
    {
        internal BarButtonItemLink(BarButtonItem item) : base(item) { }
    }

    /// <summary>The links of a bar, sub-menu or popup menu, in the order they show.</summary>
    public class BarItemLinkCollection : IEnumerable
    {
        private readonly List<BarItemLink> _links = new List<BarItemLink>();
        private readonly Action _changed;

        internal BarItemLinkCollection(Action changed)
        {
            _changed = changed;
        }

        /// <summary>The manager of the owner; items linked here join its Items.</summary>
        internal Func<BarManager> Manager { get; set; }

        public int Count { get { return _links.Count; } }

        public BarItemLink Add(BarItem item)
        {
            return Add(item, false);
        }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarManager manager = Manager == null ? null : Manager();
            if (manager != null && item.Manager == null)
                manager.Items.Add(item);
            BarItemLink link = item.CreateLink();
            link.BeginGroup = beginGroup;
            _links.Add(link);
            item.Links.Add(link);
            _changed();
            return link;
        }

        public void Remove(BarItemLink link)
        {
            if (!_links.Remove(link))
                return;
            link.Item.Links.Remove(link);
            link.View = null;
            _changed();
        }

        public IEnumerator GetEnumerator()
        {
            return _links.GetEnumerator();
        }

        internal IEnumerable<BarItemLink> Links { get { return _links; } }

        /// <summary>Replaces the tool strip items of target with a view of every link.</summary>
        internal void Fill(ToolStripItemCollection target, bool inMenu)
        {
            target.Clear();
            foreach (BarItemLink link in _links)
            {
                link.Separator = link.BeginGroup ? new ToolStripSeparator() : null;
                if (link.Separator != null)
                    target.Add(link.Separator);
                link.InMenu = inMenu;
                link.View = link.Item.CreateView(link, inMenu);
                target.Add(link.View);
                link.UpdateView();
            }
        }
    }

    /// <summary>A link as the designer writes it; LinksInfo.AddRange turns it into a link.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }

        public LinkPersistInfo(BarItem item, bool beginGroup)
            : this(BarLinkUserDefines.None, item, string.Empty, beginGroup, true, true, 0, null, BarItemPaintStyle.Standard)
        {
        }

        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string keyTip, bool beginGroup, bool mostRecentlyUsed, bool visible, int width, string userCaption, BarItemPaintStyle paintStyle)
        {
            UserDefines = userDefines;
            Item = item;
            BeginGroup = beginGroup;
            Visible = visible;
            PaintStyle = paintStyle;
        }

        internal BarLinkUserDefines UserDefines { get; private set; }
        internal BarItem Item { get; private set; }
        internal bool BeginGroup { get; private set; }
        internal bool Visible { get; private set; }
        internal BarItemPaintStyle PaintStyle { get; private set; }
    }

    public class LinksInfo
    {
        private readonly BarItemLinkCollection _links;

        internal LinksInfo(BarItemLinkCollection links)
        {
            _links = links;
        }

        public void AddRange(LinkPersistInfo[] infos)
        {
            foreach (LinkPersistInfo info in infos)
            {
                BarItemLink link = _links.Add(info.Item, info.BeginGroup);
                if ((info.UserDefines & BarLinkUserDefines.PaintStyle) != 0)
                    link.UserPaintStyle = info.PaintStyle;
                link.Visible = info.Visible;
            }
        }
    }
}
