/*
 * Turns chat requests from the rest of the client into action events, then unpacks those events
 * and forwards them either to the shared ChatManager or to the SystemLoader.CafeCommand protocol
 * calls. The static Call methods pack their arguments into the event Tag under an action name and
 * pass it to ActionManager.ActionProc. InternalProc switches on that name, and each private
 * handler casts the Tag back by position, so the packing and unpacking must stay in the same
 * order. One static ChatManager is created on login and closed on logout or re-login, under a
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorverix.CafeMessenger.Core;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.DataTables;
using Dorverix.CafeMessenger.Data.Info;
using Dorverix.Windows.Forms;
using TreeNode = Dorverix.Windows.Forms.TreeNode;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events.Chat;
using Dorverix.Data;
using Dorverix.Net;
using Dorverix.CafeMessenger.JsonSerializableData;

namespace Dorverix.CafeMessenger.Manager
{
	class ChattingActionHandler : BaseActionHandler
	{
		#region Define
		/// <summary>
		/// Static, so every handler instance shares this lock and the single ChatManager it guards.
		/// </summary>
		private static object _chatMgrLocker = new object();
		private static ChatManager _chatManager;
		#endregion

		#region Interface methods
		/// <summary>
		/// Wraps the single id in a one-element array, so InviteChatUser sees the same {roomId,
		/// string[]} shape as from the array overload.
		/// </summary>
		internal static void CallUserInvite(object owner, string roomId, string reqIds)
		{
			ActionEventArgs actionEvent = new ActionEventArgs(control, owner, "invite_chat", new object[] { roomId, new string[] { reqIds } });
			ActionManager.ActionProc(control, actionEvent);
		}
		internal static void CallUserInvite(object owner, string roomId, string[] reqIds)
		{
			ActionEventArgs actionEvent = new ActionEventArgs(control, owner, "invite_chat", new object[] { roomId, reqIds });
			ActionManager.ActionProc(control, actionEvent);
		}
		internal static void CallCreateChat(object owner, string[] reqIds)
		{
			// The id array itself becomes the Tag, and CreateChat reads it through its string[]
			// branch.
			ActionEventArgs actionEvent = new ActionEventArgs(control, owner, "create_chat", reqIds);
			ActionManager.ActionProc(control, actionEvent);
		}

		internal static void CallSendChat(object owner, ChatData chat)
		{
			ActionEventArgs actionEvent = new ActionEventArgs(control, owner, "send_chat", chat);
			ActionManager.ActionProc(control, actionEvent);
		}

		/// <summary>
		/// Calls the manager directly instead of raising an event; before login or after logout the
		/// manager is null and nothing happens.
		/// </summary>
		internal static void CallChatDataUpdate(ChatData chat)
		{
			if (_chatManager != null)
			{
				_chatManager.UpdateChatData(chat);
			}
		}

		internal static void CallShowChatRoom(object owner, string roomId)
		{
			ActionEventArgs actionEvent = new ActionEventArgs(control, owner, "show_chat", roomId);
			ActionManager.ActionProc(control, actionEvent);
		}
		internal static void CallChatRoomList(object owner, int currentPage, int itemCount)
		{
			// ChatRoomList reads index 0 as the page and index 1 as the item count.
			ActionEventArgs actionEvent = new ActionEventArgs(control, owner, "chat_room_list", new int[] { currentPage, itemCount });
			ActionManager.ActionProc(control, actionEvent);
		}
		internal static void CallChatList(object owner, Action<ChatListEventArgs> handler, string roomId, long historyId, long seq, int shownCount, ChatListDirection listDirec)
		{
			if (seq == 0) // 마지막 문서의 seq는 0이라서 정상 호출되는지 검사.
				return;
			// These six values are read back by position in ChatLIst, so their order and boxed
			// types must match its casts, for example historyId and seq as long.
			ActionEventArgs actionEvent = new ActionEventArgs(control, owner, "chat_list", new object[] { handler, roomId, historyId, seq, shownCount, listDirec });
			ActionManager.ActionProc(control, actionEvent);
		}
		internal static void CallChatRead(object owner, string roomId, long seq)
		{
			ActionEventArgs actionEvent = new ActionEventArgs(control, owner, "chat_read", new object[] { roomId, seq });
			ActionManager.ActionProc(control, actionEvent);
		}
		internal static void CallExitChatRoom(object owner, string roomId, bool isSave)
		{
			ActionEventArgs actionEvent = new ActionEventArgs(control, owner, "exit_chat_room", new object[] { roomId, isSave });
			ActionManager.ActionProc(owner, actionEvent);
		}
		internal static void CallSetFavorite(object owner, string roomId, bool setVal)
		{
			// The bool becomes 1 or 0 because SetFavoriteChatRoom casts args[1] to int.
			ActionEventArgs actionEvent = new ActionEventArgs(control, owner, "set_chat_favorite", new object[] { roomId, setVal ? 1 : 0 });
			ActionManager.ActionProc(owner, actionEvent);
		}
		internal static void CallChatRoomHistoryList(object owner, Action<ChatRoomHistoryListEventArgs> handler, int currentCount, int reqCount
			, ChatHistoryTypes chatType, ChatHistorySortOrder sortOrder, DateTime sDate, DateTime eDate
			, int searchType, string filter
			)
		{
			// ChatRoomHistoryList casts these nine values in exactly this order.
			ActionEventArgs actionEvent = new ActionEventArgs(control, owner, "chat_room_history_list"
				, new object[] { handler, currentCount, reqCount, chatType, sortOrder, sDate, eDate, searchType, filter });
			ActionManager.ActionProc(owner, actionEvent);
		}
		internal static void CallChatRoomHistoryDelete(object owner, Action<List<string>> handler, List<string> roomIds)
		{
			ActionEventArgs actionEvent = new ActionEventArgs(control, owner, "chat_room_history_delete"
				, new object[] { handler, roomIds });
			ActionManager.ActionProc(owner, actionEvent);
		}
		#endregion

		#region Public methods
		public override void LoginSuccess()
		{
			// Closing before creating means a repeated login replaces the previous manager instead
			// of leaving it open.
			ChatManagerDispose();
			ChatManagerInit();

			base.LoginSuccess();
		}

        public override void Logout()
        {
			// After this, CallChatDataUpdate skips its update, and handlers that use the manager
			// throw, which InternalProc catches and logs.
			ChatManagerDispose();

 			base.Logout();
		}
		#endregion

		#region Private methods

		private void ChatManagerInit()
		{
			lock (_chatMgrLocker)
			{
				_chatManager = new ChatManager(control);
				// Sets up the manager's database with the logged-in user's ID and the client root
				// path.
				_chatManager.DbInitilize(((TinyUserInfo)MyInfo.Instance).ID, CoreUtils.RootPath);
			}
		}

		private void ChatManagerDispose()
		{
			lock (_chatMgrLocker)
			{
				if (_chatManager != null)
				{
					_chatManager.Close();
					// Nulling the field lets a second dispose, or CallChatDataUpdate, see that no
					// manager is open.
					_chatManager = null;
				}
			}
		}

		#region User Actions

		private void ShowChatRoom(object sender, ActionEventArgs e)
		{
			string roomId = e.Tag as string;
			// There is no null check on the manager; if this runs while no manager exists, the
			// exception is caught and logged in InternalProc.
			_chatManager.ShowChatRoom(roomId, false);
		}

		private void CreateChat(object sender, ActionEventArgs e)
		{
			if (e.Tag == null)
				return;

			List<string> userIds = new List<string>();
			List<string> groupIds = new List<string>();

			// Accepts four Tag shapes: a single UserInfo, a UserInfo array, raw id strings, or
			// tree nodes. Any other type leaves both lists empty.
			if (e.Tag is UserInfo)
			{
				userIds.Add(((UserInfo)e.Tag).OriginUserId);
			}
			else if (e.Tag is UserInfo[])
			{
				foreach (UserInfo user in (UserInfo[])e.Tag)
				{
					userIds.Add(user.OriginUserId);
				}
			}
			else if (e.Tag is string[])
			{
                userIds.AddRange(e.Tag as string[]);
			}
			else if (e.Tag != null && e.Tag is TreeNode[])
			{
				string idtmp = string.Empty;
				foreach (TreeNode node in (TreeNode[])e.Tag)
				{
					// Null nodes and nodes whose row is not active are skipped.
					if (node == null || !node.RefDataRow.DataRowIsActive())
						continue;

					// Group nodes add their group id and user nodes add the origin user id. Empty
					// ids and other node types add nothing.
					switch (node.NodeType)
					{
						case TreeNodeType.Group:
							idtmp = node.RefDataRow["gID"].ToString();
							if (!string.IsNullOrEmpty(idtmp))
								groupIds.Add(idtmp);
							break;

						case TreeNodeType.User:
							idtmp = UserTable.GetOriginUserId(node.RefDataRow);
							if (!string.IsNullOrEmpty(idtmp))
								userIds.Add(idtmp);
							break;

						default:
							break;
					}
				}
			}

			#region Protocol request
			// The request is sent even when both id lists are empty.
			SystemLoader.CafeCommand.CreateChatRoom(e.Source, userIds.ToArray(), groupIds.ToArray());

			LogUtil.DLog.WARN("[ChattingActionHandler.CreateChat] Chatting Create Requested! User:{0}  Group:{1}", ClientUtils.ArrayToString(userIds.ToArray()), ClientUtils.ArrayToString(groupIds.ToArray()));

			#endregion
		}

		private void InviteChatUser(object sender, ActionEventArgs e)
		{
			if (e.Tag == null)
				return;

			// Anything other than a two-element object array is ignored.
			object[] paramObjs = e.Tag as object[];
			if (paramObjs == null || paramObjs.Length != 2)
				return;

			string roomId = paramObjs[0] as string;
			string[] userIds = paramObjs[1] as string[];

			#region Protocol request
			SystemLoader.CafeCommand.ChatterInvite(e.Source, roomId, userIds);
			#endregion
		}

		private void ChatRoomList(object sender, ActionEventArgs e)
		{
			// A direct cast, so a Tag of the wrong type throws here and is logged by InternalProc.
			int[] rangeOrder = (int[])e.Tag;
			SystemLoader.CafeCommand.ChatRoomList(e.Source, rangeOrder[0], rangeOrder[1]);
		}

		private void ChatLIst(object sender, ActionEventArgs e)
		{
			object[] args = e.Tag as object[];
			if (args == null)
				return;

			// The casts follow the order packed in CallChatList.
			_chatManager.ChatListDesc(e.Source
				, (Action<ChatListEventArgs>)args[0], (string)args[1], (long)args[2], (long)args[3]
				, (int)args[4], (ChatListDirection)args[5]
				);
		}

		private void SendChat(object sender, ActionEventArgs e)
		{
			ChatData chat = e.Tag as ChatData;
            if (chat == null)
                return;

            SystemLoader.CafeCommand.SendChat(e.Source, chat);
		}

		private void ReadChat(object sender, ActionEventArgs e)
		{
			object[] paramts = e.Tag as object[];
			if (paramts == null)
				return;

			// Index 0 is the room id and index 1 the sequence, as packed in CallChatRead.
			SystemLoader.CafeCommand.ReadChat(e.Source, (string)paramts[0], (long)paramts[1]);
		}

		private void ExitChatRoom(object sender, ActionEventArgs e)
		{
			object[] args = (object[])e.Tag;
			// Index 0 is the room id and index 1 the save flag, as packed in CallExitChatRoom.
			SystemLoader.CafeCommand.ExitChatRoom(e.Source, (string)args[0], (bool)args[1]);
		}

		private void SetFavoriteChatRoom(object sender, ActionEventArgs e)
		{
			object[] args = (object[])e.Tag;
			// args[1] is the 1 or 0 produced from the bool in CallSetFavorite.
			SystemLoader.CafeCommand.SetFavoriteChatRoom(e.Source, (string)args[0], (int)args[1]);
		}

		private void ChatRoomHistoryList(object sender, ActionEventArgs e)
		{
			object[] args = e.Tag as object[];
			// Positional casts that mirror the array built in CallChatRoomHistoryList.
			SystemLoader.CafeCommand.ChatRoomHistoryList(e.Source
				, (Action<ChatRoomHistoryListEventArgs>)args[0], (int)args[1], (int)args[2]
				, (ChatHistoryTypes)args[3], (ChatHistorySortOrder)args[4], (DateTime)args[5], (DateTime)args[6]
				, (int)args[7], (string)args[8]
			);
		}

		private void ChatRoomHistoryDelete(object sender, ActionEventArgs e)
		{
			object[] args = e.Tag as object[];
			// Index 0 is the handler and index 1 the room id list, as packed in
			// CallChatRoomHistoryDelete.
			SystemLoader.CafeCommand.ChatRoomHistoryDelete(e.Source, (Action<List<string>>)args[0], (List<string>)args[1]);
		}
		#endregion
		#endregion

		#region Overrides
		protected override void InternalSetForm(object[] dests)
		{
			// Defers entirely to the base class.
			base.InternalSetForm(dests);
		}
		protected override void InternalProc(object sender, ActionEventArgs e)
		{
			try
			{
				// "chatting" is a second action name for the same CreateChat path, and unknown
				// action names are ignored.
				switch (e.Action)
				{
					case "show_chat":
						ShowChatRoom(sender, e);
						break;
					case "chatting":
					case "create_chat":
						CreateChat(sender, e);
						break;
					case "invite_chat":
						InviteChatUser(sender, e);
						break;
					case "chat_room_list":
						ChatRoomList(sender, e);
						break;
					case "chat_list":
						ChatLIst(sender, e);
						break;
					case "send_chat":
						SendChat(sender, e);
						break;
					case "chat_read":
						ReadChat(sender, e);
						break;
					case "exit_chat_room":
						ExitChatRoom(sender, e);
						break;
					case "set_chat_favorite":
						SetFavoriteChatRoom(sender, e);
						break;
					case "chat_room_history_list":
						ChatRoomHistoryList(sender, e);
						break;
					case "chat_room_history_delete":
						ChatRoomHistoryDelete(sender, e);
						break;

					default:
						break;
				}
			}
			catch (Exception ex)
			{
				// Any exception from a handler, including a failed Tag cast, is logged with the
				// action name and not rethrown.
				LogUtil.DLog.ERROR("[ChattingActionHandler.InternalProc] Action Proc Error!! {0} | {1}", e.Action, ex);
			}
		}
		#endregion
	}
}
