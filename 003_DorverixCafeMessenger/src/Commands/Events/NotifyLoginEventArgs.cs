using System;

namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// 로그인 통보
    /// </summary>
    public class NotifyLoginEventArgs : EventArgs
    {
        /// <summary>
        /// 상대자의 아이디
        /// </summary>
        public string UserId { get; internal set; }

        /// <summary>
        /// 상대자의 이름
        /// </summary>
        public string UserName { get; internal set; }

        /// <summary>
        /// 상대자의 그룹명
        /// </summary>
        public string GroupName { get; internal set; }

        /// <summary>
        /// 상대자의 닉네임
        /// </summary>
        public string NickName { get; internal set; }

        /// <summary>
        /// 상대자의 현재 상태(로그인, 회의중, 식사중, 외근)
        /// </summary>
        public Int16 Status { get; internal set; }

        /// <summary>
        /// 상대자의 자리비움 상태
        /// </summary>
        public byte PhoneStatus { get; internal set; }

        /// <summary>
        /// 생성자 오버로드
        /// </summary>
        /// <param name="userId">상대자의 아이디</param>
        /// <param name="userName">상대자의 이름</param>
        /// <param name="groupName">상대자의 그룹명</param>
        /// <param name="nickName">상대자의 닉네임</param>
        /// <param name="status">상대자의 현재 상태 (로그인,회의중,식사중,외근)</param>
        /// <param name="phoneStatus">상대자 자리비움 상태</param>
        public NotifyLoginEventArgs(string userId, string userName, string groupName, string nickName, Int16 status, byte phoneStatus)
        {
            // Status and PhoneStatus are raw numeric codes and are stored without range checks.
            UserId = userId;
            UserName = userName;
            GroupName = groupName;
            NickName = nickName;
            Status = status;
            PhoneStatus = phoneStatus;
        }
    }
}
