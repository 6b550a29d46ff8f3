/*
 * Hosts the main window's search bar, a tab strip of image buttons, a panel of page controls and a
 * bottom button bar, and switches pages as tabs are clicked. Once the system loader reports
 * completion, SystemLoadCompleted reads a comma-separated page list from localized strings and
 * builds each page and its tab button through AddPage. It then hooks each page to login and logout
 * and fills the bottom menu. Each tab button keeps its page in Tag, and curButton records the tab
 * last handled, so selection, login and disconnect handlers all work from the button list. Events
 * from the MyInfo singleton refresh which bottom menu items are shown and which icons they carry.
 * A search from the bar selects the search tab and raises MainUserSearch with the text and search
 * type.
 */
namespace Dorverix.CafeMessenger.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    using Dorverix.CafeMessenger.Commands.Events;
    using Dorverix.CafeMessenger.Data;
    using Dorverix.CafeMessenger.Data.Info;
    using Dorverix.CafeMessenger.EtcForms;
    using Dorverix.CafeMessenger.Handler;
    using Dorverix.CafeMessenger.Manager;
    using Dorverix.CafeMessenger.SettingForm.Environment;
    using Dorverix.Windows.Forms;

    using MyInfo = Dorverix.CafeMessenger.Data.Info.MyInfo;

    /// <summary>
    /// 기존 사내 메신저에 존재하는 트리형식 컨트롤을 담고있다.
    /// 기존 사내 메신저와의 연동은 이벤트 핸들러에서 담당하게 된다.
    /// </summary>
    public class MainControl : UserControl
    {
        /// <summary>
        /// Tab last passed through TabMenuButtonClick. A repeat click on it only re-checks it, so
        /// SetFirstVisiabeItem clears it when it needs the page shown again.
        /// </summary>
        private ImageButton curButton;
        /// <summary>
        /// Backing delegate for MainUserSearch. UserSearch copies it to a local before invoking it.
        /// </summary>
        private EventHandler mainUserSearch;

        /// <summary>
        /// ContextMenu Handler
        /// </summary>
        private ContextMenuHandler _contextMenu;

        /// <summary>
        /// 사용자 팝업
        /// </summary>
        private frmUserPopup _frmUserPopup;

        /// <summary>
        /// 콘트롤 Tab 정렬
        /// </summary>
        private TabAlignment _tabMenuAlignment = TabAlignment.Left;

        /// <summary>
        /// 별도 검색창
        /// </summary>
        private frmSearch _frmSearch;

        /// <summary>
        /// Stays null until SystemLoadCompleted creates it for ContextMenuHandler, so Dispose only
        /// disposes it when it is set.
        /// </summary>
        private IContainer components;

        private SearchTextToolBar searchBar;
        private Panel pnlPageContainer;
        /// <summary>
        /// Each button's Tag holds its IMainPage, and the tab-click, login and disconnect handlers
        /// cast it back.
        /// </summary>
        private ImageButtonList lstTabMenu;
        private SmartButtonListBox lstBottomMenu;

        #region Page Manager

        private void DisposePageManage()
        {
        }

        #endregion

        /// <summary> 시스템에서 페이지 리스트를 만든다.
        /// 처음에는 Setting에서 해당 컨트롤의 표시여부를 결정하는데 우선을 두어야 한다.
        /// 페이지컨트롤 생성, Tab추가, Setting추가 (표시여부)
        /// </summary>
        /// <param name="info">페이지 정보</param>
        internal IMainPage AddPage(MainPageInfo info)
        {
            // Only link pages clear this, so their tab button is built with IsCheckAble false.
            // Every other page type gets a checkable button.
            bool isCheckAble = true;
            IMainPage pageControl = null;
            MainTreePage mainTree;

            // PageType must match one of the seven strings exactly. Any other value leaves
            // pageControl null, so no tab button is made and null goes back to
            // SystemLoadCompleted, which logs it.
            switch (info.PageType)
            {
                case "tree":
                    {
                        // The tooltip events route hovering over users in the tree to
                        // ShowToolTipForm and HideToolTipForm.
                        mainTree = MainTreePage.FromMainPageInfo(info);
                        mainTree.ShowToolTipForm += this.ShowToolTipForm;
                        mainTree.HideToolTipForm += this.HideToolTipForm;

                        // 드래그드렛 허용
                        mainTree.AllowDrop = true;

                        // Starts hidden. Only the tab click path later calls PageShow on it.
                        mainTree.Visible = false;
                        mainTree.Dock = DockStyle.Fill;

                        // 트리에 컨텍스트 메뉴 넣어준다.
                        this._contextMenu.SetContextMenu(mainTree);
                        // The page named buddy_list also sets a flag on SystemLoader.
                        if (info.Name == "buddy_list")
                        {
                            SystemLoader.HasMyChatGroup = true;
                        }
                        pageControl = mainTree;
                        this.pnlPageContainer.Controls.Add(mainTree);
                        break;
                    }

                // Unlike the tree, chatlist, mail, appr and search pages, list and link pages are
                // not docked or added to pnlPageContainer here.
                case "list":
                    MainListPage mainList = MainListPage.FromMainPageInfo(info);
                    pageControl = mainList;
                    break;

                case "link":
                    MainLinkPage mainLink = MainLinkPage.FromMainPageInfo(info);
                    pageControl = mainLink;
                    isCheckAble = false;
                    break;

                case "chatlist":
                    pageControl = AddChatListPage(info);
                    break;
                case "mail":
                    MainMailPage mailPage = MainMailPage.FromMainPageInfo(info);
                    mailPage.Dock = DockStyle.Fill;
                    // On each count change, looks up the tab button by the page's Name and shows
                    // its new-item marker while the count is above zero. A count of 3 shows it and
                    // 0 hides it.
                    mailPage.CountChanged += cnt =>
                        {
                            var button = this.lstTabMenu.GetImageButton(mailPage.Name);
                            button.NewImageVisible = cnt > 0;
                        };
                    pageControl = mailPage;
                    pnlPageContainer.Controls.Add(mailPage);
                    break;
                case "appr":
                    MainApprPage apprPage = MainApprPage.FromMainPageInfo(info);
                    apprPage.Dock = DockStyle.Fill;
                    apprPage.CountChanged += cnt =>
                        {
                            var button = this.lstTabMenu.GetImageButton(apprPage.Name);
                            button.NewImageVisible = cnt > 0;
                        };
                    pageControl = apprPage;
                    pnlPageContainer.Controls.Add(apprPage);
                    break;
                case "search":
                    MainSearchPage searchPage = MainSearchPage.FromMainPageInfo(info);
                    // A bar search reaches this page with sender set to the object[] { text,
                    // search type } that UserSearch builds, not to this control.
                    MainUserSearch += (sender, e) => searchPage.UserSearch(sender);
                    searchPage.Dock = DockStyle.Fill;
                    pageControl = searchPage;
                    this.pnlPageContainer.Controls.Add(searchPage);

                    break;
            }

            // Name = info.Name lets GetImageButton(name) find the tab later, and Tag links it back
            // to its page. The hint is used as the tooltip only when ShowToolTip is set.
            if (pageControl != null)
            {
                // Tab 메뉴
                var button = new ImageButton
                                 {
                                     Name = info.Name,
                                     Font = new Font(SkinUtil.DefaultFontName, 8f),
                                     BackColor = Color.Transparent,
                                     CheckedBackColor = Color.White,
                                     BackgroundImageLayout = ImageLayout.Center,
                                     FaceDivideCount = 4,
                                     FaceImageOrientation = Orientation.Horizontal,
                                     FaceImage = Localizer.GetButtonFaceImage(info.Name, 24),
                                     IsCheckAble = isCheckAble,
                                     CancelUncheck = true,
                                     TooltipText = info.ShowToolTip ? info.Hint : string.Empty,
                                     Tag = pageControl,
                                     TooltipHoldingTime = 1000
                                 };

                // With a caption, the text sits at the bottom and the image at the top of the
                // button.
                if (info.ShowCaption)
                {
                    button.Text = info.Caption;
                    button.TextAlign = ContentAlignment.BottomCenter;
                    button.ImageAlign = ContentAlignment.TopCenter;
                }

                // Buttons are added in page-list order, so index 0 in SetFirstVisiabeItem is the
                // first page that was built.
                button.Click += this.TabMenuButtonClick;
                this.lstTabMenu.Add(button);
            }

            return pageControl;
        }

        /// <summary>
        /// The chat list page hosts WPF views (part 009): in a method of its own, so that a page
        /// list without it never loads their types (Mono has no WPF).
        /// </summary>
        private IMainPage AddChatListPage(MainPageInfo info)
        {
            // Docked and added to the container the same way as tree pages. AddPage then builds
            // its tab button.
            MainChatListPage mainChatList = MainChatListPage.FromMainPageInfo(info);
            mainChatList.Dock = DockStyle.Fill;
            this.pnlPageContainer.Controls.Add(mainChatList);
            return mainChatList;
        }

        /// <summary>
        /// 로그인 되면 보일 첫번째 항목
        /// </summary>
        public void SetFirstVisiabeItem()
        {
            // Records whether some button was already checked, so the fallback below runs only
            // when none was.
            bool isSetChecked = false;

            // 버튼 중에 체크된 버튼을 클릭한다.
            foreach (var button in lstTabMenu.Buttons)
            {
                if (button.Checked)
                {
                    TabMenuButtonClick(button, EventArgs.Empty);
                    isSetChecked = true;
                    break;
                }
            }

            // 체크된 버튼이 없을 경우 첫번재 버튼 클릭
            if (!isSetChecked)
            {
                // With no checked button, the first tab is used. If the list is empty, nothing is
                // selected.
                ImageButton button = lstTabMenu.GetImageButton(0);
                if (button != null)
                {
                    // Clearing curButton keeps TabMenuButtonClick from treating this as a repeat
                    // click on the same tab.
                    this.curButton = null;
                    // Checked takes IsCheckAble, so a link tab in first place stays unchecked. It
                    // becomes curButton, but no page is shown or closed.
                    button.Checked = button.IsCheckAble;
                    TabMenuButtonClick(button, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 특정 페이지를 반드시 선택
        /// </summary>
        /// <param name="name">선택할 버튼 명칭</param>
        public void SetSelectedItem(string name)
        {
            // Checked is not set here, so the named page is shown only if its button is already
            // checked. Otherwise the button just becomes curButton.
            this.TabMenuButtonClick(this.lstTabMenu.GetImageButton(name), EventArgs.Empty);
        }

        #region Tab Menu Events

        /// <summary>
        /// 탭메뉴버튼 클릭 - 클릭 할 때마다 페이지 관리 인터페이스를 사용하여 페이지 숨기기/보이기/닫기/열기를 한다.
        /// </summary>
        /// <param name="sender">이벤트발생자</param>
        /// <param name="e">상세이벤트</param>
        private void TabMenuButtonClick(object sender, EventArgs e)
        {
            // sender must be an ImageButton whose Tag is an IMainPage, as AddPage builds them.
            var button = sender as ImageButton;
            var ctrl = button.Tag as IMainPage;

            // A second click on the current tab only forces Checked back on, so a tab cannot be
            // switched off and its page is not shown again.
            if (curButton == button)
            {
                button.Checked = true;                
                return;
            }

            // curButton is updated before the Checked test, so even an unchecked button becomes
            // current.
            curButton = button;
            // Only a checked button changes pages. An unchecked one leaves every page as it is.
            if (button.Checked)
            {
                // 페이지 표시
                ctrl.PageShow();

                // Every other tab is unchecked and its page gets PageClosed, even if it was
                // already closed. PageClosed must therefore tolerate repeated calls.
                foreach (var btn in this.lstTabMenu.Buttons)
                {
                    if (btn != button)
                    {
                        // 페이지 숨기기
                        btn.Checked = false;
                        ((IMainPage)btn.Tag).PageClosed();
                    }
                }
            }
        }

        #endregion

        #region Public Event
        /// <summary>
        /// Add and remove swap the delegate with a compare-and-swap loop, so concurrent subscribers
        /// do not overwrite each other's changes.
        /// </summary>
        public event EventHandler MainUserSearch
        {
            add
            {
                EventHandler handler = this.mainUserSearch;
                EventHandler eventHandler;
                // Combines the new handler with a snapshot. CompareExchange stores the result only
                // if the field still holds that snapshot; otherwise it returns the newer value and
                // the loop retries from it.
                do
                {
                    eventHandler = handler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this.mainUserSearch, value2, eventHandler);
                }
                while ((object)handler != eventHandler);
            }

            // Same loop with Delegate.Remove. Removing a handler that is not subscribed leaves the
            // list as it was.
            remove
            {
                EventHandler handler = this.mainUserSearch;
                EventHandler eventHandler;
                do
                {
                    eventHandler = handler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this.mainUserSearch, value2, eventHandler);
                }
                while ((object)handler != eventHandler);
            }
        }
        #endregion

        /// <summary>
        /// The tab strip starts at Left while the designer docks it Top, so the setter only
        /// rearranges it when the value differs.
        /// </summary>
        public TabAlignment TabMenuAlignment
        {
            get
            {
                return this._tabMenuAlignment;
            }

            set
            {
                // Setting the current value returns early and leaves the dock, orientation and
                // sizes untouched.
                if (this._tabMenuAlignment == value)
                {
                    return;
                }
                this._tabMenuAlignment = value;

                // Maps each side to a dock edge. Left and Right give a vertical strip, Top and
                // Bottom a horizontal one.
                switch (this._tabMenuAlignment)
                {
                    case TabAlignment.Left:
                        this.lstTabMenu.Dock = DockStyle.Left;
                        this.lstTabMenu.Orientation = Orientation.Vertical;
                        break;
                    case TabAlignment.Top:
                        this.lstTabMenu.Dock = DockStyle.Top;
                        this.lstTabMenu.Orientation = Orientation.Horizontal;
                        break;
                    case TabAlignment.Right:
                        this.lstTabMenu.Dock = DockStyle.Right;
                        this.lstTabMenu.Orientation = Orientation.Vertical;
                        break;
                    case TabAlignment.Bottom:
                        this.lstTabMenu.Dock = DockStyle.Bottom;
                        this.lstTabMenu.Orientation = Orientation.Horizontal;
                        break;
                }

                // Only the strip's cross size is set, to 31 pixels, and the button sizes swap: 30
                // by 48 when vertical, 48 by 30 when horizontal.
                if (this.lstTabMenu.Orientation == Orientation.Vertical)
                {
                    this.lstTabMenu.Width = 0x1F;
                    this.lstTabMenu.ButtonWidth = 30;
                    this.lstTabMenu.ButtonHeight = 48;
                }
                else
                {
                    this.lstTabMenu.Height = 0x1F;
                    this.lstTabMenu.ButtonWidth = 48;
                    this.lstTabMenu.ButtonHeight = 30;
                }
            }
        }

        #region Constructor
        /// <summary> 메인 페이지 생성자
        /// </summary>
        public MainControl()
        {
            // InitializeDesign sets the tab alignment and bottom bar, so the controls created by
            // InitializeComponent must exist first.
            this.InitializeComponent();
            this.InitializeDesign();

            // One popup is created here and reused. ShowToolTipForm makes a new one only if this
            // one was disposed.
            this._frmUserPopup = new frmUserPopup();

            // 검색창을 강제로 차지
            searchBar.Search += this.UserSearch;
            // Pages are not built here but when the loader raises LoadCompleted.
            SystemLoader.LoadCompleted += this.SystemLoadCompleted;
            MyInfo.Instance.StatusChanged += this.MyInfoControl_StatusChanged;
            MyInfo.Instance.PhoneStatusChanged += this.MyInfoControl_StatusChanged;
            MyInfo.Instance.Auth.AuthInfoChanged += Auth_AuthInfoChanged;
            MyInfo.Instance.NightDutyChanged += NightDutyChanged;
            MyInfo.Instance.AuditChanged += AuditChanged;
            MyInfo.Instance.VoiceRecordChanged += VoiceRecordChanged;
            DataManager.LoginSuccess += this.LoginSuccess;

            // A double click on the strip toggles it: vertical goes to Top, horizontal to Left.
            // Right and Bottom are reachable only through the property.
            lstTabMenu.DoubleClick += (snd, ev) => {
                TabMenuAlignment = 
                    lstTabMenu.Orientation == Orientation.Vertical ? TabAlignment.Top : TabAlignment.Left;
            };
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Detaches the handlers listed here from MyInfo and DataManager, then the design handlers.
        /// Dispose calls it on every call, whatever the value of disposing.
        /// </summary>
        private void InternalDispose()
        {
            MyInfo.Instance.StatusChanged -= this.MyInfoControl_StatusChanged;
            MyInfo.Instance.PhoneStatusChanged -= this.MyInfoControl_StatusChanged;
            DataManager.LoginSuccess -= this.LoginSuccess;
            MyInfo.Instance.NightDutyChanged -= NightDutyChanged;
            MyInfo.Instance.VoiceRecordChanged -= VoiceRecordChanged;

            DisposeDesign();
            DisposePageManage();
        }
        #endregion

        #region Epilogue & Prologue

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Applies the color theme once when the control first loads.
            this.OnLoadDesign();
        }

        #endregion

        #region Event handler
        /// <summary>
        /// System 로딩이 완료 되면 불러온다.
        /// </summary>
        /// <param name="sender">이벤트발생자</param>
        /// <param name="e">상세이벤트</param>
        private void SystemLoadCompleted(object sender, EventArgs e)
        {
            // Loading Page List
            string pages = Localizer.GetString(StringID.MainP_View);
            // An empty page list returns before components, the context menu, pages or the bottom
            // menu are created.
            if (string.IsNullOrEmpty(pages))
            {
                return;
            }

            this.components = new Container();
            // Must come before AddPage, because tree pages take their context menu from this
            // handler.
            this._contextMenu = new ContextMenuHandler(this, this.components, null);

            // RemoveEmptyEntries drops blanks, so "a,,b" yields a and b. Each entry is trimmed and
            // used as the key of another localized string describing one page.
            string[] items = pages.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string pageInfo = string.Empty;
            MainPageInfo info;
            IMainPage page;

            foreach (string p in items)
            {
                pageInfo = Localizer.GetString(p.Trim());
                // A key with no string is skipped without a log entry. A page that AddPage cannot
                // build is logged instead.
                if (string.IsNullOrEmpty(pageInfo))
                {
                    continue;
                }

                info = MainPageInfo.Read(pageInfo);
                page = this.AddPage(info);
                if (page != null)
                {
                    // Each page is initialized, then loaded, and only then connected to login and
                    // logout.
                    page.PageInitialize();
                    page.PageLoad();

                    // Login Logout Event
                    DataManager.LoginSuccess += page.Login;
                    DataManager.Logouted += page.Logout;
                }
                else
                {
                    LogUtil.ERROR("[MainControl_PageManager.AddPage] Page Control Create Fail!!  Name: {0}  type:{1}", info.Name, info.PageType);
                }
            }

            // When the command client disconnects, CommandClient_Disconnected hides the pages.
            SystemLoader.CafeCommand.CommandClient.Disconnected += CommandClient_Disconnected;

            // Sets the bottom bar's face image before its buttons are created.
            this.lstBottomMenu.FaceImage = ResManager.GetControlImage("bottom_btn", false);
            CreateBottomMenu("Sid.QTool_Bottom");

            // Applies the auto-start setting once the pages exist.
            EnvDefaultPage.AutoStartProc(SystemLoader.Environment.Basic.AutoStart);
        }

        /// <summary>
        /// 로그인처리가 되면 기본 페이지 노출 여부에 따라 visible 처리.
        /// </summary>
        /// <param name="sender">이벤트발생자</param>
        /// <param name="e">상세이벤트</param>
        private void LoginSuccess(object sender, LoginEventArgs e)
        {
            // Login may be raised off the UI thread. BeginInvoke posts the call back without
            // waiting for it.
            if (this.InvokeRequired)
            {   // Invoking
                BeginInvoke(new EventHandler<LoginEventArgs>(this.LoginSuccess), new object[] { sender, e });
                return;
            }

            // The search bar follows Auth.ShowUserInfo.
            this.searchBar.Visible = MyInfo.Instance.Auth.ShowUserInfo;
            // buddy_list, company and mygroup follow Auth.Organization, and personal follows
            // Auth.PersonalUserTab. Tabs with other names are left as they are.
            foreach (var btn in this.lstTabMenu.Buttons)
            {
                if (btn.Name == "buddy_list")
                {
                    btn.Visible = MyInfo.Instance.Auth.Organization; 
                    continue;
                }

                if (btn.Name == "company")
                {
                    btn.Visible = MyInfo.Instance.Auth.Organization; 
                    continue;
                }

                if (btn.Name == "personal")
                {
                    btn.Visible = MyInfo.Instance.Auth.PersonalUserTab;
                    continue;
                }

                // The mygroup tab's page is cast to MainTreePage, so it must be a tree page. It is
                // rooted at the user's own GroupId.
                if (btn.Name == "mygroup")
                {
                    btn.Visible = MyInfo.Instance.Auth.Organization; 
                    ((MainTreePage)btn.Tag).GroupRootValue = MyInfo.Instance.GroupId;
                    continue;
                }
            }
        }

        private void Auth_AuthInfoChanged(object sender, EventArgs e)
        {
            // Rechecks which bottom menu buttons the user's permissions allow.
            PowerHandler.PowerCheck(this.lstBottomMenu.InControls, false);
        }

        /// <summary>
        /// Presence 상태가 변경 됨에 PowerCheck.
        /// </summary>
        /// <param name="sender">이벤트발생자</param>
        /// <param name="e">상세이벤트</param>
        private void MyInfoControl_StatusChanged(object sender, EventArgs e)
        {
            // A presence or phone status change re-runs the permission check and the night duty,
            // audit and voice recording refreshes, using the current Auth values.
            PowerHandler.PowerCheck(this.lstBottomMenu.InControls, false);
            NightDutyChanged(this, new NightDutyEventArgs(true, MyInfo.Instance.Auth.NightDuty));

            AuditChanged(this, EventArgs.Empty);
            VoiceRecordChanged(this, EventArgs.Empty);
        }

        private void NightDutyChanged(object sender, EventArgs e)
        {
            // Only the button named night_duty is updated.
            foreach (SkinInControl btn in this.lstBottomMenu.InControls)
            {
                if (string.Compare(btn.Name, "night_duty") == 0)
                {
                    // Arguments that are not NightDutyEventArgs end the loop without changing
                    // anything.
                    var changeEvent = e as NightDutyEventArgs;
                    if (changeEvent == null)
                    {
                        break;
                    }

                    // Visibility comes from the event argument, but the icon below comes from
                    // MyInfo.Instance.Auth.NightDuty. Values other than On and Off keep the
                    // current icon.
                    btn.Visible = changeEvent.NightDutyActive != Auth_NightDuty.NotUsed && changeEvent.NightDutyActive != Auth_NightDuty.NotSet;
                    switch (MyInfo.Instance.Auth.NightDuty)
                    {
                        case Auth_NightDuty.On: btn.Image = ResManager.GetIconImage("night_duty_on", IconSize.Small);
                            break;
                        case Auth_NightDuty.Off: btn.Image = ResManager.GetIconImage("night_duty_off", IconSize.Small);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private void AuditChanged(object sender, EventArgs e)
        {
            foreach (SkinInControl control in this.lstBottomMenu.InControls)
            {
                if (string.Compare(control.Name, "set_audit") == 0)
                {
                    // The set_audit button is hidden only when Audit is NotSet. On and Off pick
                    // its icon, and any other value keeps the current one.
                    control.Visible = MyInfo.Instance.Auth.Audit != Auth_Audit.NotSet;
                    switch (MyInfo.Instance.Auth.Audit)
                    {
                        case Auth_Audit.On: control.Image = ResManager.GetIconImage("audit_on", IconSize.Small);
                            break;
                        case Auth_Audit.Off: control.Image = ResManager.GetIconImage("audit_off", IconSize.Small);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private void VoiceRecordChanged(object sender, EventArgs e)
        {
            foreach (SkinInControl control in this.lstBottomMenu.InControls)
            {
                // Marks the two recording buttons so that the phone check below touches only them.
                bool isExist = true;

                switch (control.Name)
                {
                    case "voice_rec_ment":
                        // With recording on, the ment button shows its on icon if this is ment
                        // recording, and is disabled otherwise because the other kind is running.
                        // With recording off, it shows its off icon and is enabled.
                        switch (MyInfo.Instance.VoiceRecordStatus)
                        {
                            case VoiceRecordingAction.VoiceRecOn:
                                if (MyInfo.Instance.IsMentVoiceRec)
                                    control.Image = ResManager.GetIconImage("voice_rec_on", IconSize.Small);
                                else
                                    control.Enabled = false;
                                break;
                            case VoiceRecordingAction.VoiceRecOff:
                                control.Image = ResManager.GetIconImage("voice_rec_off_green", IconSize.Small);
                                control.Enabled = true;
                                break;
                        }
                        break;
                    // Mirror of the case above for recording without ment: it shows on only when
                    // IsMentVoiceRec is false.
                    case "voice_rec_none_ment":
                        switch (MyInfo.Instance.VoiceRecordStatus)
                        {
                            case VoiceRecordingAction.VoiceRecOn:
                                if (!MyInfo.Instance.IsMentVoiceRec)
                                    control.Image = ResManager.GetIconImage("voice_rec_none_ment_on", IconSize.Small);
                                else
                                    control.Enabled = false;
                                break;
                            case VoiceRecordingAction.VoiceRecOff:
                                control.Image = ResManager.GetIconImage("voice_rec_none_ment_off", IconSize.Small);
                                control.Enabled = true;
                                break;
                        }
                        break;
                    default: isExist = false;
                        break;
                }

                // This runs after the switch, so when the phone is not Active it overrides the Enabled
                // = true set above. It also resets the recording status to off.
                if (isExist && MyInfo.Instance.PhoneStatus != PhoneStatusType.Active)
                {
                    MyInfo.Instance.VoiceRecordStatus = VoiceRecordingAction.VoiceRecOff;
                    control.Enabled = false;
                }
            }
        }

        /// <summary>
        /// CommandClient.Disconnected 이벤트 핸들러 -- 연결 끊어지면 IMainPage를 Dispose 시킨다.
        /// </summary>
        /// <param name="sender">이벤트발생자</param>
        /// <param name="e">상세이벤트</param>
        private void CommandClient_Disconnected(object sender, EventArgs e)
        {
            // Uses Invoke, which waits for the UI thread. An exception from the marshalled call is
            // logged here and not passed to the client.
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new EventHandler(CommandClient_Disconnected), new object[] { sender, e });
                }
                catch (Exception ex)
                {
                    LogUtil.DLog.ERROR("[MainControl.CommandClient_Disconnected] " + ex.ToString());
                }
                return;
            }

            IMainPage page = null;

            // Every tab is unchecked and its page hidden. Only tree pages are disposed; the others
            // are kept.
            foreach (ImageButton btn in this.lstTabMenu.Buttons)
            {
                btn.Checked = false;
                page = btn.Tag as IMainPage;
                ((Control)page).Visible = false;

                if (page.PageType == "tree")
                {
                    page.PageDispose();
                }
            }
        }
        #endregion

        #region Private Method

        #region Bottom Menu
        /// <summary>
        /// Bottom 메뉴를 생성한다.
        /// </summary>
        private void CreateBottomMenu(string name)
        {
            // Entries are split without trimming, and empty ones are skipped below. Each entry is
            // the key of a localized string that UxBarItem parses.
            string[] menus = Localizer.GetString(name).Split(new char[] { ',' });
            UxBarItem uxBarItem;
            SkinInButton btnItem;
            foreach (string menu in menus)
            {
                if (string.IsNullOrEmpty(menu))
                    continue;

                uxBarItem = UxBarItem.FromString(Localizer.GetString(menu));
                // The button Name comes from the item, and the night duty, audit and voice
                // recording handlers match buttons by that name. Tag keeps the item for
                // BottomButton_Click.
                btnItem = new SkinInButton { 
                    Name = uxBarItem.Name,
                    Image = Localizer.Active.GetIconImage(uxBarItem.GlyphName, "32"),
                    ShowToolTip = true, 
                    ToolTipText = uxBarItem.Hint,
                    Tag = uxBarItem 
                };
                btnItem.Click += this.BottomButton_Click;
                this.lstBottomMenu.InControls.Add(btnItem);
            }
            // Buttons are 40 pixels square in silver mode and 32 otherwise. This replaces the 32
            // width set in InitializeDesign.
            lstBottomMenu.ButtonHeight = UIUtils.IsSilverMode ? 40 : 32;
            lstBottomMenu.ButtonWidth = UIUtils.IsSilverMode ? 40 : 32;
        }

        /// <summary>
        /// Bottom 메뉴 버튼 클릭 이벤트 핸들러
        /// </summary>
        /// <param name="sender">이벤트발생자</param>
        /// <param name="e">상세이벤트</param>
        private void BottomButton_Click(object sender, EventArgs e)
        {
            var button = sender as SkinInButton;
            if (button == null)
            {
                return;
            }

            // The UxBarItem from Tag is passed on as the menu of the action.
            var menu = button.Tag as UxBarItem;

            if (button == null)
            {
                return;
            }

            // ActionManager dispatches the action described by the menu item. The clicked button
            // is both the sender and an argument.
            var args = new ActionEventArgs(this, sender, menu, null);
            ActionManager.ActionProc(sender, args);
        }
        #endregion

        #region User Popup
        /// <summary>
        /// 사용자 팝업창 표시
        /// </summary>
        /// <param name="sender">이벤트 발생자</param>
        /// <param name="e">사용자 정보</param>
        private void ShowToolTipForm(object sender, UserInfoEventArgs e)
        {
            // Both the user-info permission and the tooltip setting must allow the popup before
            // any thread switch happens.
            if (!MyInfo.Instance.Auth.ShowUserInfo)
            {
                return;
            }

            if (!SystemLoader.Environment.Basic.UseUserToolTip)
            {
                return;
            }

            // Marshals the call to the UI thread with Invoke and waits for it.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<UserInfoEventArgs>(this.ShowToolTipForm), new object[] { sender, e });
                return;
            }
            // Replaces a disposed popup so that later calls on it work.
            if (this._frmUserPopup.IsDisposed)
            {
                LogUtil.DLog.WARN("[MainControl.ShowToolTipForm] _frmUserPopup is disposed!");
                _frmUserPopup = new frmUserPopup();
            }

            var formRectangle = this.FindForm().DesktopBounds;
            var height = _frmUserPopup.Height;
            var width = _frmUserPopup.Width;

            // The popup goes to the left of the form, level with the mouse.
            var x = formRectangle.X - width;
            var y = Control.MousePosition.Y;

            var wordingArea = Screen.GetWorkingArea(formRectangle);

            // If that is left of the working area of the form's screen, it moves to the form's
            // right edge.
            if (x < wordingArea.X)
            {
                x = formRectangle.Right;
            }

            // Keeps the bottom 4 pixels above the form's bottom. With the form bottom at 700, a
            // height of 200 and the mouse at 600, 800 exceeds 700, so y becomes 700 - 204 = 496.
            if (y + height > formRectangle.Bottom)
            {
                y = formRectangle.Bottom - (height + 4);
            }

            // Keeps the right edge inside the virtual screen width and moves the popup 15 pixels
            // down.
            if (x > SystemInformation.VirtualScreen.Width - width)
            {
                x = SystemInformation.VirtualScreen.Width - width;
                y = y + 15;
            }

            var screenLocation = new Point(x, y);

            // The user data is set before showing. The location is applied after Show.
            this._frmUserPopup.SetUserInfo(e.Info);

            this._frmUserPopup.Show();
            this._frmUserPopup.Visible = true;
            this._frmUserPopup.Location = screenLocation;
        }

        /// <summary>
        /// 사용자 팝업창 숨기기
        /// </summary>
        /// <param name="sender">이벤트 발생자</param>
        /// <param name="e">상세이벤트</param>
        private void HideToolTipForm(object sender, EventArgs e)
        {
            // Hides rather than closes, so the same popup instance is reused.
            this._frmUserPopup.Hide();
        }
        #endregion

        #endregion

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Each time the control becomes visible, a tab is selected again.
            if (this.Visible)
            {
                this.SetFirstVisiabeItem();
            }
        }

        private void UserSearch(object sender, EventArgs e)
        {
            // These two exact command strings toggle the static MainTreePage.isAutoExpand and
            // return without searching.
            if (string.Compare(searchBar.Text, "gallatia: set TreeAutoExpand = true;") == 0)
            {
                MainTreePage.isAutoExpand = true;
                return;
            }

            if (string.Compare(searchBar.Text, "gallatia: set TreeAutoExpand = false;") == 0)
            {
                MainTreePage.isAutoExpand = false;
                return;
            }

            // Checks the search tab before clicking it, so TabMenuButtonClick shows the search
            // page.
            var button = this.lstTabMenu.GetImageButton("search");

            if (button != null)
            {
                button.Checked = true;

                this.TabMenuButtonClick(button, EventArgs.Empty);
            }

            // The local copy is taken once. Subscribers receive an object[] { text, SearchType }
            // as sender and must unpack it.
            var handler = this.mainUserSearch;
            if (handler != null)
            {
                handler(new object[] { this.searchBar.Text, this.searchBar.SearchType },
                    EventArgs.Empty);
            }
        }

        /// <summary>
        /// The base method is not called, so TabIndexChanged is never raised for this control.
        /// </summary>
        protected override void OnTabIndexChanged(EventArgs e)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InternalDispose runs even when disposing is false. components is disposed only when
            // disposing is true and SystemLoadCompleted created it.
            this.InternalDispose();
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Control Design
        /// <summary>
        /// Designer의 초기화
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlPageContainer = new Panel();
            this.lstBottomMenu = new SmartButtonListBox();
            this.lstTabMenu = new ImageButtonList();
            this.searchBar = new SearchTextToolBar();
            this.SuspendLayout();

            //
            // pnlPageContainer
            //
            this.pnlPageContainer.Dock = DockStyle.Fill;
            this.pnlPageContainer.Location = new Point(0, 55);
            this.pnlPageContainer.Name = "pnlPageContainer";
            this.pnlPageContainer.Size = new Size(380, 481);
            this.pnlPageContainer.TabIndex = 3;

            //
            // lstBottomMenu
            //
            this.lstBottomMenu.Align = StringAlignment.Center;
            this.lstBottomMenu.Border =
                new Dorverix.Windows.Forms.Skin.SkinBorder(
                    new Dorverix.Windows.Forms.Skin.BorderLine("#FF474747", "#FFF4F7FC", 1));
            this.lstBottomMenu.BorderRound =
                new Dorverix.Windows.Forms.Skin.SkinBorderRound(
                    new Dorverix.Windows.Forms.Skin.BorderRound(0, 0F, 0F),
                    new Dorverix.Windows.Forms.Skin.BorderRound(0, 0F, 0F));
            this.lstBottomMenu.ButtonHeight = 36;
            this.lstBottomMenu.ButtonStyle = SkinButtonStyle.Base;
            this.lstBottomMenu.ButtonWidth = 36;
            this.lstBottomMenu.Dock = DockStyle.Bottom;
            this.lstBottomMenu.EndColor = Color.FromArgb(52, 54, 64);
            this.lstBottomMenu.FaceImage = null;
            this.lstBottomMenu.FaceImageRegion = "3,3,3,3";
            this.lstBottomMenu.IsVertical = false;
            this.lstBottomMenu.Location = new Point(0, 536);
            this.lstBottomMenu.Name = "lstBottomMenu";
            this.lstBottomMenu.Size = new Size(380, 44);
            this.lstBottomMenu.StartColor = Color.FromArgb(58, 62, 75);
            this.lstBottomMenu.TabIndex = 3;

            //
            // lstTabMenu
            //
            this.lstTabMenu.BackColor = Color.FromArgb(132, 145, 159);
            this.lstTabMenu.ButtonAlignment = TabAlignment.Bottom;
            this.lstTabMenu.ButtonHeight = 35;
            this.lstTabMenu.ButtonPadding = new Padding(2, 2, 2, 0);
            this.lstTabMenu.ButtonWidth = 50;
            this.lstTabMenu.Dock = DockStyle.Top;
            this.lstTabMenu.Location = new Point(0, 24);
            this.lstTabMenu.Name = "lstTabMenu";
            this.lstTabMenu.Orientation = Orientation.Vertical;
            this.lstTabMenu.Size = new Size(380, 31);
            this.lstTabMenu.TabIndex = 2;

            //
            // searchBar
            //
            this.searchBar.BackColor = Color.White;
            this.searchBar.Dock = DockStyle.Top;
            this.searchBar.Location = new Point(0, 0);
            this.searchBar.MinimumSize = new Size(200, 0);
            this.searchBar.Name = "searchBar";
            this.searchBar.Padding = new Padding(0, 0, 0, 1);
            this.searchBar.Size = new Size(380, 24);
            this.searchBar.TabIndex = 0;

            //
            // MainControl
            //
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.pnlPageContainer);
            this.Controls.Add(this.lstTabMenu);
            this.Controls.Add(this.lstBottomMenu);
            this.Controls.Add(this.searchBar);
            this.Name = "MainControl";
            this.Size = new Size(380, 580);
            this.ResumeLayout(false);
        }

        private static string ColorTheme { get { return SkinUtil.ColorThemeVer5; } }
        private static bool IsSilverMode { get { return UIUtils.IsSilverMode; } }

        private void InitializeDesign()
        {
            // Top differs from the Left default, so the setter runs and docks the strip
            // horizontally at the top.
            this.TabMenuAlignment = TabAlignment.Top;
            this.searchBar.BackColor = Color.FromArgb(221, 221, 221);

            lstBottomMenu.Border =
                new Dorverix.Windows.Forms.Skin.SkinBorder(
                    new Dorverix.Windows.Forms.Skin.BorderLine(
                        Color.White, Color.White, 0));
            // Stays 32 until CreateBottomMenu sets the size by silver mode.
            lstBottomMenu.ButtonWidth = 32;

            // Static event subscriptions. DisposeDesign removes the same three.
            UIUtils.SizeModeChanged += this.SizeModeChanged;
            SkinUtil.MainThemeChanged += this.MainThemeChanged;
            SkinUtil.ColorThemeChanged += this.ColorThemeChanged;
        }

        private void DisposeDesign()
        {
            UIUtils.SizeModeChanged -= this.SizeModeChanged;
            SkinUtil.MainThemeChanged -= this.MainThemeChanged;
            SkinUtil.ColorThemeChanged -= this.ColorThemeChanged;
        }

        private void OnLoadDesign()
        {
            // Loading applies the color theme, the same way a main theme change does.
            this.ColorThemeChanged(this, EventArgs.Empty);
        }

        private void MainThemeChanged(object sender, EventArgs e)
        {
            this.ColorThemeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Has no body, so the theme calls routed here change nothing in the control.
        /// </summary>
        private void ColorThemeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Has no body, so size mode changes do not change the layout.
        /// </summary>
        private void SizeModeChanged(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
