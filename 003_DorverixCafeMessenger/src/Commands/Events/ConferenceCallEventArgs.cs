namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// 다자간 통화 이벤트 인자
    /// </summary>
    public class ConferenceCallEventArgs : CommandEventArgs
    {

        /// <summary>
        /// 통화 아이디
        /// </summary>
        public string CallID
        {
            get;
            set;
        }

        /// <summary>
        /// 다자간 통화 요청 종류
        /// </summary>
        /// <remarks>
        /// 0 : 초대
        /// 1 : 강제 추가
        /// 2 : 수신 거부
        /// 3 : 수신 거부자 응답
        /// 4 : 참가 불가능
        /// </remarks>
        public int Option { get; set; }

        /// <summary>
        /// 전화 번호
        /// </summary>
        public string Number
        {
            get;
            set;
        }

        /// <summary>
        /// 부가 정보
        /// </summary>
        public object Tag
        {
            get;
            set;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        public ConferenceCallEventArgs()
        {
        }

        /// <summary>
        /// 성공여부만 처리 생성자.
        /// </summary>
        /// <param name="isSucess">성공 여부</param>
        public ConferenceCallEventArgs(bool isSucess)
        {
            // Only Success is set here; CallID, Number and Tag stay null and Option stays 0, which
            // reads as an invitation.
            Success = isSucess;
        }



        /// <summary>
        /// 성공여부과 통화 아이디 설정 생성자
        /// </summary>
        /// <param name="isSucess">성공 여부</param>
        /// <param name="cID">통화 아이디</param>
        public ConferenceCallEventArgs(bool isSucess, string cID)
        {
            Success = isSucess;
            // CallID and Number are filled by different constructors, so a receiver gets one or
            // the other, never both from a single constructor.
            CallID = cID;
        }


        /// <summary>
        /// 다자간 통화 생성자.
        /// </summary>
        /// <param name="number">전화 번호</param>
        /// <param name="option">참가 옵션</param>
        public ConferenceCallEventArgs(string number, int option)
        {
            Number = number;
            // Option keeps the values listed in the remarks, 0 to 4; nothing here checks the
            // range, so any other int passes through unchanged.
            Option = option;
        }

    }
}
