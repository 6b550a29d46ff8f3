using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace Dorverix.IO.Csv
{
	/// <summary>
	/// Reads a comma-separated file whose first line names the columns. Fields may be quoted; a
	/// quoted field may hold commas, line breaks and doubled quotes (""). The file is read in the
	/// system code page unless it starts with a byte order mark.
	/// </summary>
	public class CsvReader
	{
		private const char Separator = ',';
		private readonly TextReader _reader;

		public CsvReader(string fileName)
		{
			_reader = new StreamReader(fileName, Encoding.Default, true);
		}

		/// <summary>
		/// The rest of the file as a table of strings, one column per header field. Blank lines are
		/// skipped; a short line leaves its last cells null, and fields past the header are dropped.
		/// </summary>
		public DataTable ReadToEnd()
		{
			DataTable table = new DataTable();
			List<string> record = ReadRecord();
			if (record == null)
				return table;

			foreach (string name in record)
				table.Columns.Add(name, typeof(string));

			while ((record = ReadRecord()) != null)
			{
				if (record.Count == 1 && record[0].Length == 0)
					continue;

				DataRow row = table.NewRow();
				for (int i = 0; i < record.Count && i < table.Columns.Count; i++)
					row[i] = record[i];
				table.Rows.Add(row);
			}
			return table;
		}

		public void Close()
		{
			_reader.Close();
		}

		private List<string> ReadRecord()
		{
			int c = _reader.Read();
			if (c == -1)
				return null;

			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool inQuotes = false;
			while (true)
			{
				if (c == -1)
				{
					fields.Add(field.ToString());
					return fields;
				}

				if (inQuotes)
				{
					if (c != '"')
						field.Append((char)c);
					else if (_reader.Peek() == '"')
						field.Append((char)_reader.Read());
					else
						inQuotes = false;
				}
				else if (c == '"')
				{
					inQuotes = true;
				}
				else if (c == Separator)
				{
					fields.Add(field.ToString());
					field.Length = 0;
				}
				else if (c == '\r' || c == '\n')
				{
					if (c == '\r' && _reader.Peek() == '\n')
						_reader.Read();
					fields.Add(field.ToString());
					return fields;
				}
				else
				{
					field.Append((char)c);
				}
				c = _reader.Read();
			}
		}
	}
}
