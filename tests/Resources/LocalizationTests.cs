using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Xunit;

namespace CafeMessenger.Tests.Resources
{
    /// <summary>
    /// The messenger's localisation sets and site settings file, read through the program's own Localizer,
    /// SiteInfo, UxBarItem and MainPageInfo.
    /// </summary>
    public class LocalizationTests
    {
        private static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "016_DorverixCafeMessenger")))
                dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>The sources of the exe (with part 005), comment lines left out.</summary>
        private static IEnumerable<string> Sources()
        {
            return new[] { "016_DorverixCafeMessenger", "005_DorverixCafeMessenger" }
                .SelectMany(p => Directory.GetFiles(Path.Combine(Root, p, "src"), "*.cs", SearchOption.AllDirectories))
                .Select(f => Regex.Replace(File.ReadAllText(f), @"^\s*//.*$", "", RegexOptions.Multiline));
        }

        [Fact]
        public void SiteSettingsFileDecryptsToTheStandInAddress()
        {
            string dir = Path.Combine(Path.GetTempPath(), "site_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, Localizer.GetString(StringID.Fname_SiteInfo));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CafeSite.datx"), file);

            SiteInfo site = new SiteInfo { Path = dir };
            site.Read();

            Assert.Equal("127.0.0.1", site.Server.CafeIP);
            Assert.Equal(7000, site.Server.CafePort);
            Assert.False(site.Server.UseUcaSSL);
            Assert.Equal(3, site.Core.ConnRetry.RetryMaxCnt);
            // Reading leaves the encrypted file as it is (only a plain copy beside it is imported and emptied).
            Assert.Equal(224, new FileInfo(file).Length);
        }

        [Fact]
        public void EveryKeyTheCodeNamesHasAText()
        {
            HashSet<string> keys = new HashSet<string>();
            foreach (string src in Sources())
            {
                foreach (Match m in Regex.Matches(src, "\"(Sid\\.[A-Za-z_0-9]+)\"|StringID\\.([A-Za-z_0-9]+)"))
                    keys.Add(m.Groups[1].Success ? m.Groups[1].Value : "Sid." + m.Groups[2].Value);
            }
            Assert.Equal(new string[0], keys.Where(k => Localizer.GetString(k).Length == 0).ToArray());

            foreach (string name in Enum.GetNames(typeof(StatusType)).Select(n => n.ToLower()))
            {
                Assert.NotEmpty(Localizer.GetString("sta_" + name));
                Assert.NotNull(Localizer.Active.GetImage("sta_" + name + "_16"));
            }
            foreach (string name in Enum.GetNames(typeof(PhoneStatusType)).Select(n => n.ToLower()))
                Assert.NotEmpty(Localizer.GetString("psta_" + name));
        }

        /// <summary>
        /// Expands a menu definition the way BaseMenuUtils reads it: "{...}" is one item, "owner:a,b" a sub menu,
        /// "a,b" a list of names.
        /// </summary>
        private static IEnumerable<string> Items(string name)
        {
            string value = Localizer.GetString(name);
            Assert.False(value.Length == 0, name);
            if (value.TrimStart()[0] == '{')
                return new[] { value };
            return value.Split(':').SelectMany(part => part.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)).SelectMany(Items);
        }

        [Fact]
        public void MenusAndBarsCarryActionsTheHandlersTake()
        {
            HashSet<string> cases = new HashSet<string>(Sources().SelectMany(src =>
                Regex.Matches(src, "case\\s+\"([^\"]+)\"\\s*:|const string Action\\w*\\s*=\\s*\"([^\"]+)\"").Cast<Match>()
                    .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)));
            string[] menus = { "Sid.Mnu_Notify", "Sid.Mnu_Main", "Sid.QTool_Bottom", "Sid.Tool_Chat_Main", "Sid.Tool_WMsg_Main",
                "Sid.Tool_RMsg_Main", "Sid.Tool_SaveAs", "Sid.Tool_LocSaveAll", "Sid.Tool_NameCard_Font", "Sid.Tool_NameCard_Shape",
                "Sid.Mnu_CTxtCopy", "Sid.Mnu_CTxtCut", "Sid.Mnu_CTxtPaste", "Sid.Mnu_CTxtSelectAll" };

            foreach (UxBarItem item in menus.SelectMany(Items).Select(UxBarItem.FromString))
            {
                Assert.NotNull(item.ItemType);
                if (!string.IsNullOrEmpty(item.Action))
                    Assert.True(cases.Contains(item.Action), item.Action);
            }
            // ContextMenuHandler checks every item's visible condition, and an empty one is no condition at all.
            foreach (UxBarItem item in Items("Sid.Mnu_UserContext").Select(UxBarItem.FromString))
            {
                Assert.True(cases.Contains(item.Action), item.Action);
                Assert.NotNull(Dorverix.CafeMessenger.Handler.ConditionInfo.FromString(item.VisibleConiditon));
            }
        }

        [Fact]
        public void MainPagesAndViewTypesRead()
        {
            string[] pages = Localizer.GetString(StringID.MainP_View).Split(',');
            Assert.NotEmpty(pages);
            foreach (string page in pages)
            {
                MainPageInfo info = MainPageInfo.Read(Localizer.GetString(page));
                Assert.Contains(info.PageType, new[] { "tree", "search", "appr", "mail" });
                Assert.True(info.PageType != "tree" || info.Tree != null, page);
            }

            Assert.Equal(Localizer.GetString(StringID.SchTbar_ViewType_View).Split(',').Length, ClientUtils.ViewTypeList.Length);
            Assert.Contains(ClientUtils.ViewTypeList, v => v.Name == Localizer.GetString(StringID.DefaultViewType));
        }
    }
}
