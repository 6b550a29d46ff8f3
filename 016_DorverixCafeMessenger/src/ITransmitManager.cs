/*
 * A file transfer contract that exposes its NetworkManager and three completion events. Chat
 * uploads and downloads each take one file and a callback that receives FileResponseEventArgs.
 * Message transfers take a FileDestInfo with arrays of files, and picture transfers take a
 * FileDestInfo with one file; neither passes a callback. ManagedFileClear takes no arguments.
 */
using System;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.Net;

namespace Dorverix.CafeMessenger
{
	internal interface ITransmitManager
	{
		event EventHandler FileTransmitCompleted;

		event EventHandler<FileEventArgs> FileUploadCompleted;

		event EventHandler<FileEventArgs> FileDownloadCompleted;

		NetworkManager NetworkManager { get; }

		void UploadFromChat(UploadFileInfo fileInfo, Action<FileResponseEventArgs> callback);

		void DownloadFromChat(DownloadFileInfo dnFile, Action<FileResponseEventArgs> callback);

		void UploadFromMessage(FileDestInfo destInfo, UploadFileInfo[] fileInfos);

		void DownloadFromMessage(FileDestInfo destInfo, DownloadFileInfo[] fileInfos);

		void UploadPicture(FileDestInfo destInfo, UploadFileInfo fileInfo);

		void DownloadPicture(FileDestInfo destInfo, DownloadFileInfo fileInfo);

		void ManagedFileClear();
	}
}
