/*
 * Carries one room detail object, set after construction from a command header, and it stays null
 * until assigned.
 */
namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using Dorverix.CafeMessenger.Core.Commands;
	using Dorverix.CafeMessenger.JsonSerializableData;

	public class ChatRoomInfoEventArgs : CommandEventArgs {
		public ChatRoomDetailData RoomInfo {
			get;
			set;
		}

		public ChatRoomInfoEventArgs(ICommandHeader header)
			: base(header) {
		}
	}
}
