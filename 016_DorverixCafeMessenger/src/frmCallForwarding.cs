/*
 * Shows, sets and clears call forwarding to a phone number that is typed, pasted or picked from a
 * popup phone book. When the form is shown it requests the current forwarding state through the
 * shared Command. GetCallForwardingInfoCompleted and SetCallForwardingCompleted take the responses
 * as PhoneEventArgs, update Status (which drives lblInfo's text) and the buttons, and write the
 * number back. All edits to the displayed number go through PhoneNumber, which normalizes it,
 * enables btnSetup and moves the image cursor. btnCancel serves as either the unset or the refresh
 * button, depending on its current text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Windows.Forms;
using DevExpress.XtraBars;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 착신전환
    /// </summary>
    internal partial class frmCallForwarding : UxForm
    {
        #region 생성자 Form CallForwarding
        /// <summary>
        /// 기본 생성자
        /// </summary>
        public frmCallForwarding()
        {
            // InitializeComponent must run first, because the rest of the constructor reads and
            // changes the designer-created controls.
            this.InitializeComponent();
            this.SuspendLayout();

            this.Icon = ResManager.GetIcon("call_forwarding");
            this.Text = Localizer.GetString("Sid.Frm_CallForward_Cap");
            this.lblText.Text = this.Text;
            this.numTel.NumericImage = ResManager.GetControlImage("dial_num");
            this.numTel.CharImage.Add('-', ResManager.GetControlImage("dial_num_dash"));
            this.numTel.CharImage.Add('*', ResManager.GetControlImage("dial_num_asterisk"));
            this.numTel.CharImage.Add('#', ResManager.GetControlImage("dial_num_sharp"));
            this.btnSetup.Text = Localizer.GetString("Sid.Frm_CallForward_Btn_Set");
            this.btnCancel.Text = Localizer.GetString("Sid.Frm_CallForward_Btn_UnSet");
            // Stored separately so that OnCancel can tell btnCancel's current role by comparing
            // its text. It must hold the same string that btnCancel is given above.
            this.cancelText = Localizer.GetString("Sid.Frm_CallForward_Btn_UnSet");
            this.refreshText = Localizer.GetString("Sid.Frm_CallForward_Btn_Refresh");

            this.btnSetup.Click += OnSetup;
            this.btnCancel.Click += OnCancel;

            // _status already starts as Load, so the Status setter sees no change here and lblInfo
            // keeps its designer text until a response arrives.
            this.Status = CallForwardStatus.Load;
            // This busy cursor stays until GetCallForwardingInfoCompleted sets it back to Default.
            this.Cursor = Cursors.AppStarting;

            // If NumericImage is null, _imgCursor stays null; ShowCursor and HideCursor check for
            // that.
            if (this.numTel.NumericImage != null)
            {
                // The numeric image is split into ten equal cells. For example, a 120-pixel-wide
                // image gives a 12-pixel unit and a cursor 9 pixels wide.
                this._unitWidth = this.numTel.NumericImage.Width / 10;
                this._imgCursor = new ImageCursor();
                this._imgCursor.Size = new Size(this._unitWidth - 3, 2);
                this._imgCursor.Location = new Point(2, 17);
                this._imgCursor.BackColor = Color.FromArgb(200, 30, 30, 30);
                this.numTel.Controls.Add(this._imgCursor);
            }

            btnContext.FaceImage = ResManager.GetControlImage("context_btn");
            btnContext.Click += (object sender, EventArgs e) =>
            {
                // pnl_info sits at the form's origin, so numTel's Left and Bottom map through the
                // form's PointToScreen to a point just under the number display.
                var loc = this.PointToScreen(new Point(numTel.Left, numTel.Bottom));
                this.popupPhoneBook.ShowPopup(this.barManager, loc);
            };
            if (DataManager.ForwardingPhoneBooks != null)
            {
                foreach (ForwardingPhoneBookInfo item in DataManager.ForwardingPhoneBooks)
                {
                    BarItem bitem;
                    bitem = new BarButtonItem();
                    // Padding the number to 10 characters lines the names up in a column for
                    // numbers of up to 10 characters. For example, "0101234" becomes "0101234"
                    // followed by three spaces, then the name.
                    bitem.Caption = item.Telephone.PadRight(10) + item.Name;
                    // The entry rides on Tag so the shared handler can read it back from e.Item
                    // instead of capturing the loop variable.
                    bitem.Tag = item;
                    this.popupPhoneBook.AddItem(bitem);
                    bitem.ItemClick += (object sender, ItemClickEventArgs e) =>
                    {
                        ForwardingPhoneBookInfo info = e.Item.Tag as ForwardingPhoneBookInfo;
                        if (info == null)
                            return;
                        // Going through PhoneNumber applies the same normalization, button
                        // enabling and cursor move as typing does.
                        PhoneNumber = info.Telephone;
                    };
                }
            }
            lblNoti.Visible = false;
            this.ResumeLayout();
        }
        #endregion

        #region [Window Properties+]

        #region [Color properties]
        /// <summary>
        /// Only a setter is overridden; the skin color also fills the info panel behind the labels.
        /// </summary>
        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                this.pnl_info.BackColor = value;
            }
        }

        public override Color HighlightColor
        {
            set
            {
                base.HighlightColor = value;
                this.lblText.BackColor = value;
            }
        }
        #endregion

        public string PhoneNumber
        {
            get
            {
                // Maps a null value to empty, so callers such as OnSetup and OnKeyPress can use
                // Length and Insert directly.
                return this.numTel.Value ?? string.Empty;
            }
            set
            {
                // The comparison is made after normalization, so input that normalizes to the
                // current value changes nothing, including button state and cursor position.
                string phoneNo = ClientUtils.ConvertPhoneNumberFullMode(value);
                if (string.Compare(this.numTel.Value, phoneNo) != 0)
                {
                    this.numTel.Value = phoneNo;
                    // The four-character threshold matches the guard in OnSetup.
                    this.btnSetup.Enabled = phoneNo.Length >= 4;

                    Point pt = this.numTel.CursorPoint;
                    this._imgCursor.Left = pt.X;
                    // The cursor's bottom edge is placed at CursorPoint.Y, so it sits under the
                    // next character slot.
                    this._imgCursor.Top = pt.Y - this._imgCursor.Height;
                }
            }
        }

        /// <summary>
        /// 휴대폰 번호를 가져오거나 설정합니다.
        /// </summary>
        internal string MobileNo { get; set; }
        #endregion

        #region 상수
        private readonly string cancelText;
        private readonly string refreshText;
        private CallForwardStatus _status = CallForwardStatus.Load;
        
        /// <summary>
        /// Resolved from SystemLoader on every access rather than cached.
        /// </summary>
        protected static Dorverix.CafeMessenger.Commands.CafeCommand Command
        {
            get { return SystemLoader.CafeCommand; }
        }
        #endregion

        #region ImageCursor
        private ImageCursor _imgCursor;
        private int _unitWidth;
        #endregion

        private StickyForm _sticky;

        #region Property Status
        private CallForwardStatus Status
        {
            get { return this._status; }
            set
            {
                // Work happens only on an actual change, so repeated responses with the same state
                // do not reload the text.
                if (this._status != value)
                {
                    this._status = value;

                    // UnKnown matches no case, so its key stays empty. Setting uses the Ready
                    // message.
                    string key = string.Empty;
                    switch (value)
                    {
                        case CallForwardStatus.Dispose:
                            key = "Sid.Frm_CallForward_Dispose";
                            break;
                        case CallForwardStatus.Load:
                            key = "Sid.Frm_CallForward_Load";
                            break;
                        case CallForwardStatus.LoadFailure:
                            key = "Sid.Frm_CallForward_LoadFailure";
                            break;
                        case CallForwardStatus.SetFailure:
                            key = "Sid.Frm_CallForward_SetFailure";
                            break;
                        case CallForwardStatus.Setting:
                            key = "Sid.Frm_CallForward_Ready";
                            break;
                        case CallForwardStatus.UnUsed:
                            key = "Sid.Frm_CallForward_UnUsed";
                            break;
                        case CallForwardStatus.Used:
                            key = "Sid.Frm_CallForward_Used";
                            break;
                    }
                    this.lblInfo.Text = Localizer.GetString(key);
                }
            }
        }
        #endregion

        #region 사용자 이벤트
        /// <summary>
        /// 착신전환 설정 버튼 클릭
        /// </summary>
        private void OnSetup(object sender, EventArgs e)
        {
            // Repeats the btnSetup enabling rule, so numbers shorter than four characters are
            // never sent.
            if (this.PhoneNumber.Length < 4)
            {
                return;
            }
            Command.SetCallForwarding(this, true, this.PhoneNumber);
        }

        /// <summary>
        /// 착신전환 해제 / 새로고침 버튼 클릭
        /// </summary>
        private void OnCancel(object sender, EventArgs e)
        {
            // btnCancel carries refreshText after a failed load; in that case a click re-requests
            // the info instead of clearing forwarding.
            if (String.Equals(this.btnCancel.Text, this.cancelText))
            {
                Command.SetCallForwarding(this, false, String.Empty);
            }
            else
            {
                Command.GetCallForwardingInfo(this);
            }
        }
        #endregion

        #region 착신 전환 정보 가져오기 이벤트
        /// <summary>
        /// 착신전환 정보 가져오기 응답
        /// </summary>
        internal void GetCallForwardingInfoCompleted(PhoneEventArgs e)
        {
            string telephone = string.Empty;
            // Resets the busy cursor set in the constructor, whether the request succeeded or
            // failed.
            this.Cursor = Cursors.Default;
            if (e.Success)
            {
                // Any successful load restores the unset role, even if an earlier load failed.
                this.btnCancel.Text = this.cancelText;
                if (e.IsActive)
                {
                    telephone = e.Telephone;
                    this.Status = CallForwardStatus.Used;
                    this.btnCancel.Enabled = true;
                }
                else
                {
                    telephone = e.Telephone;
                    this.Status = CallForwardStatus.UnUsed;
                    this.btnCancel.Enabled = false;
                }

                // When the server reports no number, the display falls back to MobileNo.
                if (telephone.Trim().Length == 0)
                {
                    telephone = this.MobileNo;
                }
            }
            else
            {
                this.Status = CallForwardStatus.LoadFailure;
                // After a failed load, the button becomes an enabled refresh so the user can
                // retry.
                this.btnCancel.Text = this.refreshText;
                this.btnCancel.Enabled = true;
            }
            // On failure telephone is still empty, so the displayed number is cleared.
            this.PhoneNumber = telephone;
        }
        #endregion

        #region 착신 전환 설정 이벤트
        /// <summary>
        /// 착신전환 설정 응답
        /// </summary>
        internal void SetCallForwardingCompleted(PhoneEventArgs e)
        {
            string telephone = string.Empty;
            if (e.Success)
            {
                if (e.IsActive)
                {
                    telephone = e.Telephone;
                    this.Status = CallForwardStatus.Used;
                    this.btnCancel.Enabled = true;
                }
                else
                {
                    // A successful response that is no longer active means forwarding was removed.
                    // No number is taken from it.
                    this.Status = CallForwardStatus.Dispose;
                    this.btnCancel.Enabled = false;
                }
            }
            else
            {
                telephone = e.Telephone;
                this.Status = CallForwardStatus.SetFailure;
            }

            // Only a non-empty number replaces the display; after removal, the previously shown
            // number stays for reuse.
            if (!String.IsNullOrEmpty(telephone))
            {
                this.PhoneNumber = telephone;
            }
        }
        #endregion

        #region 커서 Control 이벤트
        private void ShowCursor()
        {
            if (this._imgCursor != null)
            {
                this._imgCursor.Start();
            }
        }

        private void HideCursor()
        {
            if (this._imgCursor != null)
            {
                this._imgCursor.Stop();
            }
        }
        #endregion

        #region 부모클래스 이벤트 재정의
        /// <summary>조회 창 Show</summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // 착신전환 정보 가져오기
            Command.GetCallForwardingInfo(this);
        }

        /// <summary>Window 활성화시 발생</summary>
        protected override void OnActivated(EventArgs e)
        {
            // The cursor runs only while the form is active and stops in OnDeactivate.
            base.OnActivated(e);
            this.ShowCursor();
        }

        /// <summary>Window 비활성화시 발생</summary>
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            this.HideCursor();
        }

        /// <summary>KeyPress 발생시</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            switch (e.KeyChar)
            {
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                case '*':
                case '#':
                    // Inserting at Length appends the key. KeyPreview is set in the designer, so
                    // the form receives these keys before its child controls do.
                    this.PhoneNumber = this.PhoneNumber.Insert(this.PhoneNumber.Length, e.KeyChar.ToString());
                    this.Invalidate();
                    break;
            }
        }

        /// <summary>KeyDown 발생시</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // 백스페이스의 경우
            if (e.KeyCode == Keys.Back)
            {
                if (this.PhoneNumber.Length > 0)
                {
                    // Drops the last character of the current, already normalized value. The
                    // setter then normalizes the result again.
                    this.PhoneNumber = this.PhoneNumber.Remove(this.PhoneNumber.Length - 1, 1);
                    this.Invalidate();
                }
            }
            // Ctrl + V일 경우
            else if (e.Control == true && e.KeyCode == Keys.V)
            {
                // Pasted text passes through the PhoneNumber setter like any other input.
                this.PhoneNumber = System.Windows.Forms.Clipboard.GetText();
            }
            // Ctrl + C 일 경우
            else if (e.Control == true && e.KeyCode == Keys.C)
            {
                if (!String.IsNullOrEmpty(this.PhoneNumber))
                {
                    System.Windows.Forms.Clipboard.SetText(this.PhoneNumber);
                }
            }
            // Ctrl + X 일 경우
            else if (e.Control == true && e.KeyCode == Keys.X)
            {
                if (!String.IsNullOrEmpty(this.PhoneNumber))
                {
                    System.Windows.Forms.Clipboard.SetText(this.PhoneNumber);
                    // Cut copies the number, then clears the display, which also disables
                    // btnSetup.
                    this.PhoneNumber = String.Empty;
                }
            }
            base.OnKeyDown(e);
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();
            // StickyForm is attached once the form's window handle exists.
            this._sticky = new StickyForm(this);
        }
        #endregion

        #region Windows Designer generated code
        private enum CallForwardStatus
        {
            /// <summary>
            /// UnKnown is never assigned in this form and has no message key in the Status setter.
            /// </summary>
            UnKnown, Load, LoadFailure, Setting, SetFailure, Used, Dispose, UnUsed
        }
        #endregion
    }
}
