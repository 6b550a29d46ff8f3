/*
 * Holds a version string, a checksum and an update URL.
 */
namespace Dorverix.CafeMessenger.JsonSerializableData
{
	public class UpdateData
	{
		public string version { get; set; }
		public string checkSum { get; set; }
		public string updateUrl { get; set; }
	}
}
