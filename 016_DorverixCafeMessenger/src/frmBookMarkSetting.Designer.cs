namespace Dorverix.CafeMessenger
{
    partial class frmBookMarkSetting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnl_Top;
        private System.Windows.Forms.Panel pnl_Modifying;
        private Dorverix.CafeMessenger.Controls.TextBoxEx txt_Name;
        private System.Windows.Forms.Label lbl_Name;
        private Dorverix.CafeMessenger.BookMarkTreeView tree_bookmark;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnl_URL;
        private Dorverix.CafeMessenger.Controls.TextBoxEx txt_URL;
        private System.Windows.Forms.Label lbl_URL;

        private System.Windows.Forms.Label lbl_Noti;

        private DevExpress.XtraEditors.SimpleButton btn_Delete;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.SimpleButton btn_OK;

        private Dorverix.CafeMessenger.ImageTextButton btn_BookMarkAdd;
        private Dorverix.CafeMessenger.ImageTextButton btn_GroupAdd;
        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBookMarkSetting));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tree_bookmark = new Dorverix.CafeMessenger.BookMarkTreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnl_Modifying = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_OK = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Delete = new DevExpress.XtraEditors.SimpleButton();
            this.pnl_URL = new System.Windows.Forms.Panel();
            this.txt_URL = new Dorverix.CafeMessenger.Controls.TextBoxEx();
            this.lbl_URL = new System.Windows.Forms.Label();
            this.txt_Name = new Dorverix.CafeMessenger.Controls.TextBoxEx();
            this.lbl_Name = new System.Windows.Forms.Label();
            this.pnl_Top = new System.Windows.Forms.Panel();
            this.btn_GroupAdd = new Dorverix.CafeMessenger.ImageTextButton();
            this.btn_BookMarkAdd = new Dorverix.CafeMessenger.ImageTextButton();
            this.lbl_Noti = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnl_Modifying.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnl_URL.SuspendLayout();
            this.pnl_Top.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.LightGray;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point( 0, 28 );
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitContainer1.Panel1.Controls.Add( this.tree_bookmark );
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding( 10 );
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add( this.panel1 );
            this.splitContainer1.Size = new System.Drawing.Size( 446, 377 );
            this.splitContainer1.SplitterDistance = 261;
            this.splitContainer1.TabIndex = 4;
            // 
            // tree_bookmark
            // 
            this.tree_bookmark.AllowDrop = true;
            this.tree_bookmark.CheckServerNodeMove = false;
            this.tree_bookmark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree_bookmark.DragNode = null;
            this.tree_bookmark.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.tree_bookmark.HideSelection = false;
            this.tree_bookmark.ImageIndex = 0;
            this.tree_bookmark.Indent = 15;
            this.tree_bookmark.IsDragging = false;
            this.tree_bookmark.ItemHeight = 20;
            this.tree_bookmark.Location = new System.Drawing.Point( 10, 10 );
            this.tree_bookmark.Name = "tree_bookmark";
            this.tree_bookmark.SelectedImageIndex = 0;
            this.tree_bookmark.SelectNode = null;
            this.tree_bookmark.Size = new System.Drawing.Size( 241, 357 );
            this.tree_bookmark.TabIndex = 0;
            this.tree_bookmark.TabStop = false;
            this.tree_bookmark.TargetDragType = Dorverix.CafeMessenger.DragType.TOP;
            this.tree_bookmark.TargetNode = null;
            this.tree_bookmark.Text = "BookMarkTreeView";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add( this.pnl_Modifying );
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point( 0, 0 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 181, 377 );
            this.panel1.TabIndex = 14;
            // 
            // pnl_Modifying
            // 
            this.pnl_Modifying.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnl_Modifying.Controls.Add( this.panel2 );
            this.pnl_Modifying.Controls.Add( this.btn_Delete );
            this.pnl_Modifying.Controls.Add( this.pnl_URL );
            this.pnl_Modifying.Controls.Add( this.txt_Name );
            this.pnl_Modifying.Controls.Add( this.lbl_Name );
            this.pnl_Modifying.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Modifying.Location = new System.Drawing.Point( 0, 0 );
            this.pnl_Modifying.Name = "pnl_Modifying";
            this.pnl_Modifying.Padding = new System.Windows.Forms.Padding( 10 );
            this.pnl_Modifying.Size = new System.Drawing.Size( 181, 377 );
            this.pnl_Modifying.TabIndex = 8;
            // 
            // panel2
            // 
            this.panel2.Controls.Add( this.btn_OK );
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point( 10, 310 );
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size( 161, 32 );
            this.panel2.TabIndex = 16;
            // 
            // btn_OK
            // 
            this.btn_OK.Dock = System.Windows.Forms.DockStyle.Top;
            this.btn_OK.Location = new System.Drawing.Point( 0, 0 );
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size( 161, 25 );
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "수정";
            // 
            // btn_Delete
            // 
            this.btn_Delete.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_Delete.Location = new System.Drawing.Point( 10, 342 );
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Size = new System.Drawing.Size( 161, 25 );
            this.btn_Delete.TabIndex = 3;
            this.btn_Delete.Text = "삭제";
            // 
            // pnl_URL
            // 
            this.pnl_URL.Controls.Add( this.txt_URL );
            this.pnl_URL.Controls.Add( this.lbl_URL );
            this.pnl_URL.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_URL.Location = new System.Drawing.Point( 10, 52 );
            this.pnl_URL.Name = "pnl_URL";
            this.pnl_URL.Size = new System.Drawing.Size( 161, 153 );
            this.pnl_URL.TabIndex = 14;
            // 
            // txt_URL
            // 
            this.txt_URL.Dock = System.Windows.Forms.DockStyle.Top;
            this.txt_URL.Location = new System.Drawing.Point( 0, 20 );
            this.txt_URL.Multiline = true;
            this.txt_URL.Name = "txt_URL";
            this.txt_URL.Size = new System.Drawing.Size( 161, 133 );
            this.txt_URL.TabIndex = 1;
            // 
            // lbl_URL
            // 
            this.lbl_URL.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_URL.Location = new System.Drawing.Point( 0, 0 );
            this.lbl_URL.Name = "lbl_URL";
            this.lbl_URL.Size = new System.Drawing.Size( 161, 20 );
            this.lbl_URL.TabIndex = 8;
            this.lbl_URL.Text = "URL";
            this.lbl_URL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_Name
            // 
            this.txt_Name.Dock = System.Windows.Forms.DockStyle.Top;
            this.txt_Name.Location = new System.Drawing.Point( 10, 30 );
            this.txt_Name.Name = "txt_Name";
            this.txt_Name.Size = new System.Drawing.Size( 161, 22 );
            this.txt_Name.TabIndex = 0;
            // 
            // lbl_Name
            // 
            this.lbl_Name.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Name.Location = new System.Drawing.Point( 10, 10 );
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Size = new System.Drawing.Size( 161, 20 );
            this.lbl_Name.TabIndex = 4;
            this.lbl_Name.Text = "이름";
            this.lbl_Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnl_Top
            // 
            this.pnl_Top.BackColor = System.Drawing.SystemColors.Control;
            this.pnl_Top.Controls.Add( this.btn_GroupAdd );
            this.pnl_Top.Controls.Add( this.btn_BookMarkAdd );
            this.pnl_Top.Controls.Add( this.lbl_Noti );
            this.pnl_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Top.Location = new System.Drawing.Point( 0, 0 );
            this.pnl_Top.Name = "pnl_Top";
            this.pnl_Top.Size = new System.Drawing.Size( 446, 28 );
            this.pnl_Top.TabIndex = 7;
            // 
            // btn_GroupAdd
            // 
            this.btn_GroupAdd.AutoSize = true;
            this.btn_GroupAdd.DefaultImage = ( (System.Drawing.Image)( resources.GetObject( "btn_GroupAdd.DefaultImage" ) ) );
            this.btn_GroupAdd.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_GroupAdd.FlatAppearance.BorderSize = 0;
            this.btn_GroupAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_GroupAdd.ForeColor = System.Drawing.Color.White;
            this.btn_GroupAdd.Image = ( (System.Drawing.Image)( resources.GetObject( "btn_GroupAdd.Image" ) ) );
            this.btn_GroupAdd.IsSilverMode = false;
            this.btn_GroupAdd.Location = new System.Drawing.Point( 272, 0 );
            this.btn_GroupAdd.Name = "btn_GroupAdd";
            this.btn_GroupAdd.SilverImage = ( (System.Drawing.Image)( resources.GetObject( "btn_GroupAdd.SilverImage" ) ) );
            this.btn_GroupAdd.Size = new System.Drawing.Size( 81, 28 );
            this.btn_GroupAdd.TabIndex = 7;
            this.btn_GroupAdd.Text = "그룹추가";
            this.btn_GroupAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_GroupAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_GroupAdd.ToolTipText = "";
            this.btn_GroupAdd.UseVisualStyleBackColor = true;
            // 
            // btn_BookMarkAdd
            // 
            this.btn_BookMarkAdd.AutoSize = true;
            this.btn_BookMarkAdd.DefaultImage = ( (System.Drawing.Image)( resources.GetObject( "btn_BookMarkAdd.DefaultImage" ) ) );
            this.btn_BookMarkAdd.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_BookMarkAdd.FlatAppearance.BorderSize = 0;
            this.btn_BookMarkAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_BookMarkAdd.ForeColor = System.Drawing.Color.White;
            this.btn_BookMarkAdd.Image = ( (System.Drawing.Image)( resources.GetObject( "btn_BookMarkAdd.Image" ) ) );
            this.btn_BookMarkAdd.IsSilverMode = false;
            this.btn_BookMarkAdd.Location = new System.Drawing.Point( 353, 0 );
            this.btn_BookMarkAdd.Name = "btn_BookMarkAdd";
            this.btn_BookMarkAdd.SilverImage = ( (System.Drawing.Image)( resources.GetObject( "btn_BookMarkAdd.SilverImage" ) ) );
            this.btn_BookMarkAdd.Size = new System.Drawing.Size( 93, 28 );
            this.btn_BookMarkAdd.TabIndex = 8;
            this.btn_BookMarkAdd.Text = "페이지추가";
            this.btn_BookMarkAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_BookMarkAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_BookMarkAdd.ToolTipText = "";
            this.btn_BookMarkAdd.UseVisualStyleBackColor = true;
            // 
            // lbl_Noti
            // 
            this.lbl_Noti.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_Noti.ForeColor = System.Drawing.Color.White;
            this.lbl_Noti.Location = new System.Drawing.Point( 0, 0 );
            this.lbl_Noti.Name = "lbl_Noti";
            this.lbl_Noti.Padding = new System.Windows.Forms.Padding( 5, 0, 0, 0 );
            this.lbl_Noti.Size = new System.Drawing.Size( 222, 28 );
            this.lbl_Noti.TabIndex = 0;
            this.lbl_Noti.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmBookMarkSetting
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size( 446, 405 );
            this.Controls.Add( this.splitContainer1 );
            this.Controls.Add( this.pnl_Top );
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.MinimumSize = new System.Drawing.Size( 462, 443 );
            this.Name = "frmBookMarkSetting";
            this.Text = "북마크 관리자";
            this.splitContainer1.Panel1.ResumeLayout( false );
            this.splitContainer1.Panel2.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout( false );
            this.panel1.ResumeLayout( false );
            this.pnl_Modifying.ResumeLayout( false );
            this.pnl_Modifying.PerformLayout();
            this.panel2.ResumeLayout( false );
            this.pnl_URL.ResumeLayout( false );
            this.pnl_URL.PerformLayout();
            this.pnl_Top.ResumeLayout( false );
            this.pnl_Top.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

    }
}
