
namespace Dorverix.CafeMessenger.UnifiedBox
{
    partial class ChatHistoryBoxControl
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

        #region WinForms Designer 생성 코드

        /// <summary> 
        /// Designer 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChatHistoryBoxControl));
            this.lstView = new Dorverix.CafeMessenger.Controls.ScrollListView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnl_MiddleControl = new System.Windows.Forms.Panel();
            this.chatDetailViewHost = new System.Windows.Forms.Integration.ElementHost();
            this.chatDetailView = new Dorverix.CafeMessenger.WpfControls.ChatControls.ChatContainerView();
            this.pnl_TopControl = new System.Windows.Forms.Panel();
            this.pnl_detailSplitter = new System.Windows.Forms.Panel();
            this.btn_Save = new ImageTextButton();
            this.btn_Print = new ImageTextButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnl_MiddleControl.SuspendLayout();
            this.pnl_TopControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstView
            // 
            this.lstView.BackColor = System.Drawing.SystemColors.Control;
            this.lstView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstView.FullRowSelect = true;
            this.lstView.GridLines = true;
            this.lstView.GridLinesColor = System.Drawing.Color.Empty;
            this.lstView.ItemHeight = 24;
            this.lstView.Location = new System.Drawing.Point(0, 0);
            this.lstView.Name = "lstView";
            this.lstView.OwnerGridLineColor = false;
            this.lstView.Size = new System.Drawing.Size(639, 303);
            this.lstView.TabIndex = 4;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = System.Windows.Forms.View.Details;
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
            this.splitContainer1.SplitterDistance = 303;
            this.splitContainer1.TabIndex = 9;
            // 
            // pnl_MiddleControl
            // 
            this.pnl_MiddleControl.BackColor = System.Drawing.Color.White;
            this.pnl_MiddleControl.Controls.Add(this.chatDetailViewHost);
            this.pnl_MiddleControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_MiddleControl.Location = new System.Drawing.Point(0, 34);
            this.pnl_MiddleControl.Name = "pnl_MiddleControl";
            this.pnl_MiddleControl.Size = new System.Drawing.Size(639, 88);
            this.pnl_MiddleControl.TabIndex = 6;
            // 
            // chatDetailViewHost
            // 
            this.chatDetailViewHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chatDetailViewHost.Location = new System.Drawing.Point(0, 0);
            this.chatDetailViewHost.Name = "chatDetailViewHost";
            this.chatDetailViewHost.Size = new System.Drawing.Size(639, 88);
            this.chatDetailViewHost.TabIndex = 0;
            this.chatDetailViewHost.Text = "elementHost1";
            this.chatDetailViewHost.Child = this.chatDetailView;
            // 
            // pnl_TopControl
            // 
            this.pnl_TopControl.BackColor = System.Drawing.Color.White;
            this.pnl_TopControl.Controls.Add(this.btn_Save);
            this.pnl_TopControl.Controls.Add(this.btn_Print);
            this.pnl_TopControl.Controls.Add(this.pnl_detailSplitter);
            this.pnl_TopControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_TopControl.Location = new System.Drawing.Point(0, 0);
            this.pnl_TopControl.Name = "pnl_TopControl";
            this.pnl_TopControl.Size = new System.Drawing.Size(639, 34);
            this.pnl_TopControl.TabIndex = 5;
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
            this.btn_Save.TabIndex = 14;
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
            this.btn_Print.Size = new System.Drawing.Size(55, 33);
            this.btn_Print.TabIndex = 13;
            this.btn_Print.Text = "인쇄";
            this.btn_Print.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Print.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Print.UseVisualStyleBackColor = true;
            // 
            // ChatHistoryBoxControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            this.Name = "ChatHistoryBoxControl";
            this.Size = new System.Drawing.Size(639, 429);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pnl_MiddleControl.ResumeLayout(false);
            this.pnl_TopControl.ResumeLayout(false);
            this.pnl_TopControl.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Controls.ScrollListView lstView;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnl_MiddleControl;
        private System.Windows.Forms.Panel pnl_TopControl;
        private System.Windows.Forms.Panel pnl_detailSplitter;

        #region Detail Chat View Control
        private System.Windows.Forms.Integration.ElementHost chatDetailViewHost;        
        private WpfControls.ChatControls.ChatContainerView chatDetailView;
        #endregion

        private ImageTextButton btn_Save;
        private ImageTextButton btn_Print;
    }
}
