namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// Client Event 기본 
    /// </summary>
    public class SoftphoneEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 처리 메시지 타입
        /// </summary>
        public short RequestType { get; set; }
        /// <summary>
        /// 처리 메시지
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="requestType">처리 메시지 타입</param>
        /// <param name="message">처리 메시지</param>
        public SoftphoneEventArgs(short requestType, string message)
        {
            // The parameterless constructor leaves RequestType at 0 and Message null, so readers
            // cannot assume either is set.
            RequestType = requestType;
            Message = message;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="success">처리 결과</param>
        /// <param name="requestType">처리 메시지 타입</param>
        /// <param name="message">처리 메시지</param>
        public SoftphoneEventArgs(bool success, short requestType, string message)
            : this(requestType, message)
        {
            // Success is set after the chained constructor runs, so it is the only value this
            // overload adds on top of RequestType and Message.
            Success = success;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        public SoftphoneEventArgs()
        {
        }
    }
}
