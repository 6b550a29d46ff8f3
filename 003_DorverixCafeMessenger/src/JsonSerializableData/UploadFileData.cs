/*
 * Builds transfer payloads. TransmitFileData wraps a destination type, destination info and a list
 * of file entries. UploadFileData and DownloadFileData are flat records copied from UploadFileInfo
 * and DownloadFileInfo.
 */
using System;
using System.Collections.Generic;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data.FileInfo;

namespace Dorverix.CafeMessenger.JsonSerializableData
{
	using FileDest = Dorverix.CafeMessenger.Core.Net.FileDestType;

	public class TransmitFileData<T>
	{
		public FileDest dest { get; set; }
		public object destInfo { get; set; }
		public List<T> files { get; set; }

		public TransmitFileData()
		{
			this.files = new List<T>();

			// destInfo starts as a NullData instance rather than null.
			destInfo = new NullData();
		}
	}

	public class UploadFileData
	{
		public UploadFileData()
		{
		}

		/// <summary>
		/// Copies each field across by name; tSize takes the info's Length and sLen takes its
		/// ExpectedLength.
		/// </summary>
		public UploadFileData(UploadFileInfo fInfo)
		{
			this.id = fInfo.UniqueId;
			this.fId = fInfo.FileID;
			this.name = fInfo.FileName;
			this.path = fInfo.RemotePath;
			this.sType = fInfo.TransType;
			this.tSize = fInfo.Length;
			this.idx = fInfo.Index;
			this.sLen = fInfo.ExpectedLength;
		}

		public long id { get; set; }
		public string fId { get; set; }
		public string name { get; set; }
		public string path { get; set; }
		public FileTransType sType { get; set; }
		public long tSize { get; set; }
		public long idx { get; set; }
		public long sLen { get; set; }
	}

	public class DownloadFileData
	{
		public DownloadFileData()
		{
		}

		/// <summary>
		/// Same mapping as the upload record, without the transfer type and total size;
		/// ExpectedLength goes to len.
		/// </summary>
		public DownloadFileData(DownloadFileInfo fInfo)
		{
			this.id = fInfo.UniqueId;
			this.fId = fInfo.FileID;
			this.name = fInfo.FileName;
			this.path = fInfo.RemotePath;
			this.idx = fInfo.Index;
			this.len = fInfo.ExpectedLength;
		}

		public long id { get; set; }
		public string fId { get; set; }
		public string name { get; set; }
		public string path { get; set; }
		public long idx { get; set; }
		public long len { get; set; }
	}
}
