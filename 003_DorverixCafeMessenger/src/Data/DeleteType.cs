namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 삭제타입
    /// </summary>
    public enum DeleteType : byte
    {
        Selected = 1,
        All
    }
}
