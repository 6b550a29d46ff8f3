/*
 * Carries one ChatData entry built with a command header, and Chat stays null until a caller sets
 * it.
 */
namespace Dorverix.CafeMessenger.Commands.Events.Chat {
	using Dorverix.CafeMessenger.Core.Commands;
	using Dorverix.CafeMessenger.JsonSerializableData;

	public class NotifyChatEventArgs : CommandEventArgs {
		public NotifyChatEventArgs(ICommandHeader header) : base(header) {
			
		}

		public ChatData Chat {
			get;
			set;
		}
	}

}
