/*
 * Caller-id data whose five strings are set once by the constructor and kept fixed by private
 * setters. It derives directly from EventArgs, so it has none of the command base members.
 */
namespace Dorverix.CafeMessenger.Commands.Events {
	using System;
	
	public class CallerIdEventArgs : EventArgs {
		public string UserId {
			get;
			private set;
		}

		public string UserName {
			get;
			private set;
		}

		public string GroupName {
			get;
			private set;
		}

		public string Position {
			get;
			private set;
		}

		public string Number {
			get;
			private set;
		}

		/// <summary>
		/// Arguments map in order, with poz going to Position and tel going to Number.
		/// </summary>
		public CallerIdEventArgs(string id, string name, string groupName, string poz, string tel) {
			UserId = id;
			UserName = name;
			GroupName = groupName;
			Position = poz;
			Number = tel;
		}
	}


}
