using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Gallatia.Windows.Forms;
using Xunit;

namespace CafeMessenger.Tests.Gallatia
{
    public class SmartListBoxTests
    {
        private class TestListBox : SmartListBox
        {
            public void Click(Point p)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            }

            public void PaintNow()
            {
                using (Bitmap bmp = new Bitmap(Width, Height))
                using (Graphics g = Graphics.FromImage(bmp))
                    OnPaint(new PaintEventArgs(g, ClientRectangle));
            }
        }

        // A user list the way frmSearch and frmExport build it: columns bound to UserTable names,
        // rows in a DataView.
        private static TestListBox UserList(DataTable table, params string[] names)
        {
            foreach (string name in names)
                table.Rows.Add(name, "Staff");
            TestListBox list = new TestListBox { Size = new Size(300, 122), BorderStyle = BorderStyle.None, ItemHeight = 20 };
            list.Columns.Add(new SmartColumnHeader { Name = "colh_uNM", Text = "Name", Width = 100, ColumnName = "uNM" });
            list.Columns.Add(new SmartColumnHeader { Name = "colh_poz", Text = "Position", Width = 80, ColumnName = "poz" });
            list.DataSource = new DataView(table);
            return list;
        }

        private static DataTable UserTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("uNM");
            table.Columns.Add("poz");
            return table;
        }

        [Fact]
        public void RowsAreShownSelectedAndHitTested()
        {
            DataTable table = UserTable();
            TestListBox list = UserList(table, "Kim", "Lee");
            table.Rows.Add("Park", "Manager");
            int changed = 0;
            list.SelectedIndexChanged += (s, e) => changed++;

            Assert.Equal(3, list.DisplayToIndex);
            list.SelectedIndex = 2;
            Assert.Equal(1, changed);
            Assert.Equal("Park", list.SelectedDataRow["uNM"]);

            Rectangle row = list.GetItemBound(1);
            SmartListBoxHitTestInfo hit = list.HitTest(new Point(row.X + 120, row.Y + 5));
            Assert.Equal(1, hit.RowIndex);
            Assert.Equal("Lee", hit.Row["uNM"]);
            Assert.Equal(1, hit.ColumnIndex);

            Assert.True(list.HitTest(new Point(10, list.GetItemBound(0).Y - 5)).IsColumnHeader);
            SmartListBoxHitTestInfo below = list.HitTest(new Point(10, list.GetItemBound(3).Y + 5));
            Assert.Equal(-1, below.RowIndex);
            Assert.Equal(-1, list.GetIndexAtPoint(new Point(10, list.GetItemBound(3).Y + 5)));
        }

        // Selection belongs to the rows: a sort moves it, a delete drops it (frmExport deletes the
        // selected rows while walking SelectedDataRows).
        [Fact]
        public void SelectionFollowsRowsThroughSortAndDelete()
        {
            DataTable table = UserTable();
            TestListBox list = UserList(table, "Kim", "Lee", "Park");
            DataView view = (DataView)list.DataSource;
            list.SelectedIndex = 0;

            view.Sort = "uNM DESC";
            Assert.Equal(2, list.SelectedIndex);
            Assert.Equal("Kim", list.SelectedDataRow["uNM"]);

            int changed = 0;
            list.SelectedIndexChanged += (s, e) => changed++;
            foreach (DataRow row in list.SelectedDataRows)
                row.Delete();
            Assert.Equal(-1, list.SelectedIndex);
            Assert.Empty(list.SelectedDataRows);
            Assert.Equal(1, changed);
        }

        // frmCallReserveList: each check box click adds or removes its row; a click on a header
        // marks that column sorted and raises ColumnClick with its index.
        [Fact]
        public void CheckBoxClicksToggleRowsAndHeaderClicksRaiseColumnClick()
        {
            TestListBox list = UserList(UserTable(), "Kim", "Lee", "Park");
            list.CheckBoxs = true;
            list.MultiSelect = true;

            list.Click(new Point(5, list.GetItemBound(0).Y + 5));
            list.Click(new Point(5, list.GetItemBound(2).Y + 5));
            Assert.Equal(new List<int> { 0, 2 }, list.SelectedIndexs);
            list.Click(new Point(5, list.GetItemBound(0).Y + 5));
            Assert.Equal(new List<int> { 2 }, list.SelectedIndexs);
            list.Click(new Point(50, list.GetItemBound(1).Y + 5));
            Assert.Equal(new List<int> { 1 }, list.SelectedIndexs);

            int clicked = -1;
            list.ColumnClick += (s, e) => clicked = e.Column;
            list.Click(new Point(130, list.GetItemBound(0).Y - 5));
            Assert.Equal(1, clicked);
            Assert.Same(list.Columns["colh_poz"], list.SortColumnHeader);
        }

        // Owner drawing: each shown row gets its background and then one DrawSubItem per column,
        // in display order, carrying the row and the column.
        [Fact]
        public void ShownRowsAreDrawnCellByCell()
        {
            TestListBox list = UserList(UserTable(), "Kim", "Lee", "Park", "Choi", "Jung", "Kang", "Cho");
            list.DrawMode = DrawMode.OwnerDrawFixed;
            list.Columns[0].DisplayIndex = 5;
            List<string> cells = new List<string>();
            int backgrounds = 0;
            list.DrawBackGround += (s, e) => backgrounds++;
            list.DrawSubItem += (s, e) => cells.Add(e.Row["uNM"] + "." + e.ColumnHeader.ColumnName);

            list.SelectedIndex = 6;
            list.PaintNow();

            int shown = list.DisplayToIndex - list.DisplayFromIndex;
            Assert.True(list.DisplayFromIndex > 0);
            Assert.Equal(shown, backgrounds);
            Assert.Equal(2 * shown, cells.Count);
            Assert.Equal("Cho.poz", cells[cells.Count - 2]);
            Assert.Equal("Cho.uNM", cells[cells.Count - 1]);
        }

        // The emoticon grid: MultiColumn cells run top to bottom, then left to right.
        [Fact]
        public void MultiColumnCellsRunDownThenAcross()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name");
            for (int i = 0; i < 10; i++)
                table.Rows.Add("e" + i);
            SmartListBox list = new SmartListBox { BorderStyle = BorderStyle.None, MultiColumn = true, ColumnWidth = 22, ItemHeight = 22, Size = new Size(110, 66) };
            list.DataSource = table;

            Assert.Equal(new Rectangle(22, 44, 22, 22), list.GetItemBound(5));
            Assert.Equal(7, list.GetIndexAtPoint(new Point(50, 30)));
        }

        // CustomViewItemForm adds and removes columns by Name.
        [Fact]
        public void ColumnsAreFoundAndRemovedByName()
        {
            SmartListBox list = new SmartListBox();
            SmartColumnHeader dept = new SmartColumnHeader { Name = "dept" };
            list.Columns.AddRange(new SmartColumnHeader[] { new SmartColumnHeader { Name = "name" }, dept });

            Assert.Same(dept, list.Columns["dept"]);
            Assert.Equal(1, dept.Index);
            list.Columns.RemoveByKey("name");
            Assert.False(list.Columns.ContainsKey("name"));
            Assert.Equal(0, dept.Index);
            Assert.Null(list.Columns["name"]);
        }
    }
}
