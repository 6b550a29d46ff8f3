namespace Dorverix.CafeMessenger.Commands.Events
{
    using Core.Commands;

    /// <summary>
    /// The bookmark a SetMyBookmarkInfo request added, changed, moved or deleted.
    /// </summary>
    public class BookMarkSettingEventArgs : CommandEventArgs
    {
        public BookMarkActionType ActionType { get; internal set; }

        public BookMarkType Type { get; internal set; }

        public string PID { get; internal set; }

        public string ID { get; internal set; }

        public string Name { get; internal set; }

        public string URL { get; internal set; }

        public int Index { get; internal set; }

        public BookMarkSettingEventArgs(ICommandHeader header)
            : base(header)
        {
        }
    }
}
