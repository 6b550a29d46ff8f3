/*
 * Deletion scope has only two numbers, Selected = 1 and All = 2; every other member aliases one of
 * them, so they compare equal.
 */
namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 삭제타입
    /// </summary>
    public enum DeleteType : byte
    {
        Selected = 1,
        All,
        ALL = All,
        all = All,
        AllDelete = All,
        Send_All = All,
        SelectedAll = All,
        BySelected = Selected,
        SELECTED = Selected,
        Select = Selected,
        PART = Selected,
        Part = Selected,
        specific = Selected,
        Send_Selected = Selected,
    }
}
