using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Data;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.MessengerServer;
using Dorverix.Net.Json;
using Xunit;

namespace CafeMessenger.Tests.Start
{
    /// <summary>
    /// The start of the messenger: the login through LoginControl as frmMain joins it to the system
    /// loader, against the messenger server stand-in on a free port; the status items the start
    /// builds its menus from; a login with several positions.
    /// </summary>
    public class StartTests
    {
        private static MessengerServer StartServer()
        {
            MessengerServer server = new MessengerServer(MessengerData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MessengerServer.DATA_FILE)));
            server.Start(0);
            return server;
        }

        [Fact]
        public void Login_ThroughLoginControl_ShowsMyInfoFromTheServer()
        {
            MessengerServer server = StartServer();
            try
            {
                ProgramRun.LoggedIn(server.Port, "kim", main =>
                {
                    Assert.Equal("KIM", MyInfo.Instance.ID);
                    Assert.Equal("Kim Minsu", MyInfo.Instance.Name);
                    Assert.Equal(StatusType.OnLine, MyInfo.Instance.Status);
                    Assert.True(MyInfo.Instance.Auth.Organization);
                });
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void IdleForLongerThanTheLeaveTime_SetsMyStatusToLeave()
        {
            MessengerServer server = StartServer();
            EnvironmentInfo.BasicInfo basic = null;
            int leaveTime = 0;
            try
            {
                ProgramRun.LoggedIn(server.Port, "kim", main =>
                {
                    // The idle time comes from the X server, through the native stand-in's GetLastInputInfo.
                    Assert.True(ProgramRun.PumpUntil(() => MyInfo.Instance.Status == StatusType.Leave), "not away");
                }, () =>
                {
                    basic = SystemLoader.Environment.Basic;
                    leaveTime = basic.LeaveTime;
                    basic.UseLeave = true;
                    basic.LeaveTime = 0;
                });
            }
            finally
            {
                if (basic != null) basic.LeaveTime = leaveTime;
                server.Stop();
            }
        }

        [Fact]
        public void StatusItems_TheServersStatusesAreOnesAUserPicksWhileOnline()
        {
            // Building the list fails on a status value that two names share.
            StatusInfo[] items = ClientUtils.StatusList;

            foreach (StatusType status in new[] { StatusType.OnLine, StatusType.Leave, StatusType.Busy, StatusType.Meeting })
            {
                StatusInfo item = items.Single(i => i.Code == status);
                Assert.True(item.Useable && item.Visible && item.IsOnline, status.ToString());
                Assert.Equal(status.ToString(), item.CodeName);
            }
            Assert.False(items.Single(i => i.Code == StatusType.Logout).Useable);
            Assert.False(items.Single(i => i.Code == StatusType.MobileOnline).IsOnline);
            Assert.Equal(Enum.GetValues(typeof(PhoneStatusType)).Length, ClientUtils.PhoneStatusList.Length);
        }

        private class Menus : MenuUtils
        {
            /// <summary>
            /// As MyInfoControl does, an instance sets MenuUtils up; the strings may have been swapped by another test.
            /// </summary>
            public static void UseTheProgramsStrings()
            {
                new MenuUtils();
                GetString = Localizer.GetString;
            }
        }

        [Fact]
        public void TrayMenusMyStatus_ListsTheStatusesAUserPicks()
        {
            Menus.UseTheProgramsStrings();
            using (Form form = new Form())
            {
                BarManager manager = new BarManager(new System.ComponentModel.Container()) { Form = form };
                PopupMenu popup = new PopupMenu() { Manager = manager };

                BaseMenuUtils.CreatePopupMenu(manager, popup.ItemLinks, "Sid.Mnu_Notify", (s, e) => { });

                BarSubItem myStatus = popup.ItemLinks.Cast<BarItemLink>().Select(l => l.Item).OfType<BarSubItem>()
                    .Single(i => ((UxBarItem)i.Tag).Message == "status");
                StatusType[] listed = myStatus.ItemLinks.Cast<BarItemLink>().Select(l => ((StatusInfo)l.Item.Tag).Code).ToArray();
                Assert.Contains(StatusType.OnLine, listed);
                Assert.Contains(StatusType.Busy, listed);
                Assert.DoesNotContain(StatusType.Logout, listed);
            }
        }

        [Fact]
        public void Login_OfAnIdWithSeveralPositions_OffersThemAndLogsInAsTheChosenOne()
        {
            MessengerServer server = StartServer();
            CafeCommand command = new CafeCommand() { Name = "Cafe", AsyncReceiveCommand = true };
            try
            {
                command.SetClient(new NetworkClient("UCA", new IpInfo("127.0.0.1", server.Port)));
                command.CommandClient.Start();
                var offered = new BlockingCollection<PositionDataRapper>();
                var success = new BlockingCollection<LoginEventArgs>();
                command.AdditionalPositionLogin += (s, e) => offered.Add((PositionDataRapper)s);
                command.LoginSuccess += (s, e) => success.Add(e);

                command.Login(this, "yoon", "yoon1234", "6.0.0", LoginType.Default);
                PositionDataRapper positions;
                Assert.True(offered.TryTake(out positions, 10000));
                Assert.Equal(new[] { "YOON", "YOON.SALES" }, positions.additionalPosition.Select(p => p.userId));
                Assert.Equal(0, success.Count);

                command.AdditionalPossitionLogin(this, "YOON.SALES");
                LoginEventArgs login;
                Assert.True(success.TryTake(out login, 10000));
                Assert.Equal("YOON.SALES", JsonUtil.GetStringValue(((JsonObjectCollection)login.Data)["userId"]));
            }
            finally
            {
                command.Close();
                server.Stop();
            }
        }

        /// <summary>An SSO start hands over the id and password as arguments; a password with '=' padding stays whole.</summary>
        [Fact]
        public void SsoStart_KeepsAPasswordThatHoldsEqualsSigns()
        {
            AutoLoginOption option = (AutoLoginOption)new StartupAction(new[] { "t=SSO,i=kim,p=a2ltMTIzNA==" }, false).ApplyStartupAction();
            Assert.Equal(new[] { "kim", "a2ltMTIzNA==" }, new[] { option.Id, option.Password });
        }
    }
}
