namespace CafeRemote.Client.Controller
{
    partial class FrmController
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
            this.pnlControl = new System.Windows.Forms.Panel();
            this.ctrlControlView = new CafeRemote.Client.Controller.Controller_ControlView();
            this.pnlControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControl
            // 
            this.pnlControl.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlControl.Controls.Add(this.ctrlControlView);
            this.pnlControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlControl.Location = new System.Drawing.Point(0, 0);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(1220, 664);
            this.pnlControl.TabIndex = 3;
            // 
            // ctrlControlView
            // 
            this.ctrlControlView.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ctrlControlView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlControlView.IsMouseOverControl = true;
            this.ctrlControlView.Location = new System.Drawing.Point(0, 0);
            this.ctrlControlView.Name = "ctrlControlView";
            this.ctrlControlView.ScreenMode = CafeRemote.Core.CommonEnum.RemoteScreenMode.All;
            this.ctrlControlView.ShowMyCursor = true;
            this.ctrlControlView.Size = new System.Drawing.Size(1220, 664);
            this.ctrlControlView.TabIndex = 3;
            this.ctrlControlView.ViewSizeMode = CafeRemote.Client.Enums.ViewSizeMode.AUTO_SIZE;
            // 
            // FrmController
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1220, 664);
            this.Controls.Add(this.pnlControl);
            this.Name = "FrmController";
            this.Text = "Cafe Remote Agent   v1.0";
            this.pnlControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Controller_ControlView ctrlControlView;
        private System.Windows.Forms.Panel pnlControl;

    }
}
