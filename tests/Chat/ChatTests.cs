using System;
using System.Collections.Generic;
using System.Linq;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Commands.Events.Chat;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Chat;
using Dorverix.CafeMessenger.Data.Enums;
using Dorverix.CafeMessenger.JsonSerializableData;
using Xunit;

namespace CafeMessenger.Tests.Chat
{
    /// <summary>
    /// The chat history through CafeCommand, as ChattingActionHandler calls it, with two clients
    /// logged in as different users against the messenger server stand-in; a room's member rules.
    /// </summary>
    public class ChatTests : ServerRun
    {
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
            room.UpdateLastChatData(new ChatData() { chatSequence = 11, chatType = 2, chatContent = "new", chatTime = "2024-01-01 12:00:00" });
            Assert.False(room.ReadLastSequece());
            Assert.Equal(new object[] { "new", (byte)2 }, new object[] { room.lastChatContent, room.lastChatType });
        }
    }
}
