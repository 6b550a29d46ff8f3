/*
 * Carries a room id and an int IsSave value, and is built from a command header.
 */
namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using Dorverix.CafeMessenger.Core.Commands;

	public class ExitChatRoomEventArgs : CommandEventArgs {
		public string RoomId {
			get;
			set;
		}

		public int IsSave {
			get;
			set;
		}

		public ExitChatRoomEventArgs(ICommandHeader header)
			: base(header) {
		}
	}
}
