/*
 * Command event data that adds a unique id and a native window handle, and lets callers set the
 * inherited Success flag through SetSuccess.
 */
namespace Dorverix.CafeMessenger.Commands.Events {
	using System;
	using Data;
	using JsonSerializableData;
	

	public class AgentCommandEventArgs : CommandEventArgs {
		#region Properties
		public string UniqueId {
			get;
			set;
		}

		public IntPtr WindowHandle {
			get;
			set;
		}
		#endregion

		public void SetSuccess(bool value) {
			Success = value;
		}

	}

	
}
