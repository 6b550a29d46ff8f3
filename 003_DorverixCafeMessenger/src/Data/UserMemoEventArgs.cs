/*
 * Carries one user's memo and the outcome of acting on it: id, user type, memo text, success flag
 * and failure reason, all settable afterwards. Every non-empty constructor funnels into the
 * four-argument one. Constructors without a flag leave IsSuccess false, and no constructor sets
 * FailReason.
 */
using System;
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger.Data
{
	public class UserMemoEventArgs : EventArgs
	{
		private string _userId;
		private UserType _userType;
		private string _memo;
		private string _failReason;

		private bool _isSuccess;

		public bool IsSuccess
		{
			get { return this._isSuccess; }
			set { this._isSuccess = value; }
		}
		public string UserId
		{
			get { return this._userId; }
			set { this._userId = value; }
		}
		public UserType UserType
		{
			get { return this._userType; }
			set { this._userType = value; }
		}
		public string Memo
		{
			get { return this._memo; }
			set { this._memo = value; }
		}
		public string FailReason
		{
			get { return this._failReason; }
			set { this._failReason = value; }
		}

		public UserMemoEventArgs()
		{
		}
		/// <summary>
		/// userInfo must not be null, since its ID, UserType and Memo are read while the
		/// constructor chains.
		/// </summary>
		public UserMemoEventArgs(UserInfo userInfo) : this(false, userInfo.ID, userInfo.UserType, userInfo.Memo)
		{
		}
		public UserMemoEventArgs(string userId, UserType userType, string memo) : this(false, userId, userType, memo)
		{
		}
		public UserMemoEventArgs(bool isSuccess, UserInfo userInfo) : this(isSuccess, userInfo.ID, userInfo.UserType, userInfo.Memo)
		{
		}
		public UserMemoEventArgs(bool isSuccess, string userId, UserType userType, string memo)
		{
			this._isSuccess = isSuccess;
			this._userId = userId;
			this._userType = userType;
			this._memo = memo;
		}
	}
}
