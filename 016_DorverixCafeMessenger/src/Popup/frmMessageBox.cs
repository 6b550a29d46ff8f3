/*
 * A message-box form that mimics MessageBox. It shows a message and a title, and it displays one
 * of six designer-built button panels chosen by a MessageBoxButtons value. It also positions the
 * buttons, the icon and the text for that panel. Each button click stores a DialogResult in a
 * field and then closes the form. The FormClosing handler then raises MessageBoxResult and passes
 * that stored value as the sender. If the form is closed without a button click, the field still
 * holds its default, DialogResult.None.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Dorverix.CafeMessenger.Controls;
using System.Drawing.Text;

namespace Dorverix.CafeMessenger.Popup
{
    internal class frmMessageBox : UxForm
    {
        #region 생성자/소멸자

        /// <summary>
        /// Chains to the main constructor with a fixed message, an empty title and the
        /// AbortRetryIgnore layout.
        /// </summary>
        public frmMessageBox() : this("날짜를 선택하세요!", "", MessageBoxButtons.AbortRetryIgnore) { }
        /// <summary>
        /// Gap in pixels between neighbouring buttons, used only by the two- and three-button
        /// layouts.
        /// </summary>
        int betweenButtonSpace = 6;
        int wordPixel = 7;

        public frmMessageBox(string _msg, string _title = "", MessageBoxButtons _type = MessageBoxButtons.AbortRetryIgnore)
        {
            // Must run before anything below, because it creates lbl_msg, every panel and every
            // button that the later lines touch.
            InitializeComponent();     

            this.Text = _title;
            lbl_msg.Text = _msg;

            //DialogResult 이벤트 등록
            btnOk_ok.Click += new EventHandler(DialogResultOk);

            // Several buttons share one handler, so OK in both the OK and OKCancel layouts
            // produces DialogResult.OK.
            btnOkCancel_ok.Click += new EventHandler(DialogResultOk);
            btnOkCancel_cancel.Click += new EventHandler(DialogResultCancel);

            btnAbortRetryIgnore_abort.Click += new EventHandler(DialogResultAbort);
            btnAbortRetryIgnore_retry.Click += new EventHandler(DialogResultRetry);
            btnAbortRetryIgnore_ignore.Click += new EventHandler(DialogResultIgnore);

            btnYesNoCancel_yes.Click += new EventHandler(DialogResultYes);
            btnYesNoCancel_no.Click += new EventHandler(DialogResultNo);
            btnYesNoCancel_cancel.Click += new EventHandler(DialogResultCancel);

            btnYesNo_yes.Click += new EventHandler(DialogResultYes);
            btnYesNo_no.Click += new EventHandler(DialogResultNo);

            btnRetryCancel_retry.Click += new EventHandler(DialogResultRetry);
            btnRetryCancel_cancel.Click += new EventHandler(DialogResultCancel);

            // Hooked to FormClosing instead of to each button, so the result event fires on every
            // close path, not only on button clicks.
            this.FormClosing += new FormClosingEventHandler(frmMessageBox_FormClosing);
            

            //버튼 배치 조정
            SetMessageBoxButton(_type);
            
        }

         #endregion

        #region 다이알로그 결과값 반환
        
        /// <summary>
        /// Subscribers receive the chosen DialogResult, boxed, as the sender argument, and
        /// EventArgs.Empty as the event data.
        /// </summary>
        public event EventHandler MessageBoxResult; 

        DialogResult messageBoxResult;
        /// <summary>
        /// Every result handler sets the field before calling Close, because the FormClosing
        /// handler reads the field when the close happens.
        /// </summary>
        private void DialogResultOk(object sender, EventArgs e)
        {
            messageBoxResult = DialogResult.OK;
            this.Close();
        }

        private void DialogResultCancel(object sender, EventArgs e)
        {
            messageBoxResult = DialogResult.Cancel;
            this.Close();
        }

        private void DialogResultYes(object sender, EventArgs e)
        {
            messageBoxResult = DialogResult.Yes;
            this.Close();
        }

        private void DialogResultNo(object sender, EventArgs e)
        {
            messageBoxResult = DialogResult.No;
            this.Close();
        }

        private void DialogResultAbort(object sender, EventArgs e)
        {
            messageBoxResult = DialogResult.Abort;
            this.Close();
        }

        private void DialogResultRetry(object sender, EventArgs e)
        {
            messageBoxResult = DialogResult.Retry;
            this.Close();
        }

        private void DialogResultIgnore(object sender, EventArgs e)
        {
            messageBoxResult = DialogResult.Ignore; 
            this.Close();
        }

        private void frmMessageBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The null check is needed because the form can be shown with no subscriber.
            if (MessageBoxResult != null)
            {
                // The sender is the DialogResult value and not the form, so handlers must cast
                // sender to DialogResult.
                MessageBoxResult(messageBoxResult, EventArgs.Empty);
            }
        }
        #endregion

        #region 기능으로 사용을 위한 MessageBox 흉내 메서드

        /// <summary>
        /// 버튼 종류에 따른 컨트롤 표시 설정 메서드
        /// </summary>
        /// <param name="_type">버튼 종류</param>
        private void SetMessageBoxButton(MessageBoxButtons _type)
        {
            Image MessageBoxIcon;
            // Every case follows the same steps. It shows and bottom-docks one panel, loads the
            // same icon key, sizes the icon label to the image and then lays out that panel's
            // buttons. A value outside these six cases leaves every panel hidden and keeps the
            // designer window size.
            switch (_type)
            {
                case MessageBoxButtons.OK:
                    pnl_ok.Visible = true;
                    // Docking to Bottom pins the button strip under the message area at its
                    // designer height of 49.
                    pnl_ok.Dock = DockStyle.Bottom;
                    MessageBoxIcon = Localizer.Active.GetImage("ctrl_MsgBoxIcon_Complete");
                    // The label is sized to the image so that SetControlPosition can put the
                    // message text at 10 plus the icon width.
                    lbl_msgImage.Size = new Size(MessageBoxIcon.Width, MessageBoxIcon.Height);
                    lbl_msgImage.Image = MessageBoxIcon;
                    // The overload is chosen by the number of buttons; each overload resets the
                    // window size before it centres anything.
                    SetControlPosition(pnl_ok, btnOk_ok);
                    break;

                case MessageBoxButtons.OKCancel:
                    pnl_okcancel.Visible = true;
                    pnl_okcancel.Dock = DockStyle.Bottom;
                    MessageBoxIcon = Localizer.Active.GetImage("ctrl_MsgBoxIcon_Complete");
                    lbl_msgImage.Size = new Size(MessageBoxIcon.Width, MessageBoxIcon.Height);
                    lbl_msgImage.Image = MessageBoxIcon;
                    SetControlPosition(pnl_okcancel, btnOkCancel_ok, btnOkCancel_cancel);
                    break;

                case MessageBoxButtons.AbortRetryIgnore:
                    pnl_abortretryignore.Visible = true;
                    pnl_abortretryignore.Dock = DockStyle.Bottom;
                    MessageBoxIcon = Localizer.Active.GetImage("ctrl_MsgBoxIcon_Complete");
                    lbl_msgImage.Size = new Size(MessageBoxIcon.Width, MessageBoxIcon.Height);
                    lbl_msgImage.Image = MessageBoxIcon;
                    SetControlPosition(pnl_abortretryignore, btnAbortRetryIgnore_abort, btnAbortRetryIgnore_retry, btnAbortRetryIgnore_ignore);
                    break;

                case MessageBoxButtons.YesNoCancel:
                    pnl_yesnocancel.Visible = true;
                    pnl_yesnocancel.Dock = DockStyle.Bottom;
                    MessageBoxIcon = Localizer.Active.GetImage("ctrl_MsgBoxIcon_Complete");
                    lbl_msgImage.Size = new Size(MessageBoxIcon.Width, MessageBoxIcon.Height);
                    lbl_msgImage.Image = MessageBoxIcon;
                    SetControlPosition(pnl_yesnocancel, btnYesNoCancel_yes, btnYesNoCancel_no, btnYesNoCancel_cancel);
                    break;

                case MessageBoxButtons.YesNo:
                    pnl_yesno.Visible = true;
                    pnl_yesno.Dock = DockStyle.Bottom;
                    MessageBoxIcon = Localizer.Active.GetImage("ctrl_MsgBoxIcon_Complete");
                    lbl_msgImage.Size = new Size(MessageBoxIcon.Width, MessageBoxIcon.Height);
                    lbl_msgImage.Image = MessageBoxIcon;
                    SetControlPosition(pnl_yesno, btnYesNo_yes, btnYesNo_no);
                    break;

                case MessageBoxButtons.RetryCancel:
                    pnl_retrycancel.Visible = true;
                    pnl_retrycancel.Dock = DockStyle.Bottom;
                    MessageBoxIcon = Localizer.Active.GetImage("ctrl_MsgBoxIcon_Complete");
                    lbl_msgImage.Size = new Size(MessageBoxIcon.Width, MessageBoxIcon.Height);
                    lbl_msgImage.Image = MessageBoxIcon;
                    SetControlPosition(pnl_retrycancel, btnRetryCancel_retry, btnRetryCancel_cancel);
                    break;
            }
        }

        /// <summary>
        /// 버튼 1개일 때 컨트롤 위치 설정 메서드
        /// </summary>
        /// <param name="_pnl">배경 패널</param>
        /// <param name="_btn1">버튼</param>
        private void SetControlPosition(Panel _pnl, EdgeButton _btn1)
        {
            //사이즈 리셋
            this.Size = new Size(253, 206);
            //_btn1 창 하단 중앙 위치
            _btn1.Location = new Point((_pnl.Width - _btn1.Width) / 2, (_pnl.Height - _btn1.Height) / 2);
            // pnl_msgBack was added to pnl_back first, so it sits first in z-order and docks last;
            // Fill therefore gives it only the area above the bottom panel. This must happen
            // before its Height is read below.
            pnl_msgBack.Dock = DockStyle.Fill;
            // The icon sits 10 pixels from the left and is centred vertically in the message area.
            lbl_msgImage.Location = new Point(10, (pnl_msgBack.Height - lbl_msgImage.Height) / 2);
                // lbl_msg is AutoSize, so its Height follows the text and the vertical centring
                // adapts to the message.
                lbl_msg.Location = new Point(10 + lbl_msgImage.Width, (pnl_msgBack.Height - lbl_msg.Height) / 2);
        }

        /// <summary>
        /// 버튼 2개일 때 컨트롤 위치 설정 메서드
        /// </summary>
        /// <param name="_pnl">배경 패널</param>
        /// <param name="_btn1">왼쪽 버튼</param>
        /// <param name="_btn2">오른쪽 버튼</param>
        private void SetControlPosition(Panel _pnl, EdgeButton _btn1, EdgeButton _btn2)
        {
            //사이즈 리셋
            this.Size = new Size(253, 206);

            //_btn1 창 하단 좌측 위치
            _btn1.Location = new Point((_pnl.Width - betweenButtonSpace) / 2 - _btn1.Width, (_pnl.Height - _btn1.Height) / 2);
            //_btn2 창 하단 우측 위치
            _btn2.Location = new Point((_pnl.Width + betweenButtonSpace) / 2, (_pnl.Height - _btn2.Height) / 2);

            // Same message-area layout as in the one-button overload, done after the window resize
            // so Height reflects the new size.
            pnl_msgBack.Dock = DockStyle.Fill;
            lbl_msgImage.Location = new Point(10, (pnl_msgBack.Height - lbl_msgImage.Height) / 2);
                lbl_msg.Location = new Point(10 + lbl_msgImage.Width, (pnl_msgBack.Height - lbl_msg.Height) / 2);
        }
        
        /// <summary>
        /// 버튼 3개일 때 컨트롤 위치 설정 메서드
        /// </summary>
        /// <param name="_pnl">배경 패널</param>
        /// <param name="_btn1">왼쪽 버튼</param>
        /// <param name="_btn2">중앙 버튼</param>
        /// <param name="_btn3">오른쪽 버튼</param>
        private void SetControlPosition(Panel _pnl, EdgeButton _btn1, EdgeButton _btn2, EdgeButton _btn3)
        {// Pannel 너비의 중앙에 Button2를, Button2의 좌측에 근접하게 Button1을
            //사이즈 리셋
            this.Size = new Size(351, 206);

            //_btn1 창 하단 좌측 위치
            _btn1.Location = new Point((_pnl.Width - _btn2.Width) / 2 - betweenButtonSpace - _btn1.Width, (_pnl.Height - _btn1.Height) / 2);
            //_btn2 창 하단 중앙 위치
            _btn2.Location = new Point((_pnl.Width - _btn2.Width) / 2, (_pnl.Height - _btn2.Height) / 2);
            //_btn3 창 하단 우측 위치
            _btn3.Location = new Point((_pnl.Width + _btn2.Width) / 2 + betweenButtonSpace, (_pnl.Height - _btn2.Height) / 2);

            // The three-button window is 351 wide instead of 253, which leaves room for the wider
            // button row before the message area is laid out.
            pnl_msgBack.Dock = DockStyle.Fill;
            lbl_msgImage.Location = new Point(10, (pnl_msgBack.Height - lbl_msgImage.Height) / 2);
                lbl_msg.Location = new Point(10 + lbl_msgImage.Width, (pnl_msgBack.Height - lbl_msg.Height) / 2);
        }
        #endregion

        /// <summary>
        /// Returns a weighted length. Hangul syllables (U+AC00–U+D7A3), Hangul compatibility jamo
        /// (U+3131–U+318E) and uppercase ASCII letters count as 2, and every other char counts as
        /// 1. For example, "Ab가" gives 2 + 1 + 2 = 5. An empty string gives 0, and a null string
        /// throws on _text.Length.
        /// </summary>
        private int TextLengthToByte(string _text)
        {
            int i = 0;
            for (int idx = 0; idx < _text.Length; idx++)
            {
                if ((0xAC00 <= _text[idx] && _text[idx] <= 0xD7A3) ||
                    (0x3131 <= _text[idx] && _text[idx] <= 0x318E) ||
                    ('A' <= _text[idx] && _text[idx] <= 'Z'))
                {
                    i += 2;
                }
                else
                {
                    i++;
                }
            }
            return i;
        }

        #region 코드 디자인 영역
        /// <summary>
        /// Designer component container; it stays null unless components are added to it, and
        /// Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose, not on the finalizer path
            // where disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the white background panel, the message panel and all six button panels, with
        /// every button panel hidden. Layout is suspended while controls are added and resumed at
        /// the end. The designer locations and the 656x333 size are overridden at runtime by
        /// SetMessageBoxButton and SetControlPosition.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMessageBox));
            this.pnl_back = new System.Windows.Forms.Panel();
            this.pnl_msgBack = new System.Windows.Forms.Panel();
            this.lbl_msgImage = new System.Windows.Forms.Label();
            this.lbl_msg = new System.Windows.Forms.Label();
            this.pnl_retrycancel = new System.Windows.Forms.Panel();
            this.btnRetryCancel_cancel = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.btnRetryCancel_retry = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.pnl_yesno = new System.Windows.Forms.Panel();
            this.btnYesNo_no = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.btnYesNo_yes = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.pnl_yesnocancel = new System.Windows.Forms.Panel();
            this.btnYesNoCancel_cancel = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.btnYesNoCancel_no = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.btnYesNoCancel_yes = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.pnl_okcancel = new System.Windows.Forms.Panel();
            this.btnOkCancel_cancel = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.btnOkCancel_ok = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.pnl_abortretryignore = new System.Windows.Forms.Panel();
            this.btnAbortRetryIgnore_ignore = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.btnAbortRetryIgnore_retry = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.btnAbortRetryIgnore_abort = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.pnl_ok = new System.Windows.Forms.Panel();
            this.btnOk_ok = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.pnl_back.SuspendLayout();
            this.pnl_msgBack.SuspendLayout();
            this.pnl_retrycancel.SuspendLayout();
            this.pnl_yesno.SuspendLayout();
            this.pnl_yesnocancel.SuspendLayout();
            this.pnl_okcancel.SuspendLayout();
            this.pnl_abortretryignore.SuspendLayout();
            this.pnl_ok.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_back
            // 
            this.pnl_back.BackColor = System.Drawing.Color.White;
            this.pnl_back.Controls.Add(this.pnl_msgBack);
            this.pnl_back.Controls.Add(this.pnl_retrycancel);
            this.pnl_back.Controls.Add(this.pnl_yesno);
            this.pnl_back.Controls.Add(this.pnl_yesnocancel);
            this.pnl_back.Controls.Add(this.pnl_okcancel);
            this.pnl_back.Controls.Add(this.pnl_abortretryignore);
            this.pnl_back.Controls.Add(this.pnl_ok);
            this.pnl_back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_back.Location = new System.Drawing.Point(0, 0);
            this.pnl_back.Name = "pnl_back";
            this.pnl_back.Size = new System.Drawing.Size(656, 333);
            this.pnl_back.TabIndex = 0;
            // 
            // pnl_msgBack
            // 
            this.pnl_msgBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(183)))), ((int)(((byte)(239)))));
            this.pnl_msgBack.Controls.Add(this.lbl_msgImage);
            this.pnl_msgBack.Controls.Add(this.lbl_msg);
            this.pnl_msgBack.ForeColor = System.Drawing.Color.Black;
            this.pnl_msgBack.Location = new System.Drawing.Point(155, 18);
            this.pnl_msgBack.Name = "pnl_msgBack";
            this.pnl_msgBack.Size = new System.Drawing.Size(266, 73);
            this.pnl_msgBack.TabIndex = 7;
            // 
            // lbl_msgImage
            // 
            this.lbl_msgImage.Location = new System.Drawing.Point(21, 22);
            this.lbl_msgImage.Name = "lbl_msgImage";
            this.lbl_msgImage.Size = new System.Drawing.Size(24, 28);
            this.lbl_msgImage.TabIndex = 3;
            // 
            // lbl_msg
            // 
            this.lbl_msg.AutoSize = true;
            this.lbl_msg.ForeColor = System.Drawing.Color.Black;
            this.lbl_msg.Location = new System.Drawing.Point(69, 36);
            this.lbl_msg.Name = "lbl_msg";
            this.lbl_msg.Size = new System.Drawing.Size(38, 14);
            this.lbl_msg.TabIndex = 2;
            this.lbl_msg.Text = "label1";
            // 
            // pnl_retrycancel
            // 
            this.pnl_retrycancel.BackColor = System.Drawing.Color.White;
            this.pnl_retrycancel.Controls.Add(this.btnRetryCancel_cancel);
            this.pnl_retrycancel.Controls.Add(this.btnRetryCancel_retry);
            this.pnl_retrycancel.Location = new System.Drawing.Point(281, 114);
            this.pnl_retrycancel.Name = "pnl_retrycancel";
            this.pnl_retrycancel.Size = new System.Drawing.Size(214, 49);
            this.pnl_retrycancel.TabIndex = 4;
            this.pnl_retrycancel.Visible = false;
            // 
            // btnRetryCancel_cancel
            // 
            this.btnRetryCancel_cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnRetryCancel_cancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnRetryCancel_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRetryCancel_cancel.Location = new System.Drawing.Point(107, 12);
            this.btnRetryCancel_cancel.Name = "btnRetryCancel_cancel";
            this.btnRetryCancel_cancel.Size = new System.Drawing.Size(86, 25);
            this.btnRetryCancel_cancel.TabIndex = 1;
            this.btnRetryCancel_cancel.Text = "취소";
            this.btnRetryCancel_cancel.UseVisualStyleBackColor = false;
            // 
            // btnRetryCancel_retry
            // 
            this.btnRetryCancel_retry.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnRetryCancel_retry.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnRetryCancel_retry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRetryCancel_retry.Location = new System.Drawing.Point(15, 12);
            this.btnRetryCancel_retry.Name = "btnRetryCancel_retry";
            this.btnRetryCancel_retry.Size = new System.Drawing.Size(86, 25);
            this.btnRetryCancel_retry.TabIndex = 0;
            this.btnRetryCancel_retry.Text = "다시시도";
            this.btnRetryCancel_retry.UseVisualStyleBackColor = false;
            // 
            // pnl_yesno
            // 
            this.pnl_yesno.BackColor = System.Drawing.Color.White;
            this.pnl_yesno.Controls.Add(this.btnYesNo_no);
            this.pnl_yesno.Controls.Add(this.btnYesNo_yes);
            this.pnl_yesno.Location = new System.Drawing.Point(252, 169);
            this.pnl_yesno.Name = "pnl_yesno";
            this.pnl_yesno.Size = new System.Drawing.Size(206, 49);
            this.pnl_yesno.TabIndex = 4;
            this.pnl_yesno.Visible = false;
            // 
            // btnYesNo_no
            // 
            this.btnYesNo_no.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnYesNo_no.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnYesNo_no.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYesNo_no.Location = new System.Drawing.Point(107, 12);
            this.btnYesNo_no.Name = "btnYesNo_no";
            this.btnYesNo_no.Size = new System.Drawing.Size(86, 25);
            this.btnYesNo_no.TabIndex = 1;
            this.btnYesNo_no.Text = "아니요";
            this.btnYesNo_no.UseVisualStyleBackColor = false;
            // 
            // btnYesNo_yes
            // 
            this.btnYesNo_yes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnYesNo_yes.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnYesNo_yes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYesNo_yes.Location = new System.Drawing.Point(15, 12);
            this.btnYesNo_yes.Name = "btnYesNo_yes";
            this.btnYesNo_yes.Size = new System.Drawing.Size(86, 25);
            this.btnYesNo_yes.TabIndex = 0;
            this.btnYesNo_yes.Text = "예";
            this.btnYesNo_yes.UseVisualStyleBackColor = false;
            // 
            // pnl_yesnocancel
            // 
            this.pnl_yesnocancel.BackColor = System.Drawing.Color.White;
            this.pnl_yesnocancel.Controls.Add(this.btnYesNoCancel_cancel);
            this.pnl_yesnocancel.Controls.Add(this.btnYesNoCancel_no);
            this.pnl_yesnocancel.Controls.Add(this.btnYesNoCancel_yes);
            this.pnl_yesnocancel.Location = new System.Drawing.Point(349, 234);
            this.pnl_yesnocancel.Name = "pnl_yesnocancel";
            this.pnl_yesnocancel.Size = new System.Drawing.Size(295, 49);
            this.pnl_yesnocancel.TabIndex = 6;
            this.pnl_yesnocancel.Visible = false;
            // 
            // btnYesNoCancel_cancel
            // 
            this.btnYesNoCancel_cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnYesNoCancel_cancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnYesNoCancel_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYesNoCancel_cancel.Location = new System.Drawing.Point(199, 12);
            this.btnYesNoCancel_cancel.Name = "btnYesNoCancel_cancel";
            this.btnYesNoCancel_cancel.Size = new System.Drawing.Size(86, 25);
            this.btnYesNoCancel_cancel.TabIndex = 2;
            this.btnYesNoCancel_cancel.Text = "취소";
            this.btnYesNoCancel_cancel.UseVisualStyleBackColor = false;
            // 
            // btnYesNoCancel_no
            // 
            this.btnYesNoCancel_no.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnYesNoCancel_no.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnYesNoCancel_no.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYesNoCancel_no.Location = new System.Drawing.Point(107, 12);
            this.btnYesNoCancel_no.Name = "btnYesNoCancel_no";
            this.btnYesNoCancel_no.Size = new System.Drawing.Size(86, 25);
            this.btnYesNoCancel_no.TabIndex = 1;
            this.btnYesNoCancel_no.Text = "아니요";
            this.btnYesNoCancel_no.UseVisualStyleBackColor = false;
            // 
            // btnYesNoCancel_yes
            // 
            this.btnYesNoCancel_yes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnYesNoCancel_yes.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnYesNoCancel_yes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYesNoCancel_yes.Location = new System.Drawing.Point(15, 12);
            this.btnYesNoCancel_yes.Name = "btnYesNoCancel_yes";
            this.btnYesNoCancel_yes.Size = new System.Drawing.Size(86, 25);
            this.btnYesNoCancel_yes.TabIndex = 0;
            this.btnYesNoCancel_yes.Text = "예";
            this.btnYesNoCancel_yes.UseVisualStyleBackColor = false;
            // 
            // pnl_okcancel
            // 
            this.pnl_okcancel.BackColor = System.Drawing.Color.White;
            this.pnl_okcancel.Controls.Add(this.btnOkCancel_cancel);
            this.pnl_okcancel.Controls.Add(this.btnOkCancel_ok);
            this.pnl_okcancel.Location = new System.Drawing.Point(32, 169);
            this.pnl_okcancel.Name = "pnl_okcancel";
            this.pnl_okcancel.Size = new System.Drawing.Size(214, 49);
            this.pnl_okcancel.TabIndex = 3;
            this.pnl_okcancel.Visible = false;
            // 
            // btnOkCancel_cancel
            // 
            this.btnOkCancel_cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnOkCancel_cancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnOkCancel_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOkCancel_cancel.Location = new System.Drawing.Point(107, 12);
            this.btnOkCancel_cancel.Name = "btnOkCancel_cancel";
            this.btnOkCancel_cancel.Size = new System.Drawing.Size(86, 25);
            this.btnOkCancel_cancel.TabIndex = 1;
            this.btnOkCancel_cancel.Text = "취소";
            this.btnOkCancel_cancel.UseVisualStyleBackColor = false;
            // 
            // btnOkCancel_ok
            // 
            this.btnOkCancel_ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnOkCancel_ok.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnOkCancel_ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOkCancel_ok.Location = new System.Drawing.Point(15, 12);
            this.btnOkCancel_ok.Name = "btnOkCancel_ok";
            this.btnOkCancel_ok.Size = new System.Drawing.Size(86, 25);
            this.btnOkCancel_ok.TabIndex = 0;
            this.btnOkCancel_ok.Text = "확인";
            this.btnOkCancel_ok.UseVisualStyleBackColor = false;
            // 
            // pnl_abortretryignore
            // 
            this.pnl_abortretryignore.BackColor = System.Drawing.Color.White;
            this.pnl_abortretryignore.Controls.Add(this.btnAbortRetryIgnore_ignore);
            this.pnl_abortretryignore.Controls.Add(this.btnAbortRetryIgnore_retry);
            this.pnl_abortretryignore.Controls.Add(this.btnAbortRetryIgnore_abort);
            this.pnl_abortretryignore.Location = new System.Drawing.Point(28, 234);
            this.pnl_abortretryignore.Name = "pnl_abortretryignore";
            this.pnl_abortretryignore.Size = new System.Drawing.Size(295, 49);
            this.pnl_abortretryignore.TabIndex = 5;
            this.pnl_abortretryignore.Visible = false;
            // 
            // btnAbortRetryIgnore_ignore
            // 
            this.btnAbortRetryIgnore_ignore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnAbortRetryIgnore_ignore.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnAbortRetryIgnore_ignore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAbortRetryIgnore_ignore.Location = new System.Drawing.Point(199, 12);
            this.btnAbortRetryIgnore_ignore.Name = "btnAbortRetryIgnore_ignore";
            this.btnAbortRetryIgnore_ignore.Size = new System.Drawing.Size(86, 25);
            this.btnAbortRetryIgnore_ignore.TabIndex = 2;
            this.btnAbortRetryIgnore_ignore.Text = "무시";
            this.btnAbortRetryIgnore_ignore.UseVisualStyleBackColor = false;
            // 
            // btnAbortRetryIgnore_retry
            // 
            this.btnAbortRetryIgnore_retry.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnAbortRetryIgnore_retry.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnAbortRetryIgnore_retry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAbortRetryIgnore_retry.Location = new System.Drawing.Point(107, 12);
            this.btnAbortRetryIgnore_retry.Name = "btnAbortRetryIgnore_retry";
            this.btnAbortRetryIgnore_retry.Size = new System.Drawing.Size(86, 25);
            this.btnAbortRetryIgnore_retry.TabIndex = 1;
            this.btnAbortRetryIgnore_retry.Text = "다시시도";
            this.btnAbortRetryIgnore_retry.UseVisualStyleBackColor = false;
            // 
            // btnAbortRetryIgnore_abort
            // 
            this.btnAbortRetryIgnore_abort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnAbortRetryIgnore_abort.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnAbortRetryIgnore_abort.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAbortRetryIgnore_abort.Location = new System.Drawing.Point(15, 12);
            this.btnAbortRetryIgnore_abort.Name = "btnAbortRetryIgnore_abort";
            this.btnAbortRetryIgnore_abort.Size = new System.Drawing.Size(86, 25);
            this.btnAbortRetryIgnore_abort.TabIndex = 0;
            this.btnAbortRetryIgnore_abort.Text = "중단";
            this.btnAbortRetryIgnore_abort.UseVisualStyleBackColor = false;
            // 
            // pnl_ok
            // 
            this.pnl_ok.BackColor = System.Drawing.Color.White;
            this.pnl_ok.Controls.Add(this.btnOk_ok);
            this.pnl_ok.Location = new System.Drawing.Point(68, 114);
            this.pnl_ok.Name = "pnl_ok";
            this.pnl_ok.Size = new System.Drawing.Size(133, 49);
            this.pnl_ok.TabIndex = 4;
            this.pnl_ok.Visible = false;
            // 
            // btnOk_ok
            // 
            this.btnOk_ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnOk_ok.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnOk_ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk_ok.Location = new System.Drawing.Point(16, 12);
            this.btnOk_ok.Name = "btnOk_ok";
            this.btnOk_ok.Size = new System.Drawing.Size(86, 25);
            this.btnOk_ok.TabIndex = 0;
            this.btnOk_ok.Text = "확인";
            this.btnOk_ok.UseVisualStyleBackColor = false;
            // 
            // frmMessageBox
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(656, 333);
            this.Controls.Add(this.pnl_back);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMessageBox";
            this.Text = "frmMessageBox";
            this.TopMost = true;
            this.pnl_back.ResumeLayout(false);
            this.pnl_msgBack.ResumeLayout(false);
            this.pnl_msgBack.PerformLayout();
            this.pnl_retrycancel.ResumeLayout(false);
            this.pnl_yesno.ResumeLayout(false);
            this.pnl_yesnocancel.ResumeLayout(false);
            this.pnl_okcancel.ResumeLayout(false);
            this.pnl_abortretryignore.ResumeLayout(false);
            this.pnl_ok.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Designer-created controls; they are assigned only inside InitializeComponent, and each
        /// constructor calls it before any other use.
        /// </summary>
        private System.Windows.Forms.Panel pnl_back;
        private System.Windows.Forms.Label lbl_msg;
        private EdgeButton btnOkCancel_cancel;
        private EdgeButton btnOkCancel_ok;
        private System.Windows.Forms.Panel pnl_retrycancel;
        private EdgeButton btnRetryCancel_cancel;
        private EdgeButton btnRetryCancel_retry;
        private System.Windows.Forms.Panel pnl_yesno;
        private EdgeButton btnYesNo_no;
        private EdgeButton btnYesNo_yes;
        private System.Windows.Forms.Panel pnl_yesnocancel;
        private EdgeButton btnYesNoCancel_cancel;
        private EdgeButton btnYesNoCancel_no;
        private EdgeButton btnYesNoCancel_yes;
        private System.Windows.Forms.Panel pnl_abortretryignore;
        private EdgeButton btnAbortRetryIgnore_ignore;
        private EdgeButton btnAbortRetryIgnore_retry;
        private EdgeButton btnAbortRetryIgnore_abort;
        private System.Windows.Forms.Panel pnl_ok;
        private EdgeButton btnOk_ok;
        private System.Windows.Forms.Panel pnl_okcancel;
        private System.Windows.Forms.Panel pnl_msgBack;
        private System.Windows.Forms.Label lbl_msgImage;

        /// <summary>
        /// 부분테마 색상 변경
        /// </summary>
        public Color ThemeColor
        {
            // Reads and writes only the message panel background, so the button strip and the
            // outer panel stay white.
            get { return pnl_msgBack.BackColor; }
            set { pnl_msgBack.BackColor = value; }
        }
    }
}
