using System.Collections.Generic;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.JsonSerializableData
{
	/// <summary>
	/// One SMS entry. The name field holds either a user id or a company phone number.
	/// </summary>
	public class SMSListData
	{
		public long msgID { get; set; }
		/// <summary>
		/// 유저아이디 또는 회사 전화번호
		/// </summary>
		public string name { get; set; }
		/// <summary>
		/// 전화번호
		/// </summary>
		public string number { get; set; }
		/// <summary>
		/// SMS
		/// </summary>
		public string msg { get; set; }
		/// <summary>
		/// 날짜
		/// </summary>
		public string date { get; set; }
	}

	/// <summary>
	/// Holds SMS entries under the JSON key "msgs".
	/// </summary>
	public class SMSListDataRapper
	{
		public List<SMSListData> msgs { get; set; }

		public SMSListDataRapper()
		{
			msgs = new List<SMSListData>();
		}
	}
}
