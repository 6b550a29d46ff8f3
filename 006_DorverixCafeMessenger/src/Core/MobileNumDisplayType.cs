namespace Dorverix.CafeMessenger.Core
{
    /// <summary>
    /// How CoreUtils.ConvertPhoneNumber shows a mobile number: 010-1234-5678, +82-10-1234-5678,
    /// or as typed (digits only, the form used to search).
    /// </summary>
    public enum MobileNumDisplayType : byte
    {
        HyphenIn = 0,
        Global = 1,
        SrhAndDisplaySame = 2,
    }
}
