using System;

namespace Dorverix.CafeMessenger.Data.Enums
{
    /// <summary>
    /// Login Type
    /// </summary>
    public enum LoginType
    {
        /// <summary>
        /// Default Login Type 
        /// </summary>
        Default = 1,

        /// <summary>
        /// SSO Login Type 
        /// </summary>
        SSO = 2
    }
}
