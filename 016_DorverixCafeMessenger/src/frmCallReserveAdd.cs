using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.Windows;

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 호 예약 추가/수정/보기 창. 저장하면 예약 스케줄러(SystemLoader.CallReserveScheduler)에 추가하거나
    /// 같은 SNO의 예약을 고친다. 번호는 직접 넣거나 [사용자 검색]에서 동료의 번호를 더블클릭해 고른다.
    /// EditMode.Read 이면 값을 보여 주기만 한다.
    /// </summary>
    internal class frmCallReserveAdd : UxForm
    {
        private readonly EditMode _editMode;
        private readonly CallReserveInfo _info;

        private IContainer components = null;
        private Label lblInfo;
        private Label lblTel;
        private TextBox txtTel;
        private EdgeButton btnUserSearch;
        private Label lblUser;
        private Label lblUserInfo;
        private Label lblTime;
        private DateTimePicker dtpDate;
        private DateTimePicker dtpTime;
        private Label lblMemo;
        private TextBox txtMemo;
        private Panel pnlBottom;
        private EdgeButton btnOK;
        private EdgeButton btnCancel;

        /// <summary>
        /// 새 예약
        /// </summary>
        public frmCallReserveAdd()
            : this(new CallReserveInfo { ReserveTime = DateTime.Now.AddMinutes(10).ToString(CallReserveInfo.ReserveTimeFormat) }, EditMode.Add)
        {
        }

        public frmCallReserveAdd(CallReserveInfo reserveInfo, EditMode editMode)
        {
            this._info = reserveInfo;
            this._editMode = editMode;

            InitializeComponent();
            SuspendLayout();

            this.Icon = ResManager.GetIcon("dialing");
            this.Text = GetStr("Sid.Frm_Txt_CallScheduleAdd");
            this.lblTel.Text = GetStr("Sid.Frm_Txt_FullTel");
            this.lblTime.Text = GetStr("Sid.Frm_Txt_ReserveTime");
            this.lblMemo.Text = GetStr("Sid.Frm_Txt_Memo");
            this.lblUser.Text = GetStr("Sid.Frm_Txt_Name");
            this.btnOK.Text = GetStr("Sid.Frm_Button_Save");
            this.btnCancel.Text = Localizer.GetString(StringID.Frm_Button_Cancel);

            this.SetData(reserveInfo);

            // A read-only view shows the entry and can only be closed.
            bool readOnly = editMode == EditMode.Read;
            this.txtTel.ReadOnly = readOnly;
            this.txtMemo.ReadOnly = readOnly;
            this.dtpDate.Enabled = !readOnly;
            this.dtpTime.Enabled = !readOnly;
            this.btnUserSearch.Visible = !readOnly;
            this.btnOK.Visible = !readOnly;

            this.btnOK.Click += this.SaveClick;
            this.btnCancel.Click += (sender, e) => this.Close();
            this.btnUserSearch.Click += this.UserSearchClick;
            // Typing a number by hand unlinks the colleague picked earlier.
            this.txtTel.TextChanged += (sender, e) =>
            {
                if (this._info.IsUser && this.txtTel.Focused)
                    this.SetUser(null);
            };

            ResumeLayout(false);
        }

        private static string GetStr(string name)
        {
            return Localizer.GetString(name);
        }

        private void SetData(CallReserveInfo info)
        {
            DateTime time;
            if (!DateTime.TryParseExact(info.ReserveTime, CallReserveInfo.ReserveTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                time = DateTime.Now.AddMinutes(10);
            }

            this.dtpDate.Value = time.Date;
            this.dtpTime.Value = time;
            this.txtTel.Text = info.TelNumber ?? string.Empty;
            this.txtMemo.Text = info.Memo ?? string.Empty;
            this.lblUserInfo.Text = info.UserDispInfo;
        }

        private void SetUser(UserInfo user)
        {
            this._info.UserId = user == null ? null : user.ID;
            this._info.UserName = user == null ? null : user.Name;
            this._info.UserPosition = user == null ? null : user.Position;
            this._info.UserGroup = user == null ? null : user.GroupName;
            this._info.UserType = user == null ? UserType.UcUser : user.UserType;
            this.lblUserInfo.Text = this._info.UserDispInfo;
        }

        private void UserSearchClick(object sender, EventArgs e)
        {
            frmCallReserveUserSearch search = new frmCallReserveUserSearch();
            search.StartPosition = FormStartPosition.CenterParent;
            // The search form raises the event with the colleague and the number double-clicked.
            search.CallUserSelected += (snd, ev) =>
            {
                this.SetUser(ev.Info);
                this.txtTel.Text = ev.Tag as string;
                search.Close();
            };
            search.Show(this);
        }

        private void SaveClick(object sender, EventArgs e)
        {
            string tel = this.txtTel.Text.Trim();
            DateTime time = this.dtpDate.Value.Date.AddHours(this.dtpTime.Value.Hour).AddMinutes(this.dtpTime.Value.Minute);

            if (tel.Length == 0)
            {
                XtraMessageBox.Show(this, "예약할 전화번호를 입력하세요.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.txtTel.Focus();
                return;
            }

            // The scheduler checks once a minute for the current minute, so a time already
            // passed would never ring.
            if (time <= DateTime.Now)
            {
                XtraMessageBox.Show(this, "예약 시간은 지금보다 뒤여야 합니다.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            this._info.TelNumber = tel;
            this._info.ReserveTime = time.ToString(CallReserveInfo.ReserveTimeFormat, CultureInfo.InvariantCulture);
            this._info.Memo = this.txtMemo.Text;

            if (this._editMode == EditMode.Modify)
            {
                SystemLoader.CallReserveScheduler.Update(this._info);
            }
            else
            {
                SystemLoader.CallReserveScheduler.Add(this._info);
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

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
            this.lblInfo = new Label();
            this.lblTel = new Label();
            this.txtTel = new TextBox();
            this.btnUserSearch = new EdgeButton();
            this.lblUser = new Label();
            this.lblUserInfo = new Label();
            this.lblTime = new Label();
            this.dtpDate = new DateTimePicker();
            this.dtpTime = new DateTimePicker();
            this.lblMemo = new Label();
            this.txtMemo = new TextBox();
            this.pnlBottom = new Panel();
            this.btnOK = new EdgeButton();
            this.btnCancel = new EdgeButton();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = Color.FromArgb(61, 161, 230);
            this.lblInfo.Dock = DockStyle.Top;
            this.lblInfo.ForeColor = Color.White;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new Padding(5, 0, 0, 0);
            this.lblInfo.Size = new Size(360, 24);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "예약한 시각이 되면 알림창이 뜹니다.";
            this.lblInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTel
            // 
            this.lblTel.Location = new Point(12, 40);
            this.lblTel.Name = "lblTel";
            this.lblTel.Size = new Size(80, 20);
            this.lblTel.TabIndex = 1;
            this.lblTel.Text = "전화번호";
            this.lblTel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtTel
            // 
            this.txtTel.ImeMode = ImeMode.Disable;
            this.txtTel.Location = new Point(96, 40);
            this.txtTel.MaxLength = 30;
            this.txtTel.Name = "txtTel";
            this.txtTel.Size = new Size(160, 21);
            this.txtTel.TabIndex = 2;
            // 
            // btnUserSearch
            // 
            this.btnUserSearch.BackColor = Color.White;
            this.btnUserSearch.FlatStyle = FlatStyle.Flat;
            this.btnUserSearch.Location = new Point(262, 38);
            this.btnUserSearch.Name = "btnUserSearch";
            this.btnUserSearch.Size = new Size(86, 25);
            this.btnUserSearch.TabIndex = 3;
            this.btnUserSearch.Text = "사용자 검색";
            this.btnUserSearch.UseVisualStyleBackColor = false;
            // 
            // lblUser
            // 
            this.lblUser.Location = new Point(12, 68);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new Size(80, 20);
            this.lblUser.TabIndex = 4;
            this.lblUser.Text = "이름";
            this.lblUser.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUserInfo
            // 
            this.lblUserInfo.AutoEllipsis = true;
            this.lblUserInfo.Location = new Point(96, 68);
            this.lblUserInfo.Name = "lblUserInfo";
            this.lblUserInfo.Size = new Size(252, 20);
            this.lblUserInfo.TabIndex = 5;
            this.lblUserInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTime
            // 
            this.lblTime.Location = new Point(12, 96);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new Size(80, 20);
            this.lblTime.TabIndex = 6;
            this.lblTime.Text = "예약시간";
            this.lblTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dtpDate
            // 
            this.dtpDate.Format = DateTimePickerFormat.Short;
            this.dtpDate.Location = new Point(96, 96);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new Size(130, 21);
            this.dtpDate.TabIndex = 7;
            // 
            // dtpTime
            // 
            this.dtpTime.CustomFormat = "HH:mm";
            this.dtpTime.Format = DateTimePickerFormat.Custom;
            this.dtpTime.Location = new Point(232, 96);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.ShowUpDown = true;
            this.dtpTime.Size = new Size(80, 21);
            this.dtpTime.TabIndex = 8;
            // 
            // lblMemo
            // 
            this.lblMemo.Location = new Point(12, 124);
            this.lblMemo.Name = "lblMemo";
            this.lblMemo.Size = new Size(80, 20);
            this.lblMemo.TabIndex = 9;
            this.lblMemo.Text = "메모";
            this.lblMemo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new Point(96, 124);
            this.txtMemo.MaxLength = 200;
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.ScrollBars = ScrollBars.Vertical;
            this.txtMemo.Size = new Size(252, 60);
            this.txtMemo.TabIndex = 10;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(360, 44);
            this.pnlBottom.TabIndex = 11;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = Color.White;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Location = new Point(178, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(81, 28);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "저장";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.White;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new Point(265, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(81, 28);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // frmCallReserveAdd
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(360, 238);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblTel);
            this.Controls.Add(this.txtTel);
            this.Controls.Add(this.btnUserSearch);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.lblUserInfo);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.dtpTime);
            this.Controls.Add(this.lblMemo);
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCallReserveAdd";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "frmCallReserveAdd";
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                this.lblInfo.BackColor = value;
            }
        }
    }
}
