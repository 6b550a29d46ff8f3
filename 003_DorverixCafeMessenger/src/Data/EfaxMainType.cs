/*
 * Fax main types use the separate bits 0x10, 0x20 and 0x40.
 */
namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// Main type
    /// </summary>
    public enum EFaxMainType : byte
    {
        RcvPersonalFax = 0x10,
        RcvGroupFax = 0x20,
        SndFax = 0x40,
    }
}
