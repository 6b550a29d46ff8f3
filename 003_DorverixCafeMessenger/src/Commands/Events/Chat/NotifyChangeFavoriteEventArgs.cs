namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using Dorverix.CafeMessenger.Core.Commands;
	using Dorverix.CafeMessenger.JsonSerializableData;

	public class NotifyChangeFavoriteEventArgs : CommandEventArgs {
		
		/// <summary>
		/// Gets or sets the room id to change favorite.
		/// </summary>
		public string RoomId {
			get;
			set;
		}

		public int SetValue {
			get;
			set;
		}

		/// <summary>
		/// Only a SetValue of 1 counts as an add; 0, 2 or any other value reads as false.
		/// </summary>
		public bool IsAdd {
			get {
				return (SetValue == 1);
			}
		}
		

		public NotifyChangeFavoriteEventArgs(ICommandHeader header)
			: base(header) {
			
		}

		
	}

}
