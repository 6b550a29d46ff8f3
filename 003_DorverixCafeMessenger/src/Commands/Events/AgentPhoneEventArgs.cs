/*
 * Extends agent command data with a phone number and a call id, both as plain settable strings.
 */
namespace Dorverix.CafeMessenger.Commands.Events {
	using Data;
	using JsonSerializableData;
	
	public class AgentPhoneEventArgs : AgentCommandEventArgs {
		#region Properties
		public string PhoneNumber {
			get;
			set;
		}
		public string CallId {
			get;
			set;
		}
		#endregion
	}
}
