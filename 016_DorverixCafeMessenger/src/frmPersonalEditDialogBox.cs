using System;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Drawing;
using Dorverix.CafeMessenger.Manager;
using Dorverix.Windows;
using Dorverix.Windows.Forms;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 개인 주소록 편집창입니다.
    /// Adds or edits a personal contact: name (required), company, department, position, work,
    /// phones, mobile, e-mails, fax and memo, with the contact's photo when it has one. OK returns
    /// the entries through GetUserInfo, which the caller sends as UserAdd or UserModify.
    /// </summary>
    internal class frmPersonalEditDialogBox : UxForm, ISupportPicture
    {
        private readonly EditMode _editMode;
        private readonly UserInfo _user;
        private readonly bool _usePictureMaxBase;

        private System.ComponentModel.IContainer components = null;
        private Label lblInfo;
        private Panel pnlBody;
        private ImageControl imgPhoto;
        private TableLayoutPanel tblFields;
        private TextBox txtName;
        private TextBox txtCompany;
        private TextBox txtDept;
        private TextBox txtPosition;
        private TextBox txtBusiness;
        private TextBox txtTel1;
        private TextBox txtTel2;
        private TextBox txtMobile;
        private TextBox txtEmail1;
        private TextBox txtEmail2;
        private TextBox txtFax;
        private TextBox txtMemo;
        private Panel pnlBottom;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// 새 연락처: the company comes from the page it is added on.
        /// </summary>
        public frmPersonalEditDialogBox(string companyName, bool usePictureMaxBase)
            : this(EditMode.Add, null, usePictureMaxBase)
        {
            txtCompany.Text = companyName;
        }

        /// <summary>
        /// 연락처 수정.
        /// </summary>
        public frmPersonalEditDialogBox(UserInfo user, bool usePictureMaxBase)
            : this(EditMode.Modify, user, usePictureMaxBase)
        {
        }

        /// <summary>
        /// A contact of this mode, its fields filled from the user when one is given.
        /// </summary>
        public frmPersonalEditDialogBox(EditMode mode, UserInfo user, bool usePictureMaxBase)
        {
            InitializeComponent();
            this.SuspendLayout();

            _editMode = mode;
            _user = user;
            _usePictureMaxBase = usePictureMaxBase;

            this.Icon = ResManager.GetIcon(mode == EditMode.Modify ? "group_edit" : "buddy_add");
            this.Text = Localizer.GetString(mode == EditMode.Modify ? "Sid.Frm_Contact_UserModify" : "Sid.Frm_Contact_UserAdd");
            this.lblInfo.Text = Localizer.GetString("Sid.Frm_Contact_UserEdit_Info");
            this.btnOK.Text = Localizer.GetString(StringID.Frm_Button_Save);
            this.btnCancel.Text = Localizer.GetString(StringID.Frm_Button_Cancel);
            this.pnlBottom.Height = UIUtils.GetBottomPanelHeight();

            AddField("Sid.Frm_Txt_Name", txtName);
            AddField("Sid.Frm_Txt_Company", txtCompany);
            AddField("Sid.Frm_Txt_Dept", txtDept);
            AddField("Sid.Frm_Txt_Position", txtPosition);
            AddField("Sid.Frm_Txt_Biz", txtBusiness);
            AddField("Sid.Frm_Txt_FullTel", txtTel1);
            AddField("Sid.Frm_Txt_Tel2", txtTel2);
            AddField("Sid.Frm_Txt_Mobile", txtMobile);
            AddField("Sid.Frm_Txt_Email1", txtEmail1);
            AddField("Sid.Frm_Txt_Email2", txtEmail2);
            AddField("Sid.Frm_Txt_Fax", txtFax);
            AddField("Sid.Frm_Txt_Memo", txtMemo);

            if (user != null)
            {
                txtName.Text = user.Name;
                txtCompany.Text = user.CompanyName;
                txtDept.Text = user.Department;
                txtPosition.Text = user.Position;
                txtBusiness.Text = user.Business;
                txtTel1.Text = user.Telephone1;
                txtTel2.Text = user.Telephone2;
                txtMobile.Text = user.MobileNo;
                txtEmail1.Text = user.Email1;
                txtEmail2.Text = user.Email2;
                txtFax.Text = user.Fax1;
                txtMemo.Text = user.Memo;
            }

            this.txtName.TextChanged += (sender, e) => btnOK.Enabled = txtName.Text.Trim().Length > 0;
            this.btnOK.Enabled = txtName.Text.Trim().Length > 0;

            this.ResumeLayout();
        }

        /// <summary>
        /// 편집 모드입니다.
        /// </summary>
        public EditMode EditMode
        {
            get { return _editMode; }
        }

        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                lblInfo.BackColor = value;
            }
        }

        /// <summary>
        /// The contact as entered; id and group stay those of the contact being edited.
        /// </summary>
        public TinyUserInfo GetUserInfo()
        {
            TinyUserInfo info = _user != null ? new TinyUserInfo(_user) : new TinyUserInfo();
            info.Name = txtName.Text.Trim();
            info.CompanyName = txtCompany.Text.Trim();
            info.Department = txtDept.Text.Trim();
            info.Position = txtPosition.Text.Trim();
            info.Business = txtBusiness.Text.Trim();
            info.Telephone1 = txtTel1.Text.Trim();
            info.Telephone2 = txtTel2.Text.Trim();
            info.MobileNo = txtMobile.Text.Trim();
            info.Email1 = txtEmail1.Text.Trim();
            info.Email2 = txtEmail2.Text.Trim();
            info.Fax1 = txtFax.Text.Trim();
            info.Memo = txtMemo.Text;
            return info;
        }

        private void AddField(string captionKey, TextBox box)
        {
            Label caption = new Label()
            {
                Text = Localizer.GetString(captionKey),
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleRight,
            };
            box.Dock = DockStyle.Fill;
            int row = tblFields.RowCount++;
            tblFields.RowStyles.Add(new RowStyle(SizeType.Absolute, box.Multiline ? 60 : 26));
            tblFields.Controls.Add(caption, 0, row);
            tblFields.Controls.Add(box, 1, row);
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();
            if (_user != null && _user.HasPicture)
                PictureManager.RequestPicture(this, _user.ID, _user.PictureInfo);
            else
                SetPicture(null, PictureManager.PhotoNonePath);
        }

        public void SetPicture(string userId, string filePath)
        {
            if (IsDisposed)
                return;

            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, string>(SetPicture), userId, filePath);
                return;
            }

            Bitmap source;
            Bitmap picture = ImagePaint.GetDorverixPicture(filePath, 100, 120, Color.White, _usePictureMaxBase, out source);
            if (picture != null)
                imgPhoto.Image = picture;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.imgPhoto = new Dorverix.Windows.Forms.ImageControl();
            this.tblFields = new System.Windows.Forms.TableLayoutPanel();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.txtDept = new System.Windows.Forms.TextBox();
            this.txtPosition = new System.Windows.Forms.TextBox();
            this.txtBusiness = new System.Windows.Forms.TextBox();
            this.txtTel1 = new System.Windows.Forms.TextBox();
            this.txtTel2 = new System.Windows.Forms.TextBox();
            this.txtMobile = new System.Windows.Forms.TextBox();
            this.txtEmail1 = new System.Windows.Forms.TextBox();
            this.txtEmail2 = new System.Windows.Forms.TextBox();
            this.txtFax = new System.Windows.Forms.TextBox();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlBody.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(183)))), ((int)(((byte)(239)))));
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfo.ForeColor = System.Drawing.Color.White;
            this.lblInfo.Location = new System.Drawing.Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblInfo.Size = new System.Drawing.Size(440, 25);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.tblFields);
            this.pnlBody.Controls.Add(this.imgPhoto);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 25);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Padding = new System.Windows.Forms.Padding(5);
            this.pnlBody.Size = new System.Drawing.Size(440, 370);
            this.pnlBody.TabIndex = 1;
            // 
            // imgPhoto
            // 
            this.imgPhoto.Location = new System.Drawing.Point(10, 10);
            this.imgPhoto.Name = "imgPhoto";
            this.imgPhoto.Size = new System.Drawing.Size(100, 120);
            this.imgPhoto.TabIndex = 0;
            // 
            // tblFields
            // 
            this.tblFields.ColumnCount = 2;
            this.tblFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tblFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblFields.Location = new System.Drawing.Point(118, 8);
            this.tblFields.Name = "tblFields";
            this.tblFields.RowCount = 0;
            this.tblFields.Size = new System.Drawing.Size(312, 356);
            this.tblFields.TabIndex = 1;
            // 
            // text boxes
            // 
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.TabIndex = 0;
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.TabIndex = 1;
            this.txtDept.Name = "txtDept";
            this.txtDept.TabIndex = 2;
            this.txtPosition.Name = "txtPosition";
            this.txtPosition.TabIndex = 3;
            this.txtBusiness.Name = "txtBusiness";
            this.txtBusiness.TabIndex = 4;
            this.txtTel1.Name = "txtTel1";
            this.txtTel1.TabIndex = 5;
            this.txtTel2.Name = "txtTel2";
            this.txtTel2.TabIndex = 6;
            this.txtMobile.Name = "txtMobile";
            this.txtMobile.TabIndex = 7;
            this.txtEmail1.Name = "txtEmail1";
            this.txtEmail1.TabIndex = 8;
            this.txtEmail2.Name = "txtEmail2";
            this.txtEmail2.TabIndex = 9;
            this.txtFax.Name = "txtFax";
            this.txtFax.TabIndex = 10;
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMemo.TabIndex = 11;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 395);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.pnlBottom.Size = new System.Drawing.Size(440, 32);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(265, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 27);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "저장(&S)";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(350, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 27);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "취소(&C)";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // frmPersonalEditDialogBox
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(440, 427);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPersonalEditDialogBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.pnlBody.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
