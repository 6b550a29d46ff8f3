using System;
using System.Collections.Generic;

using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Commands.Events.Chat;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Chat;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.Net.Json;

namespace Dorverix.CafeMessenger.Commands
{
    public partial class CafeCommand
    {
        /// <summary>
        /// Chatting group: rooms, messages, readers and the notifications of other chatters. The
        /// bodies use the member names of the JsonSerializableData chat classes.
        /// </summary>
        private sealed class Chatting : Handler
        {
            public Chatting(CafeCommand manager)
                : base(manager)
            {
            }

            public void ChatRoomListRequest(object owner, int currentPage, int itemCount)
            {
                Manager.Send(owner, CommandCode.ChatRoomList, Json("curPage", currentPage, "cnt", itemCount));
            }

            public void ChatListRequest(object owner, Action<ChatListEventArgs> callback, string roomId, long historyId, int chatCnt, long lastSeq, ChatListDirection listDirec)
            {
                Manager.Send(owner, CommandCode.ChatList, Json("roomId", roomId, "historyId", historyId, "cnt", chatCnt, "lastSeq", lastSeq, "direc", listDirec), callback);
            }

            public void CreateChatRoomRequest(object owner, string[] userIds, string[] groupIds)
            {
                Manager.Send(owner, CommandCode.CreateChatRoom, Json("userIds", userIds ?? new string[0], "groupIds", groupIds ?? new string[0]));
            }

            public void ChatRoomInfoRequest(object owner, string roomId)
            {
                Manager.Send(owner, CommandCode.ChatRoomInfo, Json("roomId", roomId));
            }

            public void ChangeRoomNameRequest(object owner, string roomId, string newRoomName)
            {
                Manager.Send(owner, CommandCode.ChangeRoomName, Json("roomId", roomId, "roomName", newRoomName));
            }

            public void SendChatRequest(object owner, ChatData chat)
            {
                Manager.Send(owner, CommandCode.SendChat, chat);
            }

            public void ReadChatRequest(object owner, string roomId, long chatSeq)
            {
                Manager.Send(owner, CommandCode.ReadChat, Json("roomId", roomId, "readSeq", chatSeq));
            }

            public void ExitChatRoomRequest(object owner, string roomId, bool isSave)
            {
                Manager.Send(owner, CommandCode.ExitChatRoom, Json("roomId", roomId, "isSave", isSave ? 1 : 0));
            }

            public void ChatterInviteRequest(object owner, string roomId, string[] inviteUserIds)
            {
                Manager.Send(owner, CommandCode.ChatterInvite, Json("roomId", roomId, "userIds", inviteUserIds));
            }

            public void SetFavoriteChatRoomRequest(object owner, string roomId, int setVal)
            {
                Manager.Send(owner, CommandCode.SetFavoriteChatRoom, Json("roomId", roomId, "setVal", setVal));
            }

            public void ChatRoomHistoryListRequest(object owner, Action<ChatRoomHistoryListEventArgs> callback, int currentCount, int reqCount, ChatHistoryTypes chatType, ChatHistorySortOrder sortOrder, DateTime sDate, DateTime eDate, int searchType, string filter)
            {
                Manager.Send(owner, CommandCode.ChatRoomHistoryList, Json("curCnt", currentCount, "reqCnt", reqCount, "chatType", chatType,
                    "sort", sortOrder, "sDate", sDate, "eDate", eDate, "schType", searchType, "flt", filter), callback);
            }

            public void ChatRoomHistoryDeleteRequest(object owner, Action<List<string>> callback, List<string> roomIds)
            {
                Manager.Send(owner, CommandCode.ChatRoomHistoryDelete, new ChatRoomIDRapper() { roomIdList = roomIds }, callback);
            }

            protected override void ReceiveCommand(InternalCommandEventArgs e)
            {
                JsonObjectCollection json = Body(e, "CafeCommand.Chatting");
                string roomId = json == null ? null : JsonUtil.GetStringValue(json["roomId"]);
                switch ((CommandCode)e.Header.CommandCode)
                {
                    case CommandCode.ChatRoomList:
                        Manager.Raise(Manager.ChatRoomListCompleted, Manager.Complete(e, new ChatRoomListEventArgs(e.Header) { RoomList = Body<ChatRoomRapper>(e) }));
                        break;
                    case CommandCode.ChatList:
                        ChatListEventArgs chats = new ChatListEventArgs(e.Header) { RoomId = roomId };
                        ChatRapper chatRapper = Body<ChatRapper>(e);
                        if (chatRapper != null && chatRapper.chatList != null)
                        {
                            chatRapper.SetRoomIdAllChatData();
                            chats.ChatList.AddRange(chatRapper.chatList);
                        }
                        // A request with a callback gets the list there only.
                        Command command = Manager.Request(e);
                        Manager.Complete(e, chats);
                        if (command == null || command.CallbackHandler == null)
                            Manager.Raise(Manager.ChatListCompleted, chats);
                        break;
                    case CommandCode.CreateChatRoom:
                        Manager.Raise(Manager.CreateChatRoomCompleted, Manager.Complete(e, new ChatRoomInfoEventArgs(e.Header) { RoomInfo = Body<ChatRoomDetailData>(e) }));
                        break;
                    case CommandCode.ChatRoomInfo:
                        Manager.Raise(Manager.ChatRoomInfoCompleted, Manager.Complete(e, new ChatRoomInfoEventArgs(e.Header) { RoomInfo = Body<ChatRoomDetailData>(e) }));
                        break;
                    case CommandCode.ChangeRoomName:
                        Manager.Raise(Manager.ChangeRoomNameCompleted, Manager.Complete(e, new ChangeRoomNameEventArgs(e.Header)
                            { RoomId = roomId, NewRoomName = json == null ? null : JsonUtil.GetStringValue(json["roomName"]) }));
                        break;
                    case CommandCode.SendChat:
                        Manager.Raise(Manager.SendChatCompleted, Manager.Complete(e, new CommandEventArgs(e.Header)));
                        break;
                    case CommandCode.ReadChat:
                        Manager.Raise(Manager.ChatReadComplete, Manager.Complete(e, new ChatReadEventArgs(e.Header)
                            { RoomId = roomId, ReadChatSequence = json == null ? 0 : JsonUtil.GetInt64Value(json["readSeq"]) }));
                        break;
                    case CommandCode.ExitChatRoom:
                        Manager.Raise(Manager.ExitChatRoomCompleted, Manager.Complete(e, new ExitChatRoomEventArgs(e.Header)
                            { RoomId = roomId, IsSave = json == null ? 0 : JsonUtil.GetInt32Value(json["isSave"]) }));
                        break;
                    case CommandCode.ChatterInvite:
                        Manager.Raise(Manager.ChatterInviteCompleted, Manager.Complete(e, new CommandEventArgs(e.Header)));
                        break;
                    case CommandCode.SetFavoriteChatRoom:
                        // ChatManager finds the room by the Tag.
                        Manager.Raise(Manager.AddFavoriteCompleted, Manager.Complete(e, new CommandEventArgs(e.Header) { Tag = roomId }));
                        break;
                    case CommandCode.ChatRoomHistoryList:
                        ChatRoomHistoryListEventArgs history = new ChatRoomHistoryListEventArgs(e.Header);
                        List<HistoryChatRoomInfo> rooms = Body<List<HistoryChatRoomInfo>>(e);
                        if (rooms != null)
                            history.HistoryRoomList.AddRange(rooms);
                        Manager.Raise(Manager.ChatHistoryListCompletd, Manager.Complete(e, history));
                        break;
                    case CommandCode.ChatRoomHistoryDelete:
                        Command deleteCommand = Manager.Request(e);
                        e.Handled = true;
                        ChatRoomIDRapper deleted = Body<ChatRoomIDRapper>(e);
                        if (e.Header.ResponseSuccess && deleteCommand != null && deleteCommand.CallbackHandler != null)
                            deleteCommand.CallbackHandler.DynamicInvoke(new object[] { deleted == null ? new List<string>() : deleted.roomIdList });
                        break;
                    case CommandCode.NotiInvitedChatter:
                        NotifyInvitedChatterEventArgs invited = new NotifyInvitedChatterEventArgs(e.Header) { RoomId = roomId };
                        List<ChatterTinyData> chatters = Body<ChatterList>(e)?.chatterList;
                        if (chatters != null)
                            invited.ChatterList.AddRange(chatters);
                        Manager.Raise(Manager.InvitedChatterNotify, invited);
                        break;
                    case CommandCode.NotiCreatedChatRoom:
                        Manager.Raise(Manager.CreateChatRoomNotify, new ChatRoomInfoEventArgs(e.Header) { RoomInfo = Body<ChatRoomDetailData>(e) });
                        break;
                    case CommandCode.NotiChangedChatRoomName:
                        Manager.Raise(Manager.ChangedChatRoomNameNotify, new NotifyChangeRoomNameEventArgs(e.Header)
                            { RoomId = roomId, RoomName = json == null ? null : JsonUtil.GetStringValue(json["roomName"]) });
                        break;
                    case CommandCode.NotiChangedFavorite:
                        Manager.Raise(Manager.FavoritChangedNotify, new NotifyChangeFavoriteEventArgs(e.Header)
                            { RoomId = roomId, SetValue = json == null ? 0 : JsonUtil.GetInt32Value(json["setVal"]) });
                        break;
                    case CommandCode.NotiChat:
                        Manager.Raise(Manager.ChatNotify, new NotifyChatEventArgs(e.Header) { Chat = Body<ChatData>(e) });
                        break;
                    case CommandCode.NotiExitChatRoom:
                        Manager.Raise(Manager.ExitChatRoomNotify, new NotifyExitChatRoomEventArgs(e.Header)
                            { RoomId = roomId, ChatterId = json == null ? null : JsonUtil.GetStringValue(json["chatterId"]), ChatterInfo = json == null ? null : JsonUtil.GetStringValue(json["chatterInfo"]) });
                        break;
                    case CommandCode.NotiChatUnreadCount:
                        Manager.Raise(Manager.ChatUnreadCountNotify, new NotifyChatUnreadCountEventArgs(e.Header)
                            { RoomId = roomId, ChatterId = json == null ? null : JsonUtil.GetStringValue(json["chatterId"]), ReadSequence = json == null ? 0 : JsonUtil.GetInt64Value(json["readSeq"]) });
                        break;
                }
            }

            /// <summary>
            /// The chatters an invitation notice names.
            /// </summary>
            private sealed class ChatterList
            {
                public List<ChatterTinyData> chatterList { get; set; }
            }
        }
    }
}
