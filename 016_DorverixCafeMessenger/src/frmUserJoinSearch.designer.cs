namespace Dorverix.CafeMessenger
{
    partial class frmUserJoinSearch
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUserJoinSearch));
            this.orgContainer = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.btnChoice = new Dorverix.CafeMessenger.ImageTextButton();
            this.orgControl = new Dorverix.CafeMessenger.Controls.OrganizationPopupControl();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.pnl_Top = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnRemoveAll = new Dorverix.CafeMessenger.ImageTextButton();
            this.btnRemove = new Dorverix.CafeMessenger.ImageTextButton();
            this.btnAdd = new Dorverix.CafeMessenger.ImageTextButton();
            this.btnAddAll = new Dorverix.CafeMessenger.ImageTextButton();
            this.pnl_Bottom = new System.Windows.Forms.Panel();
            this.btnGroupAdd = new Dorverix.CafeMessenger.ImageTextButton();
            this.cboGroup = new DevExpress.XtraEditors.DropDownButton();
            this.btnOk = new Dorverix.CafeMessenger.ImageTextButton();
            this.pnl_Center = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lstSelect = new Dorverix.CafeMessenger.Controls.UserListBox();
            this.lstSearch = new Dorverix.CafeMessenger.Controls.UserListBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.searchTextBox = new Dorverix.CafeMessenger.Controls.SearchTextToolBar();
            this.btnRefresh = new Dorverix.CafeMessenger.ImageTextButton();
            this.panel5 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.orgContainer)).BeginInit();
            this.orgContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.pnl_Top.SuspendLayout();
            this.pnl_Bottom.SuspendLayout();
            this.pnl_Center.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // orgContainer
            // 
            this.orgContainer.AutoSize = true;
            this.orgContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.orgContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.orgContainer.Controls.Add(this.btnChoice);
            this.orgContainer.Controls.Add(this.orgControl);
            this.orgContainer.Location = new System.Drawing.Point(12, 303);
            this.orgContainer.Manager = this.barManager;
            this.orgContainer.Name = "orgContainer";
            this.orgContainer.Size = new System.Drawing.Size(203, 103);
            this.orgContainer.TabIndex = 11;
            this.orgContainer.Visible = false;
            // 
            // btnChoice
            // 
            this.btnChoice.AutoSize = true;
            this.btnChoice.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnChoice.DefaultImage")));
            this.btnChoice.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnChoice.FlatAppearance.BorderSize = 0;
            this.btnChoice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChoice.Image = ((System.Drawing.Image)(resources.GetObject("btnChoice.Image")));
            this.btnChoice.IsSilverMode = false;
            this.btnChoice.Location = new System.Drawing.Point(0, 78);
            this.btnChoice.Name = "btnChoice";
            this.btnChoice.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnChoice.SilverImage")));
            this.btnChoice.Size = new System.Drawing.Size(203, 25);
            this.btnChoice.TabIndex = 22;
            this.btnChoice.Text = "확인";
            this.btnChoice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnChoice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnChoice.ToolTipText = "";
            this.btnChoice.UseVisualStyleBackColor = true;
            // 
            // orgControl
            // 
            this.orgControl.Info = null;
            this.orgControl.Location = new System.Drawing.Point(0, 0);
            this.orgControl.Name = "orgControl";
            this.orgControl.Size = new System.Drawing.Size(200, 100);
            this.orgControl.TabIndex = 12;
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(726, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 367);
            this.barDockControlBottom.Size = new System.Drawing.Size(726, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 367);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(726, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 367);
            // 
            // pnl_Top
            // 
            this.pnl_Top.Controls.Add(this.label1);
            this.pnl_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Top.Location = new System.Drawing.Point(0, 0);
            this.pnl_Top.Name = "pnl_Top";
            this.pnl_Top.Size = new System.Drawing.Size(726, 25);
            this.pnl_Top.TabIndex = 21;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(633, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "대화상대를 추가할 수 있습니다.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.AutoSize = true;
            this.btnRemoveAll.BackColor = System.Drawing.Color.Transparent;
            this.btnRemoveAll.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnRemoveAll.DefaultImage")));
            this.btnRemoveAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRemoveAll.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnRemoveAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveAll.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveAll.Image")));
            this.btnRemoveAll.IsSilverMode = false;
            this.btnRemoveAll.Location = new System.Drawing.Point(5, 178);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnRemoveAll.SilverImage")));
            this.btnRemoveAll.Size = new System.Drawing.Size(106, 26);
            this.btnRemoveAll.TabIndex = 26;
            this.btnRemoveAll.Text = "모두삭제";
            this.btnRemoveAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRemoveAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemoveAll.ToolTipText = "";
            this.btnRemoveAll.UseVisualStyleBackColor = false;
            // 
            // btnRemove
            // 
            this.btnRemove.AutoSize = true;
            this.btnRemove.BackColor = System.Drawing.Color.Transparent;
            this.btnRemove.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnRemove.DefaultImage")));
            this.btnRemove.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnRemove.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemove.Image = ((System.Drawing.Image)(resources.GetObject("btnRemove.Image")));
            this.btnRemove.IsSilverMode = false;
            this.btnRemove.Location = new System.Drawing.Point(5, 152);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnRemove.SilverImage")));
            this.btnRemove.Size = new System.Drawing.Size(106, 26);
            this.btnRemove.TabIndex = 27;
            this.btnRemove.Text = "삭제";
            this.btnRemove.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemove.ToolTipText = "";
            this.btnRemove.UseVisualStyleBackColor = false;
            // 
            // btnAdd
            // 
            this.btnAdd.AutoSize = true;
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnAdd.DefaultImage")));
            this.btnAdd.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnAdd.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.IsSilverMode = false;
            this.btnAdd.Location = new System.Drawing.Point(5, 80);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnAdd.SilverImage")));
            this.btnAdd.Size = new System.Drawing.Size(106, 26);
            this.btnAdd.TabIndex = 28;
            this.btnAdd.Text = "추가";
            this.btnAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAdd.ToolTipText = "";
            this.btnAdd.UseVisualStyleBackColor = false;
            // 
            // btnAddAll
            // 
            this.btnAddAll.AutoSize = true;
            this.btnAddAll.BackColor = System.Drawing.Color.Transparent;
            this.btnAddAll.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnAddAll.DefaultImage")));
            this.btnAddAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnAddAll.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnAddAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddAll.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAll.Image")));
            this.btnAddAll.IsSilverMode = false;
            this.btnAddAll.Location = new System.Drawing.Point(5, 106);
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnAddAll.SilverImage")));
            this.btnAddAll.Size = new System.Drawing.Size(106, 26);
            this.btnAddAll.TabIndex = 29;
            this.btnAddAll.Text = "모두추가";
            this.btnAddAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddAll.ToolTipText = "";
            this.btnAddAll.UseVisualStyleBackColor = false;
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.BackColor = System.Drawing.Color.Transparent;
            this.pnl_Bottom.Controls.Add(this.btnGroupAdd);
            this.pnl_Bottom.Controls.Add(this.cboGroup);
            this.pnl_Bottom.Controls.Add(this.btnOk);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 332);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Padding = new System.Windows.Forms.Padding(5);
            this.pnl_Bottom.Size = new System.Drawing.Size(726, 35);
            this.pnl_Bottom.TabIndex = 34;
            // 
            // btnGroupAdd
            // 
            this.btnGroupAdd.AutoSize = true;
            this.btnGroupAdd.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnGroupAdd.DefaultImage")));
            this.btnGroupAdd.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnGroupAdd.FlatAppearance.BorderSize = 0;
            this.btnGroupAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGroupAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnGroupAdd.Image")));
            this.btnGroupAdd.IsSilverMode = false;
            this.btnGroupAdd.Location = new System.Drawing.Point(173, 5);
            this.btnGroupAdd.Name = "btnGroupAdd";
            this.btnGroupAdd.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnGroupAdd.SilverImage")));
            this.btnGroupAdd.Size = new System.Drawing.Size(81, 25);
            this.btnGroupAdd.TabIndex = 14;
            this.btnGroupAdd.Text = "그룹추가";
            this.btnGroupAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnGroupAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnGroupAdd.ToolTipText = "";
            this.btnGroupAdd.UseVisualStyleBackColor = true;
            // 
            // cboGroup
            // 
            this.cboGroup.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.cboGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.cboGroup.DropDownControl = this.orgContainer;
            this.cboGroup.Location = new System.Drawing.Point(5, 5);
            this.cboGroup.Name = "cboGroup";
            this.cboGroup.Size = new System.Drawing.Size(168, 25);
            this.cboGroup.TabIndex = 15;
            this.cboGroup.Text = "항목";
            // 
            // btnOk
            // 
            this.btnOk.AutoSize = true;
            this.btnOk.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnOk.DefaultImage")));
            this.btnOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
            this.btnOk.IsSilverMode = false;
            this.btnOk.Location = new System.Drawing.Point(664, 5);
            this.btnOk.Name = "btnOk";
            this.btnOk.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnOk.SilverImage")));
            this.btnOk.Size = new System.Drawing.Size(57, 25);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "확인";
            this.btnOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOk.ToolTipText = "";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // pnl_Center
            // 
            this.pnl_Center.Controls.Add(this.panel1);
            this.pnl_Center.Controls.Add(this.lstSelect);
            this.pnl_Center.Controls.Add(this.lstSearch);
            this.pnl_Center.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Center.Location = new System.Drawing.Point(0, 58);
            this.pnl_Center.Name = "pnl_Center";
            this.pnl_Center.Padding = new System.Windows.Forms.Padding(10);
            this.pnl_Center.Size = new System.Drawing.Size(726, 274);
            this.pnl_Center.TabIndex = 39;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnRemoveAll);
            this.panel1.Controls.Add(this.btnRemove);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.btnAddAll);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(305, 10);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5, 80, 5, 0);
            this.panel1.Size = new System.Drawing.Size(116, 254);
            this.panel1.TabIndex = 8;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(5, 132);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(106, 20);
            this.panel2.TabIndex = 30;
            // 
            // lstSelect
            // 
            this.lstSelect.BackColor = System.Drawing.Color.White;
            this.lstSelect.ColumnEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(165)))), ((int)(((byte)(224)))));
            this.lstSelect.ColumnStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lstSelect.ColumnWidth = 60;
            this.lstSelect.Dock = System.Windows.Forms.DockStyle.Right;
            this.lstSelect.GridLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lstSelect.ItemHeight = 21;
            this.lstSelect.ItemPadding = new System.Windows.Forms.Padding(0);
            this.lstSelect.Location = new System.Drawing.Point(421, 10);
            this.lstSelect.MultiSelect = true;
            this.lstSelect.Name = "lstSelect";
            this.lstSelect.Size = new System.Drawing.Size(295, 254);
            this.lstSelect.TabIndex = 7;
            this.lstSelect.ViewMode = Gallatia.Windows.Forms.ViewMode.Detail;
            this.lstSelect.ViewStatusImage = true;
            // 
            // lstSearch
            // 
            this.lstSearch.BackColor = System.Drawing.Color.White;
            this.lstSearch.ColumnEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(165)))), ((int)(((byte)(224)))));
            this.lstSearch.ColumnStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lstSearch.ColumnWidth = 60;
            this.lstSearch.Dock = System.Windows.Forms.DockStyle.Left;
            this.lstSearch.GridLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.lstSearch.ItemHeight = 21;
            this.lstSearch.ItemPadding = new System.Windows.Forms.Padding(0);
            this.lstSearch.Location = new System.Drawing.Point(10, 10);
            this.lstSearch.MultiSelect = true;
            this.lstSearch.Name = "lstSearch";
            this.lstSearch.Size = new System.Drawing.Size(295, 254);
            this.lstSearch.TabIndex = 2;
            this.lstSearch.ViewMode = Gallatia.Windows.Forms.ViewMode.Detail;
            this.lstSearch.ViewStatusImage = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.btnRefresh);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 25);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(0, 5, 10, 0);
            this.panel3.Size = new System.Drawing.Size(726, 33);
            this.panel3.TabIndex = 9;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.SystemColors.Control;
            this.panel4.Controls.Add(this.searchTextBox);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 5);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(1);
            this.panel4.Size = new System.Drawing.Size(633, 28);
            this.panel4.TabIndex = 4;
            // 
            // searchTextBox
            // 
            this.searchTextBox.BackColor = System.Drawing.Color.WhiteSmoke;
            this.searchTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchTextBox.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.searchTextBox.Location = new System.Drawing.Point(1, 1);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(631, 26);
            this.searchTextBox.TabIndex = 2;
            // 
            // btnRefresh
            // 
            this.btnRefresh.AutoSize = true;
            this.btnRefresh.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnRefresh.DefaultImage")));
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnRefresh.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefresh.ForeColor = System.Drawing.Color.Black;
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.IsSilverMode = false;
            this.btnRefresh.Location = new System.Drawing.Point(633, 5);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnRefresh.SilverImage")));
            this.btnRefresh.Size = new System.Drawing.Size(83, 28);
            this.btnRefresh.TabIndex = 3;
            this.btnRefresh.Text = "새로고침";
            this.btnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRefresh.ToolTipText = "";
            this.btnRefresh.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 331);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(726, 1);
            this.panel5.TabIndex = 9;
            // 
            // frmUserJoinSearch
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(726, 367);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.pnl_Center);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.pnl_Bottom);
            this.Controls.Add(this.pnl_Top);
            this.Controls.Add(this.orgContainer);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUserJoinSearch";
            this.Text = "frmUserJoinSearch";
            ((System.ComponentModel.ISupportInitialize)(this.orgContainer)).EndInit();
            this.orgContainer.ResumeLayout(false);
            this.orgContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.pnl_Top.ResumeLayout(false);
            this.pnl_Bottom.ResumeLayout(false);
            this.pnl_Bottom.PerformLayout();
            this.pnl_Center.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.PopupControlContainer orgContainer;
        private DevExpress.XtraBars.BarManager barManager;
        private Controls.OrganizationPopupControl orgControl;
        private DevExpress.XtraEditors.DropDownButton cboGroup;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.Windows.Forms.Panel pnl_Top;
        private ImageTextButton btnAddAll;
        private ImageTextButton btnAdd;
        private ImageTextButton btnRemove;
        private ImageTextButton btnRemoveAll;
        private System.Windows.Forms.Panel pnl_Bottom;
        private ImageTextButton btnOk;
        private System.Windows.Forms.Panel pnl_Center;
        private Controls.UserListBox lstSelect;
        private System.Windows.Forms.Panel panel1;
        private Controls.UserListBox lstSearch;
        private ImageTextButton btnGroupAdd;
        private ImageTextButton btnChoice;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private Dorverix.CafeMessenger.Controls.SearchTextToolBar searchTextBox;
        private ImageTextButton btnRefresh;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
    }
}
