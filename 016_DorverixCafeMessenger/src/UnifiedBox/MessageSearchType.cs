namespace Dorverix.CafeMessenger.UnifiedBox
{
	/// <summary>
	/// The search field values of the unified-box list requests (the int searchType of
	/// GetMessageList, GetCallList, GetSMSList and ChatRoomHistoryList). NONE asks for no filter.
	/// </summary>
	internal static class MessageSearchType
	{
		public const int NONE = 0;
		public const int SENDER_NAME = 1;
		public const int RECEIVER_NAME = 2;
		public const int CONTENT = 3;
		public const int MEMO = 4;
		public const int PHONE_NUMBER = 5;
		public const int CHAT_TITLE = 6;
	}
}
