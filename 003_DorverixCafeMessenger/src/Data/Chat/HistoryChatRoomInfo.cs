using System;

namespace Dorverix.CafeMessenger.Data.Chat
{
    /// <summary>
    /// One room of the chat history list (ChatRoomHistoryList reply).
    /// </summary>
    public class HistoryChatRoomInfo
    {
        public string RoomId { get; set; }

        public long HistoryId { get; set; }

        public string RoomName { get; set; }

        public string CreateDate { get; set; }

        public long LastChatSequence { get; set; }

        public int ChatterCount { get; set; }
    }
}
