namespace Dorverix.CafeMessenger.Controls
{
    partial class SearchTextToolBar
    {

        #region "Component Designer generated code "

        //SearchTextToolBar overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        private DevExpress.Utils.ToolTipController tooltip;
        private SearchTextBox searchTextBox;
        private System.Windows.Forms.Panel pnlMain;
        private ImageButton btnSearchType;
        private System.Windows.Forms.Panel pnlSplitter;
        private System.Windows.Forms.ContextMenuStrip contextMenuSearchType;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tooltip = new DevExpress.Utils.ToolTipController(this.components);
            this.pnlMain = new System.Windows.Forms.Panel();
            this.searchTextBox = new Dorverix.CafeMessenger.Controls.SearchTextBox();
            this.pnlSplitter = new System.Windows.Forms.Panel();
            this.btnSearchType = new Dorverix.CafeMessenger.Controls.ImageButton();
            this.contextMenuSearchType = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tooltip
            // 
            this.tooltip.InitialDelay = 100;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.searchTextBox);
            this.pnlMain.Controls.Add(this.pnlSplitter);
            this.pnlMain.Controls.Add(this.btnSearchType);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(211, 23);
            this.pnlMain.TabIndex = 6;
            // 
            // searchTextBox
            // 
            this.searchTextBox.BackColor = System.Drawing.Color.White;
            this.searchTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.searchTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchTextBox.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.searchTextBox.Location = new System.Drawing.Point(61, 0);
            this.searchTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(150, 23);
            this.searchTextBox.TabIndex = 0;
            this.searchTextBox.WaterMarkText = "이름/직급/부서 등으로 검색할 수 있습니다.";
            // 
            // pnlSplitter
            // 
            this.pnlSplitter.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlSplitter.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSplitter.Location = new System.Drawing.Point(60, 0);
            this.pnlSplitter.Name = "pnlSplitter";
            this.pnlSplitter.Size = new System.Drawing.Size(1, 23);
            this.pnlSplitter.TabIndex = 3;
            // 
            // btnSearchType
            // 
            this.btnSearchType.BackColor = System.Drawing.Color.White;
            this.btnSearchType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSearchType.CancelUncheck = false;
            this.btnSearchType.Checked = false;
            this.btnSearchType.CheckedBackColor = System.Drawing.Color.Empty;
            this.btnSearchType.ContextMenuStrip = this.contextMenuSearchType;
            this.btnSearchType.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSearchType.FaceDivideCount = 4;
            this.btnSearchType.FaceImage = null;
            this.btnSearchType.FaceImageOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.btnSearchType.Image = global::Dorverix.CafeMessenger.Properties.Resources.ctrl_unibox_down;
            this.btnSearchType.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSearchType.IsCheckAble = false;
            this.btnSearchType.Location = new System.Drawing.Point(0, 0);
            this.btnSearchType.Name = "btnSearchType";
            this.btnSearchType.NewImageVisible = false;
            this.btnSearchType.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.btnSearchType.Size = new System.Drawing.Size(60, 23);
            this.btnSearchType.TabIndex = 2;
            this.btnSearchType.Text = "전체";
            this.btnSearchType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSearchType.TooltipHoldingTime = 2000;
            this.btnSearchType.TooltipText = null;
            // 
            // contextMenuSearchType
            // 
            this.contextMenuSearchType.Name = "contextMenuStrip1";
            this.contextMenuSearchType.ShowCheckMargin = true;
            this.contextMenuSearchType.ShowImageMargin = false;
            this.contextMenuSearchType.Size = new System.Drawing.Size(61, 4);
            // 
            // SearchTextToolBar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlMain);
            this.Name = "SearchTextToolBar";
            this.Size = new System.Drawing.Size(211, 24);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion 
    }
}
