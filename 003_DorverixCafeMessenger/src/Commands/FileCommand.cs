using System;
using System.Collections.Generic;

using Newtonsoft.Json;

using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core.Commands;
using Dorverix.CafeMessenger.Core.Commands.Headers;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.JsonSerializableData;

using static Dorverix.CafeMessenger.LogUtil;

namespace Dorverix.CafeMessenger.Commands
{
    /// <summary>
    /// File transfer commands. On the messenger connection it asks where files go or come from
    /// (FileUploadRequest/FileDownloadRequest, answered with a file server per file); on a file
    /// server's connection it sends or receives one file, keyed by the file's UniqueId.
    /// </summary>
    public class FileCommand : CafeCommandBase
    {
        public event EventHandler<FileResponseEventArgs> UploadRequestCompleted;
        public event EventHandler<FileResponseEventArgs> DownloadRequestCompleted;
        public event EventHandler<FileEventArgs> UploadCompleted;
        public event EventHandler<FileEventArgs> UploadFailure;
        public event EventHandler<FileEventArgs> DownloadCompleted;
        public event EventHandler<FileEventArgs> DownloadFailure;

        #region Requests on the messenger connection

        public void UploadRequest(object owner, UploadFileInfo fileInfo, Action<FileResponseEventArgs> callback)
        {
            TransmitFileData<UploadFileData> data = new TransmitFileData<UploadFileData>() { dest = fileInfo.DestType };
            data.files.Add(new UploadFileData(fileInfo));
            Request(owner, CommandCode.FileUploadRequest, data, callback);
        }

        public void UploadRequest(object owner, FileDestInfo destInfo, UploadFileInfo[] fileInfos)
        {
            TransmitFileData<UploadFileData> data = new TransmitFileData<UploadFileData>() { dest = destInfo.DestType, destInfo = destInfo.ToSerializalbeObject() };
            foreach (UploadFileInfo fileInfo in fileInfos)
                data.files.Add(new UploadFileData(fileInfo));
            Request(owner, CommandCode.FileUploadRequest, data, null);
        }

        public void DownloadRequest(object owner, DownloadFileInfo fileInfo, Action<FileResponseEventArgs> callback)
        {
            TransmitFileData<DownloadFileData> data = new TransmitFileData<DownloadFileData>() { dest = fileInfo.DestType };
            data.files.Add(new DownloadFileData(fileInfo));
            Request(owner, CommandCode.FileDownloadRequest, data, callback);
        }

        public void DownloadRequest(object owner, FileDestInfo destInfo, DownloadFileInfo[] fileInfos)
        {
            TransmitFileData<DownloadFileData> data = new TransmitFileData<DownloadFileData>() { dest = destInfo.DestType, destInfo = destInfo.ToSerializalbeObject() };
            foreach (DownloadFileInfo fileInfo in fileInfos)
                data.files.Add(new DownloadFileData(fileInfo));
            Request(owner, CommandCode.FileDownloadRequest, data, null);
        }

        private void Request(object owner, CommandCode code, object data, Delegate callback)
        {
            ICommandHeader header = Base.CreateHeader(CommandType.Request, (uint)code, CommandDataType.ByJson);
            Command command = new Command(owner, header, JsonConvert.SerializeObject(data));
            command.CallbackHandler = callback;
            SendCommand(command);
        }
        #endregion

        #region Transfers on a file server's connection

        /// <summary>
        /// Sends the file's bytes behind a FileUpload header carrying its UniqueId; the server's
        /// FileUpload reply ({"res","name","msg"}) raises UploadCompleted or UploadFailure.
        /// </summary>
        public void Upload(object owner, UploadFileInfo fileInfo)
        {
            Command command = FileTransfer(owner, CommandCode.FileUpload, CommandDataType.Binary, fileInfo);
            CommandAdd(command);
            ((NetworkCore)CommandClient).SendFile(command, fileInfo);
        }

        /// <summary>
        /// Asks for the file with a FileDownload header carrying its UniqueId and writes the
        /// bytes that follow into the file's local path; the server's FileDownload reply after
        /// them raises DownloadCompleted (frmFileManager then completes the file info).
        /// </summary>
        public void Download(object owner, DownloadFileInfo fileInfo)
        {
            Receive(this, owner, fileInfo, e => OnFileEvent(DownloadFailure, e));
        }

        internal static Command FileTransfer(object owner, CommandCode code, CommandDataType dataType, FileTransmitBase fileInfo)
        {
            CommandHeaderVer6 header = (CommandHeaderVer6)Base.CreateHeader(CommandType.Request, (uint)code, dataType);
            header.UniqueId = fileInfo.UniqueId;
            return new Command(owner, header, string.Empty);
        }

        /// <summary>
        /// The download of one file; a failed transfer (the connection closes before all the
        /// bytes came) reports the file's UniqueId once.
        /// </summary>
        internal static void Receive(CommandBase manager, object owner, DownloadFileInfo fileInfo, Action<FileEventArgs> failed)
        {
            EventHandler<Core.ErrorEventArgs> onFailure = null;
            onFailure = (sender, e) =>
            {
                fileInfo.TransmitFailure -= onFailure;
                failed(new FileEventArgs() { UniqueID = fileInfo.UniqueId, ErrorCode = (FileErrorCode)1, ErrorMessage = e.Message, Tag = owner });
            };
            fileInfo.TransmitFailure += onFailure;
            ((NetworkCore)manager.CommandClient).ReceiveFile(FileTransfer(owner, CommandCode.FileDownload, CommandDataType.None, fileInfo), fileInfo);
        }

        /// <summary>
        /// The file server's FileUpload or FileDownload reply ({"res","name","len","msg"}) as the
        /// completed or failed transfer of the file with the reply's UniqueId.
        /// </summary>
        internal static FileEventArgs TransferReply(ICommandHeader header, long uniqueId, string data, object tag)
        {
            FileUploadReply reply = null;
            if (!string.IsNullOrEmpty(data) && (header.CommandDataType & CommandDataType.Xml) == CommandDataType.Xml)
                reply = JsonConvert.DeserializeObject<FileUploadReply>(data);
            FileEventArgs args = new FileEventArgs() { UniqueID = uniqueId, Tag = tag, ResponseCode = ((CommandHeaderVer6)header).ResponseCode };
            if (header.ResponseSuccess && reply != null && reply.res == (int)FileErrorCode.Success)
            {
                args.ManagedFileName = reply.name;
                args.Length = reply.len;
            }
            else
            {
                args.ErrorCode = reply == null || reply.res == 0 ? (FileErrorCode)1 : (FileErrorCode)reply.res;
                args.ErrorMessage = reply == null ? null : reply.msg;
            }
            return args;
        }
        #endregion

        private void OnFileEvent(EventHandler<FileEventArgs> handler, FileEventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }

        protected override void CommandReceived(InternalCommandEventArgs e)
        {
            switch ((CommandCode)e.Header.CommandCode)
            {
                case CommandCode.FileUploadRequest:
                case CommandCode.FileDownloadRequest:
                    FileServersReceived(e);
                    break;
                case CommandCode.FileUpload:
                    e.Handled = true;
                    FileEventArgs uploaded = TransferReply(e.Header, e.UniqueID, e.Data, e.Tag);
                    OnFileEvent(uploaded.Success ? UploadCompleted : UploadFailure, uploaded);
                    break;
                case CommandCode.FileDownload:
                    e.Handled = true;
                    FileEventArgs downloaded = TransferReply(e.Header, e.UniqueID, e.Data, e.Tag);
                    OnFileEvent(downloaded.Success ? DownloadCompleted : DownloadFailure, downloaded);
                    break;
            }
        }

        /// <summary>
        /// The file server of each requested file ({"files":[{"id","ip","port","res","msg"}]}).
        /// </summary>
        private void FileServersReceived(InternalCommandEventArgs e)
        {
            e.Handled = true;
            FileResponseEventArgs args = new FileResponseEventArgs(e.Header) { Tag = e.Tag };
            FileServers servers = null;
            try
            {
                if (e.HasData)
                    servers = JsonConvert.DeserializeObject<FileServers>(e.Data);
            }
            catch (JsonException ex)
            {
                DLog.ERROR("[FileCommand.FileServersReceived] {0}", ex.Message);
            }
            if (servers != null && servers.files != null)
            {
                foreach (FileTransIpInfo file in servers.files)
                {
                    FileServerInfo info = new FileServerInfo() { UniqueID = file.id, ResponseCode = (FileErrorCode)file.res, ErrorMessage = file.msg };
                    info.SetIpInfo(file.ip, file.port);
                    args.Files.Add(info);
                }
            }

            Command command = GetCommandItem(e.UniqueID);
            if (command != null && command.CallbackHandler != null)
                command.CallbackHandler.DynamicInvoke(new object[] { args });

            EventHandler<FileResponseEventArgs> handler = (CommandCode)e.Header.CommandCode == CommandCode.FileUploadRequest ? UploadRequestCompleted : DownloadRequestCompleted;
            if (handler != null)
                handler(this, args);
        }

        private sealed class FileServers
        {
            public List<FileTransIpInfo> files { get; set; }
        }

        private sealed class FileUploadReply
        {
            public int res { get; set; }
            public string name { get; set; }
            public long len { get; set; }
            public string msg { get; set; }
        }
    }

    /// <summary>
    /// Downloads the files of a chat from a file server's connection, as FileCommand.Download
    /// does, reporting DownloadCompleted and DownloadFailure.
    /// </summary>
    public class ChatFileCommand : CafeCommandBase
    {
        public event EventHandler<FileEventArgs> DownloadCompleted;
        public event EventHandler<FileEventArgs> DownloadFailure;

        public void Download(object owner, DownloadFileInfo fileInfo)
        {
            FileCommand.Receive(this, owner, fileInfo, e => OnFileEvent(DownloadFailure, e));
        }

        private void OnFileEvent(EventHandler<FileEventArgs> handler, FileEventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }

        protected override void CommandReceived(InternalCommandEventArgs e)
        {
            e.Handled = true;
            if ((CommandCode)e.Header.CommandCode == CommandCode.FileDownload)
            {
                FileEventArgs downloaded = FileCommand.TransferReply(e.Header, e.UniqueID, e.Data, e.Tag);
                OnFileEvent(downloaded.Success ? DownloadCompleted : DownloadFailure, downloaded);
            }
        }
    }
}
