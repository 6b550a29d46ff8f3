using System;

namespace Dorverix.CafeMessenger.WpfControls.Data
{
    /// <summary>
    /// Raised by the open links of a file message. The handler sets FileOpenSuccess; false makes the
    /// view offer the save links again.
    /// </summary>
    public class FileOpenEventArgs : EventArgs
    {
        /// <summary>
        /// FileOpen and FolerOpen are the names the views raise; Run, FolderOpen and Folder are the
        /// names the messenger's handlers test, each equal to the one it stands for.
        /// </summary>
        public enum FileOpenMode
        {
            FileOpen,
            FolerOpen,
            Run = FileOpen,
            FolderOpen = FolerOpen,
            Folder = FolerOpen,
        }

        public FileOpenMode OpenMode { get; private set; }
        public bool FileOpenSuccess { get; set; }

        public FileOpenEventArgs(FileOpenMode openMode)
        {
            OpenMode = openMode;
        }
    }
}
