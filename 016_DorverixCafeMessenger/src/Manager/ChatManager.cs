/*
 * Keeps a local store of chat rooms and chats and the open chat windows in step with the replies
 * and notices of the shared command object from SystemLoader. The constructor subscribes the
 * handlers at once, so DbInitilize must create the store before the command channel delivers
 * anything. Each reply or notice is written to the store first and then, when a window for that
 * room is registered in _chatRoomDic, passed on to that window. Opening a room goes through
 * ShowChatRoom, which asks for room info; the info reply then creates, registers and shows the
 * window on the owner control's UI thread. Rooms opened because of a notice wait in
 * _notiChatRoomDic until their window is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Commands.Events.Chat;
using Dorverix.CafeMessenger.Controls;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.WpfControls.Enums;

namespace Dorverix.CafeMessenger.Manager {
    internal class ChatManager {
        #region 상수

        /// <summary>
        /// Lowest valid chat sequence: ChatListDesc refuses pages below it and stops asking the
        /// server once the cache reaches down to it.
        /// </summary>
        public static double StartChatSequence = 1;
        public static int VisibleChatRoomCount = 10;

        #endregion 상수

        #region 필드

        /// <summary>
        /// Control whose UI thread creates and shows chat windows through BeginInvoke; Close sets
        /// it to null.
        /// </summary>
        Control _owner;
        /// <summary>
        /// Null until DbInitilize runs; every handler that touches the store depends on it.
        /// </summary>
        ChatDataManager _chatDataManager;

        #endregion 필드

        #region 프로퍼티

        /// <summary>
        /// Read from SystemLoader on each use, so subscriptions bind to the instance current at
        /// construction.
        /// </summary>
        CafeCommand ChatCmd {
            get {
                return SystemLoader.CafeCommand;
            }
        }

        #endregion 프로퍼티

        #region 생성자

        /// <summary>
        /// Handlers are live from here on, before DbInitilize has created the store.
        /// </summary>
        public ChatManager(Control owner) {
            _owner = owner;
            CommandEventInitialize();
        }

        #endregion 생성자

        #region 메소드

        /// <summary>
        /// Subscribes 17 handlers: 10 for command replies and 7 for server notices.
        /// </summary>
        void CommandEventInitialize() {
            ChatCmd.ChatRoomListCompleted += ChatCmd_ChatRoomListCompleted;
            ChatCmd.ChatListCompleted += ChatCmd_ChatListCompleted;
            ChatCmd.CreateChatRoomCompleted += ChatCmd_CreateChatRoomCompleted;
            ChatCmd.ChatRoomInfoCompleted += ChatCmd_ChatRoomInfoCompleted;
            ChatCmd.ChangeRoomNameCompleted += ChatCmd_ChangeRoomNameCompleted;
            ChatCmd.SendChatCompleted += ChatCmd_SendChatCompleted;
            ChatCmd.ChatReadComplete += ChatCmd_ReadChatComplete;
            ChatCmd.ExitChatRoomCompleted += ChatCmd_ExitChatRoomCompleted;
            ChatCmd.ChatterInviteCompleted += ChatCmd_ChatterInviteCompleted;
            ChatCmd.AddFavoriteCompleted += ChatCmd_AddFavoriteCompleted;
            ChatCmd.ChatNotify += ChatCmd_ChatNotify;
            ChatCmd.InvitedChatterNotify += ChatCmd_InvitedChatterNotify;
            ChatCmd.CreateChatRoomNotify += ChatCmd_CreateChatRoomNotify;
            ChatCmd.ChangedChatRoomNameNotify += ChatCmd_ChangedChatRoomNameNotify;
            ChatCmd.FavoritChangedNotify += ChatCmd_FavoritChangedNotify;
            ChatCmd.ExitChatRoomNotify += ChatCmd_ExitChatRoomNotify;
            ChatCmd.ChatUnreadCountNotify += ChatCmd_ChatUnreadCountNotify;
        }

        /// <summary>
        /// Each call replaces the store with a new one for ownerId under rootPath.
        /// </summary>
        internal void DbInitilize(string ownerId, string rootPath) {
            if (_chatDataManager != null) _chatDataManager = null;
            _chatDataManager = new ChatDataManager(ownerId, rootPath);
        }

        internal void UpdateChatData(ChatData chat) {
            _chatDataManager.MergeChat(chat);
        }

        /// <summary>
        /// Serves a page of chats from the cache and asks the server for whatever the cache lacks.
        /// Example: shownCount 20, seq 100, cache returns 12 chats; 100 - 12 = 88 is not
        /// StartChatSequence, so the server is asked for 8 more from the last cached chat's
        /// sequence. With seq 13 and 12 cached chats, 13 - 12 = 1 and no server request is sent.
        /// </summary>
        internal void ChatListDesc(object sender, Action<ChatListEventArgs> handler, string roomId, long historyId, long seq, int shownCount, ChatListDirection listDirec) {
            if (seq < StartChatSequence) {
                LogUtil.WARN("[ChatManager.ChatListDesc] Last Chat Sequence Is Smaller. Chat List Request Canceled! RoomId:{0} Seq:{1} StartChatSeq:{2}", roomId, seq, StartChatSequence);
                return;
            }
            ChatData[] cachedList = _chatDataManager.GetDescChatList(roomId, shownCount, seq, listDirec);
            // The server's page reaches the handler with its contents typed, as a cached page does
            // (ChatDataToChatModel reads a file or image chat's content as its typed object).
            Action<ChatListEventArgs> serverHandler = handler == null ? null : (Action<ChatListEventArgs>)(ev => { ChatConverter.CorrectChatContents(ev.ChatList); handler(ev); });
            // Empty cache: the whole page comes from the server and the cached path below is
            // skipped.
            if (cachedList == null || cachedList.Count() == 0) {
                ChatCmd.ChatList(sender, serverHandler, roomId, historyId, shownCount, seq, listDirec);
                return;
            }

            // 캐싱된 채팅 데이터가 모자랄 경우 List 직전의 캐시주문번호를 검색.
            if (cachedList.Count() < shownCount && seq - cachedList.Count() != StartChatSequence)
                ChatCmd.ChatList(sender, serverHandler, roomId, historyId, shownCount - cachedList.Count(), cachedList.Last().chatSequence, listDirec);

            // The cached page is reported as a success, whatever the server top-up later returns.
            var ev = new ChatListEventArgs(true);
            ev.RoomId = roomId;
            ev.ChatList.AddRange(cachedList);

            if (handler != null) {
                ChatConverter.CorrectChatContents(ev.ChatList);
                // BeginInvoke runs the caller's handler on a pool thread, so the cached page and
                // the server's top-up may reach it in either order.
                handler.BeginInvoke(ev, null, null);
            }
            else {
                // Without a handler the cached page takes the reply path: it is merged back into
                // the store and given to an open window.
                ChatCmd_ChatListCompleted(this, ev);
            }
        }

        /// <summary>
        /// Copies the windows first, since removing from the dictionary while enumerating it would
        /// throw. Each entry is removed before Close, so the FormClosed handler finds nothing left
        /// to remove.
        /// </summary>
        internal void ChatRoomFormClose() {
            lock (_chatRoomDic) {
                var cachedForms = _chatRoomDic.Values.ToArray();
                foreach (var room in cachedForms) {
                    _chatRoomDic.Remove(room.ChatControl.RoomInfo.roomId);
                    room.Close();
                }
            }
        }

        /// <summary>
        /// Called from each window's FormClosed handler.
        /// </summary>
        void ChatRoomFormRemove(string roomId) {
            lock (_chatRoomDic) {
                if (_chatRoomDic.ContainsKey(roomId)) _chatRoomDic.Remove(roomId);
            }
        }

        /// <summary>
        /// An open window is shown at once; otherwise a room info request is sent and its reply
        /// creates the window. For notices, a room already waiting in _notiChatRoomDic is not
        /// requested again, so repeated notices before the reply send one request; ordinary opens
        /// are not deduplicated.
        /// </summary>
        internal void ShowChatRoom(string roomId, bool IsNoti) {
            if (string.IsNullOrEmpty(roomId)) return;

            lock (_chatRoomDic) {
                if (_chatRoomDic.ContainsKey(roomId))
                    ShowChatRoomForm(_chatRoomDic[roomId], IsNoti);
                else {
                    if (IsNoti) {
                        lock (_notiChatRoomDic) {
                            if (_notiChatRoomDic.Contains(roomId)) return;
                            _notiChatRoomDic.Add(roomId);
                        }
                    }

                    ChatCmd.ChatRoomInfo(this, roomId);
                }
            }
        }

        /// <summary>
        /// Runs on the form's thread. A read request is sent only while the form is active and the
        /// room's last sequence is not yet read; its reply arrives in ChatCmd_ReadChatComplete.
        /// </summary>
        void CheckChatRead(frmChatting chatForm) {
            if (chatForm.InvokeRequired) {
                chatForm.Invoke(new Action<frmChatting>(CheckChatRead), chatForm);
                return;
            }
            if (chatForm.IsActive && chatForm.ChatControl.RoomInfo.ReadLastSequece() == false) {
                LogUtil.DLog.DEBUG("[ChatManager.CheckChatRead] Chat Read Request!!! - {0}", chatForm.ChatControl.RoomInfo.lastChatSequence);
                ChatCmd.ReadChat(chatForm, chatForm.ChatControl.RoomInfo.roomId, chatForm.ChatControl.RoomInfo.lastChatSequence);
            }
        }

        bool TryFindChatRoomForm(string roomId, out frmChatting chatForm) {
            chatForm = null;
            if (string.IsNullOrEmpty(roomId)) return false;
            lock (_chatRoomDic) {
                if (_chatRoomDic.ContainsKey(roomId)) {
                    chatForm = _chatRoomDic[roomId];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs on the owner's UI thread. It takes the room's pending notice flag and clears it, so
        /// the window opens either as a notice (following the alert setting) or normally; an
        /// already-registered window is only shown again.
        /// </summary>
        void CreateChatRoomForm(ChatRoomDetailData room) {
            if (_owner.InvokeRequired) {
                _owner.BeginInvoke(new Action<ChatRoomDetailData>(CreateChatRoomForm), room);
                return;
            }

            bool isNoti = false;
            lock (_notiChatRoomDic) {
                if (_notiChatRoomDic.Contains(room.roomId)) {
                    _notiChatRoomDic.Remove(room.roomId);
                    isNoti = true;
                }
            }

            lock (_chatRoomDic) {
                if (_chatRoomDic.ContainsKey(room.roomId)) {
                    ShowChatRoomForm(_chatRoomDic[room.roomId], isNoti);
                    return;
                }

                frmChatting chatForm;
                try {
                    chatForm = NewChatRoomForm(room);
                }
                catch (TypeLoadException ex) {
                    // Under Mono the window's WPF views (part 009) cannot load: a notice is then
                    // told by the toast alone, as the Notify alert does beside the window.
                    LogUtil.DLog.WARN("[ChatManager.CreateChatRoomForm] Chat Room Form Not Loaded! RoomId: {0} {1}", room.roomId, ex.Message);
                    if (isNoti && SystemLoader.Environment.Notify.AlertChat && SystemLoader.Environment.Notify.AlertChatAction == AlertChatAction.Notify)
                        NotifyActionHandler.CallNotifyChatting(_owner, room.roomName, room.lastChatContent.ToString());
                    return;
                }
                // Registered before it is shown, so notices that arrive meanwhile find the window.
                _chatRoomDic.Add(room.roomId, chatForm);
                ShowChatRoomForm(chatForm, isNoti);
            }
        }

        #region Chat window

        // The chat window's part of the replies and notices stands in methods of its own: the window
        // hosts part 009's WPF views, whose types don't load under Mono, and a method that names them
        // fails whole there. Apart, the rest of each handler (the store, the toast) runs all the same.

        frmChatting NewChatRoomForm(ChatRoomDetailData room) {
            // On close, a room whose lastChatSequence is still 0 is dropped from the store, and
            // the window is unregistered. Each activation checks whether a read request is due.
            frmChatting chatForm = new frmChatting(room);
            chatForm.FormClosed += delegate(object snd, FormClosedEventArgs ev) {
                if (room.lastChatSequence == 0) _chatDataManager.RemoveChatRoom(room.roomId);
                ChatRoomFormRemove(room.roomId);
            };
            chatForm.Activated += delegate(object snd, EventArgs ev) {
                CheckChatRead(chatForm);
            };
            return chatForm;
        }

        static void SetCompletedChatData(frmChatting chatForm, ChatData[] chats) {
            chatForm.ChatControl.SetCompletedChatData(chats);
        }

        /// <summary>
        /// Updates only the window; the store's read sequence is set separately in
        /// ChatCmd_ReadChatComplete.
        /// </summary>
        static void SetReadSequence(frmChatting chatForm, long readSequence) {
            chatForm.ChatControl.RoomInfo.readSequence = readSequence;
        }

        static void ChangeRoomName(frmChatting chatForm, string roomName) {
            chatForm.ChatControl.ChangeRoomName(roomName);
        }

        static void ReceiveChatMessage(frmChatting chatForm, ChatData chat) {
            chatForm.ChatControl.ReceiveChatMessage(chat);
        }

        static void NotifyExitRoom(frmChatting chatForm, string chatterId, string chatterInfo) {
            chatForm.ChatControl.NotifyExitRoom(chatterId, chatterInfo);
        }

        #endregion Chat window

        /// <summary>
        /// A normal open shows, restores, raises and focuses the window. A notice does nothing when
        /// chat alerts are off; Flash and Notify show it minimized (Notify also raises a toast with
        /// the room name and last content), and Popup shows and raises it.
        /// </summary>
        void ShowChatRoomForm(frmChatting chatForm, bool isNoti) {
            if (_owner.InvokeRequired) {
                _owner.BeginInvoke(new Action<frmChatting, bool>(ShowChatRoomForm), chatForm, isNoti);
                return;
            }
            if (!isNoti) {
                chatForm.Show();
                chatForm.WindowState = FormWindowState.Normal;
                ClientUtils.BringToFront(chatForm.Handle);
                chatForm.ChatControl.SetInputBoxFocus();
                return;
            }
            if (!SystemLoader.Environment.Notify.AlertChat) return;

            switch (SystemLoader.Environment.Notify.AlertChatAction) {
                case AlertChatAction.Flash:
                    chatForm.WindowState = FormWindowState.Minimized;
                    chatForm.Show();
                    break;
                case AlertChatAction.Popup:
                    // Setting TopMost and clearing it again lifts the window above others without
                    // keeping it on top.
                    chatForm.TopMost = true;
                    chatForm.TopMost = false;
                    chatForm.Show();
                    chatForm.WindowState = FormWindowState.Normal;
                    ClientUtils.BringToFront(chatForm.Handle);
                    LogUtil.DLog.INFO("[ChatManager.ShowChatRoomForm] Noti Chat Form Bring to Fornt.");
                    break;
                case AlertChatAction.Notify:
                    chatForm.WindowState = FormWindowState.Minimized;
                    chatForm.Show();
                    NotifyActionHandler.CallNotifyChatting(chatForm, chatForm.RoomInfo.roomName, chatForm.RoomInfo.lastChatContent.ToString());
                    break;
            }
        }

        #endregion 메소드

        #region 이벤트

        /// <summary>
        /// Room id to open window. Access goes through a lock on this dictionary, which handlers on
        /// other threads share.
        /// </summary>
        Dictionary<string, frmChatting> _chatRoomDic = new Dictionary<string, frmChatting>();
        /// <summary>
        /// Ids of rooms requested because of a notice whose window has not been created yet.
        /// </summary>
        List<string> _notiChatRoomDic = new List<string>();

        #region Command Completed Event Function(10)

        void ChatCmd_ChatRoomListCompleted(object sender, ChatRoomListEventArgs e) {
            // 이곳에서 가공해서 캐시 on.
            _chatDataManager.MergeChatRoom(e.RoomList.roomList.ToArray());
        }

        /// <summary>
        /// Failed replies are ignored. Contents are converted before merging, so the store and the
        /// window get the same typed chat array.
        /// </summary>
        void ChatCmd_ChatListCompleted(object sender, ChatListEventArgs e) {
            if (!e.Success) return;
            // 이곳에서 가공해서 캐시 on.
            ChatConverter.CorrectChatContents(e.ChatList);
            ChatData[] chatlist = e.ChatList.ToArray();
            _chatDataManager.MergeChat(e.RoomId, chatlist);

            lock (_chatRoomDic) {
                if (_chatRoomDic.ContainsKey(e.RoomId))
                    SetCompletedChatData(_chatRoomDic[e.RoomId], chatlist);
            }
        }

        /// <summary>
        /// Only "ok" caches the room and opens its window; "e0" and any other code fall through to
        /// the warning.
        /// </summary>
        void ChatCmd_CreateChatRoomCompleted(object sender, ChatRoomInfoEventArgs e) {
            switch (e.ResultCode) {
                case "e0":
                    break;
                case "ok":
                    //  캐싱에 추가함.
                    _chatDataManager.MergeChatRoom(e.RoomInfo);
                    // Chatroom Create!
                    CreateChatRoomForm(e.RoomInfo);
                    return;
            }
            LogUtil.DLog.WARN("[ChatMaanger_Command.ChatCmd_CreateChatRoomCompleted]  Chat Room Create Fail! ");
        }

        /// <summary>
        /// A missing room, or a room that does not list the current user, is dropped. Otherwise the
        /// room is merged, and an open window gets the new info or a new window is created.
        /// CreateChatRoomForm is called with the lock held; on the UI thread it takes the same lock
        /// again, which the same thread is allowed to do.
        /// </summary>
        void ChatCmd_ChatRoomInfoCompleted(object sender, ChatRoomInfoEventArgs e) {
            switch (e.ResultCode) {
                case "e0":
                    break;
                case "ok":
                    if (e.RoomInfo == null) {
                        LogUtil.DLog.WARN("[ChatManager_Command.ChatCmd_ChatRoomInfoCompleted] ChatRoom Info Is Null! ");
                        return;
                    }
                    if (!e.RoomInfo.HasUser(MyInfo.Instance.ID)) {
                        LogUtil.DLog.WARN("[ChatManager_Command.ChatCmd_ChatRoomInfoCompleted] I Am Not Chatter This Room! RoomId: {0}, Chatter:{1}", e.RoomInfo.roomId, ClientUtils.ArrayToString(e.RoomInfo.chatterIdList.ToArray()));
                        return;
                    }
                    _chatDataManager.MergeChatRoom(e.RoomInfo);

                    lock (_chatRoomDic) {
                        if (_chatRoomDic.ContainsKey(e.RoomInfo.roomId))
                            _chatRoomDic[e.RoomInfo.roomId].SetRoomInfo(e.RoomInfo);
                        else
                            CreateChatRoomForm(e.RoomInfo);
                    }
                    return;
            }
            LogUtil.DLog.WARN("[ChatMaanger_Command.ChatCmd_ChatRoomInfoCompleted] Chat Room Info Response Fail! ");
        }

        /// <summary>
        /// This reply updates only the store; ChatCmd_ChangedChatRoomNameNotify is the path that
        /// renames an open window.
        /// </summary>
        void ChatCmd_ChangeRoomNameCompleted(object sender, ChangeRoomNameEventArgs e) {
            if (e.Success) {
                ChatRoomData room = _chatDataManager.GetChatRoomData(e.RoomId);
                room.roomName = e.NewRoomName;
                _chatDataManager.MergeChatRoom(room);
            }
        }

        void ChatCmd_SendChatCompleted(object sender, CommandEventArgs e) {
            if (!e.Success) {
                LogUtil.DLog.WARN("[ChatManager_Command.ChatCmd_SendChatCompleted] Send Chat Fail! ");
            }
        }

        /// <summary>
        /// The store is updated first, then the open window's copy.
        /// </summary>
        void ChatCmd_ReadChatComplete(object sender, ChatReadEventArgs e) {
            if (e.Success) {
                _chatDataManager.UpdateReadChatSequence(e.RoomId, e.ReadChatSequence);
                frmChatting form = null;
                if (TryFindChatRoomForm(e.RoomId, out form))
                    SetReadSequence(form, e.ReadChatSequence);
            }
        }

        /// <summary>
        /// The store drops the room only on success, but an open window is unregistered and closed
        /// either way. Close is posted to the owner's thread, and since the entry is already
        /// removed, FormClosed finds nothing to remove.
        /// </summary>
        void ChatCmd_ExitChatRoomCompleted(object sender, ExitChatRoomEventArgs e) {
            if (e.Success) {
                _chatDataManager.RemoveChatRoom(e.RoomId);
            }
            lock (_chatRoomDic) {
                if (_chatRoomDic.ContainsKey(e.RoomId)) {
                    var chat = _chatRoomDic[e.RoomId];
                    _chatRoomDic.Remove(e.RoomId);
                    _owner.BeginInvoke(new Action(() => chat.Close()));
                }
            }
        }

        void ChatCmd_ChatterInviteCompleted(object sender, CommandEventArgs e) {
            if (!e.Success)
                LogUtil.DLog.WARN("[ChatManager_Command.ChatCmd_ChatterInviteCompleted] Chat Invite Request Fail! {0}", e.ErrorMessage);
        }

        /// <summary>
        /// The room id travels in e.Tag as a string; the favorite flag is set on the stored room
        /// and merged back.
        /// </summary>
        void ChatCmd_AddFavoriteCompleted(object sender, CommandEventArgs e) {
            if (e.Success) {
                ChatRoomData room = _chatDataManager.GetChatRoomData((string)e.Tag);
                room.favorite = true;
                _chatDataManager.MergeChatRoom(room);
            }
        }

        #endregion Command Completed Event Function

        #region Notify Event Function(8)

        /// <summary>
        /// Reaches only open windows, with one call per invited chatter; the store is not touched.
        /// </summary>
        void ChatCmd_InvitedChatterNotify(object sender, NotifyInvitedChatterEventArgs e) {
            frmChatting chatForm = null;
            if (TryFindChatRoomForm(e.RoomId, out chatForm)) {
                foreach (var chatter in e.ChatterList) {
                    chatForm.ChatControl.NotifyInviteChatter(chatter.chatterId, chatter.chatterInfo);
                }
            }
        }

        void ChatCmd_CreateChatRoomNotify(object sender, ChatRoomInfoEventArgs e) {
            _chatDataManager.MergeChatRoom(e.RoomInfo);
        }

        /// <summary>
        /// Updates the store, then any open window.
        /// </summary>
        void ChatCmd_ChangedChatRoomNameNotify(object sender, NotifyChangeRoomNameEventArgs e) {
            _chatDataManager.UpdateChatRoomName(e.RoomId, e.RoomName);
            frmChatting chatForm = null;
            if (TryFindChatRoomForm(e.RoomId, out chatForm)) {
                ChangeRoomName(chatForm, e.RoomName);
            }
        }

        /// <summary>
        /// Only the store is updated.
        /// </summary>
        void ChatCmd_FavoritChangedNotify(object sender, NotifyChangeFavoriteEventArgs e) {
            _chatDataManager.UpdateChatRoomFavorite(e.RoomId, e.SetValue);
        }

        /// <summary>
        /// Noti chats are shown in an open window but never stored. With no window, Drawing,
        /// TextFileFile and Noti chats open nothing; any other type opens the room as a notice
        /// through ShowChatRoom, which requests room info.
        /// </summary>
        void ChatCmd_ChatNotify(object sender, NotifyChatEventArgs e) {
            if (e.Success) {
                ChatConverter.CorrectChatContents(e.Chat);
                if (e.Chat.chatType != (int)ChatType.Noti) _chatDataManager.MergeChat(e.Chat);

                frmChatting chatForm;
                if (TryFindChatRoomForm(e.Chat.roomId, out chatForm)) {
                    ReceiveChatMessage(chatForm, e.Chat);
                    return;
                }
                // 채팅방이 구현되지 않은 상태이지만 다른곳에서 보낸 채팅이 발생했을 경우 등의 자동으로 채팅방을 띄우는 형태.
                switch ((ChatType)e.Chat.chatType) {
                    case ChatType.Drawing:
                    case ChatType.TextFileFile:
                    case ChatType.Noti:
                        return;
                    default:
                        ShowChatRoom(e.Chat.roomId, true);
                        break;
                }
            }
        }

        /// <summary>
        /// The store drops the room only when the chatter who left is the current user; an open
        /// window hears of every exit.
        /// </summary>
        void ChatCmd_ExitChatRoomNotify(object sender, NotifyExitChatRoomEventArgs e) {
            if (e.Success) {
                if (MyInfo.ItisMe(e.ChatterId)) _chatDataManager.RemoveChatRoom(e.RoomId);

                lock (_chatRoomDic) {
                    if (_chatRoomDic.ContainsKey(e.RoomId)) {
                        NotifyExitRoom(_chatRoomDic[e.RoomId], e.ChatterId, e.ChatterInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Only an open window is updated; the store keeps no per-chatter read counts.
        /// </summary>
        void ChatCmd_ChatUnreadCountNotify(object sender, NotifyChatUnreadCountEventArgs e) {
            LogUtil.DLog.DEBUG("[ChatManager.ChatCmd_ChatUnreadCountNotify] ReadCount Notify!! ReadUser: {0}, ReadSequence: {1}", e.ChatterId, e.ReadSequence);
            frmChatting chatForm;
            if (TryFindChatRoomForm(e.RoomId, out chatForm))
                chatForm.ChatControl.ReadCountUpdate(e.ChatterId, e.ReadSequence);
        }

        void ChatCmdDisconnected(object sender, EventArgs e) {
        }

        #endregion Notify Event Function

        #endregion 이벤트

        /// <summary>
        /// Closes the command object before the windows, then drops the owner control.
        /// </summary>
        internal void Close() {
            ChatCmd.Close();
            // With no chat window open the windows' types (WPF hosts, not under Mono) are not loaded.
            if (_chatRoomDic.Count > 0) ChatRoomFormClose();
            _owner = null;
        }
    }
}
