/*
 * Shows one user in a small floating window: a status icon, a display name and buttons to send a
 * message, call the desk phone or call the mobile. The constructor wraps the given row in a
 * UserInfo, sets up the buttons and context menu, subscribes to the user's data changes, to
 * organization merges and to the own phone status, and starts a repaint timer. InternalDispose,
 * called from Dispose, undoes those subscriptions. Every paint reads the user's current status
 * from DataManager instead of caching it. The phone buttons carry their numbers in Tag, which both
 * dialing and enabling read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.Handler;
using Dorverix.CafeMessenger.Manager;

using Dorverix.Data;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger {
	internal partial class frmFloating : FloatingSkinForm, ISupportContextMenu {
		
		/// <summary>
		/// Built from the constructor's row; it supplies the ID, name, position and phone numbers,
		/// and InternalDispose disposes it and sets it to null.
		/// </summary>
		private UserInfo _user;
		private System.Timers.Timer _timer;
		/// <summary>
		/// Attaches the context menu to this form, which answers the menu's queries through the
		/// ISupportContextMenu members below.
		/// </summary>
		private ContextMenuHandler _contextMenu;
		
		public string UserId { get { return _user.ID; } }
		public UserType UserType { get { return _user.UserType; } }
		/// <summary>
		/// Shortcut to the shared own-user singleton, read for phone status and call permissions.
		/// </summary>
		private static MyInfo MyInfo { get { return Dorverix.CafeMessenger.Data.Info.MyInfo.Instance; } }
		
		public frmFloating(DataRow row) {
			InitializeComponent();
			
			//아이콘
			SuspendLayout();
			// All three buttons share one transparent face and differ only in their icon, since
			// the designer sets neither image.
			btnMsg.FaceImage = ResManager.GetControlImage("transparent_menu");
			btnMsg.Image = ResManager.GetIconImage("message");
			btnPhone.FaceImage = ResManager.GetControlImage("transparent_menu");
			btnPhone.Image = ResManager.GetIconImage("phone_ext");
			btnMobile.FaceImage = ResManager.GetControlImage("transparent_menu");
			btnMobile.Image = ResManager.GetIconImage("mobile");
			
			//시스템/사용자 정의 컨텍스트 메뉴
			_contextMenu = new ContextMenuHandler(this, components, null);
			_contextMenu.SetContextMenu(this);
			
			// Keeps the designer font's size, style and unit and changes only the family to the
			// skin default.
			Font = new Font(SkinUtil.DefaultFontName, Font.Size, Font.Style, Font.Unit);
			
			//사용자 정보
			_user = new UserInfo(row);
			// Any change to the user's data repaints the window.
			_user.DataChanged += UserDataChanged;
			
			//조직도 병합 이벤트
			DataManager.OrganizationMerged += DataManager_OrganizationMerged;
			
			//내 전화 상태 변경 이벤트
			MyInfo.PhoneStatusChanged += MyPhoneStatusChanged;
			
			//전화 버튼 이벤트
			btnPhone.Click += OnPhoneCall;
			btnMobile.Click += OnPhoneCall;
			
			//쪽지 버튼 이벤트
			btnMsg.Click += OnSendMessage;
			
			//전화번호 버튼 초기화
			btnPhone.Tag = _user.Telephone1;
			// These tags are the numbers OnPhoneCall dials, and an empty tag keeps its button
			// disabled in MyPhoneStatusChanged.
			btnMobile.Tag = _user.MobileNo;
			
			//툴팁 설정
			toolTip.SetToolTip(this, GetDisplayName(_user.Name, _user.Position, ""));
			
			Text = "플로팅 - " + _user.Name;
			
			ResumeLayout();
			
			// Repaints every 300 ms so the status drawn from DataManager in OnPaintChild stays
			// current. Elapsed is marshalled to the UI thread through SynchronizingObject.
			_timer = new System.Timers.Timer(300);
			_timer.SynchronizingObject = this;
			_timer.Elapsed += RefreshTimeElapsed;
			_timer.Start();
			
			// Called once, after the tags are set, so the call buttons' enabled state is right
			// before any phone status event arrives.
			MyPhoneStatusChanged(this, EventArgs.Empty);
			
			//권한처리
			btnMsg.Visible = Dorverix.CafeMessenger.Data.Info.MyInfo.Instance.Auth.Message;
			btnPhone.Visible = Dorverix.CafeMessenger.Data.Info.MyInfo.Instance.Auth.CallOutbound;
			btnMobile.Visible = Dorverix.CafeMessenger.Data.Info.MyInfo.Instance.Auth.CallOutbound;
		}
		
		/// <summary>
		/// The events on DataManager and MyInfo are subscribed in the constructor and are removed
		/// here, so those sources no longer call this form after disposal.
		/// </summary>
		private void InternalDispose() {
			if (_user != null) {
				_user.DataChanged -= UserDataChanged;
				_user.Dispose();
				
				_user = null;
			}
			
			if (_timer != null) {
				_timer.Stop();
				_timer.Dispose();
			}
			
			//조직도 병합 이벤트
			DataManager.OrganizationMerged -= DataManager_OrganizationMerged;
			
			//내 전화상태 변경 이벤트
			MyInfo.PhoneStatusChanged -= MyPhoneStatusChanged;
		}
		
		private void RefreshTimeElapsed(object sender, System.Timers.ElapsedEventArgs e) {
			Invalidate();
		}
		
		private void OnChatting(object sender, EventArgs e) {
			ChattingActionHandler.CallCreateChat(this, new string[] {_user.OriginUserId});
		}
		
		private void OnSendMessage(object sender, EventArgs e) {
			MessengerActionHandler.CallWriteMessage("frmFloating", new UserInfo[] {_user});
		}
		
		private void OnShowUserInfo(object sender, EventArgs e) {
			MessengerActionHandler.CallShowUserInfo(_user);
		}
		
		/// <summary>
		/// A menu item supplies the number as its text and a skin button supplies its Tag, while
		/// any other sender returns without dialing. For example, clicking btnMobile dials the
		/// MobileNo stored at construction.
		/// </summary>
		private void OnPhoneCall(object sender, EventArgs e) {
			ToolStripItem item = sender as ToolStripItem;
			string phoneNumber = string.Empty;
			if (item == null) {
				SkinButton button = sender as SkinButton;
				if (button == null) {
					return;
				}
				
				phoneNumber = (string)button.Tag;
			}
			else {
				phoneNumber = item.Text;
			}
			
			PhoneActionHandler.CallPhoneCall(this, "frmFloating", phoneNumber);
		}
		
		private void InternalOnCallTransfer(object sender, EventArgs e) {
			OnCallTransfer(sender, e);
		}
		
		protected virtual void OnCallTransfer(object sender, EventArgs e) {
			// Organization users are addressed by their own ID, and other users by RefID.
			string userId = _user.UserType == UserType.Organization?_user.ID:_user.RefID;
			PhoneActionHandler.CallPhoneCallTransfer(this, "frmFloating", userId);
		}
		
		private void InternalOnEmail(object sender, EventArgs e) {
			// Only menu items carry an address, taken from their text.
			ToolStripItem item = sender as ToolStripItem;
			if (item != null) {
				OnOpenEmail(item.Text);
			}
		}
		
		private void OnOpenEmail(string email) {
			CommonActionHandler.CallSendEmail("frmFloating", new string[] {email});
		}
		
		protected override void OnMouseDoubleClick(MouseEventArgs e) {
			base.OnMouseDoubleClick(e);
			
			// Shifts the area 22 px left into the padding where the status icon is drawn and
			// narrows it by the three button widths; only double-clicks inside it run an action.
			Rectangle rect = DisplayRectangle;
			rect.X -= 22;
			rect.Width -= btnMsg.Width + btnMobile.Width + btnPhone.Width;
			if (!rect.Contains(e.Location)) {
				return;
			}
			
			// The action is resolved per user, with the environment's basic double-click setting
			// passed in.
			DoubleClickAction dca = ClientUtils.GetUserDoubleClickAction(_user
				, SystemLoader.Environment.Basic.DoubleClickAction);
			switch (dca) {
				case DoubleClickAction.None: break;
				case DoubleClickAction.Chatting: OnChatting(this, EventArgs.Empty); break;
				case DoubleClickAction.WriteMessage: OnSendMessage(this, EventArgs.Empty); break;
				case DoubleClickAction.ShowContextMenu: ContextMenuStrip.Show(MousePosition); break;
				case DoubleClickAction.PhoneCall: break;
				case DoubleClickAction.MobileCall: break;
			}
		}
		
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			
			Rectangle rect = DisplayRectangle;
			rect.Width -= btnMsg.Width + btnMobile.Width + btnPhone.Width;
		}
		
		private void UserDataChanged(object sender, EventArgs e){
			Invalidate();
		}
		
		private void DataManager_OrganizationMerged(object sender, OrganizationEventArgs e){
			StatusValue sv = DataManager.GetStatusValue(_user.OriginUserId);
			// Writes to the row only when the merged status or phone status differs and the row is
			// still active.
			if (_user.PhoneStatus!=sv.PhoneStatus || _user.Status!=sv.Status) {
				if (DataRowUtils.DataRowIsActive(_user.Row)) {
					DataRow row = _user.Row;
					row.BeginEdit();
					row["sta"] = sv.Status;
					row["telSta"] = sv.PhoneStatus;
					row.EndEdit();
				}
			}
		}
		
		private void MyPhoneStatusChanged(object sender, EventArgs e) {
			// The event may come from another thread, so the handler re-runs itself on the UI
			// thread.
			if (InvokeRequired) {
				Invoke(new EventHandler(MyPhoneStatusChanged), new object[] {sender,e});
				return;
			}
			
			// For example, with the outbound permission granted, an Active phone and an empty
			// MobileNo, btnMobile stays disabled and btnPhone follows Telephone1.
			bool enable = MyInfo.Auth.CallOutbound && MyInfo.PhoneStatus == PhoneStatusType.Active;
			btnPhone.Enabled = string.IsNullOrEmpty((string)btnPhone.Tag)?false:enable;
			btnMobile.Enabled = string.IsNullOrEmpty((string)btnMobile.Tag)?false:enable;
		}
		
		protected override void OnPaintChild(PaintEventArgs e) {
			base.OnPaintChild(e);
			
			Rectangle r = DisplayRectangle;
			Size iconSize = new Size(UIUtils.GetLIconSize(), UIUtils.GetIconSize());
			// Places the icon 22 px left of the display rectangle, inside the 24 px left padding,
			// and centres it vertically one pixel low. For example, a height of 24 and an icon 16
			// high give y = (24-16)/2+1 = 5.
			Rectangle ir = new Rectangle(r.X - 22, (r.Height - iconSize.Height) / 2 + 1, iconSize.Width, iconSize.Height);
			
			StatusValue stv = DataManager.GetStatusValue(_user.OriginUserId);
			
			// Clipping keeps the status image inside the icon rectangle, and it is reset before
			// the name is drawn.
			e.Graphics.SetClip(ir);
			ImagePaint.DrawStatusImage(e.Graphics, ir, stv.Status, stv.PhoneStatus);
			e.Graphics.ResetClip();
			
			// The name gets only the width left of the three docked buttons.
			r.Width -= btnMsg.Width + btnMobile.Width + btnPhone.Width;
			string name = GetDisplayName(_user.Name, _user.Position, "");
			
			Dorverix.Windows.Forms.ControlPaint.DrawEmoticonText(this, e.Graphics, r, Font, ForeColor, Color.White, name);
		}
		
		public string GetDisplayName(DataRow row) {
			// Uses the row's name and position columns, with no nickname.
			string name = DataRowUtils.GetString(row, "uNM");
			string pst = DataRowUtils.GetString(row, "poz");
			
			return GetDisplayName(name, pst, string.Empty);
		}
		
		public string GetDisplayName(string name, string position, string nickName) {
			bool hasPosition = position.Length > 0;
			bool hasNickName = nickName.Length >  0;
			// Empty parts leave out their separators: "A", "B", "" gives "A B", and "A", "B", "C"
			// gives "A B (C)".
			return name + (hasPosition?" ":"") + (hasPosition?position:"") + (hasNickName?" (":"") + (hasNickName?nickName:"") + (hasNickName?")":"");
		}
		
		protected override void OnCloseButtonClick() {
			base.OnCloseButtonClick();
			// Closing the window is what runs Dispose and so InternalDispose.
			Close();
		}
		
		#region ISupportContextMenu 멤버
		
		/// <summary>
		/// Besides building the comma-joined condition string, this sets static flags on
		/// ContextMenuHandler, so each call changes shared state.
		/// </summary>
		public string GetCondition() {
			List<string> conditions = new List<string>();
			conditions.Add("g_edit:false");
			conditions.Add("u_edit:false");
			conditions.Add("group:empty");
			conditions.Add("user:ucuser");
			conditions.Add("sel:single");
			
			ContextMenuHandler.IsGroup = false;
			ContextMenuHandler.IsUser = true;
			
			return string.Join(",", conditions.ToArray());
		}
		
		public UserInfo[] GetSelectedUserInfo() {
			// The menu always acts on the single user this window shows.
			return new UserInfo[] {_user};
		}
		
		public object GetGroupInfos() {
			return null;
		}
		
		public bool HasCustomData(string action) {
			return false;
		}
		
		public object GetCustomData(string action) {
			return null;
		}
		
		public void ActionProc(object sender, ActionEventArgs e) {
		}
		
		#endregion
		
		protected override void Dispose(bool disposing) {
			// Runs whatever the value of disposing, before the container and base are disposed.
			InternalDispose();
			
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
	}
	
}
