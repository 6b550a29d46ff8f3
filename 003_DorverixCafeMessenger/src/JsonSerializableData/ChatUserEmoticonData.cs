namespace Dorverix.CafeMessenger.JsonSerializableData
{
	/// <summary>
	/// Re-declares name and thumbnaill with "new" hiding, so values set through the base type go to
	/// a different property.
	/// </summary>
	public class ChatUserEmoticonData : ChatEmoticonData
	{
		/// <summary>
		/// 썸네일 이미지명
		/// </summary>
		public string name { get; set; }

		/// <summary>
		/// 이미지 타입
		/// </summary>
		public string imageType { get; set; }

		/// <summary>
		/// 썸네일
		/// </summary>
		public string thumbnaill { get; set; }
	}
}
