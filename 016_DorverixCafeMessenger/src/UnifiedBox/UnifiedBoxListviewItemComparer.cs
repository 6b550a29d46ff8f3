namespace Dorverix.CafeMessenger.UnifiedBox
{
	using System;
	using System.Collections;
	using System.Windows.Forms;

	/// <summary>
	/// Sorts list view rows by one column, "asc" or "desc". Numbers and dates compare by value,
	/// other text as text.
	/// </summary>
	internal class UnifiedBoxListviewItemComparer : IComparer
	{
		private readonly int _column;
		private readonly bool _descending;

		public UnifiedBoxListviewItemComparer(int column, string order)
		{
			_column = column;
			_descending = string.Equals(order, "desc", StringComparison.OrdinalIgnoreCase);
		}

		public int Compare(object x, object y)
		{
			string a = GetText(x as ListViewItem);
			string b = GetText(y as ListViewItem);

			int result;
			double da, db;
			DateTime ta, tb;
			if (double.TryParse(a, out da) && double.TryParse(b, out db))
				result = da.CompareTo(db);
			else if (DateTime.TryParse(a, out ta) && DateTime.TryParse(b, out tb))
				result = ta.CompareTo(tb);
			else
				result = string.Compare(a, b, StringComparison.CurrentCulture);

			return _descending ? -result : result;
		}

		private string GetText(ListViewItem item)
		{
			if (item == null || _column >= item.SubItems.Count)
				return string.Empty;
			return item.SubItems[_column].Text;
		}
	}
}
