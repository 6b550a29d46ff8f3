namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 메시지 파일 타입
    /// </summary>
    public enum MessageFileType : byte
    {
        /// <summary>
        /// 송신한 메시지
        /// </summary>
        Send = 0x00,

        /// <summary>
        /// 수신한 메시지를 전달
        /// </summary>
        Forword = 0x01,
        /// <summary>
        /// NewAttach aliases Send (0); Forward and ForwardAttach alias Forword (1).
        /// </summary>
        Forward = Forword,
        NewAttach = Send,
        ForwardAttach = Forword,
    }
}
