/*
 * Holds a byte allow-chat mode, an untyped tag and a list of users.
 */
namespace Dorverix.CafeMessenger.Commands.Events {
	using System.Collections.Generic;
	using Dorverix.CafeMessenger.Data.Info;
	
	public class AllowChatUserEventArgs : CommandEventArgs {
		private List<UserInfo> _users = new List<UserInfo> ();

		public byte AllowChatMode {
			get;
			set;
		}

		/// <summary>
		/// The list is never null because it is created with the instance, so callers fill it in
		/// place.
		/// </summary>
		public List<UserInfo> AllowUsers {
			get {
				return _users;
			}
		}

		public object Tag {
			get;
			set;
		}

	}
}
