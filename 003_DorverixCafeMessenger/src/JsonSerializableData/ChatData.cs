/*
 * Chat message record whose constructor sets every string property to empty, so they are not null;
 * chatContent and tag stay null, and the numeric fields start at zero.
 */
namespace Dorverix.CafeMessenger.JsonSerializableData
{
	public class ChatData
	{
		public string roomId { get; set; }
		public string chatId { get; set; }
		public long chatSequence { get; set; }
		public string chatterId { get; set; }
		public string chatterInfo { get; set; }
		public byte chatType { get; set; }
		public object chatContent { get; set; }
		public string chatTime { get; set; }
		public object tag { get; set; }
		public int unreadChatterCount { get; set; }

		public ChatData()
		{
			roomId = string.Empty;
			chatId = string.Empty;
			chatterId = string.Empty;
			chatterInfo = string.Empty;
			chatTime = string.Empty;
		}
	}
}
