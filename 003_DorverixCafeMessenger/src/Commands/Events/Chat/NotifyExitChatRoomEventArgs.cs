/*
 * Names a room and a chatter by id, plus a ChatterInfo string, and all three are settable after
 * construction from a header.
 */
namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using Dorverix.CafeMessenger.Core.Commands;

	public class NotifyExitChatRoomEventArgs : CommandEventArgs {
		public string RoomId {
			get;
			set;
		}

		public string ChatterId {
			get;
			set;
		}

		public string ChatterInfo {
			get;
			set;
		}

		public NotifyExitChatRoomEventArgs(ICommandHeader header)
			: base(header) {
		}
	}
}
