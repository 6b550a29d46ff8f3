using System;
using System.Collections.Generic;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.JsonSerializableData
{
	/// <summary>
	/// 호출 데이터
	/// </summary>
	public class CallData
	{
		/// <summary>
		/// 64-bit sequence identifying the call record.
		/// </summary>
		public Int64 callSeq { get; set; }
		public CallType callType { get; set; }

		public string callId { get; set; }
		// 호출자 - 목록 표시에 사용
		public string userId { get; set; }
		public UserType userType { get; set; }
		// 호출자 - 목록 표시에 사용(호출자가 부재중이면 태블릿PC에서도 세팅한다)
		public string userName { get; set; }
		public string userPosition { get; set; }
		public string phoneNumber { get; set; }
		/// <summary>
		/// Byte flag rather than bool, kept numeric in the JSON.
		/// </summary>
		public byte isRead { get; set; }
		/// <summary>
		/// Date and duration stay strings as sent; no parsing or format check is done here.
		/// </summary>
		public string date { get; set; }
		public string duration { get; set; }
		// 메소를 저장할수 있는 칼럼이 추가돼 있음(수정가능하게 구성)
		public string memo { get; set; }

		// 호출 받은 사용자 - 목록에 표시하거나 정보 요청시 출력할때 참고(보류중이면 aspx 에서 넣고, 수락후이면 내선 쪽에서 넣음)
		public string pickupUserId { get; set; }
		public UserType pickupUserType { get; set; }
		public string pickupUserName { get; set; }
		public string pickupUserPosition { get; set; }
		public string pickupPhoneNumber { get; set; }
	}

	/// <summary>
	/// CallData 래핑 전용 클래스
	/// </summary>
	public class CallDataListRapper
	{
		public List<CallData> calls { get; set; }

		public CallDataListRapper()
		{
			// Starts empty so a wrapper with no calls is never null.
			this.calls = new List<CallData>();
		}
	}
}
