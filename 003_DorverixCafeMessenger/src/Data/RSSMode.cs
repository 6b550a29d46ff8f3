/*
 * FromSvrUser is 3, the same value as FromServer | FromUser.
 */
using System;

namespace Dorverix.CafeMessenger.Data
{
    [Flags]
    public enum RSSMode
    {
        None = 0,
        FromServer = 1,
        FromUser = 2,
        FromSvrUser = 3
    }
}
