/*
 * Keeps one owner's chat rooms and messages in a SQLite-backed store and announces each change
 * through static events so other parts of the program can react. The constructor clears and
 * recreates the store's tables, so each new instance starts empty. Each method that writes calls
 * the database service first and raises its event only after that call returns. Because the events
 * are static, subscribers hear changes from every instance, not just one.
 */
using System;
using System.Windows;
using System.Collections.Concurrent;

using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Biz;
using Dorverix.CafeMessenger.WpfControls.Enums;

using static Dorverix.CafeMessenger.LogUtil;
using Dorverix.CafeMessenger.Controls;

namespace Dorverix.CafeMessenger.Manager
{
    public class ChatDataManager
    {
        /// <summary>
        /// Static events are shared by all instances, so handlers stay attached until they detach
        /// themselves.
        /// </summary>
        static internal event EventHandler<ChatRoomListChangeEventArgs> ChatRoomListChanged;
        static internal event EventHandler<ChatRoomRemoveEventArgs> ChatRoomRemoved;
        static internal event EventHandler<ChatAddEventArgs> ChatAdded;
        static internal event EventHandler<ChatListAddedEventArgs> ChatListAdded;
        static internal event EventHandler<ChatRoomNameChangedEventArgs> ChatRoomNameChanged;
        /// <summary>
        /// These two are plain actions with no sender, unlike the EventHandler events above.
        /// </summary>
        static internal event Action<string, long> ChatRoomReadSequenceChanged;
        static internal event Action<string, int> ChatRoomFavoriteChanged;

        internal class ChatRoomNameChangedEventArgs : EventArgs
        {
            public string RoomId { get; private set; }
            public string RoomName { get; private set; }
            public ChatRoomNameChangedEventArgs(string roomId, string roomName)
            {
                RoomId = roomId;
                RoomName = roomName;
            }
        }

        internal class ChatRoomListChangeEventArgs : EventArgs
        {
            public ChatRoomData[] ChatRoomDatas { get { return _chatRoomDatas; } }
            /// <summary>
            /// Starts as an empty array so handlers get an empty list rather than null when the
            /// constructor receives null.
            /// </summary>
            ChatRoomData[] _chatRoomDatas = new ChatRoomData[0];
            public ChatRoomListChangeEventArgs(ChatRoomData[] roomInfos)
            {
                if (roomInfos != null)
                { _chatRoomDatas = roomInfos; }
            }
        }

        internal class ChatAddEventArgs : EventArgs
        {
            public string roomId { get; private set; }
            public ChatData Chat { get; private set; }
            public ChatAddEventArgs(string roomId, ChatData chat)
            {
                this.roomId = roomId;
                this.Chat = chat;
            }
        }

        internal class ChatRoomRemoveEventArgs : EventArgs
        {
            public string roomId { get; private set; }
            public ChatRoomRemoveEventArgs(string roomId)
            {
                this.roomId = roomId;
            }
        }

        internal class ChatListAddedEventArgs : EventArgs
        {
            public string RoomId { get; private set; }
            public ChatData[] Chats { get; private set; }

            public ChatListAddedEventArgs(string roomId, ChatData[] chats)
            {
                this.RoomId = roomId;
                this.Chats = chats;
            }
        }

        string _ownerId;
        string _rootPath;
        IChatDbService _dbService;

        public ChatDataManager(string ownerId, string rootPath)
        {
            this._ownerId = ownerId;
            this._rootPath = rootPath;
            _dbService = new SQLiteChatDbService(ownerId, rootPath);
            // Wipes whatever the store held before the tables are created again, so data from an
            // earlier instance with the same owner and path does not carry over.
            _dbService.DbClear(true);
            _dbService.CreateDataTable(true);
        }

        internal void MergeChatRoom(ChatRoomData room)
        {
            MergeChatRoom(new ChatRoomData[] { room });
        }

        internal void MergeChatRoom(ChatRoomData[] roomInfos)
        {
            // Null or empty input skips both the database write and the event.
            if (roomInfos == null || roomInfos.Length == 0) return;
            _dbService.MergeChatRoomList(roomInfos);

            // The content correction runs after the merge call, so it changes the objects passed
            // to subscribers, not the data handed to the service beforehand.
            Array.ForEach(roomInfos, room =>
            {
                room.lastChatContent = ChatConverter.CorrectChatContents((ChatType)room.lastChatType, room.lastChatContent);
            });

            OnChatRoomListChanged(roomInfos);
        }

        internal ChatRoomData GetChatRoomData(string roomId)
        {
            return _dbService.SelectChatRoom(roomId);
        }

        /// <summary>
        /// One chat goes through the list overload, which raises ChatListAdded with a one-element
        /// array; ChatAdded follows after the room's last-chat data is updated, so a handler on
        /// both events sees the chat twice.
        /// </summary>
        internal void MergeChat(ChatData chat)
        {
            MergeChat(chat.roomId, new ChatData[] { chat });
            UpdateLastChatData(chat);

            OnChatAdded(chat.roomId, chat);
        }

        internal void UpdateLastChatData(ChatData chat)
        {
            _dbService.UpdateLastChatData(chat);
        }

        internal void UpdateReadChatSequence(string roomId, long readChatSeq)
        {
            _dbService.UpdateReadChatSequence(roomId, readChatSeq);
            // The null check skips the call when nobody has subscribed.
            if (ChatRoomReadSequenceChanged != null)
                ChatRoomReadSequenceChanged(roomId, readChatSeq);
        }

        internal void UpdateChatRoomName(string roomId, string roomName)
        {
            _dbService.UpdateChatRoomName(roomId, roomName);
            if (ChatRoomNameChanged != null)
                ChatRoomNameChanged(this, new ChatRoomNameChangedEventArgs(roomId, roomName));
        }

        internal void UpdateChatRoomFavorite(string roomId, int val)
        {
            _dbService.UpdateChatRoomFavorite(roomId, val);
            if (ChatRoomFavoriteChanged != null)
                ChatRoomFavoriteChanged(roomId, val);
        }

        /// <summary>
        /// Unlike the room merge, this overload does not check for a null or empty array before
        /// writing and raising ChatListAdded.
        /// </summary>
        internal void MergeChat(string roomId, ChatData[] chats)
        {
            _dbService.MergeChatList(roomId, chats);
            OnChatListAdded(new ChatListAddedEventArgs(roomId, chats));
        }

        /// <summary>
        /// Returns the service's result as is; note the service takes the sequence before the
        /// count, the reverse of this method's parameter order.
        /// </summary>
        internal ChatData[] GetDescChatList(string roomId, int showChatCount, long sequence, ChatListDirection listDirec)
        {
            return _dbService.SelectChatListDesc(roomId, sequence,  showChatCount, listDirec);
        }

        internal void RemoveChatRoom(string roomId)
        {
            // The log entry is written before the delete, so it appears even if the delete throws.
            DLog.INFO("[ChatDataManager.RemoveChatRoom] ChatRoom Exit Completed . RoomId:{0}", roomId);
            _dbService.DeleteChatRoom(roomId);
            OnChatRoomRemoved(new ChatRoomRemoveEventArgs(roomId));
        }

        /// <summary>
        /// These raisers each check for subscribers before invoking, and they pass this instance as
        /// the sender.
        /// </summary>
        void OnChatRoomRemoved(ChatRoomRemoveEventArgs e)
        {
            if (ChatRoomRemoved != null)
                ChatRoomRemoved(this, e);
        }

        void OnChatRoomListChanged(ChatRoomData[] rooms)
        {
            if (ChatRoomListChanged != null)
                ChatRoomListChanged(this, new ChatRoomListChangeEventArgs(rooms));
        }

        void OnChatAdded(string roomId, ChatData chat)
        {
            if (ChatAdded != null)
                ChatAdded(this, new ChatAddEventArgs(roomId, chat));
        }

        void OnChatListAdded(ChatListAddedEventArgs e)
        {
            if (ChatListAdded != null)
                ChatListAdded(this, e);
        }
    }
}
