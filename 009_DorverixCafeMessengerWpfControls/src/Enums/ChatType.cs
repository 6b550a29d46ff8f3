namespace Dorverix.CafeMessenger.WpfControls.Enums
{
    /// <summary>
    /// Message kinds for the chat window, stored as one byte.
    /// </summary>
    public enum ChatType : byte
    {
        /// <summary>
        /// Unknown 메시지 입니다.
        /// </summary>
        Unknown = 0x00,
        /// <summary>
        /// Chat 메시지 입니다.
        /// </summary>
        Chat = 0x01,
        /// <summary>
        /// Notify 메시지 입니다.
        /// </summary>
        Notify = 0x02,
        /// <summary>
        /// 파일 메시지 입니다.
        /// </summary>
        File = 0x03,
        /// <summary>
        /// 날짜 메시지 입니다. (시스템 내부 메시지)
        /// </summary>
        Date = 0x04,
        /// <summary>
        /// 이미지 메시지 입니다.
        /// </summary>
        Image = 0x05,
        /// <summary>
        /// 이모티콘 메시지(채팅창에 보여지는 이모티콘)
        /// </summary>
        Emoticon = 0x06,
        /// <summary>
        /// 사용자 이모티콘 메시지
        /// </summary>
        UserEmoticon = 0x07,
        /// <summary>
        /// Shake 메시지
        /// </summary>
        Shake = 0x08,
        /// <summary>
        /// 상대가 채팅을 입력하고 있음을 전달함.
        /// </summary>
        InputNotify = 0x09,
        /// <summary>
        /// 그리기 메시지 (채팅방을 자동으로 열지 않음)
        /// </summary>
        Drawing = 0x0A,
        /// <summary>
        /// 텍스트 파일 메시지 (채팅방을 자동으로 열지 않음)
        /// </summary>
        TextFileFile = 0x0B,

        // The names the messenger uses for the kinds above.
        Normal = Chat,
        WindowFlicker = Shake,
        Notice = InputNotify,
        Noti = InputNotify,
        /// <summary>
        /// A notice line only, such as the "read up to here" mark; it does not become the room's last chat.
        /// </summary>
        CommandOnly = Notify
    }
}
