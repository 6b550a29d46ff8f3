/*
 * Carries an SMS delete request: the delete method and a list of numeric item ids that starts
 * empty.
 */
using System.Collections.Generic;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.Commands.Events
{
	public class SMSDeleteEventArgs : CommandEventArgs
	{
		private DeleteType delType;
		private List<long> item;

		public DeleteType DeleteType
		{
			get { return delType; }
			internal set { delType = value; }
		}

		public List<long> Items { get { return item; } }

		public SMSDeleteEventArgs(bool success)	: base(success)
		{
			item = new List<long>();
		}

		/// <summary>
		/// Marks the result successful before storing the delete method.
		/// </summary>
		public SMSDeleteEventArgs(DeleteType _delType) : this(true)
		{
			delType = _delType;
		}
	}
}
