using System;
using System.IO;
using Dorverix.CafeMessenger.Biz;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.JsonSerializableData;
using Xunit;

namespace CafeMessenger.Tests.ClientCore
{
    /// <summary>
    /// The local chat store (SQLite through System.Data.SQLite) as ChatDataManager uses it.
    /// </summary>
    public class ChatDbTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "chatdb-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        [Fact]
        public void ChatStore_SavesARoomsMessagesAndReadsThemBackNewestFirst()
        {
            SQLiteChatDbService db = new SQLiteChatDbService("lee", _root);
            Assert.True(db.CreateDataTable(false));
            db.MergeChatRoomList(new[] { new ChatRoomData() { roomId = "R1", roomName = "Dev 'team'", chatterCount = 2 } });
            db.MergeChatList("R1", new[]
            {
                new ChatData() { roomId = "R1", chatId = "c1", chatSequence = 1, chatterId = "lee", chatType = 1, chatContent = "hello", chatTime = "20240101120000" },
                new ChatData() { roomId = "R1", chatId = "c2", chatSequence = 2, chatterId = "park", chatType = 1, chatContent = "it's me", chatTime = "20240101120100" },
            });

            ChatData[] chats = db.SelectChatListDesc("R1", 10, 10, ChatListDirection.Before);

            Assert.Equal(new long[] { 2, 1 }, Array.ConvertAll(chats, c => c.chatSequence));
            Assert.Equal("it's me", chats[0].chatContent);
            Assert.Equal("park", chats[0].chatterId);
            Assert.Equal("Dev 'team'", db.SelectChatRoom("R1").roomName);
        }
    }
}
