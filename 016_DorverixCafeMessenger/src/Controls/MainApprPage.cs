/*
 * Shows two waiting counts, approval waiting and public viewing waiting, in link labels, plus a
 * portal link, and reports their total to whoever subscribes to CountChanged. Login and the
 * approval refresh button call GetApprCountList, which builds a URL from a localized site-string
 * template with {empNo} filled in and sends a GET through a single HttpApiService.
 * ApprCountListReqCallback parses the JSON into apprWait and publicWait and sums their counts into
 * apprCount. It then raises CountChanged and posts the label text updates to the UI thread with
 * BeginInvoke. Clicking a row fills the item-link template with the login id, employee number and
 * that row's sso, and opens it in the browser.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Biz;
using Dorverix.CafeMessenger.SiteService.Appr;

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// Main-page implementation whose descriptive properties all read from and write to the
    /// MainPageInfo passed in, so the page and its info object share state.
    /// </summary>
    internal class MainApprPage : UserControl, IMainPage
    {
        /// <summary>
        /// Factory used where a page is built from its info; equivalent to calling the constructor.
        /// </summary>
        public static MainApprPage FromMainPageInfo(MainPageInfo info)
        {
            return new MainApprPage(info);
        }

        #region Field

        /// <summary>
        /// Receives apprCount + portalCount whenever the counts are re-parsed; stays null when
        /// nobody subscribes.
        /// </summary>
        public Action<int> CountChanged;

        /// <summary>
        /// Created once in the constructor and reused for every count request.
        /// </summary>
        private HttpApiService _apprHttpApi;

        /// <summary>
        /// Last APPRWAIT entry parsed; null until the first successful response, and the click
        /// handlers do nothing while it is null.
        /// </summary>
        private ApprCountData apprWait;
        private ApprCountData publicWait;
        #endregion

        #region Property

        private MainPageInfo PageInfo { get; set; }

        /// <summary>
        /// The setter ignores the value, so the name always comes from PageInfo.
        /// </summary>
        public string Name
        {
            get { return PageInfo.Name; }
            set { /* readonly */ }
        }

        public string Caption
        {
            get { return PageInfo.Caption; }
            private set { PageInfo.Caption = value; }
        }

        public string Hint
        {
            get
            {
                return PageInfo.Hint;
            }
            private set
            {
                PageInfo.Hint = value;
            }
        }

        public string Icon
        {
            get
            {
                return PageInfo.Icon;
            }
            private set
            {
                PageInfo.Icon = value;
            }
        }

        public string IconSilver
        {
            get
            {
                return PageInfo.IconSilver;
            }
            private set
            {
                PageInfo.IconSilver = value;
            }
        }

        public string IconPath
        {
            get
            {
                return PageInfo.IconPath;
            }
            private set
            {
                PageInfo.IconPath = value;
            }
        }

        /// <summary>
        /// True whenever PageInfo carries a non-empty IconPath.
        /// </summary>
        public bool IsIconLocal
        {
            get { return !string.IsNullOrEmpty(IconPath); }
        }

        public string DataSource
        {
            get { return string.Empty; }
        }

        public string DataSourceType
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Always false, because DataSource always returns an empty string.
        /// </summary>
        public bool HasDataSource
        {
            get { return !string.IsNullOrEmpty(DataSource); }
        }

        public string PageType
        {
            get { return PageInfo.PageType; }
        }

        public bool ShowToolTip
        {
            get
            {
                return PageInfo.ShowToolTip;
            }
            private set
            {
                PageInfo.ShowToolTip = value;
            }
        }

        public bool ShowCaption
        {
            get
            {
                return PageInfo.ShowCaption;
            }
            private set
            {
                PageInfo.ShowCaption = value;
            }
        }
        #endregion



        /// <summary>
        /// Sum of the APPRWAIT and PUBLICWAIT counts from the last parsed response; portalCount
        /// starts at 0 and is added to it in OnCountChanged.
        /// </summary>
        private int apprCount = 0;
        private int portalCount = 0;

        private int potalDepth1X = 24;
        private int potalDepth2X = 40;
        private int potalPaddingY = 5;

        /// <summary>
        /// PageInfo is set before InitializeComponent so the forwarding properties have a backing
        /// object. Each row's caption label and count label share one click handler, so either
        /// opens the same link.
        /// </summary>
        public MainApprPage(MainPageInfo pageInfo)
        {
            PageInfo = pageInfo;

            InitializeComponent();

            _apprHttpApi = new HttpApiService();

            this.SuspendLayout();

            this.ResumeLayout();

            btnApprRefresh.Click += ApprRefresh_Click;
            btnPortalRefresh.Click += PortalRefresh_Click;

            lblApprWait.LinkClicked += ApprWait_LinkClicked;
            lblApprWaitCnt.LinkClicked += ApprWait_LinkClicked;

            lblPublicWait.LinkClicked += PublicWait_LinkClicked;
            lblPublicWaitCnt.LinkClicked += PublicWait_LinkClicked;

            

            lnkLblPotal.LinkClicked += Potal_LinkClicked;

        }

        private void ApprRefresh_Click(object sender, EventArgs e)
        {
            GetApprCountList();
        }
        /// <summary>
        /// Uses the sso from the last parsed PUBLICWAIT entry. A failed refresh leaves the old
        /// entry in place, so the link still opens.
        /// </summary>
        private void PublicWait_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (publicWait == null)
                return;

            string url = Localizer.Active.GetSiteString("Appr_ItemLink");

            url = url.Replace("{userId}", MyInfo.Instance.LoginId);
            url = url.Replace("{empNo}", MyInfo.Instance.EmpNo);
            // string.Replace with a null replacement removes the token, so a missing sso drops
            // {sso} from the URL instead of throwing.
            url = url.Replace("{sso}", publicWait.sso);

            Manager.BaseActionHandler.CallOpenBrowser("MainApprPage", url, null);
        }
        private void ApprWait_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (apprWait == null)
                return;

            string url = Localizer.Active.GetSiteString("Appr_ItemLink");

            url = url.Replace("{userId}", MyInfo.Instance.LoginId);
            url = url.Replace("{empNo}", MyInfo.Instance.EmpNo);
            url = url.Replace("{sso}", apprWait.sso);

            Manager.BaseActionHandler.CallOpenBrowser("MainApprPage", url, null);
        }
        /// <summary>
        /// 전자결재 건수 조회
        /// </summary>
        private void GetApprCountList()
        {
            string requestUri = Localizer.Active.GetSiteString("Appr_GetCountList");
            requestUri = requestUri.Replace("{empNo}", MyInfo.Instance.EmpNo);
            // The GET carries an empty body, and the response goes to ApprCountListReqCallback.
            _apprHttpApi.HttpApiRequest(HttpRequestMethodType.Get, requestUri, string.Empty, ApprCountListReqCallback);
        }
        private void ApprCountListReqCallback(bool success, Exception ex, string result)
        {
            try
            {
                if (!success)
                {
                    // On failure both labels go back to the "00 건" placeholder, but apprWait and
                    // publicWait keep their previous values.
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        lblApprWaitCnt.Text = "00 건";
                        lblPublicWaitCnt.Text = "00 건";
                    }));

                    LogUtil.WARN("[MainApprPage.ApprCountListReqCallback] Requst Fail!!");
                    return;
                }

                JObject jsonResult = (JObject)JsonConvert.DeserializeObject(result);

                // Expects a userCounts array whose first element holds a userCount object. A
                // missing key makes the indexing throw, which lands in the catch below and leaves
                // the labels unchanged.
                JToken resultBody = jsonResult["userCounts"][0]["userCount"];

                // apprWait is assigned before PUBLICWAIT is read, so if the second read throws,
                // apprWait already holds the new value.
                apprWait = JsonConvert.DeserializeObject<ApprCountData>(resultBody["APPRWAIT"].ToString());
                publicWait = JsonConvert.DeserializeObject<ApprCountData>(resultBody["PUBLICWAIT"].ToString());

                // Counts arrive as strings. For example, "3" and "2" give apprCount 5; a
                // non-numeric count throws and is logged.
                apprCount = int.Parse(apprWait.count) + int.Parse(publicWait.count);

                // Raised before the label update is posted, on the thread that invoked this
                // callback, so subscribers are not marshaled to the UI thread.
                OnCountChanged();

                // BeginInvoke queues the text change onto the control's UI thread. If the
                // control's handle does not exist yet it throws, and the exception is logged by
                // the catch.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    lblApprWaitCnt.Text = apprWait.count + " 건";
                    lblPublicWaitCnt.Text = publicWait.count + " 건";
                }));
            }
            catch (Exception exc)
            {
                LogUtil.ERROR("[MainApprPage.ApprCountListReqCallback] {0}", exc);
            }

        }

        /// <summary>
        /// Opens the portal URL from the site strings as is, with no placeholder substitution.
        /// </summary>
        private void Potal_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = Localizer.Active.GetSiteString("Portal_Main_Url");

            Manager.BaseActionHandler.CallOpenBrowser("MainApprPage", url, null);
        }
        private void PortalRefresh_Click(object sender, EventArgs e)
        {
            GetPortalCountList();
        }
        private void GetPortalCountList()
        {
        }
        private void PortalCountListReqCallback(bool success, Exception ex, string result)
        {
            JObject jsonResult = (JObject)JsonConvert.DeserializeObject(result);


            PortalCountData admData = JsonConvert.DeserializeObject<PortalCountData>(jsonResult["adm"].ToString());
            PortalCountData rndData = JsonConvert.DeserializeObject<PortalCountData>(jsonResult["rnd"].ToString());
            PortalCountData schData = JsonConvert.DeserializeObject<PortalCountData>(jsonResult["sch"].ToString());

        }
        /// <summary>
        /// With apprCount 5 and portalCount 0, subscribers receive 5.
        /// </summary>
        private void OnCountChanged()
        {
            if (CountChanged != null)
            {
                CountChanged.Invoke(this.apprCount + this.portalCount);
            }
        }

        public void PageLoad()
        {

        }

        /// <summary>
        /// Showing and closing only toggle visibility; the control and its fetched counts stay
        /// alive.
        /// </summary>
        public void PageShow()
        {
            this.Visible = true;
        }

        public void PageClosed()
        {
            this.Visible = false;
        }

        public void PageDispose()
        {
        }

        /// <summary>
        /// Each login issues a fresh count request, so the labels reflect the newly signed-in
        /// employee number.
        /// </summary>
        public void Login(object sender, object e)
        {
            GetApprCountList();
            GetPortalCountList();
        }

        public void Logout(object sender, object e)
        {
        }

        public void DataSourceBind(object source)
        {
        }

        public void PageInitialize()
        {
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the components container only when one exists, then lets the base class dispose
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds two stacked blocks. The approval block sits at (5,5), 245x112, with a 31-pixel
        /// header docked Top and a body docked Fill. The portal block below it at (5,122) is
        /// anchored on all four sides, so it stretches when the page resizes. Both refresh buttons
        /// are anchored Top|Right, so they stay at the header's right edge. lnkLblTemp is created
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainApprPage));
            this.pnlPotal = new BackgroundPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lnkLblPotal = new System.Windows.Forms.LinkLabel();
            this.lnkLblTemp = new System.Windows.Forms.LinkLabel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnPortalRefresh = new ImageButton();
            this.lblPotal = new System.Windows.Forms.Label();
            this.pnlAppr = new BackgroundPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblApprWaitCnt = new System.Windows.Forms.LinkLabel();
            this.lblPublicWaitCnt = new System.Windows.Forms.LinkLabel();
            this.lblPublicWait = new System.Windows.Forms.LinkLabel();
            this.lblApprWait = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnApprRefresh = new ImageButton();
            this.lblAppr = new System.Windows.Forms.Label();
            this.pnlPotal.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.pnlAppr.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPotal
            // 
            this.pnlPotal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPotal.Controls.Add(this.panel4);
            this.pnlPotal.Controls.Add(this.panel5);
            this.pnlPotal.Location = new System.Drawing.Point(5, 122);
            this.pnlPotal.Name = "pnlPotal";
            this.pnlPotal.Size = new System.Drawing.Size(245, 180);
            this.pnlPotal.TabIndex = 1;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(94, 185, 144);
            this.panel4.Controls.Add(this.lnkLblPotal);
            this.panel4.Controls.Add(this.lnkLblTemp);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 31);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(245, 149);
            this.panel4.TabIndex = 1;
            // 
            // lnkLblPotal
            // 
            this.lnkLblPotal.ActiveLinkColor = System.Drawing.Color.White;
            this.lnkLblPotal.Dock = System.Windows.Forms.DockStyle.Top;
            this.lnkLblPotal.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkLblPotal.LinkColor = System.Drawing.Color.White;
            this.lnkLblPotal.Location = new System.Drawing.Point(0, 0);
            this.lnkLblPotal.Name = "lnkLblPotal";
            this.lnkLblPotal.Size = new System.Drawing.Size(245, 35);
            this.lnkLblPotal.TabIndex = 6;
            this.lnkLblPotal.TabStop = true;
            this.lnkLblPotal.Text = "시스템 준비중 입니다. (클릭시 포탈로 이동)";
            this.lnkLblPotal.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lnkLblPotal.VisitedLinkColor = System.Drawing.Color.White;
            // 
            // lnkLblTemp
            // 
            this.lnkLblTemp.ActiveLinkColor = System.Drawing.Color.White;
            this.lnkLblTemp.AutoSize = true;
            this.lnkLblTemp.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkLblTemp.LinkColor = System.Drawing.Color.White;
            this.lnkLblTemp.Location = new System.Drawing.Point(25, 52);
            this.lnkLblTemp.Name = "lnkLblTemp";
            this.lnkLblTemp.Size = new System.Drawing.Size(61, 12);
            this.lnkLblTemp.TabIndex = 5;
            this.lnkLblTemp.TabStop = true;
            this.lnkLblTemp.Text = "linkLabel1";
            this.lnkLblTemp.Visible = false;
            this.lnkLblTemp.VisitedLinkColor = System.Drawing.Color.White;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(123, 193, 161);
            this.panel5.Controls.Add(this.btnPortalRefresh);
            this.panel5.Controls.Add(this.lblPotal);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(245, 31);
            this.panel5.TabIndex = 0;
            // 
            // btnPortalRefresh
            // 
            this.btnPortalRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPortalRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnPortalRefresh.CancelUncheck = false;
            this.btnPortalRefresh.Checked = false;
            this.btnPortalRefresh.CheckedBackColor = System.Drawing.Color.Empty;
            this.btnPortalRefresh.FaceDivideCount = 1;
            this.btnPortalRefresh.FaceImage = null;
            this.btnPortalRefresh.FaceImageOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.btnPortalRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnPortalRefresh.Image")));
            this.btnPortalRefresh.IsCheckAble = false;
            this.btnPortalRefresh.Location = new System.Drawing.Point(215, 5);
            this.btnPortalRefresh.Name = "btnPortalRefresh";
            this.btnPortalRefresh.NewImageVisible = false;
            this.btnPortalRefresh.Size = new System.Drawing.Size(21, 21);
            this.btnPortalRefresh.TabIndex = 5;
            this.btnPortalRefresh.TooltipHoldingTime = 2000;
            this.btnPortalRefresh.TooltipText = "새로고침";
            // 
            // lblPotal
            // 
            this.lblPotal.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblPotal.ForeColor = System.Drawing.Color.White;
            this.lblPotal.Image = ((System.Drawing.Image)(resources.GetObject("lblPotal.Image")));
            this.lblPotal.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPotal.Location = new System.Drawing.Point(7, 6);
            this.lblPotal.Name = "lblPotal";
            this.lblPotal.Size = new System.Drawing.Size(133, 19);
            this.lblPotal.TabIndex = 4;
            this.lblPotal.TabStop = true;
            this.lblPotal.Text = "통합정보 (신청현황)";
            this.lblPotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlAppr
            // 
            this.pnlAppr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAppr.Controls.Add(this.panel3);
            this.pnlAppr.Controls.Add(this.panel1);
            this.pnlAppr.Location = new System.Drawing.Point(5, 5);
            this.pnlAppr.Name = "pnlAppr";
            this.pnlAppr.Size = new System.Drawing.Size(245, 112);
            this.pnlAppr.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(140, 190, 207);
            this.panel3.Controls.Add(this.lblApprWaitCnt);
            this.panel3.Controls.Add(this.lblPublicWaitCnt);
            this.panel3.Controls.Add(this.lblPublicWait);
            this.panel3.Controls.Add(this.lblApprWait);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 31);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(245, 81);
            this.panel3.TabIndex = 1;
            // 
            // lblApprWaitCnt
            // 
            this.lblApprWaitCnt.ActiveLinkColor = System.Drawing.Color.Black;
            this.lblApprWaitCnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblApprWaitCnt.BackColor = System.Drawing.Color.Transparent;
            this.lblApprWaitCnt.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblApprWaitCnt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblApprWaitCnt.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblApprWaitCnt.LinkColor = System.Drawing.Color.White;
            this.lblApprWaitCnt.Location = new System.Drawing.Point(172, 16);
            this.lblApprWaitCnt.Name = "lblApprWaitCnt";
            this.lblApprWaitCnt.Size = new System.Drawing.Size(53, 19);
            this.lblApprWaitCnt.TabIndex = 7;
            this.lblApprWaitCnt.TabStop = true;
            this.lblApprWaitCnt.Text = "00 건";
            this.lblApprWaitCnt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblApprWaitCnt.VisitedLinkColor = System.Drawing.Color.White;
            // 
            // lblPublicWaitCnt
            // 
            this.lblPublicWaitCnt.ActiveLinkColor = System.Drawing.Color.Black;
            this.lblPublicWaitCnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPublicWaitCnt.BackColor = System.Drawing.Color.Transparent;
            this.lblPublicWaitCnt.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblPublicWaitCnt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPublicWaitCnt.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblPublicWaitCnt.LinkColor = System.Drawing.Color.White;
            this.lblPublicWaitCnt.Location = new System.Drawing.Point(172, 45);
            this.lblPublicWaitCnt.Name = "lblPublicWaitCnt";
            this.lblPublicWaitCnt.Size = new System.Drawing.Size(53, 19);
            this.lblPublicWaitCnt.TabIndex = 6;
            this.lblPublicWaitCnt.TabStop = true;
            this.lblPublicWaitCnt.Text = "00 건";
            this.lblPublicWaitCnt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPublicWaitCnt.VisitedLinkColor = System.Drawing.Color.White;
            // 
            // lblPublicWait
            // 
            this.lblPublicWait.ActiveLinkColor = System.Drawing.Color.Black;
            this.lblPublicWait.BackColor = System.Drawing.Color.Transparent;
            this.lblPublicWait.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblPublicWait.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPublicWait.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblPublicWait.LinkColor = System.Drawing.Color.White;
            this.lblPublicWait.Location = new System.Drawing.Point(24, 45);
            this.lblPublicWait.Name = "lblPublicWait";
            this.lblPublicWait.Size = new System.Drawing.Size(73, 19);
            this.lblPublicWait.TabIndex = 5;
            this.lblPublicWait.TabStop = true;
            this.lblPublicWait.Text = "공람대기";
            this.lblPublicWait.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPublicWait.VisitedLinkColor = System.Drawing.Color.White;
            // 
            // lblApprWait
            // 
            this.lblApprWait.ActiveLinkColor = System.Drawing.Color.Black;
            this.lblApprWait.BackColor = System.Drawing.Color.Transparent;
            this.lblApprWait.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblApprWait.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblApprWait.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblApprWait.LinkColor = System.Drawing.Color.White;
            this.lblApprWait.Location = new System.Drawing.Point(24, 16);
            this.lblApprWait.Name = "lblApprWait";
            this.lblApprWait.Size = new System.Drawing.Size(73, 19);
            this.lblApprWait.TabIndex = 4;
            this.lblApprWait.TabStop = true;
            this.lblApprWait.Text = "결재대기";
            this.lblApprWait.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblApprWait.VisitedLinkColor = System.Drawing.Color.White;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(171, 203, 214);
            this.panel1.Controls.Add(this.btnApprRefresh);
            this.panel1.Controls.Add(this.lblAppr);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(245, 31);
            this.panel1.TabIndex = 0;
            // 
            // btnApprRefresh
            // 
            this.btnApprRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApprRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnApprRefresh.CancelUncheck = false;
            this.btnApprRefresh.Checked = false;
            this.btnApprRefresh.CheckedBackColor = System.Drawing.Color.Empty;
            this.btnApprRefresh.FaceDivideCount = 1;
            this.btnApprRefresh.FaceImage = null;
            this.btnApprRefresh.FaceImageOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.btnApprRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnApprRefresh.Image")));
            this.btnApprRefresh.IsCheckAble = false;
            this.btnApprRefresh.Location = new System.Drawing.Point(215, 5);
            this.btnApprRefresh.Name = "btnApprRefresh";
            this.btnApprRefresh.NewImageVisible = false;
            this.btnApprRefresh.Size = new System.Drawing.Size(21, 21);
            this.btnApprRefresh.TabIndex = 4;
            this.btnApprRefresh.TooltipHoldingTime = 2000;
            this.btnApprRefresh.TooltipText = "새로고침";
            // 
            // lblAppr
            // 
            this.lblAppr.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblAppr.ForeColor = System.Drawing.SystemColors.InactiveBorder;
            this.lblAppr.Image = ((System.Drawing.Image)(resources.GetObject("lblAppr.Image")));
            this.lblAppr.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAppr.Location = new System.Drawing.Point(7, 6);
            this.lblAppr.Name = "lblAppr";
            this.lblAppr.Size = new System.Drawing.Size(73, 19);
            this.lblAppr.TabIndex = 3;
            this.lblAppr.TabStop = true;
            this.lblAppr.Text = "전자결재";
            this.lblAppr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MainApprPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlPotal);
            this.Controls.Add(this.pnlAppr);
            this.Name = "MainApprPage";
            this.Size = new System.Drawing.Size(255, 307);
            this.pnlPotal.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.pnlAppr.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Child controls created in InitializeComponent; the constructor wires their click events
        /// after it runs.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private BackgroundPanel pnlAppr;
        private System.Windows.Forms.Panel panel3;
        private BackgroundPanel pnlPotal;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label lblAppr;
        private System.Windows.Forms.Label lblPotal;
        private ImageButton btnApprRefresh;
        private ImageButton btnPortalRefresh;
        private System.Windows.Forms.LinkLabel lblPublicWaitCnt;
        private System.Windows.Forms.LinkLabel lblPublicWait;
        private System.Windows.Forms.LinkLabel lblApprWait;
        private System.Windows.Forms.LinkLabel lblApprWaitCnt;
        private System.Windows.Forms.LinkLabel lnkLblTemp;
        private System.Windows.Forms.LinkLabel lnkLblPotal;
    }

}
