/*
 * Shows the result of a voice recording. SetMessage chooses a success or failure title and logo
 * image from the event's Result flag, puts the event message in the second label and runs the
 * layout again; the third label keeps its designer text. ResetControlLayout stacks the title and
 * content and anchors the third label to the bottom edge.
 */
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.Windows.WM;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// frmNotifyVoiceRec의 요약 설명입니다.
    /// </summary>
    internal class frmNotifyVoiceRec : CustomNotifyForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region 생성자(Constructor) 및 소멸자(Destructor)
        public frmNotifyVoiceRec()
            : base("noti_background", "noti_fore_unknown")
        {
            InitializeComponent();

            this.AnimateFlag = AnimateFlag.SLIDE | AnimateFlag.VER_NEGATIVE;
            this.CloseAnimateFlag = AnimateFlag.HIDE | AnimateFlag.SLIDE | AnimateFlag.VER_POSITIVE;
            // Runs after InitializeComponent so that Labels is filled; SetMessage calls it again
            // once text and image change.
            ResetControlLayout();
        }
        #endregion

        #region 사용자 이벤트 처리(User Event Handling)
        public void SetMessage(VoiceRecordingEventArgs e)
        {
            // 제목
            this.Labels[0].Text = e.Result ? GetStr("Sid.Frm_Noti_VoiceRec_Success") : GetStr("Sid.Frm_Noti_VoiceRec_Failure");

            // 내용
            this.Labels[1].Text = e.Message;

            // 이미지
            this.LogoImageName = e.Result ? "noti_fore_rec_success" : "noti_fore_rec_failure";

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
            // Taken before the first label's font is replaced, so all three labels share its name
            // and style; with no unit argument, the size is in points.
            Font f = Labels[0].Font;

            // 제목표시줄 (정보종류)
            this.Labels[0].Font = new Font(f.Name, UIUtils.GetFontSize(), f.Style);
            this.Labels[0].Location = new Point(imgWidth, posY);
            this.Labels[0].Size = new Size(labelWidth, captionHeight);
            posY += captionHeight;

            // 내용
            int contentHeight = inHeight - (posY + 5 + captionHeight); // 마진 + 닫는 정보
            // Content height on a 130-pixel form in silver mode: posY is 60 after the title, so
            // the height is 130 - (60 + 5 + 25) = 40, ending at y 100, where the close line
            // starts.
            this.Labels[1].Font = new Font(f.Name, UIUtils.GetFontSize(), f.Style);
            this.Labels[1].Location = new Point(imgWidth, posY);
            this.Labels[1].Size = new Size(labelWidth, contentHeight);

            // 닫기
            posY = inHeight - (captionHeight + 5);
            // Placed from the bottom edge, 25 or 30 pixels above it, whatever height the content
            // received.
            this.Labels[2].Font = new Font(f.Name, UIUtils.GetFontSize(), f.Style);
            this.Labels[2].Location = new Point(imgWidth, posY);
            this.Labels[2].Size = new Size(labelWidth, captionHeight);
        }
        #endregion

        protected override void OnCloseButtonClick()
        {
            base.OnCloseButtonClick();
            // Closes after the base handler has run.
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
            // frmNotifyVoiceRec
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.Labels.AddRange(new Dorverix.Windows.Forms.Skin.InterLabel[] {
            // 전화번호
            new Dorverix.Windows.Forms.Skin.InterLabel("tel", "전화번호", new Point(80, 30), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))),SystemColors.ControlText,ContentAlignment.MiddleLeft, false),
            // 내용
            new Dorverix.Windows.Forms.Skin.InterLabel("message", "메시지", new Point(80, 50), new Size(155, 50), new Padding(0), new Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))),SystemColors.ControlText,ContentAlignment.MiddleLeft, true),
            // 하단 문구
            new Dorverix.Windows.Forms.Skin.InterLabel("close", "10초 후에 창이 닫힙니다.", new Point(80, 104), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))),Color.RoyalBlue,ContentAlignment.MiddleRight, false)});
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
