/*
 * Reports a personal phone event: an IsActive flag, a success flag, a telephone number and a call
 * id. The shorter constructors chain to the four-argument one and fill missing values with empty
 * strings.
 */
namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// 개인 전화기 전화 넘어 왔을 경우 Event argument 클래스
    /// </summary>
    public class PhoneEventArgs : CommandEventArgs
    {
        private bool m_isActive;
        private string m_telephone;
        private string m_callId;

        /// <summary>
        /// 응답 여부
        /// </summary>
        public bool IsActive
        {
            get { return m_isActive; }
        }

        /// <summary>
        /// 전화번호
        /// </summary>
        public string Telephone
        {
            get { return m_telephone; }
        }

        /// <summary>
        /// Call ID
        /// </summary>
        public string CallID
        {
            get { return m_callId; }
        }

        /// <summary>
        /// Telephone and CallID both become empty strings, not null.
        /// </summary>
        public PhoneEventArgs(bool isActive, bool isSuccess)
			: this(isActive, isSuccess, string.Empty, string.Empty)
        {            
        }

        public PhoneEventArgs(bool isActive, bool isSuccess, string telephone)
			: this(isActive, isSuccess, telephone, string.Empty)
        {
        }

        /// <summary>
        /// Success is set through the inherited property, and the base is built with its
        /// parameterless constructor.
        /// </summary>
        public PhoneEventArgs(bool isActive, bool isSuccess, string telephone, string callId)
            : base()
        {
            this.m_isActive = isActive;
            this.m_telephone = telephone;
            this.Success = isSuccess;
			this.m_callId = callId;
        }
    }
}
