namespace Dorverix.CafeMessenger.Commands.Events
{
	using Core.Commands;
    using Data;

    /// <summary>
    /// All values are set from inside this assembly; the parameterless constructor leaves all three
    /// null.
    /// </summary>
    public class McidMemoEventArgs : CommandEventArgs
    {
        /// <summary>
        /// 발신번호
        /// </summary>
        public string CallId
        {
            get; internal set;
        }

        public string Memo { get; internal set; }

        /// <summary>
        /// 착신 번호. 서버는 통보에 필요한 내선 번호가 없는 소켓 통신은 이 번호를 착신번호로 간주한다.
        /// </summary>
        public string Sender
        {
            get; internal set;
        }

        public McidMemoEventArgs()
            : base()
        {

        }

        /// <summary>
        /// Arguments are stored as given, with no null or empty check.
        /// </summary>
        public McidMemoEventArgs(string callId, string memo, string sender)
            : base()
        {
            CallId = callId;
            Memo = memo;
            Sender = sender;
        }
    }
}
