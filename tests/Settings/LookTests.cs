using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Windows.Forms;
using Xunit;
using static CafeMessenger.Tests.Settings.Messenger;
using TreeNode = Dorverix.Windows.Forms.TreeNode;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// My theme (frmSetMyTheme) and the tree decoration (frmTreeDecoration, the "decoration"
    /// action) as the organisation tree shows them.
    /// </summary>
    public class LookTests
    {
        /// <summary>
        /// A shown organisation tree with one group and its member, the member selected.
        /// </summary>
        private static OrganizationTreeView ShowTree(Form main)
        {
            GroupTable groups = new GroupTable();
            groups.Rows.Add((byte)2, 23, "Sales", 22, -1, 0, 1);
            UserTable users = new UserTable();
            DataRow kim = users.NewRow();
            kim[UserTable.COL_USER_ID] = "kim";
            kim[UserTable.COL_USER_NM] = "Kim Minsu Kim Minsu";
            kim[UserTable.COL_GROUP_ID] = 23;
            kim[UserTable.COL_USER_TYPE] = (byte)1;
            users.Rows.Add(kim);

            OrganizationTreeView tree = new OrganizationTreeView() { Dock = DockStyle.Fill };
            main.Controls.Add(tree);
            main.Size = new Size(300, 200);
            main.Show();
            tree.Initialize();
            tree.GroupTopValue = 22;
            tree.GroupRootValue = 22;
            tree.SetData(groups, users);
            tree.DataBind();
            tree.Nodes[0].IsExpanded = true;
            tree.Focus();
            // The user clicks the member's row, the second.
            Mouse(tree, "OnMouseDown", new Point(40, tree.ItemHeight * 3 / 2 + 1));
            Mouse(tree, "OnMouseUp", new Point(40, tree.ItemHeight * 3 / 2 + 1));
            Application.DoEvents();
            return tree;
        }

        private static Bitmap Shot(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        private static int Count(Bitmap bitmap, Func<Color, bool> which)
        {
            int count = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (which(bitmap.GetPixel(x, y)))
                        count++;
            return count;
        }

        private static void Mouse(Control control, string name, Point point)
        {
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
        }

        private static bool Near(Color a, Color b)
        {
            return Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B) < 60;
        }

        [Fact]
        public void AThemeChosenInMyThemeColoursTheTreesSelectionAndIsKept()
        {
            using (Messenger messenger = new Messenger(false))
            using (Form page = new Form())
            {
                OrganizationTreeView tree = ShowTree(page);
                Func<Color, bool> lightBlue = c => c.B > 220 && c.B - c.R > 25;
                using (Bitmap before = Shot(tree))
                    Assert.Equal(0, Count(before, lightBlue));

                try
                {
                    using (frmSetMyTheme form = new frmSetMyTheme())
                    {
                        form.Show();
                        Find<ListBox>(form, "lstMainTheme").SelectedItem = MainTheme.BlueSky;
                        Click(Find<Control>(form, "btnApply"));
                    }
                    Application.DoEvents();
                    using (Bitmap after = Shot(tree))
                        Assert.True(Count(after, lightBlue) > 500);

                    messenger.Restart();
                    Assert.Equal("BlueSky", SystemLoader.Environment.Etc.MainThemeVer5);
                }
                finally
                {
                    SkinUtil.MainTheme = MainTheme.Default;
                }
            }
        }

        [Fact]
        public void ATreeDecorationColoursTheTreesTextAndIsKept()
        {
            using (Messenger messenger = new Messenger(false))
            using (Form page = new Form())
            {
                messenger.Start();
                OrganizationTreeView tree = ShowTree(page);
                Color picked = Color.Empty;
                WhenShown<frmTreeDecoration>(form =>
                {
                    // The entry of a selected user in the focused tree.
                    Find<ComboBox>(form, "cboItem").SelectedIndex = 5;
                    Click(Find<Control>(form, "btnColor"));
                    ThemeColorDialog dialog = Application.OpenForms.OfType<ThemeColorDialog>().Single();
                    Control palette = Find<Control>(dialog, "palette");
                    for (int x = 8; x < palette.Width - 8 && picked.IsEmpty; x += 4)
                    {
                        Mouse(palette, "OnMouseMove", new Point(x, 10));
                        if (Math.Max(dialog.HoverColor.R, Math.Max(dialog.HoverColor.G, dialog.HoverColor.B)) - Math.Min(dialog.HoverColor.R, Math.Min(dialog.HoverColor.G, dialog.HoverColor.B)) > 150)
                        {
                            picked = dialog.HoverColor;
                            Mouse(palette, "OnMouseClick", new Point(x, 10));
                        }
                    }
                    Click(Find<Control>(form, "btnOk"));
                });
                using (Bitmap before = Shot(tree))
                {
                    ActionManager.ActionProc(messenger.Main, new ActionEventArgs(messenger.Main, true, "decoration"));
                    Until(() => !picked.IsEmpty && tree.Style != null);
                    Assert.Equal(0, Count(before, c => Near(c, picked)));
                }
                Application.DoEvents();
                tree.Focus();
                Application.DoEvents();
                using (Bitmap after = Shot(tree))
                {
                    Assert.True(Count(after, c => Near(c, picked)) > 20);
                }

                messenger.Restart();
                Assert.Equal(picked.ToArgb(), ClientUtils.GetCurrentTreeStyle().Find(DecoTreeInfo.ConvertID(TreeNodeType.Item, TreeNodeStates.Focused | TreeNodeStates.Selected)).ForeColor.ToArgb());
            }
        }
    }
}
