using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Handler;
using Dorverix.Windows;
using TreeNode = Dorverix.Windows.Forms.TreeNode;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CafeMessenger.Tests.Organization
{
    /// <summary>
    /// The exe's rules under the organisation tree: a group's members, fetched when it opens, hang
    /// under it; which items of the user context menu a selection shows; the group name the group
    /// editor takes.
    /// </summary>
    public class TreeRuleTests
    {
        [Fact]
        public void Tree_HangsTheMembersOfAnOpenedGroupUnderIt()
        {
            GroupTable groups = new GroupTable();
            groups.Rows.Add((byte)2, 22, "Dorverix", 0, -1, 1, 3);
            UserTable users = new UserTable();
            using (OrganizationTreeView tree = new OrganizationTreeView())
            {
                tree.Initialize();
                tree.GroupTopValue = 0;
                tree.GroupRootValue = 0;
                tree.SetData(groups, users);
                tree.DataBind();
                TreeNode top = Assert.Single(tree.Nodes.Cast<TreeNode>());
                top.IsExpanded = true;

                // The reply to the opened group's user list, merged as DataManager does, then bound
                // from that group as MainTreePage does.
                GroupTable received = new GroupTable();
                received.Rows.Add((byte)2, 23, "Development", 22, -1, 1, 2);
                groups.Merge(received);
                DataRow kim = users.NewRow();
                kim[UserTable.COL_USER_ID] = "kim";
                kim[UserTable.COL_USER_NM] = "Kim";
                kim[UserTable.COL_GROUP_ID] = 22;
                kim[UserTable.COL_USER_TYPE] = (byte)1;
                users.Rows.Add(kim);
                tree.GroupTopValue = 22;
                tree.DataBind();

                Assert.Equal(new[] { "Development", "Kim" }, top.Nodes.Cast<TreeNode>().Select(n => n.Name).OrderBy(t => t));
                Assert.Equal(3, tree.Count);
            }
        }

        /// <summary>
        /// DataManager finds a user's row, for the floating window, the memo or the delete, by the
        /// id: the colleague's own row, or the buddy list's row that refers to them.
        /// </summary>
        [Fact]
        public void DataManager_FindsAUsersRowOrTheBuddyRowThatRefersToThem()
        {
            UserTable users = new UserTable();
            DataRow park = users.NewRow();
            park[UserTable.COL_USER_ID] = "park";
            park[UserTable.COL_USER_TYPE] = (byte)1;
            users.Rows.Add(park);
            DataRow buddy = users.NewRow();
            buddy[UserTable.COL_USER_ID] = "kim";
            buddy[UserTable.COL_REF_USER_ID] = "kim";
            buddy[UserTable.COL_USER_TYPE] = (byte)2;
            users.Rows.Add(buddy);

            Assert.Same(park, Dorverix.CafeMessenger.Manager.DataManager.GetUserDataRow(users, "park"));
            Assert.Same(buddy, Dorverix.CafeMessenger.Manager.DataManager.GetUserDataRow(users, "kim"));
            Assert.Null(Dorverix.CafeMessenger.Manager.DataManager.GetUserDataRow(users, "lee"));
        }

        /// <summary>
        /// The items of the user context menu ("Sid.Mnu_UserContext") whose visible condition the
        /// tree's condition meets, as ContextMenuHandler checks them.
        /// </summary>
        private static string[] VisibleItems(string treeCondition)
        {
            ConditionInfo selection = ConditionInfo.FromString(treeCondition);
            return Localizer.GetString("Sid.Mnu_UserContext").Split(',')
                .Select(id => JObject.Parse(Localizer.GetString(id)))
                .Where(item => selection.Check(ConditionInfo.FromString((string)item["vc"])))
                .Select(item => (string)item["ac"]).ToArray();
        }

        [Fact]
        public void ContextMenu_ShowsWhatTheSelectionInTheTreeAllows()
        {
            // The conditions as MainTreePage.GetCondition gives them.
            Assert.Equal(new[] { "chatting", "write_message", "write_sms", "phone_call", "phone_call", "conf_call", "video_conference_appoint", "user_info", "floating", "alias_edit", "set_alarm", "remote_req", "screen_share", "shortcut", "user_join" },
                VisibleItems("g_edit:false,u_edit:false,user:user,group:empty,sel:single,usta:online,me:false"));
            Assert.Equal(new[] { "chatting", "write_message", "write_sms", "video_conference_appoint", "user_info", "floating", "alias_edit", "user_join" },
                VisibleItems("g_edit:false,u_edit:false,user:user,group:empty,sel:single,me:true"));
            Assert.Equal(new[] { "chatting", "write_message", "group_join" },
                VisibleItems("g_edit:false,u_edit:false,group:orggroup,user:empty,sel:single"));
            Assert.Equal(new[] { "chatting", "write_message", "user_add", "group_add", "group_modify", "group_delete", "go_root" },
                VisibleItems("g_edit:true,u_edit:true,group:personalcontact,user:empty,sel:single"));
            Assert.Equal(new[] { "chatting", "write_message", "write_sms", "phone_call", "phone_call", "conf_call", "video_conference_appoint", "user_info", "floating", "alias_edit", "set_alarm", "remote_req",
                "screen_share", "shortcut", "user_join", "user_add", "user_modify", "user_delete", "group_add", "go_root" },
                VisibleItems("g_edit:true,u_edit:true,user:personal,group:empty,sel:single,me:false"));
            Assert.Equal(new[] { "chatting", "write_message", "write_sms", "video_conference_appoint", "user_join", "user_add", "user_delete", "group_add", "go_root" },
                VisibleItems("g_edit:true,u_edit:true,user:unknown,group:empty,sel:multi"));
        }

        /// <summary>
        /// The Contacts page names a selected personal contact (a Personal row of the user's own,
        /// no colleague behind it) "user:personal", so its menu offers Edit contact; a colleague
        /// of the organisation tree gets no Edit contact.
        /// </summary>
        [Fact]
        public void ContextMenu_OfAPersonalContactOffersEditContact()
        {
            GroupTable groups = new GroupTable();
            groups.Rows.Add((byte)3, 101, "Partners", 2, -1, 1, 1);
            UserTable users = new UserTable();
            DataRow contact = users.NewRow();
            contact[UserTable.COL_USER_ID] = "p1001";
            contact[UserTable.COL_REF_USER_ID] = string.Empty;
            contact[UserTable.COL_USER_NM] = "Han Mira";
            contact[UserTable.COL_GROUP_ID] = 101;
            contact[UserTable.COL_USER_TYPE] = (byte)2;
            users.Rows.Add(contact);
            CoreUtils.RootPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar);
            LogUtil.InitializeManualLog(CoreUtils.RootPath);
            using (SystemLoader loader = new SystemLoader(false))
            {
                loader.Start();
                using (MainTreePage page = MainTreePage.FromMainPageInfo(MainPageInfo.Read(Localizer.GetString("Sid.MainP_Personal"))))
                {
                    IntPtr handle = page.Handle;
                    page.SetData(groups, users);
                    page.DataBind();
                    page.Nodes[0].IsExpanded = true;
                    // A click selects the node into the page's selection list.
                    page.SelectedIndex = 1;
                    page.SelectedNodes.Add(page.SelectedNode);

                    Assert.Same(contact, page.SelectedNode.RefDataRow);
                    string condition = page.GetCondition();
                    Assert.True(VisibleItems(condition).Contains("user_modify"), condition);
                }
            }
            Assert.DoesNotContain("user_modify", VisibleItems("g_edit:false,u_edit:false,user:ucuser,group:empty,sel:single,me:false"));
        }

        /// <summary>
        /// The buddy list and the contacts are both Personal trees: with the Contacts tab opened
        /// first, the hidden Buddies page keeps out the contact groups, and shows its own when
        /// opened.
        /// </summary>
        [Fact]
        public void Pages_TheContactsOpenedFirstLeaveTheBuddyPageItsOwnGroups()
        {
            using (Settings.Messenger messenger = new Settings.Messenger())
            {
                messenger.LogIn("kim");
                int added = 0;
                EventHandler<Dorverix.CafeMessenger.Commands.Events.GroupEventArgs> onAdd = (s, e) => added++;
                SystemLoader.CafeCommand.GroupInfoChanged += onAdd;
                SystemLoader.CafeCommand.GroupAdd(this, 3, "Friends", Dorverix.CafeMessenger.Data.GroupType.Personal);
                SystemLoader.CafeCommand.GroupAdd(this, 2, "Partners", Dorverix.CafeMessenger.Data.GroupType.Personal);
                Settings.Messenger.Until(() => added == 2);
                SystemLoader.CafeCommand.GroupInfoChanged -= onAdd;

                using (MainTreePage buddies = MainTreePage.FromMainPageInfo(MainPageInfo.Read(Localizer.GetString("Sid.MainP_Buddy"))))
                using (MainTreePage contacts = MainTreePage.FromMainPageInfo(MainPageInfo.Read(Localizer.GetString("Sid.MainP_Personal"))))
                {
                    foreach (MainTreePage page in new[] { buddies, contacts })
                    {
                        IntPtr handle = page.Handle;
                        page.Visible = false;
                    }
                    contacts.PageShow();
                    Settings.Messenger.Until(() => contacts.Nodes.Count > 0);
                    Assert.Equal(0, buddies.Nodes.Count);

                    contacts.PageClosed();
                    buddies.PageShow();
                    Settings.Messenger.Until(() => buddies.Nodes.Count > 0);
                    Assert.Equal(new[] { "Friends" }, buddies.Nodes.Cast<TreeNode>().Select(n => n.Name));
                    Assert.Equal(new[] { "Partners" }, contacts.Nodes.Cast<TreeNode>().Select(n => n.Name));
                }
            }
        }

        /// <summary>
        /// Adding an organisation group to the buddy list shows its result once (the Buddies and
        /// the Contacts pages are both Personal trees; each takes only its own root's), and a
        /// failing add names the group and why.
        /// </summary>
        [Fact]
        public void GroupJoin_ShowsItsResultOnce_AFailureNamesTheGroup()
        {
            using (Settings.Messenger messenger = new Settings.Messenger())
            {
                messenger.LogIn("kim");
                using (MainTreePage buddies = MainTreePage.FromMainPageInfo(MainPageInfo.Read(Localizer.GetString("Sid.MainP_Buddy"))))
                using (MainTreePage contacts = MainTreePage.FromMainPageInfo(MainPageInfo.Read(Localizer.GetString("Sid.MainP_Personal"))))
                using (Timer timer = new Timer() { Interval = 100 })
                {
                    // The boxes come on the command's thread: each is read and answered there.
                    var texts = new System.Collections.Concurrent.ConcurrentQueue<string>();
                    timer.Tick += (s, e) =>
                    {
                        foreach (DevExpress.XtraEditors.XtraMessageBoxForm box in Application.OpenForms.OfType<DevExpress.XtraEditors.XtraMessageBoxForm>().Where(f => f.Visible && f.Tag == null).ToArray())
                        {
                            box.Tag = box;
                            box.BeginInvoke((MethodInvoker)(() => { texts.Enqueue(box.Controls[0].Controls.OfType<Label>().Single().Text); box.DialogResult = DialogResult.OK; }));
                        }
                    };
                    timer.Start();
                    GroupTable org = new GroupTable();
                    org.Rows.Add((byte)2, 24, "Sales", 22, -1, 2, 2);
                    GroupInfo[] sales = { new GroupInfo(org.Rows[0]) };
                    for (int i = 1; i <= 2; i++)
                    {
                        Dorverix.CafeMessenger.Manager.ActionManager.ActionProc(messenger.Main, new ActionEventArgs(messenger.Main, null, "group_join", sales));
                        Settings.Messenger.Until(() => texts.Count >= i);
                    }
                    DateTime end = DateTime.Now.AddSeconds(1);
                    Settings.Messenger.Until(() => DateTime.Now > end);
                    Assert.Equal(new[] { Localizer.GetString("Sid.Frm_GJoin_Success") + "\r\n\r\n",
                        Localizer.GetString("Sid.Frm_GJoin_Fail") + "\r\n\r\nSales: The group is in the list already.\r\n" }, texts);
                }
            }
        }

        /// <summary>
        /// File > Import Sametime buddy list: the user's buddy list file found, the import, once
        /// confirmed, empties the buddy list and sends the file to the site manager in a hidden note.
        /// </summary>
        [Fact]
        public void BuddyImport_SendsTheFoundBuddyListFileToTheSiteManager()
        {
            Assert.Contains("Sid.Mnu_BuddyImport", Localizer.GetString("Sid.Mnu_Files"));
            Assert.Equal("buddy_import", (string)JObject.Parse(Localizer.GetString("Sid.Mnu_BuddyImport"))["ac"]);
            using (Settings.Messenger messenger = new Settings.Messenger())
            {
                messenger.LogIn("kim");
                SystemLoader.SiteInfo.Program.ManagerId = "LEE";
                bool added = false;
                EventHandler<Dorverix.CafeMessenger.Commands.Events.GroupEventArgs> onAdd = (s, e) => added = true;
                SystemLoader.CafeCommand.GroupInfoChanged += onAdd;
                SystemLoader.CafeCommand.GroupAdd(this, 3, "Friends", Dorverix.CafeMessenger.Data.GroupType.Personal);
                Settings.Messenger.Until(() => added && Dorverix.CafeMessenger.Manager.DataManager.Group.Select("pID = 3").Length == 1);
                SystemLoader.CafeCommand.GroupInfoChanged -= onAdd;
                string folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Mauminfo", "XMessenger", "BuddyList");
                System.IO.Directory.CreateDirectory(folder);
                System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "BuddyList(KIM).bak"), "LEE,PARK");

                var texts = new System.Collections.Generic.List<string>();
                using (Timer timer = new Timer() { Interval = 100 })
                {
                    // The confirmation is answered Yes, the end notice OK.
                    timer.Tick += (s, e) =>
                    {
                        foreach (DevExpress.XtraEditors.XtraMessageBoxForm box in Application.OpenForms.OfType<DevExpress.XtraEditors.XtraMessageBoxForm>().ToArray())
                        {
                            texts.Add(box.Controls[0].Controls.OfType<Label>().Single().Text);
                            box.DialogResult = DialogResult.Yes;
                        }
                    };
                    timer.Start();
                    Dorverix.CafeMessenger.Manager.ActionManager.ActionProc(messenger.Main, new ActionEventArgs(messenger.Main, null, "buddy_import"));
                    Settings.Messenger.Until(() => texts.Count == 2);
                }
                Assert.Equal(new[] { Localizer.GetString("Sid.Frm_BuddyUpload_Confirm"), Localizer.GetString("Sid.Frm_BuddyUpload_Complete") }, texts);
                Assert.Empty(Dorverix.CafeMessenger.Manager.DataManager.Group.Select("pID = 3"));
                System.IO.File.Delete(System.IO.Path.Combine(folder, "BuddyList(KIM).bak"));
            }
        }

        /// <summary>
        /// A double-click on a user runs the environment's default action: here the message window
        /// to them.
        /// </summary>
        [Fact]
        public void DoubleClick_RunsTheDefaultActionOfTheEnvironment()
        {
            using (Settings.Messenger messenger = new Settings.Messenger())
            {
                // The program folder's blank picture, which the message window's receiver list shows.
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(messenger.Root, "Picture"));
                System.IO.File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Picture", "PhotoNone.ucx"), System.IO.Path.Combine(messenger.Root, "Picture", "PhotoNone.ucx"));
                messenger.LogIn("kim");
                SystemLoader.Environment.Basic.DoubleClickAction = DoubleClickAction.WriteMessage;
                UserInfo lee = new UserInfo() { ID = "LEE", Name = "Lee Jiwon" };
                Dorverix.CafeMessenger.Manager.ActionManager.ActionProc(messenger.Main, new ActionEventArgs(messenger.Main, null, "double_click", new[] { lee }));
                Settings.Messenger.Until(() => Application.OpenForms.OfType<frmWriteMessage>().Any());
                Application.OpenForms.OfType<frmWriteMessage>().Single().Close();
            }
        }

        /// <summary>
        /// The user menu's User details opens the user's card, which closes, and opens again.
        /// </summary>
        [Fact]
        public void UserDetails_OpenTheUsersCardWhichCloses()
        {
            using (Settings.Messenger messenger = new Settings.Messenger())
            {
                messenger.LogIn("kim");
                UserInfo lee = new UserInfo() { ID = "LEE", Name = "Lee Jiwon" };
                for (int i = 0; i < 2; i++)
                {
                    Dorverix.CafeMessenger.Manager.ActionManager.ActionProc(messenger.Main, new ActionEventArgs(messenger.Main, null, "user_info", new[] { lee }));
                    Settings.Messenger.Until(() => Application.OpenForms.OfType<frmUserDetailInfoDragAble>().Any());
                    frmUserDetailInfoDragAble card = Application.OpenForms.OfType<frmUserDetailInfoDragAble>().Single();
                    Assert.Equal("LEE", card.OriginUserId);
                    Assert.Contains("Lee Jiwon", card.Text);
                    card.Close();
                    Assert.Empty(Application.OpenForms.OfType<frmUserDetailInfoDragAble>());
                }
            }
        }

        /// <summary>
        /// With two users' cards open, a memo saved on one card is told once and leaves the other
        /// card's memo as it was.
        /// </summary>
        [Fact]
        public void UserDetails_AMemoSavedOnOneCardLeavesTheOtherCardsMemo()
        {
            using (Settings.Messenger messenger = new Settings.Messenger())
            using (Timer timer = new Timer() { Interval = 100 })
            {
                messenger.LogIn("kim");
                foreach (string id in new[] { "LEE", "PARK" })
                    Dorverix.CafeMessenger.Manager.ActionManager.ActionProc(messenger.Main, new ActionEventArgs(messenger.Main, null, "user_info", new[] { new UserInfo() { ID = id } }));
                Settings.Messenger.Until(() => Application.OpenForms.OfType<frmUserDetailInfoDragAble>().Count() == 2);
                frmUserDetailInfoDragAble lee = Application.OpenForms.OfType<frmUserDetailInfoDragAble>().Single(f => f.OriginUserId == "LEE");
                frmUserDetailInfoDragAble park = Application.OpenForms.OfType<frmUserDetailInfoDragAble>().Single(f => f.OriginUserId == "PARK");
                string parksMemo = Settings.Messenger.Find<TextBox>(park, "txtMemo").Text;
                var told = new System.Collections.Generic.List<string>();
                timer.Tick += (s, e) =>
                {
                    foreach (DevExpress.XtraEditors.XtraMessageBoxForm box in Application.OpenForms.OfType<DevExpress.XtraEditors.XtraMessageBoxForm>().Where(f => f.Visible).ToArray())
                    {
                        told.Add(box.Controls[0].Controls.OfType<Label>().Single().Text);
                        box.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();

                Settings.Messenger.Find<TextBox>(lee, "txtMemo").Text = "call back after three";
                Settings.Messenger.Click(Settings.Messenger.Find<Control>(lee, "btnSave"));
                Settings.Messenger.Until(() => told.Count > 0);
                DateTime end = DateTime.Now.AddSeconds(1);
                Settings.Messenger.Until(() => DateTime.Now > end);

                Assert.Equal(new[] { Localizer.GetString("Sid.Frm_Contact_MemoEdit_Success") }, told);
                Assert.Equal("call back after three", Settings.Messenger.Find<TextBox>(lee, "txtMemo").Text);
                Assert.Equal(parksMemo, Settings.Messenger.Find<TextBox>(park, "txtMemo").Text);
                lee.Close();
                park.Close();
            }
        }

        /// <summary>
        /// Chat shortcut on the desktop: the link starts the messenger with the shortcut option of
        /// the user, whose request the running messenger takes once (under Mono the message cannot
        /// reach the other process's window, so the test takes the request).
        /// </summary>
        [Fact]
        public void ChatShortcut_StartsTheMessengerWithARequestForTheUser()
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            System.IO.Directory.CreateDirectory(desktop);
            string link = System.IO.Path.Combine(desktop, "Lee Jiwon.lnk");
            System.IO.File.Delete(link);
            ChatShortcutHandler.CreateUserShortcut("Lee Jiwon", "LEE");
            byte[] bytes = System.IO.File.ReadAllBytes(link);
            string text = System.Text.Encoding.Unicode.GetString(bytes) + System.Text.Encoding.Unicode.GetString(bytes, 1, bytes.Length - 1);
            string arguments = System.Text.RegularExpressions.Regex.Match(text, "t=SC,i=LEE,p=[0-9a-f]{32}").Value;
            AutoLoginOption option = (AutoLoginOption)new StartupAction(new[] { arguments }, false).ApplyStartupAction();
            Assert.Equal(RunOptionType.Shortcut, option.RunType);

            ChatShortcutHandler.SendRequest(option.Id, option.Password);
            // The request's folder, under the user's documents and named after the program.
            string folder = (string)typeof(ChatShortcutHandler).GetMethod("GetPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            string request = System.IO.Directory.GetFiles(folder, "chat*.tmp").OrderBy(System.IO.File.GetLastWriteTime).Last();
            uint wParam = uint.Parse(System.IO.Path.GetFileNameWithoutExtension(request).Split('_')[1]);
            Assert.Equal("LEE", ChatShortcutHandler.GetChatUserId(wParam));
            Assert.Equal(string.Empty, ChatShortcutHandler.GetChatUserId(wParam));
            System.IO.File.Delete(link);
        }

        /// <summary>
        /// A new group needs a name: OK stays disabled until the name holds more than blanks, and
        /// the dialog does not close as OK without one.
        /// </summary>
        [Fact]
        public void GroupEdit_TakesNoEmptyName()
        {
            using (frmGroupEdit form = new frmGroupEdit("Buddy list", EditMode.Insert))
            {
                TextBox name = form.Controls.Find("txtGroupName", true).OfType<TextBox>().Single();
                Button ok = form.Controls.Find("btnOK", true).OfType<Button>().Single();
                Assert.False(ok.Enabled);
                name.Text = "   ";
                Assert.False(ok.Enabled);
                name.Text = "Friends";
                Assert.True(ok.Enabled);

                form.Show();
                name.Text = string.Empty;
                form.DialogResult = DialogResult.OK;
                form.Close();
                Assert.True(form.Visible);
                name.Text = "Friends";
                form.DialogResult = DialogResult.OK;
                form.Close();
                Assert.False(form.Visible);
            }
        }
    }
}
