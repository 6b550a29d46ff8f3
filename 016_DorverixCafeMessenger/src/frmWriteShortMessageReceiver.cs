/*
 * A receiver-list window that attaches itself to an owner form. It becomes an owned form and takes
 * its height from the owner. When shown, it sits against the owner's right edge, and it follows
 * each owner move by applying the owner's displacement since the last move. Users and tree nodes
 * that are added or dropped go to the TelNumberListBox, and Receivers reads its rows back. Closing
 * the owner closes this window, and closing this window unregisters the owner from StickyForm and
 * detaches the owner event handlers.
 */
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data.Info;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    internal class frmWriteShortMessageReceiver : UxForm
    {
        private System.Windows.Forms.Form _ownerForm;
        private StickyForm _stickyForm;
        private Point _ownerPastPoint;
        private IContainer components;
        private TelNumberListBox lstReceiver;

        public DataRow[] Receivers
        {
            get
            {
                return this.lstReceiver.GetUserDataRows();
            }
        }

        public frmWriteShortMessageReceiver(System.Windows.Forms.Form owner)
        {
            this.InitializeComponent();
            this._ownerForm = owner;
            this._ownerForm.AddOwnedForm(this);
            // Ten pixels taller than the owner, but clamped by the MaximumSize of 350×450 set in
            // InitializeComponent: an owner 500 high gives 450, not 510.
            this.Height = this._ownerForm.Height + 10;
            // Baseline for OwnerFormMoved, which applies only the movement made since this point.
            this._ownerPastPoint = this._ownerForm.Location;
            this._ownerForm.Move += new EventHandler(this.OwnerFormMoved);
            this._ownerForm.FormClosed += new FormClosedEventHandler(this.OnwerFormClosed);
            this._stickyForm = new StickyForm(this);
            StickyForm.RegisterExternalReferenceForm(this._ownerForm);
        }

        internal void UserDragDrop(DragEventArgs drge)
        {
            this.lstReceiver.UserDragDrop(drge);
        }

        private void OnwerFormClosed(object sender, FormClosedEventArgs e)
        {
            base.Close();
        }

        private void OwnerFormMoved(object sender, EventArgs e)
        {
            // Shifts by the owner's delta rather than re-anchoring. If the owner moves from
            // (100,100) to (130,90), this form moves +30,−10 and keeps any offset the user gave
            // it.
            this.Location = new Point(this.Location.X + (this._ownerForm.Location.X - this._ownerPastPoint.X), this.Location.Y + (this._ownerForm.Location.Y - this._ownerPastPoint.Y));
            // Resets the baseline so the next Move event applies only new movement.
            this._ownerPastPoint = this._ownerForm.Location;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The first placement happens here, at the owner's right edge and top-aligned, not in
            // the constructor.
            this.Location = new Point(this._ownerForm.Location.X + this._ownerForm.Width, this._ownerForm.Location.Y);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Pairs with RegisterExternalReferenceForm in the constructor.
            StickyForm.UnregisterExternalReferenceForm(this._ownerForm);
            base.OnClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Removing with new delegates works because delegate equality compares target and
            // method. This stops a later owner Move or FormClosed from reaching this closed form.
            this._ownerForm.Move -= new EventHandler(this.OwnerFormMoved);
            this._ownerForm.FormClosed -= new FormClosedEventHandler(this.OnwerFormClosed);
            base.OnFormClosed(e);
        }

        public void UserAdd(UserInfo[] infos)
        {
            foreach (UserInfo info in infos)
            {
                this.lstReceiver.UserAdd(info);
            }
        }

        public void UserAdd(Dorverix.Windows.Forms.TreeNode[] nodes)
        {
            this.lstReceiver.UserAdd(nodes);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lstReceiver = new TelNumberListBox();
            base.SuspendLayout();
            this.lstReceiver.AllowDrop = true;
            this.lstReceiver.BackColor = Color.White;
            this.lstReceiver.BorderStyle = BorderStyle.None;
            this.lstReceiver.ColumnEndColor = Color.FromArgb(0x7d, 0xa5, 0xe0);
            this.lstReceiver.ColumnStartColor = Color.FromArgb(0xcb, 0xe1, 0xfc);
            this.lstReceiver.ColumnWidth = 60;
            this.lstReceiver.DeleteColumnWidth = 15;
            this.lstReceiver.Dock = DockStyle.Fill;
            this.lstReceiver.EvenRowColor = Color.White;
            this.lstReceiver.FullRowSelect = true;
            this.lstReceiver.GridLinesColor = Color.FromArgb(190, 190, 190);
            this.lstReceiver.ItemHeight = 20;
            this.lstReceiver.ItemPadding = new Padding(0);
            this.lstReceiver.Location = new Point(0, 0);
            this.lstReceiver.Name = "lstReceiver";
            this.lstReceiver.NameColumnWidth = 70;
            this.lstReceiver.NumberColumnWidth = 0x12;
            this.lstReceiver.OddRowColor = Color.FromArgb(0xf7, 0xf7, 0xf7);
            this.lstReceiver.ScrollAlwaysVisible = true;
            this.lstReceiver.Size = new Size(200, 0x12d);
            this.lstReceiver.TabIndex = 0x11;
            this.lstReceiver.UnitSendCount = -1;
            this.lstReceiver.ViewHotLight = true;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(200, 0x12d);
            base.ControlBox = false;
            base.Controls.Add(this.lstReceiver);
            this.DoubleBuffered = true;
            base.MaximizeBox = false;
            base.MaximumSize = new Size(350, 450);
            base.MinimizeBox = false;
            base.MinimumSize = new Size(0xb8, 0x18);
            base.Name = "frmWriteShortMessageReceiver";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.Text = "수신대상";
            base.ResumeLayout(false);
        }
    }
}
