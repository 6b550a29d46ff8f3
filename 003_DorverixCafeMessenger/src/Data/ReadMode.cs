namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 받은 통합박스(감사 등) 조회 모드
    /// </summary>
    public enum ReadMode : byte
    {
        NoneRead = 0x01,
        Read = 0x02,
        All = NoneRead | Read, //0x03
        ALL = All,
        all = All,
        /// <summary>
        /// None is 0 and Auto 4, outside the NoneRead | Read bits; NEWEST aliases All (3).
        /// </summary>
        None = 0,
        NEWEST = All,
        Auto = 4,
    }
}
