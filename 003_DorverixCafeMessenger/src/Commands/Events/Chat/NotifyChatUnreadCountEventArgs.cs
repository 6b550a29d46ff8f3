namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using Dorverix.CafeMessenger.Core.Commands;

	public class NotifyChatUnreadCountEventArgs : CommandEventArgs {
		/// <summary>
		/// Gets or sets the unique identifier of the room.
		/// </summary>
		public string RoomId {
			get;
			set;
		}

		public string ChatterId {
			get;
			set;
		}

		/// <summary>
		/// Stored as given; this class computes no unread count from it.
		/// </summary>
		public long ReadSequence {
			get;
			set;
		}

		public NotifyChatUnreadCountEventArgs(ICommandHeader header)
			: base(header) {
			
		}
	}

}
