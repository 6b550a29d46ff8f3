/*
 * Gives callers one front object for chat, bookmark and RSS work, and hands each request to one of
 * three fields: _chatting, _addOnService or _rss. Each request method takes an owner or control
 * object and passes it on unchanged with the other arguments, and it does not check or transform
 * any value itself. Some chat requests also take an Action callback that is handed through with
 * the rest. Close sets the chat event fields to null and then runs the base teardown.
 */
using Dorverix.CafeMessenger.Commands.Events.Chat;
using System;
using System.Collections.Generic;
using Dorverix.Net;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.JsonSerializableData;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.Commands
{
    public partial class CafeCommand : CafeCommandBase
	{
        #region 이벤트 추가
		/// <summary>
		/// Assigning null to a field-like event from inside its class drops every subscriber in one
		/// step, so these handlers no longer reach the listeners once Close has run.
		/// </summary>
		public override void Close()
		{
			// 채팅 이벤트 해제
			this.CreateChatRoomCompleted = null;
			this.ChatListCompleted = null;
			this.ChatRoomListCompleted = null;
			this.ChatRoomInfoCompleted = null;
			this.ChangeRoomNameCompleted = null;
			this.GetChatRoomForModifyCompleted = null;
			this.ModifyChatRoomCompleted = null;
			this.SendChatCompleted = null;
			this.ChatReadComplete = null;
			this.ExitChatRoomCompleted = null;
			this.ChatterInviteCompleted = null;
			this.AddFavoriteCompleted = null;
			this.InvitedChatterNotify = null;
			this.CreateChatRoomNotify = null;
			this.ChangedChatRoomNameNotify = null;
			this.FavoritChangedNotify = null;
			this.ChatNotify = null;
			this.ExitChatRoomNotify = null;
			this.ChatUnreadCountNotify = null;
			
			// The base teardown runs last, after the handlers listed above are already detached.
			base.Close();
		}
		
        #region 채팅
        public event EventHandler<ExitChatRoomEventArgs> ExitChatRoomCompleted;
        public event EventHandler<CommandEventArgs> ChatterInviteCompleted;
        public event EventHandler<CommandEventArgs> AddFavoriteCompleted;
        public event EventHandler<NotifyInvitedChatterEventArgs> InvitedChatterNotify;
        public event EventHandler<ChatRoomInfoEventArgs> CreateChatRoomNotify;
        public event EventHandler<NotifyChangeRoomNameEventArgs> ChangedChatRoomNameNotify;
        public event EventHandler<NotifyChangeFavoriteEventArgs> FavoritChangedNotify;
        public event EventHandler<NotifyChatEventArgs> ChatNotify;
        public event EventHandler<NotifyExitChatRoomEventArgs> ExitChatRoomNotify;
        public event EventHandler<NotifyChatUnreadCountEventArgs> ChatUnreadCountNotify;
        public event EventHandler<ChatRoomHistoryListEventArgs> ChatHistoryListCompletd;
        #endregion
        #endregion

        #region 호출 함수


		#region 채팅
		/// <summary>
		/// The page number and item count go through with no range check, so _chatting alone
		/// decides how zero or negative values are treated.
		/// </summary>
		public void ChatRoomList(Object owner, int currentPage, int itemCount)
		{
			_chatting.ChatRoomListRequest(owner, currentPage, itemCount);
		}

		/// <summary>
		/// All seven arguments go through in the same order, including the callback delegate, so
		/// any change to the parameter order here must also be made in the _chatting call.
		/// </summary>
		public void ChatList(Object owner, Action<ChatListEventArgs> callback, string roomId, long historyId, int chatCnt, long lastSeq, ChatListDirection listDirec)
		{
			_chatting.ChatListRequest(owner, callback, roomId, historyId, chatCnt, lastSeq, listDirec);
		}
		
		public void CreateChatRoom(Object owner, string[] userIds, string[] groupIds)
		{
			_chatting.CreateChatRoomRequest(owner, userIds, groupIds);
		}

		public void ChatRoomInfo(Object owner, string roomId)
		{
			_chatting.ChatRoomInfoRequest(owner, roomId);
		}
		
		public void ChangeRoomName(Object owner, string roomId, string newRoomName)
		{
			_chatting.ChangeRoomNameRequest(owner, roomId, newRoomName);
		}

		/// <summary>
		/// The ChatData instance itself is handed over, so later changes to that object by the
		/// caller are visible to _chatting.
		/// </summary>
		public void SendChat(Object owner, ChatData chat)
		{
			_chatting.SendChatRequest(owner, chat);
		}
		
		public void ReadChat(Object owner, string roomId, long chatSeq)
		{
			_chatting.ReadChatRequest(owner, roomId, chatSeq);
		}
		
		/// <summary>
		/// The isSave flag is forwarded as given. This method does not decide what it changes.
		/// </summary>
		public void ExitChatRoom(Object owner, string roomId, bool isSave)
		{
			_chatting.ExitChatRoomRequest(owner, roomId, isSave);
		}
		
		public void ChatterInvite(Object owner, string roomId, string[] inviteUserIds)
		{
			_chatting.ChatterInviteRequest(owner, roomId, inviteUserIds);
		}
		
		/// <summary>
		/// setVal is a plain int with no range check here, so any value the caller passes reaches
		/// _chatting.
		/// </summary>
		public void SetFavoriteChatRoom(Object owner, string roomId, int setVal)
		{
			_chatting.SetFavoriteChatRoomRequest(owner, roomId, setVal);
        }

        // 채팅 히스토리 가져오기
        public void ChatRoomHistoryList(Object owner, Action<ChatRoomHistoryListEventArgs> callback, int currentCount, int reqCount, ChatHistoryTypes chatType, ChatHistorySortOrder sortOrder, DateTime sDate, DateTime eDate, int searchType, string filter)
        {
            // Both dates, the paging counts, the search type and the filter string go through
            // unchecked, so a start date later than the end date is not caught here.
            _chatting.ChatRoomHistoryListRequest(owner, callback, currentCount, reqCount, chatType, sortOrder, sDate, eDate, searchType, filter);
        }

        // 채팅 히스토리 삭제하기
        public void ChatRoomHistoryDelete(Object owner, Action<List<string>> callback, List<string> roomIds)
        {
            // The roomIds list is passed by reference rather than copied.
            _chatting.ChatRoomHistoryDeleteRequest(owner, callback, roomIds);
        }
		#endregion

        #region 북마크 관련
        public event EventHandler<BookMarkListEventArgs> GetMyBookMarkListCompleted;
        public void GetMyBookMarkList(object control)
        {
            // Bookmark requests go to _addOnService rather than _chatting.
            _addOnService.GetMyBookMarkList(control);
        }
        public event EventHandler<BookMarkSettingEventArgs> SetMyBookMarkInfoCompleted;
        public void SetMyBookMarkInfo(object control, BookMarkActionType actionType, BookMarkType type, string pid, string id, string name, string url, int order)
        {
            // All eight values go through in the declared order with no check. The pid, id and
            // order arguments are not compared or validated here.
            _addOnService.SetMyBookMarkInfo(control, actionType, type, pid, id, name, url, order);
        }
        #endregion

        #region RSS

        public event EventHandler<RSSSiteListReceiveEventArg> RSSSiteListReceived;
        public event EventHandler<RSSModeChangeEventArg> RSSModeChanged;

        public void SetMyRSSRequest(object control, Data.RSS.RSSSiteInfo[] sites)
        {
            // The sites array is passed as the same reference and is not copied.
            _rss.SetMyRSSRequest(control, sites);
        }

        #endregion
		#endregion
	}
}
