using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Dorverix.Net.Json
{
	/// <summary>
	/// The items of a JSON object or array, kept in the order they were added.
	/// </summary>
	public abstract class JsonCollection : JsonObject, IEnumerable<JsonObject>
	{
		private readonly List<JsonObject> _items = new List<JsonObject>();

		public int Count
		{
			get { return _items.Count; }
		}

		public void Add(JsonObject item)
		{
			_items.Add(item);
		}

		public override object GetValue()
		{
			return _items;
		}

		public IEnumerator<JsonObject> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		internal abstract bool IsObject { get; }

		internal override void WriteTo(StringBuilder sb, int depth)
		{
			bool indent = JsonUtility.GenerateIndentedJsonText;
			sb.Append(IsObject ? '{' : '[');
			for (int i = 0; i < _items.Count; i++)
			{
				if (i > 0)
					sb.Append(',');
				if (indent)
					JsonUtility.WriteIndent(sb, depth + 1);
				if (IsObject)
				{
					JsonUtility.WriteString(sb, _items[i].Name ?? string.Empty);
					sb.Append(indent ? ": " : ":");
				}
				_items[i].WriteTo(sb, depth + 1);
			}
			if (indent && _items.Count > 0)
				JsonUtility.WriteIndent(sb, depth);
			sb.Append(IsObject ? '}' : ']');
		}
	}
}
