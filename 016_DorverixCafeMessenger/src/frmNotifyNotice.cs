/*
 * Shows a notice popup for one message list entry. SetMessage stores the entry and writes a
 * localized caption and the sender's display name into the first two labels. MessageId, SenderName
 * and DateTime then read back from that stored entry, and the third label is exposed as
 * CloseInfoLabel. The close button closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Common;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.Windows.WM;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// frmNotifyNotice의 요약 설명입니다.
    /// </summary>
    internal class frmNotifyNotice : CustomNotifyForm
    {
        /// <summary>
        /// Null until SetMessage runs, so the read-only properties below need SetMessage to be
        /// called first.
        /// </summary>
        MessageListData _msg;

        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public long MessageId
        {
            get { return _msg.messageId; }
        }

        public string SenderName
        {
            get { return _msg.displayName; }
        }

        public string DateTime
        {
            get { return _msg.date; }
        }

        protected override string CloseInfoLabel
        {
            // Overrides the base property so that its text lands in the third label.
            get { return this.Labels[2].Text; }
            set { this.Labels[2].Text = value; }
        }

        #region 생성자(Constructor) 및 소멸자(Destructor)
        public frmNotifyNotice()
            : base("noti_background", "noti_fore_notice")
        {
            InitializeComponent();

            this.AnimateFlag = AnimateFlag.SLIDE | AnimateFlag.VER_NEGATIVE;
            this.CloseAnimateFlag = AnimateFlag.HIDE | AnimateFlag.SLIDE | AnimateFlag.VER_POSITIVE;
        }
        #endregion

        #region 사용자 이벤트 처리(User Event Handling)
        public void SetMessage(MessageListData msgData)
        {
            _msg = msgData;
            // Wraps the localized caption in brackets, so a caption of Notice becomes [Notice].
            this.Labels[0].Text = $"[{Localizer.GetString("Sid.Frm_Noti_Noti_Cap")}]";
            // Display name, then a space, then the localized suffix.
            this.Labels[1].Text = $"{_msg.displayName} {Localizer.GetString("Sid.Frm_Noti_Noti_New")}";
        }
        #endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNotifyMessage));
            this.SuspendLayout();
            // 
            // frmNotifyMessage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.Labels.AddRange(new Dorverix.Windows.Forms.Skin.InterLabel[] {
            // 그룹 이름
            new Dorverix.Windows.Forms.Skin.InterLabel("group", "그룹 이름", new System.Drawing.Point(80, 30), new System.Drawing.Size(155, 20), new System.Windows.Forms.Padding(0), new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))),System.Drawing.SystemColors.ControlText,ContentAlignment.MiddleLeft, false),
            // 쪽지가 도착했습니다
            new Dorverix.Windows.Forms.Skin.InterLabel("message", "쪽지가 도착했습니다.", new System.Drawing.Point(80, 50), new System.Drawing.Size(155, 50), new System.Windows.Forms.Padding(0), new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))),System.Drawing.SystemColors.ControlText,ContentAlignment.MiddleLeft, true),
            // 하단 문구
            new Dorverix.Windows.Forms.Skin.InterLabel("close", "10초 후에 창이 닫힙니다.", new System.Drawing.Point(80, 104), new System.Drawing.Size(155, 20), new System.Windows.Forms.Padding(0), new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129))),System.Drawing.Color.RoyalBlue,ContentAlignment.MiddleRight, false)});
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "frmNotifyMessage";
            this.ShowInTaskbar = false;
            this.Text = "frmNotifyMessage";
            this.UseAnimateEffect = true;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
