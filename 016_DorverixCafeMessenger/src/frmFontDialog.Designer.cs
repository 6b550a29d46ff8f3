namespace Dorverix.CafeMessenger
{
    partial class frmFontDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.fontEdit = new DevExpress.XtraEditors.FontEdit();
            this.cboSize = new System.Windows.Forms.ComboBox();
            this.btnColor = new DevExpress.XtraEditors.SimpleButton();
            this.lblPreview = new System.Windows.Forms.Label();
            this.lblEffect = new System.Windows.Forms.Label();
            this.lblFont = new System.Windows.Forms.Label();
            this.lblColor = new System.Windows.Forms.Label();
            this.lblSize = new System.Windows.Forms.Label();
            this.btnInit = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.lblDevInfo = new System.Windows.Forms.Label();
            this.fontEffect = new Dorverix.CafeMessenger.FontEffectControl();
            ((System.ComponentModel.ISupportInitialize)(this.fontEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // fontEdit
            // 
            this.fontEdit.Location = new System.Drawing.Point(56, 55);
            this.fontEdit.Name = "fontEdit";
            this.fontEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.fontEdit.Size = new System.Drawing.Size(118, 20);
            this.fontEdit.TabIndex = 10;           
           
            // 
            // cboSize
            // 
            this.cboSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSize.FormattingEnabled = true;
            this.cboSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48"});
            this.cboSize.Location = new System.Drawing.Point(234, 55);
            this.cboSize.MaximumSize = new System.Drawing.Size(58, 0);
            this.cboSize.MinimumSize = new System.Drawing.Size(58, 0);
            this.cboSize.Name = "cboSize";
            this.cboSize.Size = new System.Drawing.Size(58, 22);
            this.cboSize.TabIndex = 11;
            // 
            // btnColor
            // 
            this.btnColor.Appearance.BackColor = System.Drawing.Color.Black;
            this.btnColor.Appearance.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnColor.Appearance.Options.UseBackColor = true;
            this.btnColor.Appearance.Options.UseFont = true;
            this.btnColor.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btnColor.Location = new System.Drawing.Point(234, 12);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(58, 28);
            this.btnColor.TabIndex = 11;
            // 
            // lblPreview
            // 
            this.lblPreview.BackColor = System.Drawing.Color.White;
            this.lblPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPreview.Location = new System.Drawing.Point(25, 92);
            this.lblPreview.MinimumSize = new System.Drawing.Size(2, 60);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(267, 60);
            this.lblPreview.TabIndex = 13;
            this.lblPreview.Text = "가나다AaBYyZz";
            this.lblPreview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblEffect
            // 
            this.lblEffect.AutoSize = true;
            this.lblEffect.Location = new System.Drawing.Point(12, 18);
            this.lblEffect.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.lblEffect.Name = "lblEffect";
            this.lblEffect.Size = new System.Drawing.Size(35, 14);
            this.lblEffect.TabIndex = 14;
            this.lblEffect.Text = "효과:";
            // 
            // lblFont
            // 
            this.lblFont.AutoSize = true;
            this.lblFont.Location = new System.Drawing.Point(12, 58);
            this.lblFont.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(35, 14);
            this.lblFont.TabIndex = 14;
            this.lblFont.Text = "글꼴:";
            // 
            // lblColor
            // 
            this.lblColor.AutoSize = true;
            this.lblColor.Location = new System.Drawing.Point(190, 18);
            this.lblColor.Margin = new System.Windows.Forms.Padding(10, 0, 15, 0);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(35, 14);
            this.lblColor.TabIndex = 14;
            this.lblColor.Text = "색상:";
            // 
            // lblSize
            // 
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point(190, 58);
            this.lblSize.Margin = new System.Windows.Forms.Padding(10, 0, 15, 0);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(35, 14);
            this.lblSize.TabIndex = 14;
            this.lblSize.Text = "크기:";
            // 
            // btnInit
            // 
            this.btnInit.Location = new System.Drawing.Point(15, 178);
            this.btnInit.Name = "btnInit";
            this.btnInit.Size = new System.Drawing.Size(75, 23);
            this.btnInit.TabIndex = 15;
            this.btnInit.Text = "초기화";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(136, 178);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 15;
            this.btnOK.Text = "확인";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(217, 178);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 3, 10, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "취소";
            // 
            // lblDevInfo
            // 
            this.lblDevInfo.AutoSize = true;
            this.lblDevInfo.ForeColor = System.Drawing.Color.Red;
            this.lblDevInfo.Location = new System.Drawing.Point(12, 226);
            this.lblDevInfo.Name = "lblDevInfo";
            this.lblDevInfo.Size = new System.Drawing.Size(409, 28);
            this.lblDevInfo.TabIndex = 16;
            this.lblDevInfo.Text = "컨트롤 화면 배치는 신경쓰지 않는다.\r\n왜? 동적으로 화면을 화면이 생성되는 시점에 동적으로 구성되기 때문이다.\r\n";
            this.lblDevInfo.Visible = false;
            // 
            // fontEffect
            // 
            this.fontEffect.Location = new System.Drawing.Point(56, 12);
            this.fontEffect.MaximumSize = new System.Drawing.Size(118, 22);
            this.fontEffect.MinimumSize = new System.Drawing.Size(118, 22);
            this.fontEffect.Name = "fontEffect";
            this.fontEffect.Size = new System.Drawing.Size(118, 22);
            this.fontEffect.TabIndex = 8;
            // 
            // frmFontDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(527, 294);
            this.Controls.Add(this.lblDevInfo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnInit);
            this.Controls.Add(this.lblFont);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.lblColor);
            this.Controls.Add(this.lblEffect);
            this.Controls.Add(this.lblPreview);
            this.Controls.Add(this.cboSize);
            this.Controls.Add(this.btnColor);
            this.Controls.Add(this.fontEdit);
            this.Controls.Add(this.fontEffect);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFontDialog";
            this.Text = "글꼴설정";
            ((System.ComponentModel.ISupportInitialize)(this.fontEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private FontEffectControl fontEffect;
        private DevExpress.XtraEditors.FontEdit fontEdit;
        private System.Windows.Forms.ComboBox cboSize;
        private DevExpress.XtraEditors.SimpleButton btnColor;
        private System.Windows.Forms.Label lblPreview;
        private System.Windows.Forms.Label lblEffect;
        private System.Windows.Forms.Label lblFont;
        private System.Windows.Forms.Label lblColor;
        private System.Windows.Forms.Label lblSize;
        private DevExpress.XtraEditors.SimpleButton btnInit;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.Label lblDevInfo;
    }
}
