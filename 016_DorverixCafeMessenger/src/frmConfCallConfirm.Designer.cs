namespace Dorverix.CafeMessenger
{
    partial class frmConfCallConfirm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnConfCallStart = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.picture = new System.Windows.Forms.PictureBox();
            this.lblNumber = new Dorverix.CafeMessenger.Controls.SkinNumberLabel();
            this.lblInfo = new DevExpress.XtraEditors.LabelControl();
            this.lblInfoMsg = new DevExpress.XtraEditors.LabelControl();
            this.btnConfCallRequest = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
            this.SuspendLayout();
            // 
            // btnConfCallStart
            // 
            this.btnConfCallStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfCallStart.Location = new System.Drawing.Point(130, 166);
            this.btnConfCallStart.Name = "btnConfCallStart";
            this.btnConfCallStart.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.btnConfCallStart.Size = new System.Drawing.Size(100, 27);
            this.btnConfCallStart.TabIndex = 0;
            this.btnConfCallStart.Text = "회의통화 시작";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(261, 166);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 3, 30, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "취소(&C)";
            // 
            // picture
            // 
            this.picture.BackColor = System.Drawing.Color.White;
            this.picture.Location = new System.Drawing.Point(12, 38);
            this.picture.Name = "picture";
            this.picture.Size = new System.Drawing.Size(100, 120);
            this.picture.TabIndex = 2;
            this.picture.TabStop = false;
            // 
            // lblNumber
            // 
            this.lblNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.lblNumber.Location = new System.Drawing.Point(130, 125);
            this.lblNumber.Name = "lblNumber";
            this.lblNumber.NumericPoint = new System.Drawing.Point(0, 0);
            this.lblNumber.Size = new System.Drawing.Size(206, 33);
            this.lblNumber.TabIndex = 7;
            // 
            // lblInfo
            // 
            this.lblInfo.AllowHtmlString = true;
            this.lblInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblInfo.Location = new System.Drawing.Point(130, 38);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(206, 15);
            this.lblInfo.TabIndex = 8;
            this.lblInfo.Text = "labelControl1";
            // 
            // lblInfoMsg
            // 
            this.lblInfoMsg.AllowHtmlString = true;
            this.lblInfoMsg.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblInfoMsg.Location = new System.Drawing.Point(12, 12);
            this.lblInfoMsg.Name = "lblInfoMsg";
            this.lblInfoMsg.Size = new System.Drawing.Size(206, 15);
            this.lblInfoMsg.TabIndex = 9;
            this.lblInfoMsg.Text = "Info Message";
            // 
            // btnConfCallRequest
            // 
            this.btnConfCallRequest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfCallRequest.Location = new System.Drawing.Point(24, 166);
            this.btnConfCallRequest.Name = "btnConfCallRequest";
            this.btnConfCallRequest.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.btnConfCallRequest.Size = new System.Drawing.Size(100, 27);
            this.btnConfCallRequest.TabIndex = 10;
            this.btnConfCallRequest.Text = "회의통화 요청";
            // 
            // frmConfCallConfirm
            // 
            this.AcceptButton = this.btnConfCallStart;
            this.Appearance.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(350, 205);
            this.Controls.Add(this.btnConfCallRequest);
            this.Controls.Add(this.lblInfoMsg);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblNumber);
            this.Controls.Add(this.picture);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfCallStart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfCallConfirm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "회의 통화";
            ((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnConfCallStart;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.PictureBox picture;
        private Dorverix.CafeMessenger.Controls.SkinNumberLabel lblNumber;
        private DevExpress.XtraEditors.LabelControl lblInfo;
        private DevExpress.XtraEditors.LabelControl lblInfoMsg;
        private DevExpress.XtraEditors.SimpleButton btnConfCallRequest;
    }
}
