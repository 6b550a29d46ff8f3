using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using Dorverix.CafeMessenger.Commands;
using Dorverix.CafeMessenger.Commands.Events;
using Dorverix.CafeMessenger.Core.Data;
using Dorverix.CafeMessenger.Core.Net;
using Dorverix.CafeMessenger.Data.FileInfo;
using Dorverix.CafeMessenger.Net;
using Xunit;
using FileCode = Dorverix.CafeMessenger.Data.FileCode;

namespace CafeMessenger.Tests.Files
{
    /// <summary>
    /// FileCommand on the messenger connection, and one FileCommand per file on a client of
    /// NetworkManager keyed by the file's UniqueId, as SystemLoader and frmFileManager join them,
    /// against the messenger and file server stand-ins on free 127.0.0.1 ports.
    /// </summary>
    public class FileTransferTests : ServerRun
    {
        private readonly NetworkManager _networkManager = new NetworkManager(new TinyServerInfo(), null);
        private readonly FileCommand _fileManagerCommand = new FileCommand() { Name = "File Manager" };
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "FileTransferTests-" + Guid.NewGuid().ToString("N"));

        public FileTransferTests()
        {
            Server.Files.Start(0);
            NetworkClient client = new NetworkClient("UCA", new IpInfo("127.0.0.1", Server.Port));
            _fileManagerCommand.SetClient(client);
            client.Start();
            Assert.True(client.IsConnected);
            Directory.CreateDirectory(_folder);
        }

        public override void Dispose()
        {
            _fileManagerCommand.Close();
            _networkManager.Dispose();
            base.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// What frmFileManager does with the reply naming the file server: a client per file,
        /// and the transfer started once that client connects.
        /// </summary>
        private void OnFileServers(FileResponseEventArgs e, long uniqueId, Action<FileCommand> transfer)
        {
            foreach (FileServerInfo svrInfo in e.Files.Where(f => f.UniqueID == uniqueId))
            {
                string clientKey = svrInfo.UniqueID.ToString();
                _networkManager.AddFileClient(clientKey, svrInfo, false);
                NetworkClient nc = (NetworkClient)_networkManager.GetClient(NetServerType.File, clientKey);
                FileCommand command = new FileCommand { Name = "File " + clientKey };
                command.SetClient(nc);
                nc.Connected += (s, ev) => transfer(command);
                nc.ConnectAsync();
            }
        }

        private FileEventArgs Upload(UploadFileInfo info)
        {
            var done = new BlockingCollection<FileEventArgs>();
            _fileManagerCommand.UploadRequestCompleted += (s, e) => OnFileServers(e, info.UniqueId, command =>
            {
                command.UploadCompleted += (c, ev) => done.Add(ev);
                command.UploadFailure += (c, ev) => done.Add(ev);
                command.Upload(this, info);
            });
            _fileManagerCommand.UploadRequest(this, info, null);
            return Next(done);
        }

        private FileEventArgs Download(DownloadFileInfo info, Action<FileResponseEventArgs> callback)
        {
            var done = new BlockingCollection<FileEventArgs>();
            _fileManagerCommand.DownloadRequestCompleted += (s, e) => OnFileServers(e, info.UniqueId, command =>
            {
                command.DownloadCompleted += (c, ev) => done.Add(ev);
                command.DownloadFailure += (c, ev) => done.Add(ev);
                command.Download(this, info);
            });
            _fileManagerCommand.DownloadRequest(this, info, callback);
            return Next(done);
        }

        private string Uploaded(string name, byte[] bytes)
        {
            string file = Path.Combine(Directory.CreateDirectory(Path.Combine(_folder, "up")).FullName, name);
            File.WriteAllBytes(file, bytes);
            UploadFileInfo info = new UploadFileInfo(FileDestType.Chat);
            info.SetFileInfo(file);
            FileEventArgs uploaded = Upload(info);
            Assert.True(uploaded.Success, uploaded.ErrorMessage);
            return uploaded.ManagedFileName;
        }

        private DownloadFileInfo ToDownload(string storedName, long length, string localName, bool overwrite)
        {
            return new DownloadFileInfo(FileDestType.Chat)
            {
                FileName = storedName,
                LocalPath = Path.Combine(_folder, "down"),
                LocalFileName = localName,
                Length = length,
                ExpectedLength = length,
                TransType = FileTransType.DownloadFromFileServer,
                IsOverWrite = overwrite,
            };
        }

        [Fact]
        public void Upload_ThenDownload_GivesTheSameBytesBackWithProgress()
        {
            byte[] bytes = new byte[3 * 1024 * 1024 + 17];
            new Random(16).NextBytes(bytes);
            string file = Path.Combine(_folder, "report.bin");
            File.WriteAllBytes(file, bytes);
            UploadFileInfo up = new UploadFileInfo(FileDestType.Chat);
            up.SetFileInfo(file);
            var upProgress = new ConcurrentQueue<long>();
            up.Progressed += (s, e) => upProgress.Enqueue(e.Progress.TransmitLength);

            FileEventArgs uploaded = Upload(up);

            Assert.True(uploaded.Success, uploaded.ErrorMessage);
            Assert.Equal(up.UniqueId, uploaded.UniqueID);
            Assert.Equal(bytes.Length, uploaded.Length);
            Assert.Equal("report.bin", Path.GetFileName(uploaded.ManagedFileName));
            Assert.Equal(bytes.Length, upProgress.Last());

            DownloadFileInfo down = ToDownload(uploaded.ManagedFileName, bytes.Length, "report.bin", true);
            var downProgress = new ConcurrentQueue<long>();
            down.Progressed += (s, e) => downProgress.Enqueue(e.Progress.TransmitLength);

            FileEventArgs downloaded = Download(down, null);

            Assert.True(downloaded.Success, downloaded.ErrorMessage);
            Assert.Equal(down.UniqueId, downloaded.UniqueID);
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(_folder, "down", "report.bin")));
            Assert.True(downProgress.Count > 1);
            Assert.Equal(bytes.Length, downProgress.Last());
        }

        [Fact]
        public void FileCode_AReceiversRefusalIsNotItsCancel()
        {
            Assert.NotEqual(FileCode.ReceiverCancel, FileCode.Receiver | FileCode.Denied);
        }

        [Fact]
        public void Download_OfAFileTheServerDoesNotHold_FailsTheRequestAndTheTransfer()
        {
            DownloadFileInfo down = ToDownload("20260101000/missing.txt", 10, "missing.txt", true);
            var failures = new BlockingCollection<string>();
            down.TransmitFailure += (s, e) => failures.Add(e.Message);
            var replies = new BlockingCollection<FileResponseEventArgs>();

            FileEventArgs downloaded = Download(down, replies.Add);

            FileResponseEventArgs reply = Next(replies);
            Assert.False(reply.Success);
            Assert.NotEqual(FileErrorCode.Success, reply.Files.Single().ResponseCode);
            Assert.False(downloaded.Success);
            Assert.Equal(down.UniqueId, downloaded.UniqueID);
            Next(failures);
        }

        [Fact]
        public void Download_OverAFileOfTheSameName_OverwritesItWholeOrSavesBesideIt()
        {
            byte[] bytes = Encoding.UTF8.GetBytes("new note");
            string stored = Uploaded("note.txt", bytes);
            string old = Path.Combine(Directory.CreateDirectory(Path.Combine(_folder, "down")).FullName, "note.txt");
            File.WriteAllText(old, "an older and longer note");

            DownloadFileInfo beside = ToDownload(stored, bytes.Length, "note.txt", false);
            Assert.True(Download(beside, null).Success);
            Assert.Equal("note (1).txt", beside.LocalSavedName);
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(_folder, "down", "note (1).txt")));
            Assert.Equal("an older and longer note", File.ReadAllText(old));

            DownloadFileInfo over = ToDownload(stored, bytes.Length, "note.txt", true);
            Assert.True(Download(over, null).Success);
            Assert.Equal("note.txt", over.LocalSavedName);
            Assert.Equal(bytes, File.ReadAllBytes(old));
        }
    }
}
