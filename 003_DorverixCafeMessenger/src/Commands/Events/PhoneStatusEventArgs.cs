using System;

namespace Dorverix.CafeMessenger.Commands.Events
{
	using Data;
	using Core.Commands;

	/// <summary>
	/// 대리부재, PC전화사용 실시간 변경에 대한 이벤트 argument 클래스.
	/// </summary>
	public class PhoneStatusEventArgs : EventArgs
	{
		private string _userId;
		private PhoneStatusType _status;

		/// <summary>
		/// 아이디
		/// </summary>
		public string UserId { get { return _userId; } }

		/// <summary>
		/// 여러 가지 값
		/// </summary>
		public PhoneStatusType Status { get { return _status; } }

		/// <summary>
		/// 생성자 오버로드
		/// </summary>
		/// <param name="userId">아이디</param>
		/// <param name="status">여러 가지 값</param>
		public PhoneStatusEventArgs(string userId, PhoneStatusType status)
		{
			_userId = userId;
			_status = status;
		}
	}
}
