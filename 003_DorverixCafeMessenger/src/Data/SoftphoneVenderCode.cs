/*
 * Softphone codes sit on separate high bytes: UCTI is 0x100 and DaldeliaTray is 0x200.
 */
namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 소프트폰(운용사)
    /// </summary>
    public enum SoftphoneVenderCode : short
    {
        UCTI = 0x100,
        DaldeliaTray = 0x200
    }
}
