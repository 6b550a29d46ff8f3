/*
 * Shows a reminder popup for a reserved phone call, with the number, the caller's details, the
 * memo and a photo. The OK button dials the number through PhoneActionHandler and removes the
 * reservation from the scheduler. The rebook button opens the edit form for the same reservation
 * and closes this popup. For user reservations, the photo is requested once the window handle
 * exists and arrives later through SetPicture; for other reservations, a default image is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.Net.Json;
using Dorverix.Windows.Forms;

using DevExpress.XtraEditors;


namespace Dorverix.CafeMessenger
{
    internal class frmCallReserveAlarm : UxForm, ISupportPicture
    {
        private CallReserveInfo _info;

        private System.ComponentModel.IContainer components = null;
        private LabelControl lblInfo;
        private Panel pnlBody;
        private ImageControl imgControl;
        private Label lblBottomLine;
        private Panel pnl_Bottom;
        private EdgeButton btnRebooked;
        private EdgeButton btnOK;

        public frmCallReserveAlarm(CallReserveInfo info)
        {
            InitializeComponent();

            this.SuspendLayout();

            _info = info;

            // 전화번호 [이름 직위(아이디)]
            String tel = _info.TelNumber;

            // Only reservations tied to a user get the bracketed suffix; for example, TelNumber
            // "1234" becomes "1234 [Name Position(id)]".
            if (_info.IsUser == true)
            {
                tel += String.Format(" [{0} {1}({2})]", this._info.UserName, this._info.UserPosition, this._info.UserId);
            }

            this.Text = _info.ReserveTime + GetStr("Sid.Frm_CallReserveAlarm_Cap");
            this.lblInfo.Text = String.Format(this.GetStr("Sid.Frm_CallReserveAlarm_Info"), tel, this._info.Memo);
            this.btnOK.Text = Localizer.GetString(StringID.Frm_Button_Ok);
            this.btnRebooked.Text = this.GetStr("Sid.Frm_Txt_Rebooked");

            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnRebooked.Click += new EventHandler(this.RebookedClick);

            // Cancel is the default result, so closing from the title bar or through the rebook
            // button reports Cancel; only btnOK_Click sets OK.
            this.DialogResult = DialogResult.Cancel;

            this.pnl_Bottom.Height = UIUtils.GetBottomPanelHeight();

            this.ResumeLayout();
        }

        #region Private Method

        private String GetStr(String name)
        {
            return Localizer.GetString(name);
        }

        /// <summary>
        /// This runs when the window handle is created, so the picture request goes out when the
        /// form is first shown, not at construction.
        /// </summary>
        protected override void CreateHandle()
        {
            base.CreateHandle();

            if (_info.IsUser == true)
            {
                PictureManager.RequestPicture(this, _info.UserId, _info.UserType);
            }
            else
            {
                this.imgControl.Image = ResManager.GetControlImage("photo_none", false);
            }
        }

        #endregion

        #region Buttons Events

        private void RebookedClick(object sender, EventArgs e)
        {
            // Rebooking passes the same reservation to the add form in edit mode and shows that
            // form modeless. This alarm then closes without removing the reservation from the
            // scheduler.
            frmCallReserveAdd add = new frmCallReserveAdd(_info, Dorverix.Windows.EditMode.Edit);

            add.Show();
            this.Close();
        }
        #endregion

        #region UI Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The reserved number is dialled first, and then the reservation is dropped from the
            // scheduler by its SNO.
            PhoneActionHandler.CallPhoneCall(this, "frmUseableAlarm", this._info.TelNumber);

            SystemLoader.CallReserveScheduler.Remove(this._info.SNO);

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region ISupportPicture 멤버

        /// <summary>
        /// 사용자 사진 다운로드 후 셋팅
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="filePath"></param>
        public void SetPicture(String userId, String filePath)
        {
            try
            {
                Bitmap small;
                // The downloaded file is scaled to the 100x120 image box on a white background.
                // The small out bitmap is not used, and a null result leaves the current image in
                // place.
                Bitmap converted = ImagePaint.GetDorverixPicture(filePath, 100, 120, Color.White, false, out small);
                if (converted != null)
                {
                    this.imgControl.Image = converted;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than rethrown, so a bad picture file leaves the
                // alarm usable.
                LogUtil.DLog.ERROR(String.Format("{0} Exception: {1}", "frmSetAlarm.SetPicture", ex));
            }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCallReserveAlarm));
            this.lblInfo = new LabelControl();
            this.pnlBody = new Panel();
            this.lblBottomLine = new Label();
            this.imgControl = new ImageControl();
            this.pnl_Bottom = new Panel();
            this.btnRebooked = new EdgeButton();
            this.btnOK = new EdgeButton();
            this.pnlBody.SuspendLayout();
            this.pnl_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AllowHtmlString = true;
            this.lblInfo.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblInfo.Location = new Point(126, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(300, 14);
            this.lblInfo.TabIndex = 7;
            this.lblInfo.Text = "알림을 받으시겠습니까?";
            // 
            // pnlBody
            // 
            this.pnlBody.BackColor = Color.White;
            this.pnlBody.Controls.Add(this.lblBottomLine);
            this.pnlBody.Controls.Add(this.imgControl);
            this.pnlBody.Controls.Add(this.lblInfo);
            this.pnlBody.Dock = DockStyle.Top;
            this.pnlBody.Location = new Point(0, 0);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new Size(430, 155);
            this.pnlBody.TabIndex = 9;
            // 
            // lblBottomLine
            // 
            this.lblBottomLine.BackColor = Color.FromArgb(160, 160, 160);
            this.lblBottomLine.Dock = DockStyle.Bottom;
            this.lblBottomLine.Location = new Point(0, 154);
            this.lblBottomLine.Name = "lblBottomLine";
            this.lblBottomLine.Size = new Size(430, 1);
            this.lblBottomLine.TabIndex = 10;
            // 
            // imgControl
            // 
            this.imgControl.ImgRect = new Rectangle(0, 0, 0, 0);
            this.imgControl.Location = new Point(10, 10);
            this.imgControl.Name = "imgControl";
            this.imgControl.Size = new Size(100, 120);
            this.imgControl.sourceX = 0;
            this.imgControl.sourceY = 0;
            this.imgControl.TabIndex = 9;
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btnRebooked);
            this.pnl_Bottom.Controls.Add(this.btnOK);
            this.pnl_Bottom.Dock = DockStyle.Bottom;
            this.pnl_Bottom.Location = new Point(0, 166);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Padding = new Padding(5);
            this.pnl_Bottom.Size = new Size(430, 35);
            this.pnl_Bottom.TabIndex = 11;
            // 
            // btnRebooked
            // 
            this.btnRebooked.AutoSize = true;
            this.btnRebooked.BackColor = Color.White;
            this.btnRebooked.DialogResult = DialogResult.Cancel;
            this.btnRebooked.Dock = DockStyle.Right;
            this.btnRebooked.FlatAppearance.BorderColor = Color.FromArgb(226, 226, 226);
            this.btnRebooked.FlatStyle = FlatStyle.Flat;
            this.btnRebooked.ForeColor = Color.Black;
            this.btnRebooked.Location = new Point(265, 5);
            this.btnRebooked.Name = "btnRebooked";
            this.btnRebooked.Padding = new Padding(0, 0, 0, 1);
            this.btnRebooked.Size = new Size(80, 25);
            this.btnRebooked.TabIndex = 14;
            this.btnRebooked.Text = "재예약";
            this.btnRebooked.UseVisualStyleBackColor = false;
            // 
            // btnOK
            // 
            this.btnOK.AutoSize = true;
            this.btnOK.BackColor = Color.White;
            this.btnOK.DialogResult = DialogResult.Cancel;
            this.btnOK.Dock = DockStyle.Right;
            this.btnOK.FlatAppearance.BorderColor = Color.FromArgb(226, 226, 226);
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.ForeColor = Color.Black;
            this.btnOK.Location = new Point(345, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Padding = new Padding(0, 0, 0, 1);
            this.btnOK.Size = new Size(80, 25);
            this.btnOK.TabIndex = 15;
            this.btnOK.Text = "확인";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // frmCallReserveAlarm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(430, 201);
            this.Controls.Add(this.pnl_Bottom);
            this.Controls.Add(this.pnlBody);
            this.Cursor = Cursors.Arrow;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCallReserveAlarm";
            this.Text = "frmSetAlarm";
            this.pnlBody.ResumeLayout(false);
            this.pnl_Bottom.ResumeLayout(false);
            this.pnl_Bottom.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
