/*
 * A chat file entry that also carries a thumbnail string.
 */
namespace Dorverix.CafeMessenger.JsonSerializableData
{
	public class ChatImageData : ChatFileData
	{
		/// <summary>
		/// 썸네일
		/// </summary>
		public string thumbnaill { get; set; }
	}
}
