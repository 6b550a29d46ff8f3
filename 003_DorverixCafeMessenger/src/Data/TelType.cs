namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 전화번호 종류 타입.
    /// </summary>
    public enum TelType : byte
    {
        /// <summary>
        /// UnKnown (0xFF) is the only member, so other byte values have no name.
        /// </summary>
        UnKnown = 0xFF
    }
}
