using System;

namespace Dorverix.Net.Json
{
	/// <summary>
	/// A JSON array. Its items' names are not written; parsed objects in it are JsonObjectCollections.
	/// </summary>
	public class JsonArrayCollection : JsonCollection
	{
		internal override bool IsObject
		{
			get { return false; }
		}
	}
}
