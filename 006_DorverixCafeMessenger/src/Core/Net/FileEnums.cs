namespace Dorverix.CafeMessenger.Core.Net
{
    /// <summary>
    /// What a transferred file belongs to; sent to the file server as "dest".
    /// </summary>
    public enum FileDestType
    {
        Message = 1,
        MESSAGE = Message,
        MessageFile = 2,
        Chat = 3,
        ChatFile = 4,
        FromChat = 5,
        Picture = 6,
        UserPicture = 7,
        Document = 8,
        Meeting_Record = 9,
        MeetingAppendix = 10,
        FileMasterMsRaw = 11,
    }

    /// <summary>
    /// How a file is transferred; sent to the file server as "sType".
    /// </summary>
    public enum FileTransType
    {
        None = 0,
        Normal = 1,
        NORMAL = Normal,
        Base = Normal,
        Byte = 2,
        Binary = 3,
        Cabinet = 4,
        Download = 5,
        DownloadFromFileServer = 6,
    }

    /// <summary>
    /// State of an attached file. Every error state contains the Status_Error bits.
    /// </summary>
    public enum FileStatus
    {
        None = 0x00,
        NewAttachmentCheckAll = 0x01,
        Status_Error = 0x10,
        Deleted = Status_Error | 0x01,
        Expired = Status_Error | 0x02,
        Virus = Status_Error | 0x03,
    }

    /// <summary>
    /// Result of a file server request; anything other than Success is a failure.
    /// </summary>
    public enum FileErrorCode
    {
        Success = 0,
        OK = Success,
    }
}
