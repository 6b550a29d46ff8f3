/*
 * Pairs a room id with a long read sequence, and the instance is built from a command header.
 */
namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using Dorverix.CafeMessenger.Core.Commands;
	using Dorverix.CafeMessenger.JsonSerializableData;

	public class ChatReadEventArgs : CommandEventArgs {
		public string RoomId {
			get;
			set;
		}

		public long ReadChatSequence {
			get;
			set;
		}

		public ChatReadEventArgs(ICommandHeader header) : base(header) {
		}
	}
}
