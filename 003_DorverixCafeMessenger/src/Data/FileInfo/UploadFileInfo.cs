/*
 * Describes a file to upload, using the fields of FileTransmitBase. SetFileInfo fills those fields
 * from a local file, and ToJson then writes them out as the upload request object. The remote path
 * is included only for the FileMasterMsRaw destination.
 */
using System;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.Net.Json;
using System.IO;
using Cafe.Lib.Logger;

namespace Dorverix.CafeMessenger.Data.FileInfo
{
	public class UploadFileInfo : FileTransmitBase
	{
		public UploadFileInfo(FileDestType destType)
			: base(destType)
		{ }

		public JsonObject ToJson()
		{
			JsonObjectCollection obj = new JsonObjectCollection();
			obj.Add(new JsonStringValue("id", UniqueId.ToString()));
			obj.Add(new JsonStringValue("name", FileName));
			if (DestType == FileDestType.FileMasterMsRaw)
			{
				obj.Add(new JsonStringValue("path", RemotePath));
			}
			obj.Add(new JsonNumericValue("sType", (int)TransType));
			obj.Add(new JsonNumericValue("tSize", Length));
			obj.Add(new JsonNumericValue("idx", Index));
			obj.Add(new JsonNumericValue("sLen", ExpectedLength));
			return obj;
		}

		/// <summary>
		/// Sets the upload to start at index 0 with the whole file length expected. If the file
		/// does not exist, it returns silently and leaves every field as it was. Exceptions from
		/// FileInfo are logged, not rethrown.
		/// </summary>
		public void SetFileInfo(string file)
		{
			try
			{
				System.IO.FileInfo fileinfo = new System.IO.FileInfo(file);
				if (fileinfo.Exists == false)
					return;

				FileName = fileinfo.Name;
				LocalPath = fileinfo.DirectoryName;
				TransType = FileTransType.Cabinet;
				Length = fileinfo.Length;
				Index = 0;
				ExpectedLength = fileinfo.Length;
			}
			catch (Exception)
			{
				LogUtil.DLog.ERROR("[UploadFileInfo.SetFileInfo] File Infomation Error :" + file);
			}
		}
	}
}
