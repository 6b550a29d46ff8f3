namespace Dorverix.CafeMessenger.Data.DataTables
{
    /// <summary>
    /// 음성 사서함 청취 확인 여부
    /// </summary>
    public enum VoiceMailConfirmMode
    {
        /// <summary>
        /// NoneConfirm is 0, Confirm 1, All 2; All is not the OR of the other two.
        /// </summary>
        NoneConfirm,
        Confirm,
        All
    }
}
