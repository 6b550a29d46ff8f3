using System.ComponentModel;
using Dorverix.CafeMessenger.Controls;
using System.Drawing;

namespace Dorverix.CafeMessenger
{
    partial class frmCallForwarding
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCallForwarding));
            this.btnSetup = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.btnCancel = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.popupPhoneBook = new DevExpress.XtraBars.PopupMenu(this.components);
            this.pnl_info = new System.Windows.Forms.Panel();
            this.lblImg = new System.Windows.Forms.Label();
            this.lblNoti = new System.Windows.Forms.Label();
            this.btnContext = new Dorverix.Windows.Forms.SkinButton();
            this.lblInfo = new DevExpress.XtraEditors.LabelControl();
            this.lblText = new System.Windows.Forms.Label();
            this.numTel = new Dorverix.CafeMessenger.Controls.SkinNumberLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupPhoneBook)).BeginInit();
            this.pnl_info.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSetup
            // 
            this.btnSetup.BackColor = System.Drawing.Color.White;
            this.btnSetup.Enabled = false;
            this.btnSetup.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnSetup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSetup.ForeColor = System.Drawing.Color.Black;
            this.btnSetup.Location = new System.Drawing.Point(87, 6);
            this.btnSetup.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.Size = new System.Drawing.Size(81, 32);
            this.btnSetup.TabIndex = 2;
            this.btnSetup.Text = "전환";
            this.btnSetup.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.Enabled = false;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(226)))), ((int)(((byte)(226)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Location = new System.Drawing.Point(169, 6);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 32);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "해제";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(338, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 179);
            this.barDockControlBottom.Size = new System.Drawing.Size(338, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 179);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(338, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 179);
            // 
            // popupPhoneBook
            // 
            this.popupPhoneBook.Manager = this.barManager;
            this.popupPhoneBook.Name = "popupPhoneBook";
            // 
            // pnl_info
            // 
            this.pnl_info.BackColor = System.Drawing.SystemColors.Control;
            this.pnl_info.Controls.Add(this.lblImg);
            this.pnl_info.Controls.Add(this.lblNoti);
            this.pnl_info.Controls.Add(this.btnContext);
            this.pnl_info.Controls.Add(this.lblInfo);
            this.pnl_info.Controls.Add(this.lblText);
            this.pnl_info.Controls.Add(this.numTel);
            this.pnl_info.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_info.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.pnl_info.Location = new System.Drawing.Point(0, 0);
            this.pnl_info.Name = "pnl_info";
            this.pnl_info.Size = new System.Drawing.Size(338, 135);
            this.pnl_info.TabIndex = 16;
            // 
            // lblImg
            // 
            this.lblImg.Image = ((System.Drawing.Image)(resources.GetObject("lblImg.Image")));
            this.lblImg.Location = new System.Drawing.Point(20, 20);
            this.lblImg.Name = "lblImg";
            this.lblImg.Size = new System.Drawing.Size(86, 86);
            this.lblImg.TabIndex = 17;
            // 
            // lblNoti
            // 
            this.lblNoti.AutoEllipsis = true;
            this.lblNoti.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblNoti.Location = new System.Drawing.Point(0, 120);
            this.lblNoti.Name = "lblNoti";
            this.lblNoti.Size = new System.Drawing.Size(338, 15);
            this.lblNoti.TabIndex = 16;
            this.lblNoti.Text = "※ 외부발신은 Prefix(0)를 선택해야 합니다.";
            this.lblNoti.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnContext
            // 
            this.btnContext.BackColor = System.Drawing.Color.White;
            this.btnContext.ButtonStyle = Dorverix.Windows.Forms.SkinButtonStyle.FaceImage;
            this.btnContext.CustomBackgroundImage = null;
            this.btnContext.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnContext.FaceImage = null;
            this.btnContext.FaceImageRegion = "0,0,0,0";
            this.btnContext.Image = null;
            this.btnContext.Location = new System.Drawing.Point(292, 41);
            this.btnContext.Name = "btnContext";
            this.btnContext.Size = new System.Drawing.Size(16, 17);
            this.btnContext.TabIndex = 15;
            this.btnContext.TabStop = false;
            // 
            // lblInfo
            // 
            this.lblInfo.AllowHtmlString = true;
            this.lblInfo.Appearance.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblInfo.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblInfo.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.lblInfo.AutoEllipsis = true;
            this.lblInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblInfo.Location = new System.Drawing.Point(117, 66);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(207, 38);
            this.lblInfo.TabIndex = 14;
            this.lblInfo.Text = "현재 착신전환을 <color=242,224,20 >사용하지 않고</color> 있습니다.";
            // 
            // lblText
            // 
            this.lblText.BackColor = System.Drawing.Color.Transparent;
            this.lblText.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblText.ForeColor = System.Drawing.Color.White;
            this.lblText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblText.Location = new System.Drawing.Point(117, 19);
            this.lblText.Margin = new System.Windows.Forms.Padding(0);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(82, 19);
            this.lblText.TabIndex = 12;
            this.lblText.Text = "착신전환";
            // 
            // numTel
            // 
            this.numTel.BackColor = System.Drawing.Color.White;
            this.numTel.Location = new System.Drawing.Point(116, 39);
            this.numTel.Name = "numTel";
            this.numTel.NumericPoint = new System.Drawing.Point(2, 3);
            this.numTel.Size = new System.Drawing.Size(194, 21);
            this.numTel.TabIndex = 13;
            this.numTel.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSetup);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 135);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(338, 44);
            this.panel1.TabIndex = 21;
            // 
            // frmCallForwarding
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(338, 179);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnl_info);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCallForwarding";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmCallForwarding";
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupPhoneBook)).EndInit();
            this.pnl_info.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private SkinNumberLabel numTel;
        private EdgeButton btnSetup;
        private EdgeButton btnCancel;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupPhoneBook;
        private System.Windows.Forms.Panel pnl_info;
        private System.Windows.Forms.Label lblNoti;
        private Windows.Forms.SkinButton btnContext;
        private DevExpress.XtraEditors.LabelControl lblInfo;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.Label lblImg;
        private System.Windows.Forms.Panel panel1;
    }
}
