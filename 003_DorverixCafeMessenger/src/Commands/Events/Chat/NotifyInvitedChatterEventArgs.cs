/*
 * Collects chatters for a room as ChatterTinyData entries. The list is created in the constructor,
 * and its private setter keeps outside code from replacing it.
 */
namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using System.Collections.Generic;
	using Dorverix.CafeMessenger.Core.Commands;
	using Dorverix.CafeMessenger.JsonSerializableData;

	public class NotifyInvitedChatterEventArgs : CommandEventArgs {
		#region Properties

		public string RoomId {
			get;
			set;
		}

		public List<ChatterTinyData> ChatterList {
			get;
			private set;
		}
		#endregion

		#region Constructors

		public NotifyInvitedChatterEventArgs(ICommandHeader header)
			: base(header) {
			
			ChatterList = new List<ChatterTinyData> ();
		}
		#endregion

		/// <summary>
		/// Wraps an id and info pair in ChatterTinyData and appends it. Duplicates are not checked,
		/// so the same id can appear twice.
		/// </summary>
		public void AddChatter(string chatterId, string chatterInfo) {
			ChatterList.Add (new ChatterTinyData (chatterId, chatterInfo));
		}
	}
}
