namespace Dorverix.CafeMessenger.JsonSerializableData
{
	/// <summary>
	/// File reference inside a chat. Property names are the JSON keys.
	/// </summary>
	public class ChatFileData
	{
		/// <summary>
		/// 파일 이름
		/// </summary>
		public string fileName { get; set; }
		/// <summary>
		/// 파일의 전체 경로
		/// </summary>
		public string fileFullName { get; set; }
		/// <summary>
		/// 파일의 크기
		/// </summary>
		public long fileSize { get; set; }
		/// <summary>
		/// 파일의 ID명
		/// </summary>
		public string fileId { get; set; }
		/// <summary>
		/// Set separately from fileName.
		/// </summary>
		public string uniqueFileName { get; set; }
	}
}
