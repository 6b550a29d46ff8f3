using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Commands.Events.Chat;
using Dorverix.CafeMessenger.Core.Data;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Chat;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.MessengerServer;
using Xunit;

namespace CafeMessenger.Tests.Chat
{
    /// <summary>
    /// The chat jobs through CafeCommand, as ChatManager and ChattingActionHandler call it, with
    /// two or three clients logged in as different users against the messenger server stand-in.
    /// </summary>
    public class ChatTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly MessengerServer _server;
        private readonly List<CafeCommand> _clients = new List<CafeCommand>();

        public ChatTests()
        {
            _server = new MessengerServer(MessengerData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MessengerServer.DATA_FILE)));
            _server.Start(0);
        }

        public void Dispose()
        {
            _clients.ForEach(c => c.Close());
            _server.Stop();
        }

        private CafeCommand LogIn(string id)
        {
            CafeCommand command = new CafeCommand() { Name = "Cafe", AsyncReceiveCommand = true };
            NetworkClient client = new NetworkClient("UCA", new IpInfo("127.0.0.1", _server.Port));
            command.SetClient(client);
            client.Start();
            _clients.Add(command);
            var success = On<LoginEventArgs>(h => command.LoginSuccess += h);
            command.Login(this, id, id + "1234", "3.2.105", LoginType.Default);
            Next(success);
            return command;
        }

        private static BlockingCollection<T> On<T>(Action<EventHandler<T>> subscribe)
        {
            var events = new BlockingCollection<T>();
            subscribe((s, e) => events.Add(e));
            return events;
        }

        private static T Next<T>(BlockingCollection<T> events)
        {
            T item;
            Assert.True(events.TryTake(out item, Wait), "no event from the server");
            return item;
        }

        private static T Call<T>(Action<Action<T>> request)
        {
            var replies = new BlockingCollection<T>();
            request(replies.Add);
            return Next(replies);
        }

        private static ChatRoomDetailData CreateRoom(CafeCommand owner, params string[] userIds)
        {
            var created = On<ChatRoomInfoEventArgs>(h => owner.CreateChatRoomCompleted += h);
            owner.CreateChatRoom(owner, userIds, null);
            ChatRoomInfoEventArgs args = Next(created);
            Assert.Equal("ok", args.ResultCode);
            return args.RoomInfo;
        }

        /// <summary>
        /// A text chat as ChattingControl builds it: the sequence is the server's to give.
        /// </summary>
        private static ChatData Text(string roomId, string chatterId, string text)
        {
            return new ChatData() { chatId = Guid.NewGuid().ToString(), chatterId = chatterId, chatType = 1, roomId = roomId, chatContent = text, chatSequence = long.MaxValue - 1 };
        }

        private static ChatRoomDetailData Info(CafeCommand client, string roomId)
        {
            var infos = On<ChatRoomInfoEventArgs>(h => client.ChatRoomInfoCompleted += h);
            client.ChatRoomInfo(client, roomId);
            return Next(infos).RoomInfo;
        }

        [Fact]
        public void CreatedRoomsMessage_ReachesTheOtherAsTheChatNotifyAndReturnsToTheSender()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee");
            var leeRooms = On<ChatRoomInfoEventArgs>(h => lee.CreateChatRoomNotify += h);
            var leeChats = On<NotifyChatEventArgs>(h => lee.ChatNotify += h);
            var kimChats = On<NotifyChatEventArgs>(h => kim.ChatNotify += h);

            ChatRoomDetailData room = CreateRoom(kim, "LEE");
            Assert.True(room.HasUser("KIM") && room.HasUser("LEE"));
            Assert.Equal(room.roomId, Next(leeRooms).RoomInfo.roomId);
            Assert.Equal(room.roomId, CreateRoom(kim, "LEE").roomId);

            ChatData sent = Text(room.roomId, "KIM", "hello");
            kim.SendChat(kim, sent);

            ChatData received = Next(leeChats).Chat;
            Assert.Equal(new object[] { room.roomId, "KIM", "hello", 1L, 1 },
                new object[] { received.roomId, received.chatterId, received.chatContent, received.chatSequence, received.unreadChatterCount });
            ChatData echo = Next(kimChats).Chat;
            Assert.Equal(sent.chatId, echo.chatId);
            Assert.Equal(1, echo.chatSequence);
        }

        [Fact]
        public void ReadingTheRoom_LowersTheUnreadCountOnBothSides()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee");
            var leeChats = On<NotifyChatEventArgs>(h => lee.ChatNotify += h);
            var unread = On<NotifyChatUnreadCountEventArgs>(h => kim.ChatUnreadCountNotify += h);
            var read = On<ChatReadEventArgs>(h => lee.ChatReadComplete += h);
            string roomId = CreateRoom(kim, "LEE").roomId;
            kim.SendChat(kim, Text(roomId, "KIM", "are you there?"));
            long sequence = Next(leeChats).Chat.chatSequence;
            ChatRoomDetailData before = Info(lee, roomId);
            Assert.False(before.ReadLastSequece());
            Assert.Equal(1, before.newChatCount);

            lee.ReadChat(lee, roomId, sequence);

            ChatReadEventArgs done = Next(read);
            Assert.Equal(new object[] { roomId, sequence }, new object[] { done.RoomId, done.ReadChatSequence });
            NotifyChatUnreadCountEventArgs notice = Next(unread);
            Assert.Equal(new object[] { roomId, "LEE", sequence }, new object[] { notice.RoomId, notice.ChatterId, notice.ReadSequence });
            ChatListEventArgs list = Call<ChatListEventArgs>(reply => kim.ChatList(kim, reply, roomId, 0, 10, sequence, ChatListDirection.Before));
            Assert.Equal(0, Assert.Single(list.ChatList).unreadChatterCount);
            ChatRoomDetailData after = Info(lee, roomId);
            Assert.True(after.ReadLastSequece());
            Assert.Equal(0, after.newChatCount);
        }

        [Fact]
        public void InviteAndExit_ChangeTheRoomsMembersOnEverySide()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee"), park = LogIn("park");
            var leeInvites = On<NotifyInvitedChatterEventArgs>(h => lee.InvitedChatterNotify += h);
            var parkRooms = On<ChatRoomInfoEventArgs>(h => park.CreateChatRoomNotify += h);
            var kimExits = On<NotifyExitChatRoomEventArgs>(h => kim.ExitChatRoomNotify += h);
            var leeExit = On<ExitChatRoomEventArgs>(h => lee.ExitChatRoomCompleted += h);
            string roomId = CreateRoom(kim, "LEE").roomId;

            kim.ChatterInvite(kim, roomId, new[] { "PARK" });

            NotifyInvitedChatterEventArgs invited = Next(leeInvites);
            Assert.Equal(roomId, invited.RoomId);
            Assert.Equal("PARK", Assert.Single(invited.ChatterList).chatterId);
            Assert.True(Next(parkRooms).RoomInfo.HasUser("PARK"));
            Assert.True(Info(lee, roomId).IsMultiChat);

            lee.ExitChatRoom(lee, roomId, true);

            Assert.Equal(roomId, Next(leeExit).RoomId);
            Assert.Equal("LEE", Next(kimExits).ChatterId);
            ChatRoomDetailData room = Info(park, roomId);
            Assert.False(room.HasUser("LEE"));
            Assert.Equal(2, room.chatterCount);
            ChatRoomListEventArgs leesRooms = Call<ChatRoomListEventArgs>(reply => { lee.ChatRoomListCompleted += (s, e) => reply(e); lee.ChatRoomList(lee, 0, 10); });
            Assert.Empty(leesRooms.RoomList.roomList);
        }

        [Fact]
        public void ChatList_PagesTheStoredMessagesNewestFirstFromTheAnchor()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee");
            var leeChats = On<NotifyChatEventArgs>(h => lee.ChatNotify += h);
            string roomId = CreateRoom(kim, "LEE").roomId;
            for (int i = 1; i <= 5; i++)
                kim.SendChat(kim, Text(roomId, "KIM", "m" + i));
            for (int i = 1; i <= 5; i++)
                Next(leeChats);

            Func<long, ChatListDirection, ChatListEventArgs> page = (anchor, direction) =>
                Call<ChatListEventArgs>(reply => lee.ChatList(lee, reply, roomId, 0, 2, anchor, direction));

            ChatListEventArgs last = page(5, ChatListDirection.Up);
            Assert.Equal(new[] { "m5", "m4" }, last.ChatList.Select(c => (string)c.chatContent));
            Assert.All(last.ChatList, c => Assert.Equal(roomId, c.roomId));
            Assert.Equal(new long[] { 4, 3 }, page(4, ChatListDirection.Up).ChatList.Select(c => c.chatSequence));
            Assert.Equal(new long[] { 2, 1 }, page(1, ChatListDirection.Down).ChatList.Select(c => c.chatSequence));
        }

        [Fact]
        public void RoomList_PagesTheLatestRoomsFirstAndKeepsTheFavourite()
        {
            CafeCommand kim = LogIn("kim");
            var lists = On<ChatRoomListEventArgs>(h => kim.ChatRoomListCompleted += h);
            var favourites = On<CommandEventArgs>(h => kim.AddFavoriteCompleted += h);
            var changes = On<NotifyChangeFavoriteEventArgs>(h => kim.FavoritChangedNotify += h);
            var kimChats = On<NotifyChatEventArgs>(h => kim.ChatNotify += h);
            string first = CreateRoom(kim, "LEE").roomId, second = CreateRoom(kim, "CHOI").roomId;
            kim.SendChat(kim, Text(first, "KIM", "latest"));
            Next(kimChats);

            kim.ChatRoomList(kim, 0, 1);
            Assert.Equal(first, Assert.Single(Next(lists).RoomList.roomList).roomId);
            kim.ChatRoomList(kim, 1, 1);
            Assert.Equal(second, Assert.Single(Next(lists).RoomList.roomList).roomId);

            kim.SetFavoriteChatRoom(kim, second, 1);

            Assert.Equal(second, Next(favourites).Tag);
            Assert.True(Next(changes).IsAdd);
            kim.ChatRoomList(kim, 0, 10);
            Assert.Equal(new[] { false, true }, Next(lists).RoomList.roomList.Select(r => r.favorite));
        }

        [Fact]
        public void ChatHistory_ListsFindsAndDeletesTheRoomForTheAskingUserOnly()
        {
            CafeCommand kim = LogIn("kim"), lee = LogIn("lee");
            var leeChats = On<NotifyChatEventArgs>(h => lee.ChatNotify += h);
            string roomId = CreateRoom(kim, "LEE").roomId;
            kim.SendChat(kim, Text(roomId, "KIM", "minutes of the meeting"));
            Next(leeChats);
            Func<CafeCommand, int, string, List<HistoryChatRoomInfo>> history = (client, searchType, filter) =>
                Call<ChatRoomHistoryListEventArgs>(reply => client.ChatRoomHistoryList(client, reply, 0, 10, ChatHistoryTypes.Unknown, ChatHistorySortOrder.Newest,
                    DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), searchType, filter)).HistoryRoomList;

            HistoryChatRoomInfo info = Assert.Single(history(kim, 0, ""));
            Assert.Equal(new object[] { roomId, 1L, 2 }, new object[] { info.RoomId, info.LastChatSequence, info.ChatterCount });
            Assert.Single(history(kim, 3, "meeting"));
            Assert.Empty(history(kim, 6, "meeting"));

            List<string> deleted = Call<List<string>>(reply => kim.ChatRoomHistoryDelete(kim, reply, new List<string>() { roomId }));

            Assert.Equal(new[] { roomId }, deleted);
            Assert.Empty(history(kim, 0, ""));
            Assert.Single(history(lee, 0, ""));
        }

        [Fact]
        public void RoomMembers_CountOnlyChattersStillInAndUpdateByTheirStoredId()
        {
            var room = new ChatRoomDetailData();
            var changes = new List<ActionType>();
            room.ChatterCountChanged += (s, e) => changes.Add(e.Action);
            room.AddChatterSeqInfo("KIM", 0, 0, 0, false);
            room.AddChatterSeqInfo("LEE", 0, 0, 0, false);
            Assert.False(room.IsMultiChat);

            room.AddChatterSeqInfo("PARK", 3, 3, 0, false);
            Assert.True(room.IsMultiChat);
            room.AddChatterSeqInfo("LEE", 0, 2, 3, true);

            Assert.Equal(2, room.chatterCount);
            Assert.False(room.HasUser("LEE"));
            Assert.Equal(3, room.chatterIdList.Count);
            room.RemoveChatterSeqInfo("PARK");
            Assert.Equal(new[] { "KIM", "LEE" }, room.chatterIdList.Select(c => c.chatterId));
            Assert.Equal(new[] { ActionType.Add, ActionType.Add, ActionType.Add, ActionType.Modify, ActionType.Delete }, changes.ToArray());
        }

        [Fact]
        public void ReadLastSequence_HoldsOnlyWhileNothingIsNewerThanTheReadMark()
        {
            var room = new ChatRoomDetailData() { lastChatSequence = 10, readSequence = 10 };
            Assert.True(room.ReadLastSequece());
            room.UpdateLastChatData(new ChatData() { chatSequence = 11, chatContent = "new", chatTime = "2024-01-01 12:00:00" });
            Assert.False(room.ReadLastSequece());
            Assert.Equal("new", room.lastChatContent);
        }
    }
}
