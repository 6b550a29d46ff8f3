/*
 * Shows a modal confirmation with a person's photo, department, name and telephone number, and
 * returns DialogResult.OK when the pickup button is clicked. The caller must call SetInformation
 * before the form's handle is created, because CreateHandle passes the stored user id to
 * PictureManager.RequestPicture. The picture loader then calls back through
 * ISupportPicture.SetPicture to fill the picture box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.Data;
using DevExpress.XtraEditors;

namespace Dorverix.CafeMessenger
{
    internal class frmPickupConfirm : UxForm, ISupportPicture
    {
        private WebBrowser _wbPicture;

        private IContainer components;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private PictureBox picture;
        private SkinNumberLabel lblNumber;
        private LabelControl lblInfo;

        public frmPickupConfirm()
        {
            InitializeComponent();
            SuspendLayout();

            Icon = ResManager.GetIcon("pickup");
            Text = GetStr("Sid.Frm_Pickup_Cap");

            btnOk.Text = GetStr("Sid.Frm_Button_Pickup");
            btnCancel.Text = Localizer.GetString(StringID.Frm_Button_Cancel);

            lblNumber.NumericImage = ResManager.GetControlImage("dial_num", false);
            lblNumber.CharImage.Add('-', ResManager.GetControlImage("dial_num_dash", false));

            // The browser control is placed over the picture box with the same location and size,
            // with scrollbars, shortcuts and tab stop turned off.
            _wbPicture = new WebBrowser();
            _wbPicture.Location = picture.Location;
            _wbPicture.Name = "wbPicture";
            _wbPicture.ScrollBarsEnabled = false;
            _wbPicture.Size = picture.Size;
            _wbPicture.TabIndex = 1;
            _wbPicture.WebBrowserShortcutsEnabled = false;
            _wbPicture.TabStop = false;

            Controls.Add(_wbPicture);

            ResumeLayout();

            btnOk.Click += PickupOk;
        }

        private string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        private string _userId;

        /// <summary>
        /// lblInfo renders DevExpress HTML markup. The department line appears only when dept is
        /// non-empty, and the name is bold and coloured. For example, an empty dept gives just
        /// "Name: &lt;b&gt;…&lt;/b&gt;&lt;br&gt;".
        /// </summary>
        public void SetInformation(string userId, string name, string telephone, string dept)
        {
            SuspendLayout();
            _userId = userId;
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(dept))
            {
                sb.AppendFormat("{0}: {1}<br>", GetStr("Sid.Frm_Txt_Dept"), dept);
            }
            sb.AppendFormat("{0}: <color=4,75,180><b>{1}</b></color><br>", GetStr("Sid.Frm_Txt_Name"), name);
            lblInfo.Text = sb.ToString();
            Telephone = telephone;
            ResumeLayout();
        }

        /// <summary>
        /// The picture request depends on _userId, so a form shown before SetInformation requests
        /// with a null id.
        /// </summary>
        protected override void CreateHandle()
        {
            base.CreateHandle();
            PictureManager.RequestPicture(this, _userId, UserType.User);
        }

        public string Telephone
        {
            get { return lblNumber.Value; }
            set { lblNumber.Value = value; }
        }

        /// <summary>
        /// Setting DialogResult closes a modal dialog and returns OK to the caller.
        /// </summary>
        private void PickupOk(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// The 100×120 target matches the picture box size. Only the returned image is kept, so the
        /// extra profile bitmap is disposed at once. The userId argument is not used.
        /// </summary>
        public void SetPicture(string userId, string filePath)
        {
            Bitmap profile;
            picture.Image = ImagePaint.GetDorverixPicture(filePath, 100, 120, Color.White, this.UsePictureMaxBase, out profile);
            profile.Dispose();
        }

        /// <summary>
        /// Site setting that is passed through to ImagePaint to control how the photo is scaled.
        /// </summary>
        private bool UsePictureMaxBase
        {
            get { return SystemLoader.SiteInfo.Basic.Etc.UsePictureMaxBase; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.picture = new PictureBox();
            this.lblNumber = new SkinNumberLabel();
            this.lblInfo = new LabelControl();
            ((ISupportInitialize)(this.picture)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(122, 145);
            this.btnOk.Name = "btnOk";
            this.btnOk.Padding = new Padding(0, 0, 0, 1);
            this.btnOk.Size = new Size(100, 27);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "당겨 받기(&O)";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(261, 145);
            this.btnCancel.Margin = new Padding(3, 3, 30, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Padding = new Padding(0, 0, 0, 1);
            this.btnCancel.Size = new Size(75, 27);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "취소(&C)";
            // 
            // picture
            // 
            this.picture.BackColor = Color.White;
            this.picture.Location = new Point(16, 16);
            this.picture.Name = "picture";
            this.picture.Size = new Size(100, 120);
            this.picture.TabIndex = 2;
            this.picture.TabStop = false;
            // 
            // lblNumber
            // 
            this.lblNumber.Location = new Point(130, 80);
            this.lblNumber.Name = "lblNumber";
            this.lblNumber.NumericPoint = new Point(0, 0);
            this.lblNumber.Size = new Size(206, 33);
            this.lblNumber.TabIndex = 7;
            // 
            // lblInfo
            // 
            this.lblInfo.AllowHtmlString = true;
            this.lblInfo.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblInfo.Location = new Point(130, 16);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(206, 15);
            this.lblInfo.TabIndex = 8;
            this.lblInfo.Text = "labelControl1";
            // 
            // frmPickupConfirm
            // 
            this.AcceptButton = this.btnOk;
            this.Appearance.Font = new Font("굴림", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(129)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(350, 185);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblNumber);
            this.Controls.Add(this.picture);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPickupConfirm";
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "당겨 받기 확인 - ()";
            ((ISupportInitialize)(this.picture)).EndInit();
            this.ResumeLayout(false);
        }
    }


}
