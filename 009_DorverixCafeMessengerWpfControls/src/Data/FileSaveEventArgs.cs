using System;

namespace Dorverix.CafeMessenger.WpfControls.Data
{
    /// <summary>
    /// Raised by the save links of a file message. The handler sets FileSaveSuccess once the download
    /// has started, and the view then shows its progress.
    /// </summary>
    public class FileSaveEventArgs : EventArgs
    {
        /// <summary>
        /// DirectSave ("저장") saves into the download folder, OtherNameSave ("다른 이름으로 저장") asks
        /// for a path. Save, Normal and SaveAs are the names the messenger's handlers test.
        /// </summary>
        public enum FileSaveMode
        {
            DirectSave,
            OtherNameSave,
            Save = DirectSave,
            Normal = DirectSave,
            SaveAs = OtherNameSave,
        }

        public FileSaveMode SaveMode { get; private set; }
        public bool FileSaveSuccess { get; set; }

        public FileSaveEventArgs(FileSaveMode saveMode)
        {
            SaveMode = saveMode;
        }
    }
}
