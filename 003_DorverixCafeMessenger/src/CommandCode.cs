/*
 * Bookmark action and item codes. The upper-case names and Project, PAGE and URL are aliases with
 * the same numbers, so Project equals Group and URL equals BookMark.
 */
namespace Dorverix.CafeMessenger
{
    /// <summary>
    /// 즐겨찾기 수행 유형
    /// </summary>
    public enum BookMarkActionType
    {
        None = 0,
        Add = 1,
        Modify = 2,
        Delete = 3,
        Move = 4,
        ADD = Add,
        MODIFY = Modify,
        DELETE = Delete,
        MOVE = Move,
    }

    /// <summary>
    /// 즐겨찾기 항목 유형
    /// </summary>
    public enum BookMarkType
    {
        Group = 1,
        BookMark = 2,
        GROUP = Group,
        Project = Group,
        PAGE = BookMark,
        URL = BookMark,
    }
}
