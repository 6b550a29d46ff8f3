/*
 * Holds room list data in a single ChatRoomRapper property and is built from a command header.
 */
namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using Dorverix.CafeMessenger.JsonSerializableData;
	using Dorverix.CafeMessenger.Core.Commands;

	public class ChatRoomListEventArgs : CommandEventArgs {
		#region Properties

		/// <summary>
		/// 채팅방
		/// </summary>
		public ChatRoomRapper RoomList {
			// RoomList has no default value, so it stays null until a caller assigns it.
			get;
			set;
		}
		#endregion

		#region Constructors

		public ChatRoomListEventArgs(ICommandHeader header)
			: base(header) {
		}
		#endregion
	}
}
