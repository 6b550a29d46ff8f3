using System;

namespace Dorverix.CafeMessenger.Commands.Events
{
    /// <summary>
    /// 다이얼패드 이벤트 클래스
    /// </summary>
    public class PhonePadEventArgs : EventArgs
    {
        /// <summary>
        /// 고유 아이디
        /// </summary>
        public string UniqueID { get; internal set; }

        /// <summary>
        /// 코드번호(0000) D0003 D0004 에 사용
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 기관번호
        /// </summary>
        public string DNIS { get; set; }

        /// <summary>
        /// 어떤 값을 누를것인가
        /// </summary>
        public string DTMP { get; set; }

        /// <summary>
        /// 직원번호
        /// </summary>
        public string EmplyeeNo { get; set; }

        /// <summary>
        /// 응답 성공 여부
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// 에러 메시지
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 에러코드
        /// </summary>
        public string ErrorCode { get; set; }

		/// <summary>
		/// 태그
		/// </summary>
		public object Tag { get; set; }

        /// <summary>
        /// 소켓으로 보낸 command 문자열 리턴
        /// </summary>
        /// <returns></returns>
        public string ToRequestString()
        {
            return string.Format("Request: {0}, DNIS: {1}, Employee: {2}, Error: {3}", this.Code, this.DNIS, this.EmplyeeNo, this.ErrorCode);
        }

        /// <summary>
        /// 소켓으로 받은 command 문자열 리턴
        /// </summary>
        /// <returns></returns>
        public string ToResponseString()
        {
            return string.Format("Response: {0}, Employee: {1}, DTMF: {2}, Error: {3}", this.Code, this.EmplyeeNo, this.DTMP, this.ErrorCode);
        }
    }
}
