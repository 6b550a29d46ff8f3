/*
 * Name-and-count pairs, with a wrapper whose countItems list is empty after construction.
 */
using System.Collections.Generic;

namespace Dorverix.CafeMessenger.JsonSerializableData
{
	public class SystemCountData
	{
		public string name { get; set; }
		public int cnt { get; set; }
	}

	public class SystemCountDataRapper
	{
		public List<SystemCountData> countItems { get; set; }

		public SystemCountDataRapper()
		{
			countItems = new List<SystemCountData>();
		}
	}
}
