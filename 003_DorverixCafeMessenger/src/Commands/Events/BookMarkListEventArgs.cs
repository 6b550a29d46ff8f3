using System.Collections.Generic;

namespace Dorverix.CafeMessenger.Commands.Events
{
    using Core.Commands;

    /// <summary>
    /// The bookmark trees of a GetMyBookmarkList reply: the ones the manager sets for everyone and
    /// the user's own.
    /// </summary>
    public class BookMarkListEventArgs : CommandEventArgs
    {
        public List<BookMarkInfo> ManagerBookMarkList { get; internal set; }

        public List<BookMarkInfo> UserBookMarkList { get; internal set; }

        public BookMarkListEventArgs(ICommandHeader header)
            : base(header)
        {
            ManagerBookMarkList = new List<BookMarkInfo>();
            UserBookMarkList = new List<BookMarkInfo>();
        }
    }
}
