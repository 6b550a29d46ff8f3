/*
 * Holds one file request's id, file list and callback, which are fixed at construction, plus
 * result fields (succeeded and failed files, message, tag) that are filled in later.
 */
using System;

using Dorverix.CafeMessenger.Core;


namespace Dorverix.CafeMessenger.Security
{
    class SecuFileEventArgs : EventArgs
    {
        public string UniqueID { get; private set; }
        public string[] Files { get; private set; }

        public string[] SuccessFile { get; set; }
        public string[] FailedFile { get; set; }
        public string Message { get; set; }        

        public object Tag { get; set; }
        public Delegate Handler { get; private set; }

        public string ReqFileName
        {
            // Builds the request file path from SettingPath, e.g. UniqueID "42" gives SettingPath
            // followed by SR_42.ini.
            get { return string.Format("{0}SR_{1}.ini", CoreUtils.SettingPath, UniqueID); }
        }

        public SecuFileEventArgs(string uniqueId, string[] files, Delegate handler)
        {
            UniqueID = uniqueId;
            Files = files;

            Handler = handler;
        }
    }
}
