/*
 * Shows the SMS compose window. It has a message box limited by EUC-KR byte count, a sender
 * number, an optional reservation time, and a separate receiver list window that the form creates
 * and keeps in _frmReceiver. Users can be added through the search window, by drag and drop onto
 * the main panel, or through the UserAdd overloads, and each path hands off to the receiver
 * window. Sending builds a ShortMessageData from the form state and passes it to the shared
 * CafeCommand. Its completion event comes back to SendMessageCompleted, possibly on another
 * thread, and that handler is unsubscribed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors.Repository;

using Dorverix.Data;
using Dorverix.Windows.Forms;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger
{
    /// 
    /// SMS 쪽지 발송 창
    /// 
    internal class frmWriteShortMessage : UxForm
    {
        #region 멤버필드

        /// 
        /// 창 닉네임
        /// 
        private const string FormNickName = "frmMsgBroadcast";

        /// 
        /// 사용자 검색창
        /// 
        private frmSearch _frmSearch = null;
        /// 
        /// 수신인 목록
        /// 
        private frmWriteShortMessageReceiver _frmReceiver = null;
        /// 
        /// 입력창 길이
        /// 
        private int _currentLen = 0;
        /// 
        /// 예약 발송 시간
        /// 
        private DateTime _reservTime;
        /// 
        /// 길이 계산용 인코딩
        /// 
        private Encoding _enc = Encoding.GetEncoding("euc-kr");

        /// 
        /// 최대 길이
        /// 
        public int MaxLength { get; set; }

        #endregion

        #region 컨스트럭터
        /// 
        /// 생성자
        /// 
        public frmWriteShortMessage()
        {
            // The nickname is set first because WindowPosManager restores this window's size and
            // position under the same FormNickName key, and OnFormClosing saves them under it.
            this.NickName = FormNickName;
            this.InitializeComponent();
            this.SuspendLayout();

            // Creating the receiver window here means _frmReceiver is set once construction ends,
            // which UserAdd and the drag and drop handler rely on; the Shown handler calls this
            // again to bring it forward.
            this.ShowReceiverList();

            this.Text = GetStr("Sid.Frm_Sms_Caption");

            // MaxLength is a byte limit counted in EUC-KR, not a character limit and not the
            // TextBox's own MaxLength; 80 bytes hold 80 ASCII characters or 40 Hangul syllables.
            this.MaxLength = MyInfo.Instance.Auth.SupportMMS ? 1000 : 80;
            this.pnlTop.Height = UIUtils.GetTopPanelHeight();
            this.btnOK.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_UserAdd.IsSilverMode = UIUtils.IsSilverMode;
            this.btn_ShowUser.IsSilverMode = UIUtils.IsSilverMode;
            this.pnlTimeWin.Visible = false;
            
            // 전송 완료 이벤트 수신
            Command.SendMessageServiceCompleted += new EventHandler<Dorverix.CafeMessenger.Commands.Events.MessageServiceEventArgs>(SendMessageCompleted);

            // 기존 창 크기 및 위치 로드 및 설정
            Dorverix.CafeMessenger.Manager.WindowPosManager.SetWindow(this, FormNickName);

            #region 횟수제한 자료 처리
            // Shows how many sends remain, from the stored "sendedSMS" count and the configured
            // limit; a limit of -1 hides the label instead.
            this.SetLimitCount(
                DataManager.CountInfoManager.GetCount("sendedSMS"),
                MyInfo.Instance.Config.SmsSendLimit);
            #endregion 횟수제한 자료 처리            

            #region 발송번호 처리
            // Picks the default sender number from the configured type; a value other than Mobile
            // or Telephone leaves the text set in InitializeComponent.
            switch (MyInfo.Instance.Config.SmsSendNumType)
            {
                case Dorverix.CafeMessenger.Data.SmsSendNumberType.Mobile:
                    {
                        // With no mobile number on record, the mobile case falls back to the
                        // telephone number with its prefix.
                        if (string.IsNullOrEmpty(MyInfo.Instance.MobileNo))
                        {
                            this.txtSender.Text = ClientUtils.ConvertPhoneNumberFullMode(MyInfo.Instance.Telephone1WithPrefix);                            
                        }
                        else
                        {
                            this.txtSender.Text = ClientUtils.ConvertPhoneNumberFullMode(MyInfo.Instance.MobileNo);
                        }
                    }
                    break;
                case Dorverix.CafeMessenger.Data.SmsSendNumberType.Telephone:
                    this.txtSender.Text = ClientUtils.ConvertPhoneNumberFullMode(MyInfo.Instance.Telephone1WithPrefix);
                    break;               
            }
           
            // The sender number can be edited only when the configuration allows it.
            this.txtSender.ReadOnly = !MyInfo.Instance.Config.SmsSendNumModify;
            this.txtSender.KeyPress += (snd, ev) =>
            {
                // Keystrokes with Ctrl held pass through so clipboard shortcuts still work;
                // otherwise only digits, Backspace and '-' are accepted, and setting Handled drops
                // any other character.
                if ((ModifierKeys & Keys.Control) != Keys.Control
                    && !char.IsDigit(ev.KeyChar)
                    && ev.KeyChar != Convert.ToChar(Keys.Back)
                    && ev.KeyChar != Convert.ToChar('-'))
                {
                    ev.Handled = true;
                }
            };
            #endregion 발송번호 처리
            this.ResumeLayout();
        }
        #endregion

        #region 색상 처리
        /// 
        /// 스킨 색상
        /// 
        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                // The base setter runs first, then the top panel takes the same skin color.
                this.pnlTop.BackColor = value;
            }
        }

        /// 
        /// 강조 색상
        /// 
        public override Color HighlightColor
        {
            set
            {
                base.HighlightColor = value;
                // The main panel behind the message box takes the highlight color.
                this.pnlMain.BackColor = value;
            }
        }
        #endregion 색상 처리

        protected override void ControlEventProcess()
        {
            #region 창 이벤트
            // Shown fires after the form is visible, so calling ShowReceiverList again brings the
            // receiver window in front of this form.
            this.Shown += (snd, ev) => { this.ShowReceiverList(); };            
            #endregion 창 이벤트 

            #region 메시지 창 이벤트
            this.btn_ShowUser.Click += (snd, ev) =>
            {
                // The button toggles the receiver window: it is hidden when visible, otherwise
                // shown again or created.
                if (this._frmReceiver != null && this._frmReceiver.Visible)
                {
                    this._frmReceiver.Visible = false;
                }
                else
                {
                    this.ShowReceiverList();
                }
            };

            this.btn_UserAdd.Click += (snd, ev) =>
            {
                BtnUserAddClick();
            };
            
            // 보내기
            this.btnOK.Click += (snd, ev) => 
            {
                this.MessageSend(); 
            };
                     
            // 입력버퍼 글씨체크 
            this.txtMessage.KeyPress += (snd, ev) =>
            {                
                // Blocks a keystroke that would push the byte count over MaxLength; _currentLen
                // holds the count of the text before this key. Example with MaxLength 80 and
                // _currentLen 79: an ASCII letter adds 1 byte and is accepted, while a Hangul
                // syllable adds 2, totals 81 and is dropped. Backspace is always let through.
                // Pasted text does not raise KeyPress and is cut in TextChanged instead.
                int cnt = this._enc.GetByteCount(new char[] { ev.KeyChar });
                int total = _currentLen + cnt;

                if (total > this.MaxLength &&
                    ev.KeyChar != Convert.ToChar(Keys.Back))
                {
                    ev.Handled = true;
                }
            };
            
            this.txtMessage.TextChanged += (snd, ev) =>
            {
                // Line breaks are counted as a single "\n", so each break costs 1 byte rather than
                // 2 for "\r\n"; "가\r\n나" counts as 5 bytes.
                var text = this.txtMessage.Text.Replace(Environment.NewLine, "\n");
                // _currentLen is the running byte count that KeyPress checks and that MessageSend
                // uses to choose SMS or MMS.
                this._currentLen = this._enc.GetByteCount(text);
                
                if (_currentLen > this.MaxLength)
                {
                    // Walks the text one character at a time, adding byte counts until the next
                    // character would overflow. Example with MaxLength 80, 79 ASCII letters and
                    // then a Hangul syllable: after 79 characters bytes is 79, the syllable would
                    // make 81, so cut stays 79.
                    int cut = 0;
                    int bytes = 0;
                    while (cut < text.Length && bytes + _enc.GetByteCount(text.Substring(cut, 1)) <= this.MaxLength)
                    {
                        bytes += _enc.GetByteCount(text.Substring(cut, 1));
                        cut++;
                    }
                    // The text is cut after the last whole character that fits in MaxLength bytes,
                    // with line breaks restored. Setting Text here raises TextChanged again, and
                    // that call recounts the shorter text.
                    this.txtMessage.Text = text.Substring(0, cut).Replace("\n", Environment.NewLine);
                    this.txtMessage.SelectionStart = this.txtMessage.MaxLength;
                    _currentLen = bytes;
                }
                
                // Shows used and maximum bytes with thousands separators, such as "1,000" for the
                // larger limit; this is the same label SetLimitCount writes, so typing replaces
                // the remaining-count text.
                lblInputLengthInfo.Text = string.Format("{0}/{1} {2}",
                    this._currentLen.ToString("#,##0"),
                    this.MaxLength.ToString("#,##0"),
                    GetStr("Sid.Frm_Sms_Bytes"));
            };

            this.chkReserv.CheckedChanged += (snd, ev) =>
            {
                // Checking the box opens the time panel and shows _reservTime, which holds
                // DateTime.MinValue until a time has been accepted with the reserve button.
                pnlTimeWin.Visible = chkReserv.Checked;
                if (chkReserv.Checked)
                {
                    lblReserveInfo.Text = _reservTime.ToString(GetStr("Sid.Frm_Sms_AppointFormat"));
                }
                else
                {
                    lblReserveInfo.Text = string.Empty;
                }
            };

            this.btnReserv.Click += (snd, ev) =>
            {
                DateTime date = this.dtp_date.Value;
                DateTime time = this.dtp_time.Value;

                // Joins the date part of dtp_date with the time of day from dtp_time, since each
                // picker carries a full DateTime.
                DateTime target = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
                // A reservation must be more than 30 minutes ahead. Example: at 14:00, a pick of
                // 14:20 is 20 minutes away and is refused with a message, while 14:45 is stored,
                // shown in the label, and closes the panel.
                if (target.Subtract(DateTime.Now).TotalMinutes > 30)
                {
                    this._reservTime = target;
                    lblReserveInfo.Text = _reservTime.ToString(GetStr("Sid.Frm_Sms_AppointFormat"));
                    pnlTimeWin.Visible = false;
                }
                else
                {
                    string Caption = GetStr("Sid.Frm_Sms_AppointCap");
                    ClientUtils.ShowMessage(this, GetStr("Sid.Frm_Sms_Warn_AppointTime"), Caption,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            };

            #endregion 메시지 창 이벤트

            #region 사용자 추가 이벤트
            
            this.pnlMain.DragEnter += (snd, ev) =>
            {
                // Only tree nodes, arrays of tree nodes and data rows are accepted as drops; other
                // data leaves Effect unchanged and shows the No cursor.
                if (ev.Data.GetDataPresent(typeof(Dorverix.Windows.Forms.TreeNode))
                    || ev.Data.GetDataPresent(typeof(Dorverix.Windows.Forms.TreeNode[]))
                    || ev.Data.GetDataPresent(typeof(DataRow)))
                {
                    ev.Effect = DragDropEffects.Copy;
                    this.Cursor = Cursors.Hand;
                }
                else
                {
                    this.Cursor = Cursors.No;
                }
            };

            this.pnlMain.DragDrop += (snd, ev) =>
            {
                // The receiver window is shown first so the dropped data lands in a window the
                // user can see.
                this.ShowReceiverList();
                this._frmReceiver.UserDragDrop(ev);
            };

            #endregion 사용자 추가 이벤트
        }

        private void ShowReceiverList()
        {
            // The first call creates and shows the receiver window with its close box off; later
            // calls reuse the same instance, make it visible, activate it and bring it to the
            // front.
            if (this._frmReceiver == null)
            {
                this._frmReceiver = new frmWriteShortMessageReceiver(this);
                this._frmReceiver.CloseBox = false;
                this._frmReceiver.Show();
            }
            else
            {
                this._frmReceiver.Visible = true;
                this._frmReceiver.Activate();
                this._frmReceiver.Show();

                ClientUtils.BringToFront(this._frmReceiver.Handle);
            }
        }

        /// 
        /// 메시지 한계에 관한 정보 표시
        /// 
        /// 보낸 메세지 건수
        /// 보낼 수 있는 최대 메시지 건수
        public void SetLimitCount(int cnt, int limit)
        {
            // Example: cnt 3 and limit 10 show the localized remaining-count caption followed by
            // "7/10".
            if (limit != -1)
            {
                this.lblInputLengthInfo.Visible = true;
                this.lblInputLengthInfo.Text = string.Format("{0}: {1}/{2}",
                    GetStr("Sid.Frm_Sms_RemainCount"), limit - cnt, limit);
            }
            else
            {
                this.lblInputLengthInfo.Visible = false;
            }
        }
        
        /// 
        /// 폼 비표시후 제거
        /// 
        private void InternalDispose()
        {
            // 전송 완료 이벤트 수신자 제거
            Command.SendMessageServiceCompleted -= new EventHandler<Dorverix.CafeMessenger.Commands.Events.MessageServiceEventArgs>(SendMessageCompleted);
            // Both handlers are removed here. The command is shared and reached through a static
            // property, so its event list would otherwise keep calling SendMessageCompleted on
            // this form after disposal.
            UIUtils.SizeModeChanged -= new EventHandler(SizeModeChanged);
            
            GC.Collect();
        }

        /// 
        /// 폼 제거시 별도 처리 내역
        /// 
        /// 이벤트 인자
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // 창 닫기 거부일 경우는 창 크기 및 위치 저장 안함
            if (e.Cancel == false)
            {
                Dorverix.CafeMessenger.Manager.WindowPosManager.SaveWindow(this, FormNickName);
            }
        }

        #region WinForms/WPF 구분 없이 사용할 수 있는 것 아닌 것으로 보임
        /// 
        /// 언어팩 로컬라이징 문구 가져오기
        /// 
        /// 식별자
        /// 언어팩 문구
        private string GetStr(string name)
        {
            // Looks up the language pack text for an identifier such as "Sid.Frm_Sms_Caption".
            return Localizer.GetString(name);
        }

        #endregion
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        #region 사용자 추가 버튼(ImageTextButton btn_UserAdd) 관련 메서드
        /// 
        /// 사용자 추가 버튼(ImageTextButton btn_UserAdd) Click 이벤트에 대한 내부 구현
        /// 
        private void BtnUserAddClick()
        {
            // 실행 불가 상황이면 즉시 종료
            if (this._frmSearch != null)
            {
                // Only one search window is open at a time; a second click activates the open one
                // instead of creating another.
                this._frmSearch.Activate();
                return;
            }

            // 사용자 검색창 생성
            this._frmSearch = new frmSearch(frmSearch.OpenType.UserSelect);

            // 닫기 이벤트 연결
            this._frmSearch.FormClosed += (sender2, e2) =>
            {
                // Only a close with DialogResult.OK adds anyone. Rows whose origin type is not
                // UserType.USER are skipped, and the rest become UserInfo objects passed to
                // UserAdd.
                if (this._frmSearch.DialogResult == DialogResult.OK)
                {
                    UserInfo info;
                    List<UserInfo> infos = new List<UserInfo>();

                    foreach (DataRow user in this._frmSearch.UserList)
                    {
                        if (UserTable.GetOriginUserType(user) == UserType.USER)
                        {
                            info = new UserInfo();
                            info.SetData(user);
                            infos.Add(info);
                        }
                    }

                    UserAdd(infos.ToArray());
                }

                // Disposing the window and clearing the field lets the next click open a fresh
                // search window.
                this._frmSearch.Dispose();
                this._frmSearch = null;
            };

            // 대화창 표시
            this._frmSearch.Show(this);
        }

        public void UserAdd(UserInfo[] infos)
        {
            // Forwards to the receiver window, which holds the receiver rows that MessageSend
            // reads back.
            this._frmReceiver.UserAdd(infos);
        }

        public void UserAdd(string[] users)
        {
        }

        public void UserAdd(Dorverix.Windows.Forms.TreeNode[] nodes)
        {
            this._frmReceiver.UserAdd(nodes);
        }
        #endregion 사용자 추가 버튼(ImageTextButton btn_UserAdd) 관련 메서드

        #region 보내기 버튼(ImageTextButton btnOK) 관련 메서드

        /// 
        /// 쪽지 보내기 버튼 클릭
        /// 
        private void MessageSend()
        {
            string msg = string.Empty;
            // Checks run in order and stop at the first failure: no receivers, a blank message
            // (whitespace only counts as blank), then a reserved time less than 30 minutes away.
            // The chosen warning is shown at the end of the method.
            DataRow[] receivers = (this._frmReceiver != null) ? this._frmReceiver.Receivers : null;

            if (receivers == null || receivers.Length == 0)
            {
                msg = GetStr("Sid.Frm_Sms_Warn_ReceiverEmpty");
            }
            else if (this.txtMessage.Text.Trim().Length == 0)
            {
                msg = GetStr("Sid.Frm_Sms_Warn_MsgEmpty");
            }
            else if (chkReserv.Checked && this._reservTime.Subtract(DateTime.Now).TotalMinutes < 30)
            {
                // If the box is checked but no time was ever accepted, _reservTime is still
                // DateTime.MinValue, the difference is negative, and this warning appears.
                msg = GetStr("Sid.Frm_Sms_Warn_AppointTime");
            }
            else
            {
                ShortMessageData data = new ShortMessageData();
                data.fromNM = MyInfo.Instance.Name;
                data.fromNo = this.txtSender.Text;
                // The type follows the byte count: up to 80 bytes is SMS and more is MMS. Without
                // MMS support MaxLength is 80, so those accounts send SMS.
                data.type = (this._currentLen <= 80) ? SmsSendType.SMS : SmsSendType.MMS;
                data.msg = this.txtMessage.Text;
                
                foreach (DataRow receiver in receivers)
                {
                    // Each receiver's name comes from "uNM" and its number from "tel1" with dashes
                    // removed, so "02-123-4567" is sent as "021234567".
                    data.to.Add(new ShortMessageData.ReceiverData()
                    {
                         nm = DataRowUtils.GetString(receiver, "uNM"),
                         no = DataRowUtils.GetString(receiver, "tel1").Replace("-", "")
                    });
                }

                // Without a reservation data.time is left unset; with one, the stored time is
                // formatted as "yyyy-MM-dd HH:mm:ss".
                if (chkReserv.Checked)
                {
                    data.time = _reservTime.ToString("yyyy-MM-dd HH:mm:ss");
                }

                // A successful hand-off returns without a message box; the result arrives later
                // through SendMessageCompleted.
                Command.SendMessageService(this, data);
                return;
            }

            ClientUtils.ShowMessage(this, msg, string.Format("{0} {1}", this.Text, GetStr("Sid.Frm_Txt_Information")),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private static Dorverix.CafeMessenger.Commands.CafeCommand Command
        {
            get
            {
                // Each access reads the shared CafeCommand from SystemLoader, and both subscribing
                // and unsubscribing go through it.
                return CafeMessenger.SystemLoader.CafeCommand;
            }
        }

        /// 
        /// 메시지 전송 완료 이벤트.
        /// 
        /// 이벤트 발신자
        /// 커멘드 이벤트 인자
        private void SendMessageCompleted(object sender, Dorverix.CafeMessenger.Commands.Events.MessageServiceEventArgs e)
        {
            // Every sender of SendMessageService raises this event; only this form's own send is answered.
            if (e.SendControl != this)
            {
                return;
            }

            // InvokeRequired.
            // 이벤트는 컨트롤에서 처리 된다.
            // 그렇기 때문에 이벤트는 컨트롤을 관리하는 스레드에서
            // 지켜본다.
            // Event(Control thread)
            // Check InvokeRequired - 다른스레드에서 만들어짐.
            if (base.InvokeRequired)
            {
                // 폼이 disposed 된 경우는 갱신 명령 완전 무시.
                if (this.IsDisposed || this.IsHandleCreated == false)
                {
                    // A disposed form, or one without a window handle, cannot accept BeginInvoke,
                    // so the result is dropped.
                    return;
                }

                // Begin/EndInvoke 에러 방지 처리
                try
                {
                    // Re-enters this same method on the UI thread with the same arguments; the
                    // return below keeps the calling thread away from the controls.
                    this.BeginInvoke(new EventHandler<Dorverix.CafeMessenger.Commands.Events.MessageServiceEventArgs>(SendMessageCompleted), new object[] { sender, e });
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR(string.Format(" Ex: {0}", ex));
                }
                return;
            }

            if (e.Success == true)
            {
                // On success the user chooses whether to keep composing; any answer other than Yes
                // closes the form, which then saves its position in OnFormClosing.
                DialogResult result = ClientUtils.ShowMessage(this,
                    "SMS가 정상적으로 발신되었습니다. \r\n SMS를 더 보내시겠습니까?", this.Text, 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
               
                if(result != DialogResult.Yes)
                {
                    this.Close();
                }              

            }
            else
            {
                // On failure the form stays open with its content, so the user can send again.
                ClientUtils.ShowMessage(this, "SMS 보내기에 실패하였습니다.", this.Text, MessageBoxIcon.Error);                
            }
        }
        #endregion 보내기 버튼(ImageTextButton btnOK) 관련 메서드

        /// 
        /// 하단 액션바 버튼이 클릭시 처리
        /// 
        /// 이벤트 발신자
        /// 아이템 클릭 이벤트 인자
        private void BarItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Bar items without a UxBarItem tag, or with an empty Action, are ignored; the rest
            // are wrapped in ActionEventArgs with this form as owner.
            UxBarItem barItem = e.Item.Tag as UxBarItem;
            if (barItem == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(barItem.Action))
            {
                return;
            }

            // 액션 이벤트 인자 생성
            ActionEventArgs ev = new ActionEventArgs(this, e.Item, barItem, null);

            // 실행
            this.InternalActionProc(sender, ev);
        }

        /// 
        /// 액션 이벤트 인자로 액션 처리
        /// 
        /// 이벤트 발신자
        /// 액션 이벤트 인자
        private void InternalActionProc(object sender, ActionEventArgs e)
        {
            LogUtil.DLog.INFO(string.Format("{0} Form: {1} / Action: {2}",
                "frmWriteMessage.InternalActionProc", e.Owner.Name, e.Action));

            // Every action is logged, but only ones not already marked handled are passed on to
            // ActionManager.
            if (!e.Handled)
            {
                Dorverix.CafeMessenger.Manager.ActionManager.ActionProc(sender, e);
            }
        }

        /// 
        /// 크기 모드 변경시 이벤트
        /// 
        /// 이벤트 인자
        private void SizeModeChanged(object sender, EventArgs e)
        {

        }

        #region 폼 이벤트

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // KeyPreview is on in InitializeComponent, so these shortcuts reach the form even
            // while a text box has focus; Ctrl+Enter and Alt+S both send.
            if (e.Control && e.KeyCode == Keys.Enter)
            {
                MessageSend();
            }

            if (e.Alt && e.KeyCode == Keys.S)
            {
                MessageSend();
            }
        }
        #endregion 폼 이벤트

        #region 삭제/접근 해제 처리

        /// 
        /// Dispose(삭제)
        /// 
        /// 명시적 삭제 여부
        protected override void Dispose(bool disposing)
        {
            // InternalDispose runs for both values of disposing, so the event handlers are removed
            // on every Dispose call.
            this.InternalDispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion 삭제/접근 해제 처리

        #region 폼 디자인
        /// 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// 
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWriteShortMessage));
            this.repositoryItemZoomTrackBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar();
            this.pnlTimeWin = new System.Windows.Forms.Panel();
            this.btnReserv = new DevExpress.XtraEditors.SimpleButton();
            this.dtp_time = new System.Windows.Forms.DateTimePicker();
            this.dtp_date = new System.Windows.Forms.DateTimePicker();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.lblInputLengthInfo = new System.Windows.Forms.Label();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtSender = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblUserNames = new System.Windows.Forms.Label();
            this.pnlUserAdd = new System.Windows.Forms.Panel();
            this.btn_UserAdd = new Dorverix.CafeMessenger.ImageTextButton();
            this.btn_ShowUser = new Dorverix.CafeMessenger.ImageTextButton();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnOK = new Dorverix.CafeMessenger.ImageTextButton();
            this.lblReserveInfo = new System.Windows.Forms.Label();
            this.chkReserv = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemZoomTrackBar1)).BeginInit();
            this.pnlTimeWin.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlUserAdd.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // repositoryItemZoomTrackBar1
            // 
            this.repositoryItemZoomTrackBar1.Middle = 5;
            this.repositoryItemZoomTrackBar1.Name = "repositoryItemZoomTrackBar1";
            this.repositoryItemZoomTrackBar1.ScrollThumbStyle = DevExpress.XtraEditors.Repository.ScrollThumbStyle.ArrowDownRight;
            // 
            // pnlTimeWin
            // 
            this.pnlTimeWin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTimeWin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.pnlTimeWin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlTimeWin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTimeWin.Controls.Add(this.btnReserv);
            this.pnlTimeWin.Controls.Add(this.dtp_time);
            this.pnlTimeWin.Controls.Add(this.dtp_date);
            this.pnlTimeWin.Location = new System.Drawing.Point(0, 93);
            this.pnlTimeWin.Name = "pnlTimeWin";
            this.pnlTimeWin.Size = new System.Drawing.Size(152, 94);
            this.pnlTimeWin.TabIndex = 17;
            this.pnlTimeWin.Visible = false;
            // 
            // btnReserv
            // 
            this.btnReserv.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnReserv.Appearance.Options.UseFont = true;
            this.btnReserv.Location = new System.Drawing.Point(101, 48);
            this.btnReserv.Name = "btnReserv";
            this.btnReserv.Size = new System.Drawing.Size(45, 39);
            this.btnReserv.TabIndex = 15;
            this.btnReserv.Text = "예약";            
            // 
            // dtp_time
            // 
            this.dtp_time.CustomFormat = "tt hh:mm";
            this.dtp_time.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtp_time.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtp_time.Location = new System.Drawing.Point(8, 48);
            this.dtp_time.Name = "dtp_time";
            this.dtp_time.ShowUpDown = true;
            this.dtp_time.Size = new System.Drawing.Size(89, 22);
            this.dtp_time.TabIndex = 1;
            // 
            // dtp_date
            // 
            this.dtp_date.CalendarFont = new System.Drawing.Font("Tahoma", 9F);
            this.dtp_date.CustomFormat = "yyyy-MM-dd (ddd)";
            this.dtp_date.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dtp_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtp_date.Location = new System.Drawing.Point(8, 21);
            this.dtp_date.Name = "dtp_date";
            this.dtp_date.Size = new System.Drawing.Size(137, 22);
            this.dtp_date.TabIndex = 0;
            // 
            // pnlMain
            // 
            this.pnlMain.AllowDrop = true;
            this.pnlMain.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlMain.Controls.Add(this.pnlTimeWin);
            this.pnlMain.Controls.Add(this.txtMessage);
            this.pnlMain.Controls.Add(this.lblInputLengthInfo);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 25);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(15);
            this.pnlMain.Size = new System.Drawing.Size(391, 187);
            this.pnlMain.TabIndex = 6;
            // 
            // txtMessage
            // 
            this.txtMessage.AcceptsReturn = true;
            this.txtMessage.BackColor = System.Drawing.SystemColors.Window;
            this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMessage.Location = new System.Drawing.Point(15, 15);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMessage.Size = new System.Drawing.Size(361, 134);
            this.txtMessage.TabIndex = 1;
            // 
            // lblInputLengthInfo
            // 
            this.lblInputLengthInfo.BackColor = System.Drawing.Color.White;
            this.lblInputLengthInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblInputLengthInfo.ForeColor = System.Drawing.Color.DarkGray;
            this.lblInputLengthInfo.Location = new System.Drawing.Point(15, 149);
            this.lblInputLengthInfo.Name = "lblInputLengthInfo";
            this.lblInputLengthInfo.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblInputLengthInfo.Size = new System.Drawing.Size(361, 23);
            this.lblInputLengthInfo.TabIndex = 5;
            this.lblInputLengthInfo.Text = "000 / 80 byte";
            this.lblInputLengthInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.SystemColors.Control;
            this.pnlTop.Controls.Add(this.panel2);
            this.pnlTop.Controls.Add(this.panel1);
            this.pnlTop.Controls.Add(this.pnlUserAdd);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.pnlTop.Size = new System.Drawing.Size(391, 25);
            this.pnlTop.TabIndex = 6;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txtSender);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(108, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(141, 25);
            this.panel2.TabIndex = 5;
            // 
            // txtSender
            // 
            this.txtSender.BackColor = System.Drawing.Color.White;
            this.txtSender.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSender.Location = new System.Drawing.Point(0, 0);
            this.txtSender.Multiline = true;
            this.txtSender.Name = "txtSender";
            this.txtSender.ReadOnly = true;
            this.txtSender.Size = new System.Drawing.Size(141, 25);
            this.txtSender.TabIndex = 4;
            this.txtSender.Text = "010-0000-0000";
            this.txtSender.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblUserNames);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(5, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(103, 25);
            this.panel1.TabIndex = 4;
            // 
            // lblUserNames
            // 
            this.lblUserNames.BackColor = System.Drawing.Color.Transparent;
            this.lblUserNames.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUserNames.ForeColor = System.Drawing.Color.White;
            this.lblUserNames.Location = new System.Drawing.Point(0, 0);
            this.lblUserNames.Name = "lblUserNames";
            this.lblUserNames.Size = new System.Drawing.Size(103, 25);
            this.lblUserNames.TabIndex = 2;
            this.lblUserNames.Text = "보내는 사람";
            this.lblUserNames.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlUserAdd
            // 
            this.pnlUserAdd.AutoSize = true;
            this.pnlUserAdd.BackColor = System.Drawing.Color.Transparent;
            this.pnlUserAdd.Controls.Add(this.btn_UserAdd);
            this.pnlUserAdd.Controls.Add(this.btn_ShowUser);
            this.pnlUserAdd.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlUserAdd.Location = new System.Drawing.Point(341, 0);
            this.pnlUserAdd.Name = "pnlUserAdd";
            this.pnlUserAdd.Size = new System.Drawing.Size(50, 25);
            this.pnlUserAdd.TabIndex = 2;
            // 
            // btn_UserAdd
            // 
            this.btn_UserAdd.AutoSize = true;
            this.btn_UserAdd.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_UserAdd.DefaultImage")));
            this.btn_UserAdd.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_UserAdd.FlatAppearance.BorderSize = 0;
            this.btn_UserAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_UserAdd.Image = ((System.Drawing.Image)(resources.GetObject("btn_UserAdd.Image")));
            this.btn_UserAdd.IsSilverMode = false;
            this.btn_UserAdd.Location = new System.Drawing.Point(0, 0);
            this.btn_UserAdd.Name = "btn_UserAdd";
            this.btn_UserAdd.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_UserAdd.SilverImage")));
            this.btn_UserAdd.Size = new System.Drawing.Size(25, 25);
            this.btn_UserAdd.TabIndex = 20;
            this.btn_UserAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_UserAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_UserAdd.ToolTipText = "사용자 추가";
            this.btn_UserAdd.UseVisualStyleBackColor = true;
            // 
            // btn_ShowUser
            // 
            this.btn_ShowUser.AutoSize = true;
            this.btn_ShowUser.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btn_ShowUser.DefaultImage")));
            this.btn_ShowUser.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_ShowUser.FlatAppearance.BorderSize = 0;
            this.btn_ShowUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_ShowUser.Image = ((System.Drawing.Image)(resources.GetObject("btn_ShowUser.Image")));
            this.btn_ShowUser.IsSilverMode = false;
            this.btn_ShowUser.Location = new System.Drawing.Point(25, 0);
            this.btn_ShowUser.Name = "btn_ShowUser";
            this.btn_ShowUser.SilverImage = ((System.Drawing.Image)(resources.GetObject("btn_ShowUser.SilverImage")));
            this.btn_ShowUser.Size = new System.Drawing.Size(25, 25);
            this.btn_ShowUser.TabIndex = 21;
            this.btn_ShowUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_ShowUser.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_ShowUser.ToolTipText = "수신대상 보기";
            this.btn_ShowUser.UseVisualStyleBackColor = true;
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.White;
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Controls.Add(this.lblReserveInfo);
            this.pnlBottom.Controls.Add(this.chkReserv);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 212);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.pnlBottom.Size = new System.Drawing.Size(391, 30);
            this.pnlBottom.TabIndex = 16;
            // 
            // btnOK
            // 
            this.btnOK.AutoSize = true;
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.DefaultImage = ((System.Drawing.Image)(resources.GetObject("btnOK.DefaultImage")));
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.IsSilverMode = false;
            this.btnOK.Location = new System.Drawing.Point(312, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.SilverImage = ((System.Drawing.Image)(resources.GetObject("btnOK.SilverImage")));
            this.btnOK.Size = new System.Drawing.Size(69, 30);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "보내기";
            this.btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOK.ToolTipText = "";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // lblReserveInfo
            // 
            this.lblReserveInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblReserveInfo.ForeColor = System.Drawing.Color.Black;
            this.lblReserveInfo.Location = new System.Drawing.Point(84, 0);
            this.lblReserveInfo.Name = "lblReserveInfo";
            this.lblReserveInfo.Size = new System.Drawing.Size(297, 30);
            this.lblReserveInfo.TabIndex = 1;
            this.lblReserveInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkReserv
            // 
            this.chkReserv.AutoSize = true;
            this.chkReserv.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkReserv.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(62)))), ((int)(((byte)(74)))));
            this.chkReserv.Location = new System.Drawing.Point(10, 0);
            this.chkReserv.Name = "chkReserv";
            this.chkReserv.Size = new System.Drawing.Size(74, 30);
            this.chkReserv.TabIndex = 0;
            this.chkReserv.Text = "예약전송";
            this.chkReserv.UseVisualStyleBackColor = true;
            // 
            // frmWriteShortMessage
            // 
            this.AllowDrop = true;
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(391, 242);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlBottom);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(407, 280);
            this.MinimumSize = new System.Drawing.Size(407, 280);
            this.Name = "frmWriteShortMessage";
            this.Text = "frmWriteShortMessage";
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemZoomTrackBar1)).EndInit();
            this.pnlTimeWin.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.pnlUserAdd.ResumeLayout(false);
            this.pnlUserAdd.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion 폼 디자인

        #region 멤버 필드
        /// <summary>
        /// components is disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar repositoryItemZoomTrackBar1;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlUserAdd;
        private System.Windows.Forms.Label lblInputLengthInfo;
        private System.Windows.Forms.Panel pnlTimeWin;
        private DevExpress.XtraEditors.SimpleButton btnReserv;
        private System.Windows.Forms.DateTimePicker dtp_time;
        private System.Windows.Forms.DateTimePicker dtp_date;
        private System.Windows.Forms.Panel pnlBottom;
        private ImageTextButton btnOK;
        private System.Windows.Forms.Label lblReserveInfo;
        private System.Windows.Forms.CheckBox chkReserv;
        private ImageTextButton btn_UserAdd;
        private ImageTextButton btn_ShowUser;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox txtSender;
        private System.Windows.Forms.Label lblUserNames;
        #endregion

    }
}
