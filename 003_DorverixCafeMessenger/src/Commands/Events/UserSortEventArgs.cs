using System.Collections.Generic;
using Dorverix.CafeMessenger.Data;

namespace Dorverix.CafeMessenger.Commands.Events
{

    /// <summary>
    /// 대원 순서 구축 업무 이벤트 인자
    /// </summary>
    public class UserSortEventArgs : CommandEventArgs
    {
        private List<UserSortData> _userSortList;

        /// <summary>
        /// 그룹 아이디
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// 대원 목록
        /// </summary>
        public List<UserSortData> Users
        {
            get
            {
                return _userSortList;
            }
        }

        /// <summary>
        /// 생성자
        /// </summary>
        public UserSortEventArgs()
        {
            // Users is created empty here and has no setter, so it is never null; GroupId starts
            // at 0 until it is set.
            _userSortList = new List<UserSortData>();
        }
    }

}
