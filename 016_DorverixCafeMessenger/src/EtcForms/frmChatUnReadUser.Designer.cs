namespace Dorverix.CafeMessenger.EtcForms
{
    partial class frmChatUnReadUser
    {
        System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnl_top = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lstUser = new Dorverix.CafeMessenger.Controls.SelfBindingUserListBox();
            this.panel1.SuspendLayout();
            this.pnl_top.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lstUser);
            this.panel1.Controls.Add(this.pnl_top);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(164, 213);
            this.panel1.TabIndex = 3;
            // 
            // pnl_top
            // 
            this.pnl_top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(183)))), ((int)(((byte)(239)))));
            this.pnl_top.Controls.Add(this.label1);
            this.pnl_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_top.Location = new System.Drawing.Point(3, 3);
            this.pnl_top.Name = "pnl_top";
            this.pnl_top.Size = new System.Drawing.Size(158, 23);
            this.pnl_top.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "읽지 않는 사용자";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lstUser
            // 
            this.lstUser.BackColor = System.Drawing.Color.White;
            this.lstUser.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstUser.ColumnEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(165)))), ((int)(((byte)(224)))));
            this.lstUser.ColumnStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lstUser.ColumnWidth = 60;
            this.lstUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstUser.FullRowSelect = true;
            this.lstUser.GridLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lstUser.ItemHeight = 45;
            this.lstUser.ItemPadding = new System.Windows.Forms.Padding(0);
            this.lstUser.Location = new System.Drawing.Point(3, 26);
            this.lstUser.Name = "lstUser";
            this.lstUser.Size = new System.Drawing.Size(158, 184);
            this.lstUser.TabIndex = 3;
            this.lstUser.ViewHotLight = true;
            this.lstUser.ViewType = Dorverix.CafeMessenger.Controls.UserListViewMode.DetailList;
            // 
            // frmChatUnReadUser
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(164, 213);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChatUnReadUser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            this.pnl_top.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private Dorverix.CafeMessenger.Controls.SelfBindingUserListBox lstUser;
        private System.Windows.Forms.Panel pnl_top;
        private System.Windows.Forms.Label label1;
    }
}
