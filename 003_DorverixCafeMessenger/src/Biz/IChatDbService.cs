/*
 * Declares the operations of the local chat database: creating tables, clearing, merging arrays of
 * rooms and chats, paged selects, per-room updates, deletions and closing. Callers depend only on
 * this contract, and the implementing class decides how each call stores or filters data.
 */
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger.Biz
{
    /// <summary>
    /// 로컬 채팅 데이터베이스 서비스
    /// </summary>
    public interface IChatDbService
    {
        string DatabaseName { get; }

        bool HasChatDatabase { get; }

        bool CreateDataTable(bool ignore);

        void DbClear(bool backup);

        int MergeChatRoomList(ChatRoomData[] roomList);

        int MergeChatList(string roomId, ChatData[] chatList);

        ChatRoomData SelectChatRoom(string roomId);

        ChatRoomData[] SelectChatRoomList(int curRoomInx, int showRoomCount);

        bool DeleteChatRoom(string roomId);

        /// <summary>
        /// The array overload returns nothing, unlike the single-room overload, which returns a
        /// bool.
        /// </summary>
        void DeleteChatRoom(string[] roomId);

        void DeleteChatUser(string roomId, string chatterId);

        ChatData[] SelectChatListDesc(string roomId, long curChatSeq, int showChatCount, ChatListDirection listDirec);

        void UpdateLastChatData(ChatData chat);

        void UpdateReadChatSequence(string roomId, long readSeq);

        void UpdateChatRoomName(string roomId, string roomName);

        void UpdateChatRoomFavorite(string roomId, int isAdded);

        void Close();
    }
}
