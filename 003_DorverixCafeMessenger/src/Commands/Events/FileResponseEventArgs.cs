/*
 * Returns the file server entries for a command response. The header goes to the base class, and
 * Files starts as an empty list.
 */
using System.Collections.Generic;

namespace Dorverix.CafeMessenger.Commands.Events
{
    using Core.Commands;
    using Data.FileInfo;

    public class FileResponseEventArgs : CommandEventArgs
    {
        private List<FileServerInfo> m_files;
        public List<FileServerInfo> Files { get { return m_files; } }

        public FileResponseEventArgs(ICommandHeader header): base(header)
        {
            m_files = new List<FileServerInfo>();
        }
    }
}
