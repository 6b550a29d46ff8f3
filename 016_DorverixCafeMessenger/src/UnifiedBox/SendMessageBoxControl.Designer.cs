namespace Dorverix.CafeMessenger.UnifiedBox
{
    partial class SendMessageBoxControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendMessageBoxControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lstView = new Dorverix.CafeMessenger.Controls.ScrollListView();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.messageReceivers = new Dorverix.CafeMessenger.UnifiedBox.MessageReceivers();
            this.txt_Message = new Dorverix.Windows.Forms.EmoticonRichTextBox();
            this.pnl_addedFile_1 = new System.Windows.Forms.Panel();
            this.pnl_files = new System.Windows.Forms.Panel();
            this.pnl_addedFileMiddle_1 = new System.Windows.Forms.Panel();
            this.pnl_fileBack = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btn_changeFolder = new Dorverix.CafeMessenger.ImageTextButton();
            this.btn_allDownload_1 = new Dorverix.CafeMessenger.ImageTextButton();
            this.pnl_addFileTop_1 = new System.Windows.Forms.Panel();
            this.btn_addedFile_1 = new Dorverix.CafeMessenger.ImageTextButton();
            this.btn_addedFileCount_1 = new Dorverix.CafeMessenger.ImageTextButton();
            this.pnl_TopControl = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_Forward = new Dorverix.CafeMessenger.ImageTextButton();
            this.btn_Save = new Dorverix.CafeMessenger.ImageTextButton();
            this.btn_Print = new Dorverix.CafeMessenger.ImageTextButton();
            this.pnl_detailSplitter = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.pnl_addedFile_1.SuspendLayout();
            this.pnl_files.SuspendLayout();
            this.pnl_addedFileMiddle_1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pnl_addFileTop_1.SuspendLayout();
            this.pnl_TopControl.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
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
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.pnl_addedFile_1);
            this.splitContainer1.Panel2.Controls.Add(this.pnl_TopControl);
            this.splitContainer1.Panel2MinSize = 170;
            this.splitContainer1.Size = new System.Drawing.Size(639, 429);
            this.splitContainer1.SplitterDistance = 246;
            this.splitContainer1.TabIndex = 9;
            // 
            // lstView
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
            this.lstView.OwnerGridLineColor = false;
            this.lstView.Size = new System.Drawing.Size(639, 246);
            this.lstView.TabIndex = 4;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = System.Windows.Forms.View.Details;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 34);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.messageReceivers);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.txt_Message);
            this.splitContainer2.Size = new System.Drawing.Size(379, 145);
            this.splitContainer2.SplitterDistance = 90;
            this.splitContainer2.TabIndex = 8;
            // 
            // messageReceivers
            // 
            this.messageReceivers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageReceivers.Location = new System.Drawing.Point(0, 0);
            this.messageReceivers.Name = "messageReceivers";
            this.messageReceivers.Size = new System.Drawing.Size(90, 145);
            this.messageReceivers.TabIndex = 3;
            // 
            // txt_Message
            // 
            this.txt_Message.AutoSize = true;
            this.txt_Message.BackColor = System.Drawing.Color.White;
            this.txt_Message.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_Message.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txt_Message.Location = new System.Drawing.Point(0, 0);
            this.txt_Message.Margin = new System.Windows.Forms.Padding(0);
            this.txt_Message.Name = "txt_Message";
            this.txt_Message.ReadOnly = true;
            this.txt_Message.Size = new System.Drawing.Size(285, 145);
            this.txt_Message.TabIndex = 2;
            this.txt_Message.Text = "";
            // 
            // pnl_addedFile_1
            // 
            this.pnl_addedFile_1.BackColor = System.Drawing.Color.White;
            this.pnl_addedFile_1.Controls.Add(this.pnl_files);
            this.pnl_addedFile_1.Controls.Add(this.pnl_addFileTop_1);
            this.pnl_addedFile_1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnl_addedFile_1.Location = new System.Drawing.Point(379, 34);
            this.pnl_addedFile_1.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_addedFile_1.Name = "pnl_addedFile_1";
            this.pnl_addedFile_1.Size = new System.Drawing.Size(260, 145);
            this.pnl_addedFile_1.TabIndex = 7;
            // 
            // pnl_files
            // 
            this.pnl_files.BackColor = System.Drawing.Color.LightGray;
            this.pnl_files.Controls.Add(this.pnl_addedFileMiddle_1);
            this.pnl_files.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_files.Location = new System.Drawing.Point(0, 25);
            this.pnl_files.Name = "pnl_files";
            this.pnl_files.Padding = new System.Windows.Forms.Padding(1);
            this.pnl_files.Size = new System.Drawing.Size(260, 120);
            this.pnl_files.TabIndex = 3;
            // 
            // pnl_addedFileMiddle_1
            // 
            this.pnl_addedFileMiddle_1.Controls.Add(this.pnl_fileBack);
            this.pnl_addedFileMiddle_1.Controls.Add(this.panel3);
            this.pnl_addedFileMiddle_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_addedFileMiddle_1.Location = new System.Drawing.Point(1, 1);
            this.pnl_addedFileMiddle_1.Name = "pnl_addedFileMiddle_1";
            this.pnl_addedFileMiddle_1.Size = new System.Drawing.Size(258, 118);
            this.pnl_addedFileMiddle_1.TabIndex = 9;
            // 
            // pnl_fileBack
            // 
            this.pnl_fileBack.AutoScroll = true;
            this.pnl_fileBack.BackColor = System.Drawing.Color.White;
            this.pnl_fileBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_fileBack.Location = new System.Drawing.Point(0, 0);
            this.pnl_fileBack.Name = "pnl_fileBack";
            this.pnl_fileBack.Size = new System.Drawing.Size(258, 95);
            this.pnl_fileBack.TabIndex = 11;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 95);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(258, 23);
            this.panel3.TabIndex = 19;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.btn_changeFolder);
            this.panel4.Controls.Add(this.btn_allDownload_1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(258, 23);
            this.panel4.TabIndex = 20;
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(110, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(2, 23);
            this.panel5.TabIndex = 22;
            // 
            // btn_changeFolder
            // 
            this.btn_changeFolder.AutoSize = true;
            this.btn_changeFolder.BackColor = System.Drawing.SystemColors.Control;
            this.btn_changeFolder.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_changeFolder.DefaultImage")));
            this.btn_changeFolder.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_changeFolder.FlatAppearance.BorderSize = 0;
            this.btn_changeFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_changeFolder.ForeColor = System.Drawing.Color.White;
            this.btn_changeFolder.Image = ((System.Drawing.Image)(resources.GetObject("btn_changeFolder.Image")));
            this.btn_changeFolder.IsSilverMode = false;
            this.btn_changeFolder.Location = new System.Drawing.Point(112, 0);
            this.btn_changeFolder.Name = "btn_changeFolder";
            this.btn_changeFolder.SilverImage = null;
            this.btn_changeFolder.Size = new System.Drawing.Size(146, 23);
            this.btn_changeFolder.TabIndex = 21;
            this.btn_changeFolder.Text = "다른 위치에 저장";
            this.btn_changeFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_changeFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_changeFolder.ToolTipText = "";
            this.btn_changeFolder.UseVisualStyleBackColor = false;
            // 
            // btn_allDownload_1
            // 
            this.btn_allDownload_1.AutoSize = true;
            this.btn_allDownload_1.BackColor = System.Drawing.SystemColors.Control;
            this.btn_allDownload_1.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_allDownload_1.DefaultImage")));
            this.btn_allDownload_1.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_allDownload_1.FlatAppearance.BorderSize = 0;
            this.btn_allDownload_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_allDownload_1.ForeColor = System.Drawing.Color.White;
            this.btn_allDownload_1.Image = ((System.Drawing.Image)(resources.GetObject("btn_allDownload_1.Image")));
            this.btn_allDownload_1.IsSilverMode = false;
            this.btn_allDownload_1.Location = new System.Drawing.Point(0, 0);
            this.btn_allDownload_1.Name = "btn_allDownload_1";
            this.btn_allDownload_1.SilverImage = null;
            this.btn_allDownload_1.Size = new System.Drawing.Size(110, 23);
            this.btn_allDownload_1.TabIndex = 20;
            this.btn_allDownload_1.Text = " 전체 저장";
            this.btn_allDownload_1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_allDownload_1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_allDownload_1.ToolTipText = "";
            this.btn_allDownload_1.UseVisualStyleBackColor = false;
            // 
            // pnl_addFileTop_1
            // 
            this.pnl_addFileTop_1.BackColor = System.Drawing.Color.White;
            this.pnl_addFileTop_1.Controls.Add(this.btn_addedFile_1);
            this.pnl_addFileTop_1.Controls.Add(this.btn_addedFileCount_1);
            this.pnl_addFileTop_1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_addFileTop_1.Location = new System.Drawing.Point(0, 0);
            this.pnl_addFileTop_1.Name = "pnl_addFileTop_1";
            this.pnl_addFileTop_1.Size = new System.Drawing.Size(260, 25);
            this.pnl_addFileTop_1.TabIndex = 8;
            // 
            // btn_addedFile_1
            // 
            this.btn_addedFile_1.AutoSize = true;
            this.btn_addedFile_1.BackColor = System.Drawing.Color.Transparent;
            this.btn_addedFile_1.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_addedFile_1.DefaultImage")));
            this.btn_addedFile_1.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_addedFile_1.FlatAppearance.BorderSize = 0;
            this.btn_addedFile_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_addedFile_1.ForeColor = System.Drawing.Color.Black;
            this.btn_addedFile_1.Image = ((System.Drawing.Image)(resources.GetObject("btn_addedFile_1.Image")));
            this.btn_addedFile_1.IsSilverMode = false;
            this.btn_addedFile_1.Location = new System.Drawing.Point(130, 0);
            this.btn_addedFile_1.Name = "btn_addedFile_1";
            this.btn_addedFile_1.SilverImage = null;
            this.btn_addedFile_1.Size = new System.Drawing.Size(83, 25);
            this.btn_addedFile_1.TabIndex = 20;
            this.btn_addedFile_1.Text = "첨부 파일";
            this.btn_addedFile_1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_addedFile_1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_addedFile_1.ToolTipText = "";
            this.btn_addedFile_1.UseVisualStyleBackColor = false;
            // 
            // btn_addedFileCount_1
            // 
            this.btn_addedFileCount_1.AutoSize = true;
            this.btn_addedFileCount_1.BackColor = System.Drawing.Color.Transparent;
            this.btn_addedFileCount_1.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_addedFileCount_1.DefaultImage")));
            this.btn_addedFileCount_1.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_addedFileCount_1.FlatAppearance.BorderSize = 0;
            this.btn_addedFileCount_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_addedFileCount_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(188)))), ((int)(((byte)(50)))));
            this.btn_addedFileCount_1.Image = ((System.Drawing.Image)(resources.GetObject("btn_addedFileCount_1.Image")));
            this.btn_addedFileCount_1.IsSilverMode = false;
            this.btn_addedFileCount_1.Location = new System.Drawing.Point(213, 0);
            this.btn_addedFileCount_1.Name = "btn_addedFileCount_1";
            this.btn_addedFileCount_1.SilverImage = null;
            this.btn_addedFileCount_1.Size = new System.Drawing.Size(47, 25);
            this.btn_addedFileCount_1.TabIndex = 19;
            this.btn_addedFileCount_1.Text = "(5)";
            this.btn_addedFileCount_1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_addedFileCount_1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btn_addedFileCount_1.ToolTipText = "";
            this.btn_addedFileCount_1.UseVisualStyleBackColor = false;
            // 
            // pnl_TopControl
            // 
            this.pnl_TopControl.BackColor = System.Drawing.Color.White;
            this.pnl_TopControl.Controls.Add(this.panel1);
            this.pnl_TopControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_TopControl.Location = new System.Drawing.Point(0, 0);
            this.pnl_TopControl.Name = "pnl_TopControl";
            this.pnl_TopControl.Size = new System.Drawing.Size(639, 34);
            this.pnl_TopControl.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.btn_Forward);
            this.panel1.Controls.Add(this.btn_Save);
            this.panel1.Controls.Add(this.btn_Print);
            this.panel1.Controls.Add(this.pnl_detailSplitter);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(639, 34);
            this.panel1.TabIndex = 6;
            // 
            // btn_Forward
            // 
            this.btn_Forward.AutoSize = true;
            this.btn_Forward.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_Forward.DefaultImage")));
            this.btn_Forward.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_Forward.FlatAppearance.BorderSize = 0;
            this.btn_Forward.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Forward.Image = ((System.Drawing.Image)(resources.GetObject("btn_Forward.Image")));
            this.btn_Forward.IsSilverMode = false;
            this.btn_Forward.Location = new System.Drawing.Point(584, 0);
            this.btn_Forward.Name = "btn_Forward";
            this.btn_Forward.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_Forward.SilverImage")));
            this.btn_Forward.Size = new System.Drawing.Size(55, 33);
            this.btn_Forward.TabIndex = 10;
            this.btn_Forward.Text = "전달";
            this.btn_Forward.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Forward.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Forward.ToolTipText = "";
            this.btn_Forward.UseVisualStyleBackColor = true;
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
            this.btn_Save.Size = new System.Drawing.Size(55, 33);
            this.btn_Save.TabIndex = 7;
            this.btn_Save.Text = "저장";
            this.btn_Save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Save.ToolTipText = "";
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
            this.btn_Print.Size = new System.Drawing.Size(55, 33);
            this.btn_Print.TabIndex = 6;
            this.btn_Print.Text = "인쇄";
            this.btn_Print.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Print.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Print.ToolTipText = "";
            this.btn_Print.UseVisualStyleBackColor = true;
            // 
            // pnl_detailSplitter
            // 
            this.pnl_detailSplitter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.pnl_detailSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_detailSplitter.Location = new System.Drawing.Point(0, 33);
            this.pnl_detailSplitter.Name = "pnl_detailSplitter";
            this.pnl_detailSplitter.Size = new System.Drawing.Size(639, 1);
            this.pnl_detailSplitter.TabIndex = 5;
            // 
            // SendMessageBoxControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            this.Name = "SendMessageBoxControl";
            this.Size = new System.Drawing.Size(639, 429);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnl_addedFile_1.ResumeLayout(false);
            this.pnl_files.ResumeLayout(false);
            this.pnl_addedFileMiddle_1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.pnl_addFileTop_1.ResumeLayout(false);
            this.pnl_addFileTop_1.PerformLayout();
            this.pnl_TopControl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Controls.ScrollListView lstView;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnl_TopControl;
        private System.Windows.Forms.Panel pnl_detailSplitter;
        private System.Windows.Forms.Panel panel1;
        private ImageTextButton btn_Forward;
        private ImageTextButton btn_Save;
        private ImageTextButton btn_Print;
        private Dorverix.Windows.Forms.EmoticonRichTextBox txt_Message;
        private System.Windows.Forms.Panel pnl_addedFile_1;
        private System.Windows.Forms.Panel pnl_files;
        private System.Windows.Forms.Panel pnl_addedFileMiddle_1;
        private System.Windows.Forms.Panel pnl_fileBack;
        private System.Windows.Forms.Panel pnl_addFileTop_1;
        private ImageTextButton btn_addedFile_1;
        private ImageTextButton btn_addedFileCount_1;
        private MessageReceivers messageReceivers;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private ImageTextButton btn_changeFolder;
        private ImageTextButton btn_allDownload_1;
        private System.Windows.Forms.Panel panel5;
    }
}
