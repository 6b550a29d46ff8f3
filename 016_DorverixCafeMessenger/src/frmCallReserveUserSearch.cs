/*
 * Provides a search dialog for choosing a person to reserve a call to. Typed text is sent as a
 * search request through the shared CafeCommand. The reply arrives later on the UserListRecevied
 * event, which every subscribed form receives. Replies are therefore filtered by owner, moved onto
 * the UI thread, and copied into a local UserTable that the list shows through a DataView.
 * Double-clicking the office-phone or mobile cell of a row raises CallUserSelected with that user
 * and the chosen number. The command subscription is made in the constructor and removed in
 * Dispose.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Data.DataTables;

using Gallatia.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    internal class frmCallReserveUserSearch : UxForm
    {
        /// <summary>
        /// 호 예약
        /// </summary>
        public event EventHandler<UserInfoEventArgs> CallUserSelected;
        
        /// <summary>
        /// This is the table the list is bound to, through a single DataView. Results are merged
        /// into it in place, so the binding never has to be replaced. CaseSensitive makes string
        /// comparisons within the table case-sensitive.
        /// </summary>
        private UserTable _dtSearchUser = new UserTable() { CaseSensitive = true };

        private System.ComponentModel.IContainer components = null;
        private SmartListBox lst;
        private Panel pnl_Center;
        private Panel pnl_Search;
        private SearchTextToolBar searchTextBox;
        private Label lblInfo;

        /// <summary>
        /// This is a static shortcut to one shared command object, so every instance subscribes to
        /// the same event.
        /// </summary>
        private static Commands.CafeCommand Command { get { return SystemLoader.CafeCommand; } }

        /// <summary>
        /// Keeps the info strip in the skin colour whenever the skin changes.
        /// </summary>
        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;

                lblInfo.BackColor = value;
            }
        }


        /// <summary>
        /// The order matters: the designer controls must exist before InitializeControl adds
        /// columns, and the event hookups come last.
        /// </summary>
        public frmCallReserveUserSearch()
        {
            InitializeComponent();
            InitializeControl();
            InternalRegisterEvent();
        }
        #region Private Methods

        private String GetStr(String name)
        {
            return Localizer.GetString(name);
        }

        private void InitializeControl()
        {
            this.SuspendLayout();
            this.Text = this.GetStr("Sid.Frm_Txt_frmCallScheduleSearchCap");

            pnl_Search.Height = UIUtils.GetBottomPanelHeight();

            this.lblInfo.Height = UIUtils.GetTopPanelHeight();
            this.lblInfo.ForeColor = Color.White;
            this.lblInfo.Text = this.GetStr("Sid.Frm_Txt_frmCallScheduleSearchInfo");

            // Each ColumnName matches a field of the user table. ListDoubleClick switches on
            // "tel1" and "mob1" to choose the number, so renaming those columns stops number
            // selection.
            SmartColumnHeader header = null;

            header = new SmartColumnHeader();
            header.Name = "uNM";
            header.ColumnName = "uNM";
            header.Text = GetStr("Sid.Frm_Txt_Name");
            header.Width = 80;
            lst.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "poz";
            header.ColumnName = "poz";
            header.Text = GetStr("Sid.Frm_Txt_Position");
            header.Width = 80;
            lst.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "gNM";
            header.Text = GetStr("Sid.Frm_Txt_Dept");
            header.Width = 120;
            header.ColumnName = "gNM";
            lst.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "tel1";
            header.Text = GetStr("Sid.Frm_Txt_FullTel");
            header.Width = 80;
            header.ColumnName = "tel1";
            lst.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "mob1";
            header.Text = GetStr("Sid.Frm_Txt_Mobile");
            header.Width = 105;
            header.ColumnName = "mob1";
            lst.Columns.Add(header);

            header = new SmartColumnHeader();
            header.Name = "biz";
            header.Text = GetStr("Sid.Frm_Txt_Biz");
            header.Width = 130;
            header.ColumnName = "biz";
            lst.Columns.Add(header);

            this.lst.MultiSelect = false;
            this.lst.FullRowSelect = true;
            // The list reads rows through this view, so later Clear and Merge calls on the table
            // show up without rebinding.
            this.lst.DataSource = new DataView(this._dtSearchUser);
            this.lst.ItemHeight = UIUtils.GetListItemHeight();

            this.ResumeLayout();
        }

        private void InternalRegisterEvent()
        {
            this.searchTextBox.Search += new EventHandler(this.Search);
            this.lst.DoubleClick += new EventHandler(this.ListDoubleClick);
            Command.UserListRecevied += new EventHandler<DataTableEventArgs>(this.SearchUserListRecevied);
        }

        private void InternalUnregisterEvent()
        {
            Command.UserListRecevied -= new EventHandler<DataTableEventArgs>(this.SearchUserListRecevied);
        }

        #endregion
        #region UI Events

        private void ListDoubleClick(object sender, EventArgs e)
        {
            MouseEventArgs mouse = e as MouseEventArgs;
            // Only left-button double-clicks that carry mouse coordinates go on. The X position
            // then decides which column was hit.
            if (mouse == null || (mouse != null && mouse.Button != MouseButtons.Left))
            {
                return;
            }

            Int32 columnIndex = this.lst.GetColumnIndexAtPoint(mouse.X);
            if (columnIndex == -1)
            {
                return;
            }

            DataRow selected = lst.SelectedDataRow;
            if (selected == null)
            {
                return;
            }

            String columnName = lst.Columns[columnIndex].ColumnName;
            // id starts empty, so a click on any other column, or on an empty number, ends at the
            // check below without raising the event.
            String id = String.Empty;
            UserInfo info = new UserInfo(selected);

            switch (columnName)
            {
                case "tel1":
                    if (String.IsNullOrEmpty(info.Telephone1) == false)
                    {
                        id = info.Telephone1;
                    }
                    break;

                case "mob1":
                    if (String.IsNullOrEmpty(info.MobileNo) == false)
                    {
                        id = info.MobileNo;
                    }
                    break;

                default:
                    break;
            }

            // For example, double-clicking the position column leaves id empty and returns here.
            if (String.IsNullOrEmpty(id.Trim()) == true)
            {
                return;
            }

            if (this.CallUserSelected != null)
            {
                this.CallUserSelected(this, new UserInfoEventArgs(info, id));
            }
        }

        private void Search(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.searchTextBox.Text) == false)
            {
                // An empty box sends nothing. The box is cleared right after sending, and the
                // results arrive later in SearchUserListRecevied.
                Command.GetUserList(this, GroupType.DeptMember, 0, false, this.searchTextBox.SearchType, this.searchTextBox.Text);
                
                this.searchTextBox.Text = String.Empty;
            }
        }

        private void SearchUserListRecevied(object sender, DataTableEventArgs e)
        {
            // Replies to requests made by other forms are ignored.
            if (e.Owner != this)
            {
                return;
            }

            // The event can be raised off the UI thread. In that case the handler re-enters itself
            // through Invoke, and the owner check simply passes again.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<DataTableEventArgs>(this.SearchUserListRecevied), new object[] { sender, e });

                return;
            }

            foreach (DataTable dt in e.Tables)
            {
                // Only the first table named "User" in a DeptMember reply is used. The old results
                // are cleared, the new rows are merged in, and AcceptChanges marks them unchanged.
                if (String.Equals(dt.TableName, "User") == true && e.GroupType == GroupType.DeptMember)
                {
                    this._dtSearchUser.Clear();
                    this._dtSearchUser.Merge(dt);
                    this._dtSearchUser.AcceptChanges();

                    return;
                }
            }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing here stops the shared command from calling back into a disposed form.
            // It runs on every Dispose call, including when disposing is false.
            InternalUnregisterEvent();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCallReserveUserSearch));
            this.pnl_Center = new Panel();
            this.lst = new SmartListBox();
            this.pnl_Search = new Panel();
            this.searchTextBox = new SearchTextToolBar();
            this.lblInfo = new Label();
            this.pnl_Center.SuspendLayout();
            this.pnl_Search.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Center
            // 
            this.pnl_Center.Controls.Add(this.lst);
            this.pnl_Center.Controls.Add(this.pnl_Search);
            this.pnl_Center.Dock = DockStyle.Fill;
            this.pnl_Center.Location = new Point(0, 24);
            this.pnl_Center.Name = "pnl_Center";
            this.pnl_Center.Size = new Size(645, 294);
            this.pnl_Center.TabIndex = 10;
            // 
            // lst
            // 
            this.lst.BackColor = Color.White;
            this.lst.ColumnEndColor = Color.FromArgb(125, 165, 224);
            this.lst.ColumnStartColor = Color.FromArgb(203, 225, 252);
            this.lst.ColumnWidth = 60;
            this.lst.Dock = DockStyle.Fill;
            this.lst.GridLines = true;
            this.lst.GridLinesColor = Color.FromArgb(203, 225, 252);
            this.lst.IntegralHeight = true;
            this.lst.ItemHeight = 20;
            this.lst.ItemPadding = new Padding(0, 4, 0, 0);
            this.lst.Location = new Point(0, 35);
            this.lst.Name = "lst";
            this.lst.Size = new Size(645, 259);
            this.lst.TabIndex = 2;
            this.lst.ViewMode = ViewMode.Details;
            // 
            // pnl_Search
            // 
            this.pnl_Search.Controls.Add(this.searchTextBox);
            this.pnl_Search.Dock = DockStyle.Top;
            this.pnl_Search.Location = new Point(0, 0);
            this.pnl_Search.Name = "pnl_Search";
            this.pnl_Search.Padding = new Padding(5);
            this.pnl_Search.Size = new Size(645, 35);
            this.pnl_Search.TabIndex = 3;
            // 
            // searchTextBox
            // 
            this.searchTextBox.Dock = DockStyle.Top;
            this.searchTextBox.ImeMode = ImeMode.Hangul;
            this.searchTextBox.Location = new Point(5, 5);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new Size(635, 25);
            this.searchTextBox.TabIndex = 3;
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = SystemColors.Control;
            this.lblInfo.Dock = DockStyle.Top;
            this.lblInfo.Location = new Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new Padding(5, 0, 0, 0);
            this.lblInfo.Size = new Size(645, 24);
            this.lblInfo.TabIndex = 11;
            this.lblInfo.Text = "예약할 번호를 더블클릭하시면 추가됩니다.";
            this.lblInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // frmCallReserveUserSearch
            // 
            this.ClientSize = new Size(645, 318);
            this.Controls.Add(this.pnl_Center);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "frmCallReserveUserSearch";
            this.Text = "frmCallScheduleSearch";
            this.pnl_Center.ResumeLayout(false);
            this.pnl_Search.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
