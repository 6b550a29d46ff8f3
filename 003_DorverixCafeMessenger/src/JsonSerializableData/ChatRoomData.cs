using System;
using System.Collections.Generic;

namespace Dorverix.CafeMessenger.JsonSerializableData
{
	/// <summary>
	/// 채팅방 데이터
	/// </summary>
	public class ChatRoomData
	{
		public string roomId { get; set; }
		public string roomName { get; set; }
		public byte lastChatType { get; set; }
		public object lastChatContent { get; set; }
		public string lastChatTime { get; set; }
		/// <summary>
		/// Sequences are 64-bit and compared against enteredSequence and readSequence for unread
		/// counts.
		/// </summary>
		public Int64 lastChatSequence { get; set; }
		public bool favorite { get; set; }
		public int chatterCount { get; set; }			// 대화 참여자 수 
		public Int64 enteredSequence { get; set; }
		public int newChatCount { get; set; }
		public Int64 readSequence { get; set; }

		// 채팅방 참여자(채팅방 이름 표시에 사용)
		public List<string> dispUserIds { get; set; }

		/// <summary>
		/// dispUserIds starts empty so name display can iterate without a null check.
		/// </summary>
		public ChatRoomData()
		{
			this.dispUserIds = new List<string>();
		}

		/// <summary>
		/// Copies type, content, time and sequence from chat without comparing sequences, so passing an
		/// older chat moves the last-chat fields backward; chat must not be null.
		/// </summary>
		public void UpdateLastChatData(ChatData chat)
		{
			this.lastChatType = chat.chatType;
			this.lastChatContent = chat.chatContent;
			this.lastChatTime = chat.chatTime;
			this.lastChatSequence = chat.chatSequence;
		}
	}
}
