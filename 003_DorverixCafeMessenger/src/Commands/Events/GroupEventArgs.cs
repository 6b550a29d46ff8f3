/*
 * Wraps either one GroupInfo or an array of them as an object, together with an action type, a
 * success flag and a Canceled flag that handlers can set. The constructor overload used decides
 * IsArray, so handlers check it before casting Info to GroupInfo or GroupInfo[].
 */
namespace Dorverix.CafeMessenger.Commands.Events {
	using Dorverix.CafeMessenger.Data;
	using Dorverix.CafeMessenger.Data.Info;

	public class GroupEventArgs : CommandEventArgs {
		#region Fields

		private object _info;
		private ActionType _action;
		private bool _canceled = false;

		/// <summary>
		/// 배열인지 아닌지 찾아온다
		/// 사용할때 속도가 느려지므로 변수로 여기다 할당해 사용한다
		/// </summary>
		private bool _isArray;

		#endregion

		#region Properties

		public object Info {
			get {
				return _info;
			}
		}

		public ActionType ActionType {
			get {
				return _action;
			}
		}

		/// <summary>
		/// Starts false, and its public setter lets a handler change it after the event is raised.
		/// </summary>
		public bool Canceled {
			get {
				return _canceled;
			}
			set {
				_canceled = value;
			}
		}

		public bool IsArray {
			get {
				return _isArray;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// In the single-group form, _isArray keeps its default value of false.
		/// </summary>
		public GroupEventArgs(GroupInfo info, ActionType actionType, bool isSuccess) {
			_info = info;
			_action = actionType;
			Success = isSuccess;
		}

		public GroupEventArgs(GroupInfo[] infos, ActionType actionType, bool isSuccess) {
			_info = infos;
			_action = actionType;
			_isArray = true;
			Success = isSuccess;
		}

		#endregion
	}
}
