namespace Dorverix.CafeMessenger.Data.vCard
{
    /// <summary>
    /// PropertyEncodings
    /// </summary>
    internal enum PropertyEncodings
    {
        /// <summary>
        /// _7Bit
        /// </summary>
        _7Bit,

        /// <summary>
        /// _8Bit
        /// </summary>
        _8Bit,

        /// <summary>
        /// Base64
        /// </summary>
        Base64,

        /// <summary>
        /// QuotedPrintable
        /// </summary>
        QuotedPrintable
    }
}
