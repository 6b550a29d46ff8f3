namespace Dorverix.CafeMessenger.JsonSerializableData
{
	/// <summary>
	/// Emoticon reference. name is the JSON key.
	/// </summary>
	public class ChatEmoticonData
	{
		/// <summary>
		/// 이미지 이름
		/// </summary>
		public string name { get; set; }
	}
}
