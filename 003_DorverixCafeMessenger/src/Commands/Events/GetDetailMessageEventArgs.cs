using Dorverix.CafeMessenger.Data.Info;
using Dorverix.CafeMessenger.Core.Commands;

namespace Dorverix.CafeMessenger.Commands.Events
{
	/// <summary>
	/// Info stays null until SetMessageDetailInfo is called, and Owner is never assigned in the
	/// shown code, so handlers must check both for null.
	/// </summary>
	public class GetDetailMessageEventArgs : CommandEventArgs
    {
        private object m_owner;
        private MessageInfoBase m_info;

        /// <summary>
        /// 주민번호 본문을 상세히 조회하기 위한 객체이다.
        /// </summary>
        public object Owner
        {
            get { return m_owner; }
        }

        //BuiltInAppService를 호출한 UI에 상세 메시지 정보 부착한다.
        public MessageInfoBase Info 
        {
            get { return m_info; }
        }

        public GetDetailMessageEventArgs(ICommandHeader header)
            : base(header)
		{
        }

        public void SetMessageDetailInfo(MessageInfoBase data)
        {
            this.m_info = data;
        }
	}
}
