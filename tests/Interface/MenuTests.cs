using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Data;
using Xunit;

namespace CafeMessenger.Tests.Interface
{
    /// <summary>
    /// The messenger's menus and tool bars are built by BaseMenuUtils from resource strings, through a
    /// class that hands it the string and icon lookups (the exe's MenuUtils does this).
    /// </summary>
    public class MenuTests
    {
        private class Menus : BaseMenuUtils
        {
            public static void Use(Dictionary<string, string> resources)
            {
                GetString = name => resources.TryGetValue(name, out string value) ? value : null;
                GetIconImage = (name, size) => new Bitmap(int.Parse(size), int.Parse(size));
            }
        }

        private static readonly Dictionary<string, string> Resources = new Dictionary<string, string>
        {
            ["Sid.Tool_Chat"] = "Sid.T_Send,Sid.T_Missing,Sid.T_Bold,Sid.T_Files,Sid.T_Hidden,Sid.T_Color",
            ["Sid.T_Send"] = "{\"t\":\"button\",\"n\":\"btnSend\",\"c\":\"Send\",\"ac\":\"msg_send\",\"y\":\"send\"}",
            ["Sid.T_Bold"] = "{\"t\":\"check\",\"n\":\"btnBold\",\"c\":\"Bold\",\"ac\":\"txt_bold\",\"b\":true}",
            ["Sid.T_Files"] = "Sid.T_File:Sid.T_Save,Sid.T_SaveAll",
            ["Sid.T_File"] = "{\"t\":\"button\",\"n\":\"subFile\",\"c\":\"File\"}",
            ["Sid.T_Save"] = "{\"t\":\"button\",\"n\":\"btnSave\",\"c\":\"Save\",\"ac\":\"file_save\",\"s\":\"Control,S\"}",
            ["Sid.T_SaveAll"] = "{\"t\":\"button\",\"n\":\"btnSaveAll\",\"c\":\"Save all\",\"ac\":\"file_save_all\",\"b\":true}",
            ["Sid.T_Color"] = "{\"t\":\"dropdown\",\"n\":\"btnColor\",\"c\":\"Color\",\"ac\":\"txt_color\"}",
            ["Sid.T_Hidden"] = "{\"t\":\"button\",\"n\":\"btnHidden\",\"c\":\"Hidden\",\"ac\":\"hidden\",\"v\":false}",
            ["Sid.Mnu_Notify"] = "Sid.Mnu_NShow,Sid.Mnu_NStatus,Sid.Mnu_NExit",
            ["Sid.Mnu_NShow"] = "{\"t\":\"button\",\"n\":\"mnuShow\",\"c\":\"Show\",\"ac\":\"show\"}",
            ["Sid.Mnu_NStatus"] = "Sid.Mnu_NSetMyStatus:Sid.Mnu_NOnline,Sid.Mnu_NAway",
            ["Sid.Mnu_NSetMyStatus"] = "{\"t\":\"button\",\"n\":\"mnuStatus\",\"c\":\"Set my status\",\"b\":true}",
            ["Sid.Mnu_NOnline"] = "{\"t\":\"button\",\"n\":\"mnuOnline\",\"c\":\"Online\",\"ac\":\"status_online\"}",
            ["Sid.Mnu_NAway"] = "{\"t\":\"button\",\"n\":\"mnuAway\",\"c\":\"Away\",\"ac\":\"status_away\",\"v\":false}",
            ["Sid.Mnu_NExit"] = "{\"t\":\"button\",\"n\":\"mnuExit\",\"c\":\"Exit\",\"ac\":\"exit\",\"b\":true}",
            ["Sid.Mnu_Single"] = "{\"t\":\"button\",\"n\":\"mnuSingle\",\"c\":\"Only\",\"ac\":\"only\"}",
        };

        /// <summary>A form whose bar manager shows one bar at the top, as the designer files set it up.</summary>
        private static Form NewForm(out BarManager manager, out Bar bar)
        {
            Form form = new Form();
            manager = new BarManager(new System.ComponentModel.Container());
            bar = new Bar { BarName = "Tools", DockStyle = BarDockStyle.Top };
            BarDockControl top = new BarDockControl { Dock = DockStyle.Top };
            manager.Bars.AddRange(new[] { bar });
            manager.DockControls.Add(top);
            manager.Form = form;
            form.Controls.Add(top);
            return form;
        }

        private static ToolStrip StripOf(Form form)
        {
            return form.Controls.OfType<BarDockControl>().SelectMany(d => d.Controls.OfType<ToolStrip>()).Single();
        }

        [Fact]
        public void ToolBarShowsTheDefinitionAndAClickRaisesItsAction()
        {
            Menus.Use(Resources);
            using (Form form = NewForm(out BarManager manager, out Bar bar))
            {
                List<string> actions = new List<string>();
                BaseMenuUtils.CreateToolBar(manager, bar.ItemLinks, "Sid.Tool_Chat",
                    (sender, e) => actions.Add(((UxBarItem)e.Item.Tag).Action), false);

                ToolStripItem[] shown = StripOf(form).Items.Cast<ToolStripItem>().Where(i => i.Available).ToArray();
                Assert.Equal(new[] { "Send", "", "Bold", "File", "Color" }, shown.Select(i => i.Text));
                Assert.IsType<ToolStripSeparator>(shown[1]);
                Assert.Equal(16, shown[0].Image.Width);

                ToolStripDropDownItem file = (ToolStripDropDownItem)shown[3];
                ToolStripItem[] children = file.DropDownItems.Cast<ToolStripItem>().ToArray();
                Assert.Equal(new[] { "Save", "", "Save all" }, children.Select(i => i.Text));
                Assert.Equal(Keys.Control | Keys.S, ((ToolStripMenuItem)children[0]).ShortcutKeys);

                // A drop-down button opens the popup set as its DropDownControl, as MessageInputControl sets them.
                PopupMenu popup = new PopupMenu { Manager = manager };
                BaseMenuUtils.CreatePopupMenu(manager, popup.ItemLinks, "Sid.Mnu_Single", (sender, e) => { });
                ((BarButtonItem)bar.ItemLinks.Cast<BarItemLink>().Last().Item).DropDownControl = popup;
                ToolStripSplitButton color = (ToolStripSplitButton)shown[4];
                Assert.Equal(new[] { "Only" }, color.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

                children[0].PerformClick();
                shown[2].PerformClick();
                color.PerformButtonClick();
                Assert.Equal(new[] { "file_save", "txt_bold", "txt_color" }, actions);
                Assert.True(((ToolStripButton)shown[2]).Checked);
            }
        }

        [Fact]
        public void PopupMenuHoldsTheDefinitionWithItsSubMenuAndHiddenItem()
        {
            Menus.Use(Resources);
            using (Form form = NewForm(out BarManager manager, out Bar bar))
            {
                PopupMenu popup = new PopupMenu { Manager = manager };
                BaseMenuUtils.CreatePopupMenu(manager, popup.ItemLinks, "Sid.Mnu_Notify", (sender, e) => { });

                BarItemLink[] links = popup.ItemLinks.Cast<BarItemLink>().ToArray();
                Assert.Equal(new[] { "Show", "Set my status", "Exit" }, links.Select(l => l.Item.Caption));
                Assert.IsType<BarButtonItem>(links[0].Item);
                BarSubItem status = Assert.IsType<BarSubItem>(links[1].Item);
                BarItem[] children = status.ItemLinks.Cast<BarItemLink>().Select(l => l.Item).ToArray();
                Assert.Equal(new[] { "Online", "Away" }, children.Select(i => i.Caption));
                Assert.Equal(BarItemVisibility.Always, children[0].Visibility);
                Assert.Equal(BarItemVisibility.Never, children[1].Visibility);
            }
        }

        [Fact]
        public void PopupMenuOfASingleItemDefinitionHoldsThatItem()
        {
            Menus.Use(Resources);
            using (Form form = NewForm(out BarManager manager, out Bar bar))
            {
                PopupMenu popup = new PopupMenu { Manager = manager };
                BaseMenuUtils.CreatePopupMenu(manager, popup.ItemLinks, "Sid.Mnu_Single", (sender, e) => { });

                Assert.Equal(new[] { "Only" }, popup.ItemLinks.Cast<BarItemLink>().Select(l => l.Item.Caption));
            }
        }

        [Fact]
        public void SilverModeReloadsTheIconsOfDefinedItemsAtTheLargerSize()
        {
            Menus.Use(Resources);
            using (Form form = NewForm(out BarManager manager, out Bar bar))
            {
                BaseMenuUtils.CreateToolBar(manager, bar.ItemLinks, "Sid.Tool_Chat", (sender, e) => { }, false);
                try
                {
                    UIUtils.SizeMode = SizeMode.Silver;
                    BaseMenuUtils.ResetMenuSizeMode(bar.ItemLinks);
                    Assert.Equal(24, bar.ItemLinks.Cast<BarItemLink>().First().Item.Glyph.Width);
                    Assert.Equal(24, StripOf(form).Items.OfType<ToolStripButton>().First().Image.Width);
                }
                finally
                {
                    UIUtils.SizeMode = SizeMode.Normal;
                }
            }
        }
    }
}
