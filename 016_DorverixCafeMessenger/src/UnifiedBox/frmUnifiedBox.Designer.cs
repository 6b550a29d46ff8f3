
namespace Dorverix.CafeMessenger.UnifiedBox
{
    partial class frmUnifiedBox
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.menu = new Dorverix.CafeMessenger.UnifiedBox.UnifiedBoxMenu();
            this.sendSMSHistoryBox = new Dorverix.CafeMessenger.UnifiedBox.SendSMSHistoryBoxControl();
            this.sendIptSMSHistoryBox = new Dorverix.CafeMessenger.UnifiedBox.SendIPTSMSHistoryBoxControl();
            this.recvIptSMSHistoryBox = new Dorverix.CafeMessenger.UnifiedBox.RecvIPTSMSHistoryBoxControl();
            this.recvMessageBox = new Dorverix.CafeMessenger.UnifiedBox.RecvMessageBoxControl();
            this.callRecvHistoryBox = new Dorverix.CafeMessenger.UnifiedBox.CallRecvHistoryBoxControl();
            this.sendMessageBox = new Dorverix.CafeMessenger.UnifiedBox.SendMessageBoxControl();
            this.callSendHistoryBox = new Dorverix.CafeMessenger.UnifiedBox.CallSendHistoryBoxControl();
            this.callMissedHistoryBox = new Dorverix.CafeMessenger.UnifiedBox.CallMissedHistoryBoxControl();
            this.callAllHistoryBox = new Dorverix.CafeMessenger.UnifiedBox.CallAllHistoryBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.menu);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.sendSMSHistoryBox);
            this.splitContainer1.Panel2.Controls.Add(this.sendIptSMSHistoryBox);
            this.splitContainer1.Panel2.Controls.Add(this.recvIptSMSHistoryBox);
            this.splitContainer1.Panel2.Controls.Add(this.recvMessageBox);
            this.splitContainer1.Panel2.Controls.Add(this.callRecvHistoryBox);
            this.splitContainer1.Panel2.Controls.Add(this.sendMessageBox);
            this.splitContainer1.Panel2.Controls.Add(this.callSendHistoryBox);
            try
            {
                this.InitializeChatHistoryBox();
            }
            catch (System.TypeLoadException)
            {
            }
            this.splitContainer1.Panel2.Controls.Add(this.callMissedHistoryBox);
            this.splitContainer1.Panel2.Controls.Add(this.callAllHistoryBox);
            this.splitContainer1.Size = new System.Drawing.Size(1124, 497);
            this.splitContainer1.SplitterDistance = 172;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 1;
            // 
            // menu
            // 
            this.menu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(62)))), ((int)(((byte)(74)))));
            this.menu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menu.Location = new System.Drawing.Point(0, 0);
            this.menu.Name = "menu";
            this.menu.SelectGroup = null;
            this.menu.Size = new System.Drawing.Size(172, 497);
            this.menu.TabIndex = 0;
            // 
            // sendSMSHistoryBox
            // 
            this.sendSMSHistoryBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.sendSMSHistoryBox.HighlightColor = System.Drawing.Color.Empty;
            this.sendSMSHistoryBox.Location = new System.Drawing.Point(0, 360);
            this.sendSMSHistoryBox.Name = "sendSMSHistoryBox";
            this.sendSMSHistoryBox.SearchText = "";
            this.sendSMSHistoryBox.Size = new System.Drawing.Size(951, 40);
            this.sendSMSHistoryBox.SkinColor = System.Drawing.Color.Empty;
            this.sendSMSHistoryBox.TabIndex = 6;
            // 
            // sendIptSMSHistoryBox
            // 
            this.sendIptSMSHistoryBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.sendIptSMSHistoryBox.HighlightColor = System.Drawing.Color.Empty;
            this.sendIptSMSHistoryBox.Location = new System.Drawing.Point(0, 320);
            this.sendIptSMSHistoryBox.Name = "sendIptSMSHistoryBox";
            this.sendIptSMSHistoryBox.SearchText = "";
            this.sendIptSMSHistoryBox.Size = new System.Drawing.Size(951, 40);
            this.sendIptSMSHistoryBox.SkinColor = System.Drawing.Color.Empty;
            this.sendIptSMSHistoryBox.TabIndex = 5;
            // 
            // recvIptSMSHistoryBox
            // 
            this.recvIptSMSHistoryBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.recvIptSMSHistoryBox.HighlightColor = System.Drawing.Color.Empty;
            this.recvIptSMSHistoryBox.Location = new System.Drawing.Point(0, 280);
            this.recvIptSMSHistoryBox.Name = "recvIptSMSHistoryBox";
            this.recvIptSMSHistoryBox.SearchText = "";
            this.recvIptSMSHistoryBox.Size = new System.Drawing.Size(951, 40);
            this.recvIptSMSHistoryBox.SkinColor = System.Drawing.Color.Empty;
            this.recvIptSMSHistoryBox.TabIndex = 4;
            // 
            // recvMessageBox
            // 
            this.recvMessageBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.recvMessageBox.HighlightColor = System.Drawing.Color.Empty;
            this.recvMessageBox.Location = new System.Drawing.Point(0, 240);
            this.recvMessageBox.Name = "recvMessageBox";
            this.recvMessageBox.SearchText = "";
            this.recvMessageBox.Size = new System.Drawing.Size(951, 40);
            this.recvMessageBox.SkinColor = System.Drawing.Color.Empty;
            this.recvMessageBox.TabIndex = 0;
            // 
            // callRecvHistoryBox
            // 
            this.callRecvHistoryBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.callRecvHistoryBox.HighlightColor = System.Drawing.Color.Empty;
            this.callRecvHistoryBox.Location = new System.Drawing.Point(0, 200);
            this.callRecvHistoryBox.Name = "callRecvHistoryBox";
            this.callRecvHistoryBox.SearchText = "";
            this.callRecvHistoryBox.Size = new System.Drawing.Size(951, 40);
            this.callRecvHistoryBox.SkinColor = System.Drawing.Color.Empty;
            this.callRecvHistoryBox.TabIndex = 2;
            // 
            // sendMessageBox
            // 
            this.sendMessageBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.sendMessageBox.HighlightColor = System.Drawing.Color.Empty;
            this.sendMessageBox.Location = new System.Drawing.Point(0, 160);
            this.sendMessageBox.Name = "sendMessageBox";
            this.sendMessageBox.SearchText = "";
            this.sendMessageBox.Size = new System.Drawing.Size(951, 40);
            this.sendMessageBox.SkinColor = System.Drawing.Color.Empty;
            this.sendMessageBox.TabIndex = 1;
            // 
            // callSendHistoryBox
            // 
            this.callSendHistoryBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.callSendHistoryBox.HighlightColor = System.Drawing.Color.Empty;
            this.callSendHistoryBox.Location = new System.Drawing.Point(0, 120);
            this.callSendHistoryBox.Name = "callSendHistoryBox";
            this.callSendHistoryBox.SearchText = "";
            this.callSendHistoryBox.Size = new System.Drawing.Size(951, 40);
            this.callSendHistoryBox.SkinColor = System.Drawing.Color.Empty;
            this.callSendHistoryBox.TabIndex = 2;
            // 
            // callMissedHistoryBox
            // 
            this.callMissedHistoryBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.callMissedHistoryBox.HighlightColor = System.Drawing.Color.Empty;
            this.callMissedHistoryBox.Location = new System.Drawing.Point(0, 40);
            this.callMissedHistoryBox.Name = "callMissedHistoryBox";
            this.callMissedHistoryBox.SearchText = "";
            this.callMissedHistoryBox.Size = new System.Drawing.Size(951, 40);
            this.callMissedHistoryBox.SkinColor = System.Drawing.Color.Empty;
            this.callMissedHistoryBox.TabIndex = 2;
            // 
            // callAllHistoryBox
            // 
            this.callAllHistoryBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.callAllHistoryBox.HighlightColor = System.Drawing.Color.Empty;
            this.callAllHistoryBox.Location = new System.Drawing.Point(0, 0);
            this.callAllHistoryBox.Name = "callAllHistoryBox";
            this.callAllHistoryBox.SearchText = "";
            this.callAllHistoryBox.Size = new System.Drawing.Size(951, 40);
            this.callAllHistoryBox.SkinColor = System.Drawing.Color.Empty;
            this.callAllHistoryBox.TabIndex = 2;
            // 
            // frmUnifiedBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1124, 497);
            this.Controls.Add(this.splitContainer1);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(880, 535);
            this.Name = "frmUnifiedBox";
            this.Text = "frmUnifiedBox";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The chat history page hosts a WPF view (part 009): it is built in a method of its own,
        /// so that where WPF types cannot load (Mono) the unified box opens without that page.
        /// </summary>
        private void InitializeChatHistoryBox()
        {
            this.chatHistoryBox = new Dorverix.CafeMessenger.UnifiedBox.ChatHistoryBoxControl();
            // 
            // chatHistoryBox
            // 
            this.chatHistoryBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.chatHistoryBox.HighlightColor = System.Drawing.Color.Empty;
            this.chatHistoryBox.Location = new System.Drawing.Point(0, 80);
            this.chatHistoryBox.Name = "chatHistoryBox";
            this.chatHistoryBox.SearchText = "";
            this.chatHistoryBox.Size = new System.Drawing.Size(951, 40);
            this.chatHistoryBox.SkinColor = System.Drawing.Color.Empty;
            this.chatHistoryBox.TabIndex = 3;
            this.splitContainer1.Panel2.Controls.Add(this.chatHistoryBox);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private SendMessageBoxControl sendMessageBox;
        private RecvMessageBoxControl recvMessageBox;
        private CallAllHistoryBoxControl callAllHistoryBox;
        private CallMissedHistoryBoxControl callMissedHistoryBox;
        private CallSendHistoryBoxControl callSendHistoryBox;
        private CallRecvHistoryBoxControl callRecvHistoryBox;
        private ChatHistoryBoxControl chatHistoryBox;
        private RecvIPTSMSHistoryBoxControl recvIptSMSHistoryBox;
        private SendIPTSMSHistoryBoxControl sendIptSMSHistoryBox;
        private SendSMSHistoryBoxControl sendSMSHistoryBox;
        private UnifiedBoxMenu menu;
    }
}
