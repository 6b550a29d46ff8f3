namespace Dorverix.CafeMessenger.Net
{
    /// <summary>
    /// 접속될 서버 종류
    /// </summary>
    public enum NetServerType
    {
        Cafe = 0,
        File = 1,
        Chatting = 2,
        /// <summary>
        /// UCA aliases Cafe (0), which is also the default value.
        /// </summary>
        UCA = Cafe,
    };
}
