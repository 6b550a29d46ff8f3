/*
 * Settings dialog that stacks five environment pages in one panel and shows only the page whose
 * string Tag matches the selected side-menu button. The constructor tags each page, collects them
 * in _pages, wires Save and Cancel, and preselects the menu entry named by its argument. On load
 * each page reads its values, but only when SystemLoader.Environment exists. Save asks every page
 * to store its values, writes the environment once, then closes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Dorverix.CafeMessenger.SettingForm.Environment;
using System.Reflection;
using System.Drawing;

using DevExpress.XtraNavBar;

namespace Dorverix.CafeMessenger {
	internal class frmEnvironment : UxForm {
		// Environment 설정을 할 수 있는 Page 리스트
		List<IEnvPage> _pages;

		#region Initialize 
		public frmEnvironment() : this("default")
		{
		}

		public frmEnvironment(string _page)
		{
			InitializeComponent();
			this.SuspendLayout();
			this.Icon = ResManager.GetIcon("setting");

			// 다국어 처리할 부분 처리
			this.Text = GetStr("Sid.Frm_Env_Cap");

			// page 준비/////////////////////////////////////////////
			pageDefault.Dock = DockStyle.Fill;
			// These Tag strings must match the menu buttons' Tags exactly, because visibility
			// switching compares them case-sensitively.
			pageDefault.Tag = "default";


			pageChat.Dock = DockStyle.Fill;
			pageChat.Tag = "chat";

			pageNotify.Dock = DockStyle.Fill;
			pageNotify.Tag = "notify";

			pagePhone.Dock = DockStyle.Fill;
			pagePhone.Tag = "phone";

			pageMyInfo.Dock = DockStyle.Fill;
			pageMyInfo.Tag = "myInfo";


			//전체 환경설정 페이지 추가
			_pages = new List<IEnvPage>();
			// List order is the order in which Load and Save run on the pages.
			_pages.Add(pageDefault);				
			_pages.Add(pageChat);
			_pages.Add(pageNotify);
			_pages.Add(pagePhone);
			_pages.Add(pageMyInfo);

			btnSave.Text = GetStr("Sid.Frm_Button_Save");
			btnSave.Click += new EventHandler(DataSave_Click);

			btnCancel.Text = GetStr( "Sid.Frm_Button_Cancel");
			btnCancel.Click += new EventHandler(this.Cancel_Click);

			// Overrides the designer's 604x1054 client size with a fixed outer size.
			this.Size = new Size(606, 380);

			envMainMenu.MainButtonClick += new EventHandler(envMainMenu_Click);

			// 원하는 메뉴 타입을 보여준다.
			foreach (ImageTextButton item in envMainMenu.MainMenus) {
				// Picks the menu item whose Tag equals the requested page, e.g. "chat"; if nothing
				// matches, MenuClick is left unset.
				if (string.Compare(_page, item.Tag.ToString()) == 0)
					envMainMenu.MenuClick = item;
			}

			this.ResumeLayout();
		}
		#endregion
		private string GetStr(string name) {
			return Localizer.GetString(name);
		}
		/// <summary>
		/// Same visibility switch as the menu handler, but the key is the nav group's Tag.
		/// Reflection reads each page's Tag, skips non-string Tags, then sets Visible true only for
		/// the matching page.
		/// </summary>
		void NavBar_ActiveGroupChanged(object sender, NavBarGroupEventArgs e)
		{
			PropertyInfo pi;
			object a;

			foreach (IEnvPage ep in _pages) {
				pi = ep.GetType().GetProperty("Tag");
				if (pi == null)
					continue;

				a = pi.GetValue(ep, null);

				// 아직 다른 class 타입이어서 내가 사용하도록 준비하지 못한 페이지들
				// 무조건 string type 이어야 한다.
				if (String.Compare(a.GetType().Name, typeof(string).Name)!=0)
					continue;

				pi = ep.GetType().GetProperty("Visible");
				if (pi == null)
					continue;

				pi.SetValue(ep, String.Compare((string)((NavElement)e.Group).Tag, a as string) == 0, null); // 메뉴 이름과 Tag 이름은 같아야 한다. 
			}
		}

		#region event

		// 메인메뉴가 선택되었을때
		void envMainMenu_Click(object sender, EventArgs e) {
			// penal의 tag 이름 가져오고 
			string tagName = ((ImageTextButton)sender).Tag.ToString();
			
			PropertyInfo pi;
			object a;

			foreach (IEnvPage ep in _pages) {
				pi = ep.GetType().GetProperty("Tag");
				if (pi == null)
					continue;

				a = pi.GetValue(ep, null);

				// 아직 다른 class 타입이어서 내가 사용하도록 준비하지 못한 페이지들
				// 무조건 string type 이어야 한다.
				if (String.Compare(a.GetType().Name, typeof(string).Name) != 0)
					continue;

				pi = ep.GetType().GetProperty("Visible");
				if (pi == null)
					continue;

				pi.SetValue(ep, String.Compare(tagName, a as string) == 0, null); // 메뉴 이름과 Tag 이름은 같아야 한다. 
			}

		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// Without a loaded environment the pages keep their designer defaults.
			if (SystemLoader.Environment == null)
				return;

			foreach (IEnvPage page in _pages) {
				page.Load();
			}
		}
		#endregion

		#region override
		/// <summary>
		/// Passes the skin colour on to the side menu so both share it.
		/// </summary>
		public override Color SkinColor {
			set {
				base.SkinColor = value;
				envMainMenu.SkinColor = value;
			}
		}
		#endregion
		#region event
		/// <summary>
		/// Every page must save before the single Write so that one write holds all pages' changes.
		/// </summary>
		private void DataSave_Click(object sender, EventArgs e) {

			foreach (IEnvPage page in _pages) {
				page.Save();
			}

			// 저장
			SystemLoader.Environment.Write();

			// 화면 닫기
			this.Close();
		}

		private void Cancel_Click(object sender, EventArgs e) {
			this.Close();
		}
		#endregion

		#region DESIGNER VARIABLE(DO NOT TOUCH)
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlBase;
		private SettingForm.Environment.EnvNotifyPage pageNotify;
		private SettingForm.Environment.EnvChatPage pageChat;
		private SettingForm.Environment.EnvDefaultPage pageDefault;
		private SettingForm.Environment.EnvPhonePage pagePhone;
		private System.Windows.Forms.Panel pnl_bottom;
		private System.Windows.Forms.Panel pnl_line1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSave;
		private SettingForm.Environment.EnvMyInfoPage pageMyInfo;
		private SettingForm.Environment.EnvMainMenuControl envMainMenu;
		private Panel panel1;
		private Panel panel6;

		/// <summary>
		/// Pages are docked Top and hidden here except pageDefault; the constructor later re-docks
		/// them Fill.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEnvironment));
			this.pnlBase = new System.Windows.Forms.Panel();
			this.pageMyInfo = new Dorverix.CafeMessenger.SettingForm.Environment.EnvMyInfoPage();
			this.pagePhone = new Dorverix.CafeMessenger.SettingForm.Environment.EnvPhonePage();
			this.pageNotify = new Dorverix.CafeMessenger.SettingForm.Environment.EnvNotifyPage();
			this.pageChat = new Dorverix.CafeMessenger.SettingForm.Environment.EnvChatPage();
			this.pageDefault = new Dorverix.CafeMessenger.SettingForm.Environment.EnvDefaultPage();
			this.panel6 = new System.Windows.Forms.Panel();
			this.pnl_line1 = new System.Windows.Forms.Panel();
			this.pnl_bottom = new System.Windows.Forms.Panel();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.envMainMenu = new Dorverix.CafeMessenger.SettingForm.Environment.EnvMainMenuControl();
			this.pnlBase.SuspendLayout();
			this.pnl_bottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlBase
			// 
			this.pnlBase.Controls.Add(this.pageMyInfo);
			this.pnlBase.Controls.Add(this.pagePhone);
			this.pnlBase.Controls.Add(this.pageNotify);
			this.pnlBase.Controls.Add(this.pageChat);
			this.pnlBase.Controls.Add(this.pageDefault);
			this.pnlBase.Controls.Add(this.panel6);
			this.pnlBase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlBase.Location = new System.Drawing.Point(148, 0);
			this.pnlBase.Name = "pnlBase";
			this.pnlBase.Size = new System.Drawing.Size(456, 1006);
			this.pnlBase.TabIndex = 8;
			// 
			// pageMyInfo
			// 
			this.pageMyInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.pageMyInfo.ForeColor = System.Drawing.Color.Black;
			this.pageMyInfo.Location = new System.Drawing.Point(0, 761);
			this.pageMyInfo.Name = "pageMyInfo";
			this.pageMyInfo.Size = new System.Drawing.Size(456, 221);
			this.pageMyInfo.TabIndex = 5;
			this.pageMyInfo.Visible = false;
			// 
			// pagePhone
			// 
			this.pagePhone.BackColor = System.Drawing.Color.White;
			this.pagePhone.Dock = System.Windows.Forms.DockStyle.Top;
			this.pagePhone.ForeColor = System.Drawing.Color.Black;
			this.pagePhone.Location = new System.Drawing.Point(0, 617);
			this.pagePhone.Name = "pagePhone";
			this.pagePhone.Size = new System.Drawing.Size(456, 144);
			this.pagePhone.TabIndex = 3;
			this.pagePhone.Visible = false;
			// 
			// pageNotify
			// 
			this.pageNotify.Dock = System.Windows.Forms.DockStyle.Top;
			this.pageNotify.ForeColor = System.Drawing.Color.Black;
			this.pageNotify.Location = new System.Drawing.Point(0, 448);
			this.pageNotify.Name = "pageNotify";
			this.pageNotify.Size = new System.Drawing.Size(456, 169);
			this.pageNotify.TabIndex = 2;
			this.pageNotify.Visible = false;
			// 
			// pageChat
			// 
			this.pageChat.ChatSave = Dorverix.CafeMessenger.Data.ChatSaveMode.Save;
			this.pageChat.Dock = System.Windows.Forms.DockStyle.Top;
			this.pageChat.ForeColor = System.Drawing.Color.Black;
			this.pageChat.Location = new System.Drawing.Point(0, 314);
			this.pageChat.Name = "pageChat";
			this.pageChat.Size = new System.Drawing.Size(456, 134);
			this.pageChat.TabIndex = 1;
			this.pageChat.Visible = false;
			// 
			// pageDefault
			// 
			this.pageDefault.Dock = System.Windows.Forms.DockStyle.Top;
			this.pageDefault.ForeColor = System.Drawing.Color.Black;
			this.pageDefault.Location = new System.Drawing.Point(0, 1);
			this.pageDefault.Name = "pageDefault";
			this.pageDefault.Size = new System.Drawing.Size(456, 313);
			this.pageDefault.TabIndex = 0;
			this.pageDefault.UICultureName = "ko";
			this.pageDefault.UseMsnLock = false;
			// 
			// panel6
			// 
			this.panel6.BackColor = System.Drawing.Color.LightGray;
			this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel6.Location = new System.Drawing.Point(0, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(456, 1);
			this.panel6.TabIndex = 37;
			// 
			// pnl_line1
			// 
			this.pnl_line1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
			this.pnl_line1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnl_line1.Location = new System.Drawing.Point(0, 1);
			this.pnl_line1.Name = "pnl_line1";
			this.pnl_line1.Size = new System.Drawing.Size(456, 1);
			this.pnl_line1.TabIndex = 6;
			// 
			// pnl_bottom
			// 
			this.pnl_bottom.Controls.Add(this.pnl_line1);
			this.pnl_bottom.Controls.Add(this.btnSave);
			this.pnl_bottom.Controls.Add(this.btnCancel);
			this.pnl_bottom.Controls.Add(this.panel1);
			this.pnl_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnl_bottom.Location = new System.Drawing.Point(148, 1006);
			this.pnl_bottom.Name = "pnl_bottom";
			this.pnl_bottom.Size = new System.Drawing.Size(456, 48);
			this.pnl_bottom.TabIndex = 9;
			// 
			// btnSave
			// 
			this.btnSave.AutoSize = true;
			this.btnSave.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSave.Location = new System.Drawing.Point(265, 8);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(87, 30);
			this.btnSave.TabIndex = 36;
			this.btnSave.Text = "저장";
			this.btnSave.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.AutoSize = true;
			this.btnCancel.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(357, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(87, 30);
			this.btnCancel.TabIndex = 37;
			this.btnCancel.Text = "취소";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(456, 1);
			this.panel1.TabIndex = 1;
			// 
			// envMainMenu
			// 
			this.envMainMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(62)))), ((int)(((byte)(75)))));
			this.envMainMenu.Dock = System.Windows.Forms.DockStyle.Left;
			this.envMainMenu.Location = new System.Drawing.Point(0, 0);
			this.envMainMenu.Name = "envMainMenu";
			this.envMainMenu.Size = new System.Drawing.Size(148, 1054);
			this.envMainMenu.TabIndex = 10;
			// 
			// frmEnvironment
			// 
			this.Appearance.BackColor = System.Drawing.Color.White;
			this.Appearance.BackColor2 = System.Drawing.Color.White;
			this.Appearance.BorderColor = System.Drawing.Color.White;
			this.Appearance.Options.UseBackColor = true;
			this.Appearance.Options.UseBorderColor = true;
			this.Appearance.Options.UseFont = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(604, 1054);
			this.Controls.Add(this.pnlBase);
			this.Controls.Add(this.pnl_bottom);
			this.Controls.Add(this.envMainMenu);
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEnvironment";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmEnvironment";
			this.TopMost = true;
			this.pnlBase.ResumeLayout(false);
			this.pnl_bottom.ResumeLayout(false);
			this.pnl_bottom.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
