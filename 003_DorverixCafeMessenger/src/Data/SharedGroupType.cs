/*
 * Shared group kinds stored in a byte, from Unknown = 0 to Cafe = 4.
 */
namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 공유그룹 유형
    /// </summary>
    public enum SharedGroupType : byte
    {
        Unknown = 0x00,
        Personal = 0x01,
        PersonalShared = 0x02,
        Group = 0x03,
        Cafe = 0x04
    }
}
