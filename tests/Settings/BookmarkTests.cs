using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Controls;
using Xunit;
using static CafeMessenger.Tests.ProgramRun;
using static CafeMessenger.Tests.Settings.Messenger;

namespace CafeMessenger.Tests.Settings
{
    /// <summary>
    /// The bookmark button's menu of MyInfoControl and its editor frmBookMarkSetting, against the
    /// bookmarks the messenger server keeps.
    /// </summary>
    public class BookmarkTests
    {
        private static string[] Texts(ToolStripItemCollection items)
        {
            return items.OfType<ToolStripMenuItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void FoldersAndPagesAddedDeletedAndMovedInTheEditorShowInTheTreeAndTheBookmarkMenu()
        {
            using (Messenger messenger = new Messenger())
            using (MyInfoControl myInfo = messenger.ShowMyInfo())
            {
                messenger.LogIn("kim");
                ContextMenuStrip menu = Field<ContextMenuStrip>(myInfo, "BookMarkList");
                // The site's bookmarks come with the login.
                Until(() => Texts(menu.Items).Contains("Groupware"));

                WhenShown<frmBookMarkSetting>(form =>
                {
                    BookMarkTreeView tree = Find<BookMarkTreeView>(form, "tree_bookmark");
                    Click(Find<Control>(form, "btn_GroupAdd"));
                    Find<TextBox>(form, "txt_Name").Text = "Work";
                    Click(Find<Control>(form, "btn_OK"));
                    Until(() => tree.Nodes.Count == 1);

                    tree.SelectNode = tree.Nodes[0];
                    Click(Find<Control>(form, "btn_BookMarkAdd"));
                    Find<TextBox>(form, "txt_Name").Text = "Wiki";
                    Find<TextBox>(form, "txt_URL").Text = "http://127.0.0.1:9/wiki";
                    Click(Find<Control>(form, "btn_OK"));
                    Until(() => tree.Nodes[0].Nodes.Count == 1);

                    // A page deleted in the folder, and one dropped out of it, leave its branch at once.
                    tree.SelectNode = tree.Nodes[0];
                    Click(Find<Control>(form, "btn_BookMarkAdd"));
                    Find<TextBox>(form, "txt_Name").Text = "Docs";
                    Click(Find<Control>(form, "btn_OK"));
                    Until(() => tree.Nodes[0].Nodes.Count == 2);
                    tree.SelectNode = tree.Nodes[0].Nodes[1];
                    WhenShown<DevExpress.XtraEditors.XtraMessageBoxForm>(box => box.DialogResult = DialogResult.OK);
                    Click(Find<Control>(form, "btn_Delete"));
                    Until(() => tree.Nodes[0].Nodes.Count == 1);
                    typeof(BookMarkTreeView).GetMethod("MoveAbleTreeView_DragDrop_Server", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree,
                        new object[] { tree, new DragEventArgs(new DataObject(tree.Nodes[0].Nodes[0]), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move) });
                    Until(() => tree.Nodes.Count == 2 && tree.Nodes[0].Nodes.Count == 0);
                    form.Close();
                });
                Field<ToolStripMenuItem>(myInfo, "MenuItem_Setting").PerformClick();

                Until(() => Texts(menu.Items).Contains("Wiki"));
                ToolStripMenuItem work = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Work");
                Assert.Empty(Texts(work.DropDownItems));
                Assert.Equal(new[] { "Groupware", "Company", "Work", "Wiki" }, Texts(menu.Items).Where(t => t != Field<ToolStripMenuItem>(myInfo, "MenuItem_Setting").Text));
            }
        }

        [Fact]
        public void APageDroppedBelowALaterPageOfItsFolder_LandsRightAfterIt()
        {
            using (Messenger messenger = new Messenger())
            using (MyInfoControl myInfo = messenger.ShowMyInfo())
            {
                messenger.LogIn("kim");
                Until(() => Texts(Field<ContextMenuStrip>(myInfo, "BookMarkList").Items).Contains("Groupware"));
                string[] order = null;
                WhenShown<frmBookMarkSetting>(form =>
                {
                    BookMarkTreeView tree = Find<BookMarkTreeView>(form, "tree_bookmark");
                    Click(Find<Control>(form, "btn_GroupAdd"));
                    Find<TextBox>(form, "txt_Name").Text = "Work";
                    Click(Find<Control>(form, "btn_OK"));
                    Until(() => tree.Nodes.Count == 1);
                    string[] pages = { "A", "B", "C" };
                    for (int i = 0; i < pages.Length; i++)
                    {
                        tree.SelectNode = tree.Nodes[0];
                        Click(Find<Control>(form, "btn_BookMarkAdd"));
                        Find<TextBox>(form, "txt_Name").Text = pages[i];
                        Find<TextBox>(form, "txt_URL").Text = "http://127.0.0.1:9/" + pages[i];
                        Click(Find<Control>(form, "btn_OK"));
                        Until(() => tree.Nodes[0].Nodes.Count == i + 1);
                    }

                    // A dropped on the lower half of B.
                    tree.TargetNode = tree.Nodes[0].Nodes[1];
                    tree.TargetDragType = DragType.BOTTOM;
                    typeof(BookMarkTreeView).GetMethod("MoveAbleTreeView_DragDrop_Server", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree,
                        new object[] { tree, new DragEventArgs(new DataObject(tree.Nodes[0].Nodes[0]), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move) });
                    Until(() => tree.Nodes[0].Nodes[0].Text == "B");
                    order = tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                    form.Close();
                });
                Field<ToolStripMenuItem>(myInfo, "MenuItem_Setting").PerformClick();

                Assert.Equal(new[] { "B", "A", "C" }, order);
            }
        }
    }
}
