using System;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Controls;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 필수 파일 안내창입니다.
    /// Shown instead of the messenger when a file it needs to start (the site settings) is
    /// missing: the list of missing files with the guidance, and Exit, which ends the program.
    /// </summary>
    internal class frmRequirement : UxForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblNoti;
        private TextBox txtMessage;
        private Panel pnlBottom;
        private EdgeButton btnExit;

        public frmRequirement(string message)
        {
            InitializeComponent();

            this.Text = Localizer.GetString(StringID.Frm_Requirement_Caption);
            this.lblNoti.Text = Localizer.GetString(StringID.Frm_Requirement_Noti);
            this.txtMessage.Text = message;
            this.txtMessage.Select(0, 0);
            this.btnExit.Text = Localizer.GetString(StringID.Frm_Txt_Exit);
            this.btnExit.Click += (sender, e) => Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblNoti = new System.Windows.Forms.Label();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnExit = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNoti
            // 
            this.lblNoti.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(183)))), ((int)(((byte)(239)))));
            this.lblNoti.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblNoti.ForeColor = System.Drawing.Color.White;
            this.lblNoti.Location = new System.Drawing.Point(0, 0);
            this.lblNoti.Name = "lblNoti";
            this.lblNoti.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblNoti.Size = new System.Drawing.Size(420, 30);
            this.lblNoti.TabIndex = 0;
            this.lblNoti.Text = "메신저를 시작할 수 없습니다.";
            this.lblNoti.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtMessage
            // 
            this.txtMessage.BackColor = System.Drawing.Color.White;
            this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMessage.Location = new System.Drawing.Point(0, 30);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMessage.Size = new System.Drawing.Size(420, 135);
            this.txtMessage.TabIndex = 1;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnExit);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 165);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new System.Windows.Forms.Padding(5);
            this.pnlBottom.Size = new System.Drawing.Size(420, 35);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.White;
            this.btnExit.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnExit.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.Location = new System.Drawing.Point(335, 5);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(80, 25);
            this.btnExit.TabIndex = 0;
            this.btnExit.Text = "종료";
            this.btnExit.UseVisualStyleBackColor = false;
            // 
            // frmRequirement
            // 
            this.AcceptButton = this.btnExit;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(420, 200);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.lblNoti);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRequirement";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
