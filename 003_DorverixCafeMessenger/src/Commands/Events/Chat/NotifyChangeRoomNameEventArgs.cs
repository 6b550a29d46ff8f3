namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using Dorverix.CafeMessenger.Core.Commands;
	using Dorverix.CafeMessenger.JsonSerializableData;

	/// <summary>
	/// Notification counterpart of ChangeRoomNameEventArgs; the name property here is RoomName, not
	/// NewRoomName, so the two are not interchangeable.
	/// </summary>
	public class NotifyChangeRoomNameEventArgs : CommandEventArgs {
		#region Properties
		
		/// <summary>
		/// Gets or sets the id of the room to change name.
		/// </summary>
		public string RoomId {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the new name of the room.
		/// </summary>
		public string RoomName {
			get;
			set;
		}
		#endregion

		#region Constructors
		public NotifyChangeRoomNameEventArgs(ICommandHeader header) : base (header) {
			
		}
		#endregion
	}
}
