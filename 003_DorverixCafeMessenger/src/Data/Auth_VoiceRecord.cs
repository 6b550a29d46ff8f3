namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 통화녹취 모니터링 권한 정보
    /// </summary>
    public enum Auth_VoiceRecord : byte
    {
        None,
        SelectRec,
        AllRec,
        Manual = SelectRec,
        Automatic = AllRec,
        /// <summary>
        /// Unauthorize takes 3, after AllRec (2); Manual and Automatic alias 1 and 2.
        /// </summary>
        Unauthorize = 3,
    }
}
