using System;

namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// 대리부재,개인 노티 이벤트 인자
    /// </summary>
    public class PersonalNotiEventArgs : EventArgs
    {
        /// <summary>
        /// 아이디
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 대리부재, 개인 노티
        /// </summary>
        public string Noti { get; set; }

        /// <summary>
        /// 디폴트 생성자
        /// </summary>
        public PersonalNotiEventArgs() { }

        /// <summary>
        /// 생성자 오버로드
        /// </summary>
        /// <param name="userId">아이디</param>
        /// <param name="noti">대리부재, 개인 노티</param>
        public PersonalNotiEventArgs(string userId, string noti)
        {
            this.UserId = userId;
            this.Noti = noti;
        }
    }
}
