/*
 * Groups chats under one room id. SetRoomIdAllChatData overwrites each chat's roomId with the
 * wrapper's value, so call it after both are filled.
 */
using System.Collections.Generic;

namespace Dorverix.CafeMessenger.JsonSerializableData
{
	public class ChatRapper
	{
		public string roomId { get; set; }
		public List<ChatData> chatList { get; set; }

		public ChatRapper()
		{
			chatList = new List<ChatData>();
		}

		public void SetRoomIdAllChatData()
		{
			chatList.ForEach(chat => chat.roomId = this.roomId);
		}
	}
}
