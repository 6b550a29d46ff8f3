/*
 * Displays the receivers of a message in a docked owner-drawn user list. The constructor creates a
 * receiver table, wraps it in a DataView and binds the list to that view. ShowReceivers then loads
 * the message's receivers into the table through DataBind, and the list picks up the rows through
 * the view.
 */
namespace Dorverix.CafeMessenger.UnifiedBox
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorverix.CafeMessenger.Controls;
    using Dorverix.CafeMessenger.Data;
    using Dorverix.CafeMessenger.Data.DataTables;
    using Dorverix.CafeMessenger.JsonSerializableData;
    
    /// <summary>
    /// User List Box
    /// </summary>
    public class MessageReceivers : UserControl
    {
        private TinyReceiverTable _dtUser;
        private DataView _dvUser;
        private IContainer components;
        private UserListBox lstUser;

        /// <summary>
        /// MessageReceivers
        /// </summary>
        public MessageReceivers()
        {
            this.InitializeComponent();
            this._dtUser = new TinyReceiverTable();
            this._dvUser = new DataView(this._dtUser);
            lstUser.ViewType = UserListViewMode.UnifiedSenderList;
			// These strings must match column names in TinyReceiverTable: uID is the value and uNM
			// is the shown text.
			this.lstUser.ValueMember = "uID";
			this.lstUser.DisplayMember = "uNM";
            this.lstUser.DataSource = this._dvUser;
        }

        internal void ShowReceivers(MessageListData _msgData)
        {
            var users = _msgData.Info.Receivers;
            // The table is filled through the existing view, so the list's binding stays in place.
            _dtUser.DataBind(users);
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lstUser = new UserListBox();
            this.SuspendLayout();
            this.lstUser.BackColor = Color.White;
            this.lstUser.BorderStyle = BorderStyle.None;
            this.lstUser.ColumnEndColor = Color.FromArgb(125, 165, 224);
            this.lstUser.ColumnStartColor = Color.FromArgb(203, 225, 252);
            this.lstUser.ColumnWidth = 60;
            this.lstUser.Dock = DockStyle.Fill;
            this.lstUser.DrawMode = DrawMode.OwnerDrawFixed;
            this.lstUser.FullRowSelect = true;
            this.lstUser.GridLinesColor = Color.FromArgb(203, 225, 252);
            this.lstUser.ItemHeight = 40;
            this.lstUser.ItemPadding = new Padding(0);
            this.lstUser.Location = new Point(0, 0);
            this.lstUser.Name = "lstUser";
            this.lstUser.Size = new Size(150, 150);
            this.lstUser.TabIndex = 0;
            this.lstUser.Text = "userListBox1";
            this.AutoScaleDimensions = new SizeF(7f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lstUser);
            this.Name = "MessageReceivers";
            this.ResumeLayout(false);
        }
    }
}
