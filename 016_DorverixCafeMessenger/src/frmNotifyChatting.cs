using System;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.Windows.Forms.Skin;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 대화 알림창입니다.
    /// The notice of a chat that came in for a room whose window is minimised: the room (Header)
    /// and the message (Message), closing itself after its countdown. A click on it raises
    /// ConfirmClicked, which brings the chat window up.
    /// </summary>
    internal class frmNotifyChatting : CustomNotifyForm
    {
        private System.ComponentModel.IContainer components;

        public frmNotifyChatting()
            : base("noti_background", "noti_fore_message")
        {
            InitializeComponent();
            this.AnimateFlag = Dorverix.Windows.WM.AnimateFlag.ANOE_VERTICAL_NEGATIVE | Dorverix.Windows.WM.AnimateFlag.ANOE_SINGLE_SLIDE;
            this.CloseAnimateFlag = Dorverix.Windows.WM.AnimateFlag.ANC_FADE_HIDE | Dorverix.Windows.WM.AnimateFlag.ANJ_VERTICAL_POSITIVE;
            this.UseCloseTimer = true;

            ResetControlLayout();
        }

        /// <summary>
        /// 알림 제목 (대화방 이름).
        /// </summary>
        public string Header
        {
            get { return Labels[0].Text; }
            set
            {
                Labels[0].Text = string.IsNullOrEmpty(value) ? string.Empty : string.Format("[{0}]", value);
                Invalidate();
            }
        }

        /// <summary>
        /// 알림 내용 (받은 대화).
        /// </summary>
        public string Message
        {
            get { return Labels[1].Text; }
            set
            {
                Labels[1].Text = value ?? string.Empty;
                Invalidate();
            }
        }

        protected override string CloseInfoLabel
        {
            get { return Labels[2].Text; }
            set { Labels[2].Text = value; }
        }

        protected override void ResetControlLayout()
        {
            base.ResetControlLayout();

            if (Labels == null || Labels.Count < 3)
                return;

            int lr = 5;
            int lh = UIUtils.IsSilverMode ? 25 : 20;
            int textX = UIUtils.IsSilverMode ? 95 : 80;
            int textY = UIUtils.IsSilverMode ? 35 : 30;
            int rw = this.Width - (textX + lr);
            Font font = Labels[0].Font;

            Labels[0].Font = new Font(font.Name, UIUtils.GetFontSize(), FontStyle.Bold);
            Labels[0].Location = new Point(textX, textY);
            Labels[0].Size = new Size(rw, lh);
            textY += lh;

            Labels[1].Font = new Font(font.Name, UIUtils.GetFontSize(), font.Style);
            Labels[1].Location = new Point(textX, textY);
            Labels[1].Size = new Size(rw, this.Height - (textY + lr + lh));

            Labels[2].Font = new Font(font.Name, UIUtils.GetFontSize(), font.Style);
            Labels[2].Location = new Point(textX, this.Height - (lh + lr));
            Labels[2].Size = new Size(rw, lh);
        }

        protected override void OnCloseButtonClick()
        {
            base.OnCloseButtonClick();
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmNotifyChatting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Cursor = Cursors.Hand;
            this.Font = new Font("굴림", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129);
            this.Labels.AddRange(new InterLabel[] {
                new InterLabel("header", "대화방", new Point(80, 30), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Bold, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.MiddleLeft, false),
                new InterLabel("message", "대화가 도착했습니다.", new Point(80, 50), new Size(155, 50), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), SystemColors.ControlText, ContentAlignment.TopLeft, true),
                new InterLabel("close", "10초 후에 창이 닫힙니다.", new Point(80, 104), new Size(155, 20), new Padding(0), new Font("맑은 고딕", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 129), Color.RoyalBlue, ContentAlignment.MiddleRight, false)
            });
            this.Name = "frmNotifyChatting";
            this.ShowInTaskbar = false;
            this.Text = "frmNotifyChatting";
            this.UseAnimateEffect = true;
            this.Margin = new Padding(3, 4, 3, 4);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
