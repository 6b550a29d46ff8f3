/*
 * Builds one shared DevExpress popup menu for a set of controls, and each time it is about to
 * show, decides which items are visible and enabled for the control it was opened on.
 * QueryShowPopupMenu asks that control, through ISupportContextMenu, for a condition string, its
 * selected users and its groups, and keeps them in instance state. It then runs ConditionChecker
 * over every item link and one level of sub-links. The static IsGroup and IsUser flags are read
 * here but never set in this class; they decide which of that data is fetched. A later click
 * reuses the stored control, users and groups to build ActionEventArgs, and the control gets the
 * first chance to handle the action before ActionManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using DevExpress.XtraBars;
using Dorverix.CafeMessenger.Data;
using Dorverix.Windows.Forms;
using Dorverix.CafeMessenger.Manager;
using TreeNode = Dorverix.Windows.Forms.TreeNode;

namespace Dorverix.CafeMessenger.Handler
{
    class ContextMenuHandler
    {
        PopupMenu _contextMenu;
        BarManager _barManager;
        /// <summary>
        /// Set on every menu query, including to null when the control lacks the interface, so
        /// ItemClick always refers to the most recent query.
        /// </summary>
        ISupportContextMenu _lastSupport;

        /// <summary>
        /// Static, so these flags are shared by every instance of this handler.
        /// </summary>
        public static bool GroupEditable { get; set; }
        public static bool UserEditable { get; set; }
        public static bool IsGroup { get; set; }
        public static bool IsUser { get; set; }
        public static bool IsUcUser { get; set; }
        public static bool IsEmpty { get; set; }

        public Data.Info.UserInfo[] Users { get; private set; }
        /// <summary>
        /// Overwritten only when IsGroup is true, so with IsGroup false it keeps whatever an
        /// earlier query stored.
        /// </summary>
        public object Groups { get; private set; }

        public ContextMenuHandler(Control owner, IContainer components, Control[] controls)
        {
            // A null container is replaced so the bar manager and menu still have an owner, but
            // the new container is held only by this constructor.
            if (components == null)
            {
                components = new Container();
            }

            _barManager = new BarManager(components);
            _barManager.Form = owner;
            _barManager.QueryShowPopupMenu += QueryShowPopupMenu;

            _contextMenu = new PopupMenu(components);
            _contextMenu.Manager = _barManager;
            _contextMenu.BeforePopup += BeforePopup;
            _contextMenu.Popup += Popup;

            if (controls != null)
            {
                foreach (Control c in controls)
                {
                    // Every passed control shares the same menu instance, so item state from one
                    // query carries over until the next query recomputes it.
                    _barManager.SetPopupContextMenu(c, _contextMenu);
                }
            }

            UIUtils.SizeModeChanged += SizeModeChanged;
            // Fills the menu from the "Sid.Mnu_UserContext" definition and routes every item click
            // to ItemClick.
            BaseMenuUtils.CreatePopupMenu(_barManager, _contextMenu.ItemLinks, "Sid.Mnu_UserContext", ItemClick);
        }

        void QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
        {
            // 컨텍스트메뉴 표시대상이 컨트롤인지 확인(popupMenuShowing DataObject가 컨트롤인지 확인)
            ISupportContextMenu supportContextMenu = e.Control as ISupportContextMenu;

            // 마지막 메뉴 끌어오기
            _lastSupport = supportContextMenu;

            // Cancelling stops the menu for controls that cannot describe their context, and
            // _lastSupport is already null in that case.
            if (supportContextMenu == null)
            {
                e.Cancel = true;
                return;
            }

            ConditionInfo myInfo = ConditionInfo.FromString(supportContextMenu.GetCondition());

            // A condition string that does not parse also suppresses the menu.
            if (myInfo == null)
            {
                e.Cancel = true;
                return;
            }

            if (IsGroup)
            {
                Groups = supportContextMenu.GetGroupInfos();
            }

            Data.Info.UserInfo[] users = IsUser ? supportContextMenu.GetSelectedUserInfo() : null;
            // Single-user data is used only when exactly one user is selected; with three
            // selected, isUser is false, so caption binding and the call_transfer rule are
            // skipped.
            bool isUser = users != null && users.Length == 1;

            // These action names go to PowerHandler together with the whole item list, after
            // visibility and enabled state are set.
            List<string> onlyHasPowerActions = new List<string>();
            Users = users;
            onlyHasPowerActions.Add("chatting");
            onlyHasPowerActions.Add("write_sms");

            foreach (BarItemLink link in _contextMenu.ItemLinks)
            {
                UxBarItem item = link.Item.Tag as UxBarItem;

                if (item == null)
                {
                    continue;
                }

                // Items flagged invisible are hidden outright and never evaluated against the
                // condition.
                if (!item.Visible)
                {
                    link.Visible = item.Visible;
                    continue;
                }

                ConditionChecker(link, isUser, users, myInfo);

                // 서브메뉴가 있는 경우...
                if (link.Item.Visibility == BarItemVisibility.Always && link.Item.Enabled == true)
                {
                    // Sub-items are evaluated only when ConditionChecker left the parent always
                    // visible and enabled; otherwise they keep their previous state.
                    BarSubItem item1 = link.Item as BarSubItem;

                    if (item1 != null)
                    {
                        foreach (BarButtonItemLink subLink in item1.ItemLinks)
                        {
                            ConditionChecker(subLink, isUser, users, myInfo);
                        }
                    }
                }
            }

            // 기능 및 관리자 권한 체크
            PowerHandler.PowerCheck(_contextMenu.ItemLinks, !IsGroup, onlyHasPowerActions.ToArray());
        }

        /// <summary>
        /// Sets visibility from the control's condition against the item's condition, then takes
        /// one of three enable paths: data-bound single user, group chatting, or the item's own
        /// EnableCondition. Last, call_transfer overrides whatever those paths set.
        /// </summary>
        private void ConditionChecker(BarItemLink link, bool isUser, Data.Info.UserInfo[] users, ConditionInfo srcInfo)
        {
            UxBarItem item = link.Item.Tag as UxBarItem;

            ConditionInfo destInfo = ConditionInfo.FromString(item.VisibleConiditon);

            link.Visible = srcInfo.Check(destInfo);

            if (link.Visible && item.HasDataBinding && isUser)
            {
                var bindingInfo = item.BindingInfo;
                // DestType is compared case-insensitively, and binding runs only when the first
                // selected user has a row with that column.
                if (string.Compare(bindingInfo.DestType, "DataRow", true) == 0 && users[0].Row != null)
                {
                    var dr = users[0].Row;
                    if (dr.Table.Columns.Contains(bindingInfo.ColumnName))
                    {
                        // A database null leaves text empty, which later disables the item.
                        string text = string.Empty;
                        if (!dr.IsNull(bindingInfo.ColumnName))
                        {
                            text = dr[bindingInfo.ColumnName].ToString();
                        }

                        bool isNone = false;
                        // With a value present, "phone" reformats it for the caption, while "none"
                        // keeps the item's own caption but still enables the item.
                        if (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(bindingInfo.Format))
                        {
                            switch (bindingInfo.Format)
                            {
                                case "phone":
                                    text = CafeMessenger.Core.CoreUtils.ConvertPhoneNumber(text);
                                    break;
                                case "none":
                                    isNone = true;
                                    break;
                            }
                        }
                        else if (!string.IsNullOrEmpty(bindingInfo.Format))
                        {
                            // With no value, only "none" matters, and the item ends up disabled
                            // anyway because text is empty.
                            string format = bindingInfo.Format;
                            switch (format)
                            {
                                case "none":
                                    isNone = true;
                                    break;
                            }
                        }

                        // For example, column value "A-12" with no format gives caption "A-12" and
                        // enabled; an empty value gives the item's own caption and disabled.
                        link.Item.Caption = string.IsNullOrEmpty(text) ? item.Caption : (isNone ? item.Caption : text);
                        link.Item.Enabled = !string.IsNullOrEmpty(text);
                    }
                }
            }
            else if (link.Visible && IsGroup)
            {
                // In the group path only the chatting item gets a new Enabled value; other visible
                // items keep their previous one.
                if (item.Action == "chatting")
                {
                    if (Groups != null)
                    {
                        bool result = false;

                        // Chatting is enabled if any node is a group row with ChildCount above
                        // zero, or any other node has a direct child of type User. The inner break
                        // leaves only the child loop, but result stays true.
                        if (Groups is TreeNode[])
                        {
                            DataRow dr = null;
                            Data.Info.GroupInfo group = null;
                            foreach (TreeNode node in (Groups as TreeNode[]))
                            {
                                dr = node.RefDataRow;
                                if (dr != null && dr.Table is Data.DataTables.GroupTable)
                                {
                                    group = new Data.Info.GroupInfo(dr);
                                    if (group.ChildCount <= 0)
                                        continue;
                                    else
                                    {
                                        result = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (node.HasChild == true)
                                    {
                                        foreach (TreeNode child in node.Nodes)
                                        {
                                            if (child.NodeType == TreeNodeType.User)
                                            {
                                                result = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            link.Item.Enabled = result;
                        }
                        else if (Groups is Data.Info.GroupInfo[])
                        {
                            foreach (Data.Info.GroupInfo infos in (Groups as Data.Info.GroupInfo[]))
                            {

                            }
                        }
                    }
                    else
                    {
                        // No group data means chatting is disabled.
                        link.Item.Enabled = false;
                    }
                }
            }
            else if (link.Visible)
            {
                // Without an EnableCondition, a visible item is always enabled.
                if (!string.IsNullOrEmpty(item.EnableCondition))
                {
                    ConditionInfo destInfo2 = ConditionInfo.FromString(item.EnableCondition);
                    link.Item.Enabled = srcInfo.Check(destInfo2);
                }
                else
                {
                    link.Item.Enabled = true;
                }
            }
            // Runs after the branches above, so for call_transfer this result replaces the enabled
            // state they set.
            switch (item.Action)
            {
                case "call_transfer":
                    if (isUser)
                    {
                        // Transfer is allowed only when the selected user's phone is NA and the
                        // local user's phone is Idle.
                        link.Item.Enabled = (users[0].PhoneStatus == PhoneStatusType.NA && Dorverix.CafeMessenger.Data.Info.MyInfo.Instance.PhoneStatus == PhoneStatusType.Idle);
                    }
                    break;
            }
        }

        /// <summary>
        /// Recomputes item sizes for the whole menu whenever the UI size mode changes.
        /// </summary>
        void SizeModeChanged(object sender, EventArgs e)
        {
            if (_contextMenu != null)
            {
                BaseMenuUtils.ResetMenuSizeMode(_contextMenu.ItemLinks);
            }
        }

        /// <summary>
        /// Lets controls created after construction share the same menu and handlers.
        /// </summary>
        public void SetContextMenu(Control control)
        {
            _barManager.SetPopupContextMenu(control, _contextMenu);
        }

        void BeforePopup(object sender, CancelEventArgs e)
        {
        }

        void Popup(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Chooses helper data in increasing precedence: Groups, then Users if IsUser is set, then
        /// custom data from the last control for this action. With both flags true and no custom
        /// data, Users is sent.
        /// </summary>
        void ItemClick(object sender, ItemClickEventArgs e)
        {
            UxBarItem item = e.Item.Tag as UxBarItem;

            if (item == null)
            {
                return;
            }

            object helperInfo = null;

            if (IsGroup)
            {
                helperInfo = Groups;
            }

            if (IsUser)
            {
                helperInfo = Users;
            }

            if (_lastSupport != null && _lastSupport.HasCustomData(item.Action))
            {
                helperInfo = _lastSupport.GetCustomData(item.Action);
            }

            // The form is found from the bar manager's owner control, not from the control that
            // opened the menu.
            ActionEventArgs arg = new ActionEventArgs(_barManager.Form.FindForm(), e.Item, item, helperInfo);

            if (_lastSupport != null)
            {
                _lastSupport.ActionProc(sender, arg);
            }

            // ActionManager runs only when the control did not mark the action as handled.
            if (!arg.Handled)
            {
                ActionManager.ActionProc(sender, arg);
            }

        }
    }
}
