/*
 * Shows a caller notification whose three labels hold a group name, a message and a phone number,
 * with a user id kept alongside but never displayed. The constructor loads the designer labels,
 * sets the open and close animation flags, and then runs ResetControlLayout. ResetControlLayout
 * stacks the labels to the right of the image area and sizes them from the form's current width
 * and height, using larger values in silver mode. Both the close button and a confirm click close
 * the form.
 */
using System.Drawing;
using System.Windows.Forms;
using Dorverix.Windows.Forms.Skin;
using Dorverix.Windows.WM;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// frmNotifyCallerId의 요약 설명입니다.
    /// </summary>
    internal class frmNotifyCallerId : CustomNotifyForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Hidden from the property grid; the value is only stored here, and no label shows it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string UserId
        {
            get; set;
        }

        [System.ComponentModel.Browsable(false)]
        public string GroupName
        {
            // Maps onto the first label, the slot that ResetControlLayout places at the top.
            get { return this.Labels[0].Text; }
            set { this.Labels[0].Text = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string Message
        {
            get { return this.Labels[1].Text; }
            set { this.Labels[1].Text = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string PhoneNumber
        {
            get { return this.Labels[2].Text; }
            set { this.Labels[2].Text = value; }
        }

        #region 생성자(Constructor)
        public frmNotifyCallerId()
            : base("noti_background", "noti_fore_alarm")
        {
            // Must run before ResetControlLayout, which returns early while Labels is still empty.
            InitializeComponent();

            this.AnimateFlag = AnimateFlag.SLIDE | AnimateFlag.VER_NEGATIVE;
            this.CloseAnimateFlag = AnimateFlag.HIDE | AnimateFlag.SLIDE | AnimateFlag.VER_POSITIVE;
            ResetControlLayout();
        }
        #endregion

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
            // Top of the first label is 30 pixels, or 35 in silver mode, and each caption row
            // below it adds 20 or 25.
            int posY = UIUtils.IsSilverMode ? 35 : 30;

            // 라벨 너비
            int labelWidth = inWidth - (imgWidth + 5);
            // Captured once before any label's font is replaced, so all three labels take the name
            // and style of the first label's font; this Font constructor takes the size in points
            // because no unit is passed.
            Font f = this.Labels[0].Font;

            // 그룹 이름
            this.Labels[0].Font = new Font(f.Name, UIUtils.GetFontSize(), f.Style);
            // Labels start right after the image area; on a form 240 pixels wide, normal mode
            // gives a label width of 240 - 85 = 155.
            this.Labels[0].Location = new Point(imgWidth, posY);
            this.Labels[0].Size = new Size(labelWidth, captionHeight);
            posY += captionHeight;

            // 로그인 메시지
            this.Labels[1].Font = new Font(f.Name, UIUtils.GetFontSize(), f.Style);
            this.Labels[1].Location = new Point(imgWidth, posY);
            this.Labels[1].Size = new Size(labelWidth, captionHeight);
            posY += captionHeight;

            // 전화번호
            int numberHeight = inHeight - (posY + 5);
            // The phone label takes the remaining height minus a 5-pixel margin: on a 130-pixel
            // form, normal mode gives posY 70 and a height of 55, and silver mode gives posY 85
            // and a height of 40.
            this.Labels[2].Font = new Font(f.Name, UIUtils.GetFontSize(), f.Style);
            this.Labels[2].Location = new Point(imgWidth, posY);
            this.Labels[2].Size = new Size(labelWidth, numberHeight);
        }

        protected override void OnCloseButtonClick()
        {
            base.OnCloseButtonClick();
            this.Close();
        }

        protected override void OnConfirmClicked()
        {
            // Closes the form directly, without calling the base OnConfirmClicked.
            this.Close();
        }

        #region 폼이 종료될 때 사용하는 리소스를 정리합니다.
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on explicit disposal; the base call runs in
            // both cases.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNotifyDownload));
            this.SuspendLayout();
            // 
            // frmNotifyDownload
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CloseTime = 5;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.Labels.AddRange(new InterLabel[] {
            // 파일 다운로드 완료
            new InterLabel("title", "파일 다운로드 완료", new System.Drawing.Point(80, 30), new System.Drawing.Size(155, 20), new System.Windows.Forms.Padding(0), new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))),System.Drawing.SystemColors.ControlText,ContentAlignment.MiddleLeft, false),
            // 작업표시줄에서 표시 문구
            new InterLabel("number", "바로 열기 ☞ 화면 클릭!", new System.Drawing.Point(80, 50), new System.Drawing.Size(155, 20), new System.Windows.Forms.Padding(0), new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))),System.Drawing.Color.DodgerBlue, ContentAlignment.MiddleLeft, false),
            // 다운로드 한 파일명 표시
            new InterLabel("message", "", new System.Drawing.Point(80, 70), new System.Drawing.Size(155, 50), new System.Windows.Forms.Padding(0), new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))),System.Drawing.SystemColors.ControlText,ContentAlignment.TopLeft, true)});
            this.Name = "frmNotifyDownload";
            this.ShowInTaskbar = false;
            this.Text = "frmNotifyDownload";
            this.UseAnimateEffect = true;
            this.UseCloseTimer = true;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
