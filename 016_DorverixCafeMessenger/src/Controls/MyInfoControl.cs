/*
 * A WinForms panel for the signed-in user. It shows the user's picture, a "Name(Status)" line with
 * a clickable status icon and the personal notice, and two rows of buttons: a top row of menu
 * buttons and a bottom row of link and counter buttons. It also keeps a bookmark context menu and
 * the tray icon in step with the user's state. The constructor wires the buttons and subscribes to
 * the static login, logout and load-completed events. When the system load completes, it
 * subscribes to status, detail-info, count and bookmark events, and the control's Disposed handler
 * removes those again. Handlers that may be raised off the UI thread re-enter themselves through
 * Invoke before they touch any control.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.Handler;
using Dorverix.CafeMessenger.Manager;

namespace Dorverix.CafeMessenger.Controls {
	/// <summary>
	/// 내정보 컨테이너 사용자 컨트롤입니다. <br />
	/// </summary>
	internal sealed partial class MyInfoControl : UserControl, ISupportPicture {
		#region Private Constants
		private const int DefaultMaximumWidth = 3000;
		/// <summary>
		/// DefaultMinimumSize uses this width and DefaultMinimumHeight; DefaultSize uses only the
		/// height.
		/// </summary>
		private const int DefaultMinimumWidth = 200;
		private const int DefaultMinimumHeight = 60;
		private const int NormalButtonWidth = 20;
		private const int SilverButtonWidth = 28;
		private const string MissCallAction = "ubox_miss_call";
		private const string MissMsgAction = "ubox_miss_msg";
		private const string MissNtcAction = "ubox_miss_ntc";
		#endregion

		#region Constructor
		public MyInfoControl() {
			InitializeComponent();
			// Layout is suspended after InitializeComponent, so the size and mode changes below
			// are laid out once, when ResumeLayout(false) runs further down.
			SuspendLayout();
			btnMissedCall.Visible = false;
			//
			// Set Sizes
			//
			pnl_padding.Visible = !UIUtils.IsSilverMode;
			picUser.Image = Localizer.Active.GetImage("photo_none");
			pnlBottomMenu.Height = UIUtils.GetTopPanelHeight();
			// In silver mode the picture is enlarged to 58x58. SetPicture later scales downloaded
			// pictures to whatever this size is.
			picUser.Size = UIUtils.IsSilverMode ? new Size(58, 58) : new Size(50, 50);

			imgBtnUserAdd.IsSilverMode = UIUtils.IsSilverMode;
			imgBtnUserAdd.Click += UserAdd_Click;

			imgBtnUnifiedBox.IsSilverMode = UIUtils.IsSilverMode;
			imgBtnUnifiedBox.Click += UnifiedBox_Click;

			imgBtnSetting.IsSilverMode = UIUtils.IsSilverMode;
			imgBtnSetting.Click += Setting_Click;

			imgBtnMainMenu.IsSilverMode = UIUtils.IsSilverMode;
			imgBtnMainMenu.Click += MainMenu_Click;

			imgBtnBookMark.IsSilverMode = UIUtils.IsSilverMode;
			imgBtnBookMark.Click += BookMark_Click;

			btnDeptManager.IsSilverMode = UIUtils.IsSilverMode;
			btnSendFax.IsSilverMode = UIUtils.IsSilverMode;
			btnReceiveFax.IsSilverMode = UIUtils.IsSilverMode;
			btnRemote.IsSilverMode = UIUtils.IsSilverMode;

			// All four link buttons share one handler. It reads each button's Designer Tag string
			// (for example "dept_manager") as the action name.
			btnDeptManager.Click += LinkMenu_Clicked;
			btnSendFax.Click += LinkMenu_Clicked;
			btnReceiveFax.Click += LinkMenu_Clicked;
			btnRemote.Click += LinkMenu_Clicked;

			btnMissedCall.IsSilverMode = UIUtils.IsSilverMode;
			btnMissedCall.ToolTipText = Localizer.Active.GetString("Sid.Frm_UBox_MissedCall_Cap");
			btnMissedCall.Click += imgBtnMissCall_Click;

			btnMissedMessage.IsSilverMode = UIUtils.IsSilverMode;
			btnMissedMessage.ToolTipText = Localizer.Active.GetString("Sid.Frm_UBox_RecvMsg_Cap");
			btnMissedMessage.Click += imgBtnMissMsg_Click;

			LoadSettingMenu();
			LoadStatus();
			LoadBookMark();
			ResumeLayout(false);
			popupStatus.BeforePopup += MessengerActionHandler.Status_BeforePopup;

			SystemLoader.LoadCompleted += SystemLoadCompleted;
			DataManager.LoginSuccess += LoginSuccess;
			DataManager.Logouted += Logout;

			MyInfo info = MyInfo.Instance;
			// The notice can change on any thread. The repaint is marshalled only while a window
			// handle exists and the control is not disposed, because Invoke throws without a
			// handle.
			info.PersonalNotiChanged += (snd, ev) => {
				if (this.IsHandleCreated && !this.IsDisposed) {
					this.Invoke((MethodInvoker)delegate {
						pnl_Noti.Invalidate();
					});
				}
			};

			// pnl_MyInfo_Paint uses this format only to measure the name/status text. Its near
			// alignment must match how the text is drawn, or the status icon would not sit right
			// after the text.
			MyInfoStringFormat = new StringFormat() {
				Alignment = StringAlignment.Near,
				LineAlignment = StringAlignment.Near,
				Trimming = StringTrimming.EllipsisCharacter
			};

			pnl_MyInfo.Paint += new PaintEventHandler(pnl_MyInfo_Paint);
			pnl_MyInfo.MouseClick += new MouseEventHandler(pnl_MyInfo_MouseClick);
			pnl_Noti.Paint += new PaintEventHandler(pnl_Noti_Paint);
			pnl_Noti.MouseClick += new MouseEventHandler(pnl_Noti_MouseClick);

			// Disposal undoes only the subscriptions made in SystemLoadCompleted.
			Disposed += MyInfoControl_Disposed;
		}

		#endregion

		#region MyInfo
		#region Override

		/// <summary>
		/// Seeds the bottom buttons' text from the count store. The key is the control name with
		/// "btn" removed and lowercased, so btnMissedCall looks up "missedcall". Buttons with no
		/// stored count keep their Designer text. Later changes arrive through NotifyCountChanged.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			string buttonName = string.Empty;
			foreach (Control c in this.pnlBottomMenu.Controls) {
				if (c is ImageTextButton) {
					buttonName = c.Name.Replace("btn", "").ToLower();
					if (DataManager.CountInfoManager.ContainsKey(buttonName)) {
						c.Text = DataManager.CountInfoManager.GetCount(buttonName).ToString();
					}
				}
			}
		}
		#endregion

		#region ~Method

		private void MyInfoControl_Disposed(object sender, EventArgs e) {
			RemoveEvent();
		}

		private void LoadStatus() {
			MenuUtils.CreateStatusItems(barManager, null, popupStatus.ItemLinks, MessengerActionHandler.StatusSelected);
		}
		/// <summary>
		/// These subscriptions are made only once loading has completed. RemoveEvent mirrors them
		/// one for one.
		/// </summary>
		private void SystemLoadCompleted(object sender, EventArgs e) {
			MyInfo.Instance.PhoneStatusChanged += InternalStatusChanged;
			MyInfo.Instance.StatusChanged += InternalStatusChanged;
			SystemLoader.CafeCommand.GetUserDetailInfoCompleted += MyDetailInfoCompleted;

			DataManager.CountInfoManager.CountChanged += NotifyCountChanged;
			DataManager.BookMarkListChanged += DataManager_BookMarkListChanged;
		}

		private void RemoveEvent() {
			MyInfo.Instance.PhoneStatusChanged -= InternalStatusChanged;
			MyInfo.Instance.StatusChanged -= InternalStatusChanged;
			SystemLoader.CafeCommand.GetUserDetailInfoCompleted -= MyDetailInfoCompleted;
			DataManager.CountInfoManager.CountChanged -= NotifyCountChanged;
			DataManager.BookMarkListChanged -= DataManager_BookMarkListChanged;
		}

		/// <summary>
		/// Runs on the UI thread: it first marshals itself with Invoke. It refreshes the tray icon,
		/// asks for the user's picture with this control as the receiver, and requests the bookmark
		/// list, whose change event rebuilds the bookmark menu. The department-manager button is
		/// shown only when the user holds group-manager rights.
		/// </summary>
		private void LoginSuccess(object sender, LoginEventArgs e) {
			if (this.InvokeRequired) {
				this.Invoke(new EventHandler<LoginEventArgs>(LoginSuccess), sender, e);
				return;
			}

			SetNotificationIcon();
			PictureManager.RequestPicture(this, MyInfo.Instance.ID, MyInfo.Instance.PictureInfo);
			SystemLoader.CafeCommand.GetMyBookMarkList(this);

			this.btnDeptManager.Visible = MyInfo.Instance.Auth.GroupManager;

			PowerHandler.PowerCheck(this.popupMenu.ItemLinks, false);
		}
		/// <summary>
		/// My details come again after I upload a new picture (PictureManager asks for them): MyInfo
		/// takes the new picture and my panel shows it, as at login.
		/// </summary>
		private void MyDetailInfoCompleted(object sender, Dorverix.CafeMessenger.Data.UserInfoEventArgs e) {
			// Returns when there is no info, when the info belongs to another user, or when the
			// picture is unchanged. This keeps the same picture from being requested again on
			// every detail reply.
			if (e.Info == null || !MyInfo.ItisMe(e.Info.ID) || e.Info.Picture == MyInfo.Instance.Picture)
				return;
			MyInfo.Instance.Picture = e.Info.Picture;
			PictureManager.RequestPicture(this, MyInfo.Instance.ID, MyInfo.Instance.PictureInfo);
		}
		/// <summary>
		/// Clears the picture back to the placeholder image and recomputes the tray icon for the
		/// logged-out status.
		/// </summary>
		private void Logout(object sender, EventArgs e) {
			if (this.InvokeRequired) {
				this.Invoke(new EventHandler(Logout), sender, e);
				return;
			}

			SetNotificationIcon();
			PicUser.Image = Localizer.Active.GetImage("photo_none");
		}

		/// <summary>
		/// Matches without regard to case against "btn" plus the name, so "MissedCall" finds
		/// btnMissedCall. Returns null when no button in the bottom panel matches.
		/// </summary>
		private ImageTextButton GetLinkButton(string name) {
			foreach (Control c in this.pnlBottomMenu.Controls) {
				if ((c is ImageTextButton) && c.Name.ToLower() == "btn" + name.ToLower()) {
					return (ImageTextButton)c;
				}
			}

			return null;
		}

		/// <summary>
		/// A count for a name with no matching button is logged and dropped. Otherwise the button's
		/// text becomes the new count.
		/// </summary>
		private void NotifyCountChanged(object sender, CountChangeEventArgs e) {
			if (this.InvokeRequired) {
				this.Invoke(new EventHandler<CountChangeEventArgs>(NotifyCountChanged), sender, e);
				return;
			}

			ImageTextButton button = GetLinkButton(e.Name);
			if (button == null) {
				LogUtil.WARN("[MyInfoContol.NotifyuCountChanged] Button Control Not Found!! Name:{0}", e.Name);
				return;
			}
			button.Text = e.Count.ToString();
		}

		/// <summary>
		/// Returns a copy of the source with the "noti_new" icon drawn over its bottom-right
		/// corner. For a 22x25 source and a 10x10 icon, the icon lands at (12,15). If the icon
		/// cannot be loaded, the plain copy is returned. The caller owns the returned bitmap.
		/// </summary>
		private Image CreateNewImage(Image source) {
			Bitmap newImage = new Bitmap(source);
			Bitmap newImageIcon = ResManager.GetIconImage("noti_new", UIUtils.IsSilverMode ? IconSize.Silver : IconSize.Normal);
			Graphics g = Graphics.FromImage(newImage);

			if (newImageIcon == null) {
				return newImage;
			}

			Int32 width = newImageIcon.Width;
			Int32 height = newImageIcon.Height;

			g.DrawImage(newImageIcon, new Rectangle(source.Width - width, source.Height - height, width, height), 0, 0, width, height, GraphicsUnit.Pixel);

			g.Dispose();
			return newImage;
		}

		/// <summary>
		/// The Tag is read through reflection, so any sender type with a Tag property works.
		/// Nothing happens unless that Tag is a UxBarItem with a non-empty Action.
		/// </summary>
		private void TopLinkClick(object sender, EventArgs e) {
			System.Reflection.PropertyInfo p = sender.GetType().GetProperty("Tag");
			if (p == null) {
				return;
			}

			UxBarItem action = p.GetValue(sender, null) as UxBarItem;
			if (action == null) {
				return;
			}

			if (string.IsNullOrEmpty(action.Action)) {
				return;
			}

			ActionEventArgs args = new ActionEventArgs(this.FindForm(), sender, action);
			ActionManager.ActionProc(sender, args);
		}

		/// <summary>
		/// The Tag string is passed as the action, with this control as the source. An empty Tag
		/// does nothing.
		/// </summary>
		private void LinkMenu_Clicked(object sender, EventArgs e) {
			ImageTextButton button = sender as ImageTextButton;
			String action = button.Tag.ToString();
			if (button == null || string.IsNullOrEmpty(action)) {
				return;
			}

			ActionEventArgs args = new ActionEventArgs(this.FindForm(), this, action);
			ActionManager.ActionProc(sender, args);
		}

		/// <summary>
		/// A status or phone-status change repaints the name/status line, which redraws the status
		/// icon, and updates the tray icon.
		/// </summary>
		private void InternalStatusChanged(object sender, EventArgs e) {
			this.pnl_MyInfo.Invalidate();
			SetNotificationIcon();
		}

		/// <summary>
		/// Until a tray icon is bound here, SetNotificationIcon only logs and returns.
		/// </summary>
		internal void NotifyIconBind(NotifyIcon notify) {
			notifyIcon = notify;
			SetNotificationIcon();
		}


		/// <summary>
		/// Re-enters itself on the UI thread. Online and Logout use the parent form's icon. Any
		/// other status uses an icon built from the status and phone-status code names, and falls
		/// back to the form icon when none can be built. The tray icon is made visible on every
		/// call.
		/// </summary>
		private void SetNotificationIcon() {
			if (this.InvokeRequired) {
				this.Invoke((MethodInvoker)delegate {
					SetNotificationIcon();
				});
				return;
			}
			if (notifyIcon == null) {
				LogUtil.DLog.INFO("[MyInfoControl.SetNotificationIcon] NotifyIcon Is Null!!");
				return;
			}

			LogUtil.DLog.INFO("[MyInfoControl.SetNotificationIcon] Status : {0} ", MyInfo.Instance.Status);
			LogUtil.DLog.INFO("[MyInfoControl.SetNotificationIcon] PhoneStatus : {0} ", MyInfo.Instance.PhoneStatus);

			notifyIcon.Visible = true;
			if (MyInfo.Instance.Status == StatusType.OnLine || MyInfo.Instance.Status == StatusType.Logout) {
				notifyIcon.Icon = this.ParentForm.Icon;
				return;
			}

			Icon icon = ImagePaint.GetStatusIcon(ClientUtils.GetStatusInfo(MyInfo.Instance.Status).CodeName, ClientUtils.GetPhoneStatusInfo(MyInfo.Instance.PhoneStatus).CodeName);
			if (icon != null) {
				notifyIcon.Icon = icon;
			}
			else {
				notifyIcon.Icon = this.ParentForm.Icon;
			}
		}


		#region ~Events

		/// <summary>
		/// If a form with the same Name is already open, that form is focused and the new instance
		/// is not shown.
		/// </summary>
		private void UserAdd_Click(object sender, EventArgs e) {
			frmUserJoinSearch _frm = new frmUserJoinSearch();
			checkFormDuplication(_frm);
		}

		/// <summary>
		/// Opens the unified box with an empty argument. The missed-call and missed-message buttons
		/// use the same action and pass "missedCall" or "recvMsg" instead.
		/// </summary>
		private void UnifiedBox_Click(object sender, EventArgs e) {
			UxBarItem item = new UxBarItem("control", String.Empty, "unifiedbox");
			ActionEventArgs args = new ActionEventArgs(this, this, item, "");
			ActionManager.ActionProc(this, args);
		}

		private void Setting_Click(object sender, EventArgs e) {
			frmEnvironment _frm = new frmEnvironment();
			checkFormDuplication(_frm);
		}
		#endregion
		#endregion
		#endregion

		#region MainMenu
		#region ~Methods
		private void LoadSettingMenu() {
			MenuUtils menu = new MenuUtils();
			// Builds the main popup menu from the "Sid.Mnu_Main" definition. Every item click is
			// routed to BarItemClick.
			MenuUtils.CreatePopupMenu(barManager, this.popupMenu.ItemLinks, "Sid.Mnu_Main", BarItemClick);
		}

		/// <summary>
		/// Item tags are either a UxBarItem, which is an action, or a StatusInfo. Choosing the
		/// online status toggles the UI size between Normal and Silver. Any other status, or an
		/// action item with an empty Action, does nothing here.
		/// </summary>
		private void BarItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			UxBarItem item = e.Item.Tag as UxBarItem;

			// 상태
			if (item == null) {
				StatusInfo info = e.Item.Tag as StatusInfo;
				if (info != null && info.Code == StatusType.OnLine) {
					UIUtils.SizeMode = UIUtils.IsSilverMode ? SizeMode.Normal : SizeMode.Silver;
				}

				return;
			}

			// 기능 메뉴
			if (string.IsNullOrEmpty(item.Action)) {
				return;
			}

			ActionEventArgs args = new ActionEventArgs(this, e.Item, item);

			ActionManager.ActionProc(sender, args);
		}

		private void MainMenu_Click(object sender, EventArgs e) {
			popupMenu.ShowPopup(Cursor.Position);
		}

		private void BookMark_Click(object sender, EventArgs e) {
			BookMarkList.Show(Cursor.Position);
		}

		#endregion
		#endregion

		#region BookMark
		/// <summary>
		/// Holds the open bookmark-settings dialog. The FormClosed handler clears it, so the next
		/// menu click creates a fresh dialog.
		/// </summary>
		private frmBookMarkSetting _frmBookMark;

		#region Properties
		public int ManagerIndex {
			// The position just after the manager separator. With the Designer items (setting item
			// 0, manager separator 1, user separator 2), this starts at 2 and UserIndex starts at
			// 3.
			get { return BookMarkList.Items.IndexOf(this.Separator_Manager) + 1; }
		}
		public int UserIndex {
			get { return BookMarkList.Items.IndexOf(this.Separator_User) + 1; }
		}
		#endregion
		#region Methods
		private void LoadBookMark() {
			MenuItem_Setting.Font = UIUtils.GetFontClone();
			MenuItem_Setting.Click += OnClicked_MenuItem_Setting;
		}
		/// <summary>
		/// Opens the dialog modally against the parent form. If an instance is still referenced, it
		/// is shown again instead.
		/// </summary>
		private void OnClicked_MenuItem_Setting(object sender, EventArgs e) {
			if (_frmBookMark != null) {
				_frmBookMark.Show();
				return;
			}

			_frmBookMark = new frmBookMarkSetting();
			_frmBookMark.FormClosed += (object sen, FormClosedEventArgs ev) => {
				_frmBookMark = null;
			};
			_frmBookMark.ShowDialog(this.ParentForm);
		}

		/// <summary>
		/// Rebuilds the bookmark menu from MyInfo's lists. The clear and add steps each marshal to
		/// the UI thread on their own.
		/// </summary>
		private void DataManager_BookMarkListChanged(object sender, BookMarkListEventArgs e) {
			ClearContextMenu();
			AddBookMarkContextMenu();
		}
		private void ClearContextMenu() {
			if (this.InvokeRequired) {
				this.Invoke(new MethodInvoker(ClearContextMenu));
				return;
			}

			// Items are collected first and removed afterwards, because removing them while
			// enumerating Items would break the enumeration. The setting item and the two
			// separators are always kept.
			System.Collections.Generic.List<ToolStripItem> removeTargetList = new System.Collections.Generic.List<ToolStripItem>();
			foreach (ToolStripItem item in BookMarkList.Items) {
				if (item != Separator_Manager && item != Separator_User && item != MenuItem_Setting) {
					removeTargetList.Add(item);
				}
			}
			foreach (ToolStripItem item in removeTargetList) {
				BookMarkList.Items.Remove(item);
			}
		}
		private void AddBookMarkContextMenu() {
			if (this.InvokeRequired) {
				this.Invoke(new MethodInvoker(AddBookMarkContextMenu));
				return;
			}
			try {
				#region 매니저 추가
				// Each bookmark is inserted at its section's base index plus info.Index. UserIndex
				// is recomputed on every insert, so user items stay after the user separator. With
				// two manager items of Index 0 and 1, they take positions 2 and 3, the user
				// separator moves to 4, and UserIndex becomes 5.
				foreach (BookMarkInfo info in MyInfo.Instance.ManagerBookMarkList) {
					ToolStripMenuItem menuItem = CreateToolStripMenuItem(info);
					BookMarkList.Items.Insert(ManagerIndex + info.Index, menuItem);

					if (info.List != null && info.List.Count != 0) {
						SubMenuItemAdd(menuItem, info.List);
					}
				}
				#endregion
				#region 유저 추가
				foreach (BookMarkInfo info in MyInfo.Instance.UserBookMarkList) {
					ToolStripMenuItem menuItem = CreateToolStripMenuItem(info);
					BookMarkList.Items.Insert(UserIndex + info.Index, menuItem);

					if (info.List != null && info.List.Count != 0) {
						SubMenuItemAdd(menuItem, info.List);
					}
				}
				#endregion
			}
			catch (Exception ex) {
				// An Index past the end of the menu throws ArgumentOutOfRangeException. It is
				// logged here, and the bookmarks not yet inserted stay missing until the next
				// rebuild.
				LogUtil.DLog.ERROR("[MyInfoControl_BookMark.AddBookMarkContextMenu] {0}", ex.Message);
			}
		}
		private ToolStripMenuItem CreateToolStripMenuItem(BookMarkInfo info) {
			ToolStripMenuItem newToolStripMenuItem = new ToolStripMenuItem();
			newToolStripMenuItem.Tag = info;
			newToolStripMenuItem.Text = info.Name;
			newToolStripMenuItem.Font = UIUtils.GetFontClone();

			// Project bookmarks get a folder image and no click handler, so they only hold
			// sub-items. Every other bookmark shows its favicon and opens its URL when clicked.
			if (info.Type == BookMarkType.Project) {
				newToolStripMenuItem.Image = Localizer.Active.GetImage("img_grp_close_16");
			}
			else {
				newToolStripMenuItem.Image = info.FavIcon;
				newToolStripMenuItem.Click += BookMarkItemClicked;
			}
			return newToolStripMenuItem;
		}

		/// <summary>
		/// Recurses through nested bookmark lists, inserting each child at its own Index within the
		/// parent's drop-down. Exceptions are rethrown to AddBookMarkContextMenu's catch.
		/// </summary>
		private void SubMenuItemAdd(ToolStripMenuItem menuItem, System.Collections.Generic.List<BookMarkInfo> BookMarkList) {
			try {
				foreach (BookMarkInfo info in BookMarkList) {
					ToolStripMenuItem child = CreateToolStripMenuItem(info);
					menuItem.DropDownItems.Insert(info.Index, child);

					if (info.List != null && info.List.Count != 0) {
						SubMenuItemAdd(child, info.List);
					}
				}
			}
			catch (Exception) {
				throw;
			}
		}
		private void BookMarkItemClicked(object sender, EventArgs e) {
			try {
				ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
				BookMarkInfo info = (BookMarkInfo)menuItem.Tag;
				// Hands the URL to the shell, which opens it with the default handler. A failure
				// is logged and does not propagate.
				System.Diagnostics.Process.Start(info.URL);
			}
			catch (Exception bmEx) {
				LogUtil.DLog.ERROR("[MyInfoControl_BookMark.BookMarkItemClicked] {0}", bmEx.Message);
			}
		}
		#endregion
		#endregion

		#region Overrides 

		protected override Size DefaultSize {
			get { return new Size(250, DefaultMinimumHeight); }
		}

		protected override Size DefaultMinimumSize {
			get { return new Size(DefaultMinimumWidth, DefaultMinimumHeight); }
		}

		#endregion

		#region Updates
		public Color SkinColor {
			// Setting this also changes the fill of the two painted panels, since their paint
			// handlers clear with BackColor.
			set { this.BackColor = value; }
		}
		public Color HighlightColor {
			set { pnlBottomMenu.BackColor = value; }
		}
		#endregion

		#region UserPicture
		public PictureBox PicUser {
			get { return this.picUser; }
		}
		#endregion

		#region old source
		#region ISupportPicture 멤버

		/// <summary>
		/// The picture is scaled to picUser's current size, 50 or 58 square depending on the mode.
		/// A path that does not exist leaves the current image in place.
		/// </summary>
		public void SetPicture(string userId, string filePath) {
			if (File.Exists(filePath)) {
				Bitmap originPic;
				Bitmap pic = ImagePaint.GetDorverixPicture(filePath, picUser.Width, picUser.Height, Color.White, false, out originPic);

				picUser.Image = pic;
			}
		}
		#endregion
		#endregion

		#region MyInfoControlPainting
		/// <summary>
		/// The two hand-painted child panels are invalidated so that they redraw whenever the
		/// control repaints.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			pnl_MyInfo.Invalidate();
			pnl_Noti.Invalidate();
		}

		//상태 아이콘 위치.
		Rectangle _statusBound;

		/// <summary>
		/// Draws "Name(StatusText)" in bold at (0,5), then measures it, limited to the panel width.
		/// The status icon is placed right after the text. For a measured width of 96.4, the icon's
		/// box starts at x=96, y=5. That box is saved in _statusBound for the click test.
		/// </summary>
		void pnl_MyInfo_Paint(object sender, PaintEventArgs e) {
			try {
				e.Graphics.Clear(this.BackColor);
			}
			catch (Exception ex) {
				LogUtil.DLog.ERROR("[MyInfoControl.pnl_MyInfo_Paint] Ex:{0}", ex);
			}

			#region Text
			//이름 + 상태
			String nameAndStatus = String.Format("{0}({1})", MyInfo.Instance.Name, ClientUtils.GetStatusInfo(MyInfo.Instance.Status).Text);

			Font nameAndStatusFont = new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Bold);
			e.Graphics.DrawString(nameAndStatus, nameAndStatusFont, new SolidBrush(this.ForeColor), 0, 5);

			//이름,상태 메쎄지 길이.
			SizeF nameAndStatusTextWidth = e.Graphics.MeasureString(nameAndStatus, nameAndStatusFont, pnl_MyInfo.Width, MyInfoStringFormat);

			_statusBound = e.ClipRectangle;
			_statusBound.X = (int)nameAndStatusTextWidth.Width;
			_statusBound.Y = 5;
			_statusBound.Width = UIUtils.StatusIconWidth;
			_statusBound.Height = UIUtils.GetIconSize();

			ImagePaint.DrawStatusImage(e.Graphics, _statusBound, MyInfo.Instance.Status, MyInfo.Instance.PhoneStatus);

			#endregion
		}

		private StringFormat MyInfoStringFormat;
		void pnl_MyInfo_MouseClick(object sender, MouseEventArgs e) {
			// Only clicks inside the status icon's last painted box open the status popup. Before
			// the first paint the box is empty, so clicks do nothing.
			if (_statusBound.Contains(e.Location)) {
				popupStatus.ShowPopup(Cursor.Position);
			}
		}

		//개인 공지사항
		void pnl_Noti_Paint(object sender, PaintEventArgs e) {
			// With an empty notice, the panel is only cleared.
			e.Graphics.Clear(this.BackColor);
			if (!String.IsNullOrEmpty(MyInfo.Instance.Noti)) {
				Dorverix.Windows.Forms.ControlPaint.DrawEmoticonText(this, e.Graphics, pnl_Noti.ClientRectangle, this.Font, this.ForeColor, Color.White, MyInfo.Instance.Noti);
			}
		}
		/// <summary>
		/// A click anywhere on the notice panel opens the personal-notification view.
		/// </summary>
		void pnl_Noti_MouseClick(object sender, MouseEventArgs e) {
			MessengerActionHandler.CallShowPersonalNotification(this.FindForm());
		}
		#endregion

		#region 부재중 이벤트 박스
		private void imgBtnMissCall_Click(object sender, EventArgs e) {
			UxBarItem item = new UxBarItem("control", String.Empty, "unifiedbox");
			ActionEventArgs args = new ActionEventArgs(this, this, item, "missedCall");
			ActionManager.ActionProc(this, args);
		}

		private void imgBtnMissMsg_Click(object sender, EventArgs e) {
			UxBarItem item = new UxBarItem("control", String.Empty, "unifiedbox");
			ActionEventArgs args = new ActionEventArgs(this, this, item, "recvMsg");
			ActionManager.ActionProc(this, args);
		}
		#endregion

		/// <summary>
		/// Forms are matched by Name only. The first open match gets focus, and the form passed in
		/// is never shown.
		/// </summary>
		private void checkFormDuplication(Form _frm) {
			foreach (Form frm in Application.OpenForms) {
				if (frm.Name == _frm.Name) {
					frm.Focus();
					return;
				}
			}

			_frm.Show();
		}
	}
}
