namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 성별
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Values start at 1, so a default Gender (0) is not a named value.
        /// </summary>
        Male = 1,
        Female = 2
    }
}
