namespace Dorverix.CafeMessenger
{
	partial class frmNotifyMcid
	{
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNotifyMcid));
			this.pnl_line = new System.Windows.Forms.Panel();
			this.pnl_right = new System.Windows.Forms.Panel();
			this.pnl_history = new System.Windows.Forms.Panel();
			this.mcidHistoryItem3 = new McidHistoryItem();
			this.mcidHistoryItem2 = new McidHistoryItem();
			this.mcidHistoryItem1 = new McidHistoryItem();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.pnl_left = new System.Windows.Forms.Panel();
			this.btn_Call = new ImageTextButton();
			this.panel7 = new System.Windows.Forms.Panel();
			this.btn_UserInfo = new ImageTextButton();
			this.btn_UserAdd = new ImageTextButton();
			this.btn_Message = new ImageTextButton();
			this.btn_Chat = new ImageTextButton();
			this.btn_Transfer = new ImageTextButton();
			this.panel5 = new System.Windows.Forms.Panel();
			this.lbl_Memo = new System.Windows.Forms.Label();
			this.txt_Memo = new Dorverix.CafeMessenger.Controls.TextBoxEx();
			this.panel6 = new System.Windows.Forms.Panel();
			this.pnl_User = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.flowLayout = new System.Windows.Forms.FlowLayoutPanel();
			this.lbl_Dept_Team = new System.Windows.Forms.Label();
			this.lbl_Etc = new System.Windows.Forms.Label();
			this.lbl_ExtensionNo = new System.Windows.Forms.Label();
			this.lbl_MobileNo = new System.Windows.Forms.Label();
			this.picUser = new System.Windows.Forms.PictureBox();
			this.btn_Open_Close = new System.Windows.Forms.Button();
			this.pnl_Name = new System.Windows.Forms.Panel();
			this.lbl_Name_Position = new System.Windows.Forms.Label();
			this.timer_sec = new System.Windows.Forms.Timer(this.components);
			this.pnl_right.SuspendLayout();
			this.pnl_history.SuspendLayout();
			this.panel2.SuspendLayout();
			this.pnl_left.SuspendLayout();
			this.panel7.SuspendLayout();
			this.panel5.SuspendLayout();
			this.pnl_User.SuspendLayout();
			this.panel1.SuspendLayout();
			this.flowLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picUser)).BeginInit();
			this.pnl_Name.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_line
			// 
			this.pnl_line.BackColor = System.Drawing.Color.Gainsboro;
			this.pnl_line.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnl_line.Location = new System.Drawing.Point(280, 0);
			this.pnl_line.Name = "pnl_line";
			this.pnl_line.Size = new System.Drawing.Size(1, 281);
			this.pnl_line.TabIndex = 3;
			// 
			// pnl_right
			// 
			this.pnl_right.Controls.Add(this.pnl_history);
			this.pnl_right.Controls.Add(this.panel2);
			this.pnl_right.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_right.Location = new System.Drawing.Point(280, 0);
			this.pnl_right.Name = "pnl_right";
			this.pnl_right.Size = new System.Drawing.Size(280, 281);
			this.pnl_right.TabIndex = 1;
			// 
			// pnl_history
			// 
			this.pnl_history.Controls.Add(this.mcidHistoryItem3);
			this.pnl_history.Controls.Add(this.mcidHistoryItem2);
			this.pnl_history.Controls.Add(this.mcidHistoryItem1);
			this.pnl_history.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_history.Location = new System.Drawing.Point(0, 29);
			this.pnl_history.Name = "pnl_history";
			this.pnl_history.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
			this.pnl_history.Size = new System.Drawing.Size(280, 252);
			this.pnl_history.TabIndex = 5;
			// 
			// mcidHistoryItem3
			// 
			this.mcidHistoryItem3.BackColor = System.Drawing.Color.White;
			this.mcidHistoryItem3.Dock = System.Windows.Forms.DockStyle.Top;
			this.mcidHistoryItem3.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.mcidHistoryItem3.Location = new System.Drawing.Point(0, 101);
			this.mcidHistoryItem3.Name = "mcidHistoryItem3";
			this.mcidHistoryItem3.Size = new System.Drawing.Size(280, 50);
			this.mcidHistoryItem3.TabIndex = 2;
			// 
			// mcidHistoryItem2
			// 
			this.mcidHistoryItem2.BackColor = System.Drawing.Color.White;
			this.mcidHistoryItem2.Dock = System.Windows.Forms.DockStyle.Top;
			this.mcidHistoryItem2.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.mcidHistoryItem2.Location = new System.Drawing.Point(0, 51);
			this.mcidHistoryItem2.Name = "mcidHistoryItem2";
			this.mcidHistoryItem2.Size = new System.Drawing.Size(280, 50);
			this.mcidHistoryItem2.TabIndex = 1;
			// 
			// mcidHistoryItem1
			// 
			this.mcidHistoryItem1.BackColor = System.Drawing.Color.White;
			this.mcidHistoryItem1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mcidHistoryItem1.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.mcidHistoryItem1.Location = new System.Drawing.Point(0, 1);
			this.mcidHistoryItem1.Name = "mcidHistoryItem1";
			this.mcidHistoryItem1.Size = new System.Drawing.Size(280, 50);
			this.mcidHistoryItem1.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.LightGray;
			this.panel2.Controls.Add(this.label1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
			this.panel2.Size = new System.Drawing.Size(280, 29);
			this.panel2.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(0, 1);
			this.label1.Name = "label1";
			this.label1.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.label1.Size = new System.Drawing.Size(280, 27);
			this.label1.TabIndex = 2;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnl_left
			// 
			this.pnl_left.Controls.Add(this.btn_Call);
			this.pnl_left.Controls.Add(this.panel7);
			this.pnl_left.Controls.Add(this.panel5);
			this.pnl_left.Controls.Add(this.panel6);
			this.pnl_left.Controls.Add(this.pnl_User);
			this.pnl_left.Controls.Add(this.pnl_Name);
			this.pnl_left.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnl_left.Location = new System.Drawing.Point(0, 0);
			this.pnl_left.Margin = new System.Windows.Forms.Padding(0);
			this.pnl_left.Name = "pnl_left";
			this.pnl_left.Size = new System.Drawing.Size(280, 281);
			this.pnl_left.TabIndex = 0;
			// 
			// btn_Call
			// 
			this.btn_Call.AutoSize = true;
			this.btn_Call.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(14)))), ((int)(((byte)(181)))), ((int)(((byte)(95)))));
			this.btn_Call.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_Call.DefaultImage")));
			this.btn_Call.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btn_Call.FlatAppearance.BorderSize = 0;
			this.btn_Call.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_Call.Font = new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.btn_Call.ForeColor = System.Drawing.Color.White;
			this.btn_Call.Image = ((System.Drawing.Image)(resources.GetObject("btn_Call.Image")));
			this.btn_Call.IsSilverMode = false;
			this.btn_Call.Location = new System.Drawing.Point(0, 230);
			this.btn_Call.Name = "btn_Call";
			this.btn_Call.SilverImage = null;
			this.btn_Call.Size = new System.Drawing.Size(280, 51);
			this.btn_Call.TabIndex = 4;
			this.btn_Call.Text = " 전화받기";
			this.btn_Call.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btn_Call.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_Call.ToolTipText = "";
			this.btn_Call.UseVisualStyleBackColor = false;
			// 
			// panel7
			// 
			this.panel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(62)))), ((int)(((byte)(75)))));
			this.panel7.Controls.Add(this.btn_UserInfo);
			this.panel7.Controls.Add(this.btn_UserAdd);
			this.panel7.Controls.Add(this.btn_Message);
			this.panel7.Controls.Add(this.btn_Chat);
			this.panel7.Controls.Add(this.btn_Transfer);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel7.Location = new System.Drawing.Point(0, 180);
			this.panel7.Name = "panel7";
			this.panel7.Padding = new System.Windows.Forms.Padding(35, 5, 5, 5);
			this.panel7.Size = new System.Drawing.Size(280, 50);
			this.panel7.TabIndex = 9;
			// 
			// btn_UserInfo
			// 
			this.btn_UserInfo.AutoSize = true;
			this.btn_UserInfo.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_UserInfo.DefaultImage")));
			this.btn_UserInfo.Dock = System.Windows.Forms.DockStyle.Left;
			this.btn_UserInfo.FlatAppearance.BorderSize = 0;
			this.btn_UserInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_UserInfo.Image = ((System.Drawing.Image)(resources.GetObject("btn_UserInfo.Image")));
			this.btn_UserInfo.IsSilverMode = false;
			this.btn_UserInfo.Location = new System.Drawing.Point(195, 5);
			this.btn_UserInfo.Name = "btn_UserInfo";
			this.btn_UserInfo.SilverImage = null;
			this.btn_UserInfo.Size = new System.Drawing.Size(40, 40);
			this.btn_UserInfo.TabIndex = 9;
			this.btn_UserInfo.Tag = "user_info";
			this.btn_UserInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btn_UserInfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_UserInfo.ToolTipText = "사용자 정보";
			this.btn_UserInfo.UseVisualStyleBackColor = true;
			// 
			// btn_UserAdd
			// 
			this.btn_UserAdd.AutoSize = true;
			this.btn_UserAdd.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_UserAdd.DefaultImage")));
			this.btn_UserAdd.Dock = System.Windows.Forms.DockStyle.Left;
			this.btn_UserAdd.FlatAppearance.BorderSize = 0;
			this.btn_UserAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_UserAdd.Image = ((System.Drawing.Image)(resources.GetObject("btn_UserAdd.Image")));
			this.btn_UserAdd.IsSilverMode = false;
			this.btn_UserAdd.Location = new System.Drawing.Point(155, 5);
			this.btn_UserAdd.Name = "btn_UserAdd";
			this.btn_UserAdd.SilverImage = null;
			this.btn_UserAdd.Size = new System.Drawing.Size(40, 40);
			this.btn_UserAdd.TabIndex = 8;
			this.btn_UserAdd.Tag = "user_add";
			this.btn_UserAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btn_UserAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_UserAdd.ToolTipText = "개인주소록 추가";
			this.btn_UserAdd.UseVisualStyleBackColor = true;
			// 
			// btn_Message
			// 
			this.btn_Message.AutoSize = true;
			this.btn_Message.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_Message.DefaultImage")));
			this.btn_Message.Dock = System.Windows.Forms.DockStyle.Left;
			this.btn_Message.FlatAppearance.BorderSize = 0;
			this.btn_Message.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_Message.Image = ((System.Drawing.Image)(resources.GetObject("btn_Message.Image")));
			this.btn_Message.IsSilverMode = false;
			this.btn_Message.Location = new System.Drawing.Point(115, 5);
			this.btn_Message.Name = "btn_Message";
			this.btn_Message.SilverImage = null;
			this.btn_Message.Size = new System.Drawing.Size(40, 40);
			this.btn_Message.TabIndex = 7;
			this.btn_Message.Tag = "write_message";
			this.btn_Message.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btn_Message.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_Message.ToolTipText = "쪽지보내기";
			this.btn_Message.UseVisualStyleBackColor = true;
			// 
			// btn_Chat
			// 
			this.btn_Chat.AutoSize = true;
			this.btn_Chat.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_Chat.DefaultImage")));
			this.btn_Chat.Dock = System.Windows.Forms.DockStyle.Left;
			this.btn_Chat.FlatAppearance.BorderSize = 0;
			this.btn_Chat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_Chat.Image = ((System.Drawing.Image)(resources.GetObject("btn_Chat.Image")));
			this.btn_Chat.IsSilverMode = false;
			this.btn_Chat.Location = new System.Drawing.Point(75, 5);
			this.btn_Chat.Name = "btn_Chat";
			this.btn_Chat.SilverImage = null;
			this.btn_Chat.Size = new System.Drawing.Size(40, 40);
			this.btn_Chat.TabIndex = 6;
			this.btn_Chat.Tag = "chatting";
			this.btn_Chat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btn_Chat.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_Chat.ToolTipText = "대화하기";
			this.btn_Chat.UseVisualStyleBackColor = true;
			// 
			// btn_Transfer
			// 
			this.btn_Transfer.AutoSize = true;
			this.btn_Transfer.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_Transfer.DefaultImage")));
			this.btn_Transfer.Dock = System.Windows.Forms.DockStyle.Left;
			this.btn_Transfer.Enabled = false;
			this.btn_Transfer.FlatAppearance.BorderSize = 0;
			this.btn_Transfer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_Transfer.Image = ((System.Drawing.Image)(resources.GetObject("btn_Transfer.Image")));
			this.btn_Transfer.IsSilverMode = false;
			this.btn_Transfer.Location = new System.Drawing.Point(35, 5);
			this.btn_Transfer.Name = "btn_Transfer";
			this.btn_Transfer.SilverImage = null;
			this.btn_Transfer.Size = new System.Drawing.Size(40, 40);
			this.btn_Transfer.TabIndex = 5;
			this.btn_Transfer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btn_Transfer.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btn_Transfer.ToolTipText = "호전환";
			this.btn_Transfer.UseVisualStyleBackColor = true;
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(243)))), ((int)(((byte)(245)))));
			this.panel5.Controls.Add(this.lbl_Memo);
			this.panel5.Controls.Add(this.txt_Memo);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel5.Location = new System.Drawing.Point(0, 130);
			this.panel5.Name = "panel5";
			this.panel5.Padding = new System.Windows.Forms.Padding(5, 2, 5, 2);
			this.panel5.Size = new System.Drawing.Size(280, 50);
			this.panel5.TabIndex = 7;
			// 
			// lbl_Memo
			// 
			this.lbl_Memo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_Memo.ForeColor = System.Drawing.Color.DarkGray;
			this.lbl_Memo.Location = new System.Drawing.Point(5, 2);
			this.lbl_Memo.Name = "lbl_Memo";
			this.lbl_Memo.Size = new System.Drawing.Size(270, 46);
			this.lbl_Memo.TabIndex = 6;
			this.lbl_Memo.Text = "이곳에 메모를 입력하세요.\r\n창을 닫으면 자동으로 저장됩니다.\r\n저장된 메모는 통합보관함에서 확인가능합니다.\r\n";
			// 
			// txt_Memo
			// 
			this.txt_Memo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(243)))), ((int)(((byte)(245)))));
			this.txt_Memo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txt_Memo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txt_Memo.ForeColor = System.Drawing.Color.Black;
			this.txt_Memo.Location = new System.Drawing.Point(5, 2);
			this.txt_Memo.Multiline = true;
			this.txt_Memo.Name = "txt_Memo";
			this.txt_Memo.Size = new System.Drawing.Size(270, 46);
			this.txt_Memo.TabIndex = 5;
			this.txt_Memo.Visible = false;
			// 
			// panel6
			// 
			this.panel6.BackColor = System.Drawing.Color.LightGray;
			this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel6.Location = new System.Drawing.Point(0, 129);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(280, 1);
			this.panel6.TabIndex = 6;
			// 
			// pnl_User
			// 
			this.pnl_User.Controls.Add(this.panel1);
			this.pnl_User.Controls.Add(this.btn_Open_Close);
			this.pnl_User.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnl_User.Location = new System.Drawing.Point(0, 29);
			this.pnl_User.Name = "pnl_User";
			this.pnl_User.Size = new System.Drawing.Size(280, 100);
			this.pnl_User.TabIndex = 2;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.flowLayout);
			this.panel1.Controls.Add(this.picUser);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(0);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(5);
			this.panel1.Size = new System.Drawing.Size(266, 100);
			this.panel1.TabIndex = 3;
			// 
			// flowLayout
			// 
			this.flowLayout.Controls.Add(this.lbl_Dept_Team);
			this.flowLayout.Controls.Add(this.lbl_Etc);
			this.flowLayout.Controls.Add(this.lbl_ExtensionNo);
			this.flowLayout.Controls.Add(this.lbl_MobileNo);
			this.flowLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayout.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.flowLayout.Location = new System.Drawing.Point(81, 5);
			this.flowLayout.Name = "flowLayout";
			this.flowLayout.Padding = new System.Windows.Forms.Padding(3);
			this.flowLayout.Size = new System.Drawing.Size(180, 90);
			this.flowLayout.TabIndex = 3;
			// 
			// lbl_Dept_Team
			// 
			this.lbl_Dept_Team.AutoSize = true;
			this.lbl_Dept_Team.Location = new System.Drawing.Point(6, 6);
			this.lbl_Dept_Team.Margin = new System.Windows.Forms.Padding(3);
			this.lbl_Dept_Team.Name = "lbl_Dept_Team";
			this.lbl_Dept_Team.Size = new System.Drawing.Size(103, 15);
			this.lbl_Dept_Team.TabIndex = 0;
			this.lbl_Dept_Team.Text = "__사업부 __사업팀";
			// 
			// lbl_Etc
			// 
			this.lbl_Etc.AutoSize = true;
			this.lbl_Etc.Location = new System.Drawing.Point(6, 27);
			this.lbl_Etc.Margin = new System.Windows.Forms.Padding(3);
			this.lbl_Etc.Name = "lbl_Etc";
			this.lbl_Etc.Size = new System.Drawing.Size(55, 15);
			this.lbl_Etc.TabIndex = 1;
			this.lbl_Etc.Text = "추가정보";
			// 
			// lbl_ExtensionNo
			// 
			this.lbl_ExtensionNo.AutoSize = true;
			this.lbl_ExtensionNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(148)))), ((int)(((byte)(235)))));
			this.lbl_ExtensionNo.Location = new System.Drawing.Point(6, 48);
			this.lbl_ExtensionNo.Margin = new System.Windows.Forms.Padding(3);
			this.lbl_ExtensionNo.Name = "lbl_ExtensionNo";
			this.lbl_ExtensionNo.Size = new System.Drawing.Size(35, 15);
			this.lbl_ExtensionNo.TabIndex = 2;
			this.lbl_ExtensionNo.Text = "0000";
			// 
			// lbl_MobileNo
			// 
			this.lbl_MobileNo.AutoSize = true;
			this.lbl_MobileNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(148)))), ((int)(((byte)(235)))));
			this.lbl_MobileNo.Location = new System.Drawing.Point(6, 69);
			this.lbl_MobileNo.Margin = new System.Windows.Forms.Padding(3);
			this.lbl_MobileNo.Name = "lbl_MobileNo";
			this.lbl_MobileNo.Size = new System.Drawing.Size(94, 15);
			this.lbl_MobileNo.TabIndex = 3;
			this.lbl_MobileNo.Text = "010-0000-0000";
			// 
			// picUser
			// 
			this.picUser.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(243)))), ((int)(((byte)(245)))));
			this.picUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picUser.Dock = System.Windows.Forms.DockStyle.Left;
			this.picUser.Location = new System.Drawing.Point(5, 5);
			this.picUser.Name = "picUser";
			this.picUser.Size = new System.Drawing.Size(76, 90);
			this.picUser.TabIndex = 2;
			this.picUser.TabStop = false;
			// 
			// btn_Open_Close
			// 
			this.btn_Open_Close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(144)))), ((int)(((byte)(156)))));
			this.btn_Open_Close.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Open_Close.BackgroundImage")));
			this.btn_Open_Close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_Open_Close.Dock = System.Windows.Forms.DockStyle.Right;
			this.btn_Open_Close.FlatAppearance.BorderSize = 0;
			this.btn_Open_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_Open_Close.ForeColor = System.Drawing.Color.White;
			this.btn_Open_Close.Location = new System.Drawing.Point(266, 0);
			this.btn_Open_Close.Margin = new System.Windows.Forms.Padding(0);
			this.btn_Open_Close.Name = "btn_Open_Close";
			this.btn_Open_Close.Size = new System.Drawing.Size(14, 100);
			this.btn_Open_Close.TabIndex = 1;
			this.btn_Open_Close.UseVisualStyleBackColor = false;
			// 
			// pnl_Name
			// 
			this.pnl_Name.BackColor = System.Drawing.Color.LightGray;
			this.pnl_Name.Controls.Add(this.lbl_Name_Position);
			this.pnl_Name.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnl_Name.Location = new System.Drawing.Point(0, 0);
			this.pnl_Name.Name = "pnl_Name";
			this.pnl_Name.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
			this.pnl_Name.Size = new System.Drawing.Size(280, 29);
			this.pnl_Name.TabIndex = 1;
			// 
			// lbl_Name_Position
			// 
			this.lbl_Name_Position.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.lbl_Name_Position.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbl_Name_Position.ForeColor = System.Drawing.Color.Black;
			this.lbl_Name_Position.Location = new System.Drawing.Point(0, 1);
			this.lbl_Name_Position.Name = "lbl_Name_Position";
			this.lbl_Name_Position.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.lbl_Name_Position.Size = new System.Drawing.Size(280, 27);
			this.lbl_Name_Position.TabIndex = 2;
			this.lbl_Name_Position.Text = "이름 직위";
			this.lbl_Name_Position.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// timer_sec
			// 
			this.timer_sec.Interval = 1000;
			// 
			// frmNotifyMcid
			// 
			this.Appearance.BackColor = System.Drawing.Color.White;
			this.Appearance.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Appearance.Options.UseBackColor = true;
			this.Appearance.Options.UseFont = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(560, 281);
			this.Controls.Add(this.pnl_line);
			this.Controls.Add(this.pnl_right);
			this.Controls.Add(this.pnl_left);
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frmNotifyMcid";
			this.Text = "00:00 | 전화수신중";
			this.TopMost = true;
			this.pnl_right.ResumeLayout(false);
			this.pnl_history.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.pnl_left.ResumeLayout(false);
			this.pnl_left.PerformLayout();
			this.panel7.ResumeLayout(false);
			this.panel7.PerformLayout();
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			this.pnl_User.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.flowLayout.ResumeLayout(false);
			this.flowLayout.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picUser)).EndInit();
			this.pnl_Name.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel pnl_left;
		private System.Windows.Forms.Panel pnl_User;
		private System.Windows.Forms.Panel pnl_Name;
		private System.Windows.Forms.Panel pnl_right;
		private System.Windows.Forms.Button btn_Open_Close;
		private System.Windows.Forms.Panel pnl_history;
		private McidHistoryItem mcidHistoryItem1;
		private McidHistoryItem mcidHistoryItem2;
		private McidHistoryItem mcidHistoryItem3;
		private System.Windows.Forms.Panel panel5;
		private Dorverix.CafeMessenger.Controls.TextBoxEx txt_Memo;
		private System.Windows.Forms.Label lbl_Name_Position;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.FlowLayoutPanel flowLayout;
		private System.Windows.Forms.Label lbl_Dept_Team;
		private System.Windows.Forms.Label lbl_Etc;
		private System.Windows.Forms.Label lbl_ExtensionNo;
		private System.Windows.Forms.Label lbl_MobileNo;
		private System.Windows.Forms.PictureBox picUser;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Label lbl_Memo;
		private ImageTextButton btn_Call;
		private ImageTextButton btn_Transfer;
		private ImageTextButton btn_UserInfo;
		private ImageTextButton btn_UserAdd;
		private ImageTextButton btn_Message;
		private ImageTextButton btn_Chat;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel pnl_line;
		private System.Windows.Forms.Timer timer_sec;
	}
}
