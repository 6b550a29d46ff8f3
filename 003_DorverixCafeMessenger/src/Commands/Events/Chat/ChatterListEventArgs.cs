/*
 * Lists the chatters of a room as TinyUserInfo entries next to the room id.
 */
namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using System.Collections.Generic;
	using Dorverix.CafeMessenger.Core.Commands;
	using Dorverix.CafeMessenger.Data.Info;
	using Dorverix.CafeMessenger.JsonSerializableData;

	public class ChatterListEventArgs : CommandEventArgs {
		#region Properties

		public string RoomId {
			get;
			set;
		}

		/// <summary>
		/// The constructor creates an empty list, but the public setter lets callers replace it,
		/// even with null.
		/// </summary>
		public List<TinyUserInfo> ChatterList {
			get;
			set;
		}
		#endregion

		#region Constructors

		public ChatterListEventArgs(ICommandHeader header)
			: base(header) {
			ChatterList = new List<TinyUserInfo> ();
		}

		#endregion
	}
}
