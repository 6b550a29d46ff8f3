namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// Http 방식
    /// </summary>
    public enum HttpRequestMethodType : byte
    {
        /// <summary>
        /// Get방식
        /// </summary>
        GET = 0x00,
        /// <summary>
        /// Post방식
        /// </summary>
        POST = 0x01,
        /// <summary>
        /// Get aliases GET (0), which is also the default value.
        /// </summary>
        Get = GET,
    }
}
