using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Gallatia.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 호전환 대상 찾기 창. 동료를 검색해 내선이나 휴대폰 칸을 누르면 그 번호가 전환 번호가 되고,
    /// 번호를 직접 넣을 수도 있다. 전달할 메모를 고친 뒤 [전환]을 누르면 DialogResult.OK로 닫힌다.
    /// </summary>
    internal class frmTransferSearch : UxForm
    {
        private readonly CafeCommand _command;

        /// <summary>
        /// CaseSensitive makes string compares in this table, and in views over it, respect case.
        /// </summary>
        private UserTable _dtSearchUser = new UserTable() { CaseSensitive = true };

        private IContainer components = null;
        private Label lblInfo;
        private Panel pnlSearch;
        private SearchTextToolBar searchTextBox;
        private SmartListBox lst;
        private Panel pnlInput;
        private Label lblTel;
        private TextBox txtTel;
        private Label lblMemo;
        private TextBox txtMemo;
        private Panel pnlBottom;
        private EdgeButton btnOK;
        private EdgeButton btnCancel;

        public frmTransferSearch(CafeCommand command)
        {
            this._command = command;

            InitializeComponent();
            SuspendLayout();

            this.Icon = ResManager.GetIcon("dialing");
            this.lblTel.Text = GetStr("Sid.Frm_Txt_FullTel");
            this.lblMemo.Text = GetStr("Sid.Frm_Txt_Memo");
            this.btnCancel.Text = Localizer.GetString(StringID.Frm_Button_Cancel);

            this.AddColumn("uNM", GetStr("Sid.Frm_Txt_Name"), 80);
            this.AddColumn("poz", GetStr("Sid.Frm_Txt_Position"), 70);
            this.AddColumn("gNM", GetStr("Sid.Frm_Txt_Dept"), 120);
            this.AddColumn("tel1", GetStr("Sid.Frm_Txt_FullTel"), 90);
            this.AddColumn("mob1", GetStr("Sid.Frm_Txt_Mobile"), 105);

            this.lst.MultiSelect = false;
            this.lst.FullRowSelect = true;
            this.lst.DataSource = new DataView(this._dtSearchUser);
            this.lst.ItemHeight = UIUtils.GetListItemHeight();

            this.searchTextBox.Search += this.Search;
            this.lst.MouseClick += this.ListMouseClick;
            this.txtTel.TextChanged += (sender, e) => this.btnOK.Enabled = this.Telephone.Length > 0;
            this.btnOK.Click += (sender, e) => this.DialogResult = DialogResult.OK;
            this._command.UserListRecevied += this.SearchUserListRecevied;

            ResumeLayout(false);
        }

        private static string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        /// <summary>
        /// 전환할 번호
        /// </summary>
        public string Telephone
        {
            get { return this.txtTel.Text.Trim(); }
        }

        /// <summary>
        /// 전환받는 사람에게 넘길 메모
        /// </summary>
        public string Memo
        {
            get { return this.txtMemo.Text; }
            set { this.txtMemo.Text = value; }
        }

        private void AddColumn(string name, string text, int width)
        {
            SmartColumnHeader header = new SmartColumnHeader();
            header.Name = name;
            header.ColumnName = name;
            header.Text = text;
            header.Width = width;
            this.lst.Columns.Add(header);
        }

        private void Search(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.searchTextBox.Text))
                return;

            // Results come back through UserListRecevied; this form as owner marks them as its own.
            this._command.GetUserList(this, GroupType.DeptMember, 0, false, this.searchTextBox.SearchType, this.searchTextBox.Text);
            this.searchTextBox.Text = String.Empty;
        }

        private void SearchUserListRecevied(object sender, DataTableEventArgs e)
        {
            if (e.Owner != this)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<DataTableEventArgs>(this.SearchUserListRecevied), new object[] { sender, e });
                return;
            }

            foreach (DataTable dt in e.Tables)
            {
                if (String.Equals(dt.TableName, "User") && e.GroupType == GroupType.DeptMember)
                {
                    this._dtSearchUser.Clear();
                    this._dtSearchUser.Merge(dt);
                    this._dtSearchUser.AcceptChanges();
                    return;
                }
            }
        }

        /// <summary>
        /// A click on the extension or mobile cell takes that number; a click elsewhere on the row
        /// takes the extension.
        /// </summary>
        private void ListMouseClick(object sender, MouseEventArgs e)
        {
            DataRow selected = this.lst.SelectedDataRow;
            if (e.Button != MouseButtons.Left || selected == null)
                return;

            UserInfo info = new UserInfo(selected);
            int columnIndex = this.lst.GetColumnIndexAtPoint(e.X);
            string columnName = columnIndex == -1 ? string.Empty : this.lst.Columns[columnIndex].ColumnName;

            string number = columnName == "mob1" ? info.MobileNo : info.Telephone1;
            if (!String.IsNullOrEmpty(number))
                this.txtTel.Text = number;
        }

        protected override void Dispose(bool disposing)
        {
            // The command outlives this form, so the handler is detached on every dispose path.
            this._command.UserListRecevied -= this.SearchUserListRecevied;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.pnlSearch = new Panel();
            this.searchTextBox = new SearchTextToolBar();
            this.lst = new SmartListBox();
            this.pnlInput = new Panel();
            this.lblTel = new Label();
            this.txtTel = new TextBox();
            this.lblMemo = new Label();
            this.txtMemo = new TextBox();
            this.pnlBottom = new Panel();
            this.btnOK = new EdgeButton();
            this.btnCancel = new EdgeButton();
            this.pnlSearch.SuspendLayout();
            this.pnlInput.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = Color.FromArgb(61, 161, 230);
            this.lblInfo.Dock = DockStyle.Top;
            this.lblInfo.ForeColor = Color.White;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new Padding(5, 0, 0, 0);
            this.lblInfo.Size = new Size(480, 24);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "전환할 사람을 찾아 번호를 누르거나 번호를 직접 입력하세요.";
            this.lblInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlSearch
            // 
            this.pnlSearch.Controls.Add(this.searchTextBox);
            this.pnlSearch.Dock = DockStyle.Top;
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Padding = new Padding(5);
            this.pnlSearch.Size = new Size(480, 35);
            this.pnlSearch.TabIndex = 1;
            // 
            // searchTextBox
            // 
            this.searchTextBox.Dock = DockStyle.Top;
            this.searchTextBox.ImeMode = ImeMode.Hangul;
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new Size(470, 25);
            this.searchTextBox.TabIndex = 0;
            // 
            // lst
            // 
            this.lst.BackColor = Color.White;
            this.lst.ColumnEndColor = Color.FromArgb(125, 165, 224);
            this.lst.ColumnStartColor = Color.FromArgb(203, 225, 252);
            this.lst.Dock = DockStyle.Fill;
            this.lst.GridLines = true;
            this.lst.GridLinesColor = Color.FromArgb(203, 225, 252);
            this.lst.ItemHeight = 20;
            this.lst.ItemPadding = new Padding(0, 4, 0, 0);
            this.lst.Name = "lst";
            this.lst.TabIndex = 2;
            this.lst.ViewMode = ViewMode.Details;
            // 
            // pnlInput
            // 
            this.pnlInput.Controls.Add(this.lblTel);
            this.pnlInput.Controls.Add(this.txtTel);
            this.pnlInput.Controls.Add(this.lblMemo);
            this.pnlInput.Controls.Add(this.txtMemo);
            this.pnlInput.Dock = DockStyle.Bottom;
            this.pnlInput.Name = "pnlInput";
            this.pnlInput.Size = new Size(480, 96);
            this.pnlInput.TabIndex = 3;
            // 
            // lblTel
            // 
            this.lblTel.Location = new Point(8, 8);
            this.lblTel.Name = "lblTel";
            this.lblTel.Size = new Size(70, 20);
            this.lblTel.TabIndex = 0;
            this.lblTel.Text = "전화번호";
            this.lblTel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtTel
            // 
            this.txtTel.ImeMode = ImeMode.Disable;
            this.txtTel.Location = new Point(80, 8);
            this.txtTel.MaxLength = 30;
            this.txtTel.Name = "txtTel";
            this.txtTel.Size = new Size(180, 21);
            this.txtTel.TabIndex = 1;
            // 
            // lblMemo
            // 
            this.lblMemo.Location = new Point(8, 36);
            this.lblMemo.Name = "lblMemo";
            this.lblMemo.Size = new Size(70, 20);
            this.lblMemo.TabIndex = 2;
            this.lblMemo.Text = "메모";
            this.lblMemo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new Point(80, 36);
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.ScrollBars = ScrollBars.Vertical;
            this.txtMemo.Size = new Size(390, 52);
            this.txtMemo.TabIndex = 3;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(480, 44);
            this.pnlBottom.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = Color.White;
            this.btnOK.Enabled = false;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Location = new Point(302, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(81, 28);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "전환";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.White;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new Point(389, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(81, 28);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // frmTransferSearch
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(480, 400);
            this.Controls.Add(this.lst);
            this.Controls.Add(this.pnlSearch);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.pnlInput);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTransferSearch";
            this.ShowInTaskbar = false;
            this.Text = "호전환";
            this.pnlSearch.ResumeLayout(false);
            this.pnlInput.ResumeLayout(false);
            this.pnlInput.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                this.lblInfo.BackColor = value;
            }
        }
    }
}
