/*
 * Shows a voice mail popup with a single wrapping label. SetMessage records the message type and
 * fills the label with a localized text chosen by that type, inserting the caller's number where
 * the text needs one. ResetControlLayout stretches the label over the space to the right of and
 * below the image area. Clicking anywhere on the form, or on the close button, closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.Windows.WM;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// frmNotifyVoiceMail의 요약 설명입니다.
    /// </summary>
    internal class frmNotifyVoiceMail : CustomNotifyForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components;

        [System.ComponentModel.Browsable(false)]
        public string Message
        {
            get { return this.Labels[0].Text; }
            set { this.Labels[0].Text = value; }
        }

        /// <summary>
        /// Set only by SetMessage, so it keeps its default value until the first message arrives.
        /// </summary>
        public VoiceMailType VoiceMailType { get; private set; }

        #region 생성자(Constructor) 및 소멸자(Destructor)
        public frmNotifyVoiceMail()
            : base("noti_background", "noti_fore_vms")
        {
            InitializeComponent();

            this.AnimateFlag = AnimateFlag.SLIDE | AnimateFlag.VER_NEGATIVE;
            this.CloseAnimateFlag = AnimateFlag.HIDE | AnimateFlag.SLIDE | AnimateFlag.VER_POSITIVE;
            ResetControlLayout();
        }
        #endregion

        #region 사용자 이벤트 처리(User Event Handling)
        public void SetMessage(VoiceMailEventArgs e)
        {
            // Set Message.
            string str = string.Empty;
            // A null or empty number is replaced by a localized placeholder before formatting.
            string tel = string.IsNullOrEmpty(e.Tel) ? GetStr("Sid.Frm_Noti_VMS_Empty") : e.Tel;
            VoiceMailType = e.MsgType;
            // New and Num format the number into their text, and Ars ignores it; any other type
            // leaves str empty, which clears the label.
            switch (e.MsgType)
            {
                case VoiceMailType.New: str = string.Format(GetStr("Sid.Frm_Noti_VMS_New"), tel); break;
                case VoiceMailType.Num: str = string.Format(GetStr("Sid.Frm_Noti_VMS_Num"), tel); break;
                case VoiceMailType.Ars: str = GetStr("Sid.Frm_Noti_ARS_New"); break;
            }

            this.Message = str;
        }

        protected override void ResetControlLayout()
        {
            base.ResetControlLayout();
            if (this.Labels == null) { return; }
            if (this.Labels.Count == 0) { return; }

            // 폼의 기본 크기
            int inWidth = this.Width;
            int inHeight = this.Height;

            // 이미지 영역 크기
            int imgWidth = UIUtils.IsSilverMode ? 95 : 80;
            int posY = UIUtils.IsSilverMode ? 35 : 30;

            // 라벨 크기
            int labelWidth = inWidth - (imgWidth + 5);
            // One label takes the whole remaining area: a 240 by 130 form gives 155 by 95 in
            // normal mode and 140 by 90 in silver mode.
            int labelHeight = inHeight - (posY + 5);

            Font f = Labels[0].Font;
            // Passing f.Unit keeps the designer font's unit, pixels, instead of the constructor's
            // default of points.
            Labels[0].Font = new Font(f.Name, UIUtils.GetFontSize(), f.Style, f.Unit); 
            Labels[0].Location = new Point(imgWidth, posY);
            Labels[0].Size = new Size(labelWidth, labelHeight);
        }
        #endregion

        protected override void OnCloseButtonClick()
        {
            base.OnCloseButtonClick();
            this.Close();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Any click on the form body closes it after the base handler runs.
            this.Close();
        }

        #region 폼이 종료될 때 사용하는 리소스를 정리합니다.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNotifyVoiceMail));
            this.SuspendLayout();
            // 
            // frmNotifyVoiceMail
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.Labels.AddRange(new Dorverix.Windows.Forms.Skin.InterLabel[] {
            // 새 부재중 전화 또는 음성 메시지 내용
            new Dorverix.Windows.Forms.Skin.InterLabel("message", "", new Point(75, 30), new Size(155, 85), new Padding(0), new Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))),SystemColors.ControlText,ContentAlignment.MiddleLeft, true)});
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "frmNotifyVoiceMail";
            this.ShowInTaskbar = false;
            this.Text = "frmNotifyMissedCall";
            this.UseAnimateEffect = true;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
