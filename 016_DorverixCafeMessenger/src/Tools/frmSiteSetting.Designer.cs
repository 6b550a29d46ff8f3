using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Data;


namespace Dorverix.CafeMessenger.Tools
{
    public class frmSiteSetting : Form
    {
        SiteInfo Info { get { return SystemLoader.SiteInfo; } }
        ProgramInfo _program = null;
        ServerInfo _server = null;
        CoreInfo _core = null;

        #region Constructor / Dispose

        internal frmSiteSetting()
        {
            InitializeComponent();

            _program = new ProgramInfo(this);
            _server = new ServerInfo(this);
            _core = new CoreInfo(this);

            chkWriteNetLog.Checked = Core.CoreUtils.UseNetLog;

            this.btnDefault.Click += SetDefault;
            this.btnOK.Click += DataSave;
            this.btnCancel.Click += Cancel;
            this.chkWriteDebugLog.CheckedChanged += chkWriteDebugLog_CheckedChanged;
            this.chkWriteNetLog.CheckedChanged += chkWriteNetLog_CheckedChanged;

            _program.DataBind();
            _server.DataBind();
            _core.DataBind();

            chkWriteDebugLog.Checked = (LogUtil.DLog.LogLevel & Cafe.Lib.Logger.Enums.LogLevel.DEBUG) == Cafe.Lib.Logger.Enums.LogLevel.DEBUG;
        }
        #endregion

        #region 로그

        void chkWriteNetLog_CheckedChanged(object sender, EventArgs e)
        {
            Core.CoreUtils.UseNetLog = chkWriteNetLog.Checked;
        }

        void chkWriteDebugLog_CheckedChanged(object sender, EventArgs e)
        {
            if (chkWriteDebugLog.Checked)
            {
                Core.CoreUtils.DLogger.LogLevel |= Cafe.Lib.Logger.Enums.LogLevel.DEBUG;
                LogUtil.DLog.LogLevel |= Cafe.Lib.Logger.Enums.LogLevel.DEBUG;
            }
            else
            {
                Core.CoreUtils.DLogger.LogLevel &= ~Cafe.Lib.Logger.Enums.LogLevel.DEBUG;
                LogUtil.DLog.LogLevel &= ~Cafe.Lib.Logger.Enums.LogLevel.DEBUG;
            }
        }
        #endregion

        #region Btn

        void SetDefault(object sender, EventArgs e)
        {
            _program.Load();
            _server.Load();
            _core.Load();
        }

        void DataSave(object sender, EventArgs e)
        {
            _program.Save();
            _server.Save();
            _core.Save();
            Info.Write();
            Close();
        }

        void Cancel(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region 설정

        abstract class SubBaseInfo
        {
            frmSiteSetting m_owner = null;

            protected internal abstract void DataBind();
            protected internal abstract void Load();
            protected internal abstract void Save();

            protected frmSiteSetting Owner { get { return m_owner; } }
            protected SiteInfo SiteInfo { get { return SystemLoader.SiteInfo; } }

            public SubBaseInfo(frmSiteSetting owner)
            {
                m_owner = owner;
            }
        }

        class CoreInfo : SubBaseInfo
        {
            class ConnRetryInfo : SubBaseInfo
            {
                public int RetryMaxCnt
                {
                    get { return (int)Owner.numDNConnRetryMaxCnt.Value; }
                    set { Owner.numDNConnRetryMaxCnt.Value = value; }
                }
                public int RetryInterval
                {
                    get { return (int)Owner.numDNConnRetryInterval.Value; }
                    set { Owner.numDNConnRetryInterval.Value = value; }
                }

                public ConnRetryInfo(frmSiteSetting owner)
                    : base(owner)
                {
                    DataBind();
                    Owner.btnDefaultConnRetryCnt.Click += SetDefaultConnRetryMaxCnt;
                    Owner.btnDefaultConnRetryInterval.Click += SetDefaultConnRetryInterval;
                }

                private void SetDefaultConnRetryInterval(object sender, EventArgs e)
                {
                    RetryInterval = int.Parse(Localizer.GetString(StringID.SInfo_DefRetryInterval));
                }

                private void SetDefaultConnRetryMaxCnt(object sender, EventArgs e)
                {
                    RetryMaxCnt = int.Parse(Localizer.GetString(StringID.SInfo_DefRetryMaxCount));
                }

                protected internal override void DataBind()
                {
                    RetryMaxCnt = SystemLoader.SiteInfo.Core.ConnRetry.RetryMaxCnt;
                    RetryInterval = SystemLoader.SiteInfo.Core.ConnRetry.RetryInterval;
                }

                protected internal override void Load()
                {
                    DataBind();
                }

                protected internal override void Save()
                {
                    SystemLoader.SiteInfo.Core.ConnRetry.RetryMaxCnt = RetryMaxCnt;
                    SystemLoader.SiteInfo.Core.ConnRetry.RetryInterval = RetryInterval;
                }
            }

            ConnRetryInfo _connRetry = null;

            public CoreInfo(frmSiteSetting owner)
                : base(owner)
            {
                _connRetry = new ConnRetryInfo(owner);
                DataBind();
            }

            protected internal override void DataBind()
            {
                _connRetry.DataBind();
            }

            protected internal override void Load()
            {
                DataBind();
            }

            protected internal override void Save()
            {
                _connRetry.Save();
            }
        }

        class ProgramInfo : SubBaseInfo
        {
            string SiteCode { get { return Owner.txtSiteCode.Text; } set { Owner.txtSiteCode.Text = value; } }
            string Caption { get { return Owner.txtCaption.Text; } set { Owner.txtCaption.Text = value; } }
            string Version { get { return Owner.txtVersion.Text; } set { Owner.txtVersion.Text = value; } }
            string UpdateTime { get { return Owner.txtUpdateTime.Text; } set { Owner.txtUpdateTime.Text = value; } }

            public ProgramInfo(frmSiteSetting owner)
                : base(owner)
            {
                DataBind();
            }

            protected internal override void DataBind()
            {
                SiteCode = SiteInfo.Program.SiteCode;
                Caption = SiteInfo.Program.Caption;
                this.Version = SiteInfo.Program.Version.ToString();
                UpdateTime = SiteInfo.Program.UpdateTime;
            }

            protected internal override void Load()
            {
                DataBind();
            }

            protected internal override void Save()
            {
                SiteInfo.Program.SiteCode = SiteCode;
                SiteInfo.Program.Caption = Caption;
                if (!SiteInfo.Program.Version.SetVersion(this.Version))
                {
                    MessageBox.Show("버전 포멧이 맞지 않습니다! this.Version");
                }
            }
        }

        class ServerInfo : SubBaseInfo
        {
            string ActiveIP { get { return Owner.txt_ActiveIP.Text; } set { Owner.txt_ActiveIP.Text = value; } }
            string[] StandByIPList
            {
                get
                {
                    string[] items = new string[Owner.lst_SubIP.Items.Count];
                    Owner.lst_SubIP.Items.CopyTo(items, 0);
                    return items;
                }
                set
                {
                    Owner.lst_SubIP.Items.Clear();
                    Owner.lst_SubIP.Items.AddRange(value);
                }
            }

            string CafePort { get { return Owner.txtCafeSvrPort.Text; } set { Owner.txtCafeSvrPort.Text = value; } }

            string CafeWebPort { get { return Owner.txtCafeWebSvrPort.Text; } set { Owner.txtCafeWebSvrPort.Text = value; } }

            bool UseUcaSSL  { get { return Owner.chkUseUcaSSL.Checked; }       set { Owner.chkUseUcaSSL.Checked = value; } }
            bool UseFileSSL { get { return Owner.chkUseFileSSL.Checked; }      set { Owner.chkUseFileSSL.Checked = value; } }
            
            public ServerInfo(frmSiteSetting owner) : base(owner)
            {
                Owner.btnCafeSvrDefaultPort.Text    = "기본 포트: " + Localizer.GetString(StringID.SInfo_DefPortCafe);
                Owner.btnCafeWebSvrDefaultPort.Text = "기본 포트: " + Localizer.GetString(StringID.SInfo_DefPortCafeWeb);

                Owner.btnCafeSvrDefaultPort.Click += SetCafeSvrDefaultPort;
                Owner.btnCafeWebSvrDefaultPort.Click += SetCafeWebSvrDefaultPort;

                Owner.txt_ActiveIP.TextChanged +=new EventHandler(txt_ActiveIP_TextChanged);
                Owner.btn_subIP_Delete.Click +=new EventHandler(btn_subIP_Delete_Click);                
                Owner.btn_SubIP_Add.Click += new EventHandler(btn_SubIP_Add_Click);


                DataBind();
            }

            void SetCafeSvrDefaultPort(object sender, EventArgs e)
            {
                CafePort = Localizer.GetString(StringID.SInfo_DefPortCafe);
            }

            void SetCafeWebSvrDefaultPort(object sender, EventArgs e)
            {
                CafeWebPort = Localizer.GetString(StringID.SInfo_DefPortCafeWeb);
            }

            protected internal override void DataBind()
            {
                ActiveIP = SiteInfo.Server.ActiveIp.ToString();
                StandByIPList = SiteInfo.Server.StandByIPList;

                CafePort = SiteInfo.Server.CafePort.ToString();
                CafeWebPort = SiteInfo.Server.CafeWebPort.ToString();

                UseUcaSSL = SiteInfo.Server.UseUcaSSL;
                UseFileSSL = SiteInfo.Server.UseFileSSL;
            }

            protected internal override void Load()
            {
                DataBind();
            }

            protected internal override void Save()
            {
                SiteInfo.Server.ActiveIp = ActiveIP;
                SiteInfo.Server.StandByIPList = StandByIPList;
                SiteInfo.Server.SetCafe(ActiveIP, CafePort);
                SiteInfo.Server.SetCafeWeb(ActiveIP, CafeWebPort);

                SiteInfo.Server.UseUcaSSL = Owner.chkUseUcaSSL.Checked;
                SiteInfo.Server.UseFileSSL = Owner.chkUseFileSSL.Checked;
            }

            //----------Sub IP ----------//
            private void txt_ActiveIP_TextChanged(object sender, EventArgs e)
            {
                string strIP = Owner.txt_ActiveIP.Text;
                Owner.txtCafeSvrIP.Text = strIP;
                Owner.txtCafeWebSvrIP.Text = strIP;
            }

            private void btn_subIP_Delete_Click(object sender, EventArgs e)
            {
                if(Owner.lst_SubIP.SelectedItem == null)
                    return;

                Owner.lst_SubIP.Items.Remove(Owner.lst_SubIP.SelectedItem);
            }

            private void btn_SubIP_Add_Click(object sender, EventArgs e)
            {
                string strIP = Owner.txt_SubIP_Add.Text;
                if(string.IsNullOrEmpty(strIP))
                    return;

                Owner.lst_SubIP.Items.Add(strIP);
                Owner.txt_SubIP_Add.Text = string.Empty;
            }
        }
        #endregion

        #region Designer Code 입니다.

        private System.ComponentModel.IContainer components = null;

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
            this.tabBase = new System.Windows.Forms.TabControl();
            this.tpProgram = new System.Windows.Forms.TabPage();
            this.txtUpdateTime = new System.Windows.Forms.TextBox();
            this.lblUpdateTime = new System.Windows.Forms.Label();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.txtCaption = new System.Windows.Forms.TextBox();
            this.lblCaption = new System.Windows.Forms.Label();
            this.txtSiteCode = new System.Windows.Forms.TextBox();
            this.lblSiteCode = new System.Windows.Forms.Label();
            this.tpServer = new System.Windows.Forms.TabPage();
            this.btn_subIP_Delete = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txt_SubIP_Add = new System.Windows.Forms.TextBox();
            this.btn_SubIP_Add = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txt_ActiveIP = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lst_SubIP = new System.Windows.Forms.ListBox();
            this.chkUseFileSSL = new System.Windows.Forms.CheckBox();
            this.chkUseUcaSSL = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnCafeWebSvrDefaultPort = new System.Windows.Forms.Button();
            this.btnCafeSvrDefaultPort = new System.Windows.Forms.Button();
            this.txtCafeWebSvrPort = new System.Windows.Forms.TextBox();
            this.txtCafeSvrPort = new System.Windows.Forms.TextBox();
            this.txtCafeWebSvrIP = new System.Windows.Forms.TextBox();
            this.lblCafeWebSvr = new System.Windows.Forms.Label();
            this.txtCafeSvrIP = new System.Windows.Forms.TextBox();
            this.lblCafeSvr = new System.Windows.Forms.Label();
            this.tpLog = new System.Windows.Forms.TabPage();
            this.chkWriteNetLog = new System.Windows.Forms.CheckBox();
            this.chkWriteDebugLog = new System.Windows.Forms.CheckBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.gb_ReConnection = new System.Windows.Forms.GroupBox();
            this.numDNConnRetryInterval = new System.Windows.Forms.NumericUpDown();
            this.numDNConnRetryMaxCnt = new System.Windows.Forms.NumericUpDown();
            this.btnDefaultConnRetryInterval = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDefaultConnRetryCnt = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtEncoding = new System.Windows.Forms.TextBox();
            this.lblEncoding = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnDefault = new System.Windows.Forms.Button();
            this.tabBase.SuspendLayout();
            this.tpProgram.SuspendLayout();
            this.tpServer.SuspendLayout();
            this.tpLog.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gb_ReConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDNConnRetryInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDNConnRetryMaxCnt)).BeginInit();
            this.SuspendLayout();
            // 
            // tabBase
            // 
            this.tabBase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabBase.Controls.Add(this.tpProgram);
            this.tabBase.Controls.Add(this.tpServer);
            this.tabBase.Controls.Add(this.tpLog);
            this.tabBase.Controls.Add(this.tabPage1);
            this.tabBase.Location = new System.Drawing.Point(12, 12);
            this.tabBase.Name = "tabBase";
            this.tabBase.SelectedIndex = 0;
            this.tabBase.Size = new System.Drawing.Size(470, 314);
            this.tabBase.TabIndex = 0;
            // 
            // tpProgram
            // 
            this.tpProgram.BackColor = System.Drawing.SystemColors.Control;
            this.tpProgram.Controls.Add(this.txtUpdateTime);
            this.tpProgram.Controls.Add(this.lblUpdateTime);
            this.tpProgram.Controls.Add(this.txtVersion);
            this.tpProgram.Controls.Add(this.lblVersion);
            this.tpProgram.Controls.Add(this.txtCaption);
            this.tpProgram.Controls.Add(this.lblCaption);
            this.tpProgram.Controls.Add(this.txtSiteCode);
            this.tpProgram.Controls.Add(this.lblSiteCode);
            this.tpProgram.Location = new System.Drawing.Point(4, 22);
            this.tpProgram.Name = "tpProgram";
            this.tpProgram.Padding = new System.Windows.Forms.Padding(3);
            this.tpProgram.Size = new System.Drawing.Size(462, 288);
            this.tpProgram.TabIndex = 0;
            this.tpProgram.Text = "프로그램 정보";
            // 
            // txtUpdateTime
            // 
            this.txtUpdateTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUpdateTime.Enabled = false;
            this.txtUpdateTime.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUpdateTime.Location = new System.Drawing.Point(112, 96);
            this.txtUpdateTime.MaxLength = 100;
            this.txtUpdateTime.Name = "txtUpdateTime";
            this.txtUpdateTime.Size = new System.Drawing.Size(180, 22);
            this.txtUpdateTime.TabIndex = 7;
            // 
            // lblUpdateTime
            // 
            this.lblUpdateTime.Location = new System.Drawing.Point(6, 96);
            this.lblUpdateTime.Name = "lblUpdateTime";
            this.lblUpdateTime.Size = new System.Drawing.Size(100, 21);
            this.lblUpdateTime.TabIndex = 6;
            this.lblUpdateTime.Text = "업데이트 시간:";
            this.lblUpdateTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtVersion
            // 
            this.txtVersion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtVersion.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVersion.Location = new System.Drawing.Point(112, 69);
            this.txtVersion.MaxLength = 100;
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(150, 22);
            this.txtVersion.TabIndex = 5;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(6, 69);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(100, 21);
            this.lblVersion.TabIndex = 4;
            this.lblVersion.Text = "프로그램 버전:";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCaption
            // 
            this.txtCaption.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCaption.Location = new System.Drawing.Point(112, 42);
            this.txtCaption.MaxLength = 100;
            this.txtCaption.Name = "txtCaption";
            this.txtCaption.Size = new System.Drawing.Size(300, 21);
            this.txtCaption.TabIndex = 3;
            // 
            // lblCaption
            // 
            this.lblCaption.Location = new System.Drawing.Point(6, 42);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(100, 21);
            this.lblCaption.TabIndex = 2;
            this.lblCaption.Text = "프로그램 제목:";
            this.lblCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSiteCode
            // 
            this.txtSiteCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSiteCode.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSiteCode.Location = new System.Drawing.Point(112, 15);
            this.txtSiteCode.MaxLength = 100;
            this.txtSiteCode.Name = "txtSiteCode";
            this.txtSiteCode.Size = new System.Drawing.Size(300, 22);
            this.txtSiteCode.TabIndex = 1;
            // 
            // lblSiteCode
            // 
            this.lblSiteCode.Location = new System.Drawing.Point(6, 15);
            this.lblSiteCode.Name = "lblSiteCode";
            this.lblSiteCode.Size = new System.Drawing.Size(100, 21);
            this.lblSiteCode.TabIndex = 0;
            this.lblSiteCode.Text = "회사코드:";
            this.lblSiteCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tpServer
            // 
            this.tpServer.BackColor = System.Drawing.SystemColors.Control;
            this.tpServer.Controls.Add(this.btn_subIP_Delete);
            this.tpServer.Controls.Add(this.panel1);
            this.tpServer.Controls.Add(this.txt_SubIP_Add);
            this.tpServer.Controls.Add(this.btn_SubIP_Add);
            this.tpServer.Controls.Add(this.label6);
            this.tpServer.Controls.Add(this.txt_ActiveIP);
            this.tpServer.Controls.Add(this.label4);
            this.tpServer.Controls.Add(this.lst_SubIP);
            this.tpServer.Controls.Add(this.chkUseFileSSL);
            this.tpServer.Controls.Add(this.chkUseUcaSSL);
            this.tpServer.Controls.Add(this.label5);
            this.tpServer.Controls.Add(this.btnCafeWebSvrDefaultPort);
            this.tpServer.Controls.Add(this.btnCafeSvrDefaultPort);
            this.tpServer.Controls.Add(this.txtCafeWebSvrPort);
            this.tpServer.Controls.Add(this.txtCafeSvrPort);
            this.tpServer.Controls.Add(this.txtCafeWebSvrIP);
            this.tpServer.Controls.Add(this.lblCafeWebSvr);
            this.tpServer.Controls.Add(this.txtCafeSvrIP);
            this.tpServer.Controls.Add(this.lblCafeSvr);
            this.tpServer.Location = new System.Drawing.Point(4, 22);
            this.tpServer.Name = "tpServer";
            this.tpServer.Padding = new System.Windows.Forms.Padding(3);
            this.tpServer.Size = new System.Drawing.Size(462, 288);
            this.tpServer.TabIndex = 1;
            this.tpServer.Text = "서버 정보";
            // 
            // btn_subIP_Delete
            // 
            this.btn_subIP_Delete.BackColor = System.Drawing.SystemColors.Control;
            this.btn_subIP_Delete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btn_subIP_Delete.Location = new System.Drawing.Point(299, 33);
            this.btn_subIP_Delete.Name = "btn_subIP_Delete";
            this.btn_subIP_Delete.Size = new System.Drawing.Size(104, 21);
            this.btn_subIP_Delete.TabIndex = 19;
            this.btn_subIP_Delete.Text = "삭제";
            this.btn_subIP_Delete.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Location = new System.Drawing.Point(7, 120);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(450, 1);
            this.panel1.TabIndex = 18;
            // 
            // txt_SubIP_Add
            // 
            this.txt_SubIP_Add.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_SubIP_Add.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_SubIP_Add.Location = new System.Drawing.Point(84, 91);
            this.txt_SubIP_Add.MaxLength = 100;
            this.txt_SubIP_Add.Name = "txt_SubIP_Add";
            this.txt_SubIP_Add.Size = new System.Drawing.Size(202, 22);
            this.txt_SubIP_Add.TabIndex = 17;
            // 
            // btn_SubIP_Add
            // 
            this.btn_SubIP_Add.BackColor = System.Drawing.SystemColors.Control;
            this.btn_SubIP_Add.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btn_SubIP_Add.Location = new System.Drawing.Point(298, 91);
            this.btn_SubIP_Add.Name = "btn_SubIP_Add";
            this.btn_SubIP_Add.Size = new System.Drawing.Size(104, 21);
            this.btn_SubIP_Add.TabIndex = 16;
            this.btn_SubIP_Add.Text = "서버 IP 추가";
            this.btn_SubIP_Add.UseVisualStyleBackColor = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 35);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(76, 12);
            this.label6.TabIndex = 15;
            this.label6.Text = "보조 서버 IP ";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_ActiveIP
            // 
            this.txt_ActiveIP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_ActiveIP.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_ActiveIP.Location = new System.Drawing.Point(84, 6);
            this.txt_ActiveIP.MaxLength = 100;
            this.txt_ActiveIP.Name = "txt_ActiveIP";
            this.txt_ActiveIP.Size = new System.Drawing.Size(202, 22);
            this.txt_ActiveIP.TabIndex = 14;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "주 서버 IP";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lst_SubIP
            // 
            this.lst_SubIP.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold);
            this.lst_SubIP.FormattingEnabled = true;
            this.lst_SubIP.ItemHeight = 14;
            this.lst_SubIP.Location = new System.Drawing.Point(84, 33);
            this.lst_SubIP.Name = "lst_SubIP";
            this.lst_SubIP.Size = new System.Drawing.Size(202, 46);
            this.lst_SubIP.TabIndex = 12;
            // 
            // chkUseFileSSL
            // 
            this.chkUseFileSSL.Location = new System.Drawing.Point(8, 210);
            this.chkUseFileSSL.Name = "chkUseFileSSL";
            this.chkUseFileSSL.Size = new System.Drawing.Size(157, 21);
            this.chkUseFileSSL.TabIndex = 11;
            this.chkUseFileSSL.Text = "FILE 서버 SSL 사용";
            this.chkUseFileSSL.UseVisualStyleBackColor = false;
            // 
            // chkUseUcaSSL
            // 
            this.chkUseUcaSSL.Location = new System.Drawing.Point(8, 183);
            this.chkUseUcaSSL.Name = "chkUseUcaSSL";
            this.chkUseUcaSSL.Size = new System.Drawing.Size(157, 21);
            this.chkUseUcaSSL.TabIndex = 10;
            this.chkUseUcaSSL.Text = "UCA 서버 SSL 사용";
            this.chkUseUcaSSL.UseVisualStyleBackColor = false;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(6, 234);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(424, 27);
            this.label5.TabIndex = 8;
            this.label5.Text = "파일서버와 대화서버는 카페서버에서 대상서버 정보를 넘겨줍니다.";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCafeWebSvrDefaultPort
            // 
            this.btnCafeWebSvrDefaultPort.BackColor = System.Drawing.SystemColors.Control;
            this.btnCafeWebSvrDefaultPort.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCafeWebSvrDefaultPort.Location = new System.Drawing.Point(298, 156);
            this.btnCafeWebSvrDefaultPort.Name = "btnCafeWebSvrDefaultPort";
            this.btnCafeWebSvrDefaultPort.Size = new System.Drawing.Size(104, 21);
            this.btnCafeWebSvrDefaultPort.TabIndex = 7;
            this.btnCafeWebSvrDefaultPort.Text = "기본 포트: 80";
            this.btnCafeWebSvrDefaultPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCafeWebSvrDefaultPort.UseVisualStyleBackColor = false;
            // 
            // btnCafeSvrDefaultPort
            // 
            this.btnCafeSvrDefaultPort.BackColor = System.Drawing.SystemColors.Control;
            this.btnCafeSvrDefaultPort.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCafeSvrDefaultPort.Location = new System.Drawing.Point(298, 129);
            this.btnCafeSvrDefaultPort.Name = "btnCafeSvrDefaultPort";
            this.btnCafeSvrDefaultPort.Size = new System.Drawing.Size(104, 21);
            this.btnCafeSvrDefaultPort.TabIndex = 3;
            this.btnCafeSvrDefaultPort.Text = "기본 포트: 7678";
            this.btnCafeSvrDefaultPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCafeSvrDefaultPort.UseVisualStyleBackColor = false;
            // 
            // txtCafeWebSvrPort
            // 
            this.txtCafeWebSvrPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCafeWebSvrPort.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCafeWebSvrPort.Location = new System.Drawing.Point(220, 156);
            this.txtCafeWebSvrPort.MaxLength = 100;
            this.txtCafeWebSvrPort.Name = "txtCafeWebSvrPort";
            this.txtCafeWebSvrPort.Size = new System.Drawing.Size(66, 22);
            this.txtCafeWebSvrPort.TabIndex = 6;
            this.txtCafeWebSvrPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtCafeSvrPort
            // 
            this.txtCafeSvrPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCafeSvrPort.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCafeSvrPort.Location = new System.Drawing.Point(220, 129);
            this.txtCafeSvrPort.MaxLength = 100;
            this.txtCafeSvrPort.Name = "txtCafeSvrPort";
            this.txtCafeSvrPort.Size = new System.Drawing.Size(66, 22);
            this.txtCafeSvrPort.TabIndex = 2;
            this.txtCafeSvrPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtCafeWebSvrIP
            // 
            this.txtCafeWebSvrIP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCafeWebSvrIP.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCafeWebSvrIP.Location = new System.Drawing.Point(84, 156);
            this.txtCafeWebSvrIP.MaxLength = 25;
            this.txtCafeWebSvrIP.Name = "txtCafeWebSvrIP";
            this.txtCafeWebSvrIP.ReadOnly = true;
            this.txtCafeWebSvrIP.Size = new System.Drawing.Size(134, 22);
            this.txtCafeWebSvrIP.TabIndex = 5;
            // 
            // lblCafeWebSvr
            // 
            this.lblCafeWebSvr.Location = new System.Drawing.Point(7, 156);
            this.lblCafeWebSvr.Name = "lblCafeWebSvr";
            this.lblCafeWebSvr.Size = new System.Drawing.Size(100, 21);
            this.lblCafeWebSvr.TabIndex = 4;
            this.lblCafeWebSvr.Text = "카페 웹 서버:";
            this.lblCafeWebSvr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCafeSvrIP
            // 
            this.txtCafeSvrIP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCafeSvrIP.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCafeSvrIP.Location = new System.Drawing.Point(84, 129);
            this.txtCafeSvrIP.MaxLength = 25;
            this.txtCafeSvrIP.Name = "txtCafeSvrIP";
            this.txtCafeSvrIP.ReadOnly = true;
            this.txtCafeSvrIP.Size = new System.Drawing.Size(134, 22);
            this.txtCafeSvrIP.TabIndex = 1;
            // 
            // lblCafeSvr
            // 
            this.lblCafeSvr.Location = new System.Drawing.Point(7, 129);
            this.lblCafeSvr.Name = "lblCafeSvr";
            this.lblCafeSvr.Size = new System.Drawing.Size(100, 21);
            this.lblCafeSvr.TabIndex = 0;
            this.lblCafeSvr.Text = "카페 서버:";
            this.lblCafeSvr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tpLog
            // 
            this.tpLog.BackColor = System.Drawing.SystemColors.Control;
            this.tpLog.Controls.Add(this.chkWriteNetLog);
            this.tpLog.Controls.Add(this.chkWriteDebugLog);
            this.tpLog.Location = new System.Drawing.Point(4, 22);
            this.tpLog.Name = "tpLog";
            this.tpLog.Padding = new System.Windows.Forms.Padding(3);
            this.tpLog.Size = new System.Drawing.Size(462, 288);
            this.tpLog.TabIndex = 3;
            this.tpLog.Text = "로그";
            // 
            // chkWriteNetLog
            // 
            this.chkWriteNetLog.Location = new System.Drawing.Point(6, 34);
            this.chkWriteNetLog.Name = "chkWriteNetLog";
            this.chkWriteNetLog.Size = new System.Drawing.Size(350, 21);
            this.chkWriteNetLog.TabIndex = 1;
            this.chkWriteNetLog.Text = "Net 로그기록 ( 데이터량이 많은경우 오류발생 가능!)";
            this.chkWriteNetLog.UseVisualStyleBackColor = false;
            // 
            // chkWriteDebugLog
            // 
            this.chkWriteDebugLog.Location = new System.Drawing.Point(6, 7);
            this.chkWriteDebugLog.Name = "chkWriteDebugLog";
            this.chkWriteDebugLog.Size = new System.Drawing.Size(118, 21);
            this.chkWriteDebugLog.TabIndex = 0;
            this.chkWriteDebugLog.Text = "Debug 로그기록";
            this.chkWriteDebugLog.UseVisualStyleBackColor = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.checkBox1);
            this.tabPage1.Controls.Add(this.gb_ReConnection);
            this.tabPage1.Controls.Add(this.txtEncoding);
            this.tabPage1.Controls.Add(this.lblEncoding);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(462, 288);
            this.tabPage1.TabIndex = 4;
            this.tabPage1.Text = "코어";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 21);
            this.label3.TabIndex = 12;
            this.label3.Text = "기본폰트:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(15, 75);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(157, 21);
            this.checkBox1.TabIndex = 11;
            this.checkBox1.Text = "로그인 시 업데이트 확인";
            this.checkBox1.UseVisualStyleBackColor = false;
            // 
            // gb_ReConnection
            // 
            this.gb_ReConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_ReConnection.Controls.Add(this.numDNConnRetryInterval);
            this.gb_ReConnection.Controls.Add(this.numDNConnRetryMaxCnt);
            this.gb_ReConnection.Controls.Add(this.btnDefaultConnRetryInterval);
            this.gb_ReConnection.Controls.Add(this.label2);
            this.gb_ReConnection.Controls.Add(this.btnDefaultConnRetryCnt);
            this.gb_ReConnection.Controls.Add(this.label1);
            this.gb_ReConnection.Location = new System.Drawing.Point(8, 205);
            this.gb_ReConnection.Name = "gb_ReConnection";
            this.gb_ReConnection.Size = new System.Drawing.Size(448, 77);
            this.gb_ReConnection.TabIndex = 2;
            this.gb_ReConnection.TabStop = false;
            this.gb_ReConnection.Text = "자동 재 연결 설정";
            // 
            // numDNConnRetryInterval
            // 
            this.numDNConnRetryInterval.Location = new System.Drawing.Point(143, 46);
            this.numDNConnRetryInterval.Name = "numDNConnRetryInterval";
            this.numDNConnRetryInterval.Size = new System.Drawing.Size(87, 21);
            this.numDNConnRetryInterval.TabIndex = 11;
            // 
            // numDNConnRetryMaxCnt
            // 
            this.numDNConnRetryMaxCnt.Location = new System.Drawing.Point(143, 18);
            this.numDNConnRetryMaxCnt.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numDNConnRetryMaxCnt.Name = "numDNConnRetryMaxCnt";
            this.numDNConnRetryMaxCnt.Size = new System.Drawing.Size(87, 21);
            this.numDNConnRetryMaxCnt.TabIndex = 10;
            // 
            // btnDefaultConnRetryInterval
            // 
            this.btnDefaultConnRetryInterval.BackColor = System.Drawing.SystemColors.Control;
            this.btnDefaultConnRetryInterval.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDefaultConnRetryInterval.Location = new System.Drawing.Point(245, 45);
            this.btnDefaultConnRetryInterval.Name = "btnDefaultConnRetryInterval";
            this.btnDefaultConnRetryInterval.Size = new System.Drawing.Size(91, 21);
            this.btnDefaultConnRetryInterval.TabIndex = 9;
            this.btnDefaultConnRetryInterval.Text = "기본 15초";
            this.btnDefaultConnRetryInterval.UseVisualStyleBackColor = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "재접속 요청 간격 (초):";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnDefaultConnRetryCnt
            // 
            this.btnDefaultConnRetryCnt.BackColor = System.Drawing.SystemColors.Control;
            this.btnDefaultConnRetryCnt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDefaultConnRetryCnt.Location = new System.Drawing.Point(245, 17);
            this.btnDefaultConnRetryCnt.Name = "btnDefaultConnRetryCnt";
            this.btnDefaultConnRetryCnt.Size = new System.Drawing.Size(91, 21);
            this.btnDefaultConnRetryCnt.TabIndex = 6;
            this.btnDefaultConnRetryCnt.Text = "기본 3회";
            this.btnDefaultConnRetryCnt.UseVisualStyleBackColor = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "재 접속 요청 횟수:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtEncoding
            // 
            this.txtEncoding.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEncoding.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEncoding.Location = new System.Drawing.Point(72, 15);
            this.txtEncoding.MaxLength = 100;
            this.txtEncoding.Name = "txtEncoding";
            this.txtEncoding.Size = new System.Drawing.Size(100, 22);
            this.txtEncoding.TabIndex = 1;
            // 
            // lblEncoding
            // 
            this.lblEncoding.Location = new System.Drawing.Point(6, 15);
            this.lblEncoding.Name = "lblEncoding";
            this.lblEncoding.Size = new System.Drawing.Size(60, 21);
            this.lblEncoding.TabIndex = 0;
            this.lblEncoding.Text = "인코딩:";
            this.lblEncoding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(407, 337);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "취소(&C)";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(326, 337);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "확인(&O)";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // btnDefault
            // 
            this.btnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDefault.BackColor = System.Drawing.SystemColors.Control;
            this.btnDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDefault.Location = new System.Drawing.Point(187, 337);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(133, 23);
            this.btnDefault.TabIndex = 3;
            this.btnDefault.Text = "초기 값으로 설정(&D)";
            this.btnDefault.UseVisualStyleBackColor = false;
            // 
            // frmSiteSetting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(494, 372);
            this.Controls.Add(this.tabBase);
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(129)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmSiteSetting";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "사이트 환경설정";
            this.tabBase.ResumeLayout(false);
            this.tpProgram.ResumeLayout(false);
            this.tpProgram.PerformLayout();
            this.tpServer.ResumeLayout(false);
            this.tpServer.PerformLayout();
            this.tpLog.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.gb_ReConnection.ResumeLayout(false);
            this.gb_ReConnection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDNConnRetryInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDNConnRetryMaxCnt)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        TabControl tabBase;
        TabPage tpProgram;
        TabPage tpServer;
        TabPage tpLog;
        TextBox txtUpdateTime;
        Label lblUpdateTime;
        TextBox txtVersion;
        Label lblVersion;
        TextBox txtCaption;
        Label lblCaption;
        TextBox txtSiteCode;
        Label lblSiteCode;
        Button btnCafeWebSvrDefaultPort;
        Button btnCafeSvrDefaultPort;
        TextBox txtCafeWebSvrPort;
        TextBox txtCafeSvrPort;
        TextBox txtCafeWebSvrIP;
        Label lblCafeWebSvr;
        TextBox txtCafeSvrIP;
        Label lblCafeSvr;
        CheckBox chkWriteDebugLog;
        Button btnCancel;
        Button btnOK;
        Button btnDefault;
        TabPage tabPage1;
        TextBox txtEncoding;
        Label lblEncoding;
        GroupBox gb_ReConnection;
        Button btnDefaultConnRetryCnt;
        private Label label1;
        private Button btnDefaultConnRetryInterval;
        private Label label2;
        private NumericUpDown numDNConnRetryInterval;
        private NumericUpDown numDNConnRetryMaxCnt;
        private Label label5;
        private CheckBox chkUseFileSSL;
        private CheckBox chkUseUcaSSL;
        private CheckBox checkBox1;
        private Label label3;
        private CheckBox chkWriteNetLog;
        private ListBox lst_SubIP;
        private TextBox txt_SubIP_Add;
        private Button btn_SubIP_Add;
        private Label label6;
        private TextBox txt_ActiveIP;
        private Label label4;
        private Panel panel1;
        private Button btn_subIP_Delete;
    }
}
