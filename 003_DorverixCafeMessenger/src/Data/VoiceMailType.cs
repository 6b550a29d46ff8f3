namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// VMS 유형
    /// </summary>
    public enum VoiceMailType
    {
        /// <summary>
        /// 일반 VMS
        /// </summary>
        VMS = 0,

        /// <summary>
        /// 음성 사서함 VMS voice
        /// </summary>
        VMS_Voice = 1,

        /// <summary>
        /// 내용인식 VMS
        /// </summary>
        VMS_ContentNum = 2,

        /// <summary>
        /// ARS
        /// </summary>
        ARS = 12,
        /// <summary>
        /// Ars aliases ARS (12), New aliases VMS (0), Num aliases VMS_ContentNum (2); REMOTE and
        /// VPService are 13 and 14.
        /// </summary>
        Ars = ARS,
        New = VMS,
        Num = VMS_ContentNum,
        REMOTE = 13,
        VPService = 14,
    }
}
