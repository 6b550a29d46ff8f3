using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.Windows.Forms;
using Xunit;
using static CafeMessenger.Tests.ProgramRun;

namespace CafeMessenger.Tests.Organization
{
    /// <summary>
    /// The organisation, buddy list and contacts jobs through CafeCommand over a NetworkClient, as
    /// SystemLoader joins them, against the messenger server stand-in on a free 127.0.0.1 port.
    /// </summary>
    public class OrganizationTests : ServerRun
    {
        // The root of the buddy list (MessengerActionHandler's MyChat root, GroupType.Personal).
        private const int Root = 3;

        /// <summary>
        /// The groups and users of a group, as the trees ask for them.
        /// </summary>
        private DataTable[] List(CafeCommand command, GroupType groupType, int groupId)
        {
            object owner = new object();
            BlockingCollection<DataTableEventArgs> lists = new BlockingCollection<DataTableEventArgs>();
            command.UserListRecevied += (s, e) => { if (e.Owner == owner) lists.Add(e); };
            command.GetUserList(owner, groupType, groupId, false);
            DataTableEventArgs args;
            Assert.True(lists.TryTake(out args, Wait), "no list from the server");
            return args.Tables;
        }

        private static string[] Column(DataTable table, string name)
        {
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[name])).OrderBy(v => v).ToArray();
        }

        private GroupInfo AddGroup(CafeCommand command, int parentId, string name)
        {
            GroupEventArgs args = Next<GroupEventArgs>(h => command.GroupInfoChanged += h, () => command.GroupAdd(this, parentId, name, GroupType.Personal));
            Assert.True(args.Success);
            return (GroupInfo)args.Info;
        }

        /// <summary>
        /// A tree node of a row of the table, as the trees hold them.
        /// </summary>
        private static TreeNode Node(DataTable table, params object[] values)
        {
            DataRow row = table.NewRow();
            for (int i = 0; i < values.Length; i += 2)
                row[(string)values[i]] = values[i + 1];
            table.Rows.Add(row);
            return new TreeNode(table is GroupTable ? TreeNodeType.Group : TreeNodeType.Item, "node", row);
        }

        [Fact]
        public void BuddyGroups_AddRenameMoveAndDelete_StayWithTheUserAcrossLogins()
        {
            CafeCommand lee = LogIn("lee");
            GroupInfo friends = AddGroup(lee, Root, "Friends");
            GroupInfo team = AddGroup(lee, Root, "Team");
            Assert.Equal(Root, team.ParentId);
            Assert.NotEqual(friends.GroupId, team.GroupId);

            GroupEventArgs renamed = Next<GroupEventArgs>(h => lee.GroupInfoChanged += h, () => lee.GroupModify(this, team.GroupId, GroupType.Personal, "Project team"));
            Assert.Equal(ActionType.Modify, renamed.ActionType);
            Assert.Equal("Project team", ((GroupInfo)renamed.Info).GroupName);

            TreeNodeMoveEventArgs move = new TreeNodeMoveEventArgs(Node(new GroupTable(), "gTY", (byte)GroupType.Personal, "gID", friends.GroupId),
                new[] { Node(new GroupTable(), "gTY", (byte)GroupType.Personal, "gID", team.GroupId) });
            UserMoveEventArgs moved = Next<UserMoveEventArgs>(h => lee.UserMoveCompleted += h, () => lee.UserMove(this, move));
            Assert.True(moved.Success);
            Assert.Equal(friends.GroupId, moved.DestID);
            Assert.Equal(team.GroupId.ToString(), Assert.Single(moved.Source).id);
            // go_root moves to a root node whose row is in no table.
            GroupTable rootTable = new GroupTable();
            DataRow root = rootTable.NewRow();
            root["gTY"] = GroupType.PersonalContacts;
            root["gID"] = Root;
            move = new TreeNodeMoveEventArgs(new TreeNode(TreeNodeType.Group, "Root", root), new[] { Node(new GroupTable(), "gTY", (byte)GroupType.Personal, "gID", friends.GroupId) });
            Assert.Equal(Root, Next<UserMoveEventArgs>(h => lee.UserMoveCompleted += h, () => lee.UserMove(this, move)).DestID);

            lee.Close();
            lee = LogIn("lee");
            // The buddy tree and the add-colleague dialog's group picker (UserGroup) list them.
            Assert.Equal(new[] { "Friends" }, Column(List(lee, GroupType.Personal, Root)[0], "gNM"));
            Assert.Equal(new[] { "Friends" }, Column(List(lee, GroupType.UserGroup, Root)[0], "gNM"));
            Assert.Equal(new[] { "Project team" }, Column(List(lee, GroupType.Personal, friends.GroupId)[0], "gNM"));
            Assert.Empty(List(LogIn("kim"), GroupType.Personal, Root)[0].Rows);

            GroupEventArgs deleted = Next<GroupEventArgs>(h => lee.GroupInfoChanged += h, () => lee.GroupDelete(this, GroupType.Personal, new[] { friends.GroupId }));
            Assert.Equal(ActionType.Delete, deleted.ActionType);
            Assert.Equal(friends.GroupId, Assert.Single((GroupInfo[])deleted.Info).GroupId);
            Assert.Empty(List(lee, GroupType.Personal, Root)[0].Rows);
        }

        [Fact]
        public void GroupAdd_OfANameTheParentHoldsAlready_FailsWithE1AndTheRequestedName()
        {
            CafeCommand lee = LogIn("lee");
            AddGroup(lee, Root, "Friends");

            GroupEventArgs args = Next<GroupEventArgs>(h => lee.GroupInfoChanged += h, () => lee.GroupAdd(this, Root, "Friends", GroupType.Personal));

            Assert.False(args.Success);
            Assert.Equal("e1", args.ResultCode);
            Assert.Equal("Friends", ((GroupInfo)args.Info).GroupName);
            Assert.Single(List(lee, GroupType.Personal, Root)[0].Rows);
        }

        [Fact]
        public void GroupDelete_RefusedByTheServer_IsRaisedAsAFailedDeleteOfTheRequestedGroups()
        {
            CafeCommand command = Connect();

            GroupEventArgs args = Next<GroupEventArgs>(h => command.GroupInfoChanged += h, () => command.GroupDelete(this, GroupType.Personal, new[] { 7, 9 }));

            Assert.False(args.Success);
            Assert.Equal(ActionType.Delete, args.ActionType);
            Assert.Equal(new[] { 7, 9 }, ((GroupInfo[])args.Info).Select(g => g.GroupId));
        }

        [Fact]
        public void UserJoin_PutsColleaguesInTheGroupWithPresence_RefusesThemTwice_AndMovesThem()
        {
            LogIn("kim");
            CafeCommand lee = LogIn("lee");
            GroupInfo friends = AddGroup(lee, Root, "Friends");
            GroupInfo team = AddGroup(lee, Root, "Team");

            UserEventArgs joined = Next<UserEventArgs>(h => lee.UserJoinCompleted += h, () => lee.UserJoin(this, new[] { "KIM", "PARK" }, friends.GroupId));
            Assert.True(joined.Success);
            Assert.All((UserInfo[])joined.Info, u => Assert.Equal(friends.GroupId, u.GroupId));

            DataTable users = List(lee, GroupType.Personal, friends.GroupId)[1];
            Assert.Equal(new[] { "KIM", "PARK" }, Column(users, "ruID"));
            DataRow kim = users.Rows.Cast<DataRow>().Single(r => (string)r["uID"] == "KIM");
            Assert.Equal((byte)UserType.Personal, kim["uTY"]);
            Assert.Equal("Kim Minsu", kim["uNM"]);
            Assert.Equal((short)StatusType.OnLine, kim["sta"]);

            UserEventArgs again = Next<UserEventArgs>(h => lee.UserJoinCompleted += h, () => lee.UserJoin(this, new[] { "PARK" }, team.GroupId));
            Assert.False(again.Success);
            Assert.Equal("e3", again.ResultCode);

            TreeNodeMoveEventArgs move = new TreeNodeMoveEventArgs(Node(new GroupTable(), "gTY", (byte)GroupType.Personal, "gID", team.GroupId),
                new[] { Node(new UserTable(), "uID", "PARK", "ruID", "PARK", "uTY", (byte)UserType.Personal) });
            Assert.True(Next<UserMoveEventArgs>(h => lee.UserMoveCompleted += h, () => lee.UserMove(this, move)).Success);
            Assert.Equal(new[] { "PARK" }, Column(List(lee, GroupType.Personal, team.GroupId)[1], "uID"));
            Assert.Equal(new[] { "KIM" }, Column(List(lee, GroupType.Personal, friends.GroupId)[1], "uID"));
        }

        [Fact]
        public void GroupJoin_CopiesAnOrganisationGroupWithItsMembers_Once()
        {
            CafeCommand choi = LogIn("choi");

            GroupJoinEventArgs joined = Next<GroupJoinEventArgs>(h => choi.GroupJoinCompleted += h, () => choi.GroupJoin(this, Root, GroupType.Personal, new[] { "23|2" }));
            Assert.True(joined.Success);
            Assert.Equal(Root, joined.DestGroupId);
            Assert.Empty(joined.JoinFailedGroups);

            DataRow group = Assert.Single(List(choi, GroupType.Personal, Root)[0].Rows.Cast<DataRow>());
            Assert.Equal("Development", group["gNM"]);
            Assert.Equal(23, group["rgID"]);
            Assert.Equal(GroupType.Company, GroupTable.GetOriginGroupType(group));
            Assert.Equal(new[] { "LEE", "PARK" }, Column(List(choi, GroupType.Personal, (int)group["gID"])[1], "ruID"));

            GroupJoinEventArgs again = Next<GroupJoinEventArgs>(h => choi.GroupJoinCompleted += h, () => choi.GroupJoin(this, Root, GroupType.Personal, new[] { "23|2" }));
            Assert.Equal(23, Assert.Single(again.JoinFailedGroups).GroupId);
        }

        [Fact]
        public void PersonalContacts_AddModifyShowAndDelete()
        {
            CafeCommand lee = LogIn("lee");
            GroupInfo partners = AddGroup(lee, Root, "Partners");

            UserEventArgs added = Next<UserEventArgs>(h => lee.UserInfoChanged += h, () => lee.UserAdd(this,
                new UserInfo() { Name = "Han Sora", GroupId = partners.GroupId, CompanyName = "Supplier", MobileNo = "010-2000-0001", UserType = UserType.Personal }));
            UserInfo contact = (UserInfo)added.Info;
            Assert.True(added.Success);
            Assert.Equal(ActionType.Add, added.ActionType);
            Assert.False(string.IsNullOrEmpty(contact.ID));

            contact.MobileNo = "010-2000-0002";
            UserEventArgs modified = Next<UserEventArgs>(h => lee.UserInfoChanged += h, () => lee.UserModify(this, contact));
            Assert.Equal(ActionType.Modify, modified.ActionType);

            UserInfoEventArgs detail = Next<UserInfoEventArgs>(h => lee.GetUserDetailInfoCompleted += h, () => lee.GetUserDetailInfo(this, contact.ID, UserType.Personal));
            Assert.Equal("010-2000-0002", detail.Info.MobileNo);
            Assert.Equal("Partners", detail.Info.GroupName);
            Assert.Equal(UserType.Personal, detail.Info.UserType);

            UserEventArgs deleted = Next<UserEventArgs>(h => lee.UserInfoChanged += h, () => lee.UserDelete(this, new[] { contact.ID }));
            Assert.Equal(ActionType.Delete, deleted.ActionType);
            Assert.Equal(contact.ID, Assert.Single((UserInfo[])deleted.Info).ID);
            Assert.Empty(List(lee, GroupType.Personal, partners.GroupId)[1].Rows);
        }

        [Fact]
        public void AddressBookImport_AddsTheContactsOfACsvFileToTheChosenGroup()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(file, "First Name,Last Name,Company,Mobile Phone,Email Address 1\r\nSora,Han ,Supplier,010-2000-0001,sora@supplier.example\r\nJun,Oh ,Carrier,010-3000-0001,\r\n");
            CafeCommand lee = LogIn("lee");
            GroupInfo partners = AddGroup(lee, Root, "Partners");
            List<UserInfo> users = new OutlookContactParser(",").Read(file);
            File.Delete(file);
            users.ForEach(u => u.GroupId = partners.GroupId);

            DataTableEventArgs added = Next<DataTableEventArgs>(h => lee.UserAddRangeCompleted += h, () => lee.UserAddRange(this, users));

            Assert.Equal(new[] { "Han Sora", "Oh Jun" }, Column(added.Tables[0], "uNM"));
            Assert.Equal(partners.GroupId, added.GroupId);
            DataTable listed = List(lee, GroupType.Personal, partners.GroupId)[1];
            Assert.Equal(new[] { "Carrier", "Supplier" }, Column(listed, "cNM"));
            Assert.Equal(new[] { "", "sora@supplier.example" }, Column(listed, "eml1"));
        }

        /// <summary>
        /// The contact export writes the colleagues dropped on it from the organisation tree (their
        /// rows as the server lists them) to a CSV file, which the contact import reads back.
        /// </summary>
        [Fact]
        public void ContactExport_WritesTheDroppedColleagues_AndTheImportReadsThemBack()
        {
            DataTable development = List(LogIn("lee"), GroupType.Org, 23)[1];
            string folder = Path.Combine(Path.GetTempPath(), "OrganizationTests-" + Guid.NewGuid().ToString("N"));
            CoreUtils.RootPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            LogUtil.InitializeManualLog(CoreUtils.RootPath);
            using (SystemLoader loader = new SystemLoader(false))
            {
                loader.Start();
                using (frmExport export = new frmExport(frmExport.PageMode.Export))
                {
                    export.Show();
                    foreach (DataRow row in development.Rows)
                        export.UserAdd(row);
                    export.Controls.Find("txt_EX_Path", true)[0].Text = folder;
                    export.Controls.Find("txt_EX_FileName", true)[0].Text = "team.csv";
                    ((System.Windows.Forms.Button)export.Controls.Find("btn2", true)[0]).PerformClick();
                }
            }

            List<UserInfo> read = new OutlookContactParser(",").Read(Path.Combine(folder, "team.csv"));
            Directory.Delete(folder, true);
            Assert.Equal(new[] { "Lee Jiwon", "Park Seoyeon" }, read.Select(u => u.Name).OrderBy(n => n));
            Assert.Equal(new[] { "1001", "1002" }, read.Select(u => u.Telephone1).OrderBy(n => n));
        }

        /// <summary>
        /// A contact import whose file is gone when Import is pressed tells why, and its window
        /// stays usable for another try.
        /// </summary>
        [Fact]
        public void ContactImport_OfAFileThatIsGone_TellsWhyAndTheWindowStaysEnabled()
        {
            using (Settings.Messenger messenger = new Settings.Messenger())
            {
                messenger.LogIn("kim");
                AddGroup(SystemLoader.CafeCommand, 2, "Partners");
                using (frmExport import = new frmExport(frmExport.PageMode.Import))
                {
                    import.Show();
                    // The file picked with Find, moved away since.
                    string gone = Guid.NewGuid().ToString("N") + ".csv";
                    System.Reflection.BindingFlags field = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                    typeof(frmExport).GetField("_importPath", field).SetValue(import, Path.GetTempPath());
                    typeof(frmExport).GetField("_importFileName", field).SetValue(import, gone);
                    Settings.Messenger.Find<System.Windows.Forms.TextBox>(import, "txt_IM_FileName").Text = Path.GetTempPath();
                    System.Windows.Forms.Button next = Settings.Messenger.Find<System.Windows.Forms.Button>(import, "btn2");
                    next.PerformClick();
                    Dorverix.CafeMessenger.Controls.OrganizationTreeView tree = Settings.Messenger.Find<Dorverix.CafeMessenger.Controls.OrganizationTreeView>(import, "treeImport");
                    Settings.Messenger.Until(() => tree.Count > 0);
                    tree.SelectedIndex = 0;
                    string told = null;
                    Settings.Messenger.WhenShown<DevExpress.XtraEditors.XtraMessageBoxForm>(box =>
                    {
                        told = box.Controls[0].Controls.OfType<System.Windows.Forms.Label>().Single().Text;
                        box.DialogResult = System.Windows.Forms.DialogResult.OK;
                    });
                    next.PerformClick();
                    Settings.Messenger.Until(() => told != null, 5);

                    Assert.Contains(gone, told);
                    Assert.True(import.Enabled);
                }
            }
        }

        [Fact]
        public void ContactExport_KeepsTheColumnsOfAValueWithADoubleQuote()
        {
            UserTable table = new UserTable();
            DataRow row = table.NewRow();
            row[UserTable.COL_USER_ID] = "HAN";
            row[UserTable.COL_USER_TYPE] = (byte)UserType.Personal;
            row[UserTable.COL_USER_NM] = "Han \"Sora\"";
            row[UserTable.COL_MEMO] = "12\" monitor";
            row[UserTable.COL_EMAIL1] = "sora@supplier.example";
            table.Rows.Add(row);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            new OutlookContactParser(",").Write(new DataView(table), file);

            UserInfo read = Assert.Single(new OutlookContactParser(",").Read(file));
            File.Delete(file);
            Assert.Equal(new[] { "Han \"Sora\"", "12\" monitor", "sora@supplier.example" }, new[] { read.Name, read.Memo, read.Email1 });
        }

        [Fact]
        public void Alias_IsSavedAndComesBackAtTheNextLogin()
        {
            CafeCommand lee = LogIn("lee");

            CommandEventArgs saved = Next<CommandEventArgs>(h => lee.UserAliasModifyCompleted += h, () => lee.UserAliasModify(this, "PARK", "Seoyeon", ActionType.Add));
            Assert.True(saved.Success);
            Assert.Equal(new object[] { "PARK", "Seoyeon", (byte)ActionType.Add }, (object[])saved.Tag);

            lee.Close();
            BlockingCollection<DataTableEventArgs> aliases = new BlockingCollection<DataTableEventArgs>();
            LogIn("lee", c => c.NotifyAliasReceived += (s, e) => aliases.Add(e));
            DataTableEventArgs args;
            Assert.True(aliases.TryTake(out args, Wait));
            DataTable table = Assert.Single(args.Tables);
            Assert.Equal("Alias", table.TableName);
            DataRow row = Assert.Single(table.Rows.Cast<DataRow>());
            Assert.Equal(new object[] { "PARK", "Seoyeon" }, new[] { row["uID"], row["alias"] });
        }

        [Fact]
        public void UserDetailAndMemo_TheMemoIsTheUsersOwn()
        {
            CafeCommand lee = LogIn("lee");

            UserMemoEventArgs memo = Next<UserMemoEventArgs>(h => lee.UserMemoChanged += h, () => lee.SetUserMemo(this, "PARK", UserType.UcUser, "Reviews the client code"));
            Assert.True(memo.IsSuccess);
            Assert.Equal("Reviews the client code", memo.Memo);

            UserInfo park = Next<UserInfoEventArgs>(h => lee.GetUserDetailInfoCompleted += h, () => lee.GetUserDetailInfo(this, "PARK", UserType.UcUser)).Info;
            Assert.Equal("Reviews the client code", park.Memo);
            Assert.Equal("Development", park.GroupName);
            Assert.Equal("1002", park.Telephone1);
            CafeCommand choi = LogIn("choi");
            Assert.Equal("", Next<UserInfoEventArgs>(h => choi.GetUserDetailInfoCompleted += h, () => choi.GetUserDetailInfo(this, "PARK", UserType.UcUser)).Info.Memo);
        }

        /// <summary>
        /// A picture the user uploads (PictureManager's request, dest Picture, on the messenger
        /// connection) becomes the user's picture: "stored name,size,date" in the detail others
        /// get, by which PictureManager downloads it.
        /// </summary>
        [Fact]
        public void Picture_AnUploadedPictureIsTheUsersPictureInTheirDetail()
        {
            CafeCommand kim = LogIn("kim");
            FileCommand files = new FileCommand() { Name = "File Manager" };
            files.SetClient(kim.CommandClient);
            string file = Path.Combine(Path.GetTempPath(), "OrganizationTests-" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(file, new byte[300]);
            try
            {
                UploadFileInfo picture = new UploadFileInfo(FileDestType.Picture);
                picture.SetFileInfo(file);
                Next<FileResponseEventArgs>(h => files.UploadRequestCompleted += h, () => files.UploadRequest(this, new FileDestInfo(FileDestType.Picture), new[] { picture }));

                CafeCommand lee = LogIn("lee");
                UserInfo info = Next<UserInfoEventArgs>(h => lee.GetUserDetailInfoCompleted += h, () => lee.GetUserDetailInfo(this, "KIM", UserType.UcUser)).Info;
                Assert.True(info.HasPicture);
                Assert.Equal(300, info.PictureInfo.Size);
                Assert.EndsWith(Path.GetFileName(file), info.PictureInfo.FileName);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Search_FindsUsersByNameOrPhoneAsTheSearchBarAndTheDialogsAsk()
        {
            CafeCommand lee = LogIn("lee");

            // The search page (GroupType.User), the search dialog (FindUser) and the add-colleague
            // search (Administration) all send a search.
            Func<GroupType, UserSearchType, string, string[]> search = (type, by, text) =>
            {
                object owner = new object();
                return Column(Next<DataTableEventArgs>(h => lee.UserListRecevied += (s, e) => { if (e.Owner == owner) h(s, e); },
                    () => lee.GetUserList(owner, type, 0, false, by, text)).Tables[1], "uID");
            };
            Assert.Equal(new[] { "PARK" }, search(GroupType.User, UserSearchType.Name, "seoyeon"));
            Assert.Equal(new[] { "CHOI" }, search(GroupType.FindUser, UserSearchType.Tel, "1003"));
            Assert.Empty(search(GroupType.FindUser, UserSearchType.Name, "1003"));
            Assert.Equal(new[] { "LEE", "PARK" }, search(GroupType.Administration, UserSearchType.All, "develop"));
        }

        /// <summary>
        /// The main window's search page, in the window as MainControl adds it, and its results.
        /// </summary>
        private static MainSearchPage SearchPage(System.Windows.Forms.Form main, out UserTable found)
        {
            MainSearchPage page = MainSearchPage.FromMainPageInfo(new MainPageInfo() { Name = "search", PageType = "search" });
            main.Controls.Add(page);
            IntPtr handle = page.Handle;
            found = Field<UserTable>(page, "_dtSearchUser");
            return page;
        }

        [Fact]
        public void SearchPage_ASecondSearch_ReplacesTheResultsOnTheWindowsThread()
        {
            LoggedIn(Server.Port, "lee", main =>
            {
                UserTable found;
                MainSearchPage page = SearchPage(main, out found);
                page.UserSearch(new object[] { "seoyeon", (int)UserSearchType.Name });
                Assert.True(PumpUntil(() => found.Rows.Count == 1), "not found");
                Thread clearedOn = null;
                found.TableClearing += (s, e) => clearedOn = Thread.CurrentThread;
                page.UserSearch(new object[] { "jiwon", (int)UserSearchType.Name });
                Assert.True(PumpUntil(() => found.Rows.Count == 1 && (string)found.Rows[0]["uID"] == "LEE"), "not replaced");
                Assert.Same(Thread.CurrentThread, clearedOn);
            });
        }

        [Fact]
        public void SearchPage_AnOrgChartListComingFirst_LeavesTheSearchWaitingForItsOwn()
        {
            LoggedIn(Server.Port, "lee", main =>
            {
                UserTable found;
                MainSearchPage page = SearchPage(main, out found);
                page.UserSearch(new object[] { "seoyeon", (int)UserSearchType.Name });
                // The org chart's list of a group it asked for comes while the search is on its way.
                ((EventHandler<DataTableEventArgs>)typeof(CafeCommand).GetField("UserListRecevied", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(SystemLoader.CafeCommand))
                    (SystemLoader.CafeCommand, new DataTableEventArgs(main, GroupType.Company, 23, new DataTable[0]));
                Assert.True(PumpUntil(() => found.Rows.Count == 1), "the search's list was lost");
            });
        }

        [Fact]
        public void PersonalNotice_ReachesOtherUsersAndStandsAtTheNextLogin()
        {
            CafeCommand kim = LogIn("kim");
            CafeCommand lee = LogIn("lee");
            BlockingCollection<PersonalNotiEventArgs> heard = new BlockingCollection<PersonalNotiEventArgs>();
            kim.PersonalNotiChanged += (s, e) => heard.Add(e);

            PersonalNotiEventArgs own = Next<PersonalNotiEventArgs>(h => lee.PersonalNotiChanged += h, () => lee.SetPersonalNoti(this, "LEE", "Away until 3 pm"));
            Assert.Equal("Away until 3 pm", own.Noti);
            PersonalNotiEventArgs other;
            Assert.True(heard.TryTake(out other, Wait));
            Assert.Equal("LEE", other.UserId);
            Assert.Equal("Away until 3 pm", other.Noti);

            lee.Close();
            LogIn("lee");
            DataRow row = List(kim, GroupType.Company, 23)[1].Rows.Cast<DataRow>().Single(r => (string)r["uID"] == "LEE");
            Assert.Equal("Away until 3 pm", row["noti"]);
        }

        [Fact]
        public void Floating_AnAddGivesTheUsersRows_ADeleteTheUsers()
        {
            CafeCommand lee = LogIn("lee");
            List<TinyFloatingInfo> park = new List<TinyFloatingInfo>() { new TinyFloatingInfo("PARK", UserType.UcUser) };

            FloatingEventArgs added = Next<FloatingEventArgs>(h => lee.SetFloatingCompleted += h, () => lee.SetFloating(this, park, ActionType.Add));
            Assert.True(added.Success);
            Assert.Equal(ActionType.Add, added.ActionType);
            Assert.Equal("PARK", Assert.Single(added.Items).uID);
            Assert.Equal("Park Seoyeon", Assert.Single(added.UserTable.Rows.Cast<DataRow>())["uNM"]);

            FloatingEventArgs deleted = Next<FloatingEventArgs>(h => lee.SetFloatingCompleted += h, () => lee.SetFloating(this, park, ActionType.Delete));
            Assert.Equal(ActionType.Delete, deleted.ActionType);
            Assert.Equal("PARK", Assert.Single(deleted.Items).uID);
        }

        [Fact]
        public void BuddyListBackup_AnExportedListAddsToAnotherUsersList_OrReplacesIt()
        {
            CafeCommand lee = LogIn("lee");
            GroupInfo friends = AddGroup(lee, Root, "Friends");
            Next<UserEventArgs>(h => lee.UserJoinCompleted += h, () => lee.UserJoin(this, new[] { "PARK" }, friends.GroupId));
            Next<UserEventArgs>(h => lee.UserInfoChanged += h, () => lee.UserAdd(this, new UserInfo() { Name = "Han Sora", GroupId = friends.GroupId }));
            string exported = (string)Next<CommandEventArgs>(h => lee.GetMyChatExportDataCompleted += h, () => lee.GetMyChatExportData(this)).Tag;

            CafeCommand choi = LogIn("choi");
            AddGroup(choi, Root, "Old");
            Assert.True(Next<CommandEventArgs>(h => choi.UploadMyChatDataCompleted += h, () => choi.UploadMyChatData(this, exported)).Success);
            Assert.Equal(new[] { "Friends", "Old" }, Column(List(choi, GroupType.Personal, Root)[0], "gNM"));

            // Change (MyChatImport appends the mode to the list) replaces the buddy groups.
            Assert.True(Next<CommandEventArgs>(h => choi.UploadMyChatDataCompleted += h, () => choi.UploadMyChatData(this, exported.Replace("</root>", "<imprtTy>Change</imprtTy></root>"))).Success);
            DataRow group = Assert.Single(List(choi, GroupType.Personal, Root)[0].Rows.Cast<DataRow>());
            Assert.Equal("Friends", group["gNM"]);
            Assert.Equal(new[] { "Han Sora", "Park Seoyeon" }, Column(List(choi, GroupType.Personal, (int)group["gID"])[1], "uNM"));
        }

        /// <summary>
        /// A colleague in a buddy group (a Personal row with the colleague's id as ruID) counts as
        /// that colleague for the context menu, the join and delete rules; a personal contact as
        /// itself.
        /// </summary>
        [Theory]
        [InlineData("kim", "kim", UserType.Personal, UserType.UcUser, "kim")]
        [InlineData("p1001", null, UserType.Personal, UserType.Personal, "p1001")]
        [InlineData("kim", null, UserType.UcUser, UserType.UcUser, "kim")]
        public void OriginUser_OfATreeRow(string userId, string refUserId, UserType userType, UserType originType, string originId)
        {
            UserTable table = new UserTable();
            DataRow row = table.NewRow();
            row["uID"] = userId;
            row["ruID"] = (object)refUserId ?? DBNull.Value;
            row["uTY"] = (byte)userType;
            table.Rows.Add(row);

            Assert.Equal(originType, UserTable.GetOriginUserType(row));
            Assert.Equal(originId, UserTable.GetOriginUserId(row));
            Assert.Equal(originId, new UserInfo(row).OriginUserId);
            Assert.Equal(refUserId != null, new UserInfo(row).HasRefId);
        }

        /// <summary>
        /// Presence and moves find a colleague's rows by id: their own and the buddy rows that
        /// refer to them.
        /// </summary>
        [Fact]
        public void UserTableFind_TakesTheColleagueAndTheRowsThatReferToThem()
        {
            UserTable table = new UserTable();
            foreach (object[] values in new[] { new object[] { "kim", null, UserType.UcUser }, new object[] { "kim", "kim", UserType.Personal }, new object[] { "lee", null, UserType.UcUser } })
            {
                DataRow row = table.NewRow();
                row["uID"] = values[0];
                row["ruID"] = values[1] ?? DBNull.Value;
                row["uTY"] = (byte)(UserType)values[2];
                table.Rows.Add(row);
            }

            Assert.Equal(new[] { "", "kim" }, table.Find("kim").Select(r => Convert.ToString(r["ruID"])).OrderBy(v => v));
            Assert.Equal(2, table.FindUcUser("kim").Length);
            Assert.Equal("kim", Assert.Single(table.Find("kim", UserType.Personal))["ruID"]);
        }
    }
}
