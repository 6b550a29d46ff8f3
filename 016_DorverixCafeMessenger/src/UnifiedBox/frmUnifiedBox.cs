/*
 * Hosts the unified message box: a left-hand menu of page groups and a stack of history pages,
 * each docked to fill the right-hand panel, of which only the front one is shown. Each page
 * control is tagged in the constructor with its UnifiedBoxPages value, and every lookup (selecting
 * a page, injecting search text) finds the page by that tag. A menu selection reaches SelectPage
 * through the menu's SelectPageChanged event, and ChangeCurrentPage unselects the old page before
 * bringing the new one forward. The call pages report deletions and double-clicks back here, and
 * the form fans the results out to the sibling call lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Manager;

namespace Dorverix.CafeMessenger.UnifiedBox
{
    internal partial class frmUnifiedBox : UxForm
    {
        /// <summary>
        /// Keeps every page and the menu in the form's skin color. Setting it on the form pushes
        /// the same value to each of them.
        /// </summary>
        public override Color SkinColor
        {
            set
            {
                base.SkinColor = value;

                foreach (UnifiedBoxControlBase box in this._pageControls)
                {
                    box.SkinColor = value;
                }

                this.menu.SkinColor = value;
            }
        }

        /// <summary>
        /// Does the same as SkinColor, for the highlight color.
        /// </summary>
        public override Color HighlightColor
        {
            set
            {
                base.HighlightColor = value;

                foreach (UnifiedBoxControlBase box in this._pageControls)
                {
                    box.HighlightColor = value;
                }

                this.menu.HighlightColor = value;
            }
        }

        /// <summary>
        /// Holds every registered page in registration order. The foreach loops cast each element
        /// to UnifiedBoxControlBase, so anything added here must derive from it.
        /// </summary>
        private List<UserControl> _pageControls = new List<UserControl>();
        private UnifiedBoxControlBase CurrentSelectControl { get; set; }
        /// <summary>
        /// Starts as RecvMessage. This matches the parameterless constructor's default.
        /// </summary>
        private UnifiedBoxPages _initPage = UnifiedBoxPages.RecvMessage;

        public UnifiedBoxPages ActivePage { get; set; }
        /// <summary>
        /// The setter stores the page and passes it to the menu's MenuSelect. The form only changes
        /// page when the menu raises SelectPageChanged.
        /// </summary>
        public UnifiedBoxPages InitPage
        {
            get { return this._initPage; }
            set
            {
                this._initPage = value;
                this.menu.MenuSelect(value);
            }
        }

		public frmUnifiedBox()
			: this(UnifiedBoxPages.RecvMessage, null)
		{
		}

		/// <summary>
		/// Order matters here. The menu groups, the page tags and the subscriptions are all in
		/// place before InitPage triggers the first selection.
		/// </summary>
		public frmUnifiedBox(UnifiedBoxPages initPage, String initSearchText)
        {
            this.InitializeComponent();
			this.Icon = ResManager.GetIcon("unifiedbox");
			this.Text = "통합보관함";

			this.SuspendLayout();

			// 초기화
			this.menu.SelectPageChanged += this.menu_SelectPageChanged;

            this.menu.AddGroupMenu(UnifiedBoxGroupPage.Message);
			this.menu.AddGroupMenu(UnifiedBoxGroupPage.Chat);
            // The call pages below are reached through their group: all, missed, received, dialled.
            this.menu.AddGroupMenu(UnifiedBoxGroupPage.Call);
            // The IP-phone text pages (received and sent) are reached through their group too.
            this.menu.AddGroupMenu(UnifiedBoxGroupPage.IPTMessage);

            // Only the menu group depends on the SMS permission. The sendSMSHistoryBox page is
            // registered below either way.
            if (MyInfo.Instance.Auth.Sms)
            {
                this.menu.AddGroupMenu(UnifiedBoxGroupPage.SMSMessage);
            }


            // Fill docking replaces the designer's Top docking, so all pages overlap and
            // BringToFront decides which one is visible.
            this.sendMessageBox.Dock = DockStyle.Fill;
            this.sendMessageBox.Tag = UnifiedBoxPages.SendMessage;
            this._pageControls.Add(this.sendMessageBox);

            this.recvMessageBox.Dock = DockStyle.Fill;
            this.recvMessageBox.Tag = UnifiedBoxPages.RecvMessage;
            this._pageControls.Add(this.recvMessageBox);

            // chatHistoryBox stays null when the designer's InitializeChatHistoryBox threw
            // TypeLoadException. The page is then simply left out of _pageControls.
            if (this.chatHistoryBox != null)
            {
                this.chatHistoryBox.Dock = DockStyle.Fill;
                this.chatHistoryBox.Tag = UnifiedBoxPages.ChatHistory;
                this._pageControls.Add(this.chatHistoryBox);
            }

            this.callAllHistoryBox.Dock = DockStyle.Fill;
            this.callAllHistoryBox.Tag = UnifiedBoxPages.AllCall;
            // The call pages raise deletions and double-clicks to the form, which updates the
            // other call lists itself.
            this.callAllHistoryBox.CallDeleteRequested += this.CallListDelete;
            this.callAllHistoryBox.ListViewDoubleClick += this.CallListViewDoubleClick;
            this._pageControls.Add(this.callAllHistoryBox);

            this.callMissedHistoryBox.Dock = DockStyle.Fill;
            this.callMissedHistoryBox.Tag = UnifiedBoxPages.MissedCall;
            this.callMissedHistoryBox.CallDeleteRequested += this.CallListDelete;
            this.callMissedHistoryBox.ListViewDoubleClick += this.CallListViewDoubleClick;
            this._pageControls.Add(this.callMissedHistoryBox);

            this.callSendHistoryBox.Dock = DockStyle.Fill;
            this.callSendHistoryBox.Tag = UnifiedBoxPages.SendCall;
            this.callSendHistoryBox.CallDeleteRequested += this.CallListDelete;
            this.callSendHistoryBox.ListViewDoubleClick += this.CallListViewDoubleClick;
            this._pageControls.Add(this.callSendHistoryBox);

            this.callRecvHistoryBox.Dock = DockStyle.Fill;
            this.callRecvHistoryBox.Tag = UnifiedBoxPages.RecvCall;
            this.callRecvHistoryBox.CallDeleteRequested += this.CallListDelete;
            this.callRecvHistoryBox.ListViewDoubleClick += this.CallListViewDoubleClick;
            this._pageControls.Add(this.callRecvHistoryBox);

            this.recvIptSMSHistoryBox.Dock = DockStyle.Fill;
            this.recvIptSMSHistoryBox.Tag = UnifiedBoxPages.IPTRecvMessage;
            this._pageControls.Add(this.recvIptSMSHistoryBox);

            this.sendIptSMSHistoryBox.Dock = DockStyle.Fill;
            this.sendIptSMSHistoryBox.Tag = UnifiedBoxPages.IPTSendMessage;
            this._pageControls.Add(this.sendIptSMSHistoryBox);

            this.sendSMSHistoryBox.Dock = DockStyle.Fill;
            this.sendSMSHistoryBox.Tag = UnifiedBoxPages.SMSSendMessage;
            this._pageControls.Add(this.sendSMSHistoryBox);

            this.FormClosing += this.frmUnifiedBox_FormClosing;
            // Runs before any page is current, so the text is only stored in the page's search bar
            // and no search is clicked here.
            this.SetInitSearchText(initPage, initSearchText);
            // The page asks for its list at once, and its reply is shown through the window
            // (BeginInvoke), so the window is made first.
            this.CreateHandle();
            // Selecting the initial page goes through the menu, which needs the handle created
            // just above.
            this.InitPage = initPage;

            this.ResumeLayout();

            // Suspend 이후 Layout 이벤트에서 처리되는 Layout 로딩 이벤트를 마지막에 처리하기 위해
            foreach (UnifiedBoxControlBase box in this._pageControls)
            {
                box.InitializeColumnHeader();
            }
        }

        /// <summary>
        /// These forward a child's mouse events to the form's own On* handlers. The event args are
        /// passed unchanged, so coordinates stay relative to the sender.
        /// </summary>
        private void InternalMouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }
        private void InternalMouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }
        private void InternalMouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }
        private void InternalMouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        /// <summary>
        /// 메뉴 선택
        /// </summary>
        private void menu_SelectPageChanged(object sender, UnifiedBoxMenuItemSelected e)
        {
            this.SelectPage(e.SelectPage);
        }

        /// <summary>
        /// Finds the first page whose Tag equals the requested page. If none matches, for example
        /// ChatHistory when chatHistoryBox is null, the current page stays as it is.
        /// </summary>
        public void SelectPage(UnifiedBoxPages page)
        {
            foreach (UnifiedBoxControlBase box in this._pageControls)
            {
                if ((UnifiedBoxPages)box.Tag == page)
                {
                    this.ChangeCurrentPage(box, page);

                    return;
                }
            }
        }

        /// <summary>
        /// The old page is unselected first so that only one page is ever selected. Choosing the
        /// same page again unselects it and then selects it again.
        /// </summary>
        private void ChangeCurrentPage(UnifiedBoxControlBase CurrentControl, UnifiedBoxPages page)
        {
            this.SuspendLayout();

            // 기존 페이지가 있는 경우 닫기
            if (this.CurrentSelectControl != null)
            {
                this.CurrentSelectControl.UnSelectUnifiedBoxPage();
            }

            // 현재 페이지로 변경
            this.CurrentSelectControl = CurrentControl;
            // Brings the page above the other fill-docked pages so that it is the one shown.
            this.CurrentSelectControl.BringToFront();
            this.CurrentSelectControl.SelectedUnifiedBoxPage(page);

            this.ResumeLayout();
        }

        /// <summary>
        /// 특정 페이지에 검색어를 주입한다
        /// </summary>
        public void SetInitSearchText(UnifiedBoxPages page, String initSearchText)
        {
            // Unlike SelectPage, this loop does not stop at the first match. A search is clicked
            // at once only when the matching page is already the current one.
            foreach (UnifiedBoxControlBase box in this._pageControls)
            {
                if ((UnifiedBoxPages)box.Tag == page)
                {
                    box.searchBar.SearchText = initSearchText;

                    if (box == this.CurrentSelectControl)
                    {
                        box.searchBar.Search_Click(null, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Hides and unselects any visible page. It then detaches four pages from the CafeCommand
        /// NotifyMessage event, so that event no longer holds references to them after the form
        /// closes.
        /// </summary>
        private void frmUnifiedBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (UnifiedBoxControlBase box in this._pageControls)
            {
                if (box.Visible == true)
                {
                    box.Visible = false;
                    box.UnSelectUnifiedBoxPage();
                }
            }

            SystemLoader.CafeCommand.NotifyMessage -= this.recvMessageBox.CafeCommand_AlertMessage;
            SystemLoader.CafeCommand.NotifyMessage -= this.sendMessageBox.CafeCommand_AlertMessage;
            SystemLoader.CafeCommand.NotifyMessage -= this.recvIptSMSHistoryBox.CafeCommand_AlertMessage;
            SystemLoader.CafeCommand.NotifyMessage -= this.sendIptSMSHistoryBox.CafeCommand_AlertMessage;
        }

        #region 통화이력
        /// <summary>
        /// The CallDeleteEventArgs arrives as the sender, not as e. On failure the user is told and
        /// no list is touched.
        /// </summary>
        private void CallListDelete(object sender, EventArgs e)
        {
            CallDeleteEventArgs result = (CallDeleteEventArgs)sender;
            if (result.Success == false)
            {
                MessageBox.Show("통화이력 삭제에 실패하였습니다.");
                return;
            }

            // Example: an All, RecvSend or Missed result updates only callAllHistoryBox. Any other
            // type updates the missed, received and dialled lists.
            if (result.CallType == CallType.All || result.CallType == CallType.RecvSend || result.CallType == CallType.Missed)
            {
                //전체 일때는 모든 이력류 동일하게 다 지우고
                this.callAllHistoryBox.CallDeleteCompleted(result);
            }
            else
            {
                //부재중 수신 발신 이력 리스트에서 지우고
                this.callMissedHistoryBox.CallDeleteCompleted(result);
                this.callRecvHistoryBox.CallDeleteCompleted(result);
                this.callSendHistoryBox.CallDeleteCompleted(result);
            }

            MessageBox.Show("통화이력 삭제가 완료 되었습니다.");
        }

        /// <summary>
        /// The hit subitem's index is used as the column index. The column's Name then decides the
        /// action, and other columns are ignored.
        /// </summary>
        private void CallListViewDoubleClick(object sender, MouseEventArgs e)
        {
            ListView _sender = (ListView)sender;
            var info = _sender.HitTest(e.X, e.Y);
            int subIndex = info.Item.SubItems.IndexOf(info.SubItem); // 서브아이템 인덱스
            String colName = _sender.Columns[subIndex].Name;

            switch (colName)
            {
                case "memo":
                    // The memo case takes its row from FocusedItem, while the targetTel case uses
                    // the first selected item.
                    int index = _sender.FocusedItem.Index;
                    ListViewItem lvitem = _sender.Items[index];
                    CallData callJson = lvitem.Tag as CallData;
                    this.onShowMemoModfy(callJson);
                    return;
                case "targetTel":
                    lvitem = _sender.SelectedItems[0];
                    callJson = lvitem.Tag as CallData;
                    RequestCall(callJson.phoneNumber);
                    return;

            }

        }

        /// <summary>
        /// Does nothing for a row whose Tag is not CallData.
        /// </summary>
        private void onShowMemoModfy(CallData _callData)
        {
            if (_callData == null)
            {
                return;
            }

            var setup = new frmCallMemoModify(_callData);

            // Forms with the same title as the new editor are first copied to a list and then
            // closed. Closing them while enumerating Application.OpenForms would change the
            // collection mid-loop.
            var forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
            {
                if (form.Text == setup.Text)
                {
                    forms.Add(form);
                }
            }

            foreach (Form form in forms)
            {
                form.Close();
            }

            setup.StartPosition = FormStartPosition.CenterParent;
            setup.MemoSaveClick += delegate(object snd, McidMemoEventArgs ev) //메모 모디파이 할곳연결
            {
                // Subscribes to the completion event just before sending the request. The local
                // CallData memo is updated at once, without waiting for the reply.
                SystemLoader.CafeCommand.CallMemoModifyCompleted += this.ModifyMemoCompleted;
                SystemLoader.CafeCommand.SetCallMemo(this, ev.CallId, ev.Memo);

                _callData.memo = ev.Memo;
            };

            setup.Show(this);
        }

        private void ModifyMemoCompleted(object sender, CommandEventArgs e)
        {
            // The handler removes itself, so each save handles exactly one completion reply.
            SystemLoader.CafeCommand.CallMemoModifyCompleted -= this.ModifyMemoCompleted;

            CallMemoModifyEventArgs result = e as CallMemoModifyEventArgs;

            // The edited memo is pushed to all four call lists, whichever page the edit started
            // from.
            this.ModifyListViewMemo(result);
        }

        private void ModifyListViewMemo(CallMemoModifyEventArgs e)
        {
            this.callAllHistoryBox.CallMemoModifyCompleted(e);
            this.callMissedHistoryBox.CallMemoModifyCompleted(e);
            this.callRecvHistoryBox.CallMemoModifyCompleted(e);
            this.callSendHistoryBox.CallMemoModifyCompleted(e);
        }

        private void RequestCall(string _phoneNumber)
        {
            // Places the call only when the phone is idle. When it is ringing or active, a
            // "hangup" bar item and its ActionEventArgs are built; any other status does nothing.
            if (MyInfo.Instance.PhoneStatus == PhoneStatusType.Idle)
            {
                PhoneActionHandler.CallPhoneCall(this, this, _phoneNumber);
            }
            else if (MyInfo.Instance.PhoneStatus == PhoneStatusType.Ring || MyInfo.Instance.PhoneStatus == PhoneStatusType.Active)
            {
                UxBarItem item = new UxBarItem("control", string.Empty, "hangup");

                ActionEventArgs args = new ActionEventArgs(this, this, item, null);
            }
        }
        #endregion
    }
}
