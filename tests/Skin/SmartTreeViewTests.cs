using System.Data;
using System.Windows.Forms;
using Dorverix.Windows.Forms;
using Xunit;
using TreeNode = Dorverix.Windows.Forms.TreeNode;

namespace CafeMessenger.Tests.Skin
{
    public class SmartTreeViewTests
    {
        private readonly DataTable _groups = new DataTable();
        private readonly DataTable _users = new DataTable();

        public SmartTreeViewTests()
        {
            _groups.Columns.Add("gID", typeof(int));
            _groups.Columns.Add("pID", typeof(int));
            _groups.Columns.Add("gNM", typeof(string));
            _groups.Columns.Add("seq", typeof(int));
            _groups.PrimaryKey = new[] { _groups.Columns["gID"] };
            _groups.Rows.Add(1, 0, "Head office", 1);
            _groups.Rows.Add(2, 1, "Sales", 9);
            _groups.Rows.Add(3, 1, "Support", 10);
            _groups.Rows.Add(4, 0, "Branch", 2);

            _users.Columns.Add("uID", typeof(string));
            _users.Columns.Add("gID", typeof(int));
            _users.Columns.Add("uNM", typeof(string));
            _users.Columns.Add("seq", typeof(int));
            _users.PrimaryKey = new[] { _users.Columns["uID"] };
            _users.Rows.Add("kim", 2, "Kim", 2);
            _users.Rows.Add("lee", 2, "Lee", 1);
            _users.Rows.Add("choi", 1, "Choi", 5);
        }

        private SmartTreeView BindTree(SortOrder itemOrder)
        {
            var tree = new SmartTreeView();
            tree.GroupKey = "gID";
            tree.GroupReferenceKey = "pID";
            tree.GroupTopValue = 0;
            tree.GroupRootValue = 0;
            tree.ItemKey = "uID";
            tree.ItemGroupKey = new[] { "gID" };
            tree.GroupDisplayMembers.Fields.Add("gNM");
            tree.ItemDisplayMembers.Fields.Add("uNM");
            tree.GroupSortOrders.Add(new TreeNodeSort("seq", SortOrder.Ascending));
            tree.ItemSortOrders.Add(new TreeNodeSort("seq", itemOrder));
            tree.SetData(_groups, _users);
            tree.DataBind();
            return tree;
        }

        private TreeNode Group(SmartTreeView tree, int id) => tree.GetGroupNode(_groups.Rows.Find(id));

        private TreeNode User(SmartTreeView tree, string id) => tree.GetItemNode(_users.Rows.Find(id));

        [Fact]
        public void TreeBuildsNodesExpandsSortsAndFindsThem()
        {
            using (SmartTreeView tree = BindTree(SortOrder.Ascending))
            {
                // The groups start collapsed: only the two roots are rows.
                Assert.Equal(2, tree.Nodes.Count);
                Assert.Equal(2, tree.Count);

                TreeNode head = Group(tree, 1), sales = Group(tree, 2), support = Group(tree, 3);
                head.IsExpanded = true;
                // Items come before subgroups, and seq 9 sorts before seq 10.
                Assert.Equal(new[] { 0, 1, 2, 3, 4 }, new[] {
                    tree.GetDataIndex(head), tree.GetDataIndex(User(tree, "choi")),
                    tree.GetDataIndex(sales), tree.GetDataIndex(support), tree.GetDataIndex(Group(tree, 4)) });

                sales.IsExpanded = true;
                Assert.Equal(7, tree.Count);
                Assert.True(tree.GetDataIndex(User(tree, "lee")) < tree.GetDataIndex(User(tree, "kim")));

                // Sales moves behind Support once its seq changes and its parent is sorted again.
                _groups.Rows.Find(2)["seq"] = 11;
                sales.SetSortName();
                head.Sort();
                tree.Refresh(_groups.Rows.Find(1));
                Assert.True(tree.GetDataIndex(support) < tree.GetDataIndex(sales));

                TreeNode kim = User(tree, "kim");
                Assert.Same(sales, kim.Parent);
                Assert.Same(kim, tree.GetNode(kim.IndexString));

                head.IsExpanded = false;
                Assert.Equal(2, tree.Count);
            }
        }

        [Fact]
        public void DescendingColumnsReverseSiblingsAndTreeLinesMarkTheLastChild()
        {
            using (SmartTreeView tree = BindTree(SortOrder.Descending))
            {
                tree.ExpandAll();
                TreeNode kim = User(tree, "kim"), lee = User(tree, "lee");
                Assert.Equal(tree.GetDataIndex(kim) + 1, tree.GetDataIndex(lee));

                // Sales (seq 9) has Support after it, so its column keeps a vertical line.
                Assert.Equal(new[] { 1, 3 }, kim.TreeLine);
                Assert.Equal(new[] { 1, 2 }, lee.TreeLine);
                Assert.Empty(Group(tree, 1).TreeLine);
            }
        }

        [Fact]
        public void RemovingAnExpandedGroupDropsItsRowsWithIt()
        {
            using (SmartTreeView tree = BindTree(SortOrder.Ascending))
            {
                Group(tree, 1).IsExpanded = true;
                Group(tree, 2).IsExpanded = true;
                Assert.Equal(7, tree.Count);

                // Sales goes with Lee and Kim; Head office, Choi, Support and Branch stay.
                tree.GroupRemove(_groups.Rows.Find(2));
                Assert.Equal(4, tree.Count);
            }
        }

        // Nodes added as a range to the tree and to a group join the tree, as added ones do.
        [Fact]
        public void NodesAddedAsARangeJoinTheTree()
        {
            using (SmartTreeView tree = new SmartTreeView())
            {
                TreeNode group = new TreeNode(TreeNodeType.Group, "Branch"), user = new TreeNode(TreeNodeType.Item, "Kim");
                tree.Nodes.AddRange(new[] { group });
                group.Nodes.AddRange(new[] { user });
                Assert.Same(tree, group.TreeView);
                Assert.Same(tree, user.TreeView);
            }
        }
    }
}
