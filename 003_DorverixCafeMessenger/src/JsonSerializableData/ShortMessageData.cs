using System.Collections.Generic;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.JsonSerializableData
{
	/// <summary>
	/// Short message to send, with the sender and a receiver list. type picks the delivery path.
	/// </summary>
	public class ShortMessageData
	{
		/// <summary>
		/// 단문 문자 발송자 이름
		/// </summary>
		public string fromNM { get; set; }
		/// <summary>
		/// 단문 문자 발송자 전화번호
		/// </summary>
		public string fromNo { get; set; }
		/// <summary>
		/// 문자 수신(HTTP : 0, ASSO: 1)
		/// </summary>
		public SmsSendType type { get; set; }
		/// <summary>
		/// 단문 문자 내용
		/// </summary>
		public string msg { get; set; }
		/// <summary>
		/// 발송 시간
		/// </summary>
		public string time { get; set; }
		/// <summary>
		/// 단문 문자 수신자
		/// </summary>
		public List<ReceiverData> to { get; set; }

		/// <summary>
		/// Starts with an empty receiver list.
		/// </summary>
		public ShortMessageData()
		{
			this.to = new List<ReceiverData>();
		}

		/// <summary>
		/// Nested receiver type, different from the ReceiverData in MessageListData.cs.
		/// </summary>
		public class ReceiverData
		{
			/// <summary>
			/// 수신자 이름
			/// </summary>
			public string nm { get; set; }
			/// <summary>
			/// 수신자 전화번호
			/// </summary>
			public string no { get; set; }
		}
	}
}
