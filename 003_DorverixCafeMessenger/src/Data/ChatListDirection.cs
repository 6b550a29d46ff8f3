namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 채팅기록조회시 조회 방향
    /// </summary>
    public enum ChatListDirection : byte
    {
        /// <summary>
        /// Before is 0, so Up, Desc and the default all mean Before.
        /// </summary>
        Before,
        After,
        Up = Before,
        Desc = Before,
        Down = After,
    }
}
