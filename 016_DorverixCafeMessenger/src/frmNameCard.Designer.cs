namespace Dorverix.CafeMessenger
{
    partial class frmNameCard
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNameCard));
            this.btnAddShape = new System.Windows.Forms.Button();
            this.btnRemoveShape = new System.Windows.Forms.Button();
            this.pnlLogo = new System.Windows.Forms.Panel();
            this.txtToNumber = new Gallatia.Windows.Forms.SmartTextBox();
            this.lblToName = new System.Windows.Forms.Label();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.pnl3 = new System.Windows.Forms.Panel();
            this.rdoSMS = new System.Windows.Forms.RadioButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnSend = new DevExpress.XtraEditors.SimpleButton();
            this.rdoMMS = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlTabTitle = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlControl = new System.Windows.Forms.Panel();
            this.smsControl = new Dorverix.CafeMessenger.Controls.NameCardSMSControl();
            this.mmsControl = new Dorverix.CafeMessenger.Controls.NameCardMMSControl();
            this.inputControl = new Dorverix.CafeMessenger.Controls.NameCardInputControl();
            this.pnlLogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.pnl3.SuspendLayout();
            this.pnlControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAddShape
            // 
            this.btnAddShape.Font = new System.Drawing.Font("맑은 고딕", 5F);
            this.btnAddShape.Location = new System.Drawing.Point(272, -1);
            this.btnAddShape.Name = "btnAddShape";
            this.btnAddShape.Size = new System.Drawing.Size(41, 30);
            this.btnAddShape.TabIndex = 1;
            this.btnAddShape.Text = "Add TextBox";
            this.btnAddShape.UseVisualStyleBackColor = true;
            // 
            // btnRemoveShape
            // 
            this.btnRemoveShape.Font = new System.Drawing.Font("맑은 고딕", 5F);
            this.btnRemoveShape.Location = new System.Drawing.Point(272, 32);
            this.btnRemoveShape.Name = "btnRemoveShape";
            this.btnRemoveShape.Size = new System.Drawing.Size(41, 28);
            this.btnRemoveShape.TabIndex = 2;
            this.btnRemoveShape.Text = "Remove Shape";
            this.btnRemoveShape.UseVisualStyleBackColor = true;
            // 
            // pnlLogo
            // 
            this.pnlLogo.BackColor = System.Drawing.Color.White;
            this.pnlLogo.Controls.Add(this.txtToNumber);
            this.pnlLogo.Controls.Add(this.lblToName);
            this.pnlLogo.Controls.Add(this.picLogo);
            this.pnlLogo.Location = new System.Drawing.Point(0, 0);
            this.pnlLogo.Name = "pnlLogo";
            this.pnlLogo.Size = new System.Drawing.Size(313, 85);
            this.pnlLogo.TabIndex = 0;
            // 
            // txtToNumber
            // 
            this.txtToNumber.Location = new System.Drawing.Point(120, 47);
            this.txtToNumber.MaxLength = 20;
            this.txtToNumber.Name = "txtToNumber";
            this.txtToNumber.Size = new System.Drawing.Size(175, 22);
            this.txtToNumber.TabIndex = 1;
            // 
            // lblToName
            // 
            this.lblToName.Location = new System.Drawing.Point(120, 15);
            this.lblToName.Name = "lblToName";
            this.lblToName.Size = new System.Drawing.Size(175, 24);
            this.lblToName.TabIndex = 0;
            this.lblToName.Text = "받는 사람 전화번호";
            this.lblToName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picLogo
            // 
            this.picLogo.Location = new System.Drawing.Point(2, 0);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(102, 85);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picLogo.TabIndex = 0;
            this.picLogo.TabStop = false;
            // 
            // pnl3
            // 
            this.pnl3.Controls.Add(this.rdoSMS);
            this.pnl3.Controls.Add(this.btnCancel);
            this.pnl3.Controls.Add(this.btnRemoveShape);
            this.pnl3.Controls.Add(this.btnSend);
            this.pnl3.Controls.Add(this.btnAddShape);
            this.pnl3.Controls.Add(this.rdoMMS);
            this.pnl3.Font = new System.Drawing.Font("맑은 고딕", 9F);
            this.pnl3.Location = new System.Drawing.Point(0, 338);
            this.pnl3.Name = "pnl3";
            this.pnl3.Size = new System.Drawing.Size(313, 80);
            this.pnl3.TabIndex = 2;
            // 
            // rdoSMS
            // 
            this.rdoSMS.AutoSize = true;
            this.rdoSMS.Location = new System.Drawing.Point(67, 10);
            this.rdoSMS.Name = "rdoSMS";
            this.rdoSMS.Size = new System.Drawing.Size(78, 19);
            this.rdoSMS.TabIndex = 0;
            this.rdoSMS.Text = "SMS 전송";
            this.rdoSMS.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(168, 40);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 31);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "취소";
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(67, 40);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 31);
            this.btnSend.TabIndex = 2;
            this.btnSend.Text = "보내기";
            // 
            // rdoMMS
            // 
            this.rdoMMS.AutoSize = true;
            this.rdoMMS.Checked = true;
            this.rdoMMS.Location = new System.Drawing.Point(168, 10);
            this.rdoMMS.Name = "rdoMMS";
            this.rdoMMS.Size = new System.Drawing.Size(82, 19);
            this.rdoMMS.TabIndex = 1;
            this.rdoMMS.TabStop = true;
            this.rdoMMS.Text = "MMS 전송";
            this.rdoMMS.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(197, 197, 197);
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(314, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(2, 415);
            this.label1.TabIndex = 22;
            // 
            // pnlTabTitle
            // 
            this.pnlTabTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlTabTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTabTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTabTitle.Name = "pnlTabTitle";
            this.pnlTabTitle.Size = new System.Drawing.Size(612, 28);
            this.pnlTabTitle.TabIndex = 1;
            // 
            // pnlControl
            // 
            this.pnlControl.Controls.Add(this.smsControl);
            this.pnlControl.Controls.Add(this.mmsControl);
            this.pnlControl.Controls.Add(this.pnlTabTitle);
            this.pnlControl.Location = new System.Drawing.Point(316, 0);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(612, 486);
            this.pnlControl.TabIndex = 26;
            // 
            // smsControl
            // 
            this.smsControl.BackColor = System.Drawing.Color.White;
            this.smsControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("smsControl.BackgroundImage")));
            this.smsControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.smsControl.Info = "※ SMS는 80byte를\r\n초과 할 수 없습니다.";
            this.smsControl.Location = new System.Drawing.Point(367, 34);
            this.smsControl.Name = "smsControl";
            this.smsControl.Size = new System.Drawing.Size(242, 318);
            this.smsControl.TabIndex = 3;
            // 
            // mmsControl
            // 
            this.mmsControl.CardFileName = "\\NameCard\\namecard.xml";
            this.mmsControl.Location = new System.Drawing.Point(0, 34);
            this.mmsControl.Name = "mmsControl";
            this.mmsControl.Path = null;
            this.mmsControl.Size = new System.Drawing.Size(370, 430);
            this.mmsControl.TabIndex = 25;
            // 
            // inputControl
            // 
            this.inputControl.BackColor = System.Drawing.Color.WhiteSmoke;
            this.inputControl.Bytes = "0/80 byte";
            this.inputControl.BytesVisible = true;
            this.inputControl.CorpName = "예시상사";
            this.inputControl.Email = "";
            this.inputControl.FromName = "";
            this.inputControl.GroupName = "";
            this.inputControl.InLineNumber = "";
            this.inputControl.Location = new System.Drawing.Point(0, 85);
            this.inputControl.Memo = "";
            this.inputControl.MinimumSize = new System.Drawing.Size(313, 253);
            this.inputControl.MobileNumber = "";
            this.inputControl.Name = "inputControl";
            this.inputControl.Size = new System.Drawing.Size(313, 253);
            this.inputControl.TabIndex = 1;
            // 
            // frmNameCard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(930, 487);
            this.Controls.Add(this.pnlControl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pnlLogo);
            this.Controls.Add(this.inputControl);
            this.Controls.Add(this.pnl3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNameCard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "명함 전송";
            this.pnlLogo.ResumeLayout(false);
            this.pnlLogo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.pnl3.ResumeLayout(false);
            this.pnl3.PerformLayout();
            this.pnlControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnAddShape;
        private System.Windows.Forms.Button btnRemoveShape;
        private Dorverix.CafeMessenger.Controls.NameCardInputControl inputControl;
        private System.Windows.Forms.Panel pnlLogo;
        private Gallatia.Windows.Forms.SmartTextBox txtToNumber;
        private System.Windows.Forms.Label lblToName;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Panel pnl3;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnSend;
        private System.Windows.Forms.RadioButton rdoMMS;
        private System.Windows.Forms.RadioButton rdoSMS;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlTabTitle;
        private Dorverix.CafeMessenger.Controls.NameCardMMSControl mmsControl;
        private Dorverix.CafeMessenger.Controls.NameCardSMSControl smsControl;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlControl;
    }
}
