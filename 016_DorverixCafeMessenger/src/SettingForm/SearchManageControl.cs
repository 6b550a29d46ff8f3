/*
 * A reusable WinForms control for managing a user list. It shows a search list on the left, a
 * managed user list on the right, add and remove arrow buttons between them, an info label on top
 * and OK/Cancel buttons at the bottom. Most public properties pass straight through to these child
 * controls. OK and Cancel clicks are raised again as this control's own events. ResetControlLayout
 * runs at construction, on font change and on SizeMode change, and it ends by calling
 * ResetButtonLocation, which also runs whenever the body panel resizes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Controls;

namespace Dorverix.CafeMessenger.SettingForm
{
	/// <summary>
	/// 방 만들기, 1:1설정 등에 공통으로 사용하는 친구 목록 관리 UserControl 입니다.
	/// Search 검색과 일반목록 관리가 가능하도록 좌우 배치로 이루어져 있습니다.
	/// </summary>
	public class SearchManageControl : UserControl, ISilverMode
	{
		/// <summary>
		/// 기본 크기를 retrun합니다.
		/// </summary>
		protected override Size DefaultSize
		{
			// Matches the Size set in InitializeComponent, which also fixes the width at 470
			// through MinimumSize and MaximumSize; a MaximumSize height of 0 leaves the height
			// unbounded.
			get { return new Size(470, 300); }
		}

		/// <summary>
		/// 최소 크기를 return합니다.
		/// </summary>
		protected override Size DefaultMinimumSize
		{
			get { return new Size(400, 150); }
		}

		/// <summary>
		/// 취소 버튼을 클릭하면 이벤트가 발생한다.
		/// </summary>
		[Description("취소 버튼을 클릭하면 이벤트가 발생한다.")]
		public event EventHandler CancelButtonClick;

		/// <summary>
		/// 확인 버튼을 클릭하면 이벤트가 발생한다.
		/// </summary>
		[Description("확인 버튼을 클릭하면 이벤트가 발생한다.")]
		public event EventHandler OkButtonClick;

		#region 안내 문구

		/// <summary>
		/// 안내 문자열을 가져오거나 설정합니다.
		/// </summary>
		[Description("안내 문자열을 가져오거나 설정합니다.")]
		public string Information
		{
			get { return lblInfo.Text; }
			set { lblInfo.Text = value; }
		}

		/// <summary>
		/// 안내 문자열을 표시할 지 여부를 가져오거나 설정합니다.
		/// </summary>
		[Description("안내 문자열을 표시할 지 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool InformationVisible
		{
			get { return lblInfo.Visible; }
			set { lblInfo.Visible = value; }
		}

		#endregion

		#region 검색 설정 프로퍼티

		/// <summary>
		/// 검색 영역을 화면에 표시할지 여부를 가져오거나 설정합니다.
		/// </summary>
		[Description("검색 영역을 화면에 표시할지 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool SearchBoxVisible
		{
			get { return searchListBox.SearchBoxVisible; }
			set { searchListBox.SearchBoxVisible = value; }
		}

		/// <summary>
		/// 검색 버튼의 활성화 여부를 가져오거나 설정합니다.
		/// </summary>
		[Description("검색 버튼의 활성화 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool SearchButtonEnable
		{
			get { return searchListBox.SearchButtonEnable; }
			set { searchListBox.SearchButtonEnable = value; }
		}

		/// <summary>
		/// 검색 버튼의 화면 표시 여부를 가져오거나 설정합니다.
		/// </summary>
		[Description("검색 버튼의 화면 표시 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool SearchButtonVisible
		{
			get { return searchListBox.SearchButtonVisible; }
			set { searchListBox.SearchButtonVisible = value; }
		}

		/// <summary>
		/// 검색 결과 수를 화면에 표시할 지 여부를 가져오거나 설정합니다.
		/// </summary>
		[Description("검색 결과 수를 화면에 표시할 지 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool SearchCountVisible
		{
			get { return searchListBox.CountVisible; }
			set { searchListBox.CountVisible = value; }
		}

		/// <summary>
		/// 검색 결과 Count의 Format을 가져오거나 설정합니다.
		/// </summary>
		[Description("검색 결과 Count의 Format을 가져오거나 설정합니다.")]
		[DefaultValue("Count: {0}")]
		public string SearchCountFormat
		{
			get { return searchListBox.CountFormat; }
			set { searchListBox.CountFormat = value; }
		}

		#endregion

		#region 관리 설정 프로퍼티

		/// <summary>
		/// 관리 목록의 제목을 표시할지 여부를 가져오거나 설정합니다.
		/// </summary>
		[Description("관리 목록의 제목을 표시할지 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool ManageTitleVisible
		{
			get { return userListBox.TitleVisible; }
			set { userListBox.TitleVisible = value; }
		}

		/// <summary>
		/// 관리 목록의 제목을 가져오거나 설정합니다.
		/// </summary>
		[Description("관리 목록의 제목을 가져오거나 설정합니다.")]
		public string ManageTitle
		{
			get { return userListBox.Title; }
			set { userListBox.Title = value; }
		}

		/// <summary>
		/// 관리 목록의 개수 표시 여부를 가져오거나 설정합니다.
		/// </summary>
		[Description("관리 목록의 개수 표시 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool ManageCountVisible
		{
			get { return userListBox.CountVisible; }
			set { userListBox.CountVisible = value; }
		}

		/// <summary>
		/// 관리 목록 Count의 Format을 가져오거나 설정합니다.
		/// </summary>
		[Description("관리 목록 Count의 Format을 가져오거나 설정합니다.")]
		[DefaultValue("Count: {0}")]
		public string ManageCountFormat
		{
			get { return userListBox.CountFormat; }
			set { userListBox.CountFormat = value; }
		}

		#endregion

		#region Button

		/// <summary>
		/// 취소 버튼 활성화 여부를 가져오거나 설정합니다.
		/// </summary>
		[Description("취소 버튼 활성화 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool CancelButtonEnable
		{
			get { return btnCancel.Enabled; }
			set { btnCancel.Enabled = value; }
		}

		/// <summary>
		/// 취소 버튼의 텍스트를 가져오거나 설정합니다.
		/// </summary>
		[Description("취소 버튼의 텍스트를 가져오거나 설정합니다.")]
		public string CancelButtonText
		{
			get { return btnCancel.Text; }
			set { btnCancel.Text = value; }
		}

		/// <summary>
		/// 취소 버튼 화면 표시 여부를 가져오거나 설정합니다.
		/// </summary>
		[Description("취소 버튼 화면 표시 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool CancelButtonVisible
		{
			get { return btnCancel.Visible; }
			set { btnCancel.Visible = value; }
		}

		/// <summary>
		/// 확인 버튼 활성화 여부를 가져오거나 설정합니다.
		/// </summary>
		[Description("확인 버튼 활성화 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool OkButtonEnable
		{
			get { return btnOK.Enabled; }
			set { btnOK.Enabled = value; }
		}

		/// <summary>
		/// 확인 버튼의 텍스트를 가져오거나 설정합니다.
		/// </summary>
		[Description("확인 버튼의 텍스트를 가져오거나 설정합니다.")]
		public string OkButtonText
		{
			get { return btnOK.Text; }
			set { btnOK.Text = value; }
		}

		/// <summary>
		/// 확인 버튼 화면 표시 여부를 가져오거나 설정합니다.
		/// </summary>
		[Description("확인 버튼 화면 표시 여부를 가져오거나 설정합니다.")]
		[DefaultValue(true)]
		public bool OkButtonVisible
		{
			get { return btnOK.Visible; }
			set { btnOK.Visible = value; }
		}

		#endregion

		#region ISilverMode 멤버

		/// <summary>
		/// Backing field for SizeMode; it starts at Normal to agree with the DefaultValue
		/// attribute.
		/// </summary>
		private SizeMode _sizeMode = SizeMode.Normal;

		public event EventHandler SizeModeChanged;

		/// <summary>
		/// 현재 크기 모드를 가져오거나 설정합니다.
		/// </summary>
		[Description("현재 크기 모드를 가져오거나 설정합니다.")]
		[DefaultValue(SizeMode.Normal)]
		public SizeMode SizeMode
		{
			get { return _sizeMode; }
			set
			{
				// Assigning the current value does nothing, so there is no relayout and no
				// SizeModeChanged event.
				if(_sizeMode != value)
				{
					_sizeMode = value;
					OnSizeModeChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Silver mode selects small arrow icons, a 90-pixel minimum width for OK/Cancel instead of
		/// 75, and the silver sizes returned by UIUtils.
		/// </summary>
		internal bool IsSilver
		{
			get { return SizeMode == SizeMode.Silver; }
		}

		protected virtual void OnSizeModeChanged(EventArgs e)
		{
			// The layout is rebuilt before subscribers are notified, so their handlers already see
			// the new sizes.
			ResetControlLayout();

			if(SizeModeChanged != null)
			{
				SizeModeChanged(this, e);
			}
		}

		#endregion

		/// <summary>
		/// 생성자입니다.
		/// </summary>
		public SearchManageControl()
		{
			InitializeComponent();

			// Keeps the body at least 94 pixels tall so the arrow buttons have room. With a
			// 28-pixel button height, ResetButtonLocation computes buttonY as 47 - 39 = 8.
			pnlBody.MinimumSize = new Size(0, 94);

			pnlBody.SizeChanged += BodySizeChanged;
			btnCancel.Click += OnCancelButtonClick;
			btnOK.Click += OnOkButtonClick;

			// Runs the layout once so the initial SizeMode's fonts, icons and button sizes apply
			// before the control is shown.
			ResetControlLayout();
		}

		private void BodySizeChanged(object sender, EventArgs e)
		{
			ResetButtonLocation();
		}

		/// <summary>
		/// The control's font name and style feed every pixel font built in ResetControlLayout, so
		/// a font change requires a full relayout.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			ResetControlLayout();
		}

		private void OnCancelButtonClick(object sender, EventArgs e)
		{
			if(CancelButtonClick != null)
			{
				// Forwards the inner button as sender rather than this control.
				CancelButtonClick(sender, e);
			}
		}

		private void OnOkButtonClick(object sender, EventArgs e)
		{
			if(OkButtonClick != null)
			{
				OkButtonClick(sender, e);
			}
		}

		#region 크기조정 관련 메서드

		/// <summary>
		/// 컨트롤의 크기를 리셋한다.
		/// </summary>
		private void ResetControlLayout()
		{
			this.SuspendLayout();

			float fontSize;
			// In the designer the font size always uses Normal mode, whatever SizeMode is set to.
			if(DesignMode)
			{
				fontSize = UIUtils.GetFontSize(SizeMode.Normal);
			}
			else
			{
				fontSize = UIUtils.GetFontSize(SizeMode);
			}

			// GraphicsUnit.Pixel means fontSize is in pixels, not points; only the size changes,
			// while the name and style come from this control's Font.
			lblInfo.Appearance.Font = new Font(this.Font.Name, fontSize, this.Font.Style, GraphicsUnit.Pixel);

			IconSize icSize = IsSilver ? IconSize.Small : IconSize.Normal;

			btnAdd.Image = ResManager.GetIconImage("arrow_green_right", icSize);
			btnRemove.Image = ResManager.GetIconImage("arrow_blue_left", icSize);

			btnCancel.Font = new Font(this.Font.Name, fontSize, this.Font.Style, GraphicsUnit.Pixel);
			btnOK.Font = new Font(this.Font.Name, fontSize, this.Font.Style, GraphicsUnit.Pixel);

			// Each button is one pixel taller than the UIUtils flat-button height, and the bottom
			// panel is 5 pixels taller than the button.
			btnCancel.Height = UIUtils.GetFlatButtonHeight(IsSilver) + 1;
			btnOK.Height = UIUtils.GetFlatButtonHeight(IsSilver) + 1;

			pnlBottom.Height = btnOK.Height + 5;

			// Each button is as wide as its measured text plus 10, but never narrower than min.
			// For example, text measuring 40 gives 50, which rises to 75 in Normal mode.
			int min = IsSilver ? 90 : 75;
			using(Graphics g = this.CreateGraphics())
			{
				btnCancel.Width = Math.Max((int)g.MeasureString(btnCancel.Text, btnCancel.Font).Width + 10, min);
				btnOK.Width = Math.Max((int)g.MeasureString(btnOK.Text, btnOK.Font).Width + 10, min);

				// Cancel sits 5 pixels from the bottom panel's right edge and OK sits 10 pixels
				// left of Cancel. With a width of 470 and two 75-pixel buttons, Cancel.Left is 390
				// and OK.Left is 305.
				btnCancel.Left = pnlBottom.Width - (btnCancel.Width + 5);
				btnOK.Left = btnCancel.Left - (btnOK.Width + 10);
			}

			// Arrow-button sizes depend on IsSilver, so they are recomputed here as well as on
			// body resize.
			ResetButtonLocation();

			// Passes the mode on so both lists size their own contents the same way.
			searchListBox.SizeMode = SizeMode;
			userListBox.SizeMode = SizeMode;

			this.ResumeLayout();
		}

		/// <summary>
		/// 속성 전송 버튼을 리셋한다.
		/// </summary>
		private void ResetButtonLocation()
		{
			int buttonWidth = UIUtils.GetLFlatButtonWidth(IsSilver);
			int buttonHeight = UIUtils.GetLFlatButtonHeight(IsSilver);

			// Buttons are centered horizontally in the whole control. The add button's bottom edge
			// ends 11 pixels above the body's vertical middle, and the remove button starts 11
			// pixels below it. For a body height of 244 with 28-pixel buttons: buttonY = 122 - 39
			// = 83 and the remove button's Y = 83 + 50 = 133.
			int buttonX = (Width - buttonWidth) / 2;
			int buttonY = (pnlBody.Height / 2) - (buttonHeight + 11);

			btnAdd.Location = new Point(buttonX, buttonY);
			btnAdd.Size = new Size(buttonWidth, buttonHeight);

			btnRemove.Location = new Point(buttonX, buttonY + buttonHeight + 22);
			btnRemove.Size = new Size(buttonWidth, buttonHeight);

			//리스트 컨트롤 강제 리사이즈
			int listWidth = (Width - (buttonWidth + (6 * 2) + pnlBody.Padding.Horizontal)) / 2;

			// The lists are docked left and right, so only their width is set. listWidth = (Width
			// - (buttonWidth + 12 + horizontal padding)) / 2. For example, (470 - (28 + 12 + 10))
			// / 2 = 210, which matches the designer size and leaves 6 pixels on each side of the
			// arrow buttons.
			searchListBox.Width = listWidth;
			userListBox.Width = listWidth;
		}

		#endregion

		#region 구성 요소 디자이너

		/// <summary>
		/// Disposed in Dispose when it is not null; InitializeComponent never assigns it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel pnlBody;
		private Dorverix.Windows.Forms.SkinButton btnRemove;
		private Dorverix.Windows.Forms.SkinButton btnAdd;
		private Dorverix.CafeMessenger.Controls.CustomUserListBox userListBox;
		private Dorverix.CafeMessenger.Controls.SearchListBox searchListBox;
		private System.Windows.Forms.Panel pnlBottom;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.LabelControl lblInfo;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the child tree. Docked controls added later are laid out first, so lblInfo takes
		/// the top, pnlBottom the bottom, and pnlBody fills what remains. Inside the body,
		/// searchListBox docks left and userListBox docks right, with the arrow buttons placed by
		/// coordinates in between.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlBody = new System.Windows.Forms.Panel();
			this.btnRemove = new Dorverix.Windows.Forms.SkinButton();
			this.btnAdd = new Dorverix.Windows.Forms.SkinButton();
			this.userListBox = new Dorverix.CafeMessenger.Controls.CustomUserListBox();
			this.searchListBox = new Dorverix.CafeMessenger.Controls.SearchListBox();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.lblInfo = new DevExpress.XtraEditors.LabelControl();
			this.pnlBody.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlBody
			// 
			this.pnlBody.Controls.Add(this.btnRemove);
			this.pnlBody.Controls.Add(this.btnAdd);
			this.pnlBody.Controls.Add(this.userListBox);
			this.pnlBody.Controls.Add(this.searchListBox);
			this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlBody.Location = new System.Drawing.Point(0, 28);
			this.pnlBody.Name = "pnlBody";
			this.pnlBody.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
			this.pnlBody.Size = new System.Drawing.Size(470, 244);
			this.pnlBody.TabIndex = 1;
			// 
			// btnRemove
			// 
			this.btnRemove.Border = new Dorverix.Windows.Forms.Skin.SkinBorder(new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FFF4F7FC", 1));
			this.btnRemove.BorderRound = new Dorverix.Windows.Forms.Skin.SkinBorderRound(new Dorverix.Windows.Forms.Skin.BorderRound(0, 0.4F, 1F), new Dorverix.Windows.Forms.Skin.BorderRound(0, 0.4F, 1F));
			this.btnRemove.ButtonStyle = Dorverix.Windows.Forms.SkinButtonStyle.Flat;
			this.btnRemove.CustomBackgroundImage = null;
			this.btnRemove.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnRemove.FaceImage = null;
			this.btnRemove.Image = null;
			this.btnRemove.Location = new System.Drawing.Point(221, 130);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(28, 28);
			this.btnRemove.TabIndex = 3;
			// 
			// btnAdd
			// 
			this.btnAdd.Border = new Dorverix.Windows.Forms.Skin.SkinBorder(new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FFF4F7FC", 1));
			this.btnAdd.BorderRound = new Dorverix.Windows.Forms.Skin.SkinBorderRound(new Dorverix.Windows.Forms.Skin.BorderRound(0, 0.4F, 1F), new Dorverix.Windows.Forms.Skin.BorderRound(0, 0.4F, 1F));
			this.btnAdd.ButtonStyle = Dorverix.Windows.Forms.SkinButtonStyle.Flat;
			this.btnAdd.CustomBackgroundImage = null;
			this.btnAdd.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnAdd.FaceImage = null;
			this.btnAdd.Image = null;
			this.btnAdd.Location = new System.Drawing.Point(221, 80);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(28, 28);
			this.btnAdd.TabIndex = 2;
			// 
			// userListBox
			// 
			this.userListBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.userListBox.Location = new System.Drawing.Point(255, 0);
			this.userListBox.Name = "userListBox";
			this.userListBox.Size = new System.Drawing.Size(210, 239);
			this.userListBox.TabIndex = 1;
			// 
			// searchListBox
			// 
			this.searchListBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.searchListBox.Location = new System.Drawing.Point(5, 0);
			this.searchListBox.Name = "searchListBox";
			this.searchListBox.Size = new System.Drawing.Size(210, 239);
			this.searchListBox.TabIndex = 0;
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.btnOK);
			this.pnlBottom.Controls.Add(this.btnCancel);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 272);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(470, 28);
			this.pnlBottom.TabIndex = 2;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(309, 2);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(390, 2);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			// 
			// lblInfo
			// 
			this.lblInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblInfo.Location = new System.Drawing.Point(0, 0);
			this.lblInfo.MinimumSize = new System.Drawing.Size(0, 28);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Padding = new System.Windows.Forms.Padding(5);
			this.lblInfo.Size = new System.Drawing.Size(470, 28);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "Info";
			// 
			// SearchManageControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.pnlBody);
			this.Controls.Add(this.pnlBottom);
			this.Controls.Add(this.lblInfo);
			this.MaximumSize = new System.Drawing.Size(470, 0);
			this.MinimumSize = new System.Drawing.Size(470, 300);
			this.Name = "SearchManageControl";
			this.Size = new System.Drawing.Size(470, 300);
			this.pnlBody.ResumeLayout(false);
			this.pnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
