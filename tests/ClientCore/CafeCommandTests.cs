using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.Net.Json;
using Xunit;

namespace CafeMessenger.Tests.ClientCore
{
    /// <summary>
    /// CafeCommand over a NetworkClient, as SystemLoader joins them, against the messenger server
    /// stand-in on a free 127.0.0.1 port with its own data file.
    /// </summary>
    public class CafeCommandTests : ServerRun
    {
        [Fact]
        public void Login_RightPassword_GivesTheUsersInfoAndAuthority()
        {
            CafeCommand command = Connect();
            var success = new BlockingCollection<LoginEventArgs>();
            command.LoginSuccess += (s, e) => success.Add(e);

            command.Login(this, "lee", "lee1234", "3.2.105", LoginType.Default);

            LoginEventArgs args = Next(success);
            Assert.True(args.Success);
            MyInfo.Instance.SetData(args.Data);
            Assert.Equal("LEE", MyInfo.Instance.ID);
            Assert.Equal("Lee Jiwon", MyInfo.Instance.Name);
            Assert.Equal(23, MyInfo.Instance.GroupId);
            Assert.True(MyInfo.Instance.Auth.Organization);
            command.Close();
        }

        [Fact]
        public void Login_WrongPassword_RaisesLoginInvalidWithTheServersMessage()
        {
            CafeCommand command = Connect();
            var invalid = new BlockingCollection<CommandEventArgs>();
            command.LoginInvalid += (s, e) => invalid.Add(e);
            command.LoginSuccess += (s, e) => invalid.Add(null);

            command.Login(this, "lee", "wrong", "3.2.105", LoginType.Default);

            CommandEventArgs args = Next(invalid);
            Assert.NotNull(args);
            Assert.False(args.Success);
            Assert.False(string.IsNullOrEmpty(args.ErrorMessage));
            command.Close();
        }

        [Fact]
        public void Login_SameIdTwice_TheSecondGetsLoginDuplicate()
        {
            CafeCommand first = LogIn("park");
            CafeCommand second = Connect();
            var duplicate = new BlockingCollection<LoginEventArgs>();
            second.LoginDuplicate += (s, e) => duplicate.Add(e);

            second.Login(this, "park", "park1234", "3.2.105", LoginType.Default);

            Assert.False(Next(duplicate).Success);
            first.Close();
            second.Close();
        }

        [Fact]
        public void Login_OfAnotherUser_ReachesTheLoggedInClientAsAStatusChange()
        {
            CafeCommand first = LogIn("kim");
            var changes = new BlockingCollection<StatusEventArgs>();
            first.StatusChanged += (s, e) => changes.Add(e);

            CafeCommand second = LogIn("choi");

            StatusEventArgs change = Next(changes);
            Assert.Equal("CHOI", change.UserId);
            Assert.Equal(StatusType.OnLine, change.Status);
            second.Close();
            Assert.Equal(StatusType.Logout, Next(changes).Status);
            first.Close();
        }

        [Fact]
        public void GetUserList_FillsTheGroupsSubGroupsAndMembersWithPresence()
        {
            CafeCommand command = LogIn("jung");
            var lists = new BlockingCollection<DataTableEventArgs>();
            command.UserListRecevied += (s, e) => lists.Add(e);

            command.GetUserList(this, GroupType.Company, 23, false);

            DataTableEventArgs args = Next(lists);
            Assert.Equal(23, args.GroupId);
            Assert.Same(this, args.Owner);
            DataTable groups = args.Tables[0];
            DataTable users = args.Tables[1];
            Assert.Equal("Group", groups.TableName);
            DataRow team = Assert.Single(groups.Rows.Cast<DataRow>());
            Assert.Equal(25, team["gID"]);
            Assert.Equal(1, team["cCnt"]);
            Assert.Equal(new[] { "LEE", "PARK" }, users.Rows.Cast<DataRow>().Select(r => (string)r["uID"]).OrderBy(id => id));
            Assert.All(users.Rows.Cast<DataRow>(), r => Assert.Equal((short)StatusType.Logout, r["sta"]));

            command.GetUserList(this, GroupType.Company, 25, false);
            DataRow me = Assert.Single(Next(lists).Tables[1].Rows.Cast<DataRow>());
            Assert.Equal((short)StatusType.OnLine, me["sta"]);
            command.Close();
        }

        [Fact]
        public void CountInfo_CountsAddedFromTwoThreadsAtOnceAreAllKept()
        {
            CountInfo counts = new CountInfo();

            Task[] adds = new[] { "call", "note" }.Select(name => Task.Run(() =>
            {
                for (int i = 0; i < 100000; i++)
                    counts.AddCount(name + i, i);
            })).ToArray();

            Assert.True(Task.WaitAll(adds, Wait), "the adds never end");
            Assert.Equal(200000, counts.ManagedItems.Length);
        }
    }
}
