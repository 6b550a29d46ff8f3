using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorverix.CafeMessenger;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Commands.Events.Chat;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Core.Data;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Biz;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Manager;
using Dorverix.CafeMessenger.MessengerServer;
using Xunit;
using static CafeMessenger.Tests.ProgramRun;

namespace CafeMessenger.Tests.Chat
{
    /// <summary>
    /// The program's chat side: logged in through LoginControl as frmMain does, ChattingActionHandler
    /// opens the user's chat store and ChatManager; the actions go through ActionManager. Another
    /// user's CafeCommand talks first (the chat window, whose WPF host does not load under Mono, is
    /// not opened).
    /// </summary>
    public class ChatManagerTests
    {
        /// <summary>
        /// kim makes a room with lee and says three things in it; then lee logs in to the program
        /// and the job runs on lee's side, with kim's CafeCommand still logged in.
        /// </summary>
        private static void AsLeeAfterKimsChat(Action<Form, string, CafeCommand> job)
        {
            MessengerServer server = new MessengerServer(MessengerData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MessengerServer.DATA_FILE)));
            server.Start(0);
            CafeCommand kim = new CafeCommand() { Name = "Cafe", AsyncReceiveCommand = true };
            kim.SetClient(new NetworkClient("UCA", new IpInfo("127.0.0.1", server.Port)));
            kim.CommandClient.Start();
            var sent = new BlockingCollection<object>();
            kim.LoginSuccess += (s, e) => sent.Add(e);
            kim.CreateChatRoomCompleted += (s, e) => sent.Add(e.RoomInfo.roomId);
            kim.ChatNotify += (s, e) => sent.Add(e);
            object item;
            kim.Login(kim, "kim", "kim1234", "3.2.105", LoginType.Default);
            Assert.True(sent.TryTake(out item, 10000));
            kim.CreateChatRoom(kim, new[] { "LEE" }, null);
            Assert.True(sent.TryTake(out item, 10000));
            string roomId = (string)item;
            foreach (string text in new[] { "one", "two", "three" })
            {
                kim.SendChat(kim, new ChatData() { chatId = text, chatterId = "KIM", chatType = 1, roomId = roomId, chatContent = text, chatSequence = long.MaxValue - 1 });
                Assert.True(sent.TryTake(out item, 10000));
            }

            try
            {
                LoggedIn(server.Port, "lee", main => job(main, roomId, kim));
            }
            finally
            {
                kim.Close();
                server.Stop();
            }
        }

        [Fact]
        public void RoomListAndFavourite_ReachTheUsersStoreThroughChatManager()
        {
            var rooms = new BlockingCollection<ChatRoomData>();
            var favourites = new BlockingCollection<int>();
            EventHandler<ChatDataManager.ChatRoomListChangeEventArgs> onRooms = (s, e) => Array.ForEach(e.ChatRoomDatas, rooms.Add);
            Action<string, int> onFavourite = (roomId, val) => favourites.Add(val);
            ChatDataManager.ChatRoomListChanged += onRooms;
            ChatDataManager.ChatRoomFavoriteChanged += onFavourite;
            try
            {
                AsLeeAfterKimsChat((main, roomId, kim) =>
                {
                    ChattingActionHandler.CallChatRoomList("MainChatListPage", 0, ChatManager.VisibleChatRoomCount);
                    Assert.True(PumpUntil(() => rooms.Count == 1));
                    ChatRoomData room = rooms.Take();
                    Assert.Equal(new object[] { roomId, 3L, 3, false }, new object[] { room.roomId, room.lastChatSequence, room.newChatCount, room.favorite });

                    ChattingActionHandler.CallSetFavorite("mainChatListPage", roomId, true);

                    Assert.True(PumpUntil(() => rooms.Count == 1 && favourites.Count == 1));
                    Assert.True(rooms.Take().favorite);
                    Assert.Equal(1, favourites.Take());
                });
            }
            finally
            {
                ChatDataManager.ChatRoomListChanged -= onRooms;
                ChatDataManager.ChatRoomFavoriteChanged -= onFavourite;
            }
        }

        [Fact]
        public void IncomingChatToast_ShowsTheRoomAndItsLastMessage()
        {
            var rooms = new BlockingCollection<ChatRoomData>();
            EventHandler<ChatDataManager.ChatRoomListChangeEventArgs> onRooms = (s, e) => Array.ForEach(e.ChatRoomDatas, rooms.Add);
            ChatDataManager.ChatRoomListChanged += onRooms;
            try
            {
                AsLeeAfterKimsChat((main, roomId, kim) =>
                {
                    ChattingActionHandler.CallChatRoomList("MainChatListPage", 0, ChatManager.VisibleChatRoomCount);
                    Assert.True(PumpUntil(() => rooms.Count == 1));
                    ChatRoomData room = rooms.Take();

                    // As ChatManager.ShowChatRoomForm does for a room whose window is minimised.
                    NotifyActionHandler.CallNotifyChatting(main, room.roomName, room.lastChatContent.ToString());

                    // An earlier test's login can leave a toast of its own open.
                    frmNotifyChatting toast = null;
                    Assert.True(PumpUntil(() => (toast = Application.OpenForms.OfType<frmNotifyChatting>().FirstOrDefault(t => t.Message == "three")) != null));
                    Assert.Equal("[Kim Minsu, Lee Jiwon]", toast.Header);
                    Assert.True(toast.Visible);
                    toast.Close();
                });
            }
            finally
            {
                ChatDataManager.ChatRoomListChanged -= onRooms;
            }
        }

        /// <summary>
        /// kim says "four" while lee is logged in to the program; returns once lee's ChatManager has
        /// raised the incoming-chat toast (the room is then in lee's store).
        /// </summary>
        private static frmNotifyChatting KimSaysFour(CafeCommand kim, string roomId)
        {
            var before = Application.OpenForms.OfType<frmNotifyChatting>().ToList();
            kim.SendChat(kim, new ChatData() { chatId = "four", chatterId = "KIM", chatType = 1, roomId = roomId, chatContent = "four", chatSequence = long.MaxValue - 1 });
            Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmNotifyChatting>().Except(before).Any()));
            return Application.OpenForms.OfType<frmNotifyChatting>().Except(before).First();
        }

        [Fact]
        public void IncomingChat_IsStoredAndRaisesTheToastThroughChatManager()
        {
            AsLeeAfterKimsChat((main, roomId, kim) =>
            {
                frmNotifyChatting toast = KimSaysFour(kim, roomId);

                Assert.Equal(new[] { "[Kim Minsu, Lee Jiwon]", "four" }, new[] { toast.Header, toast.Message });
                toast.Close();
                SQLiteChatDbService store = new SQLiteChatDbService("LEE", CoreUtils.RootPath);
                ChatData chat = Assert.Single(store.SelectChatListDesc(roomId, 4, 10, ChatListDirection.Before));
                Assert.Equal(new object[] { "KIM", "four", 4L }, new object[] { chat.chatterId, chat.chatContent, chat.chatSequence });
                ChatRoomData room = store.SelectChatRoom(roomId);
                Assert.Equal(new object[] { 4L, 4, 0L }, new object[] { room.lastChatSequence, room.newChatCount, room.readSequence });
            });
        }

        /// <summary>
        /// After a logout and a new login the incoming chat still raises the toast: the logout let go
        /// of the old ChatManager's handlers.
        /// </summary>
        [Fact]
        public void IncomingChat_AfterLogoutAndLoginAgain_RaisesTheToast()
        {
            AsLeeAfterKimsChat((main, roomId, kim) =>
            {
                bool loggedIn = false;
                EventHandler<LoginEventArgs> onLogin = (s, e) => loggedIn = true;
                LoginControl login = main.Controls.OfType<LoginControl>().Single();
                // The tray's Log out, as MessengerActionHandler.Logout hands it to the login control.
                login.InternalLogout(main, EventArgs.Empty);
                // The next login waits, as a user does, until the old connection's reader has ended.
                var reader = ReceiveThread();
                Assert.True(PumpUntil(() => MyInfo.Instance.Status == StatusType.Logout && !reader.IsAlive));
                DataManager.LoginSuccess += onLogin;
                login.ExtrenalLoginRequest("lee", "lee1234", LoginType.Default);
                Assert.True(PumpUntil(() => loggedIn));
                DataManager.LoginSuccess -= onLogin;

                KimSaysFour(kim, roomId).Close();
            });
        }

        /// <summary>
        /// A double-click on an online colleague's floating window (the default action, Chat) has
        /// the server make a chat room with them.
        /// </summary>
        [Fact]
        public void FloatingWindowDoubleClick_MakesAChatRoomWithItsUser()
        {
            AsLeeAfterKimsChat((main, roomId, kim) =>
            {
                var rooms = new BlockingCollection<ChatRoomDetailData>();
                SystemLoader.CafeCommand.CreateChatRoomCompleted += (s, e) => rooms.Add(e.RoomInfo);
                // kim's presence comes with the organisation's list, as the tree asks for it; the
                // main window's status menu loads the kinds of status.
                _ = ClientUtils.StatusList;
                SystemLoader.CafeCommand.GetUserList(main, GroupType.Company, 22, false);
                Assert.True(PumpUntil(() => DataManager.GetStatusValue("KIM").IsOnLine));
                ActionManager.ActionProc(main, new ActionEventArgs(main, null, "floating", new UserInfo() { ID = "KIM" }));
                Assert.True(PumpUntil(() => Application.OpenForms.OfType<frmFloating>().Any()));
                frmFloating floating = Application.OpenForms.OfType<frmFloating>().Single();
                try
                {
                    typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(floating, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 30, 9, 0) });

                    Assert.True(PumpUntil(() => rooms.Count == 1));
                    Assert.True(rooms.Take().HasUser("KIM"));
                }
                finally
                {
                    // Closed by its close button, so that the next login floats nobody.
                    typeof(frmFloating).GetMethod("OnCloseButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(floating, null);
                }
            });
        }

        [Fact]
        public void ReadingTheIncomingChat_MarksTheStoreReadAndTheUnreadCountFalls()
        {
            var rooms = new BlockingCollection<ChatRoomData>();
            EventHandler<ChatDataManager.ChatRoomListChangeEventArgs> onRooms = (s, e) => Array.ForEach(e.ChatRoomDatas, rooms.Add);
            AsLeeAfterKimsChat((main, roomId, kim) =>
            {
                var unread = new BlockingCollection<NotifyChatUnreadCountEventArgs>();
                kim.ChatUnreadCountNotify += (s, e) => unread.Add(e);
                KimSaysFour(kim, roomId).Close();
                SQLiteChatDbService store = new SQLiteChatDbService("LEE", CoreUtils.RootPath);

                ChattingActionHandler.CallChatRead(main, roomId, 4L);

                Assert.True(PumpUntil(() => store.SelectChatRoom(roomId)?.readSequence == 4));
                NotifyChatUnreadCountEventArgs notice;
                Assert.True(unread.TryTake(out notice, 10000));
                Assert.Equal(new object[] { "LEE", 4L }, new object[] { notice.ChatterId, notice.ReadSequence });
                ChatDataManager.ChatRoomListChanged += onRooms;
                ChattingActionHandler.CallChatRoomList("MainChatListPage", 0, ChatManager.VisibleChatRoomCount);
                Assert.True(PumpUntil(() => rooms.Count == 1));
                Assert.Equal(0, rooms.Take().newChatCount);
            });
            ChatDataManager.ChatRoomListChanged -= onRooms;
        }

        [Fact]
        public void InviteAndLeave_ChangeTheRoomsMembersOnBothSides()
        {
            AsLeeAfterKimsChat((main, roomId, kim) =>
            {
                var kimsNotices = new BlockingCollection<object>();
                var infos = new BlockingCollection<ChatRoomDetailData>();
                kim.InvitedChatterNotify += (s, e) => kimsNotices.Add(e);
                kim.ExitChatRoomNotify += (s, e) => kimsNotices.Add(e);
                kim.ChatRoomInfoCompleted += (s, e) => infos.Add(e.RoomInfo);
                KimSaysFour(kim, roomId).Close();
                SQLiteChatDbService store = new SQLiteChatDbService("LEE", CoreUtils.RootPath);
                Assert.NotNull(store.SelectChatRoom(roomId));

                ChattingActionHandler.CallUserInvite(main, roomId, "PARK");

                Assert.True(PumpUntil(() => kimsNotices.Count == 1));
                Assert.Equal("PARK", Assert.Single(((NotifyInvitedChatterEventArgs)kimsNotices.Take()).ChatterList).chatterId);
                ChattingActionHandler.CallExitChatRoom(main, roomId, true);
                Assert.True(PumpUntil(() => store.SelectChatRoom(roomId) == null && kimsNotices.Count == 1));
                Assert.Equal("LEE", ((NotifyExitChatRoomEventArgs)kimsNotices.Take()).ChatterId);
                kim.ChatRoomInfo(kim, roomId);
                ChatRoomDetailData room;
                Assert.True(infos.TryTake(out room, 10000));
                Assert.Equal(new[] { true, true, false }, new[] { room.HasUser("KIM"), room.HasUser("PARK"), room.HasUser("LEE") });
            });
        }

        [Fact]
        public void ChatList_PagesTheRoomsMessagesFromTheServerThroughChatManager()
        {
            AsLeeAfterKimsChat((main, roomId, kim) =>
            {
                var pages = new BlockingCollection<ChatListEventArgs>();

                ChattingActionHandler.CallChatList("ChatHistoryBoxControl", pages.Add, roomId, 0, 3L, 2, ChatListDirection.Desc);

                Assert.True(PumpUntil(() => pages.Count == 1));
                Assert.Equal(new[] { "three", "two" }, pages.Take().ChatList.Select(c => (string)c.chatContent));
                ChattingActionHandler.CallChatList("ChatHistoryBoxControl", pages.Add, roomId, 0, 2L, 2, ChatListDirection.Desc);
                Assert.True(PumpUntil(() => pages.Count == 1));
                Assert.Equal(new long[] { 2, 1 }, pages.Take().ChatList.Select(c => c.chatSequence));
            });
        }
    }
}
