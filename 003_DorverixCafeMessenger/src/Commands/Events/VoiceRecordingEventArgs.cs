namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// 녹취 이벤트 인자
    /// </summary>
    public class VoiceRecordingEventArgs : CommandEventArgs
    {

        private string _tel;
        private bool _result;
        private string _message;

        /// <summary>
        /// 대상 전화번호
        /// </summary>
        public string Telephone
        {
            get
            {
                return _tel;
            }
        }
        /// <summary>
        /// 녹취 결과
        /// </summary>
        public bool Result
        {
            get
            {
                return _result;
            }
        }

        /// <summary>
        /// 메시지
        /// </summary>
        public string Message
        {
            get
            {
                return _message;
            }
        }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="tel">대상 전화번호</param>
        /// <param name="result">녹취 결과</param>
        public VoiceRecordingEventArgs(string tel, bool result)
        {
            // Message stays null with this overload; only the three-argument constructor fills it.
            _tel = tel;
            _result = result;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="tel">대상 전화번호</param>
        /// <param name="result">녹취 결과</param>
        /// <param name="message">메시지</param>
        public VoiceRecordingEventArgs(string tel, bool result, string message) : this(tel, result)
        {
            // The two-argument constructor runs first, so Telephone and Result are already set
            // when Message is assigned.
            _message = message;
        }
    }
}
