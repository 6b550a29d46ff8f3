/*
 * Carries the result of a call-history delete: the call type, the delete method, and a list of
 * string item keys that starts empty and is filled after construction.
 */
using System.Collections.Generic;

namespace Dorverix.CafeMessenger.Commands.Events
{
	using Data;
	using Core.Commands;

	public class CallDeleteEventArgs : CommandEventArgs
	{
		private DeleteType m_delType;
		private CallType m_callType;
		private List<string> m_items;
		/// <summary>
		/// 삭제 방법
		/// </summary>
		public DeleteType DeleteType
		{
			get { return m_delType; }
			internal set { m_delType = value; }
		}

		public CallType CallType
		{
			get { return m_callType; }
			internal set { m_callType = value; }
		}

		public List<string> Items { get { return m_items; } }

		public int Count { get { return m_items.Count; } }

		public CallDeleteEventArgs(bool success)
			: base(success)
		{
			m_items = new List<string>();
		}

		/// <summary>
		/// Always marks the result successful. The item list comes from the chained constructor, so
		/// Count is 0 until keys are added.
		/// </summary>
		public CallDeleteEventArgs(CallType callType, DeleteType delType) : this(true)
		{
			m_callType = callType;
			m_delType = delType;
		}
	}
}
