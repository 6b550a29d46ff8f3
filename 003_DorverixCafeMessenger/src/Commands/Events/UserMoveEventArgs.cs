using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// 대원 이동 명령 처리 결과
    /// </summary>
    public class UserMoveEventArgs : CommandEventArgs
    {

        private GroupType _destGroup;
        private int _destId;
        private SourceValue[] _source;

        /// <summary>
        /// 이동할 그룹 정보
        /// </summary>
        public GroupType DestGroup
        {
            get
            {
                return _destGroup;
            }
        }
        /// <summary>
        /// 이동할 그룹 아이디
        /// </summary>
        public int DestID
        {
            get
            {
                return _destId;
            }
        }

        /// <summary>
        /// 이동되는 데이터
        /// </summary>
        public SourceValue[] Source
        {
            get
            {
                return _source;
            }
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="destGroup">이동할 그룹 정보</param>
        /// <param name="destId">이동할 그룹 아이디</param>
        /// <param name="source">이동되는 데이터</param>
        public UserMoveEventArgs(GroupType destGroup, int destId, SourceValue[] source)
        {
            // All three values are read-only after construction, so a move result cannot be
            // redirected by a handler.
            _destGroup = destGroup;
            _destId = destId;
            // The array is stored as passed, not copied, so later changes to it by the caller show
            // through Source; a null array stays null.
            _source = source;
        }

        /// <summary>
        /// 대원 이동 데이터
        /// </summary>
        public class SourceValue
        {
            /// <summary>
            /// 이동되는 데이터 종류
            /// </summary>
            public byte type;

            /// <summary>
            /// 이동되는 데이터 아이디
            /// </summary>
            public string id;
        }
    }

}
