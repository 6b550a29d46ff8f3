namespace CafeRemote.Client.ScreenShare
{
    partial class FrmShareArea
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
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTrnspArea = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlTrnspArea
            // 
            this.pnlTrnspArea.BackColor = System.Drawing.Color.Magenta;
            this.pnlTrnspArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTrnspArea.Location = new System.Drawing.Point(10, 10);
            this.pnlTrnspArea.Name = "pnlTrnspArea";
            this.pnlTrnspArea.Size = new System.Drawing.Size(706, 452);
            this.pnlTrnspArea.TabIndex = 1;
            // 
            // FrmShareArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(726, 472);
            this.Controls.Add(this.pnlTrnspArea);
            this.Name = "FrmShareArea";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Share Area";
            this.TransparencyKey = System.Drawing.Color.Magenta;
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnlTrnspArea;

    }
}
