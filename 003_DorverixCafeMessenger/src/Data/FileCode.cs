using System;

namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 파일관련 코드타입
    /// </summary>
    [Flags]
    public enum FileCode
    {
        /// <summary>
        /// 정의되지 않음
        /// </summary>
        Unknown = 0x0,
        /// <summary>
        /// 송신, 보내기, 올리기
        /// </summary>
        Sender = 0x20,
        /// <summary>
        /// 수신, 받기
        /// </summary>
        Receiver = 0x40,
        /// <summary>
        /// 요청
        /// </summary>
        Request = 0x1,
        /// <summary>
        /// 수락
        /// </summary>
        Accept = 0x2,
        /// <summary>
        /// 거절
        /// </summary>
        Denied = 0x4,
        /// <summary>
        /// 취소
        /// </summary>
        Cancel = 0x8,
        /// <summary>
        /// 완료
        /// </summary>
        Complete = 0x10,
        /// <summary>
        /// 중계
        /// </summary>
        Relay = 0x100,
        /// <summary>
        /// 송신 요청, 수락, 거절, 취소, 완료
        /// </summary>
        SenderCancel = Sender | Cancel,
        /// <summary>
        /// 수신 요청, 수락, 거절, 취소, 완료
        /// </summary>
        ReceiverCancel = Receiver | Cancel,
    }
}
