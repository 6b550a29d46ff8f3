/*
 * Returns call records with the call type and read mode they belong to. CallList starts as an
 * empty list, but every property here is publicly settable.
 */
using System.Collections.Generic;

namespace Dorverix.CafeMessenger.Commands.Events
{
	using Data;
	using Core.Commands;
	using Data.DataTables;

	public class CallListEventArgs : CommandEventArgs
	{
		public CallType CallType { get; set; }
		public ReadMode ReadMode { get; set; }

		public List<JsonSerializableData.CallData> CallList { get; set; }

		public CallListEventArgs(bool success) : base(success)
		{
			CallList = new List<JsonSerializableData.CallData>();
		}
	}
}
