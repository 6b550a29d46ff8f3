namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// 닉네임 변경관련 이벤트 argument 클래스
    /// </summary>
    public class NickNameEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 아이디
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 닉네임
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 디폴트 생성자
        /// </summary>
        public NickNameEventArgs()
        {
        }

        /// <summary>
        /// 생성자 overload
        /// </summary>
        /// <param name="userId">아이디</param>
        /// <param name="nickName">닉네임</param>
        public NickNameEventArgs(string userId, string nickName)
        {
            // Values are stored without validation.
            UserId = userId;
            NickName = nickName;
        }
    }
}
