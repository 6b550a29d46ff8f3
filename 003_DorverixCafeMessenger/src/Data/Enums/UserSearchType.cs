namespace  Dorverix.CafeMessenger.Data.Enums
{
    /// <summary>
    /// User search type
    /// </summary>
    public enum UserSearchType
    {
        None = 0,

        Name = 1,

        Tel = 2,

        Biz = 4,

        Dept = 8,

        /// <summary>
        /// All is 15, the OR of Name, Tel, Biz and Dept (1 | 2 | 4 | 8).
        /// </summary>
        All = 15
    }
}
