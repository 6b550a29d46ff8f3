/*
 * Holds one receiver of a message: id, name, number, position, group, read flag and read time. It
 * is a plain holder with public setters.
 */
namespace Dorverix.CafeMessenger.Data.Info
{
	public class TinyReceiverInfo
	{
		private string _id;
		private string _name;
		private string _no;
		private string _poz;
		private string _grp;
		private bool _isRead;
		private string _readTime;

		public string ID
		{
			get { return _id; }
			set { _id = value; }
		}
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		public string No
		{
			get { return _no; }
			set { _no = value; }
		}
		public string Position
		{
			get { return _poz; }
			set { _poz = value; }
		}
		public string Group
		{
			get { return _grp; }
			set { _grp = value; }
		}
		public bool IsRead
		{
			get { return _isRead; }
			set { _isRead = value; }
		}
		public string ReadTime
		{
			get { return _readTime; }
			set { _readTime = value; }
		}

		/// <summary>
		/// Each string is empty and IsRead is false. No is not set by any constructor, so it stays
		/// null until assigned.
		/// </summary>
		public TinyReceiverInfo()
			: this(string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty) { }
		/// <summary>
		/// Keeps only the id and read flag, and fills the remaining text fields with empty strings.
		/// </summary>
		public TinyReceiverInfo(string id, bool isRead)
			: this(id, string.Empty, string.Empty, string.Empty, isRead, string.Empty) { }
		public TinyReceiverInfo(string id, string name, string position, string group, bool isRead, string readTime)
		{
			_id = id;
			_name = name;
			_poz = position;
			_grp = group;
			_isRead = isRead;
			_readTime = readTime;
		}
	}
}
