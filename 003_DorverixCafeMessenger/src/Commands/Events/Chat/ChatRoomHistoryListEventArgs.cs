/*
 * Holds history chat rooms in a list that is created with the instance and exposed only through a
 * getter.
 */
namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using System.Collections.Generic;
	using Dorverix.CafeMessenger.Core.Commands;
	using Dorverix.CafeMessenger.Data.Chat;

	public class ChatRoomHistoryListEventArgs : CommandEventArgs {
		#region Fields

		private List<HistoryChatRoomInfo> _roomList = new List<HistoryChatRoomInfo> ();

		#endregion

		#region Properties

		/// <summary>
		/// Each call returns the same list instance, so handlers fill it in place, and it can never
		/// be replaced or set to null.
		/// </summary>
		public List<HistoryChatRoomInfo> HistoryRoomList {
			get {
				return _roomList;
			}
		}

		#endregion

		#region Constructors

		public ChatRoomHistoryListEventArgs(ICommandHeader header) : base(header) {
		}

		#endregion
	}
}
