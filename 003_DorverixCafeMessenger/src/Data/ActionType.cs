namespace Dorverix.CafeMessenger.Data
{
    /// <summary>
    /// 개체에 대한 수행 방법 유형
    /// </summary>
    public enum ActionType : byte
    {
        Add,
        Modify,
        Delete,
        Move,
		UnKnown = 0xFF,
        Insert = Add,
        Create = Add,
        Edit = Modify,
        Remove = Delete,
        /// <summary>
        /// ChangePosition is 4, a value of its own; Move is 3.
        /// </summary>
        ChangePosition = 4,
        None = 254,
    }
}
