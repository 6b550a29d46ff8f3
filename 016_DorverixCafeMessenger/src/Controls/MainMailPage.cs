using System;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Biz;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.SiteService;
using Newtonsoft.Json;

namespace Dorverix.CafeMessenger.Controls
{
    /// <summary>
    /// Start-page mail tab: lists the user's mails from the site's mail API (site string
    /// "Mail_GetList", JSON shaped as <see cref="MailData"/>), reports their count to the tab button,
    /// and opens a mail ("Mail_ItemLink") or the mailbox ("Mail_Main_Url") in the browser.
    /// </summary>
    internal class MainMailPage : UserControl, IMainPage
    {
        public static MainMailPage FromMainPageInfo(MainPageInfo info)
        {
            return new MainMailPage(info);
        }

        #region Field

        /// <summary>
        /// This is a public delegate field, not an event, as on the approval page. It receives the
        /// number of mails the server reports.
        /// </summary>
        public Action<int> CountChanged;

        private HttpApiService _mailHttpApi;

        #endregion

        #region Property

        private MainPageInfo PageInfo { get; set; }

        public new string Name
        {
            get { return PageInfo.Name; }
            // The assigned value is ignored, so Name always comes from PageInfo.
            set { /* readonly */ }
        }

        public string Caption { get { return PageInfo.Caption; } }

        public string Hint { get { return PageInfo.Hint; } }

        public string Icon { get { return PageInfo.Icon; } }

        public string IconSilver { get { return PageInfo.IconSilver; } }

        public string IconPath { get { return PageInfo.IconPath; } }

        public bool IsIconLocal { get { return !string.IsNullOrEmpty(IconPath); } }

        public string DataSource { get { return string.Empty; } }

        public string DataSourceType { get { return string.Empty; } }

        public bool HasDataSource { get { return !string.IsNullOrEmpty(DataSource); } }

        public string PageType { get { return PageInfo.PageType; } }

        public bool ShowToolTip { get { return PageInfo.ShowToolTip; } }

        public bool ShowCaption { get { return PageInfo.ShowCaption; } }

        #endregion

        public MainMailPage(MainPageInfo pageInfo)
        {
            PageInfo = pageInfo;

            InitializeComponent();

            _mailHttpApi = new HttpApiService();

            btnRefresh.Click += (sender, e) => GetMailList();
            lnkMailBox.LinkClicked += MailBox_LinkClicked;
            lstMail.DoubleClick += MailList_DoubleClick;
        }

        private static string ReplaceUser(string url)
        {
            url = url.Replace("{userId}", MyInfo.Instance.LoginId);
            url = url.Replace("{empNo}", MyInfo.Instance.EmpNo);
            url = url.Replace("{mailId}", MyInfo.Instance.MailId);
            return url;
        }

        /// <summary>
        /// 메일 목록 조회
        /// </summary>
        private void GetMailList()
        {
            string requestUri = ReplaceUser(Localizer.Active.GetSiteString("Mail_GetList"));
            // The request returns at once; the list arrives later through MailListReqCallback.
            _mailHttpApi.HttpApiRequest(HttpRequestMethodType.GET, requestUri, string.Empty, MailListReqCallback);
        }

        private void MailListReqCallback(bool success, Exception ex, string result)
        {
            if (!success)
            {
                LogUtil.WARN("[MainMailPage.MailListReqCallback] Request Fail!! {0}", ex);
                return;
            }

            try
            {
                MailData data = JsonConvert.DeserializeObject<MailData>(result);
                MailListData list = data == null ? null : data.messageList;
                if (list == null)
                    return;

                int count;
                if (!int.TryParse(list.total, out count))
                    count = list.message == null ? 0 : list.message.Count;

                RunOnUiThread(() => ShowMailList(list, count));

                if (CountChanged != null)
                    CountChanged.Invoke(count);
            }
            catch (Exception exc)
            {
                LogUtil.ERROR("[MainMailPage.MailListReqCallback] {0}", exc);
            }
        }

        /// <summary>
        /// Replies and logouts arrive on other threads; a page whose window was never created is
        /// updated directly.
        /// </summary>
        private void RunOnUiThread(MethodInvoker action)
        {
            if (this.InvokeRequired)
                this.BeginInvoke(action);
            else
                action();
        }

        private void ShowMailList(MailListData list, int count)
        {
            lblMail.Text = string.Format("메일 ({0})", count);

            lstMail.BeginUpdate();
            lstMail.Items.Clear();
            if (list.message != null)
            {
                foreach (MailMessage mail in list.message)
                {
                    ListViewItem item = new ListViewItem(new string[] { mail.subject, mail.personName, mail.sentDate });
                    item.ToolTipText = string.Format("{0} <{1}>", mail.personName, mail.personEmail);
                    item.Tag = mail;
                    lstMail.Items.Add(item);
                }
            }
            lstMail.EndUpdate();
        }

        private void MailList_DoubleClick(object sender, EventArgs e)
        {
            if (lstMail.SelectedItems.Count == 0)
                return;

            MailMessage mail = lstMail.SelectedItems[0].Tag as MailMessage;
            if (mail == null)
                return;

            string url = ReplaceUser(Localizer.Active.GetSiteString("Mail_ItemLink")).Replace("{msgUid}", mail.msgUid);
            Manager.BaseActionHandler.CallOpenBrowser("MainMailPage", url, null);
        }

        private void MailBox_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = ReplaceUser(Localizer.Active.GetSiteString("Mail_Main_Url"));
            Manager.BaseActionHandler.CallOpenBrowser("MainMailPage", url, null);
        }

        #region IMainPage

        public void PageInitialize()
        {
        }

        public void PageLoad()
        {
        }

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
        /// Login is one of the two points that fetch the list. The refresh button is the other.
        /// </summary>
        public void Login(object sender, object e)
        {
            GetMailList();
        }

        /// <summary>
        /// Logging out clears the list and the tab's count.
        /// </summary>
        public void Logout(object sender, object e)
        {
            RunOnUiThread(() =>
            {
                lstMail.Items.Clear();
                lblMail.Text = "메일";
            });

            if (CountChanged != null)
                CountChanged.Invoke(0);
        }

        public void DataSourceBind(object source)
        {
        }

        #endregion

        #region Component Designer generated code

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
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblMail = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lnkMailBox = new System.Windows.Forms.LinkLabel();
            this.lstMail = new System.Windows.Forms.ListView();
            this.colSubject = new System.Windows.Forms.ColumnHeader();
            this.colFrom = new System.Windows.Forms.ColumnHeader();
            this.colDate = new System.Windows.Forms.ColumnHeader();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(171, 203, 214);
            this.pnlTop.Controls.Add(this.lblMail);
            this.pnlTop.Controls.Add(this.lnkMailBox);
            this.pnlTop.Controls.Add(this.btnRefresh);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(255, 31);
            this.pnlTop.TabIndex = 0;
            // 
            // lblMail
            // 
            this.lblMail.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblMail.ForeColor = System.Drawing.Color.White;
            this.lblMail.Location = new System.Drawing.Point(7, 6);
            this.lblMail.Name = "lblMail";
            this.lblMail.Size = new System.Drawing.Size(90, 19);
            this.lblMail.TabIndex = 0;
            this.lblMail.Text = "메일";
            this.lblMail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lnkMailBox
            // 
            this.lnkMailBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkMailBox.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkMailBox.LinkColor = System.Drawing.Color.White;
            this.lnkMailBox.Location = new System.Drawing.Point(146, 6);
            this.lnkMailBox.Name = "lnkMailBox";
            this.lnkMailBox.Size = new System.Drawing.Size(70, 19);
            this.lnkMailBox.TabIndex = 1;
            this.lnkMailBox.TabStop = true;
            this.lnkMailBox.Text = "메일함";
            this.lnkMailBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefresh.FlatAppearance.BorderSize = 0;
            this.btnRefresh.Image = global::Dorverix.CafeMessenger.Properties.Resources.btn_refresh_16;
            this.btnRefresh.Location = new System.Drawing.Point(222, 4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(26, 23);
            this.btnRefresh.TabIndex = 2;
            // 
            // lstMail
            // 
            this.lstMail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colSubject, this.colFrom, this.colDate });
            this.lstMail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstMail.FullRowSelect = true;
            this.lstMail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstMail.MultiSelect = false;
            this.lstMail.Name = "lstMail";
            this.lstMail.ShowItemToolTips = true;
            this.lstMail.TabIndex = 1;
            this.lstMail.UseCompatibleStateImageBehavior = false;
            this.lstMail.View = System.Windows.Forms.View.Details;
            // 
            // colSubject
            // 
            this.colSubject.Text = "제목";
            this.colSubject.Width = 130;
            // 
            // colFrom
            // 
            this.colFrom.Text = "보낸 사람";
            this.colFrom.Width = 60;
            // 
            // colDate
            // 
            this.colDate.Text = "날짜";
            this.colDate.Width = 60;
            // 
            // MainMailPage
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lstMail);
            this.Controls.Add(this.pnlTop);
            this.Size = new System.Drawing.Size(255, 307);
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblMail;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.LinkLabel lnkMailBox;
        private System.Windows.Forms.ListView lstMail;
        private System.Windows.Forms.ColumnHeader colSubject;
        private System.Windows.Forms.ColumnHeader colFrom;
        private System.Windows.Forms.ColumnHeader colDate;

        #endregion
    }
}
