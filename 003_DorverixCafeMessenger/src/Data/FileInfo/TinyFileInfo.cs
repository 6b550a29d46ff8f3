/*
 * Holds a file's name, size and transfer status, and derives the extension from the name. The
 * constructor and the Name setter use the same rule to derive it. Extension can also be set
 * directly, and a later Name assignment will overwrite it.
 */
using System;
using System.IO;
using Dorverix.CafeMessenger.Core.Net;

namespace Dorverix.CafeMessenger.Data.FileInfo
{
	public class TinyFileInfo
	{
		private string m_name;
		private string m_ext;
		private long m_len;
		private Core.Net.FileStatus m_status;

		public string Name
		{
			get { return m_name; }
			// The extension is the text after the last dot, so "a.tar.gz" gives "gz". A name with
			// no dot leaves the previous extension unchanged.
			set
			{
				m_name = value;
				string[] splits = m_name.Split('.');
				if (splits.Length > 1)
				{
					m_ext = splits[splits.Length - 1];
				}
			}
		}
		public string Extension
		{
			get { return m_ext; }
			set { m_ext = value; }
		}
		public long Length
		{
			get { return m_len; }
			set { m_len = value; }
		}
		public Core.Net.FileStatus Status
		{
			get { return m_status; }
			set { m_status = value; }
		}

		/// <summary>
		/// With an empty name, Split returns one element, so the extension stays null.
		/// </summary>
		public TinyFileInfo()
			: this(string.Empty, 0, Core.Net.FileStatus.None)
		{ }
		public TinyFileInfo(string name, long size, Core.Net.FileStatus status)
		{
			m_name = name;
			m_len = size;
			m_status = status;

			string[] splits = m_name.Split('.');
			if (splits.Length > 1)
			{
				m_ext = splits[splits.Length - 1];
			}
		}
	}
}
