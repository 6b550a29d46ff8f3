/*
 * Composes a text message for a list of recipients and submits it through the shared cafe command,
 * either at once or at a scheduled time. The constructor sets up the recipient list and subscribes
 * to the command's completion event, and ControlEventProcess wires the UI handlers. Recipients
 * arrive by drag-drop, the search form or the UserAdd overloads, and each row change refreshes the
 * header summary. MessageSend validates, builds a ShortMessageData and calls SendMessageService,
 * and SendMessageCompleted reports the result on the UI thread and closes the form on success.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Dorverix.Data;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Handler;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger {
	internal class frmWriteIPTMessage : UxForm {
		private const string FormNickName = "frmMsgBroadcast";

		private frmSearch _frmSearch;
		/// <summary>
		/// Byte count of the current text under Encoding.Default, with each line break counted as
		/// one "\n"; TextChanged writes it and KeyPress reads it to block further typing.
		/// </summary>
		private int _currentLen;
		/// <summary>
		/// Holds default(DateTime) until btnReserv accepts a time, and MessageSend rejects that
		/// default because it lies in the past.
		/// </summary>
		private DateTime _reservTime;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar repositoryItemZoomTrackBar1;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.SplitContainer splitMain;
		private System.Windows.Forms.TextBox txtMessage;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel pnlMiddleBottom;
		private System.Windows.Forms.Label lblUserNames;
		private System.Windows.Forms.Label lblTopLine1;
		private System.Windows.Forms.CheckBox chkReserv;
		private System.Windows.Forms.Label lblReserveInfo;
		private System.Windows.Forms.Panel pnlTimeWin;
		private DevExpress.XtraEditors.SimpleButton btnReserv;
		private System.Windows.Forms.DateTimePicker dtp_time;
		private System.Windows.Forms.DateTimePicker dtp_date;
		private ImageTextButton btn_ShowUser;
		private ImageTextButton btn_UserAdd;
		private ImageTextButton btnOK;
		private Dorverix.CafeMessenger.Controls.SelfBindingUserListBox lstUser;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblInputLengthInfo;
		private ImageTextButton btn_History;

		/// <summary>
		/// Byte limit for the message, set to 300 in the constructor; the designer's "0 / 200 byte"
		/// label text stays until the text first changes.
		/// </summary>
		public int MaxLength {
			get;
			set;
		}

		private static CafeCommand Command {
			get { return SystemLoader.CafeCommand; }
		}

		public override Color SkinColor {
			set {
				base.SkinColor = value;
				pnlTop.BackColor = value;
			}
		}

		/// <summary>
		/// Handlers added here to Command and UIUtils must be removed in InternalDispose. Panel1
		/// starts collapsed, so the list stays hidden until a user is added or btn_ShowUser is
		/// clicked.
		/// </summary>
		public frmWriteIPTMessage() {
			NickName = FormNickName;
			InitializeComponent();
			SuspendLayout();
			Text = GetStr("Sid.Frm_MsgBroad_Caption");
			
			MaxLength = 300;

			//문자동보에서 사용자를 이동할때는 마우스가 드래그 엔 드랍해야지만 효과가나타난다.
			lstUser.SupportDelete = true;
			lstUser.ClickToDelete = true; //[click to delete]
			lstUser.ViewStatusImage = false;
			lstUser.ViewHotLight = true;
			lstUser.MultiSelect = true;
			lstUser.DisplayMember = "uID";
			lstUser.ValueMember = "uID";
			lstUser.RowChanged += UserListRowChanged;

			pnlTop.Height = UIUtils.GetTopPanelHeight( );
			btn_ShowUser.IsSilverMode = UIUtils.IsSilverMode;
			btn_UserAdd.IsSilverMode = UIUtils.IsSilverMode;
			btn_History.IsSilverMode = UIUtils.IsSilverMode;

			//예약창
			pnlTimeWin.Visible = false;

			Command.SendMessageServiceCompleted += SendMessageCompleted;
			UIUtils.SizeModeChanged += SizeModeChanged;
			
			WindowPosManager.SetWindow( this , FormNickName );

			splitMain.Panel1Collapsed = true;

			ResumeLayout( );
		}

		//only create delegate.
		override protected void ControlEventProcess() {
			// Rejects a row with an empty tel1, since MessageSend addresses each receiver by that
			// field.
			lstUser.UserAddValidateCheck += (snd, ev) => {
				var tel = ev.Row.GetString("tel1");
				if (string.IsNullOrEmpty(tel)) {
					ev.Cancel = true;
				}
			};

			// Both panels accept drops, so dragging users onto the message text also adds them.
			splitMain.Panel1.DragDrop += (snd, ev) => lstUser.UserDragDrop(ev);
			splitMain.Panel2.DragDrop += (snd, ev) => lstUser.UserDragDrop(ev);
			splitMain.Panel1.DragEnter += (snd, ev) => ev.Effect = DragDropEffects.Copy;
			splitMain.Panel2.DragEnter += (snd, ev) => ev.Effect = DragDropEffects.Copy;

			btn_ShowUser.Click += (snd, ev) => {
				splitMain.Panel1Collapsed = !splitMain.Panel1Collapsed;
				LogUtil.DEBUG("[frmWriteIPTMessage.ShowUserClick] callapsed : {0}  width: {1}", splitMain.Panel1Collapsed, splitMain.Width);
			};

			btn_History.Click += (snd, ev) => {
				var b = new UxBarItem("control", "", "unifiedbox");
				var e = new ActionEventArgs(this, this, b, "IPTRecvMessage");
				ActionManager.ActionProc(this, e);
			};

			btn_UserAdd.Click += (snd, ev) => BtnUserAddClick();

			btnOK.Click += (snd, ev) => MessageSend();

			txtMessage.KeyPress += (snd, ev) => {
				// Backspace (0x8) always passes, so the user can delete at the limit. With
				// _currentLen 299, MaxLength 300 and a 2-byte character, the sum is 301 and the
				// key is swallowed. Pasted text skips this check and is trimmed in TextChanged
				// instead.
				var len = Encoding.Default.GetByteCount(new[] { ev.KeyChar });

				var sum = _currentLen + len;
				if (sum > MaxLength && ev.KeyChar != 0x8) {
					ev.Handled = true;
				}
			};

			txtMessage.TextChanged += (snd, ev) => {
				// CR LF is folded to "\n" so that a line break costs one character rather than
				// two.
				var text = txtMessage.Text.Replace(Environment.NewLine, "\n");

				_currentLen = Encoding.Default.GetByteCount(text);
				if (_currentLen > MaxLength) {
					var len = Encoding.Default.GetBytes(text);

					// Keeps at most the first MaxLength bytes. A 310-byte paste with MaxLength 300
					// keeps bytes 0 to 299, less a character split at the limit. Setting Text raises
					// TextChanged again, which measures the shortened text.
					var cut = Encoding.Default.GetString(len, 0, MaxLength);
					while (!text.StartsWith(cut, StringComparison.Ordinal)) cut = cut.Substring(0, cut.Length - 1);
					txtMessage.Text = cut.Replace("\n", Environment.NewLine);
					_currentLen = Encoding.Default.GetByteCount(cut);
				}
				// Shows, for example, "120/300" followed by the localized unit word.
				lblInputLengthInfo.Text = string.Format( "{0}/{1} {2}" , _currentLen.ToString( "#,##0" ) , MaxLength.ToString( "#,##0" ) , GetStr( "Sid.Frm_Sms_Bytes" ) );
			};

			//예약창 관련 이벤트
			chkReserv.CheckedChanged += (snd, ev) => {
				// Shows the picker panel and the current _reservTime, which is the default value
				// until a time has been accepted.
				pnlTimeWin.Visible = chkReserv.Checked;
				if (chkReserv.Checked) {
					lblReserveInfo.Text = _reservTime.ToString(GetStr("Sid.Frm_Sms_AppointFormat"));
				} else {
					lblReserveInfo.Text = string.Empty;
				}
			};

			btnReserv.Click += (snd, ev) => {
				var d = dtp_date.Value;
				var t = dtp_time.Value;
				// Date comes from dtp_date and time from dtp_time, and milliseconds are dropped.
				var rt = new DateTime(d.Year, d.Month, d.Day, t.Hour, t.Minute, t.Second);
				// Needs more than 30 minutes of lead: at 10:00, 10:20 is refused and 10:31
				// accepted. MessageSend checks again at send time, so an accepted time can later
				// fail if the user waits.
				if (rt.Subtract(DateTime.Now).TotalMinutes > 30) {
					_reservTime = rt;
					lblReserveInfo.Text = _reservTime.ToString(GetStr("Sid.Frm_Sms_AppointFormat"));
					pnlTimeWin.Visible = false;
				} else {
					var capt = GetStr("Sid.Frm_Sms_AppointCap");
					ClientUtils.ShowMessage(this, GetStr("Sid.Frm_Sms_Warn_AppointTime"), capt, MessageBoxButtons.OK , MessageBoxIcon.Asterisk );
				}
			};
		}

		/// <summary>
		/// Runs from Dispose whether disposing is true or false, and detaches this form from the
		/// shared Command and UIUtils events.
		/// </summary>
		private void InternalDispose() {
			Command.SendMessageServiceCompleted -= SendMessageCompleted;
			UIUtils.SizeModeChanged -= SizeModeChanged;

			GC.Collect();
		}

		/// <summary>
		/// The list view mode is saved even when closing is cancelled, but the window position only
		/// when it is not.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e) {
			base.OnFormClosing(e);
			SystemLoader.Environment.Etc.MessageUserViewMode = lstUser.ViewType;
			if (!e.Cancel) WindowPosManager.SaveWindow(this, FormNickName);
		}

		private string GetStr(string name) {
			return Localizer.GetString(name);
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			lstUser.ViewType = SystemLoader.Environment.Etc.MessageUserViewMode;
		}

		protected override void OnShown(EventArgs e) {
			base.OnShown(e);
		}

		/// <summary>
		/// Only one search form exists at a time, and a second click just activates it. On an OK
		/// close, only rows whose origin type is User are added, and the field is cleared so the
		/// next click builds a new form.
		/// </summary>
		private void BtnUserAddClick() {
			if (_frmSearch == null) {
				_frmSearch = new frmSearch(frmSearch.OpenType.UserSelect);
				_frmSearch.FormClosed += (sender2, e2) => {
					if (_frmSearch.DialogResult == DialogResult.OK) {
						foreach (DataRow drow in _frmSearch.UserList) {
							if (UserTable.GetOriginUserType(drow) == UserType.User) {
								lstUser.AddUser(UserTable.GetOriginUserId(drow), UserTable.GetOriginUserType(drow));
							}
						}
					}

					_frmSearch.Dispose();
					_frmSearch = null;
				};

				_frmSearch.Show(this);
			} else {
				_frmSearch.Activate();
			}
		}

		/// <summary>
		/// Queues the work to the UI thread so it runs after the row change has finished. The panel
		/// opens only on an Add while it is collapsed.
		/// </summary>
		private void UserListRowChanged(object sender, DataRowChangeEventArgs e) {
			BeginInvoke(
					new MethodInvoker(
							() => {
								//Panel1 이 비주얼 상태가 아니며 아이템 추가시 패널1 활성화 
								if (lstUser.UserCount >= 1 && e.Action == DataRowAction.Add && splitMain.Panel1Collapsed) splitMain.Panel1Collapsed = false;

								lblUserNames.Text = GetUserNames();
							}
							)
					);
		}

		/// <summary>
		/// Three recipients give the first one's name, then their position if any, then " 외 2명".
		/// </summary>
		private string GetUserNames() {
			var count = lstUser.UserCount;
			if (count == 0) return string.Empty;

			var row = lstUser.GetFirst();
			if (row == null) return string.Empty;

			var info = new UserInfo(row);
			var sb = new StringBuilder();
			sb.Append(info.Name);

			if (!string.IsNullOrEmpty(info.Position)) sb.AppendFormat(" {0}", info.Position);

			info.Dispose();

			if (count > 1) sb.AppendFormat(" 외 {0}명", count - 1);
			return sb.ToString();

		}

		/// <summary>
		/// Entry points for other windows to preload recipients.
		/// </summary>
		public void UserAdd(UserInfo[] infos) {
			foreach (var tin in infos) {
				lstUser.AddUser(tin.OriginUserId, tin.OriginUserType);
			}
		}

		public void UserAdd(String[] users) {
			foreach (var user in users) {
				lstUser.AddUser(user, UserType.User);
			}
		}

		public void UserAdd(Dorverix.Windows.Forms.TreeNode[] nodes) {
			lstUser.AddUser(nodes);
		}

		/// <summary>
		/// Checks run in order: recipients, non-blank text, then lead time if scheduling is on. The
		/// first failure picks the dialog message, while a valid send returns before the dialog.
		/// </summary>
		private void MessageSend() {
			var msg = string.Empty;
			if (lstUser.UserCount <= 0) {
				msg = GetStr("Sid.Frm_Sms_Warn_ReceiverEmpty");
			} 
			else if (txtMessage.Text.Trim( ).Length == 0) {
				msg = GetStr("Sid.Frm_Sms_Warn_MsgEmpty");
			}
			else if (chkReserv.Checked && _reservTime.Subtract(DateTime.Now).TotalMinutes < 30) {
				msg = GetStr("Sid.Frm_Sms_Warn_AppointTime");
			}
			else {
				var shd = new ShortMessageData();
				shd.fromNM = MyInfo.Instance.Name;
				shd.fromNo = MyInfo.Instance.Telephone1;
				shd.type = SmsSendType.Reserved;
				shd.msg = txtMessage.Text;

				foreach (DataRow user in lstUser.GetUserDataRows( ) ) {
					// Each receiver takes its name from uNM and its number from tel1.
					shd.to.Add( new ShortMessageData.ReceiverData {
						nm = user.GetString( "uNM" ) ,
						no = user.GetString( "tel1" )
					} );
				}
				if (chkReserv.Checked) {
					// A fixed 24-hour text format is used, independent of the localized display
					// format.
					shd.time = _reservTime.ToString("yyyy-MM-dd HH:mm:ss");
				}
				Command.SendMessageService( this , shd );
				return;
			}
			var caption = string.Format("{0} {1}", Text, GetStr("Sid.Frm_Txt_Information"));
			ClientUtils.ShowMessage( this , msg , caption , MessageBoxButtons.OK , MessageBoxIcon.Asterisk );
		}

		void SendMessageCompleted(object sender, Dorverix.CafeMessenger.Commands.Events.MessageServiceEventArgs e) {
			// Every sender of SendMessageService raises this event; only this form's own send is answered.
			if (e.SendControl != this) return;
			// Off the UI thread, it posts itself back with the same arguments and the second pass
			// reaches the result branches. The post is skipped once the form is disposed or has no
			// handle.
			if (InvokeRequired) {
				if (IsDisposed || !IsHandleCreated) return;
				try {
					BeginInvoke( new EventHandler<Dorverix.CafeMessenger.Commands.Events.MessageServiceEventArgs>(SendMessageCompleted), sender, e);
				} catch (Exception ex) {
					LogUtil.DLog.ERROR(string.Format(" Ex: {0}", ex));
				}
			} else if (e.Success) {
				ClientUtils.ShowMessage(this, "문자동보 보내기를 완료 하였습니다.", "문자동보", MessageBoxIcon.Information);
				this.Close( );
			} else {
				ClientUtils.ShowMessage(this, "문자동보 보내기에 실패하였습니다.", "문자동보", MessageBoxIcon.Error);
			}
		}

		#region Bar item event
		/// <summary>
		/// Ignores items whose Tag is not a UxBarItem or whose Action is empty.
		/// </summary>
		private void BarItemClick(object sender, ItemClickEventArgs e) {
			var barItem = e.Item.Tag as UxBarItem;
			if (barItem == null) return;

			if (string.IsNullOrEmpty(barItem.Action)) return;

			var ea = new ActionEventArgs(this, e.Item, barItem, null);
			InternalActionProc(sender, ea);
		}
		#endregion

		#region Action 필요핚 폼을 여기에 추가
		#region ActionProc
		/// <summary>
		/// Events already marked handled are logged but not passed on.
		/// </summary>
		private void InternalActionProc(object sender, ActionEventArgs e) {
			LogUtil.DLog.INFO(string.Format("{0} Form: {1} / Action: {2}", "frmWriteMessage.InternalActionProc", e.Owner.Name, e.Action));
			if (e.Handled) return;

			ActionManager.ActionProc(sender, e);
		}
		#endregion
		#endregion

		/// <summary>
		/// Subscribed in the constructor and removed in InternalDispose; it does nothing.
		/// </summary>
		private void SizeModeChanged(object sender, EventArgs e) {
		}

		/// <summary>
		/// With KeyPreview set, Ctrl+Enter and Alt+S send even while focus is in the text box.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			if (e.Control && e.KeyCode == Keys.Return) MessageSend();
			if (e.Alt && e.KeyCode == Keys.S) MessageSend();
		}

		protected override void Dispose(bool disposing) {
			InternalDispose();

			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// pnlTimeWin is added to pnlMain before splitMain, so it sits above it in z-order and
		/// overlays the list and text when shown. The form's docked panels lay out in reverse add
		/// order, so pnlMain fills whatever space the three other panels leave.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWriteIPTMessage));
			repositoryItemZoomTrackBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar();
			pnlMain = new System.Windows.Forms.Panel();
			pnlTimeWin = new System.Windows.Forms.Panel();
			btnReserv = new DevExpress.XtraEditors.SimpleButton();
			dtp_time = new System.Windows.Forms.DateTimePicker();
			dtp_date = new System.Windows.Forms.DateTimePicker();
			splitMain = new System.Windows.Forms.SplitContainer();
			lstUser = new Dorverix.CafeMessenger.Controls.SelfBindingUserListBox();
			txtMessage = new System.Windows.Forms.TextBox();
			pnlMiddleBottom = new System.Windows.Forms.Panel();
			panel1 = new System.Windows.Forms.Panel();
			lblInputLengthInfo = new System.Windows.Forms.Label();
			btnOK = new ImageTextButton();
			lblTopLine1 = new System.Windows.Forms.Label();
			pnlTop = new System.Windows.Forms.Panel();
			btn_ShowUser = new ImageTextButton();
			btn_UserAdd = new ImageTextButton();
			lblUserNames = new System.Windows.Forms.Label();
			pnlBottom = new System.Windows.Forms.Panel();
			lblReserveInfo = new System.Windows.Forms.Label();
			chkReserv = new System.Windows.Forms.CheckBox();
			btn_History = new ImageTextButton();
			((System.ComponentModel.ISupportInitialize)repositoryItemZoomTrackBar1).BeginInit();
			pnlMain.SuspendLayout();
			pnlTimeWin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)splitMain).BeginInit();
			splitMain.Panel1.SuspendLayout();
			splitMain.Panel2.SuspendLayout();
			splitMain.SuspendLayout();
			pnlMiddleBottom.SuspendLayout();
			panel1.SuspendLayout();
			pnlTop.SuspendLayout();
			pnlBottom.SuspendLayout();
			SuspendLayout();
			// 
			// repositoryItemZoomTrackBar1
			// 
			repositoryItemZoomTrackBar1.Middle = 5;
			repositoryItemZoomTrackBar1.Name = "repositoryItemZoomTrackBar1";
			repositoryItemZoomTrackBar1.ScrollThumbStyle = DevExpress.XtraEditors.Repository.ScrollThumbStyle.ArrowDownRight;
			// 
			// pnlMain
			// 
			pnlMain.BackColor = System.Drawing.Color.Transparent;
			pnlMain.Controls.Add(pnlTimeWin);
			pnlMain.Controls.Add(splitMain);
			pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			pnlMain.Location = new System.Drawing.Point(0, 25);
			pnlMain.Name = "pnlMain";
			pnlMain.Size = new System.Drawing.Size(450, 215);
			pnlMain.TabIndex = 6;
			// 
			// pnlTimeWin
			// 
			pnlTimeWin.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
			pnlTimeWin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			pnlTimeWin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			pnlTimeWin.Controls.Add(btnReserv);
			pnlTimeWin.Controls.Add(dtp_time);
			pnlTimeWin.Controls.Add(dtp_date);
			pnlTimeWin.Location = new System.Drawing.Point(0, 120);
			pnlTimeWin.Name = "pnlTimeWin";
			pnlTimeWin.Size = new System.Drawing.Size(152, 94);
			pnlTimeWin.TabIndex = 17;
			pnlTimeWin.Visible = false;
			// 
			// btnReserv
			// 
			btnReserv.Location = new System.Drawing.Point(101, 48);
			btnReserv.Name = "btnReserv";
			btnReserv.Size = new System.Drawing.Size(45, 39);
			btnReserv.TabIndex = 15;
			btnReserv.Text = "예약";
			// 
			// dtp_time
			// 
			dtp_time.CustomFormat = "tt hh:mm";
			dtp_time.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			dtp_time.Location = new System.Drawing.Point(8, 48);
			dtp_time.Name = "dtp_time";
			dtp_time.ShowUpDown = true;
			dtp_time.Size = new System.Drawing.Size(89, 22);
			dtp_time.TabIndex = 1;
			// 
			// dtp_date
			// 
			dtp_date.CalendarFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dtp_date.CustomFormat = "yyyy-MM-dd (ddd)";
			dtp_date.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			dtp_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			dtp_date.Location = new System.Drawing.Point(8, 21);
			dtp_date.Name = "dtp_date";
			dtp_date.Size = new System.Drawing.Size(137, 22);
			dtp_date.TabIndex = 0;
			// 
			// splitMain
			// 
			splitMain.BackColor = System.Drawing.Color.WhiteSmoke;
			splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
			splitMain.Location = new System.Drawing.Point(0, 0);
			splitMain.Name = "splitMain";
			splitMain.Panel1.AllowDrop = true;
			splitMain.Panel1.Controls.Add(lstUser);
			splitMain.Panel2.AllowDrop = true;
			splitMain.Panel2.Controls.Add(txtMessage);
			splitMain.Size = new System.Drawing.Size(450, 215);
			splitMain.SplitterDistance = 135;
			splitMain.SplitterWidth = 3;
			splitMain.TabIndex = 0;
			// 
			// lstUser
			// 
			lstUser.BackColor = System.Drawing.Color.White;
			lstUser.BorderStyle = System.Windows.Forms.BorderStyle.None;
			lstUser.ColumnEndColor = System.Drawing.Color.FromArgb(125, 165, 224);
			lstUser.ColumnStartColor = System.Drawing.Color.FromArgb(203, 225, 252);
			lstUser.ColumnWidth = 60;
			lstUser.Dock = System.Windows.Forms.DockStyle.Fill;
			lstUser.FullRowSelect = true;
			lstUser.GridLines = true;
			lstUser.GridLinesColor = System.Drawing.Color.Transparent;
			lstUser.ItemHeight = 21;
			lstUser.ItemPadding = new System.Windows.Forms.Padding(0);
			lstUser.Location = new System.Drawing.Point(0, 0);
			lstUser.Margin = new System.Windows.Forms.Padding(0);
			lstUser.Name = "lstUser";
			lstUser.Size = new System.Drawing.Size(135, 215);
			lstUser.TabIndex = 1;
			// 
			// txtMessage
			// 
			txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			txtMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			txtMessage.Location = new System.Drawing.Point(0, 0);
			txtMessage.Multiline = true;
			txtMessage.Name = "txtMessage";
			txtMessage.Size = new System.Drawing.Size(312, 215);
			txtMessage.TabIndex = 1;
			// 
			// pnlMiddleBottom
			// 
			pnlMiddleBottom.BackColor = System.Drawing.Color.Transparent;
			pnlMiddleBottom.Controls.Add(panel1);
			pnlMiddleBottom.Controls.Add(btnOK);
			pnlMiddleBottom.Controls.Add(lblTopLine1);
			pnlMiddleBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			pnlMiddleBottom.Location = new System.Drawing.Point(0, 240);
			pnlMiddleBottom.Name = "pnlMiddleBottom";
			pnlMiddleBottom.Size = new System.Drawing.Size(450, 30);
			pnlMiddleBottom.TabIndex = 6;
			// 
			// panel1
			// 
			panel1.Controls.Add(lblInputLengthInfo);
			panel1.Dock = System.Windows.Forms.DockStyle.Left;
			panel1.Location = new System.Drawing.Point(0, 1);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(298, 29);
			panel1.TabIndex = 8;
			// 
			// lblInputLengthInfo
			// 
			lblInputLengthInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			lblInputLengthInfo.ForeColor = System.Drawing.Color.Black;
			lblInputLengthInfo.Location = new System.Drawing.Point(0, 0);
			lblInputLengthInfo.Name = "lblInputLengthInfo";
			lblInputLengthInfo.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			lblInputLengthInfo.Size = new System.Drawing.Size(298, 29);
			lblInputLengthInfo.TabIndex = 6;
			lblInputLengthInfo.Text = "0 / 200 byte";
			lblInputLengthInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnOK
			// 
			btnOK.AutoSize = true;
			btnOK.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnOK.DefaultImage")));
			btnOK.Dock = System.Windows.Forms.DockStyle.Right;
			btnOK.FlatAppearance.BorderSize = 0;
			btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
			btnOK.IsSilverMode = false;
			btnOK.Location = new System.Drawing.Point(381, 1);
			btnOK.Name = "btnOK";
			btnOK.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnOK.SilverImage")));
			btnOK.Size = new System.Drawing.Size(69, 29);
			btnOK.TabIndex = 7;
			btnOK.Text = "보내기";
			btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			btnOK.ToolTipText = "";
			btnOK.UseVisualStyleBackColor = true;
			// 
			// lblTopLine1
			// 
			lblTopLine1.BackColor = System.Drawing.Color.FromArgb(160, 160, 160);
			lblTopLine1.Dock = System.Windows.Forms.DockStyle.Top;
			lblTopLine1.Location = new System.Drawing.Point(0, 0);
			lblTopLine1.Name = "lblTopLine1";
			lblTopLine1.Size = new System.Drawing.Size(450, 1);
			lblTopLine1.TabIndex = 4;
			// 
			// pnlTop
			// 
			pnlTop.BackColor = System.Drawing.SystemColors.Control;
			pnlTop.Controls.Add(btn_ShowUser);
			pnlTop.Controls.Add(btn_UserAdd);
			pnlTop.Controls.Add(btn_History);
			pnlTop.Controls.Add(lblUserNames);
			pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			pnlTop.Location = new System.Drawing.Point(0, 0);
			pnlTop.Name = "pnlTop";
			pnlTop.Size = new System.Drawing.Size(450, 25);
			pnlTop.TabIndex = 6;
			// 
			// btn_ShowUser
			// 
			btn_ShowUser.AutoSize = true;
			btn_ShowUser.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_ShowUser.DefaultImage")));
			btn_ShowUser.Dock = System.Windows.Forms.DockStyle.Right;
			btn_ShowUser.FlatAppearance.BorderSize = 0;
			btn_ShowUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btn_ShowUser.Image = ((System.Drawing.Image)(resources.GetObject("btn_ShowUser.Image")));
			btn_ShowUser.IsSilverMode = false;
			btn_ShowUser.Location = new System.Drawing.Point(375, 0);
			btn_ShowUser.Name = "btn_ShowUser";
			btn_ShowUser.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_ShowUser.SilverImage")));
			btn_ShowUser.Size = new System.Drawing.Size(25, 25);
			btn_ShowUser.TabIndex = 15;
			btn_ShowUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			btn_ShowUser.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			btn_ShowUser.ToolTipText = "";
			btn_ShowUser.UseVisualStyleBackColor = true;
			// 
			// btn_UserAdd
			// 
			btn_UserAdd.AutoSize = true;
			btn_UserAdd.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_UserAdd.DefaultImage")));
			btn_UserAdd.Dock = System.Windows.Forms.DockStyle.Right;
			btn_UserAdd.FlatAppearance.BorderSize = 0;
			btn_UserAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btn_UserAdd.Image = ((System.Drawing.Image)(resources.GetObject("btn_UserAdd.Image")));
			btn_UserAdd.IsSilverMode = false;
			btn_UserAdd.Location = new System.Drawing.Point(400, 0);
			btn_UserAdd.Name = "btn_UserAdd";
			btn_UserAdd.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_UserAdd.SilverImage")));
			btn_UserAdd.Size = new System.Drawing.Size(25, 25);
			btn_UserAdd.TabIndex = 17;
			btn_UserAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			btn_UserAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			btn_UserAdd.ToolTipText = "";
			btn_UserAdd.UseVisualStyleBackColor = true;
			// 
			// lblUserNames
			// 
			lblUserNames.BackColor = System.Drawing.Color.Transparent;
			lblUserNames.Dock = System.Windows.Forms.DockStyle.Fill;
			lblUserNames.ForeColor = System.Drawing.Color.White;
			lblUserNames.Location = new System.Drawing.Point(0, 0);
			lblUserNames.Name = "lblUserNames";
			lblUserNames.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			lblUserNames.Size = new System.Drawing.Size(450, 25);
			lblUserNames.TabIndex = 1;
			lblUserNames.Text = "사용자 이름";
			lblUserNames.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlBottom
			// 
			pnlBottom.BackColor = System.Drawing.Color.FromArgb(58, 62, 74);
			pnlBottom.Controls.Add(lblReserveInfo);
			pnlBottom.Controls.Add(chkReserv);
			pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			pnlBottom.Location = new System.Drawing.Point(0, 270);
			pnlBottom.Name = "pnlBottom";
			pnlBottom.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			pnlBottom.Size = new System.Drawing.Size(450, 30);
			pnlBottom.TabIndex = 5;
			// 
			// lblReserveInfo
			// 
			lblReserveInfo.Dock = System.Windows.Forms.DockStyle.Left;
			lblReserveInfo.ForeColor = System.Drawing.Color.White;
			lblReserveInfo.Location = new System.Drawing.Point(84, 0);
			lblReserveInfo.Name = "lblReserveInfo";
			lblReserveInfo.Size = new System.Drawing.Size(334, 30);
			lblReserveInfo.TabIndex = 1;
			lblReserveInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkReserv
			// 
			chkReserv.AutoSize = true;
			chkReserv.Dock = System.Windows.Forms.DockStyle.Left;
			chkReserv.ForeColor = System.Drawing.Color.White;
			chkReserv.Location = new System.Drawing.Point(10, 0);
			chkReserv.Name = "chkReserv";
			chkReserv.Size = new System.Drawing.Size(74, 30);
			chkReserv.TabIndex = 0;
			chkReserv.Text = "예약전송";
			chkReserv.UseVisualStyleBackColor = true;
			// 
			// btn_History
			// 
			btn_History.AutoSize = true;
			btn_History.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_History.DefaultImage")));
			btn_History.Dock = System.Windows.Forms.DockStyle.Right;
			btn_History.FlatAppearance.BorderSize = 0;
			btn_History.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btn_History.Image = ((System.Drawing.Image)(resources.GetObject("btn_History.Image")));
			btn_History.IsSilverMode = false;
			btn_History.Location = new System.Drawing.Point(425, 0);
			btn_History.Name = "btn_History";
			btn_History.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_History.SilverImage")));
			btn_History.Size = new System.Drawing.Size(25, 25);
			btn_History.TabIndex = 18;
			btn_History.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			btn_History.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			btn_History.ToolTipText = "통합보관함";
			btn_History.UseVisualStyleBackColor = true;
			// 
			// frmWriteIPTMessage
			// 
			AllowDrop = true;
			Appearance.BackColor = System.Drawing.Color.White;
			Appearance.Options.UseBackColor = true;
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			ClientSize = new System.Drawing.Size(450, 300);
			Controls.Add(pnlMain);
			Controls.Add(pnlMiddleBottom);
			Controls.Add(pnlTop);
			Controls.Add(pnlBottom);
			Cursor = System.Windows.Forms.Cursors.Arrow;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			KeyPreview = true;
			MinimumSize = new System.Drawing.Size(466, 338);
			Name = "frmWriteIPTMessage";
			Text = "frmMsgBrodcast";
			((System.ComponentModel.ISupportInitialize)repositoryItemZoomTrackBar1).EndInit();
			pnlMain.ResumeLayout(false);
			pnlTimeWin.ResumeLayout(false);
			splitMain.Panel1.ResumeLayout(false);
			splitMain.Panel2.ResumeLayout(false);
			splitMain.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)splitMain).EndInit();
			splitMain.ResumeLayout(false);
			pnlMiddleBottom.ResumeLayout(false);
			pnlMiddleBottom.PerformLayout();
			panel1.ResumeLayout(false);
			pnlTop.ResumeLayout(false);
			pnlTop.PerformLayout();
			pnlBottom.ResumeLayout(false);
			pnlBottom.PerformLayout();
			ResumeLayout(false);
		}
	}
}
