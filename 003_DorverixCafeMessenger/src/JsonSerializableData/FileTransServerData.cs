/*
 * Lists file-transfer endpoints, each with id, ip, port, result code and message. The constructor
 * is private, so only the class itself or reflection can create one.
 */
namespace Dorverix.CafeMessenger.JsonSerializableData
{
	using System.Collections.Generic;

	public class FileTransServerData
	{
		public List<FileTransIpInfo> files { get; set; }

		private FileTransServerData()
		{
			files = new List<FileTransIpInfo>();
		}
	}

	public class FileTransIpInfo
	{
		public long id { get; set; }

		public string ip { get; set; }
		public int port { get; set; }
		public int res { get; set; }
		public string msg { get; set; }
	}
}
