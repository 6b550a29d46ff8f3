using System;

namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// 부재중 전화 이벤트 클래스
    /// </summary>
    public class MissedCallEventArgs : EventArgs
    {
        /// <summary>
        /// 전화를 한 사람(개인 전화번호)
        /// </summary>
        public string CallerId { get; private set; }
        
        /// <summary>
        /// 착신 받는 사람의 아이디(상대방의 아이디)
        /// </summary>
        public string SenderId { get; private set; }
        
        /// <summary>
        /// 착신 받는 사람의 이름
        /// </summary>
        public string SenderName { get; private set; }
        
        /// <summary>
        /// 착신 받는 사람의 회사 전화번호
        /// </summary>
        public string SenderTel { get; private set; }
        
        /// <summary>
        /// 착신 받는 사람의 조직명
        /// </summary>
        public string SenderGroup { get; private set; }
        
        /// <summary>
        /// 응답 번호
        /// </summary>
        public string PickupId { get; private set; }
        
        /// <summary>
        /// 응답명
        /// </summary>
        public string PickupName { get; private set; }
        
        /// <summary>
        /// 응답한 편호의 회사 번호
        /// </summary>
        public string PickupTel { get; private set; }
        
        /// <summary>
        /// 응답한 환자의 조직명
        /// </summary>
        public string PickupGroup { get; private set; }
        
        /// <summary>
        /// 부재중 시
        /// </summary>
        public string Date { get; private set; }

        /// <summary>
        /// 부재중 전화 이벤트 객체 생성
        /// </summary>
        /// <param name="callerId">전화를 한 사람(개인 전화번호)</param>
        /// <param name="senderId">착신 받는 사람의 아이디(상대방의 아이디)</param>
        /// <param name="senderName">착신 받는 사람의 이름</param>
        /// <param name="senderTel">착신 받는 사람의 회사 전화번호</param>
        /// <param name="senderGroup">착신 받는 사람의 조직명</param>
        /// <param name="pickupId">응답 번호</param>
        /// <param name="pickupName">응답명</param>
        /// <param name="pickupTel">응답한 편호의 회사 번호</param>
        /// <param name="pickupGroup">응답한 환자의 조직명</param>
        /// <param name="date">부재중 시</param>
        public MissedCallEventArgs(
            string callerId, string senderId, string senderName, string senderTel, string senderGroup,
            string pickupId, string pickupName, string pickupTel, string pickupGroup, string date)
            : base()
        {
            // All ten values are stored as given and cannot change afterwards; Date stays a raw
            // string and is not parsed.
            CallerId = callerId; 
            SenderId = senderId; 
            SenderName = senderName; 
            SenderTel = senderTel; 
            SenderGroup = senderGroup;
            PickupId = pickupId; 
            PickupName = pickupName; 
            PickupTel = pickupTel; 
            PickupGroup = pickupGroup; 
            Date = date;
        }
    }
}
