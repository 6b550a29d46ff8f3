/*
 * Shows a general alarm popup built from a UnifiedAlarmEventArgs. SetMessage stores the event,
 * puts its title and contents in the first two labels, picks a logo image from the system code,
 * drops the hand cursor when there is no link, and runs ResetControlLayout again.
 * ResetControlLayout stacks the title and content and places a close-information line at the
 * bottom. A confirm click opens the link through CommonActionHandler when one exists and then
 * closes the form; the close button just closes it.
 */
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Windows.WM;
using Dorverix.CafeMessenger.Common;

namespace Dorverix.CafeMessenger
{
    internal class frmNotifyUnifiedAlarm : CustomNotifyForm
    {
        /// <summary>
        /// Set by SetMessage and read by OnConfirmClicked; it stays null until SetMessage runs.
        /// </summary>
        UnifiedAlarmEventArgs _info = null;

        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components;

        protected override string CloseInfoLabel
        {
            get { return this.Labels[2].Text; }
            set 
            {
                // With the close timer off, any incoming text is replaced by an empty string, so
                // the bottom label stays blank.
                if (UseCloseTimer)
                {
                    this.Labels[2].Text = value; 
                }
                else
                {
                    this.Labels[2].Text = string.Empty;
                }
            }
        }

        #region 생성자(Constructor)
        public frmNotifyUnifiedAlarm()
            : base("noti_background", "noti_fore_unknown")
        {
            InitializeComponent();

            this.AnimateFlag = AnimateFlag.SLIDE | AnimateFlag.VER_NEGATIVE;
            this.CloseAnimateFlag = AnimateFlag.HIDE | AnimateFlag.SLIDE | AnimateFlag.VER_POSITIVE;
            ResetControlLayout();
        }
        #endregion

        #region 사용자 이벤트 처리(User Event Handling)
        public void SetMessage(UnifiedAlarmEventArgs e)
        {
            _info = e;

            // 제목
            this.Labels[0].Text = e.Title;

            // 내용
            this.Labels[1].Text = e.Contents;

            // 이미지
            string img = string.Empty;
            // Exact, case-sensitive match: efax and mail get their own images, and any other code,
            // null included, falls back to the alarm image.
            switch(e.SystemCode)
            {
                case "efax":
                    img = "noti_fore_fax_recv";
                    break;
                case "mail":
                    img = "noti_fore_email";
                    break;
                default:
                    img = "noti_fore_alarm";
                    break;
            }
            // The designer sets a hand cursor; an alarm without a link shows the arrow instead,
            // because a confirm click will only close it.
            if(!e.HasLink)
            {
                this.Cursor = Cursors.Arrow;
            }

            this.LogoImageName = img;

            ResetControlLayout();
        }

        protected override void ResetControlLayout()
        {
            base.ResetControlLayout();
            if (this.Labels == null) { return; }
            if (this.Labels.Count == 0) { return; }

            // 폼의 기본 크기
            int inWidth = this.Width;
            int inHeight = this.Height;

            // 각 라벨의 크기
            int captionHeight = UIUtils.IsSilverMode ? 25 : 20;

            // 이미지 영역 크기
            int imgWidth = UIUtils.IsSilverMode ? 95 : 80;
            int posY = UIUtils.IsSilverMode ? 35 : 30;

            // 라벨너비
            int labelWidth = inWidth - (imgWidth + 5);
            Font f = this.Labels[0].Font;

            // 제목표시줄 (정보종류)
            this.Labels[0].Font = new Font(f.Name, UIUtils.GetFontSize(), f.Style);
            this.Labels[0].Location = new Point(imgWidth, posY);
            this.Labels[0].Size = new Size(labelWidth, captionHeight);
            posY += captionHeight;

            // 내용
            int contentHeight = inHeight - (posY + 5 + captionHeight); // 마진 + 닫는 정보
            // The content label fills the space between the title and the bottom line: on a
            // 130-pixel form in normal mode it is 130 - (50 + 5 + 20) = 55 pixels tall from y 50,
            // ending at y 105, where the close line begins.
            this.Labels[1].Font = new Font(f.Name, UIUtils.GetFontSize(), f.Style);
            this.Labels[1].Location = new Point(imgWidth, posY);
            this.Labels[1].Size = new Size(labelWidth, contentHeight);

            // 닫기
            posY = inHeight - (captionHeight + 5);
            // The close line is anchored 5 pixels above the bottom edge rather than stacked after
            // the content.
            this.Labels[2].Font = new Font(f.Name, UIUtils.GetFontSize(), f.Style);
            this.Labels[2].Location = new Point(imgWidth, posY);
            this.Labels[2].Size = new Size(labelWidth, captionHeight);
        }
        #endregion

        protected override void OnConfirmClicked()
        {
            base.OnConfirmClicked();

            // If SetMessage was never called, this returns before Close, so the form stays open.
            if (_info == null) { return; }

            if (_info.HasLink)
            {
                // Passes this form's name, the open_browser action and a one-element array holding
                // the link URL.
                CommonActionHandler.CallWebData("frmNotifyUnifiedAlarm", "open_browser", new string[] { _info.LinkUrl });
            }
            this.Close();
        }

        protected override void OnCloseButtonClick()
        {
            base.OnCloseButtonClick();
            this.Close();
        }

        #region 폼이 종료될 때 사용하는 리소스를 정리합니다.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // frmNotifyUnifiedAlarm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.Labels.AddRange(new Dorverix.Windows.Forms.Skin.InterLabel[] {
            // 제목
            new Dorverix.Windows.Forms.Skin.InterLabel("tel", "전화번호", new Point(80, 30), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))),SystemColors.ControlText,ContentAlignment.MiddleLeft, false),
            // 내용
            new Dorverix.Windows.Forms.Skin.InterLabel("message", "메시지", new Point(80, 50), new Size(155, 50), new Padding(0), new Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))),SystemColors.ControlText,ContentAlignment.MiddleLeft, true),
            // 하단 문구
            new Dorverix.Windows.Forms.Skin.InterLabel("close", "", new Point(80, 104), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))),Color.RoyalBlue,ContentAlignment.MiddleRight, false)});
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "frmVoiceRecording";
            this.ShowInTaskbar = false;
            this.Text = "frmVoiceRecording";
            this.UseAnimateEffect = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
