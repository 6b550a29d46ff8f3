using System;
using System.Data;

namespace Dorverix.CafeMessenger.Handler
{
    /// <summary>
    /// 사용자 데이터 이벤트
    /// </summary>
    internal class UserDataEventArgs :EventArgs
    {
        private DataRow _row;
        private DataRowAction _action;
        /// <summary>
        /// Its meaning depends on Action, and it may be null.
        /// </summary>
        private object _option;

        /// <summary>
        /// 데이터 로우
        /// </summary>
        public DataRow Row
        {
            get { return _row; }
        }

        /// <summary>
        /// 액션
        /// </summary>
        public DataRowAction Action
        {
            get { return _action; }
        }

        /// <summary>
        /// 액션별 개별옵션
        /// </summary>
        public object Option
        {
            get { return _option; }
        }

        /// <summary>
        /// 생성
        /// </summary>
        /// <param name="row"></param>
        /// <param name="action"></param>
        /// <param name="option"></param>
        public UserDataEventArgs(DataRow row, DataRowAction action, object option)
        {
            // Values are stored as given, with no checks.
            _row = row;
            _action = action;
            _option = option;
        }
    }
}
