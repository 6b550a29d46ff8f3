/*
 * Three write modes numbered 0 to 2, with Normal as zero.
 */
namespace Dorverix.CafeMessenger.Log
{
    public enum WriteType
    {
        Normal = 0,
        WithHeader = 1,
        FullMode = 2
    }
}
