/*
 * Extends the file-transfer base with a ToJson that packs the transfer's id, name, index and
 * expected length into a JSON collection.
 */
using System;

using Dorverix.Net.Json;

namespace Dorverix.CafeMessenger.Data.FileInfo
{
    public class DownloadFileInfo : Dorverix.CafeMessenger.Core.Net.FileTransmitBase
    {
        public DownloadFileInfo(Dorverix.CafeMessenger.Core.Net.FileDestType destType)
            : base(destType)
        {
        }

        /// <summary>
        /// UniqueId is written as a string value, while idx and len are numeric; path is added only
        /// when the destination type is Document.
        /// </summary>
        public JsonObject ToJson()
        {
            JsonObjectCollection fileColl = new JsonObjectCollection();
            fileColl.Add(new JsonStringValue("id", this.UniqueId.ToString()));
            fileColl.Add(new JsonStringValue("name", this.FileName));

            if (this.DestType == Dorverix.CafeMessenger.Core.Net.FileDestType.Document)
                fileColl.Add(new JsonStringValue("path", this.RemotePath));
            fileColl.Add(new JsonNumericValue("idx", this.Index));
            fileColl.Add(new JsonNumericValue("len", this.ExpectedLength));

            return fileColl;
        }
    }

}
