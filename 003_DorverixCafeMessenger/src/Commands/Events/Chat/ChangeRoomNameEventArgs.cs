namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using Dorverix.CafeMessenger.Core.Commands;

	/// <summary>
	/// The constructor sets neither RoomId nor NewRoomName, so both stay null until a caller
	/// assigns them after building from the header.
	/// </summary>
	public class ChangeRoomNameEventArgs : CommandEventArgs {
		#region Properties
		
		/// <summary>
		/// Gets or sets the identifier of the chat room.
		/// </summary>
		public string RoomId {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the new name of the chat room.
		/// </summary>
		public string NewRoomName {
			get;
			set;
		}
		#endregion

		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ChangeRoomNameEventArgs"/> class.
		/// </summary>
		/// <param name="header">The header.</param>
		public ChangeRoomNameEventArgs(ICommandHeader header) : base (header) {
			
		}
		#endregion

	}
}
