/*
 * Shows a live list of calls that can be picked up and asks the shared cafe command object to pick
 * up the one the user chooses. A one-second timer repeatedly calls GetCallPickupList, and the
 * replies arrive through the command's events. Each reply is merged into a local table whose view
 * is bound to the list box. Choosing a row may first show a confirmation dialog before CallPickup
 * is sent. Handlers attached to the shared command are detached on dispose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Dorverix.Data;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// Form that shows pickup list.
    /// </summary>
    internal class frmPickupList : UxForm
    {
        /// <summary>
        /// Local copy of the pickup list. Each reply is reconciled into it rather than replacing
        /// it.
        /// </summary>
        private DataTable _dt;
        /// <summary>
        /// View over _dt that serves as the list box's data source, so changes to the table show in
        /// the list.
        /// </summary>
        private DataView _dv;
        /// <summary>
        /// Polling timer, enabled in OnLoad and disabled in OnClosing.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Confirmation dialog created up front and reused by ShowConfirm as long as it has not
        /// been disposed.
        /// </summary>
        private Form _frmConfirm;

        private System.ComponentModel.IContainer components = null;
        private Gallatia.Windows.Forms.SmartListBox lst;
        private Gallatia.Windows.Forms.SmartColumnHeader colhSNM;
        private Gallatia.Windows.Forms.SmartColumnHeader colhSGrp;
        private Gallatia.Windows.Forms.SmartColumnHeader colhRNM;
        private Gallatia.Windows.Forms.SmartColumnHeader colhRGrp;
        private Gallatia.Windows.Forms.SmartColumnHeader colhDate;
        private Gallatia.Windows.Forms.SmartColumnHeader colhSTel;
        private Gallatia.Windows.Forms.SmartColumnHeader colhRTel;

        public event EventHandler<UserInfoEventArgs> RequestPicture;

        /// <summary>
        /// The command object is shared through SystemLoader, so every handler attached here must
        /// be removed in RemoveEvent.
        /// </summary>
        private Commands.CafeCommand Command
        {
            get
            {
                return SystemLoader.CafeCommand;
            }
        }

        public frmPickupList()
        {
            this.InitializeComponent();

            this.SuspendLayout();

            this.Icon = ResManager.GetIcon("pickup");
            this.Text = Localizer.GetString("Sid.Frm_PickupList_Cap");
            this._dt = new Data.DataTables.PickupTable();
            this._dv = new DataView(this._dt);

            // Replies are delivered as events rather than return values, so these handlers must be
            // attached before the first request below.
            this.Command.PickupListRecevied += this.PickupListRecevied;
            this.Command.PickupListEmptyReceived += this.PickupListEmptyReceived;
            this._timer = new Timer();
            // A one-second tick interval means the list is re-requested about once per second
            // while the form is open.
            this._timer.Interval = 1000;
            _timer.Tick += this.RequestPickupListTimer;
            
            // cID is the row value and sID is the display text. ShowConfirm reads sID from the row
            // as the id sent to CallPickup.
            this.lst.ValueMember = "cID";
            this.lst.DisplayMember = "sID";
            this.lst.DataSource = _dv;
            this.lst.DoubleClick += this.PickupItemSelected;
            this.lst.ItemSelected += this.PickupItemSelected;
            this.InitializeColumn();

            this.ResumeLayout();

            this._frmConfirm = new frmPickupConfirm();
            // Sends an immediate request at construction. OnLoad sends another before the timer
            // starts.
            this.RequestPickupListTimer(this, EventArgs.Empty);
        }

        private void InitializeColumn()
        {
            this.colhSTel.Text = Localizer.GetString("Sid.Frm_Txt_FullTel");
            this.colhRNM.Text = Localizer.GetString("Sid.Frm_Txt_Callee");
            this.colhRGrp.Text = Localizer.GetString("Sid.Frm_Txt_Dept");
            this.colhRTel.Text = Localizer.GetString("Sid.Frm_Txt_FullTel");
            this.colhDate.Text = Localizer.GetString("Sid.Frm_Txt_Time");
            this.colhSNM.Text = Localizer.GetString("Sid.Frm_Txt_Caller");
            this.colhSGrp.Text = Localizer.GetString("Sid.Frm_Txt_Dept");
        }

        /// <summary>
        /// Called only from Dispose. Detaching matters because the shared command would otherwise
        /// keep calling into a disposed form.
        /// </summary>
        private void RemoveEvent()
        {
            this._timer.Tick -= this.RequestPickupListTimer;
            if (this.Command != null)
            {
                this.Command.PickupListRecevied -= this.PickupListRecevied;
                this.Command.PickupListEmptyReceived -= this.PickupListEmptyReceived;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Command.GetCallPickupList(this);
            this._timer.Enabled = true;
        }

        /// <summary>
        /// Stops polling before the form closes, so no requests go out while it is closing.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            this._timer.Enabled = false;
            base.OnClosing(e);
        }

        #region Eventhanlder

        /// <summary>
        /// Pickup목록을 받아오는 타이머가 동작했을 때 처리하는 이벤트핸들러
        /// </summary>
        private void RequestPickupListTimer(object sender, EventArgs e)
        {
            this.Command.GetCallPickupList(this);
        }

        /// <summary>
        /// Pickup목록이 왔을 때 처리하는 이벤트핸들러
        /// </summary>
        private void PickupListRecevied(object sender, Dorverix.CafeMessenger.Commands.Events.DataTableEventArgs e)
        {
            // Only a table named "Pickup" is processed; any other tables in the reply are ignored.
            foreach (DataTable table in e.Tables)
            {
                if (table.TableName == "Pickup")
                {
                    this._dt.BeginLoadData();
                    this._dt.Merge(table);
                    // Rows the merge left in the Unchanged state are selected for deletion; a
                    // blank filter and sort apply no other condition.
                    DataRow[] rows = _dt.Select("", "", DataViewRowState.Unchanged);

                    foreach (DataRow row in rows)
                    {
                        row.Delete();
                    }
                    this._dt.EndLoadData();
                    // Removes the deleted rows for good and resets every remaining row to
                    // Unchanged. This gives the next merge the same starting point.
                    this._dt.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Pickup List가 삭제되었을 때 처리하는 이벤트핸들러
        /// </summary>
        private void PickupListEmptyReceived(object sender, EventArgs e)
        {
            // An empty reply clears every row, and the bound list empties with it.
            this._dt.Clear();
        }

        private void PickupItemDoubleClick(object sender, EventArgs e)
        {
            // Converts the screen mouse position to list coordinates. GetIndexAtPoint returns -1
            // when no item is under the cursor.
            Point p = this.lst.PointToClient(Control.MousePosition);
            int index = this.lst.GetIndexAtPoint(p);
            if (index != -1)
            {
                DataRow row = this.lst.GetDataRow(index);
                this.ShowConfirm(row);
            }
        }

        /// <summary>
        /// Handles both DoubleClick and ItemSelected, and does nothing when no row is selected.
        /// </summary>
        private void PickupItemSelected(object sender, EventArgs e)
        {
            DataRow row = this.lst.SelectedDataRow;
            if (row != null)
            {
                this.ShowConfirm(row);
            }
        }

        #endregion

        private void ShowConfirm(DataRow row)
        {
            string id = row.GetString("sID");

            DialogResult result;
            // When the PickupConfirm setting is off, no dialog is shown and the pickup is sent
            // directly as if the user had pressed OK.
            if (SystemLoader.Environment.Phone.PickupConfirm)
            {
                frmPickupConfirm frm = (frmPickupConfirm)this._frmConfirm;
                if (frm == null || (frm != null && frm.IsDisposed))
                {
                    frm = new frmPickupConfirm();
                }
                frm.SetInformation(row.GetString("sID"), row.GetString("rNM"), row.GetString("rTel"), row.GetString("rGrp"));
                frm.StartPosition = FormStartPosition.CenterParent;
                result = frm.ShowDialog(this);
            }
            else
            {
                result = DialogResult.OK;
            }

            // Cancelling or closing the dialog returns something other than OK, so no pickup
            // request is sent.
            if (result == DialogResult.OK)
            {
                this.Command.CallPickup(this, id);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Detaches the events before disposing the designer components and the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.RemoveEvent();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Only six headers are added to the list's columns; colhDate is configured but not added.
        /// The Korean texts are replaced by localized strings in InitializeColumn.
        /// </summary>
        private void InitializeComponent()
        {
            this.colhDate = new Gallatia.Windows.Forms.SmartColumnHeader();
            this.lst = new Gallatia.Windows.Forms.SmartListBox();
            this.colhSNM = new Gallatia.Windows.Forms.SmartColumnHeader();
            this.colhSGrp = new Gallatia.Windows.Forms.SmartColumnHeader();
            this.colhSTel = new Gallatia.Windows.Forms.SmartColumnHeader();
            this.colhRNM = new Gallatia.Windows.Forms.SmartColumnHeader();
            this.colhRGrp = new Gallatia.Windows.Forms.SmartColumnHeader();
            this.colhRTel = new Gallatia.Windows.Forms.SmartColumnHeader();
            this.SuspendLayout();
            // 
            // colhDate
            // 
            this.colhDate.ColumnName = "date";
            this.colhDate.DisplayIndex = 6;
            this.colhDate.Name = "colhDate";
            this.colhDate.Text = "시간";
            this.colhDate.Width = 100;
            // 
            // lst
            // 
            this.lst.BackColor = System.Drawing.Color.White;
            this.lst.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lst.ColumnEndColor = System.Drawing.Color.FromArgb(125, 165, 224);
            this.lst.Columns.AddRange(new Gallatia.Windows.Forms.SmartColumnHeader[] {
                this.colhSNM,
                this.colhSGrp,
                this.colhSTel,
                this.colhRNM,
                this.colhRGrp,
                this.colhRTel});
            this.lst.ColumnStartColor = System.Drawing.Color.FromArgb(203, 225, 252);
            this.lst.ColumnWidth = 60;
            this.lst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lst.GridLines = true;
            this.lst.GridLinesColor = System.Drawing.Color.FromArgb(203, 225, 252);
            this.lst.IntegralHeight = true;
            this.lst.ItemHeight = 20;
            this.lst.ItemPadding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.lst.Location = new System.Drawing.Point(3, 0);
            this.lst.Name = "lst";
            this.lst.Size = new System.Drawing.Size(498, 259);
            this.lst.TabIndex = 1;
            this.lst.ViewMode = Gallatia.Windows.Forms.ViewMode.Details;
            // 
            // colhSNM
            // 
            this.colhSNM.ColumnName = "sNM";
            this.colhSNM.DisplayIndex = 0;
            this.colhSNM.Name = "colhSNM";
            this.colhSNM.Text = "발신자";
            this.colhSNM.Width = 75;
            // 
            // colhSGrp
            // 
            this.colhSGrp.ColumnName = "sGrp";
            this.colhSGrp.DisplayIndex = 1;
            this.colhSGrp.Name = "colhSGrp";
            this.colhSGrp.Text = "부서";
            this.colhSGrp.Width = 70;
            // 
            // colhSTel
            // 
            this.colhSTel.ColumnName = "sTel";
            this.colhSTel.DisplayIndex = 2;
            this.colhSTel.Name = "colhSTel";
            this.colhSTel.Text = "전화번호";
            this.colhSTel.Width = 90;
            // 
            // colhRNM
            // 
            this.colhRNM.ColumnName = "rNM";
            this.colhRNM.DisplayIndex = 3;
            this.colhRNM.Name = "colhRNM";
            this.colhRNM.Text = "수신자";
            this.colhRNM.Width = 75;
            // 
            // colhRGrp
            // 
            this.colhRGrp.ColumnName = "rGrp";
            this.colhRGrp.DisplayIndex = 4;
            this.colhRGrp.Name = "colhRGrp";
            this.colhRGrp.Text = "부서";
            this.colhRGrp.Width = 70;
            // 
            // colhRTel
            // 
            this.colhRTel.ColumnName = "rTel";
            this.colhRTel.DisplayIndex = 5;
            this.colhRTel.Name = "colhRTel";
            this.colhRTel.Text = "전화번호";
            this.colhRTel.Width = 90;
            // 
            // frmPickupList
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(504, 262);
            this.Controls.Add(this.lst);
            this.MaximumSize = new System.Drawing.Size(800, 600);
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "frmPickupList";
            this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.Text = "당겨 받기";
            this.ResumeLayout(false);
        }
    }
}
