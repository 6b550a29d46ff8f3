/*
 * Carries a room id and a list of chat entries. Both constructors create the list, so handlers can
 * add entries without a null check.
 */
namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using System.Collections.Generic;
	using Dorverix.CafeMessenger.Core.Commands;
	using Dorverix.CafeMessenger.JsonSerializableData;

	public class ChatListEventArgs : CommandEventArgs {
		#region Properties

		public string RoomId {
			get;
			set;
		}

		public List<ChatData> ChatList {
			get;
			private set;
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Builds the instance from a success flag instead of a header, and the list still starts
		/// empty.
		/// </summary>
		public ChatListEventArgs(bool success) : base (success) {
			ChatList = new List<ChatData> ();
		}

		public ChatListEventArgs(ICommandHeader header)
			: base(header) {
			ChatList = new List<ChatData> ();
		}
		#endregion
	}
}
