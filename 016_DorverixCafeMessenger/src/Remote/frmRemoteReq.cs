/*
 * Shows a message in a label above one cancel button. Callers set Message and, if they want, Font,
 * and both go straight to the label. They then show the form and read DialogResult, which stays OK
 * unless the button's click handler switches it to Cancel and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Dorverix.CafeMessenger.Remote
{
    internal class frmRemoteReq : UxForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.Label lblMsg;

        public event EventHandler RemoteRequestCanceled;

        public string Message
        {
            get { return lblMsg.Text; }
            set { lblMsg.Text = value; }
        }

        public Font Font
        {
            get { return lblMsg.Font; }
            set { lblMsg.Font = value; }
        }

        public frmRemoteReq()
        {
            InitializeComponent();

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            // Enter and Escape both end up here, because the designer makes this button both the
            // AcceptButton and the CancelButton.
            btnCancel.Click += delegate(object snd, EventArgs ev)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            };
        }

        public frmRemoteReq(Form parent)
            : this()
        {
            // Parent can only be set on a non-top-level form; for a top-level form, Owner alone
            // links it to the parent, and CenterParent uses that link for placement.
            if (!this.TopLevel)
                this.Parent = parent;
            this.Owner = parent;

            this.StartPosition = FormStartPosition.CenterParent;
        }

        ~frmRemoteReq()
        {
            RemoteRequestCanceled = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
 
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRemoteReq));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.lblMsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCancel.Location = new System.Drawing.Point(81, 166);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(197, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "원격요청 취소";
            // 
            // lblMsg
            // 
            this.lblMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMsg.BackColor = System.Drawing.Color.White;
            this.lblMsg.Font = new System.Drawing.Font("새굴림", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblMsg.Location = new System.Drawing.Point(30, 41);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.lblMsg.Size = new System.Drawing.Size(303, 108);
            this.lblMsg.TabIndex = 7;
            this.lblMsg.Text = "사용자 정보";
            // 
            // frmRemoteReq
            // 
            this.AcceptButton = this.btnCancel;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 201);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRemoteReq";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmRemoteReq";
            this.ResumeLayout(false);

}
    }
}
