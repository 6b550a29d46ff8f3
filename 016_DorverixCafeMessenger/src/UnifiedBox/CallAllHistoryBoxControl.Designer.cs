namespace Dorverix.CafeMessenger.UnifiedBox
{
    partial class CallAllHistoryBoxControl
    {
        /// <summary> 
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Controls.ScrollListView lstView;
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

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstView =  new Controls.ScrollListView();
            this.SuspendLayout();
            // 
            // lstView
            // 
            this.lstView.BackColor = System.Drawing.Color.White;
            this.lstView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstView.FullRowSelect = true;
            this.lstView.GridLines = true;
            this.lstView.GridLinesColor = System.Drawing.Color.Empty;
            this.lstView.ItemHeight = 24;
            this.lstView.Location = new System.Drawing.Point(0, 0);
            this.lstView.Name = "lstView";
            this.lstView.OwnerGridLineColor = false;
            this.lstView.Size = new System.Drawing.Size(639, 429);
            this.lstView.TabIndex = 4;
            this.lstView.UseCompatibleStateImageBehavior = false;
            this.lstView.View = System.Windows.Forms.View.Details;
            // 
            // CallAllHistoryBoxControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lstView);
            this.DoubleBuffered = true;
            this.Name = "CallAllHistoryBoxControl";
            this.Size = new System.Drawing.Size(639, 429);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
