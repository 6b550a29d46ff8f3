/*
 * Reports a status change and records whose it is: a null user id marks the current user's own
 * status.
 */
namespace Dorverix.CafeMessenger.Commands.Events
{
	using Data;
	using Core.Commands;

	/// <summary>
	/// using SVMessage command 사용
	/// </summary>
	public class StatusEventArgs : CommandEventArgs
	{
		private readonly StatusType _status;
		private readonly string _userId;

		/// <summary>
		/// 변경하고자 하는 상태
		/// </summary>
		public StatusType Status { get { return _status; } }

		/// <summary>
		/// 로그인 아이디
		/// </summary>
		public string UserId { get { if (!string.IsNullOrEmpty(_userId)) return _userId; return string.Empty; } }

		/// <summary>
		/// Only null counts here. An empty-string id gives false, even though UserId also returns
		/// an empty string.
		/// </summary>
		public bool IsMyStatus
		{
			get { return (_userId == null); }
		}

        public StatusEventArgs(bool success, StatusType status)
			: base()
        {
            this.Success = success;
			_status = status;
			_userId = null;
        }

		/// <summary>
		/// Always successful. Passing null makes IsMyStatus true.
		/// </summary>
		public StatusEventArgs(string userId, StatusType status)
		{
			Success = true;
			_status = status;
			_userId = userId;
		}
	}
}
