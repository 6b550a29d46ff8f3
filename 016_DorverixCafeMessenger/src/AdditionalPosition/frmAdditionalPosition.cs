/*
 * Shows a picker for logging in under an additional position. The constructor splits the given
 * entries by whether masterUserId is empty; entries with an empty masterUserId go to the left menu
 * control. Picking a menu entry fills the user labels and lists every master-linked entry whose
 * masterUserId matches that entry's userId. The confirm button closes the form only after a pick,
 * and FormClosing then raises either the request event or the cancel event. The file also declares
 * NodeMoveEventArg, a plain carrier of five values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.JsonSerializableData;


namespace Dorverix.CafeMessenger.AdditionalPosition
{
    /// <summary>
    /// 겸직 선택 폼
    /// 사용법 - 로그인 네트웍 통신시 AdditionPosStamp 속성이 있을 경우 postData를 json객체 화시켜 생성후 전달.
    ///          사용자 선택은 AdditionalPositionLoginRequest 이벤트 발생시 sender의 속성값을 통해 알아냄.
    /// </summary>
    internal class frmAdditionalPosition : UxForm
    {
        /// <summary>
        /// Raised from FormClosing after a confirmed pick; the sender is the chosen userId string,
        /// not the form.
        /// </summary>
        public event EventHandler AdditionalPositionLoginRequest;
        /// <summary>
        /// Raised from FormClosing on any other close, passing through the sender that FormClosing
        /// received.
        /// </summary>
        public event EventHandler AdditionalPositionLoginCancel;

        /// <summary>
        /// The last entry picked in the menu; it stays null until MenuClick runs, and LoginRequest
        /// relies on that.
        /// </summary>
        PositionData loginInfo = null;
        /// <summary>
        /// Holds the entries whose masterUserId is not ""; posInfo holds the rest, which become the
        /// menu items.
        /// </summary>
        PositionDataRapper masterInfo = null;
        PositionDataRapper posInfo = null;

        /// <summary>
        /// Set only by LoginRequest; FormClosing reads it to choose which event to raise.
        /// </summary>
        private bool additionLoginCheck = false;        

        /// <summary>
        /// Assignments are discarded, so only LoginRequest can turn the flag on.
        /// </summary>
        public bool AddtionLoginCheck
        {
            get { return this.additionLoginCheck; }
            set { }
        }

        /// <summary>
        /// Keeps the label in the top info strip the same color as the skin.
        /// </summary>
        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;
                lbl_info.BackColor = value;
            }
        }

        /// <summary>
        /// Handlers are wired only when _posData has at least one entry; with null or empty input,
        /// closing the form raises neither event.
        /// </summary>
        public frmAdditionalPosition(PositionDataRapper _posData)
        {
            InitializeComponent();
            this.SuspendLayout();

            if (_posData != null && 0 < _posData.additionalPosition.Count)
            {
                masterInfo = new PositionDataRapper();
                posInfo = new PositionDataRapper();

                foreach (PositionData data in _posData.additionalPosition)
                {
                    if (data.masterUserId != "")
                    {
                        masterInfo.additionalPosition.Add(data);
                    }
                    else
                    {
                        posInfo.additionalPosition.Add(data);
                    }
                }

                this.additionalPositionMenuControl1.EventMenuClick += new EventHandler(MenuClick);
                this.additionalPositionMenuControl1.SetPositionData(posInfo);

                this.btn_login.Click += new EventHandler(LoginRequest);
                this.FormClosing += new FormClosingEventHandler(frmAdditionalPosition_FormClosing);
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Key presses reaching the form are passed to the menu control after base handling.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            additionalPositionMenuControl1.internalKeyPress(this, e);
        }
        
        public frmAdditionalPosition()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The menu control raises EventMenuClick with the picked PositionData as the sender.
        /// </summary>
        void MenuClick(object sender, EventArgs e)
        {
            loginInfo = (PositionData)sender;

            radio_Department.Text = loginInfo.deptName;
            lbl_UserName.Text = String.Format("{0} {1}", loginInfo.userName, loginInfo.poz);
            lbl_Tel.Text = loginInfo.tel;

            PositionDataRapper tempPos = new PositionDataRapper();

            foreach(PositionData pos in masterInfo.additionalPosition)
            {
                // Case is ignored through ToUpper: userId "kim01" matches masterUserId "KIM01", so
                // that entry is listed.
                if (String.Compare(loginInfo.userId.ToUpper(), pos.masterUserId.ToUpper()) == 0)
                {
                    tempPos.additionalPosition.Add(pos);
                }
            }

            AdditionPositionShow(tempPos);
        }

        /// <summary>
        /// Each entry becomes a label as wide as the panel and as tall as lbl_UserName, stacked at
        /// y = i × height; with a height of 14, the third label sits at y 28.
        /// </summary>
        private void AdditionPositionShow(PositionDataRapper _data)
        {
            // Drops the labels from the previous pick before the new set is stacked.
            pnl_posInfo.Controls.Clear();
            
            int i = 0;
            Label lbl;
            foreach (PositionData data in _data.additionalPosition)
            {
                lbl = new Label();
                lbl.AutoSize = false;
                lbl.Size = new Size(pnl_posInfo.Width, lbl_UserName.Height);
                lbl.Location = new Point(0, (i * lbl.Height));
                lbl.Text = String.Format("{0} {1} ({2})", data.userName, data.poz, data.deptName);

                pnl_posInfo.Controls.Add(lbl);
                lbl = null;
                i++;
            }
        }

        //로그인 요청 핸들러
        void LoginRequest(object sender, EventArgs e)
        {
            // A click before any menu pick does nothing, and the form stays open.
            if (loginInfo == null)
            {
                return;
            }

            // The flag must be set before Close, because Close triggers FormClosing, which reads
            // it.
            this.additionLoginCheck = true;
            this.Close();
        }

        void frmAdditionalPosition_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.additionLoginCheck == true)
            {
                AdditionalPositionLoginRequest(loginInfo.userId, EventArgs.Empty);
                LogUtil.DLog.INFO("[frmAdditionalPosition.LoginRequest] Additional Position Login Requested!! ID:{0}", loginInfo.userId);
            }
            else
            {
                AdditionalPositionLoginCancel(sender, EventArgs.Empty);
                  
                LogUtil.DLog.INFO(String.Format("[frmAdditionalPosition.LoginCandel] Additional Position Login Candel!! "));
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container only when called with disposing true; the base class
        /// handles the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a fixed 469×312 layout: a 25-pixel info strip on top, a 150-pixel menu docked
        /// left, 10-pixel spacer panels, the user details filling the centre and the position list
        /// with the confirm button at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdditionalPosition));
            this.pnl_userInfo = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_UserInfoTitle = new System.Windows.Forms.Label();
            this.lbl_Tel = new System.Windows.Forms.Label();
            this.lbl_UserName = new System.Windows.Forms.Label();
            this.radio_Department = new System.Windows.Forms.RadioButton();
            this.pnl_posInfoBack = new System.Windows.Forms.Panel();
            this.pnl_posInfo = new System.Windows.Forms.Panel();
            this.btn_login = new Dorverix.CafeMessenger.Controls.EdgeButton();
            this.lbl_PosInfoTitle = new System.Windows.Forms.Label();
            this.pnl_nullRight = new System.Windows.Forms.Panel();
            this.pnl_nullLeft = new System.Windows.Forms.Panel();
            this.pnl_nullTop = new System.Windows.Forms.Panel();
            this.additionalPositionMenuControl1 = new Dorverix.CafeMessenger.AdditionalPosition.AdditionalPositionMenuControl();
            this.pnl_info = new System.Windows.Forms.Panel();
            this.lbl_info = new System.Windows.Forms.Label();
            this.pnl_Line1 = new System.Windows.Forms.Panel();
            this.pnl_userInfo.SuspendLayout();
            this.pnl_posInfoBack.SuspendLayout();
            this.pnl_info.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_userInfo
            // 
            this.pnl_userInfo.Controls.Add(this.panel1);
            this.pnl_userInfo.Controls.Add(this.lbl_UserInfoTitle);
            this.pnl_userInfo.Controls.Add(this.lbl_Tel);
            this.pnl_userInfo.Controls.Add(this.lbl_UserName);
            this.pnl_userInfo.Controls.Add(this.radio_Department);
            this.pnl_userInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_userInfo.Location = new System.Drawing.Point(160, 35);
            this.pnl_userInfo.Name = "pnl_userInfo";
            this.pnl_userInfo.Size = new System.Drawing.Size(299, 94);
            this.pnl_userInfo.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 93);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(299, 1);
            this.panel1.TabIndex = 12;
            // 
            // lbl_UserInfoTitle
            // 
            this.lbl_UserInfoTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_UserInfoTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(132)))), ((int)(((byte)(200)))));
            this.lbl_UserInfoTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_UserInfoTitle.Location = new System.Drawing.Point(0, 0);
            this.lbl_UserInfoTitle.Name = "lbl_UserInfoTitle";
            this.lbl_UserInfoTitle.Size = new System.Drawing.Size(116, 21);
            this.lbl_UserInfoTitle.TabIndex = 11;
            this.lbl_UserInfoTitle.Text = "사용자 정보";
            // 
            // lbl_Tel
            // 
            this.lbl_Tel.AutoSize = true;
            this.lbl_Tel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_Tel.Location = new System.Drawing.Point(16, 62);
            this.lbl_Tel.Name = "lbl_Tel";
            this.lbl_Tel.Size = new System.Drawing.Size(35, 14);
            this.lbl_Tel.TabIndex = 10;
            this.lbl_Tel.Text = "0122";
            // 
            // lbl_UserName
            // 
            this.lbl_UserName.AutoSize = true;
            this.lbl_UserName.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_UserName.Location = new System.Drawing.Point(16, 44);
            this.lbl_UserName.Name = "lbl_UserName";
            this.lbl_UserName.Size = new System.Drawing.Size(71, 14);
            this.lbl_UserName.TabIndex = 9;
            this.lbl_UserName.Text = "홍길동 대장";
            // 
            // radio_Department
            // 
            this.radio_Department.AutoSize = true;
            this.radio_Department.Checked = true;
            this.radio_Department.Location = new System.Drawing.Point(0, 24);
            this.radio_Department.Name = "radio_Department";
            this.radio_Department.Size = new System.Drawing.Size(157, 18);
            this.radio_Department.TabIndex = 7;
            this.radio_Department.TabStop = true;
            this.radio_Department.Text = "미래창조과학기술연구소";
            this.radio_Department.UseVisualStyleBackColor = true;
            // 
            // pnl_posInfoBack
            // 
            this.pnl_posInfoBack.Controls.Add(this.pnl_posInfo);
            this.pnl_posInfoBack.Controls.Add(this.btn_login);
            this.pnl_posInfoBack.Controls.Add(this.lbl_PosInfoTitle);
            this.pnl_posInfoBack.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_posInfoBack.Location = new System.Drawing.Point(160, 129);
            this.pnl_posInfoBack.Name = "pnl_posInfoBack";
            this.pnl_posInfoBack.Size = new System.Drawing.Size(299, 183);
            this.pnl_posInfoBack.TabIndex = 4;
            // 
            // pnl_posInfo
            // 
            this.pnl_posInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_posInfo.Location = new System.Drawing.Point(16, 34);
            this.pnl_posInfo.Name = "pnl_posInfo";
            this.pnl_posInfo.Size = new System.Drawing.Size(283, 103);
            this.pnl_posInfo.TabIndex = 14;
            // 
            // btn_login
            // 
            this.btn_login.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_login.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btn_login.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_login.Location = new System.Drawing.Point(209, 143);
            this.btn_login.Name = "btn_login";
            this.btn_login.Size = new System.Drawing.Size(84, 33);
            this.btn_login.TabIndex = 13;
            this.btn_login.Text = "확인";
            this.btn_login.UseVisualStyleBackColor = true;
            // 
            // lbl_PosInfoTitle
            // 
            this.lbl_PosInfoTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PosInfoTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(132)))), ((int)(((byte)(200)))));
            this.lbl_PosInfoTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PosInfoTitle.Location = new System.Drawing.Point(0, 10);
            this.lbl_PosInfoTitle.Name = "lbl_PosInfoTitle";
            this.lbl_PosInfoTitle.Size = new System.Drawing.Size(116, 21);
            this.lbl_PosInfoTitle.TabIndex = 12;
            this.lbl_PosInfoTitle.Text = "겸직 정보";
            // 
            // pnl_nullRight
            // 
            this.pnl_nullRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnl_nullRight.Location = new System.Drawing.Point(459, 35);
            this.pnl_nullRight.Name = "pnl_nullRight";
            this.pnl_nullRight.Size = new System.Drawing.Size(10, 277);
            this.pnl_nullRight.TabIndex = 2;
            // 
            // pnl_nullLeft
            // 
            this.pnl_nullLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnl_nullLeft.Location = new System.Drawing.Point(150, 35);
            this.pnl_nullLeft.Name = "pnl_nullLeft";
            this.pnl_nullLeft.Size = new System.Drawing.Size(10, 277);
            this.pnl_nullLeft.TabIndex = 1;
            // 
            // pnl_nullTop
            // 
            this.pnl_nullTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_nullTop.Location = new System.Drawing.Point(150, 25);
            this.pnl_nullTop.Name = "pnl_nullTop";
            this.pnl_nullTop.Size = new System.Drawing.Size(319, 10);
            this.pnl_nullTop.TabIndex = 2;
            // 
            // additionalPositionMenuControl1
            // 
            this.additionalPositionMenuControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(62)))), ((int)(((byte)(75)))));
            this.additionalPositionMenuControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.additionalPositionMenuControl1.Location = new System.Drawing.Point(0, 25);
            this.additionalPositionMenuControl1.Name = "additionalPositionMenuControl1";
            this.additionalPositionMenuControl1.Size = new System.Drawing.Size(150, 287);
            this.additionalPositionMenuControl1.TabIndex = 0;
            // 
            // pnl_info
            // 
            this.pnl_info.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(183)))), ((int)(((byte)(239)))));
            this.pnl_info.Controls.Add(this.lbl_info);
            this.pnl_info.Controls.Add(this.pnl_Line1);
            this.pnl_info.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_info.Location = new System.Drawing.Point(0, 0);
            this.pnl_info.Name = "pnl_info";
            this.pnl_info.Size = new System.Drawing.Size(469, 25);
            this.pnl_info.TabIndex = 0;
            // 
            // lbl_info
            // 
            this.lbl_info.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_info.ForeColor = System.Drawing.Color.White;
            this.lbl_info.Location = new System.Drawing.Point(0, 0);
            this.lbl_info.Name = "lbl_info";
            this.lbl_info.Size = new System.Drawing.Size(469, 24);
            this.lbl_info.TabIndex = 14;
            this.lbl_info.Text = " 로그인 사용자와 겸직 정보의 사용자가 동시 로그인 됩니다.";
            this.lbl_info.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnl_Line1
            // 
            this.pnl_Line1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(161)))), ((int)(((byte)(230)))));
            this.pnl_Line1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Line1.Location = new System.Drawing.Point(0, 24);
            this.pnl_Line1.Name = "pnl_Line1";
            this.pnl_Line1.Size = new System.Drawing.Size(469, 1);
            this.pnl_Line1.TabIndex = 13;
            // 
            // frmAdditionalPosition
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(469, 312);
            this.Controls.Add(this.pnl_userInfo);
            this.Controls.Add(this.pnl_posInfoBack);
            this.Controls.Add(this.pnl_nullRight);
            this.Controls.Add(this.pnl_nullLeft);
            this.Controls.Add(this.pnl_nullTop);
            this.Controls.Add(this.additionalPositionMenuControl1);
            this.Controls.Add(this.pnl_info);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdditionalPosition";
            this.Text = "로그인 사용자 선택";
            this.pnl_userInfo.ResumeLayout(false);
            this.pnl_userInfo.PerformLayout();
            this.pnl_posInfoBack.ResumeLayout(false);
            this.pnl_info.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private AdditionalPositionMenuControl additionalPositionMenuControl1;
        private System.Windows.Forms.Panel pnl_nullLeft;
        private System.Windows.Forms.Panel pnl_nullTop;
        private System.Windows.Forms.Panel pnl_nullRight;
        private System.Windows.Forms.Panel pnl_userInfo;
        private System.Windows.Forms.Label lbl_Tel;
        private System.Windows.Forms.Label lbl_UserName;
        private System.Windows.Forms.RadioButton radio_Department;
        private System.Windows.Forms.Panel pnl_posInfoBack;
        private System.Windows.Forms.Label lbl_UserInfoTitle;
        private Dorverix.CafeMessenger.Controls.EdgeButton btn_login;
        private System.Windows.Forms.Label lbl_PosInfoTitle;
        private System.Windows.Forms.Panel pnl_posInfo;
        private System.Windows.Forms.Panel pnl_info;
        private System.Windows.Forms.Panel pnl_Line1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbl_info;
    }
}

namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// Carries five values set by the constructor; the public setters still allow later changes.
    /// </summary>
    public class NodeMoveEventArg : EventArgs
    {
        public string PID { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        public string URL { get; set; }
        public int Index { get; set; }

        public NodeMoveEventArg(String pId, String id, String name, String url, Int32 index)
        {
            PID = pId;
            ID = id;
            Name = name;
            URL = url;
            Index = index;
        }
    }
}
