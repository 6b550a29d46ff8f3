// Stand-in for DevExpress (DevExpress.XtraTab and DevExpress.XtraNavBar), which no package registry
// serves. The tab control is a Windows Forms TabControl that paints each page header in the colors
// of the page's Appearance.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public interface IXtraTabPage
    {
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage page)
        {
            Page = page;
        }

        public XtraTabPage Page { get; private set; }
    }

    /// <summary>Header colors of a page: Header when it is not selected, HeaderActive when it is.</summary>
    public class PageAppearance
    {
        internal PageAppearance()
        {
            Header = new AppearanceObject();
            HeaderActive = new AppearanceObject();
        }

        public AppearanceObject Header { get; private set; }
        public AppearanceObject HeaderActive { get; private set; }
    }

    public class XtraTabPage : TabPage, IXtraTabPage
    {
        public XtraTabPage()
        {
            Appearance = new PageAppearance();
            Appearance.Header.Changed += delegate { TabControl?.Invalidate(); };
            Appearance.HeaderActive.Changed += delegate { TabControl?.Invalidate(); };
        }

        public PageAppearance Appearance { get; private set; }

        public XtraTabControl TabControl { get { return Parent as XtraTabControl; } }
    }

    public class XtraTabControl : TabControl
    {
        public XtraTabControl()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        public event TabPageChangedEventHandler SelectedPageChanged;

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(SelectedTabPage));
            Invalidate();
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            TabPage page = TabPages[e.Index];
            XtraTabPage xtraPage = page as XtraTabPage;
            AppearanceObject look = xtraPage == null ? null : (e.Index == SelectedIndex ? xtraPage.Appearance.HeaderActive : xtraPage.Appearance.Header);
            Color back = look == null || look.BackColor.IsEmpty ? SystemColors.Control : look.BackColor;
            Color back2 = look == null || look.BackColor2.IsEmpty ? back : look.BackColor2;
            if (e.Bounds.Width > 0 && e.Bounds.Height > 0)
            {
                using (Brush brush = new LinearGradientBrush(e.Bounds, back, back2, look == null ? LinearGradientMode.Vertical : look.GradientMode))
                    e.Graphics.FillRectangle(brush, e.Bounds);
            }
            Font font = look == null || look.Font == null ? Font : look.Font;
            TextRenderer.DrawText(e.Graphics, page.Text, font, e.Bounds, page.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    /// <summary>Asks to close a page, as its close button does.</summary>
    public class ClosePageButtonEventArgs : EventArgs
    {
        public ClosePageButtonEventArgs(object prevPage, IXtraTabPage page)
        {
            Page = page;
        }

        public IXtraTabPage Page { get; private set; }
    }
}

namespace DevExpress.XtraNavBar
{
    public class NavElement
    {
        public object Tag { get; set; }
    }

    public class NavBarGroup : NavElement
    {
    }

    public class NavBarGroupEventArgs : EventArgs
    {
        public NavBarGroupEventArgs(NavBarGroup group)
        {
            Group = group;
        }

        public NavBarGroup Group { get; private set; }
    }
}
