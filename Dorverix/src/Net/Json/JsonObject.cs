using System;
using System.Text;

namespace Dorverix.Net.Json
{
	/// <summary>
	/// One JSON value with the member name it stands under in its parent object (null at the top
	/// and inside arrays). ToString gives the value as JSON text, without the name.
	/// </summary>
	public abstract class JsonObject
	{
		public string Name { get; set; }

		/// <summary>
		/// The value: string (or null), double, bool, or the items of a collection.
		/// </summary>
		public abstract object GetValue();

		internal abstract void WriteTo(StringBuilder sb, int depth);

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			WriteTo(sb, 0);
			return sb.ToString();
		}
	}
}
