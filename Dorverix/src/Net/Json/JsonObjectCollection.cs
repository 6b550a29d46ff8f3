using System;

namespace Dorverix.Net.Json
{
	/// <summary>
	/// A JSON object: named members in order. A name may stand more than once; the indexer gives
	/// the first member of that name, or null when there is none.
	/// </summary>
	public class JsonObjectCollection : JsonCollection
	{
		public JsonObject this[string name]
		{
			get
			{
				foreach (JsonObject item in this)
				{
					if (item != null && item.Name == name)
						return item;
				}
				return null;
			}
		}

		internal override bool IsObject
		{
			get { return true; }
		}
	}
}
