/*
 * Shows one user's details in a fixed-size window: labelled info rows built at run time, a memo
 * the user can save or delete, a read-only personal notice with emoticons, and a picture that can
 * be opened larger. A window made from a user id and type starts with no UserInfo; StartDataBind
 * asks the shared Command for the details, and the reply is bound once its Tag matches this
 * window. A window made from a DataRow or UserInfo binds straight away. The picture is requested
 * when the handle is created if details are already known, otherwise when they arrive. Command
 * events are subscribed in the constructor and removed in Dispose.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Windows.Forms;
using static Dorverix.Windows.Forms.SkinUtil;
using Microsoft.CSharp;

namespace Dorverix.CafeMessenger {
	internal partial class frmUserDetailInfoDragAble : UxForm, ISupportPicture {
		/// <summary>
		/// Reads _info, so for a window built from an id it is only usable once the detail reply
		/// has been bound.
		/// </summary>
		public string OriginUserId {
			get { return _info.OriginUserId; }
		}
		/// <summary>
		/// Stored in each icon panel's Tag and read back by ActionStart; Text and Business rows get
		/// no icon and no double-click action.
		/// </summary>
		private enum ItemType {Text, Phone, Email, Business }
		private Dorverix.CafeMessenger.Data.Info.UserInfo _info;
		private string _userId;
		private Dorverix.CafeMessenger.Data.UserType _userType;

		/// <summary>
		/// One static command object is shared by all windows, so every event raised on it reaches
		/// every open instance, and the handlers below filter by Tag or sender.
		/// </summary>
		private static Dorverix.CafeMessenger.Commands.CafeCommand Command { get { return SystemLoader.CafeCommand; } }

		private Color m_foreColor;
		private Font _memoSaveStatusFont;
		/// <summary>
		/// Full-size source image returned by GetDorverixPicture; the zoom window prefers it over
		/// the 100x120 thumbnail.
		/// </summary>
		private Bitmap _srcImage;
		private string _userName;
		public string UserName {
			get { return _userName; }
			// Also retitles the window, as the name followed by the localized information suffix.
			set {
				_userName = value;
				Text = value + GetStr("Sid.Frm_Txt_Information");
			}
		}

		/// <summary>
		/// Phone icons and calls need both the outbound-call permission and an active phone for the
		/// signed-in user.
		/// </summary>
		internal bool IsPhoneActive {
			get { return Dorverix.CafeMessenger.Data.Info.MyInfo.Instance.Auth.CallOutbound && Dorverix.CafeMessenger.Data.Info.MyInfo.Instance.IsPhoneActive; }
		}

		public override Color SkinColor {
			set {
				base.SkinColor = value;
				this.lblInfo.BackColor = value;
			}
		}

		private Color _hotLineColor = Color.Lavender;
		private Color _basicColor = Color.FromArgb(235, 236, 239);

		public override Color HighlightColor {
			set {
				base.HighlightColor = value;
				pnlInfoName.ForeColor = value;
			}
		}

		/// <summary>
		/// Passed through to GetDorverixPicture to choose how the picture is scaled into the
		/// thumbnail.
		/// </summary>
		private bool UsePictureMaxBase {
			get;
			set;
		}
		
		/// <summary>
		/// Shared by all public constructors. Each subscription here holds this window in the
		/// shared Command until RemoveEvent runs from Dispose.
		/// </summary>
		private frmUserDetailInfoDragAble(bool picMaxBase) {
			InitializeComponent();

			this.UsePictureMaxBase = picMaxBase;
			SuspendLayout();

			Command.GetUserDetailInfoCompleted += new EventHandler<Dorverix.CafeMessenger.Data.UserInfoEventArgs>(GetUserDetailInfoCompleted);
			Command.GetUserDetailInfoFailure += new EventHandler<Dorverix.CafeMessenger.Data.UserInfoEventArgs>(GetUserDetailInfoFailure);
			Command.UserMemoChanged += new EventHandler<UserMemoEventArgs>(UserMemoChanged);
			lblInfo.Height = UIUtils.GetTopPanelHeight();
			btnSave.Click += MemoSave_Click;
			btnClear.Click += MemoDelete_Click;

			txtMemo.BackColor = SkinColors.Window;
			this.txtNoti.GetEmoticonInfo += GetEmoticonInfo;

			grpNoti.Text = GetStr("Sid.Frm_UsrDtlInfo_PsnNotiCap");
			this.lblInfo.Text = GetStr("Sid.Frm_UsrDtlInfo_Info");

			ResumeLayout();
		}
		
		/// <summary>
		/// Leaves _info null, so StartDataBind will send a detail request instead of binding.
		/// </summary>
		internal frmUserDetailInfoDragAble(string userId, Dorverix.CafeMessenger.Data.UserType userType, bool picMaxBase)
			: this(picMaxBase) {
			_userId = userId;
			_userType = userType;
		}

		internal frmUserDetailInfoDragAble(DataRow row, bool picMaxBase)
			: this(picMaxBase) {
			Dorverix.CafeMessenger.Data.Info.UserInfo info = new Dorverix.CafeMessenger.Data.Info.UserInfo(row);
			_info = info;
		}

		internal frmUserDetailInfoDragAble(Dorverix.CafeMessenger.Data.Info.UserInfo info, bool picMaxBase)
			: this(picMaxBase) {
			_info = info;
		}

		private static string GetStr(string name) {
			return Localizer.GetString(name);
		}

		/// <summary>
		/// The picture request reads _info. If _info is not set yet when the handle is created,
		/// the picture is requested when the details arrive.
		/// </summary>
		protected override void CreateHandle() {
			base.CreateHandle();
			if(_info != null)
				PictureManager.RequestPicture(this, _info.OriginUserId, _info.PictureInfo);
		}

		// 온라인 사용자 상세정보 요청후 처리
		private void GetUserDetailInfoCompleted(object sender, Dorverix.CafeMessenger.Data.UserInfoEventArgs e) {
			// The Tag is the window passed as the first argument of GetUserDetailInfo, so replies
			// meant for other windows stop here.
			if(!ReferenceEquals(this, e.Tag))
				return;

			if(InvokeRequired) {
				// Invoke needs a live handle, so a reply arriving after close or before the handle
				// exists is dropped.
				if(IsDisposed || !this.IsHandleCreated)
					return;
				try {
					Invoke(new EventHandler<Dorverix.CafeMessenger.Data.UserInfoEventArgs>(GetUserDetailInfoCompleted), sender, e);
				} catch(Exception) {
					// A failed marshal is only logged; the window stays without details.
					LogUtil.ERROR("[frmUserDetailInfoDragAble.GetUserDetailInfoCompleted] Ex:{0}");
				}
			} else {
				_info = e.Info;
				SetUserDetailInfo(e.Info);
				// With no handle yet, CreateHandle makes this request later because _info is now
				// set.
				if(this.IsHandleCreated)
					PictureManager.RequestPicture(this, _info.OriginUserId, _info.PictureInfo);
			}
		}

		// 온라인 사용자 상세정보 요청 실패
		private void GetUserDetailInfoFailure(object sender, Dorverix.CafeMessenger.Data.UserInfoEventArgs e) {
		}

		/// <summary>
		/// Must be called after construction for anything to be shown; nothing else in this class
		/// starts binding.
		/// </summary>
		public void StartDataBind() {
			if(_info == null) {
				// for online user
				Command.GetUserDetailInfo(this, _userId, _userType, null);
			} else {
				// in last talk
				SetUserDetailInfo(_info);
			}
		}

		private void GetEmoticonInfo(object sender, EmoticonEventArgs e) {
			if(!string.IsNullOrEmpty(e.Name))
				EmoticonUtil.FromName(sender, e);
			else
				EmoticonUtil.FromId(sender, e);
		}

		/// <summary>
		/// Each row is docked Top and a later Top-docked control takes the topmost place, so rows
		/// are added bottom-up and display as Name, Company, Department, phones, emails, then
		/// Business.
		/// </summary>
		private void SetUserDetailInfo(Dorverix.CafeMessenger.Data.Info.UserInfo info) {
			SetInfo(GetStr("Sid.Frm_Txt_Biz"), info.Business, ItemType.Text);

			SetInfo(GetStr("Sid.Frm_Txt_Mail2"), info.Email2, ItemType.Email);
			SetInfo(GetStr("Sid.Frm_Txt_Mail1"), info.Email1, ItemType.Email);

			SetInfo(GetStr("Sid.Frm_Txt_Mob"), info.MobileNo, ItemType.Phone);
			SetInfo(GetStr("Sid.Frm_Txt_sTel2"), info.Telephone2, ItemType.Phone);
			SetInfo(GetStr("Sid.Frm_Txt_sTel1"), info.Telephone1, ItemType.Phone);

			SetInfo(GetStr("Sid.Frm_Txt_Dept"), info.Department, ItemType.Text);
			// The company row appears only for outer members.
			if(info.OriginUserType == UserType.OuterMember) {
				SetInfo(GetStr("Sid.Frm_Txt_Company"), info.CompanyName, ItemType.Text);
			}

			this.UserName = info.Name + " " + info.Position;
			SetInfo(GetStr("Sid.Frm_Txt_Name"), this.UserName, ItemType.Text);

			this.txtMemo.Text = info.Memo;
			this.txtNoti.ReadEmoticonText(info.Noti);
		}

		/// <summary>
		/// Adds one 19-pixel row to each of the name, content and icon panels together so the three
		/// columns stay aligned; empty or null content adds nothing to any of them.
		/// </summary>
		private void SetInfo(string name, string content, ItemType type) {
			if (String.IsNullOrEmpty(content)) {
				return;
			}

			this.SuspendLayout();

			Label lblName = new Label();
			lblName.Text = name;
			lblName.Dock = DockStyle.Top;
			lblName.Height = 19;
			lblName.ForeColor = m_foreColor;
			this.pnlInfoName.Controls.Add(lblName);

			TextBox txtContent = new TextBox();
			txtContent.BorderStyle = BorderStyle.None;
			txtContent.Text = content;
			txtContent.Multiline = true;
			txtContent.Dock = DockStyle.Top;
			txtContent.BackColor = this._basicColor;
			txtContent.Height = 19;
			txtContent.BackColor = Color.White;
			txtContent.ReadOnly = true;

			this.pnlInfoContent.Controls.Add(txtContent);

			Panel pnlActionIcon = new Panel();
			pnlActionIcon.Dock = DockStyle.Top;
			pnlActionIcon.Height = 19;
			pnlActionIcon.BackgroundImageLayout = ImageLayout.Center;
			pnlActionIcon.Tag = type;
			// The icon panel's Name carries the phone number or address that ActionStart reads
			// back on double-click.
			pnlActionIcon.Name = content;
			pnlActionIcon.DoubleClick += this.ActionStart;

			Image actionImage = null;
			switch (type) {
				case ItemType.Phone:
					// With the phone inactive the row gets no icon, yet still double-clicks into
					// ActionStart, which checks IsPhoneActive again.
					if (IsPhoneActive) {
						actionImage = ResManager.GetIconImage("call_dialing", IconSize.Size16);
					}
				break;
				case ItemType.Email:
					actionImage = ResManager.GetIconImage("email", IconSize.Size16);
				break;
			}

			if (actionImage != null) {
				pnlActionIcon.BackgroundImage = actionImage;

				// The cursor is set on the form, not the panel, so MouseLeave restores it for the
				// whole window.
				pnlActionIcon.MouseHover += (object sender, EventArgs ev) => {
					this.Cursor = Cursors.Hand;
				};

				pnlActionIcon.MouseLeave += (object sender, EventArgs ev) => {
					this.Cursor = Cursors.Default;
				};
			}

			this.pnlIcon.Controls.Add(pnlActionIcon);
			
			this.ResumeLayout();
		}

		private void ActionStart(object sender, EventArgs e) {
			Panel pnlRow = sender as Panel;
			if (pnlRow == null) {
				return;
			}

			// The cast holds because every icon panel gets its ItemType Tag in SetInfo.
			ItemType type = (ItemType)pnlRow.Tag;
			switch (type) {
				case ItemType.Phone: {
					string phoneNo = pnlRow.Name;
					if (this.IsPhoneActive && !String.IsNullOrEmpty(phoneNo)) {
						PhoneActionHandler.CallPhoneCall(this, "frmUserDetailInfo", phoneNo);
					}
				}
				break;
				case ItemType.Email: {
					string email = pnlRow.Name;
					if(!string.IsNullOrEmpty(email)) 
						CommonActionHandler.CallSendEmail("frmUserDetailInfo", new string[] { email });
				}
				break;
			}
		}

		private void MemoDelete_Click(object sender, EventArgs e) {
			// Deleting is saving an empty memo through the same request and reply path.
			this.OnUserMemoChange(string.Empty);
		}

		private void MemoSave_Click(object sender, EventArgs e) {
			this.OnUserMemoChange(txtMemo.Text);
		}

		/// <summary>
		/// On failure the memo box reverts to the memo last stored in _info, dropping the unsaved
		/// edit.
		/// </summary>
		public void SetUserMemoResult(UserMemoEventArgs e) {
			if(e.IsSuccess) {
				_info.Memo = e.Memo;
				this.SetMemo(e.Memo);
			} else {
				this.SetMemo(_info.Memo);
			}
			this.FormRefresh();
		}

		private void SetMemo(string memo) {
			MethodInvoker workTask = null;
			// The lambda marshals the assignment onto the thread that owns the text box.
			if(txtMemo.InvokeRequired) {
				txtMemo.Invoke(workTask ?? (workTask = () => { txtMemo.Text = memo; }));
			} else {
				txtMemo.Text = memo;
			}
		}

		private void FormRefresh() {
			if(this.InvokeRequired) {
				MethodInvoker workTask = new MethodInvoker(this.FormRefresh);
				this.Invoke(workTask);
			} else {
				this.Refresh();
			}
		}

		private void OnUserMemoChange(string memo) {
			// Passing this window as owner is what lets UserMemoChanged tell its own reply from
			// those of other windows.
			Command.SetUserMemo(this, _info.OriginUserId, _info.OriginUserType, memo);
		}

		/// <summary>
		/// Command is shared by every window, so memo changes requested by other windows are
		/// dropped. OnUserMemoChange passes this window as the owner, which the reply sends as sender.
		/// </summary>
		private void UserMemoChanged(object sender, UserMemoEventArgs e) {
			if(!ReferenceEquals(this, sender))
				return;

			if(InvokeRequired) {
				Invoke(new EventHandler<UserMemoEventArgs>(UserMemoChanged), sender, e);
			} else {
				string message = string.Empty;

				if(e.IsSuccess) {
					message = GetStr("Sid.Frm_Contact_MemoEdit_Success");
					this.txtMemo.Text = e.Memo;
				} else {
					message = e.FailReason;
				}
				DevExpress.XtraEditors.XtraMessageBox.Show(this, message);
			}
		}

		public void SetPicture(string userId, string filePath) {
			// Scales to 100x120, the size of the picture control, and returns the unscaled image
			// through _srcImage.
			picture.Image = ImagePaint.GetDorverixPicture(filePath, 100, 120, Color.White, this.UsePictureMaxBase, out _srcImage);
		}

		private void ShowZoomInImage(object sender, EventArgs e) {
			if(_srcImage == null && picture.Image == null)
				return;

			var pictureForm = new frmPictureBox();
			// Clones so the zoom window owns its own image, independent of the thumbnail and of
			// _srcImage.
			pictureForm.SetPicture(_srcImage != null ? (Image)_srcImage.Clone() : (Image)picture.Image.Clone());
			pictureForm.Text = string.Format("{0} {1}", UserName, GetStr("Sid.Frm_PicBox_Cap"));
			
			pictureForm.Show();
			MessengerActionHandler.AddManagedForm(pictureForm);
		}

		private void RemoveEvent() {
			// Clearing the three panels removes every row that SetInfo added.
			pnlInfoName.Controls.Clear();
			pnlInfoContent.Controls.Clear();
			pnlIcon.Controls.Clear();

			// A newly created delegate for the same method and target compares equal, so these
			// lines remove the handlers added in the constructor.
			Command.GetUserDetailInfoCompleted -= new System.EventHandler<Dorverix.CafeMessenger.Data.UserInfoEventArgs>(GetUserDetailInfoCompleted);
			Command.GetUserDetailInfoFailure -= new System.EventHandler<Dorverix.CafeMessenger.Data.UserInfoEventArgs>(GetUserDetailInfoFailure);
			Command.UserMemoChanged -= new System.EventHandler<Dorverix.CafeMessenger.Data.UserMemoEventArgs>(UserMemoChanged);
		}

		protected override void Dispose(bool disposing) {
			// Runs before the disposing check, so the handlers are removed from the shared Command
			// on every Dispose call.
			RemoveEvent();

			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
