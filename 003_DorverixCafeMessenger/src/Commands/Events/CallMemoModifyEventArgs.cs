/*
 * Carries a memo edit for a call: the call type, the call's sequence number and the new memo text,
 * each settable only inside the assembly.
 */
namespace Dorverix.CafeMessenger.Commands.Events
{
	using Data;
	using Core.Commands;

	public class CallMemoModifyEventArgs : CommandEventArgs
	{
		private CallType m_callType;
		private long m_seq;
		private string m_memo;

		public CallType CallType
		{
			get { return m_callType; }
			internal set { m_callType = value; }
		}

		public long CallSeq
		{
			get { return m_seq; }
			internal set { m_seq = value; }
		}

		public string Memo
		{
			get { return m_memo; }
			internal set { m_memo = value; }
		}

		public CallMemoModifyEventArgs(bool success)
			: base(success)
		{
		}

		/// <summary>
		/// Marks success. CallSeq stays 0 and Memo stays null until they are set.
		/// </summary>
		public CallMemoModifyEventArgs(CallType callType) : this(true)
		{
			m_callType = callType;
		}
	}
}
