namespace Dorverix.CafeMessenger.UnifiedBox
{
    partial class RecvSMSHistoryBoxControl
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
        
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecvSMSHistoryBoxControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lstView = new Dorverix.CafeMessenger.Controls.ScrollListView();
            this.pnl_MiddleControl = new System.Windows.Forms.Panel();
            this.pnl_addedFile_1 = new System.Windows.Forms.Panel();
            this.pnl_addedFileMiddle_1 = new System.Windows.Forms.Panel();
            this.pnl_fileBack = new System.Windows.Forms.Panel();
            this.vscrBar_ScrollBar = new System.Windows.Forms.VScrollBar();
            this.btn_allDownload_1 = new Dorverix.CafeMessenger.Controls.ImageButton();
            this.lbl_allDownloadIcon_1 = new System.Windows.Forms.Label();
            this.pnl_addFileTop_1 = new System.Windows.Forms.Panel();
            this.btn_addedFileCount_1 = new Dorverix.CafeMessenger.Controls.ImageButton();
            this.btn_addedFile_1 = new Dorverix.CafeMessenger.Controls.ImageButton();
            this.txt_Message = new Dorverix.Windows.Forms.EmoticonRichTextBox();
            this.pnl_TopControl = new System.Windows.Forms.Panel();
            this.pnl_detailSplitter = new System.Windows.Forms.Panel();
            this.btn_Save = new ImageTextButton();
            this.btn_Print = new ImageTextButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnl_MiddleControl.SuspendLayout();
            this.pnl_addedFile_1.SuspendLayout();
            this.pnl_addedFileMiddle_1.SuspendLayout();
            this.pnl_fileBack.SuspendLayout();
            this.btn_allDownload_1.SuspendLayout();
            this.pnl_addFileTop_1.SuspendLayout();
            this.pnl_TopControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lstView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pnl_MiddleControl);
            this.splitContainer1.Panel2.Controls.Add(this.pnl_TopControl);
            this.splitContainer1.Size = new System.Drawing.Size(639, 429);
            this.splitContainer1.SplitterDistance = 220;
            this.splitContainer1.TabIndex = 5;
            // 
            // ListView
            // 
            this.lstView.BackColor = System.Drawing.Color.White;
            this.lstView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstView.FullRowSelect = true;
            this.lstView.GridLines = true;
            this.lstView.GridLinesColor = System.Drawing.Color.Empty;
            this.lstView.ItemHeight = 24;
            this.lstView.Location = new System.Drawing.Point(0, 0);
            this.lstView.Name = "lstView";
            this.lstView.OwnerDraw = true;
            this.lstView.OwnerGridLineColor = false;
            this.lstView.Size = new System.Drawing.Size(639, 220);
            this.lstView.TabIndex = 4;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = System.Windows.Forms.View.Details;
            // 
            // pnl_MiddleControl
            // 
            this.pnl_MiddleControl.BackColor = System.Drawing.Color.White;
            this.pnl_MiddleControl.Controls.Add(this.pnl_addedFile_1);
            this.pnl_MiddleControl.Controls.Add(this.txt_Message);
            this.pnl_MiddleControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_MiddleControl.Location = new System.Drawing.Point(0, 34);
            this.pnl_MiddleControl.Name = "pnl_MiddleControl";
            this.pnl_MiddleControl.Size = new System.Drawing.Size(639, 171);
            this.pnl_MiddleControl.TabIndex = 4;
            // 
            // pnl_addedFile_1
            // 
            this.pnl_addedFile_1.BackColor = System.Drawing.Color.White;
            this.pnl_addedFile_1.Controls.Add(this.pnl_addedFileMiddle_1);
            this.pnl_addedFile_1.Controls.Add(this.pnl_addFileTop_1);
            this.pnl_addedFile_1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnl_addedFile_1.Location = new System.Drawing.Point(444, 0);
            this.pnl_addedFile_1.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_addedFile_1.Name = "pnl_addedFile_1";
            this.pnl_addedFile_1.Size = new System.Drawing.Size(195, 171);
            this.pnl_addedFile_1.TabIndex = 3;
            // 
            // pnl_addedFileMiddle_1
            // 
            this.pnl_addedFileMiddle_1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_addedFileMiddle_1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_addedFileMiddle_1.Controls.Add(this.pnl_fileBack);
            this.pnl_addedFileMiddle_1.Controls.Add(this.btn_allDownload_1);
            this.pnl_addedFileMiddle_1.Location = new System.Drawing.Point(0, 25);
            this.pnl_addedFileMiddle_1.Name = "pnl_addedFileMiddle_1";
            this.pnl_addedFileMiddle_1.Size = new System.Drawing.Size(195, 146);
            this.pnl_addedFileMiddle_1.TabIndex = 9;
            // 
            // pnl_fileBack
            // 
            this.pnl_fileBack.Controls.Add(this.vscrBar_ScrollBar);
            this.pnl_fileBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_fileBack.Location = new System.Drawing.Point(0, 0);
            this.pnl_fileBack.Name = "pnl_fileBack";
            this.pnl_fileBack.Size = new System.Drawing.Size(193, 116);
            this.pnl_fileBack.TabIndex = 11;
            // 
            // vscrBar_ScrollBar
            // 
            this.vscrBar_ScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.vscrBar_ScrollBar.LargeChange = 1;
            this.vscrBar_ScrollBar.Location = new System.Drawing.Point(175, 0);
            this.vscrBar_ScrollBar.Name = "vscrBar_ScrollBar";
            this.vscrBar_ScrollBar.Size = new System.Drawing.Size(18, 116);
            this.vscrBar_ScrollBar.TabIndex = 0;
            // 
            // btn_allDownload_1
            // 
            this.btn_allDownload_1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(159)))), ((int)(((byte)(230)))));
            this.btn_allDownload_1.CancelUncheck = false;
            this.btn_allDownload_1.Checked = false;
            this.btn_allDownload_1.CheckedBackColor = System.Drawing.Color.Empty;
            this.btn_allDownload_1.Controls.Add(this.lbl_allDownloadIcon_1);
            this.btn_allDownload_1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_allDownload_1.FaceDivideCount = 1;
            this.btn_allDownload_1.FaceImage = null;
            this.btn_allDownload_1.FaceImageOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.btn_allDownload_1.ForeColor = System.Drawing.Color.White;
            this.btn_allDownload_1.IsCheckAble = false;
            this.btn_allDownload_1.Location = new System.Drawing.Point(0, 116);
            this.btn_allDownload_1.Margin = new System.Windows.Forms.Padding(0);
            this.btn_allDownload_1.Name = "btn_allDownload_1";
            this.btn_allDownload_1.NewImageVisible = false;
            this.btn_allDownload_1.Size = new System.Drawing.Size(193, 28);
            this.btn_allDownload_1.TabIndex = 12;
            this.btn_allDownload_1.Text = "전체 받기";
            this.btn_allDownload_1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_allDownload_1.TooltipHoldingTime = 2000;
            this.btn_allDownload_1.TooltipText = null;
            // 
            // lbl_allDownloadIcon_1
            // 
            this.lbl_allDownloadIcon_1.BackColor = System.Drawing.Color.Transparent;
            this.lbl_allDownloadIcon_1.Image = global::Dorverix.CafeMessenger.Properties.Resources.ctrl_unibox_down;
            this.lbl_allDownloadIcon_1.Location = new System.Drawing.Point(120, 5);
            this.lbl_allDownloadIcon_1.Name = "lbl_allDownloadIcon_1";
            this.lbl_allDownloadIcon_1.Size = new System.Drawing.Size(17, 17);
            this.lbl_allDownloadIcon_1.TabIndex = 8;
            // 
            // pnl_addFileTop_1
            // 
            this.pnl_addFileTop_1.BackColor = System.Drawing.Color.White;
            this.pnl_addFileTop_1.Controls.Add(this.btn_addedFileCount_1);
            this.pnl_addFileTop_1.Controls.Add(this.btn_addedFile_1);
            this.pnl_addFileTop_1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_addFileTop_1.Location = new System.Drawing.Point(0, 0);
            this.pnl_addFileTop_1.Name = "pnl_addFileTop_1";
            this.pnl_addFileTop_1.Size = new System.Drawing.Size(195, 25);
            this.pnl_addFileTop_1.TabIndex = 8;
            // 
            // btn_addedFileCount_1
            // 
            this.btn_addedFileCount_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_addedFileCount_1.BackColor = System.Drawing.Color.White;
            this.btn_addedFileCount_1.CancelUncheck = false;
            this.btn_addedFileCount_1.Checked = false;
            this.btn_addedFileCount_1.CheckedBackColor = System.Drawing.Color.Empty;
            this.btn_addedFileCount_1.FaceDivideCount = 1;
            this.btn_addedFileCount_1.FaceImage = null;
            this.btn_addedFileCount_1.FaceImageOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.btn_addedFileCount_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(188)))), ((int)(((byte)(50)))));
            this.btn_addedFileCount_1.Image = ((System.Drawing.Image)(resources.GetObject("btn_addedFileCount_1.Image")));
            this.btn_addedFileCount_1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_addedFileCount_1.IsCheckAble = false;
            this.btn_addedFileCount_1.Location = new System.Drawing.Point(145, 1);
            this.btn_addedFileCount_1.Name = "btn_addedFileCount_1";
            this.btn_addedFileCount_1.NewImageVisible = false;
            this.btn_addedFileCount_1.Size = new System.Drawing.Size(40, 21);
            this.btn_addedFileCount_1.TabIndex = 9;
            this.btn_addedFileCount_1.Text = "(5)";
            this.btn_addedFileCount_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_addedFileCount_1.TooltipHoldingTime = 2000;
            this.btn_addedFileCount_1.TooltipText = null;
            // 
            // btn_addedFile_1
            // 
            this.btn_addedFile_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_addedFile_1.BackColor = System.Drawing.Color.White;
            this.btn_addedFile_1.CancelUncheck = false;
            this.btn_addedFile_1.Checked = false;
            this.btn_addedFile_1.CheckedBackColor = System.Drawing.Color.Empty;
            this.btn_addedFile_1.FaceDivideCount = 1;
            this.btn_addedFile_1.FaceImage = null;
            this.btn_addedFile_1.FaceImageOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.btn_addedFile_1.Image = ((System.Drawing.Image)(resources.GetObject("btn_addedFile_1.Image")));
            this.btn_addedFile_1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_addedFile_1.IsCheckAble = false;
            this.btn_addedFile_1.Location = new System.Drawing.Point(72, 1);
            this.btn_addedFile_1.Name = "btn_addedFile_1";
            this.btn_addedFile_1.NewImageVisible = false;
            this.btn_addedFile_1.Size = new System.Drawing.Size(73, 21);
            this.btn_addedFile_1.TabIndex = 8;
            this.btn_addedFile_1.Text = "첨부파일";
            this.btn_addedFile_1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_addedFile_1.TooltipHoldingTime = 2000;
            this.btn_addedFile_1.TooltipText = null;
            // 
            // txt_Message
            // 
            this.txt_Message.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Message.AutoSize = true;
            this.txt_Message.BackColor = System.Drawing.Color.White;
            this.txt_Message.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_Message.Location = new System.Drawing.Point(10, 10);
            this.txt_Message.Margin = new System.Windows.Forms.Padding(10);
            this.txt_Message.Name = "txt_Message";
            this.txt_Message.ReadOnly = true;
            this.txt_Message.Size = new System.Drawing.Size(435, 161);
            this.txt_Message.TabIndex = 2;
            this.txt_Message.Text = "  txt_Message";
            // 
            // pnl_TopControl
            // 
            this.pnl_TopControl.BackColor = System.Drawing.Color.White;
            this.pnl_TopControl.Controls.Add(this.pnl_detailSplitter);
            this.pnl_TopControl.Controls.Add(this.btn_Save);
            this.pnl_TopControl.Controls.Add(this.btn_Print);
            this.pnl_TopControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_TopControl.Location = new System.Drawing.Point(0, 0);
            this.pnl_TopControl.Name = "pnl_TopControl";
            this.pnl_TopControl.Size = new System.Drawing.Size(639, 34);
            this.pnl_TopControl.TabIndex = 3;
            // 
            // pnl_detailSplitter
            // 
            this.pnl_detailSplitter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.pnl_detailSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_detailSplitter.Location = new System.Drawing.Point(110, 33);
            this.pnl_detailSplitter.Name = "pnl_detailSplitter";
            this.pnl_detailSplitter.Size = new System.Drawing.Size(529, 1);
            this.pnl_detailSplitter.TabIndex = 16;
            // 
            // btn_Save
            // 
            this.btn_Save.AutoSize = true;
            this.btn_Save.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_Save.DefaultImage")));
            this.btn_Save.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_Save.FlatAppearance.BorderSize = 0;
            this.btn_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Save.Image = ((System.Drawing.Image)(resources.GetObject("btn_Save.Image")));
            this.btn_Save.IsSilverMode = false;
            this.btn_Save.Location = new System.Drawing.Point(55, 0);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_Save.SilverImage")));
            this.btn_Save.Size = new System.Drawing.Size(55, 34);
            this.btn_Save.TabIndex = 12;
            this.btn_Save.Text = "저장";
            this.btn_Save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Save.UseVisualStyleBackColor = true;
            // 
            // btn_Print
            // 
            this.btn_Print.AutoSize = true;
            this.btn_Print.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_Print.DefaultImage")));
            this.btn_Print.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_Print.FlatAppearance.BorderSize = 0;
            this.btn_Print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Print.Image = ((System.Drawing.Image)(resources.GetObject("btn_Print.Image")));
            this.btn_Print.IsSilverMode = false;
            this.btn_Print.Location = new System.Drawing.Point(0, 0);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_Print.SilverImage")));
            this.btn_Print.Size = new System.Drawing.Size(55, 34);
            this.btn_Print.TabIndex = 11;
            this.btn_Print.Text = "인쇄";
            this.btn_Print.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Print.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Print.UseVisualStyleBackColor = true;
            // 
            // RecvSMSHistoryBoxControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            this.Name = "RecvSMSHistoryBoxControl";
            this.Size = new System.Drawing.Size(639, 429);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pnl_MiddleControl.ResumeLayout(false);
            this.pnl_MiddleControl.PerformLayout();
            this.pnl_addedFile_1.ResumeLayout(false);
            this.pnl_addedFileMiddle_1.ResumeLayout(false);
            this.pnl_fileBack.ResumeLayout(false);
            this.btn_allDownload_1.ResumeLayout(false);
            this.pnl_addFileTop_1.ResumeLayout(false);
            this.pnl_TopControl.ResumeLayout(false);
            this.pnl_TopControl.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Dorverix.CafeMessenger.Controls.ScrollListView lstView;
        private Dorverix.Windows.Forms.EmoticonRichTextBox txt_Message;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnl_MiddleControl;
        private System.Windows.Forms.Panel pnl_TopControl;

        private System.Windows.Forms.Panel pnl_addedFile_1;
        private System.Windows.Forms.Panel pnl_addFileTop_1;
        private Dorverix.CafeMessenger.Controls.ImageButton btn_addedFileCount_1;
        private Dorverix.CafeMessenger.Controls.ImageButton btn_addedFile_1;
        private System.Windows.Forms.Panel pnl_addedFileMiddle_1;
        private System.Windows.Forms.Panel pnl_fileBack;
        private System.Windows.Forms.VScrollBar vscrBar_ScrollBar;
        private Dorverix.CafeMessenger.Controls.ImageButton btn_allDownload_1;
        private System.Windows.Forms.Label lbl_allDownloadIcon_1;
        private ImageTextButton btn_Save;
        private ImageTextButton btn_Print;
        private System.Windows.Forms.Panel pnl_detailSplitter;
    }
}
