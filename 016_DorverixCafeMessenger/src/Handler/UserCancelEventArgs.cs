using System.Data;

namespace Dorverix.CafeMessenger.Handler
{
    /// <summary>
    /// Cancelable event data carrying either a row or a request count. Each constructor sets only
    /// one of them, so the other stays null or 0.
    /// </summary>
    internal class UserCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        private DataRow _row;
        private int _requestCount;

        /// <summary>
        /// 삭제취소할 데이터로우
        /// </summary>
        public DataRow Row
        {
            get { return _row; }
        }

        /// <summary>
        /// 요청 건수
        /// </summary>
        public int RequestCount
        {
            get { return _requestCount; }
        }

        /// <summary>
        /// 생성
        /// </summary>
        /// <param name="row"></param>
        public UserCancelEventArgs(DataRow row)
        {
            _row = row;
        }

        /// <summary>
        /// 생성
        /// </summary>
        /// <param name="row"></param>
        /// <param name="cancel"></param>
        public UserCancelEventArgs(DataRow row, bool cancel)
            : base(cancel)
        {
            _row = row;
        }

        /// <summary>
        /// 생성
        /// </summary>
        /// <param name="RequestCount"></param>
        public UserCancelEventArgs(int RequestCount)
        {
            // With this constructor, Row stays null and Cancel starts as false.
            _requestCount = RequestCount;
        }
    }
}
