/*
 * Reports a call command result with the object that raised it, an all-calls flag and a call id,
 * all fixed at construction.
 */
namespace Dorverix.CafeMessenger.Commands.Events
{
    using Dorverix.CafeMessenger.Data;
	using Core.Commands;
	using Data.DataTables;

	public class CallEventArgs : CommandEventArgs
	{
		private object m_owner;
		private bool m_isAll;
		private string m_callId;

		public object Owner 
		{
			get { return m_owner; }
		}

		public bool IsAll
		{
			get { return m_isAll; }
		}

		public string CallID
		{
			get { return m_callId; }
		}
		/// <summary>
		/// Sets Success through the inherited property rather than through a base constructor.
		/// </summary>
		public CallEventArgs(object owner, bool isAll, string callId, bool success)
		{
			m_owner = owner;
			m_isAll = isAll;
			m_callId = callId;
			Success = success;
		}
	}
}
