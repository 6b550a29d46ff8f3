/*
 * Shows a top-most popup for one call, filling caller details and up to three past calls from the
 * McidInfo it is given, and follows the user's phone status to drive the caption, the call button
 * and an elapsed-time timer. The constructor wires the control handlers plus the shared MyInfo and
 * CafeCommand events. The CurrentStatus setter records the previous status and then calls
 * SetStatusControl, which sets the caption and CallButtonType and may close the form. Closing is
 * held back while a typed memo is sent: FormClosing cancels the close and sends the memo, and the
 * completion event sets IsSendMemoCompleted and closes again. FormClosed detaches the shared
 * subscriptions so a closed popup stops reacting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Windows.Forms;
using Dorverix.Windows.WM;

namespace Dorverix.CafeMessenger
{
	/// <summary>
	/// 수신팝업창(PC화면팝업)
	/// </summary>
	internal partial class frmNotifyMcid : UxForm, ISupportPicture
	{
		/// <summary>
		/// Slide-in flags passed to AnimateWindow in OnShown.
		/// </summary>
		private AnimateFlag AnimateFlag = AnimateFlag.AW_SLIDE | AnimateFlag.AW_VER_NEGATIVE;
		private AnimateFlag CloseAnimateFlag = AnimateFlag.AW_SLIDE | AnimateFlag.AW_HIDE | AnimateFlag.AW_VER_POSITIVE;

		/// <summary>
		/// Mcid정보
		/// </summary>
		public McidInfo Info { get; set; }

		/// <summary>
		/// 지난 상태
		/// </summary>
		public PhoneStatusType PastStatus { get; set; }
		/// <summary>
		/// Holds the enum's default value until the constructor's first assignment, so that default
		/// becomes the first PastStatus.
		/// </summary>
		private PhoneStatusType _currentStatus;

		/// <summary>
		/// 현재 상태
		/// </summary>
		public PhoneStatusType CurrentStatus
		{
			get
			{
				return _currentStatus;
			}
			set
			{
				// The old value is kept so SetStatusControl can tell an Idle that follows Active,
				// which shows the elapsed time, from an Idle that follows ringing.
				PastStatus = _currentStatus;
				_currentStatus = value;
				
				this.SetStatusControl();
			}
		}

		private CallButtonTypes _callButtonType = CallButtonTypes.Closed;

		/// <summary>
		/// 전화버튼 타입
		/// </summary>
		public CallButtonTypes CallButtonType
		{
			get
			{
				return _callButtonType;
			}
			set
			{
				_callButtonType = value;
				// Only Closed touches Enabled, so once the button is Closed it stays disabled
				// whatever type is set later.
				switch (value)
				{
					case CallButtonTypes.Answer:
						btn_Call.BackColor = Color.FromArgb(14, 181, 95);
						btn_Call.Text = " 전화받기";
						btn_Call.Image = Localizer.Active.GetImage("hang_on");
						break;
					case CallButtonTypes.HangUp:
						btn_Call.BackColor = Color.FromArgb(232, 63, 60);
						btn_Call.Text = " 전화끊기";
						btn_Call.Image = Localizer.Active.GetImage("hang_up");
						break;
					case CallButtonTypes.Closed:
						btn_Call.BackColor = Color.FromArgb(129, 144, 156);
						btn_Call.Text = " 통화종료";
						btn_Call.Image = Localizer.Active.GetImage("hang_up");
						btn_Call.Enabled = false;
						break;
				}
			}
		}

		/// <summary>
		/// CafeCommand 대리자
		/// </summary>
		public new static CafeCommand Command
		{
			get
			{
				// Static and shared by every popup, so handlers on its events hear completions
				// started by other instances.
				return SystemLoader.CafeCommand;
			}
		}

		/// <summary>
		/// Caption
		/// </summary>
		public string Caption
		{
			set
			{
				this.Text = value;
			}
		}

		/// <summary>
		/// Starts true to match the 560-wide designer layout, in which the history half is visible.
		/// </summary>
		private bool _isOpen = true;

		/// <summary>
		/// 히스토리창 열림여부
		/// </summary>
		public bool IsOpen
		{
			get
			{
				return _isOpen;
			}
			set
			{
				_isOpen = value;

				this.SuspendLayout();

				if (value)
				{
					btn_Open_Close.BackgroundImage = Localizer.Active.GetImage("close_history");
					// Each assignment shifts by the 280-pixel history width regardless of the
					// previous value, so the right edge stays put only when the value is toggled.
					// For example, X=1000 and width 280 become X=720 and width 560.
					this.Location = new Point(this.Location.X - 280, this.Location.Y);
					this.Width = this.Width + 280;
				}
				else
				{
					btn_Open_Close.BackgroundImage = Localizer.Active.GetImage("show_history");
					this.Location = new Point(this.Location.X + 280, this.Location.Y);
					this.Width = this.Width - 280;
				}

				this.ResumeLayout();
			}
		}

		/// <summary>
		/// 호전환 타입
		/// </summary>
		public TransferTypes TransferType { get; set; }

		/// <summary>
		/// 생성자
		/// </summary>
		public frmNotifyMcid(McidInfo info)
		{
			// Must run first, because every line below uses designer controls.
			this.InitializeComponent();

			// SetStatusControl reads Info.CallType for a Held status without a null check, while
			// SetMcidInfo tolerates a null Info.
			Info = info;

			// The designer interval is 1000 ms. The timer is started only when the status becomes
			// Active.
			this.timer_sec.Tick += TimerTick;

			this.picUser.Image = ResManager.GetMcidImage("default_picture");
			this.lbl_Name_Position.Text = string.Empty;
			this.lbl_Dept_Team.Text = string.Empty;
			this.lbl_Etc.Text = string.Empty;
			this.lbl_ExtensionNo.Text = string.Empty;
			this.lbl_MobileNo.Text = string.Empty;
			this.Icon = ResManager.GetIcon("dialing");
			this.TransferType = TransferTypes.General;
			// Applies the status current at creation, before the PhoneStatusChanged handler below
			// is attached.
			this.CurrentStatus = MyInfo.Instance.PhoneStatus;
			// Shrinks the designer layout to hide the history half before OnShown computes the
			// window position from this width.
			this.IsOpen = false;

			this.lbl_Memo.Click += lbl_Memo_Click;
			this.btn_Transfer.Click += Transfer_Click;
			this.btn_Chat.Click += BottomMenuClicked;
			this.btn_Message.Click += BottomMenuClicked;
			this.btn_UserAdd.Click += BottomMenuClicked;
			this.btn_UserInfo.Click += BottomMenuClicked;
			this.btn_Call.Click += CallButtonClicked;
			this.btn_Open_Close.Click += Open_Close_Click;
			// Both shared subscriptions are removed in FormClosed.
			MyInfo.Instance.PhoneStatusChanged += Instance_PhoneStatusChanged;
			Command.McidInsertMemoCompleted += McidInsertMemoCompleted;
			this.FormClosed += frmNotifyMcid6_FormClosed;
			this.FormClosing += frmNotifyMcid6_FormClosing;
		}

		/// <summary>
		/// 메모영역 마우스 클릭후 에디트 활성화
		/// </summary>
		void lbl_Memo_Click(object sender, EventArgs e)
		{
			// The hint label overlays the hidden memo box, and clicking it swaps them for good.
			this.lbl_Memo.Visible = false;
			this.txt_Memo.Visible = true;
			this.txt_Memo.Focus();
		}

		/// <summary>
		/// 호전환 클릭
		/// </summary>
		void Transfer_Click(object sender, EventArgs e)
		{
			using (frmTransferSearch dlg = new frmTransferSearch(Command))
			{
				dlg.StartPosition = FormStartPosition.CenterScreen;
				// The dialog starts with the current memo and may return an edited one, which is
				// the memo sent with the transfer.
				dlg.Memo = this.txt_Memo.Text;
				DialogResult dr = dlg.ShowDialog();
				if (dr == DialogResult.OK)
				{
					// OK with no telephone ends without a transfer.
					if (string.IsNullOrEmpty(dlg.Telephone))
					{
						return;
					}
					// The handler removes itself after its first completion.
					Command.McidConsultTransferCompleted += McidConsultTransferCompleted;
					Command.McidTransfer(this, (int)TransferType, dlg.Telephone, this.Info.CallID, dlg.Memo, null);
				}
			}
		}

		private void McidConsultTransferCompleted(object sender, CommandEventArgs e)
		{
			// A completion can arrive on another thread after the form is closed, so the disposed
			// check comes before Invoke.
			if (this.IsDisposed)
			{
				return;
			}
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<CommandEventArgs>(McidConsultTransferCompleted), new object[] { sender, e });
				return;
			}

			object result = e.Tag;
			Command.McidConsultTransferCompleted -= McidConsultTransferCompleted;
		}

		void Open_Close_Click(object sender, EventArgs e)
		{
			this.IsOpen = !this.IsOpen;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			try
			{
				// Uses the width already reduced by IsOpen=false in the constructor.
				this.Location = SkinNotifyForm.GetWindowLocation(0, this.Width, this.Height);
				// An exception here is only logged, and if it comes before SetMcidInfo the labels
				// stay empty as the constructor left them.
				Dorverix.Windows.Win32.AnimateWindow(this.Handle, 200, (int)AnimateFlag);
				this.SetMcidInfo();
			}
			catch (System.Exception ex)
			{
				LogUtil.ERROR("[frmNotifyMcid.OnShown] Ex:{0}", ex);
			}
		}

		private void SetMcidInfo()
		{
			if (this.Info == null)
			{
				LogUtil.DLog.WARN("[frmNotifyMcid6.SetMcidInfo] Mcid Info Null ");
				return;
			}

			// Employee and Steering are filled from EmployeeInfo and request a picture, with this
			// form as the ISupportPicture target. Other caller types show only the formatted
			// telephone.
			switch (Info.McidType)
			{
				case McidType.Employee:
				case McidType.Steering:
					{
						this.lbl_Name_Position.Text = string.Format("{0} {1}", Info.EmployeeInfo.Name, Info.EmployeeInfo.Position);
						this.lbl_Dept_Team.Text = string.Format("{0}", Info.EmployeeInfo.Department);
						this.lbl_ExtensionNo.Text = Info.EmployeeInfo.Extension;
						this.lbl_MobileNo.Text = CoreUtils.ConvertPhoneNumber(Info.EmployeeInfo.Mobile);

						PictureManager.RequestPicture(this, this.Info.EmployeeInfo.No, new UserPictureInfo(Info.EmployeeInfo.Picture));
					}
					break;
				default:
					{
						this.lbl_MobileNo.Text = CoreUtils.ConvertPhoneNumber(Info.Telephone);
					}
					break;
			}

			// Any label equal to the number the call is on is shown in red. For a non-employee,
			// the mobile label was just set from that same number, so it turns red whenever it is
			// not empty.
			string telephone = CoreUtils.ConvertPhoneNumber(Info.Telephone);
			if (!string.IsNullOrEmpty(this.lbl_ExtensionNo.Text) && this.lbl_ExtensionNo.Text == telephone)
			{
				this.lbl_ExtensionNo.ForeColor = Color.Red;
			}

			if (!string.IsNullOrEmpty(this.lbl_MobileNo.Text) && this.lbl_MobileNo.Text == telephone)
			{
				this.lbl_MobileNo.ForeColor = Color.Red;
			}

			this.SetBottomMenu();

			// Each of the three slots is filled only when the list has that index and a non-null
			// entry, and entries past the third are ignored. CallHistoryList itself must not be
			// null.
			if (this.Info.CallHistoryList.Count > 0 && this.Info.CallHistoryList[0] != null)
			{
				this.mcidHistoryItem1.SetInfo(this.Info.CallHistoryList[0]);
			}
			if (this.Info.CallHistoryList.Count > 1 && this.Info.CallHistoryList[1] != null)
			{
				this.mcidHistoryItem2.SetInfo(this.Info.CallHistoryList[1]);
			}
			if (this.Info.CallHistoryList.Count > 2 && this.Info.CallHistoryList[2] != null)
			{
				this.mcidHistoryItem3.SetInfo(this.Info.CallHistoryList[2]);
			}
		}

		private void SetBottomMenu()
		{
			// Steering falls to the default branch and gets the external-caller menu, even though
			// its labels come from EmployeeInfo.
			switch (this.Info.McidType)
			{
				case McidType.Employee:
					this.btn_Chat.Enabled = true;
					this.btn_Message.Enabled = true;
					this.btn_UserAdd.Enabled = false;
					this.btn_UserInfo.Enabled = true;
					break;
				default:
					this.btn_Chat.Enabled = false;
					this.btn_Message.Enabled = false;
					this.btn_UserAdd.Enabled = true;
					this.btn_UserInfo.Enabled = false;
					break;
			}
		}

		private void BottomMenuClicked(object sender, EventArgs e)
		{
			// The delegate's BeginInvoke runs the action on a pool thread, so the click handler
			// returns immediately.
			new MethodInvoker(() =>
			{
				Button btn = sender as Button;
				if (btn == null)
				{
					return;
				}

				// All four buttons wired to this handler have a Tag. btn_Transfer has none but
				// uses Transfer_Click.
				string tag = btn.Tag.ToString();
				
				// The same user is built from EmployeeInfo for every tag.
				UserInfo user = new UserInfo();
				user.ID = this.Info.EmployeeInfo.No;
				user.Department = this.Info.EmployeeInfo.Department;
				user.MobileNo = this.Info.EmployeeInfo.Mobile;
				user.Name = this.Info.EmployeeInfo.Name;
				user.Position = this.Info.EmployeeInfo.Position;
				user.UserType = UserType.Employee;
				ActionEventArgs args = null;
				// Chatting and write_message take an array of users, user_info and user_add take a
				// single user, and unknown tags carry null.
				switch (tag)
				{
					case "chatting":
					case "write_message":
						args = new ActionEventArgs(this, sender, tag, new UserInfo[] { user });
						break;
					case "user_info":
					case "user_add":
						args = new ActionEventArgs(this, sender, tag, user);
						break;
					default:
						args = new ActionEventArgs(this, sender, tag, null);
						break;
				}

				if (args == null || args.Handled)
				{
					return;
				}

				ActionManager.ActionProc(sender, args);
			}).BeginInvoke(null, null);
		}

		void Instance_PhoneStatusChanged(object sender, EventArgs e)
		{
			if (this.IsDisposed)
			{
				return;
			}
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(Instance_PhoneStatusChanged), new object[] { sender, e });
				return;
			}

			// Rereads the live status rather than anything in the event args.
			this.CurrentStatus = MyInfo.Instance.PhoneStatus;
		}

		private void SetStatusControl()
		{
			switch (this.CurrentStatus)
			{
				// A Held call that is neither OutBound nor InBound leaves the caption and button
				// unchanged.
				case PhoneStatusType.Held:
					{
						if (this.Info.CallType == CallType.OutBound)
						{
							this.Caption = "발신중...";
							this.CallButtonType = CallButtonTypes.HangUp;
						}

						if (this.Info.CallType == CallType.InBound)
						{
							this.Caption = "수신중...";
							this.CallButtonType = CallButtonTypes.Answer;
						}
					}
					break;
				case PhoneStatusType.Idle:
					{
						if (this.timer_sec != null)
						{
							this.timer_sec.Stop();
						}
						if (this.PastStatus == PhoneStatusType.Active)
						{
							// ElapsedTime is whatever TimerTick wrote last. If the call ends
							// before the first tick, it is still null and the caption reads " |
							// 통화종료".
							this.Caption = string.Format("{0} | 통화종료", this.ElapsedTime);
						}
						else
						{
							this.Caption = "통화종료";
						}

						this.CallButtonType = CallButtonTypes.Closed;

						// While the memo has focus the popup stays open with a Closed button. The
						// later manual close goes through FormClosing, which sends the memo.
						if (this.txt_Memo.Focused)
						{
							// 메모에 포커스가 잡혀있다면 Close() 보류
						}
						else
						{
							this.Close();
						}
					}
					break;
				case PhoneStatusType.Active:
					// TimerTick measures from this moment, and its first tick comes one interval
					// later.
					this.CallActiveTime = DateTime.Now;
					this.CallButtonType = CallButtonTypes.HangUp;
					this.btn_Transfer.Enabled = true;
					this.timer_sec.Start();
					break;
			}
		}

		/// <summary>
		/// 통화시간
		/// </summary>
		public string ElapsedTime { get; set; }

		/// <summary>
		/// 통화진입시간
		/// </summary>
		public DateTime CallActiveTime { get; set; }

		/// <summary>
		/// 전화버튼 클릭
		/// </summary>
		private void CallButtonClicked(object sender, EventArgs e)
		{
			// Closed does nothing here. Its button is disabled anyway.
			switch (this.CallButtonType)
			{
				case CallButtonTypes.Answer:
					Command.AnswerCall(this, this.Info.CallID);
					break;
				case CallButtonTypes.HangUp:
					Command.HangUp(this, this.Info.CallID);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// 타이머 틱
		/// </summary>
		void TimerTick(object sender, EventArgs e)
		{
			DateTime now = DateTime.Now;
			TimeSpan ts = now.Subtract(this.CallActiveTime);
			// Shows only the minutes and seconds components, so a call of 1 h 2 min 5 s displays
			// as "02:05".
			string elapsedTime = string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
			this.ElapsedTime = elapsedTime;
			this.Caption = string.Format("{0} | 통화중...", this.ElapsedTime);
		}

		/// <summary>
		/// 메모가 있을경우 저장
		/// </summary>
		public bool IsSendMemoCompleted { get; set; }

		private bool _isMemoSendPending;

		/// <summary>
		/// 폼이 닫히기 전에...
		/// </summary>
		private void frmNotifyMcid6_FormClosing(object sender, FormClosingEventArgs e)
		{
			// On the first close with unsent text, the pending flag is set, the trimmed memo is
			// sent and the close is cancelled. A whitespace-only memo still counts as text and is
			// sent as an empty string.
			if (!this.IsSendMemoCompleted && !string.IsNullOrEmpty(this.txt_Memo.Text))
			{
				_isMemoSendPending = true;
				Command.McidInsertMemo(this, CommandDataType.TerminateNotifyType, this.Info.CallID, this.txt_Memo.Text.Trim(), string.Empty);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// 메모전송 완료 후
		/// </summary>
		private void McidInsertMemoCompleted(object sender, CommandEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler<CommandEventArgs>(McidInsertMemoCompleted), new object[] { sender, e });
				return;
			}

			// Only the popup that sent a memo reacts to the shared completion event.
			if (!_isMemoSendPending)
			{
				return;
			}

			// Set before Close so the next FormClosing lets the form close.
			this.IsSendMemoCompleted = true;
			this.Close();
		}

		/// <summary>
		/// 폼이 닫힌 후
		/// </summary>
		private void frmNotifyMcid6_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Detaching the shared events stops later status changes or memo completions from
			// reaching this closed form.
			this.timer_sec.Stop();
			this.btn_Call.Click -= CallButtonClicked;
			MyInfo.Instance.PhoneStatusChanged -= Instance_PhoneStatusChanged;
			Command.McidInsertMemoCompleted -= McidInsertMemoCompleted;
		}

		public event EventHandler<UserInfoEventArgs> RequestPicture;

		/// <summary>
		/// 사진 표출
		/// </summary>
		public void SetPicture(string userId, string filePath)
		{
			Bitmap maskedImage = null;
			// Scales the image to the picture box size with a white background.
			this.picUser.Image = ImagePaint.GetDorverixPicture(filePath, this.picUser.Width, this.picUser.Height, Color.White, false, out maskedImage);
		}
	}
}
