/*
 * Wraps one user or an array of users with the action applied to them, together with a Canceled
 * flag that handlers can set. Success comes either from an explicit flag or from a command header.
 * A second type carries system count data for a header.
 */
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Data;
using Dorverix.CafeMessenger.Data.Info;

namespace Dorverix.CafeMessenger.Commands.Events
{
	public class UserEventArgs : CommandEventArgs
	{
		/// <summary>
		/// Check IsArray before casting: true means a UserInfo[], false means a single UserInfo.
		/// </summary>
		private object _info;		// UserInfo or UserInfo[]
		private ActionType _action;
		private bool _canceled;
		private bool _isArray;

		public object Info { get { return _info; } }
		public ActionType ActionType { get { return _action; } }

		public bool Canceled
		{
			get { return _canceled; }
			set { _canceled = value; }
		}

		public bool IsArray { get { return _isArray; } }

		public UserEventArgs(UserInfo info, ActionType actionType, bool isSuccess) : base(isSuccess)
		{
			_info = info;
			_action = actionType;
		}

		public UserEventArgs(UserInfo[] infos, ActionType actionType, bool isSuccess) : base(isSuccess)
		{
			_info = infos;
			_action = actionType;
			_isArray = true;
		}

		public UserEventArgs(ICommandHeader header, UserInfo info, ActionType actionType) : base(header)
		{
			_info = info;
			_action = actionType;
		}

		public UserEventArgs(ICommandHeader header, UserInfo[] infos, ActionType actionType) : base(header)
		{
			_info = infos;
			_action = actionType;
			_isArray = true;
		}
	}

    public class CountEventArgs : CommandEventArgs
    {
        /// <summary>
        /// Public field that the constructor leaves null, so it is assigned after construction.
        /// </summary>
        public Dorverix.CafeMessenger.JsonSerializableData.SystemCountDataRapper CountData = null;
        public CountEventArgs(ICommandHeader header)
            : base(header)
        {
        }
    }
}
