namespace Dorverix.CafeMessenger.Controls {
	partial class MyInfoControl {
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyInfoControl));
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
			this.barToolbarsListItem1 = new DevExpress.XtraBars.BarToolbarsListItem();
			this.popupStatus = new DevExpress.XtraBars.PopupMenu(this.components);
			this.picUser = new System.Windows.Forms.PictureBox();
			this.pnlTopMenu = new System.Windows.Forms.Panel();
			this.imgBtnBookMark = new Dorverix.CafeMessenger.ImageTextButton();
			this.imgBtnUserAdd = new Dorverix.CafeMessenger.ImageTextButton();
			this.imgBtnUnifiedBox = new Dorverix.CafeMessenger.ImageTextButton();
			this.imgBtnSetting = new Dorverix.CafeMessenger.ImageTextButton();
			this.imgBtnMainMenu = new Dorverix.CafeMessenger.ImageTextButton();
			this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			this.pnlBottomMenu = new System.Windows.Forms.Panel();
			this.btnRemote = new Dorverix.CafeMessenger.ImageTextButton();
			this.btnSendFax = new Dorverix.CafeMessenger.ImageTextButton();
			this.btnReceiveFax = new Dorverix.CafeMessenger.ImageTextButton();
			this.btnDeptManager = new Dorverix.CafeMessenger.ImageTextButton();
			this.btnMissedCall = new Dorverix.CafeMessenger.ImageTextButton();
			this.btnMissedMessage = new Dorverix.CafeMessenger.ImageTextButton();
			this.BookMarkList = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.MenuItem_Setting = new System.Windows.Forms.ToolStripMenuItem();
			this.Separator_Manager = new System.Windows.Forms.ToolStripSeparator();
			this.Separator_User = new System.Windows.Forms.ToolStripSeparator();
			this.pnl_Top = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.pnl_MyInfo = new System.Windows.Forms.Panel();
			this.pnl_Noti = new System.Windows.Forms.Panel();
			this.pnl_padding = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picUser)).BeginInit();
			this.pnlTopMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
			this.pnlBottomMenu.SuspendLayout();
			this.BookMarkList.SuspendLayout();
			this.pnl_Top.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			//
			// barManager
			//
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form = this;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
				this.barButtonItem1,
				this.barButtonItem2,
				this.barToolbarsListItem1});
			this.barManager.MaxItemId = 5;
			//
			// barDockControlTop
			//
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Size = new System.Drawing.Size(288, 0);
			//
			// barDockControlBottom
			//
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 85);
			this.barDockControlBottom.Size = new System.Drawing.Size(288, 0);
			//
			// barDockControlLeft
			//
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 85);
			//
			// barDockControlRight
			//
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(288, 0);
			this.barDockControlRight.Size = new System.Drawing.Size(0, 85);
			//
			// barButtonItem1
			//
			this.barButtonItem1.Caption = "barButtonItem1";
			this.barButtonItem1.Id = 0;
			this.barButtonItem1.Name = "barButtonItem1";
			//
			// barButtonItem2
			//
			this.barButtonItem2.Caption = "barButtonItem2";
			this.barButtonItem2.Id = 1;
			this.barButtonItem2.Name = "barButtonItem2";
			//
			// barToolbarsListItem1
			//
			this.barToolbarsListItem1.Caption = "barToolbarsListItem1";
			this.barToolbarsListItem1.Id = 4;
			this.barToolbarsListItem1.Name = "barToolbarsListItem1";
			//
			// popupStatus
			//
			this.popupStatus.Manager = this.barManager;
			this.popupStatus.Name = "popupStatus";
			//
			// picUser
			//
			this.picUser.BackColor = System.Drawing.Color.Transparent;
			this.picUser.Dock = System.Windows.Forms.DockStyle.Left;
			this.picUser.Location = new System.Drawing.Point(5, 5);
			this.picUser.Margin = new System.Windows.Forms.Padding(0);
			this.picUser.Name = "picUser";
			this.picUser.Size = new System.Drawing.Size(50, 50);
			this.picUser.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picUser.TabIndex = 0;
			this.picUser.TabStop = false;
			//
			// pnlTopMenu
			//
			this.pnlTopMenu.AutoSize = true;
			this.pnlTopMenu.Controls.Add(this.imgBtnBookMark);
			this.pnlTopMenu.Controls.Add(this.imgBtnUserAdd);
			this.pnlTopMenu.Controls.Add(this.imgBtnUnifiedBox);
			this.pnlTopMenu.Controls.Add(this.imgBtnSetting);
			this.pnlTopMenu.Controls.Add(this.imgBtnMainMenu);
			this.pnlTopMenu.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlTopMenu.Location = new System.Drawing.Point(113, 0);
			this.pnlTopMenu.Margin = new System.Windows.Forms.Padding(0);
			this.pnlTopMenu.Name = "pnlTopMenu";
			this.pnlTopMenu.Size = new System.Drawing.Size(110, 25);
			this.pnlTopMenu.TabIndex = 2;
			//
			// imgBtnBookMark
			//
			this.imgBtnBookMark.AutoSize = true;
			this.imgBtnBookMark.DefaultImage = ((System.Drawing.Image)(resources.GetObject("imgBtnBookMark.DefaultImage")));
			this.imgBtnBookMark.Dock = System.Windows.Forms.DockStyle.Right;
			this.imgBtnBookMark.FlatAppearance.BorderSize = 0;
			this.imgBtnBookMark.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.imgBtnBookMark.Image = ((System.Drawing.Image)(resources.GetObject("imgBtnBookMark.Image")));
			this.imgBtnBookMark.IsSilverMode = false;
			this.imgBtnBookMark.Location = new System.Drawing.Point(0, 0);
			this.imgBtnBookMark.Margin = new System.Windows.Forms.Padding(0);
			this.imgBtnBookMark.Name = "imgBtnBookMark";
			this.imgBtnBookMark.SilverImage = ((System.Drawing.Image)(resources.GetObject("imgBtnBookMark.SilverImage")));
			this.imgBtnBookMark.Size = new System.Drawing.Size(22, 25);
			this.imgBtnBookMark.TabIndex = 11;
			this.imgBtnBookMark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.imgBtnBookMark.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.imgBtnBookMark.ToolTipText = "북마크";
			this.imgBtnBookMark.UseVisualStyleBackColor = true;
			//
			// imgBtnUserAdd
			//
			this.imgBtnUserAdd.AutoSize = true;
			this.imgBtnUserAdd.DefaultImage = ((System.Drawing.Image)(resources.GetObject("imgBtnUserAdd.DefaultImage")));
			this.imgBtnUserAdd.Dock = System.Windows.Forms.DockStyle.Right;
			this.imgBtnUserAdd.FlatAppearance.BorderSize = 0;
			this.imgBtnUserAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.imgBtnUserAdd.Image = ((System.Drawing.Image)(resources.GetObject("imgBtnUserAdd.Image")));
			this.imgBtnUserAdd.IsSilverMode = false;
			this.imgBtnUserAdd.Location = new System.Drawing.Point(22, 0);
			this.imgBtnUserAdd.Margin = new System.Windows.Forms.Padding(0);
			this.imgBtnUserAdd.Name = "imgBtnUserAdd";
			this.imgBtnUserAdd.SilverImage = ((System.Drawing.Image)(resources.GetObject("imgBtnUserAdd.SilverImage")));
			this.imgBtnUserAdd.Size = new System.Drawing.Size(22, 25);
			this.imgBtnUserAdd.TabIndex = 12;
			this.imgBtnUserAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.imgBtnUserAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.imgBtnUserAdd.ToolTipText = "대화상대 추가";
			this.imgBtnUserAdd.UseVisualStyleBackColor = true;
			//
			// imgBtnUnifiedBox
			//
			this.imgBtnUnifiedBox.AutoSize = true;
			this.imgBtnUnifiedBox.DefaultImage = ((System.Drawing.Image)(resources.GetObject("imgBtnUnifiedBox.DefaultImage")));
			this.imgBtnUnifiedBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.imgBtnUnifiedBox.FlatAppearance.BorderSize = 0;
			this.imgBtnUnifiedBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.imgBtnUnifiedBox.Image = ((System.Drawing.Image)(resources.GetObject("imgBtnUnifiedBox.Image")));
			this.imgBtnUnifiedBox.IsSilverMode = false;
			this.imgBtnUnifiedBox.Location = new System.Drawing.Point(44, 0);
			this.imgBtnUnifiedBox.Margin = new System.Windows.Forms.Padding(0);
			this.imgBtnUnifiedBox.Name = "imgBtnUnifiedBox";
			this.imgBtnUnifiedBox.SilverImage = ((System.Drawing.Image)(resources.GetObject("imgBtnUnifiedBox.SilverImage")));
			this.imgBtnUnifiedBox.Size = new System.Drawing.Size(22, 25);
			this.imgBtnUnifiedBox.TabIndex = 13;
			this.imgBtnUnifiedBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.imgBtnUnifiedBox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.imgBtnUnifiedBox.ToolTipText = "통합보관함";
			this.imgBtnUnifiedBox.UseVisualStyleBackColor = true;
			//
			// imgBtnSetting
			//
			this.imgBtnSetting.AutoSize = true;
			this.imgBtnSetting.DefaultImage = ((System.Drawing.Image)(resources.GetObject("imgBtnSetting.DefaultImage")));
			this.imgBtnSetting.Dock = System.Windows.Forms.DockStyle.Right;
			this.imgBtnSetting.FlatAppearance.BorderSize = 0;
			this.imgBtnSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.imgBtnSetting.Image = ((System.Drawing.Image)(resources.GetObject("imgBtnSetting.Image")));
			this.imgBtnSetting.IsSilverMode = false;
			this.imgBtnSetting.Location = new System.Drawing.Point(66, 0);
			this.imgBtnSetting.Margin = new System.Windows.Forms.Padding(0);
			this.imgBtnSetting.Name = "imgBtnSetting";
			this.imgBtnSetting.SilverImage = ((System.Drawing.Image)(resources.GetObject("imgBtnSetting.SilverImage")));
			this.imgBtnSetting.Size = new System.Drawing.Size(22, 25);
			this.imgBtnSetting.TabIndex = 14;
			this.imgBtnSetting.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.imgBtnSetting.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.imgBtnSetting.ToolTipText = "환경설정";
			this.imgBtnSetting.UseVisualStyleBackColor = true;
			//
			// imgBtnMainMenu
			//
			this.imgBtnMainMenu.AutoSize = true;
			this.imgBtnMainMenu.DefaultImage = ((System.Drawing.Image)(resources.GetObject("imgBtnMainMenu.DefaultImage")));
			this.imgBtnMainMenu.Dock = System.Windows.Forms.DockStyle.Right;
			this.imgBtnMainMenu.FlatAppearance.BorderSize = 0;
			this.imgBtnMainMenu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.imgBtnMainMenu.Image = ((System.Drawing.Image)(resources.GetObject("imgBtnMainMenu.Image")));
			this.imgBtnMainMenu.IsSilverMode = false;
			this.imgBtnMainMenu.Location = new System.Drawing.Point(88, 0);
			this.imgBtnMainMenu.Margin = new System.Windows.Forms.Padding(0);
			this.imgBtnMainMenu.Name = "imgBtnMainMenu";
			this.imgBtnMainMenu.SilverImage = ((System.Drawing.Image)(resources.GetObject("imgBtnMainMenu.SilverImage")));
			this.imgBtnMainMenu.Size = new System.Drawing.Size(22, 25);
			this.imgBtnMainMenu.TabIndex = 15;
			this.imgBtnMainMenu.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.imgBtnMainMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.imgBtnMainMenu.ToolTipText = "메뉴";
			this.imgBtnMainMenu.UseVisualStyleBackColor = true;
			//
			// popupMenu
			//
			this.popupMenu.Manager = this.barManager;
			this.popupMenu.Name = "popupMenu";
			//
			// pnlBottomMenu
			//
			this.pnlBottomMenu.BackColor = System.Drawing.Color.Transparent;
			this.pnlBottomMenu.Controls.Add(this.btnRemote);
			this.pnlBottomMenu.Controls.Add(this.btnSendFax);
			this.pnlBottomMenu.Controls.Add(this.btnReceiveFax);
			this.pnlBottomMenu.Controls.Add(this.btnDeptManager);
			this.pnlBottomMenu.Controls.Add(this.btnMissedCall);
			this.pnlBottomMenu.Controls.Add(this.btnMissedMessage);
			this.pnlBottomMenu.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottomMenu.Location = new System.Drawing.Point(0, 60);
			this.pnlBottomMenu.Name = "pnlBottomMenu";
			this.pnlBottomMenu.Size = new System.Drawing.Size(288, 25);
			this.pnlBottomMenu.TabIndex = 7;
			//
			// btnRemote
			//
			this.btnRemote.AutoSize = true;
			this.btnRemote.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnRemote.DefaultImage")));
			this.btnRemote.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnRemote.FlatAppearance.BorderSize = 0;
			this.btnRemote.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRemote.Image = ((System.Drawing.Image)(resources.GetObject("btnRemote.Image")));
			this.btnRemote.IsSilverMode = false;
			this.btnRemote.Location = new System.Drawing.Point(66, 0);
			this.btnRemote.Name = "btnRemote";
			this.btnRemote.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnRemote.SilverImage")));
			this.btnRemote.Size = new System.Drawing.Size(22, 25);
			this.btnRemote.TabIndex = 9;
			this.btnRemote.Tag = "remote_link";
			this.btnRemote.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnRemote.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnRemote.ToolTipText = "원격제어";
			this.btnRemote.UseVisualStyleBackColor = true;
			this.btnRemote.Visible = false;
			//
			// btnSendFax
			//
			this.btnSendFax.AutoSize = true;
			this.btnSendFax.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnSendFax.DefaultImage")));
			this.btnSendFax.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnSendFax.FlatAppearance.BorderSize = 0;
			this.btnSendFax.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSendFax.Image = ((System.Drawing.Image)(resources.GetObject("btnSendFax.Image")));
			this.btnSendFax.IsSilverMode = false;
			this.btnSendFax.Location = new System.Drawing.Point(44, 0);
			this.btnSendFax.Name = "btnSendFax";
			this.btnSendFax.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnSendFax.SilverImage")));
			this.btnSendFax.Size = new System.Drawing.Size(22, 25);
			this.btnSendFax.TabIndex = 8;
			this.btnSendFax.Tag = "send_efax";
			this.btnSendFax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnSendFax.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSendFax.ToolTipText = "보낸 팩스";
			this.btnSendFax.UseVisualStyleBackColor = true;
			this.btnSendFax.Visible = false;
			//
			// btnReceiveFax
			//
			this.btnReceiveFax.AutoSize = true;
			this.btnReceiveFax.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnReceiveFax.DefaultImage")));
			this.btnReceiveFax.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnReceiveFax.FlatAppearance.BorderSize = 0;
			this.btnReceiveFax.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnReceiveFax.Image = ((System.Drawing.Image)(resources.GetObject("btnReceiveFax.Image")));
			this.btnReceiveFax.IsSilverMode = false;
			this.btnReceiveFax.Location = new System.Drawing.Point(22, 0);
			this.btnReceiveFax.Name = "btnReceiveFax";
			this.btnReceiveFax.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnReceiveFax.SilverImage")));
			this.btnReceiveFax.Size = new System.Drawing.Size(22, 25);
			this.btnReceiveFax.TabIndex = 7;
			this.btnReceiveFax.Tag = "recv_efax";
			this.btnReceiveFax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnReceiveFax.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnReceiveFax.ToolTipText = "받은 팩스";
			this.btnReceiveFax.UseVisualStyleBackColor = true;
			this.btnReceiveFax.Visible = false;
			//
			// btnDeptManager
			//
			this.btnDeptManager.AutoSize = true;
			this.btnDeptManager.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnDeptManager.DefaultImage")));
			this.btnDeptManager.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnDeptManager.FlatAppearance.BorderSize = 0;
			this.btnDeptManager.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDeptManager.Image = ((System.Drawing.Image)(resources.GetObject("btnDeptManager.Image")));
			this.btnDeptManager.IsSilverMode = false;
			this.btnDeptManager.Location = new System.Drawing.Point(0, 0);
			this.btnDeptManager.Name = "btnDeptManager";
			this.btnDeptManager.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnDeptManager.SilverImage")));
			this.btnDeptManager.Size = new System.Drawing.Size(22, 25);
			this.btnDeptManager.TabIndex = 6;
			this.btnDeptManager.Tag = "dept_manager";
			this.btnDeptManager.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnDeptManager.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnDeptManager.ToolTipText = "부서관리자";
			this.btnDeptManager.UseVisualStyleBackColor = true;
			//
			// btnMissedCall
			//
			this.btnMissedCall.AutoSize = true;
			this.btnMissedCall.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnMissedCall.DefaultImage")));
			this.btnMissedCall.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnMissedCall.FlatAppearance.BorderSize = 0;
			this.btnMissedCall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMissedCall.Image = ((System.Drawing.Image)(resources.GetObject("btnMissedCall.Image")));
			this.btnMissedCall.IsSilverMode = false;
			this.btnMissedCall.Location = new System.Drawing.Point(214, 0);
			this.btnMissedCall.Name = "btnMissedCall";
			this.btnMissedCall.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnMissedCall.SilverImage")));
			this.btnMissedCall.Size = new System.Drawing.Size(37, 25);
			this.btnMissedCall.TabIndex = 4;
			this.btnMissedCall.Text = "0";
			this.btnMissedCall.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnMissedCall.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnMissedCall.ToolTipText = "";
			this.btnMissedCall.UseVisualStyleBackColor = true;
			//
			// btnMissedMessage
			//
			this.btnMissedMessage.AutoSize = true;
			this.btnMissedMessage.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnMissedMessage.DefaultImage")));
			this.btnMissedMessage.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnMissedMessage.FlatAppearance.BorderSize = 0;
			this.btnMissedMessage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMissedMessage.Image = ((System.Drawing.Image)(resources.GetObject("btnMissedMessage.Image")));
			this.btnMissedMessage.IsSilverMode = false;
			this.btnMissedMessage.Location = new System.Drawing.Point(251, 0);
			this.btnMissedMessage.Name = "btnMissedMessage";
			this.btnMissedMessage.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnMissedMessage.SilverImage")));
			this.btnMissedMessage.Size = new System.Drawing.Size(37, 25);
			this.btnMissedMessage.TabIndex = 5;
			this.btnMissedMessage.Text = "0";
			this.btnMissedMessage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnMissedMessage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnMissedMessage.ToolTipText = "";
			this.btnMissedMessage.UseVisualStyleBackColor = true;
			//
			// BookMarkList
			//
			this.BookMarkList.BackColor = System.Drawing.Color.White;
			this.BookMarkList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.MenuItem_Setting,
				this.Separator_Manager,
				this.Separator_User});
			this.BookMarkList.Name = "contextMenuBookMark";
			this.BookMarkList.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.BookMarkList.ShowItemToolTips = false;
			this.BookMarkList.Size = new System.Drawing.Size(144, 36);
			//
			// MenuItem_Setting
			//
			this.MenuItem_Setting.Image = ((System.Drawing.Image)(resources.GetObject("MenuItem_Setting.Image")));
			this.MenuItem_Setting.Name = "MenuItem_Setting";
			this.MenuItem_Setting.Padding = new System.Windows.Forms.Padding(0);
			this.MenuItem_Setting.ShowShortcutKeys = false;
			this.MenuItem_Setting.Size = new System.Drawing.Size(143, 20);
			this.MenuItem_Setting.Text = "북마크 관리자";
			//
			// Separator_Manager
			//
			this.Separator_Manager.Name = "Separator_Manager";
			this.Separator_Manager.Size = new System.Drawing.Size(140, 6);
			//
			// Separator_User
			//
			this.Separator_User.Name = "Separator_User";
			this.Separator_User.Size = new System.Drawing.Size(140, 6);
			//
			// pnl_Top
			//
			this.pnl_Top.Controls.Add(this.panel2);
			this.pnl_Top.Controls.Add(this.pnl_padding);
			this.pnl_Top.Controls.Add(this.picUser);
			this.pnl_Top.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_Top.Location = new System.Drawing.Point(0, 0);
			this.pnl_Top.Margin = new System.Windows.Forms.Padding(0);
			this.pnl_Top.Name = "pnl_Top";
			this.pnl_Top.Padding = new System.Windows.Forms.Padding(5);
			this.pnl_Top.Size = new System.Drawing.Size(288, 60);
			this.pnl_Top.TabIndex = 12;
			//
			// panel2
			//
			this.panel2.Controls.Add(this.pnl_MyInfo);
			this.panel2.Controls.Add(this.pnlTopMenu);
			this.panel2.Controls.Add(this.pnl_Noti);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(60, 5);
			this.panel2.Margin = new System.Windows.Forms.Padding(0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(223, 50);
			this.panel2.TabIndex = 3;
			//
			// pnl_MyInfo
			//
			this.pnl_MyInfo.BackColor = System.Drawing.Color.Transparent;
			this.pnl_MyInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_MyInfo.Location = new System.Drawing.Point(0, 0);
			this.pnl_MyInfo.Margin = new System.Windows.Forms.Padding(0);
			this.pnl_MyInfo.Name = "pnl_MyInfo";
			this.pnl_MyInfo.Size = new System.Drawing.Size(113, 25);
			this.pnl_MyInfo.TabIndex = 3;
			//
			// pnl_Noti
			//
			this.pnl_Noti.BackColor = System.Drawing.Color.Transparent;
			this.pnl_Noti.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnl_Noti.Location = new System.Drawing.Point(0, 25);
			this.pnl_Noti.Name = "pnl_Noti";
			this.pnl_Noti.Size = new System.Drawing.Size(223, 25);
			this.pnl_Noti.TabIndex = 4;
			//
			// pnl_padding
			//
			this.pnl_padding.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnl_padding.Location = new System.Drawing.Point(55, 5);
			this.pnl_padding.Name = "pnl_padding";
			this.pnl_padding.Size = new System.Drawing.Size(5, 50);
			this.pnl_padding.TabIndex = 0;
			//
			// MyInfoControl
			//
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.pnl_Top);
			this.Controls.Add(this.pnlBottomMenu);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.ForeColor = System.Drawing.Color.White;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "MyInfoControl";
			this.Size = new System.Drawing.Size(288, 85);
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picUser)).EndInit();
			this.pnlTopMenu.ResumeLayout(false);
			this.pnlTopMenu.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
			this.pnlBottomMenu.ResumeLayout(false);
			this.pnlBottomMenu.PerformLayout();
			this.BookMarkList.ResumeLayout(false);
			this.pnl_Top.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.PictureBox picUser;
		private System.Windows.Forms.Panel pnlTopMenu;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.PopupMenu popupStatus;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.PopupMenu popupMenu;
		private System.Windows.Forms.Panel pnlBottomMenu;
		private DevExpress.XtraBars.BarButtonItem barButtonItem1;
		private DevExpress.XtraBars.BarButtonItem barButtonItem2;
		private DevExpress.XtraBars.BarToolbarsListItem barToolbarsListItem1;
		private System.Windows.Forms.ContextMenuStrip BookMarkList;
		private System.Windows.Forms.ToolStripMenuItem MenuItem_Setting;
		private System.Windows.Forms.ToolStripSeparator Separator_Manager;
		private System.Windows.Forms.ToolStripSeparator Separator_User;
		private System.Windows.Forms.Panel pnl_Top;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pnl_Noti;
		private System.Windows.Forms.Panel pnl_MyInfo;
		private Dorverix.CafeMessenger.ImageTextButton btnMissedCall;
		private Dorverix.CafeMessenger.ImageTextButton btnMissedMessage;
		private Dorverix.CafeMessenger.ImageTextButton imgBtnBookMark;
		private Dorverix.CafeMessenger.ImageTextButton imgBtnUserAdd;
		private Dorverix.CafeMessenger.ImageTextButton imgBtnUnifiedBox;
		private Dorverix.CafeMessenger.ImageTextButton imgBtnSetting;
		private Dorverix.CafeMessenger.ImageTextButton imgBtnMainMenu;
		private System.Windows.Forms.Panel pnl_padding;
		private Dorverix.CafeMessenger.ImageTextButton btnDeptManager;
		private Dorverix.CafeMessenger.ImageTextButton btnSendFax;
		private Dorverix.CafeMessenger.ImageTextButton btnReceiveFax;
		private Dorverix.CafeMessenger.ImageTextButton btnRemote;
	}
}
