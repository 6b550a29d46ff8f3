/*
 * Event argument carriers. One wraps a ProgressInfo snapshot for progress events; the other
 * carries a completion's Success flag and managed file name, which are read-only after
 * construction.
 */
using System;

namespace Dorverix.CafeMessenger.Core.Net
{
    public class ProgressInfoEventArgs : EventArgs
    {
        public ProgressInfo Progress { get; set; }

        public ProgressInfoEventArgs(ProgressInfo info)
        {
            Progress = info;
        }
    }

    public class FileTransmitCompletedEventArgs : EventArgs
    {
        public string ManagedFileName { get; private set; }

        public bool Success { get; private set; }

        public FileTransmitCompletedEventArgs(bool success, string managedFileName)
        {
            Success = success;
            ManagedFileName = managedFileName;
        }
    }
}
