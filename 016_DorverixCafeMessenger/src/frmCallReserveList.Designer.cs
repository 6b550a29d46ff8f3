using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Gallatia.Windows.Forms;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Controls;

namespace Dorverix.CafeMessenger
{
    partial class frmCallReserveList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCallReserveList));
            this.lst = new Gallatia.Windows.Forms.SmartListBox();
            this.btnClose = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.btnDialing = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.pnl_topMenu = new System.Windows.Forms.Panel();
            this.btnDel = new Dorverix.CafeMessenger.ImageTextButton();
            this.btnDelAll = new Dorverix.CafeMessenger.ImageTextButton();
            this.btnReserveAdd = new Dorverix.CafeMessenger.ImageTextButton();
            this.pnl_Bottom = new System.Windows.Forms.Panel();
            this.pnl_topMenu.SuspendLayout();
            this.pnl_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lst
            // 
            this.lst.BackColor = System.Drawing.Color.White;
            this.lst.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lst.CheckBoxs = true;
            this.lst.ColumnEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(165)))), ((int)(((byte)(224)))));
            this.lst.ColumnStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lst.ColumnWidth = 60;
            this.lst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lst.GridLines = true;
            this.lst.GridLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lst.IntegralHeight = true;
            this.lst.ItemHeight = 20;
            this.lst.ItemPadding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.lst.Location = new System.Drawing.Point(0, 24);
            this.lst.MultiSelect = true;
            this.lst.Name = "lst";
            this.lst.Size = new System.Drawing.Size(428, 259);
            this.lst.TabIndex = 2;
            this.lst.ViewMode = Gallatia.Windows.Forms.ViewMode.Detail;
            // 
            // btnClose
            // 
            this.btnClose.AutoSize = true;
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.ForeColor = System.Drawing.Color.Black;
            this.btnClose.Location = new System.Drawing.Point(336, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.btnClose.Size = new System.Drawing.Size(87, 25);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "닫 기";
            this.btnClose.UseVisualStyleBackColor = false;
            // 
            // btnDialing
            // 
            this.btnDialing.AutoSize = true;
            this.btnDialing.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnDialing.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDialing.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnDialing.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnDialing.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDialing.ForeColor = System.Drawing.Color.Black;
            this.btnDialing.Location = new System.Drawing.Point(249, 5);
            this.btnDialing.Name = "btnDialing";
            this.btnDialing.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.btnDialing.Size = new System.Drawing.Size(87, 25);
            this.btnDialing.TabIndex = 8;
            this.btnDialing.Text = "바로걸기";
            this.btnDialing.UseVisualStyleBackColor = false;
            // 
            // pnl_topMenu
            // 
            this.pnl_topMenu.BackColor = System.Drawing.SystemColors.Control;
            this.pnl_topMenu.Controls.Add(this.btnDel);
            this.pnl_topMenu.Controls.Add(this.btnDelAll);
            this.pnl_topMenu.Controls.Add(this.btnReserveAdd);
            this.pnl_topMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_topMenu.Location = new System.Drawing.Point(0, 0);
            this.pnl_topMenu.Name = "pnl_topMenu";
            this.pnl_topMenu.Size = new System.Drawing.Size(428, 24);
            this.pnl_topMenu.TabIndex = 9;
            // 
            // btnDel
            // 
            this.btnDel.AutoSize = true;
            this.btnDel.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnDel.DefaultImage")));
            this.btnDel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnDel.FlatAppearance.BorderSize = 0;
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDel.ForeColor = System.Drawing.Color.White;
            this.btnDel.Image = ((System.Drawing.Image)(resources.GetObject("btnDel.Image")));
            this.btnDel.IsSilverMode = false;
            this.btnDel.Location = new System.Drawing.Point(266, 0);
            this.btnDel.Name = "btnDel";
            this.btnDel.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnDel.SilverImage")));
            this.btnDel.Size = new System.Drawing.Size(81, 24);
            this.btnDel.TabIndex = 8;
            this.btnDel.Text = "선택삭제";
            this.btnDel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDel.UseVisualStyleBackColor = true;
            // 
            // btnDelAll
            // 
            this.btnDelAll.AutoSize = true;
            this.btnDelAll.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnDelAll.DefaultImage")));
            this.btnDelAll.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnDelAll.FlatAppearance.BorderSize = 0;
            this.btnDelAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelAll.ForeColor = System.Drawing.Color.White;
            this.btnDelAll.Image = ((System.Drawing.Image)(resources.GetObject("btnDelAll.Image")));
            this.btnDelAll.IsSilverMode = false;
            this.btnDelAll.Location = new System.Drawing.Point(347, 0);
            this.btnDelAll.Name = "btnDelAll";
            this.btnDelAll.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnDelAll.SilverImage")));
            this.btnDelAll.Size = new System.Drawing.Size(81, 24);
            this.btnDelAll.TabIndex = 9;
            this.btnDelAll.Text = "전체삭제";
            this.btnDelAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDelAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDelAll.UseVisualStyleBackColor = true;
            // 
            // btnReserveAdd
            // 
            this.btnReserveAdd.AutoSize = true;
            this.btnReserveAdd.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnReserveAdd.DefaultImage")));
            this.btnReserveAdd.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnReserveAdd.FlatAppearance.BorderSize = 0;
            this.btnReserveAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReserveAdd.ForeColor = System.Drawing.Color.White;
            this.btnReserveAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnReserveAdd.Image")));
            this.btnReserveAdd.IsSilverMode = false;
            this.btnReserveAdd.Location = new System.Drawing.Point(0, 0);
            this.btnReserveAdd.Name = "btnReserveAdd";
            this.btnReserveAdd.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnReserveAdd.SilverImage")));
            this.btnReserveAdd.Size = new System.Drawing.Size(117, 24);
            this.btnReserveAdd.TabIndex = 7;
            this.btnReserveAdd.Text = "통화예약 추가";
            this.btnReserveAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnReserveAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnReserveAdd.UseVisualStyleBackColor = true;
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btnDialing);
            this.pnl_Bottom.Controls.Add(this.btnClose);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 283);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Padding = new System.Windows.Forms.Padding(5);
            this.pnl_Bottom.Size = new System.Drawing.Size(428, 35);
            this.pnl_Bottom.TabIndex = 10;
            // 
            // frmCallReserveList
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(428, 318);
            this.Controls.Add(this.lst);
            this.Controls.Add(this.pnl_Bottom);
            this.Controls.Add(this.pnl_topMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmCallReserveList";
            this.Text = "frmCallReserveList";
            this.pnl_topMenu.ResumeLayout(false);
            this.pnl_topMenu.PerformLayout();
            this.pnl_Bottom.ResumeLayout(false);
            this.pnl_Bottom.PerformLayout();
            this.ResumeLayout(false);

        }
        
        #region 변수들
        private SmartListBox lst;
        private EdgeButton btnClose;
        private EdgeButton btnDialing;
        private Panel pnl_topMenu;
        private ImageTextButton btnReserveAdd;
        private ImageTextButton btnDel;
        private ImageTextButton btnDelAll;
        private Panel pnl_Bottom;
        #endregion
    }
}
